/*
 * Exercises the Moment save system under Tester, which calls every public method whose name
 * contains Test. The constructor tests expect a new Moment to create a folder and text file of its
 * own name under UnityFile.GetPath(). The scene tests spawn three Cube prefabs, save the scene and
 * destroy the cubes. The load test then opens a fresh Moment of the same name, loads, and expects
 * exactly three objects tagged Test. Each test deletes its folder at the end so later runs start
 * without saved data.
 */
using Framework.GuardianSaveSystem;
using Framework.Utility;
using System.IO;
using Testing.Root;
using UnityEngine;

namespace Testing.GuardianSaveSystem
{
    public class MomentTests : Tests
    {
        Moment moment;
        int index;
        GameObject go1;
        GameObject go2;
        GameObject go3;

        int saveLoadFileIndex1;

        private int GetIndex()
        {
            return index++;
        }

        public void Setup()
        {
        }

        public void Shutdown()
        {
        }

        public void ConstructorTest()
        {
            string TESTSTRING = "ConstructorTest";
            moment = new Moment(TESTSTRING);
            Assert(moment != null, "Moment is not null.");
            // The expected path is the save root, then a folder and a .txt file both named after
            // the Moment.
            Assert(File.Exists(UnityFile.GetPath() + TESTSTRING + '/' + TESTSTRING + ".txt"), "File exists.");
            Directory.Delete(UnityFile.GetPath() + TESTSTRING, true);
        }

        public void ConstructorTest_Overlap()
        {
            // Reuses ConstructorTest's name; since each test deletes the folder afterwards,
            // neither run sees the other's files.
            string TESTSTRING = "ConstructorTest";
            moment = new Moment(TESTSTRING);
            Assert(moment != null, "Moment is not null.");
            Assert(File.Exists(UnityFile.GetPath() + TESTSTRING + '/' + TESTSTRING + ".txt"), "File exists.");
            Directory.Delete(UnityFile.GetPath() + TESTSTRING, true);
        }

        public void ConstructorTest_InvalidName()
        {
        }

        public void SaveScene_Test()
        {
            // Resources.Load needs a prefab named Cube in a Resources folder, otherwise
            // Instantiate is handed null.
            go1 = (GameObject)GameObject.Instantiate(Resources.Load("Cube"), Vector3.zero, new Quaternion());
            go2 = (GameObject)GameObject.Instantiate(Resources.Load("Cube"), Vector3.zero, new Quaternion());
            go3 = (GameObject)GameObject.Instantiate(Resources.Load("Cube"), Vector3.zero, new Quaternion());
            moment = new Moment("SaveSceneTest");
            moment.SaveScene();
            Assert(moment.HasScene(Application.loadedLevelName), "Has scene.");
            GameObject.DestroyImmediate(go1);
            GameObject.DestroyImmediate(go2);
            GameObject.DestroyImmediate(go3);
            Directory.Delete(UnityFile.GetPath() + "SaveSceneTest", true);
        }

        public void LoadScene_Test()
        {
            go1 = (GameObject)GameObject.Instantiate(Resources.Load("Cube"), Vector3.zero, new Quaternion());
            go2 = (GameObject)GameObject.Instantiate(Resources.Load("Cube"), Vector3.zero, new Quaternion());
            go3 = (GameObject)GameObject.Instantiate(Resources.Load("Cube"), Vector3.zero, new Quaternion());
            moment = new Moment("LoadSceneTest");
            moment.SaveScene();
            Assert(moment.HasScene(Application.loadedLevelName), "Has scene.");
            // DestroyImmediate removes the cubes at once, so the later tag count sees only what
            // LoadScene recreates.
            GameObject.DestroyImmediate(go1);
            GameObject.DestroyImmediate(go2);
            GameObject.DestroyImmediate(go3);
            moment = new Moment("LoadSceneTest");
            moment.LoadScene();

            // The Cube prefab must carry the Test tag, and any other Test-tagged object in the
            // scene changes the count.
            Assert(GameObject.FindGameObjectsWithTag("Test").Length == 3, "GameObjects exist. Found: " + GameObject.FindGameObjectsWithTag("Test").Length + ", expected 3.");

            Directory.Delete(UnityFile.GetPath() + "LoadSceneTest", true);
        }
    }
}

/*
 * Keeps a static list of registered SaveStateBehaviour components and saves or restores them as
 * files under Application.dataPath/Data/. Save writes a header holding every object's DataID, then
 * one file per object named by its instance ID. Load reads the header, destroys registered objects
 * whose IDs are absent from it, and instantiates prefabs for saved IDs that are not present. It
 * then renames those objects' files to their new instance IDs and feeds each registered object its
 * file. Objects register in Awake and deregister in OnDestroy, so the list changes while Load
 * runs.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using Framework.Utility;

namespace Framework.DataHandling
{
    public class GameData
    {
        /// <summary>
        /// The Data folder must already exist; FileMode.Create creates files but not directories.
        /// </summary>
        public static string path = Application.dataPath + "/Data/";

        /// <summary>
        /// Registration order is the order in which objects are saved and loaded.
        /// </summary>
        static List<SaveStateBehaviour> gameObjects = new List<SaveStateBehaviour>();


        public static void Register(SaveStateBehaviour gameObject)
        {
            gameObjects.Add(gameObject);

            Debug.Log("Registered GameObject ID: " + gameObject.GetInstanceID() + ", with GameData.");
        }


        public static void Deregister(SaveStateBehaviour gameObject)
        {
            gameObjects.Remove(gameObject);

            Debug.Log("Deregistered GameObject ID: " + gameObject.GetInstanceID() + ", from GameData.");
        }


        public static void Save()
        {
            //Save game header.
            SaveHeader();

            //Save game objects.
            for (int i = 0; i < gameObjects.Count; i++)
            {
                SaveGameObject(gameObjects[i]);
            }

            Debug.Log("Saved game.");
        }


        static void SaveHeader()
        {
            // The header is an array of DataIDs in registration order and replaces any earlier
            // header.
            FileStream file = new FileStream(path + "header", FileMode.Create);
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Serialize(file, gameObjects.Select(i => i.GetDataID()).ToArray());
            file.Flush();
            file.Close();
        }


        static void SaveGameObject(SaveStateBehaviour gameObject)
        {
            var data = gameObject.SaveData();

            // Each object's file is named by its instance ID, which changes between sessions;
            // LoadHeader renames files to match newly created objects.
            using (FileStream file = new FileStream(path + gameObject.GetInstanceID(), FileMode.Create))
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(file, data);
                file.Flush();
            }
        }


        /// <summary>
        /// LoadHeader runs first so the list already contains recreated objects, and no longer
        /// contains removed ones, before any data is read.
        /// </summary>
        public static void Load()
        {
            //Load the game header.
            LoadHeader();

            //Load the game objects.
            for (int i = 0; i < gameObjects.Count; i++)
            {
                LoadGameObject(gameObjects[i]);
            }

            Debug.Log("Loaded game.");
        }


        static void LoadHeader()
        {
            /*** Get the header to load ***/

            DataID[] currentHeaderData;
            using (FileStream file = new FileStream(path + "header", FileMode.Open))
            {
                BinaryFormatter formatter = new BinaryFormatter { Binder = new SavedTypesBinder() };
                currentHeaderData = (DataID[])formatter.Deserialize(file);
                file.Flush();
            }


            /*** Get the current header ***/

            DataID[] dataIDs = gameObjects.Select(i => i.GetDataID()).ToArray();


            /*** Check Save state against the current state ***/

            //Get savable objects to be instantiated.
            var toInstantiate = currentHeaderData.Except(dataIDs).ToArray();

            //Get savable objects to be destroyed.
            var toDestroy = dataIDs.Except(currentHeaderData).ToArray();


            /*** Destroy any GameObjects no longer in the save file ***/

            for(int i = 0; i < toDestroy.Length; i++)
            {
                // Except compares DataIDs by ID only: with saved IDs {10, 20} and scene IDs {20,
                // 30}, 10 is instantiated and 30 destroyed. A scene object's DataID holds its
                // instance ID, which is why the object is looked up by GetInstanceID.
                var objectForDestruction = gameObjects.Find(j => j.GetInstanceID() == toDestroy[i].GetID());
                
                if(objectForDestruction != null)
                {
                    // DestroyImmediate runs OnDestroy at once, so the object leaves the registry
                    // before the loops that follow.
                    GameObject.DestroyImmediate(objectForDestruction.gameObject);
                }
            }


            /*** Instantiate any GameObjects that are currently not in the scene ***/
            
            for (int i = 0; i < toInstantiate.Length; i++)
            {
                string resourcePath = toInstantiate[i].GetPrefabName();

                // The saved prefab name is the Resources path; Awake checked that it loaded when
                // the object was registered.
                GameObject objectResource = (GameObject)Resources.Load(resourcePath);

                // Instantiating runs the clone's Awake, which registers it under a new instance
                // ID, so the loop in Load also loads it.
                var instantiatedObject = (SaveStateBehaviour)GameObject.Instantiate(objectResource).GetComponent(typeof(SaveStateBehaviour));

                // The old ID names the object's saved file. The header is then rewritten from the
                // current registry, and the file is renamed to the new instance ID so
                // LoadGameObject can find it.
                int gameObjectInstanceID = toInstantiate[i].GetID();

                //Save the header
                SaveHeader();

                //Rename the save game object file to match the instantiated object parameters.
                System.IO.File.Move(path + gameObjectInstanceID, path + instantiatedObject.GetInstanceID());
            }
        }


        static void LoadGameObject(SaveStateBehaviour gameObject)
        {
            try
            {
                //Binary formatter to deserialize the saved object data.
                using (FileStream file = new FileStream(path + gameObject.GetInstanceID(), FileMode.Open))
                {
                    BinaryFormatter formatter = new BinaryFormatter { Binder = new SavedTypesBinder() };
                    // The file holds the DataCollection written by SaveGameObject, and the object
                    // restores itself from it.
                    DataCollection dataCollection = (DataCollection)formatter.Deserialize(file);
                    gameObject.LoadData(dataCollection);
                    file.Flush();
                }
            }
            //Catch a file not found by logging a message.
            catch (IOException)
            {
                // FileNotFoundException is an IOException, so an object with no file keeps its
                // current state and only a message is logged.
                Debug.Log("The file: " + path + gameObject.GetInstanceID() + " is not current available.");
            }
        }


    }
}

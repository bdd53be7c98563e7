/*
 * Checks three save paths against a live scene. LevelSaver snapshots on R and restores on F,
 * AngelLevelSaver writes its object to a file at load and empties it on F, and GameData saves and
 * loads SaveStateBehaviour prefab instances directly. Each path is expected to restore marked
 * objects, rebuild destroyed ones and remove ones made after the save. The last test runs the
 * in-game Tester suites and reads their results from the log.
 */
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Framework.DataHandling;
using Framework.GuardianSaveSystem;
using Framework.Utility;
using Testing.Root;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class SaveTests : Engine
	{
		[Fact]
		public void LevelSaverRestoresMarkedObjectsRecreatesAndRemoves()
		{
			// Old save folders are deleted first so the load below can only find the snapshot this
			// test makes.
			foreach (string moment in Directory.GetDirectories(UnityFile.GetPath()))
				Directory.Delete(moment, true);
			GameObject player = ExamplePlayer();
			var logic = player.GetComponent<Framework.ActorComponents.PlayerTestMoveLogic>();
			GameObject prefab = Host.Register(Host.Build("Crate"));
			prefab.AddComponent<SaveMarker>();
			prefab.AddComponent<TestSaveBehaviour>();
			prefab.AddComponent<Rigidbody>();
			GameObject crate = Object.Instantiate(prefab, new Vector3(5, 0, 0), Quaternion.identity);
			Host.Load(Host.Build("Saver")).AddComponent<LevelSaver>();
			Run(5);

			int value = crate.GetComponent<TestSaveBehaviour>().value;
			Tap(down => Host.Key(KeyCode.R, down));
			Object.Destroy(crate);
			player.transform.position = new Vector3(3, 1, 0);
			logic.timeWarp = 0.5f;
			// This crate is created after the save, so the load must remove it.
			GameObject added = Object.Instantiate(prefab, Vector3.zero, Quaternion.identity);
			Run(2);

			// F is held for one frame only, so the asserts see the scene right after a single
			// load; it is released before the second load.
			Host.Key(KeyCode.F, true);
			Host.Run(1);
			Assert.Equal(Vector3.up, player.transform.position);
			Assert.Equal(1f, logic.timeWarp);
			Assert.True(added == null);
			TestSaveBehaviour recreated = Object.FindObjectsOfType<TestSaveBehaviour>().Single();
			Assert.Equal(value + 1, recreated.value);
			Assert.Equal(new Vector3(5, 0, 0), recreated.transform.position);
			// The recreated crate takes the saved id, so loading again keeps it.
			Host.Key(KeyCode.F, false);
			Host.Run(1);
			Tap(down => Host.Key(KeyCode.F, down));
			Assert.Same(recreated, Object.FindObjectsOfType<TestSaveBehaviour>().Single());
		}

		[Fact]
		public void AngelWritesItsObjectAtAwakeAndEmptiesItOnF()
		{
			GameObject angel = Host.Build("Angel");
			angel.tag = "Good";
			angel.layer = 3;
			angel.AddComponent<AngelLevelSaver>().gameObject = angel;
			Host.Load(angel);
			string file = Application.dataPath + "/Data/" + angel.GetInstanceID() + ".txt";
			using (FileStream stream = File.OpenRead(file))
			{
				var copy = (GameObject)new BinaryFormatter().Deserialize(stream);
				Assert.Equal(new object[] { "Angel", "Good", 3 }, new object[] { copy.name, copy.tag, copy.layer });
			}

			Tap(down => Host.Key(KeyCode.F, down));
			Assert.Equal(0, new FileInfo(file).Length);
		}

		[Fact]
		public void GameDataRestoresRecreatesAndRemoves()
		{
			// Every save file except the .gitkeep placeholder is removed so Load sees only the
			// save below.
			foreach (string old in Directory.GetFiles(GameData.path).Where(f => !f.EndsWith(".gitkeep")))
				File.Delete(old);
			GameObject prefab = Host.Register(Host.Build("Crate"));
			prefab.AddComponent<SaveStateBehaviour>();
			prefab.AddComponent<Rigidbody>();
			GameObject kept = Object.Instantiate(prefab, new Vector3(1, 0, 0), Quaternion.identity);
			GameObject gone = Object.Instantiate(prefab, new Vector3(2, 0, 0), Quaternion.identity);
			GameData.Save();

			kept.transform.position = new Vector3(9, 9, 9);
			kept.GetComponent<Rigidbody>().velocity = Vector3.up;
			// DestroyImmediate, unlike Destroy, removes the object at once, so Load runs with the
			// crate really gone and must rebuild it.
			Object.DestroyImmediate(gone);
			GameObject added = Object.Instantiate(prefab, new Vector3(3, 0, 0), Quaternion.identity);
			GameData.Load();

			Assert.Equal(new Vector3(1, 0, 0), kept.transform.position);
			Assert.Equal(Vector3.zero, kept.GetComponent<Rigidbody>().velocity);
			Assert.True(added == null);
			// Sorting the x positions makes the check independent of the order FindObjectsOfType
			// returns: the kept crate at 1 and the rebuilt one at 2.
			Assert.Equal(new[] { 1f, 2f }, Object.FindObjectsOfType<SaveStateBehaviour>().Select(s => s.transform.position.x).OrderBy(x => x));

			// A header that holds a type save files never hold is refused, not built.
			using (FileStream header = File.Create(GameData.path + "header"))
				new BinaryFormatter().Serialize(header, new System.Text.StringBuilder("header"));
			Assert.Throws<SerializationException>(() => GameData.Load());
		}

		[Fact]
		public void SaveStateNeedsItsPrefab()
		{
			GameObject orphan = Host.Build("Orphan");
			orphan.AddComponent<SaveStateBehaviour>();
			Assert.Contains("PrefabNotFoundException", Logged(() => Host.Load(orphan)));
		}

		[Fact]
		public void InGameTestsAllPass()
		{
			Services();
			GameObject cube = Host.Register(Host.Build("Cube"));
			cube.tag = "Test";
			cube.AddComponent<SaveMarker>();
			GameObject tester = Host.Build("Tester");
			tester.AddComponent<Tester>().test = true;

			string log = Logged(() => Host.Load(tester));

			Assert.DoesNotContain("Error", log);
			foreach (string tests in new[] { "StatTests", "ItemDefinitionTests", "MomentTests" })
				Assert.Matches(tests + @" assertions ([1-9]\d*)/\1 passed\.", log);
		}
	}
}

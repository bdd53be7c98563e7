/*
 * Saves and restores scene state through named moments. LevelSaver polls keys: R saves the loaded
 * scene into the moment "Save", and F reloads the moment whose folder was written most recently. A
 * Moment keeps its own record, the current scene and the saved scene names, in a file named after
 * itself inside a folder of the same name. It also keeps one file per saved scene, holding an
 * ObjectDataMap for each SaveMarker. SaveMarker gathers every Savable component on its object,
 * each writing into one shared map, and on load hands that map back to the same components.
 */
using System;
using System.IO;
using System.Linq;
using Framework.Utility;
using UnityEngine;

namespace Framework.GuardianSaveSystem
{
	[AddComponentMenu("Scripts/Framework/Guardian Save System/Level Saver")]
	public class LevelSaver : CoreBehaviour
	{
		public int index;

		string path;

		protected override void CoreAwake()
		{

		}

		protected override void CoreUpdate()
		{
			if (Input.GetKeyDown(KeyCode.F))
			{
				Log("Loading...");
				LoadLevel();
			}

			if (Input.GetKeyDown(KeyCode.R))
			{
				Log("Saving...");
				SaveLevel();
			}
		}

		void SaveLevel()
		{
			var moment = new Moment("Save");
			moment.SaveScene();
		}

		void LoadLevel()
		{
			// Takes the subfolders of the UnityFile base path and keeps the one with the latest
			// UTC write time; with no subfolders there is nothing to load.
			var directories = new DirectoryInfo(UnityFile.GetPath()).GetDirectories();
			var dir = directories.OrderByDescending(d => d.LastWriteTimeUtc).FirstOrDefault();
			if (dir == null)
				return;

			// The folder already exists, so this constructor reads the stored record instead of
			// creating a new one.
			var moment = new Moment(dir.Name);

			moment.LoadScene();
		}

		void Log(string message)
		{
			Debug.Log(message);
		}
	}

	[Serializable]
	public class Moment
	{
		string name;
		string currentSceneName;
		System.Collections.Generic.List<string> sceneNames;
		Moment previousMoment;

		public Moment() : this("Default Moment") { }

		/// <summary>
		/// When the folder is missing, the new moment starts at the loaded level with no saved
		/// scenes and writes its record at once; otherwise currentSceneName and sceneNames are
		/// copied from the stored record.
		/// </summary>
		public Moment(string name)
		{
			this.name = name;

			string path = UnityFile.GetPath() + this.name + "/";
			if (!Directory.Exists(path))
			{
				Debug.Log("Creating new moment director: " + path);
				Directory.CreateDirectory(path);
				currentSceneName = Application.loadedLevelName;
				sceneNames = new System.Collections.Generic.List<string>();

				var f = new UnityFile(this.name + "/" + this.name);
				f.Write(this);
			}
			else
			{
				var f = new UnityFile(this.name + "/" + this.name);
				var data = f.Read<Moment>();
				currentSceneName = data.currentSceneName;
				sceneNames = data.sceneNames;
			}
		}

		public bool HasScene(string sceneName)
		{
			return sceneNames.Contains(sceneName);
		}

		public void SaveScene()
		{
			var datas = new System.Collections.Generic.List<ObjectDataMap>();

			var markers = UnityEngine.GameObject.FindObjectsOfType<SaveMarker>();
			for (int i = 0; i < markers.Length; i++)
			{
				SaveMarker sm = markers[i];

				datas.Add(sm.SaveComponents());
			}

			var file = new UnityFile(name + "/" + Application.loadedLevelName);
			file.Write(datas);
			currentSceneName = Application.loadedLevelName;
			// sceneNames gains the name on every save, so a level saved twice is listed twice;
			// HasScene only checks membership.
			sceneNames.Add(Application.loadedLevelName);

			var f = new UnityFile(this.name + "/" + this.name);
			f.Write(this);
		}

		public void LoadScene()
		{
			LoadScene(currentSceneName);
		}

		public void LoadScene(string sceneName)
		{
			var file = new UnityFile(name + "/" + sceneName);
			// Nothing happens when no file was saved for this scene.
			if (file.Exists())
			{
				if (Application.loadedLevelName != sceneName)
				{
					Log("Loading level: " + sceneName);
					Application.LoadLevel(sceneName);
				}
				var datas = file.Read<System.Collections.Generic.List<ObjectDataMap>>();
				var saveMarkers = UnityEngine.GameObject.FindObjectsOfType<SaveMarker>();

				for (int i = 0; i < datas.Count; i++)	//Create objects that don't currently exist
				{
					// Saved entries are matched to markers by their id field. An entry with no
					// match gets a fresh prefab instance, loaded from Resources by its stored
					// prefab name and placed at the origin, whose components then load the entry.
					var m = saveMarkers.FirstOrDefault(s => s.id == datas[i].GetId());

					if (m != null)
						m.LoadComponents(datas[i]);
					else
					{
						Log("Save Marker not found creating prefab...");
						Log("Prefab: " + datas[i].GetPrefabName());
						var go = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load(datas[i].GetPrefabName()), Vector3.zero, new Quaternion()) as GameObject;
						go.GetComponent<SaveMarker>().LoadComponents(datas[i]);
					}
				}
				//remove objects that don't exit currently
				for (int i = 0; i < saveMarkers.Length; i++)
				{
					// Markers whose id has no saved entry are destroyed, so marked objects absent
					// from the save are removed.
					if (datas.FirstOrDefault(d => d.GetId() == saveMarkers[i].id) == null)
						UnityEngine.Object.Destroy(saveMarkers[i].gameObject);
				}
			}
		}

		void Log(string message)
		{
		}
	}

	/// <summary>
	/// Record for one marked object: its id, its prefab name, its components' instance IDs mapped
	/// to their types, and a string-keyed bag of saved values.
	/// </summary>
	[Serializable]
	public class ObjectDataMap
	{
		public int id;
		public System.Collections.Generic.Dictionary<int, System.Type> components;
		public System.Collections.Generic.Dictionary<string, object> data;
		public string prefabName;

		public ObjectDataMap(int id, string prefabName, System.Collections.Generic.Dictionary<int, Type> components) : this(id, prefabName)
		{
			this.components = components;
		}

		public ObjectDataMap(int id, string prefabName)
		{
			this.id = id;
			this.prefabName = prefabName;
			components = new System.Collections.Generic.Dictionary<int, System.Type>();
			data = new System.Collections.Generic.Dictionary<string, object>();
		}

		/// <summary>
		/// Dictionary.Add throws on a repeated key, so each key can be written once per map.
		/// </summary>
		public void Add(string key, object value)
		{
			data.Add(key, value);
		}

		public T Get<T>(string key)
		{
			// Throws if the key is missing or the stored value is not a T; SaveMarker.Load checks
			// ContainsKey first.
			return (T) data[key];
		}

		public bool ContainsKey(string key)
		{
			return data.ContainsKey(key);
		}

		public int GetId()
		{
			return id;
		}

		public string GetPrefabName()
		{
			return prefabName;
		}

		public void SetComponents(Component[] components)
		{
			this.components = new System.Collections.Generic.Dictionary<int, System.Type>();
			for (int i = 0; i < components.Length; i++)
			{
				this.components.Add(components[i].GetInstanceID(), components[i].GetType());
			}
		}

		public System.Collections.Generic.Dictionary<int, Type> GetComponents()
		{
			return components;
		}
	}

	/// <summary>
	/// SaveMarker is itself Savable, so GetComponents(typeof(Savable)) includes it and its own Save
	/// adds the Transform and Rigidbody entries.
	/// </summary>
	public class SaveMarker : CoreBehaviour, Savable
	{
		public int id;
		public string prefabName;

		public ObjectDataMap SaveComponents()
		{
			var comps = GetComponents(typeof(Savable));
			var data = new ObjectDataMap(id, prefabName);
			data.SetComponents(comps);

			foreach (Savable c in comps)
			{
				c.Save(data);
			}

			return data;
		}

		public void LoadComponents(ObjectDataMap data)
		{
			var comps = GetComponents(typeof(Savable));

			foreach (Savable c in comps)
			{
				c.Load(data);
			}
		}

		public ObjectDataMap Save(ObjectDataMap data)
		{
			if (this.transform != null)
				data.Add("Transform", new Framework.DataStructures.TransformData(this.transform));

			if (GetComponent<Rigidbody>() != null)
				data.Add("Rigidbody", new Framework.DataStructures.RigidbodyData(GetComponent<Rigidbody>()));

			return data;
		}

		public void Load(ObjectDataMap data)
		{
			// Overwrites the id set in CoreAwake, so an instantiated prefab carries the saved id.
			id = data.GetId();
			if (data.ContainsKey("Transform")) data.Get<Framework.DataStructures.TransformData>("Transform").ToTransform(this.transform);
			if (data.ContainsKey("Rigidbody")) data.Get<Framework.DataStructures.RigidbodyData>("Rigidbody").ToRigidbody(GetComponent<Rigidbody>());
		}

#pragma warning disable 0628
		protected override void CoreAwake()
		{
			// Without an explicit prefabName, the object's name is used with a trailing "(Clone)"
			// removed, so "Crate(Clone)" becomes "Crate"; a name of exactly "(Clone)" is kept as
			// is.
			id = gameObject.GetInstanceID();

			if (string.IsNullOrEmpty(prefabName))
			{
				if (gameObject.name.Length > 7 && gameObject.name.Substring(gameObject.name.Length - 7, 7) == "(Clone)")
					prefabName = gameObject.name.Substring(0, gameObject.name.Length - 7);
				else
					prefabName = gameObject.name;
			}
		}
#pragma warning restore 0628
	}
}

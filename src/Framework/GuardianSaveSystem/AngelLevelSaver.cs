/*
 * On awake, makes sure a Data folder exists under the application data path and binary-serializes
 * the assigned gameObject into a file there named after its instance ID. Each later F key press
 * empties that file.
 */
using UnityEngine;
using System.IO;
using System.Xml.Serialization;

namespace Framework.GuardianSaveSystem
{
	[AddComponentMenu("Scripts/Framework/Guardian Save System/Angel Level Saver")]
	public class AngelLevelSaver : CoreBehaviour
	{
		public GameObject gameObject;

		string path;
		XmlSerializer serializer;

		protected override void CoreAwake()
		{
			path = Application.dataPath + "\\Data\\";

			//check to see if there is a data directory and make it if there isn't
			if(!Directory.Exists(path))
			{
				Debug.Log("Create directory");
				Directory.CreateDirectory(path);
			}

			// FileMode.Create overwrites any earlier file for the same instance ID.
			using (FileStream ms = new FileStream(path + gameObject.GetInstanceID() + ".txt", FileMode.Create))
			{
				var bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
				bf.Serialize(ms, gameObject);
				ms.Flush();
			}
		}

		protected override void CoreUpdate()
		{
			if(Input.GetKeyDown(KeyCode.F))
				using (FileStream ms = new FileStream(path + gameObject.GetInstanceID() + ".txt", FileMode.Truncate))
					ms.Flush();
		}
	}
}

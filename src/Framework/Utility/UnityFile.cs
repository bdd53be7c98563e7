/*
 * Reads and writes one object graph with BinaryFormatter, using a .txt file in the Data folder
 * under the application's data path. Each instance fixes its full path at construction. Write
 * replaces the file, while Read needs it to exist.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

namespace Framework.Utility
{
    public class UnityFile
    {
        static readonly string path = Application.dataPath + "/Data/";

        string filePath;
        string fileType;

        public UnityFile(string fileName)
        {
            fileType = "txt";
            filePath = path + fileName + "." + fileType;
        }

        public static string GetPath()
        {
            return path;
        }

        public string GetFilePath()
        {
            return filePath;
        }

        public void Write(System.Object data)
        {
            // FileMode.Create overwrites any existing file, but the Data directory itself must
            // already exist.
            using (FileStream stream = new FileStream(filePath, FileMode.Create))
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(stream, data);
                stream.Flush();
            }
        }

        public DataType Read<DataType>()
        {
            DataType data = default(DataType);

            // FileMode.Open throws if the file is missing, so callers can check Exists first; the
            // cast throws if the stored object is not a DataType.
            using (FileStream stream = new FileStream(filePath, FileMode.Open))
            {
                BinaryFormatter formatter = new BinaryFormatter { Binder = new SavedTypesBinder() };
                data = (DataType)formatter.Deserialize(stream);
                stream.Flush();
            }

            return data;
        }

        public bool Exists()
        {
            return File.Exists(filePath);
        }
    }
}

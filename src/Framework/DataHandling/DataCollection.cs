/*
 * A serializable string-to-object dictionary that holds one object's saved state, keyed by names
 * such as "Transform".
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Framework.DataHandling
{
    [System.Serializable]
    public class DataCollection : Dictionary<string, System.Object>
    {
        public DataCollection()
        {
        }


        public DataCollection(Dictionary<string, System.Object> dictionary) : base(dictionary)
        {
        }


        /// <summary>
        /// Deserialization constructor; BinaryFormatter uses it to rebuild the dictionary's
        /// entries.
        /// </summary>
        public DataCollection(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}

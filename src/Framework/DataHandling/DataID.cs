/*
 * Identifies a saved object by the prefab it came from and an integer ID; GameData writes arrays
 * of these as the save header.
 */
namespace Framework.DataHandling
{
    [System.Serializable]
    public class DataID
    {
        string prefabName;

        int id;


        public DataID(string prefabName, int id)
        {
            this.prefabName = prefabName;

            this.id = id;
        }


        public string GetPrefabName()
        {
            return prefabName;
        }


        public int GetID()
        {
            return id;
        }


        public override string ToString()
        {
            return prefabName + " " + id;
        }


        /// <summary>
        /// Hash and equality use only the ID, so IDs with different prefab names still match, e.g.
        /// ("Crate",7) equals ("Barrel",7). The Except calls in GameData depend on this.
        /// </summary>
        public override int GetHashCode()
        {
            return id.GetHashCode();
        }


        public override bool Equals(object dataID)
        {
            return ((DataID)dataID).GetID() == this.GetID();
        }
    }
}

/*
 * Exception thrown when the prefab needed to recreate a saved object cannot be loaded.
 */
using System;


namespace Framework.DataHandling
{
    public class PrefabNotFoundException : Exception
    {
        public PrefabNotFoundException()
        {

        }


        public PrefabNotFoundException(string str) : base(str)
        {

        }
    }
}

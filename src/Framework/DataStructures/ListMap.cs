/*
 * A dictionary from each key to a list of values, providing multimap adds, removes and lookups.
 * Add creates a key's list on first use, and removals leave empty lists in place.
 */
using System.Collections.Generic;

namespace Framework.DataStructures
{
    public class ListMap<Key, Value> : Dictionary<Key, List<Value>>
    {
        public ListMap()
        {
        }


        public void Add(Key key, Value valueToAdd)
        {
            if (!ContainsKey(key))
            {
                this.Add(key, new List<Value>());
            }

            this[key].Add(valueToAdd);
        }


        /// <summary>
        /// List.Remove drops only the first equal value, so a value added twice under a key needs
        /// two removals.
        /// </summary>
        public void Remove(Key key, Value valueToRemove)
        {
            if (ContainsKey(key) && this[key].Contains(valueToRemove))
            {
                this[key].Remove(valueToRemove);
            }
        }


        /// <summary>
        /// Searches every key's list and removes one occurrence from each list that holds the
        /// value.
        /// </summary>
        public void Remove(Value valueToRemove)
        {
            foreach (var item in this)
            {
                if (item.Value.Contains(valueToRemove))
                {
                    item.Value.Remove(valueToRemove);
                }
            }
        }


        public bool Contains(Key key, Value valueToCheckFor)
        {
            if (ContainsKey(key) && this[key].Contains(valueToCheckFor))
            {
                return true;
            }

            return false;
        }


        public bool Contains(Value valueToCheckFor)
        {
            foreach (var item in this)
            {
                if (item.Value.Contains(valueToCheckFor))
                {
                    return true;
                }
            }

            return false;
        }
    }
}

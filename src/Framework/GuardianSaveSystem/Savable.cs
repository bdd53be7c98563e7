/*
 * Declares a save contract in which Save receives an ObjectDataMap and returns one, and Load reads
 * state back from an ObjectDataMap.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;
using Datum = System.Collections.Generic.KeyValuePair<string, string>;

namespace Framework.GuardianSaveSystem {
	public interface Savable {
		ObjectDataMap Save (ObjectDataMap data);
		void Load (ObjectDataMap data);
	}
}

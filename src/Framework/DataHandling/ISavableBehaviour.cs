/*
 * Declares a save/load pair that exchanges a behaviour's state as a DataCollection.
 */
using UnityEngine;

namespace Framework.DataHandling {
	public interface ISavableBehaviour {
		DataCollection SaveData ();
		void LoadData (DataCollection data);
	}
}

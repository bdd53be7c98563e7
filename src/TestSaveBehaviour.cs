using UnityEngine;
using Framework.GuardianSaveSystem;

public class TestSaveBehaviour : MonoBehaviour, Savable {

	public int value = 0;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		value++;
	}

	public Framework.GuardianSaveSystem.ObjectDataMap Save (Framework.GuardianSaveSystem.ObjectDataMap data){
		data.Add("Value", value);
		return data;
	}

	public void Load (Framework.GuardianSaveSystem.ObjectDataMap data){
		value = data.Get<int> ("Value");
	}
}

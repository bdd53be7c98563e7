using UnityEngine;

public class Explosion : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.E)){
			Collider[] hits = Physics.OverlapSphere(transform.position, 5);
			for(int i = 0; i < hits.Length; ++i){
				if(hits[i].gameObject.GetComponent<Rigidbody>() != null){
					Debug.Log("HIT");
					hits[i].gameObject.GetComponent<Rigidbody>().AddExplosionForce(1000, transform.position, 5);
				}
			}
		}
	}
}

/*
 * Moves a CharacterController along world Z from the vertical input axis and passes that speed to
 * the Animator: full input gives 2, or 6 with left Shift.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Framework/Animation Test")]
public class AnimationTest : MonoBehaviour {

	private Animator animator;

	void Start(){
		animator = GetComponent<Animator> ();
	}

	void Update () {
		float speed = Input.GetAxis("Vertical") * 2;

		if(Input.GetKey(KeyCode.LeftShift)){
			speed *= 3;
		}

		GetComponent<CharacterController>().Move(new Vector3(0,0,speed * Time.deltaTime));
		animator.SetFloat ("Speed", speed);
	}
}

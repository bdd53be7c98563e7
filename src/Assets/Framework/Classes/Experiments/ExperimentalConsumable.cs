/*
 * A trigger pickup that applies a stat effect to whatever enters it. It first asks the entering
 * object's CoreBehaviours to register their handlers with it, then sends the action only to those
 * on other objects. It destroys itself only if at least one of them handled the action.
 */
using UnityEngine;
using Framework;
using Framework.StatSystem;

namespace Assets.Framework.Classes.Experiments{
	public class ExperimentalConsumable : CoreBehaviour {
		public bool type = false;

		protected void OnTriggerEnter(Collider collider){
			// This must run before ExposedInteract, because that call reaches only components that
			// have registered a handler for ApplyStatEffect.
			collider.gameObject.RequestExpose(this);
			bool success = false;
			if(type){
				success = ExposedInteract(new ApplyStatEffect(this, new StatEffect(StatType.WalkSpeed, new ScaleModifier(2), 3f)));
			}else{
				success = ExposedInteract(new ApplyStatEffect(this, new StatEffect(StatType.MaxJumpCount, new ShiftModifier(1), 5f)));
			}
			if(success){
				GameObject.Destroy(gameObject);
			}
		}

		protected void Log(string message){
			Debug.Log (message);
		}
	}
}

/*
 * Player movement logic driven by actions. Input arrives as AxisMoveInput, JumpInput and
 * ExposeForwardReference actions, and the component turns them into MoveCommand and JumpCommand
 * actions for its own object. Save and Load persist timeWarp under "TimeWarp".
 */
using UnityEngine;
using Framework;
using Framework.InteractionSystem;
using Framework.GuardianSaveSystem;

namespace Framework{
	namespace ActorComponents{
		public class MoveCommand : CoreAction {
			private Vector3 targetPosition;
			
			public MoveCommand(CoreBehaviour sender, Vector3 targetPosition) : base(sender) {
				this.targetPosition = targetPosition;
			}
			
			public Vector3 GetTargetPosition(){
				return targetPosition;
			}
		}
		
		public class JumpCommand : CoreAction {
			public JumpCommand(CoreBehaviour sender) : base(sender) {}
		}

		[AddComponentMenu("Scripts/Framework/Experiments/Actor Components/Player Test Move Logic")]
		public class PlayerTestMoveLogic : CoreBehaviour, Savable {
			public Vector3 inputVector;

			private Transform forwardReference;

			public float timeWarp = 1f;
			
			protected override void CoreAwake ()
			{
				// These must be registered in CoreAwake, before awake is set.
				AddActionHandler<AxisMoveInput>(Move);
				AddActionHandler<JumpInput>(Jump);
				AddActionHandler<ExposeForwardReference>(SetFowardReference);
			}
			
			protected override void CoreUpdate ()
			{
				// Time.timeScale is global, so this component sets it for the whole game every
				// frame.
				if(Time.timeScale != timeWarp){
					Time.timeScale = timeWarp;
				}
			
				// Input x goes along forward, y along up and z along negative right. With an
				// unrotated reference, input (1,0,1) targets position + (-1,0,1). forwardReference
				// is set only by an ExposeForwardReference action.
				SelfInteract(new MoveCommand(this, transform.position + (forwardReference.forward * inputVector.x) + (forwardReference.up * inputVector.y) - (forwardReference.right * inputVector.z)));
			}
			
			private void Move(AxisMoveInput action){
				inputVector = action.GetInputVector ();
			}
			
			private void Jump(JumpInput action){
				SelfInteract(new JumpCommand(this));
			}

			private void SetFowardReference(ExposeForwardReference action){
				forwardReference = action.GetReference ();
			}
			
			public ObjectDataMap Save (ObjectDataMap data){
				data.Add ("TimeWarp", timeWarp);
				return data;
			}
			
			public void Load (ObjectDataMap data){
				timeWarp = data.Get<float> ("TimeWarp");
			}
		}
	}
}

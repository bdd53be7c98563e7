using UnityEngine;
using System.Collections.Generic;
using System;
using Framework;
using Framework.PlasmaStateSystem;
using Framework.Sharing;
using Framework.InteractionSystem;
using Framework.DataStructures;
using Framework.StatSystem;

namespace Framework
{
	/// <summary>
	/// The basic actor implementation in this framework. CoreBehaviour's
	/// are the smallest units of logic in this framework, and are meant
	/// to be attached to game objects to govern their behaviour.
	/// 
	/// This class handles how CoreBehaviour's are added to game objects
	/// and how their starting state is interpretted.
	/// </summary>
	[AddComponentMenu ("Scripts/Framework/Entity Component")]
	public class CoreBehaviour : MonoBehaviour, Interactable, Statable
	{
		protected StateMachinelike stateMachine;
		protected ListMap<Type, Interactable> exposedComponents;
		protected Dictionary<Type, ActionHandler> actionMap;

		/// <summary>
		/// This tells us when the module has awake, and lets us know when
		/// an incorrect interaction subscription has occured. This feature
		/// could get removed or work if needed.
		/// </summary>
		protected bool awake = false;

		//////////
		//Actor features are in demo stage. Pay this address little mind.
		//////////
		private Attributes attributes;

		public CoreBehaviour ()
		{
			exposedComponents = new ListMap<Type, Interactable>();
			actionMap = new Dictionary<Type, ActionHandler>();
		}

		//////////
		//These functions are to fulfill Interactable interface
		//////////
		public GameObject GetGameObject(){
			return gameObject;
		}

		//Expoesd actions
		public bool HasExposedComponent(Interactable component){
			return exposedComponents.Contains (component);
		}

		public bool HasExposedAction<ActionType>(){
			return exposedComponents.ContainsKey(typeof(ActionType));
		}

		public object GetSelf() {
			return this.gameObject;
		}

		public bool Announce(Actionlike action)
		{
			Log(this + " announcing action: " + action.ToString());
			return ServiceLocator<ActionMediator, NullActionMediator>.Get().Broadcast(action);
		}

		public bool ExposedInteract(Actionlike action)
		{
			return ExposedInteract(action,false);
		}

		public bool ExposedInteract(Actionlike action, bool announce)
		{
			Log(this + " exposed interacting action: " + action.ToString());
			int numActions = 0;
			if(exposedComponents.ContainsKey(action.GetType()))
			{
				for(int i = 0; i < exposedComponents[action.GetType()].Count; ++i)
				{
					if(exposedComponents[action.GetType()][i].GetSelf() != gameObject &&
					   exposedComponents[action.GetType()][i].Receive(action))
					{
						Log (this + " acted " + action.GetType().Name + " upon " + exposedComponents[action.GetType()][i]);
						++numActions;
					}
				}
			}
			if(announce){
				if(Announce(action)){
					++numActions;
				}
			}
			return numActions > 0;
		}

		public bool SelfInteract(Actionlike action){
			return SelfInteract(action, false);
		}

		public bool SelfInteract(Actionlike action, bool announce){
			Log(this + " self interacting action: " + action.ToString());
			int numActions = 0;
			if(gameObject.Interact(action)){
				++numActions;
			}
			if (announce) {
				if(Announce(action)){
					++numActions;
				}
			}
			return numActions > 0;
		}

		public bool DirectInteract(GameObject gameObject, Actionlike action){
			return DirectInteract(gameObject, action, false);
		}

		public bool DirectInteract(GameObject gameObject, Actionlike action, bool announce){
			int numActions = 0;
			if(gameObject.Interact (action)){
				++numActions;
			}
			if (announce) {
				if(Announce(action)){
					++numActions;
				}
			}
			return numActions > 0;
		}

		/// <summary>
		/// Allows other CoreBehaviours attached to the game object to act upon this action.
		/// </summary>
		public bool Interact(Actionlike action){
			return Interact (action, false);
		}

		public bool Interact(Actionlike action, bool announce){
			if(!SelfInteract (action, announce)){
				return ExposedInteract (action, announce);
			}
			return true;
		}

		//Receiving actions
		public bool Receive(Actionlike action){
			if(action.GetType().IsSubclassOf(typeof(CoreAction)) && actionMap.ContainsKey(action.GetType())){
				actionMap[action.GetType()]((CoreAction)action);
				return true;
			}
			return false;
		}

		public void Expose(Type actionType, Interactable component){
			this.Log (this.ToString() + ", has exposed component: " + component.ToString() + " for action: " + actionType.Name);
			exposedComponents.Add(actionType, component);
		}

		public void RequestExpose(Interactable requester){
			foreach(KeyValuePair<Type, ActionHandler> action in actionMap){
				requester.Expose(action.Key, this);
			}
		}

		public void ClearExposed(Interactable interactable){
			exposedComponents.Remove (interactable);
		}

		//////////
		//This function is to fulfill Statable interface
		//////////
		public void SetInitialState(params Statelike[] state)
		{
		}

		public Statelike[] GetState()
		{
			return stateMachine.GetState();
		}

		public bool HasState(Statelike state)
		{
			return stateMachine.HasState(state);		
		}

		public override string ToString ()
		{
			return this.GetType ().Name;
		}

		//////////
		//These should be user implemented for consistent extended behaviour
		//////////
		protected void Awake()
		{
			CoreAwake();
			awake = true;
		}

		protected void Start()
		{
			ExposeSelf ();
			CoreStart();
		}

		protected void Update(){
			//Transition if needed
			if(stateMachine != null){
				stateMachine.Update();
			}
			CoreUpdate();
		}

		protected virtual void CoreAwake(){}
		protected virtual void CoreStart(){}
		protected virtual void CoreUpdate(){}

		protected void TransformState(CoreAction action){
			stateMachine.Ignite(action);
		}

		/// <summary>
		/// Finds all other CoreBehaviours on the gameobject and exposes it's interface.
		/// </summary>
		protected void ExposeSelf(){
			CoreBehaviour[] types = GetComponents<CoreBehaviour>();
			for(int i=0; i < types.Length; ++i){
				if(types[i] != this){
					types[i].RequestExpose(this);
				}
			}
		}

		protected void AddActionHandler<ActionType>(Action<ActionType> actionHandler) where ActionType : CoreAction{
			if(awake){
				Debug.LogError ("AddActionHandler should not be in any method other than CoreAwake! " +
					"This may result in failed interactions.");
			}
			actionMap.Add(typeof(ActionType),
				delegate(CoreAction action){
					actionHandler((ActionType)action);
				}
			);
			Log (this + " has action handler for action: " + typeof(ActionType).Name);
		}

		protected void AddGlobalActionHandler<ActionType>(Interactable subscriber, Action<ActionType> actionHandler) where ActionType : CoreAction{
			ServiceLocator<ActionMediator, NullActionMediator>.Get ().Subscribe<ActionType> (subscriber);
			AddActionHandler<ActionType> (actionHandler);
		}

		protected void Log(string message){
		}
	}
}

using System;
using System.Collections.Generic;
using UnityEngine;

namespace Framework.PlasmaStateSystem
{
	public class State : Statelike, Transitionable
	{
		protected string name;

		protected Dictionary<Type, Transitionlike> transitions;

		protected Statelike superstate;
		protected Statelike[] initialStates;

		protected EnterAction Enter;
		protected UpdateAction Update;
		protected ExitAction Exit;

		public State()
		{
			transitions = new Dictionary<Type, Transitionlike>();

			if (Enter == null) Enter = new EnterAction(NullEnter);
			if (Update == null) Update = new UpdateAction(NullUpdate);
			if (Exit == null) Exit = new ExitAction(NullExit);
		}

		public State(string name) : this()
		{
			this.name = name;
		}

		public State(string name, Statelike superstate) : this(name)
		{
			this.superstate = superstate;
		}

		public State(string name, EnterAction enter) : this(name)
		{
			this.Enter = enter;
		}

		public State(string name, Statelike superstate, EnterAction enter) : this(name, superstate)
		{
			this.Enter = enter;
		}

		public State(string name, Statelike superstate, EnterAction enter, UpdateAction update) : this(name, superstate, enter)
		{
			this.Update = update;
		}

		public State(string name, Statelike superstate, EnterAction enter, UpdateAction update, ExitAction exit) : this(name, superstate, enter)
		{
			this.Update = update;
			this.Exit = exit;
		}

		public State(string name, EnterAction enter, UpdateAction update, ExitAction exit) : this(name)
		{
			this.Enter = enter;
			this.Update = update;
			this.Exit = exit;
		}

		public string GetName()
		{
			return name;
		}

		/// <summary>
		/// Defines the relationship between this state and the the potential super state provided by the consumer.
		/// </summary>
		/// <returns><c>true</c> if this state is a substate of provided super state; otherwise <c>false</c>.</returns>
		/// <param name="superstate">The potential super state.</param>
		public bool IsSubstate(Statelike superstate)
		{
			var isSubstate = false;

			if (this.superstate != null)
			{
				if (this.superstate == superstate)
					return true;
				else
					return this.superstate.IsSubstate(superstate);
			}

			return isSubstate;
		}

		/// <summary>
		/// Returns the state capable of handling the provided spark. 
		/// If superstates contain a transition capable of handling the provided spark return the provided state, else it returns null.
		/// </summary>
		/// <returns>The transitionable offering a transition for handling the provided spark.</returns>
		/// <param name="spark">The spark to handle.</param>
		public Statelike GetHandler(Sparklike spark)
		{
			Statelike handler = null;

			if (transitions.ContainsKey(spark.GetType()))
				handler = this;
			else if (superstate != null)
				handler = superstate.GetHandler(spark);

			return handler;
		}

		public Statelike[] GetLeafStates()
		{
			if (initialStates != null)
			{
				var leafStates = new System.Collections.Generic.List<Statelike>();

				for (int i = 0; i < initialStates.Length; i++)
				{
					leafStates.AddRange(initialStates[i].GetLeafStates());
				}

				return leafStates.ToArray();
			}

			return new Statelike[] { this };
		}

		public void SetTransition<SparkType>(Statelike targetState) where SparkType : Sparklike
		{
			transitions.Add(typeof(SparkType), new Transition(targetState));
		}

		public void SetTransition<SparkType>(Statelike targetState, TransitionCondition condition) where SparkType : Sparklike
		{
			transitions.Add(typeof(SparkType), new Transition(targetState, condition));
		}

		public void SetInitialStates(params Statelike[] initialStates)
		{
			this.initialStates = initialStates;
		}

		public Statelike[] Transition(Sparklike spark)
		{
			Statelike[] newState = null;
			if (transitions.ContainsKey(spark.GetType()))
			{
				var transition = transitions[spark.GetType()];

				if (transition.IsConditional())
				{
					if (transition.Passes())
						newState = transition.GetState().GetLeafStates();
				}
				else
				{
					newState = transition.GetState().GetLeafStates();
				}
			}

			return newState;				//If there is no key default pattern is: return null. If new state is supplied then update state. 
		}

		public void InvokeEnter()
		{
			if (superstate != null)
				superstate.InvokeEnter();

			if (Enter == null)
				Enter = new EnterAction(NullEnter);

			Enter();
		}

		public void InvokeUpdate()
		{
			if (superstate != null)
				superstate.InvokeUpdate();

			if (Update == null)
				Update = new UpdateAction(NullUpdate);

			Update();
		}

		public void InvokeExit()
		{
			if (Exit == null)
				Exit = new ExitAction(NullExit);

			Exit();

			if (superstate != null)
				superstate.InvokeExit();
		}

		public void NullEnter()
		{
			Log("Entering state: " + name);
		}

		public void NullExit()
		{
			Log("Exiting state: " + name);
		}

		public void NullUpdate()
		{

		}

		public override string ToString()
		{
			return name;
		}

		void Log(string message)
		{
		}
	}
}

using System;// To make use of delegate, Func<>, and other staples.
using UnityEngine;

namespace Framework.PlasmaStateSystem {
	//////// Delegates

	/// <summary>
	/// Function representing a condition wherein the spark will be allowed
	/// to move through the transitionlike.
	/// </summary>
	public delegate bool TransitionCondition ();
	/// <summary>
	/// Function representing actions that enact when state enters.
	/// </summary>
	public delegate void EnterAction ();
	/// <summary>
	/// Function representing actions that enact when state exits.
	/// </summary>
	public delegate void ExitAction ();
	/// <summary>
	/// Function representing actions that enact when state updates.
	/// </summary>
	public delegate void UpdateAction ();

	//////// Interfaces

	public interface Statelike : Transitionable {
		/// <summary>
		/// Get the name of this state
		/// </summary>
		string GetName ();

		/// <summary>
		/// Checks if this statelike is a substate of the given state.
		/// </summary>
		/// <param name="superstate">Possible superstate of this.</param>
		/// <returns>True if given state is a superstate of this, false otherwise.</returns>
		bool IsSubstate (Statelike superstate);

		/// <summary>
		/// Get the state, in this state's substates, that will receive the specified <see cref="spark">spark</see>.
		/// </summary>
		/// <returns>The substate that passed the given <see cref="spark">spark</see>.</returns>
		/// <param name="spark">Sparklike to handle.</param>
		Statelike GetHandler (Sparklike spark);

		/// <summary>
		/// Get the active leaf states contained in this state.
		/// </summary>
		/// <returns>The current active leaf states contained in this state.</returns>
		Statelike[] GetLeafStates ();// Active leaves

		/// <summary>
		/// Performs initial setup
		/// </summary>
		/// <param name="initialStates">Set of initial sub-states.</param> 
		void SetInitialStates (params Statelike[] initialStates);

		void InvokeUpdate ();
	}

	public interface Transitionable {
		void SetTransition<SparkType> (Statelike targetState)
			where SparkType : Sparklike;

		void SetTransition<SparkType> (Statelike targetState, TransitionCondition condition)
			where SparkType : Sparklike;

		/// <summary>
		/// Evaluate the given <see cref="spark">spark</see> for this transitionlike to test if it would pass.
		/// </summary>
		/// <returns>The evaluated <see cref="spark">spark</see> and other (state-specific) sparks that may have been generated.</returns>
		/// <param name="spark">Given spark to evaluate.</param>
		Statelike[] Transition (Sparklike spark);

		/// <summary>
		/// The action to take when the state this belongs to is entered.
		/// </summary>
		void InvokeEnter ();// Given as action

		/// <summary>
		/// The action to take when the state this belongs to is exited.
		/// </summary>
		void InvokeExit ();// Given as action
	}

	public interface Sparklike {
	}

	public interface Transitionlike {
		Statelike GetState ();
		TransitionCondition GetCondition ();
		bool IsConditional ();
		bool Passes ();
	}

	public interface Ignitable {
		void Ignite (Sparklike spark);
	}

	public interface Updatable {
		void Update ();
	}

	public interface Statable {
		void SetInitialState (params Statelike[] state);
		Statelike[] GetState ();
		bool HasState (Statelike state);
	}

	public interface StateMachinelike : Ignitable, Statable, Updatable {
	}
}

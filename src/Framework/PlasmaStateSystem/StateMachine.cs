/*
 * Runs a hierarchical state machine whose active set is a list of leaf states, several of which
 * may be active at once. SetInitialState expands the given states to their leaves and must run
 * before Update, GetState or HasState. Ignite only queues a spark. Update handles queued sparks in
 * order, then updates each active leaf and its superstates. Each spark goes to the nearest state
 * with a matching transition, whose active leaves are exited before the target's leaves are
 * entered.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Framework.PlasmaStateSystem
{
	public class StateMachine : Ignitable, Statable, StateMachinelike, Updatable
	{
		protected List<Statelike> state;
		protected List<Sparklike> sparkQueue;

		public StateMachine()
		{
			this.sparkQueue = new List<Sparklike>();
		}

		public void SetInitialState(params Statelike[] state)
		{
			this.state = GetInitialState(state);
		}

		public Statelike[] GetState()
		{
			return state.ToArray();
		}

		//Recursively check if state is contained within the super states
		public bool HasState(Statelike state)
		{
			var richState = false;
			for (int i = 0; i < this.state.Count; i++)
			{
				if (this.state[i].IsSubstate(state))
				{
					richState = true;
					break;
				}
			}

			// True when the state is active itself or is an ancestor of an active leaf; with leaf
			// A1 under A active, both A1 and A count.
			return this.state.Contains(state) ? true : richState;
		}

		#region State Machine Parsing
		/// <summary>
		/// Igniteds a spark which is then handled on the next Update
		/// </summary>
		/// <param name="spark">The spark which will be handled.</param>
		public void Ignite(Sparklike spark)
		{
			Log("\nIgniting: " + spark.GetType().Name);
			sparkQueue.Add(spark);
		}

		/// <summary>
		/// Updates the current state machine.
		/// </summary>
		public void Update()
		{
			HandleSparks();
			for (int i = 0; i < state.Count; i++)
			{
				state[i].InvokeUpdate();
			}
		}

		protected void UpdateState(Statelike handlingState, Statelike[] newState)
		{
			var state = GetStateSnapshot();
			for (int i = 0; i < state.Count; i++)
			{
				if (state[i].IsSubstate(handlingState) || state[i] == handlingState)
				{
					// A leaf's exit also runs every superstate's exit, so an ancestor shared by
					// two exiting leaves has its exit run twice.
					state[i].InvokeExit();
					this.state.Remove(state[i]);
				}
			}

			//Entering New State
			for (int i = 0; i < newState.Length; i++)
			{
				this.state.Add(newState[i]);
				newState[i].InvokeEnter();
			}
		}

		protected List<Statelike> GetInitialState(Statelike[] state)
		{
			var initialState = new System.Collections.Generic.List<Statelike>();
			for (int i = 0; i < state.Length; i++)
			{
				initialState.AddRange(state[i].GetLeafStates());
			}

			return initialState;
		}

		List<Statelike> GetStateSnapshot()
		{
			var snapshot = new List<Statelike>();
			for (int i = 0; i < state.Count; i++)
			{
				snapshot.Add(state[i]);
			}

			return snapshot;
		}

		List<Sparklike> GetSparkQueueSnapshot()
		{
			var snapshot = new List<Sparklike>();
			for (int i = 0; i < sparkQueue.Count; i++)
			{
				snapshot.Add(sparkQueue[i]);
			}

			return snapshot;
		}

		void HandleSparks()
		{
			// Sparks ignited while these are handled, for instance from an Enter action, stay
			// queued until the next Update.
			var snapshot = GetSparkQueueSnapshot();
			for (int i = 0; i < snapshot.Count; i++)
			{
				HandleSpark(snapshot[i]);
			}
		}

		void HandleSpark(Sparklike spark)
		{
			Log("Spark queue: " + string.Join(", ", sparkQueue.Select(i => i.GetType().Name).ToArray()));
			Log("State before transition (" + spark.GetType().Name + "): " + string.Join(", ", state.Select(j => j.ToString()).ToArray()));

			var snapshot = GetStateSnapshot();
			for (int i = 0; i < snapshot.Count; i++)
			{
				// Skips leaves already exited during this spark. If A handles it for active A1 and
				// A2, A1's turn exits both, so A2 is not handled again.
				if (state.Contains(snapshot[i]))
				{
					var handlingState = snapshot[i].GetHandler(spark);
					if (handlingState != null)
					{
						var newState = handlingState.Transition(spark);

						if (newState != null)
							UpdateState(handlingState, newState);
					}
				}
			}

			sparkQueue.Remove(spark);

			Log("State after transition (" + spark.GetType().Name + "): " + string.Join(", ", state.Select(j => j.ToString()).ToArray()));
		}

		void Log(string message)
		{
		}
		#endregion
	}
}

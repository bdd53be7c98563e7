/*
 * Target state with an optional condition. IsConditional is true only when a condition is set, and
 * Passes invokes it, so State.Transition calls Passes only for conditional transitions.
 */
namespace Framework.PlasmaStateSystem
{
	public class Transition : Transitionlike
	{
		protected Statelike targetState;
		protected TransitionCondition condition;

		public Transition(Statelike targetState)
		{
			this.targetState = targetState;
		}

		public Transition(Statelike targetState, TransitionCondition condition) : this(targetState)
		{
			this.condition = condition;
		}

		public Statelike GetState()
		{
			return targetState;
		}

		public TransitionCondition GetCondition()
		{
			return condition;
		}

		public bool IsConditional()
		{
			return condition != null;
		}

		public bool Passes()
		{
			return condition();
		}
	}
}

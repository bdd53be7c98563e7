/*
 * Base for leg components that turn move, dash, turn and stop actions into calls on a required
 * PhysicsMover. Awake registers one handler per action type and caches the mover, so subclasses
 * that override CoreAwake must call the base version. DashAction extends MoveAction without adding
 * data, and it has its own handler.
 */
using UnityEngine;
using Framework;
using Framework.ActorComponents;

namespace Project.Actors
{
    [RequireComponent(typeof(PhysicsMover))]
    public abstract class AbstractLegs : CoreBehaviour
    {
        protected PhysicsMover mover;

        public class MoveAction : CoreAction
        {
            public Vector3 target;

            public MoveAction(Vector3 target)
            {
                this.target = target;
            }
        }

        public class DashAction : MoveAction
        {
            public DashAction(Vector3 target) : base(target)
            {

            }
        }

        public class StopAction : CoreAction
        {
            public StopAction()
            {

            }
        }

        public class TurnAction : CoreAction
        {
            public Vector3 target;

            public TurnAction(Vector3 target)
            {
                this.target = target;
            }
        }

        protected abstract void Move(MoveAction action);

        protected abstract void Dash(DashAction action);

        protected abstract void Turn(TurnAction action);

        protected abstract void Stop(StopAction action);

        protected override void CoreAwake()
        {
            base.CoreAwake();

            AddActionHandler<MoveAction>(Move);
            AddActionHandler<DashAction>(Dash);
            AddActionHandler<TurnAction>(Turn);
            AddActionHandler<StopAction>(Stop);

            // RequireComponent keeps a PhysicsMover on the object, so this lookup finds one.
            mover = GetComponent<PhysicsMover>();
        }
    }
}

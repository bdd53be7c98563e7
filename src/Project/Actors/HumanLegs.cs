/*
 * Legs that forward each action to the PhysicsMover with their own speed and force settings,
 * always passing a (1, 0, 1) vector whose y is zero.
 */
using UnityEngine;
using Framework.StatSystem;

namespace Project.Actors
{
    public class HumanLegs : AbstractLegs
    {
        public Stat moveSpeed = new Stat(1);
        public float moveForce = 1f;
        public float stopForce = 1f;
        public float turnSpeed = 1f;
        public Stat dashSpeed = new Stat(1);
        public float dashForce = 10f;

        protected override void CoreAwake()
        {
            base.CoreAwake();
        }

        protected override void CoreUpdate()
        {
            base.CoreUpdate();
        }

        protected override void Move(MoveAction action)
        {
            // Multiplying the Stat by 1f converts it implicitly to float, which recomputes its
            // modifiers; the force is scaled by 10, so a moveForce of 1 passes 10.
            mover.MoveToward(action.target, moveSpeed * 1f, moveForce * 10, new Vector3(1, 0, 1));
        }

        protected override void Dash(DashAction action)
        {
            mover.MoveToward(action.target, dashSpeed * 1f, dashForce * 10, new Vector3(1, 0, 1));
        }

        protected override void Turn(TurnAction action)
        {
            // Turn speed is a plain float, so no stat modifiers affect it.
            mover.TurnToward(action.target, turnSpeed, new Vector3(1, 0, 1));
        }

        protected override void Stop(StopAction action)
        {
            mover.Stop(stopForce * 10, new Vector3(1, 0, 1));
        }
    }
}

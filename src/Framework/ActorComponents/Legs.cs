/*
 * Walks an actor toward a target position and makes it jump, using the force-based movement of its
 * base class. Move commands only set the target. Each frame UpdateMain compares the distance to
 * the target with stoppingDistance and fires Move or Stop, and CoreUpdate fires TouchGround or
 * LeaveGround from the base class's ground flag. Jump commands fire Jump, which is limited by the
 * jump count. Stats default to 1 until an ExposeAttributes action supplies the actor's own.
 */
using System.Linq;
using UnityEngine;
using Framework.StatSystem;
using Framework.Debugging;
using Framework.PlasmaStateSystem;
using Framework.Utility;

namespace Framework.ActorComponents
{
    [AddComponentMenu("Scripts/Framework/Actor Components/Legs")]
    public class Legs : PhysicsMover
    {
        /// <summary>
        /// Debug text rebuilt every update from the active state names plus the current distance to
        /// the target.
        /// </summary>
        public string stateString;

        public float stoppingDistance = 0.5f;

        public bool moving;

        public Vector3 targetPosition;

        /// <summary>
        /// Sets how long the Jumping state lasts; UpdateJumping resets the timer when it completes
        /// and then fires EndJump.
        /// </summary>
        public UnityTimer jumpFinishTimer = new UnityTimer(0.5f);

        public int jumpCount;

        /// <summary>
        /// Set only by EnterJumping and cleared on landing, so walking off a ledge gives no jump in
        /// the air.
        /// </summary>
        public bool airborneFromJumping;

        private Stat walkSpeed, jumpHeight, maxJumpCount;

        private State main, grounded, standing, walking, running, airborne, jumping, falling, floating, treading, swimming;

        protected override void CoreAwake()
        {
            targetPosition = transform.position;

            walkSpeed = new Stat(1f);
            maxJumpCount = new Stat(1f);
            jumpHeight = new Stat(1f);

            AddActionHandler<MoveCommand>(MoveReaction);
            AddActionHandler<JumpCommand>(JumpReaction);
            AddActionHandler<ExposeAttributes>(SetStats);

            main = new State("Main", null, null, UpdateMain, null);
            grounded = new State("Grounded", main, EnterGrounded);
            standing = new State("Standing", grounded, null, UpdateStanding);
            walking = new State("Walking", grounded, null, UpdateWalking, ExitWalking);
            running = new State("Running", grounded);
            grounded.SetInitialStates(standing);

            airborne = new State("Airborne", main, null, UpdateAirborne);
            jumping = new State("Jumping", airborne, EnterJumping, UpdateJumping);
            falling = new State("Falling", airborne);
            airborne.SetInitialStates(falling);

            floating = new State("Floating", main);
            treading = new State("Treading Water", floating);
            swimming = new State("Swimming", floating);
            floating.SetInitialStates(treading);

            main.SetInitialStates(grounded);

            // With maxJumpCount 1, jumpCount 0 < 1 allows the first jump; after that, 1 < 1 blocks
            // further jumps until EnterGrounded resets the count.
            grounded.SetTransition<Jump>(jumping, () => { return jumpCount < (int)maxJumpCount; });
            // For example, maxJumpCount 2 allows one more jump in the air after a jump from the
            // ground.
            airborne.SetTransition<Jump>(jumping, () => { return jumpCount < (int)maxJumpCount && airborneFromJumping; });
            standing.SetTransition<Move>(walking);
            walking.SetTransition<MoveFast>(running);
            grounded.SetTransition<Stop>(standing);
            grounded.SetTransition<LeaveGround>(airborne);
            treading.SetTransition<Move>(swimming);
            floating.SetTransition<Stop>(treading);
            falling.SetTransition<TouchGround>(grounded);
            jumping.SetTransition<EndJump>(airborne);

            stateMachine = new StateMachine();
            ((Statable)stateMachine).SetInitialState(main);
        }

        protected override void CoreUpdate()
        {
            stateString = string.Join(",", stateMachine.GetState().Select(i => i.ToString()).ToArray()) + ", " + Vector3.Distance(transform.position, targetPosition);
            // Keeps the state machine in step with the ground flag that the base class sets from
            // collisions.
            if (stateMachine.HasState(airborne) && onGround)
            {
                stateMachine.Ignite(new TouchGround());
            }
            if (stateMachine.HasState(grounded) && !onGround)
            {
                stateMachine.Ignite(new LeaveGround());
            }

        }

        private void MoveReaction(MoveCommand action)
        {
            targetPosition = action.GetTargetPosition();
        }

        private void JumpReaction(JumpCommand action)
        {
            stateMachine.Ignite(new Jump());
        }

        private void SetStats(ExposeAttributes action)
        {
            walkSpeed = (Stat)action.GetAttributes().GetStat(StatType.WalkSpeed);
            jumpHeight = (Stat)action.GetAttributes().GetStat(StatType.JumpHeight);
            maxJumpCount = (Stat)action.GetAttributes().GetStat(StatType.MaxJumpCount);
        }

        private void EnterGrounded()
        {
            Log("Grounded");
            jumpCount = 0;
            airborneFromJumping = false;
        }

        private void EnterJumping()
        {
            Log("Jumping");
            // The push along the actor's up axis is jumpHeight times 250, for example 250 for the
            // default of 1.
            LeapToward(transform.position + transform.up, (float)jumpHeight * 250f);
            jumpCount++;
            onGround = false;
            airborneFromJumping = true;
        }

        private void UpdateMain()
        {
            // The moving flag makes each spark fire once per change rather than every frame. With
            // stoppingDistance 0.5, a target 0.6 away fires Move and one 0.4 away fires Stop.
            if (Vector3.Distance(transform.position, targetPosition) > stoppingDistance && !moving)
            {
                stateMachine.Ignite(new Move());
            }
            else if (Vector3.Distance(transform.position, targetPosition) <= stoppingDistance && moving)
            {
                stateMachine.Ignite(new Stop());
            }
        }

        private void UpdateWalking ()
        {
            Log("Moving");
            moving = true;
            Log("WalkSpeed: " + walkSpeed.GetValue());
            // Target speed is walkSpeed times 20 at force 3. The mask (1, 0, 1) drives only the x
            // and z components.
            MoveToward(targetPosition, (float)walkSpeed * 20f, 3f, new Vector3(1, 0, 1));
            // Turn speed 360/60 = 6 gives a Slerp fraction of about 0.1 per frame at 60 frames a
            // second.
            TurnToward(targetPosition, 360f/60, new Vector3(1, 0, 1));
        }

        private void UpdateStanding ()
        {
            moving = false;
            // Brakes only above 0.1 relative speed, and the zero target is measured against the
            // ground, so the actor keeps pace with moving ground.
            if (GetGroundRelativeVelocity().magnitude > 0.1f)
            {
                ChangeVelocity(Vector3.zero, 10f, new Vector3(1, 0, 1));
            }
        }

        private void UpdateJumping ()
        {
            jumpFinishTimer.Advance();
            if (jumpFinishTimer.IsComplete())
            {
                jumpFinishTimer.Reset();
                stateMachine.Ignite(new EndJump());
            }
        }

        private void UpdateAirborne ()
        {
            Log("Airborne");
            moving = true;
            Draw.Line(transform.position, targetPosition, Color.blue);
            
            RaycastHit hit;
            // Skips air steering when anything lies within 1 unit toward the target, and steers
            // with a weaker force of 0.5.
            if (!Physics.Raycast(transform.position, targetPosition - transform.position, out hit, 1f))
            {
                MoveToward(targetPosition, 25f, 0.5f, new Vector3(1, 0, 1));
            }
            TurnToward(targetPosition, 10f, new Vector3(1, 0, 1));
           
        }

        private void ExitWalking()
        {
            Log("Stopped");
            // Cleared when Walking ends, so a later Move can fire again.
            moving = false;
        }

        /// <summary>
        /// Hides the base Log with an empty body, so the messages logged here go nowhere.
        /// </summary>
        protected void Log(string message)
        {
        }
    }
}

/*
 * Turns the cursor position and two buttons into player actions through a three-state machine.
 * Every frame CoreUpdate raycasts from the cursor to refresh movePosition and then acts by state.
 * Moving polls the plant and dash buttons, Dashing lerps toward a fixed dashPosition until
 * dashTimer completes, and Planting holds the player still until plantingTimer completes and then
 * spawns a fireSeed. FixedUpdate walks only in Moving, sending move or stop actions to the legs,
 * flipping the sprite by horizontal velocity and dropping footprints. Both abilities check Stamina
 * first; the dash is paid up front, planting on completion.
 */
using Framework;
using Framework.InteractionSystem;
using Framework.Debugging;
using Framework.Utility;
using UnityEngine;
using UnityEngine.Assertions;
using Framework.StatSystem;

namespace Project.Actors.Player
{
    public class TwoButtonPlayerInput : CoreBehaviour
    {
        /// <summary>
        /// The animator receives these as integers in declaration order, so Moving is 0, Dashing 1
        /// and Planting 2; reordering them changes which animations play.
        /// </summary>
        public enum State
        {
            Moving,
            Dashing,
            Planting
        }

        public Camera inputCamera;
        public State state;
        public float stopDistance = 0.5f;
        public Stat dashSpeed = new Stat(10f);
        public Stat dashDistance;
        public Stat plantingTime = new Stat(1f);
        public float plantStaminaCost = 1f;
        public float dashStaminaCost = 0.2f;
        public GameObject fireSeed;
        public GameObject footPrints;

        private Vector3 movePosition;
        private Vector3 dashPosition;
        private Stamina stamina;
        /// <summary>
        /// A dash ends when this timer completes, however far the player has got toward
        /// dashPosition.
        /// </summary>
        private UnityTimer dashTimer = new UnityTimer(0.5f, false);
        private UnityTimer plantingTimer;
        private GameObject visual;
        private Animator animator;
        private Rigidbody rigidbody;
        private Vector3 lastFootPrintPosition;

        protected override void CoreAwake()
        {
            stamina = GetComponent<Stamina>();
            // Built here because a field initializer cannot read the instance field plantingTime.
            plantingTimer = new UnityTimer(plantingTime, false);
            visual = transform.FindChildRecursively("Visual").gameObject;
            animator = visual.GetComponent<Animator>();
            rigidbody = GetComponent<Rigidbody>();
        }

        protected override void CoreStart()
        {
            state = State.Moving;
        }

        protected override void CoreUpdate()
        {
            // Update the move position
            RaycastHit? hit = GetMouseTargetHit();
            if (hit != null)
            {
                // The target keeps the player's own height, so the later distance check measures
                // only the ground-plane gap; when the ray misses, the previous target is kept.
                movePosition = new Vector3(hit.Value.point.x, transform.position.y, hit.Value.point.z);
            }

            switch (state)
            {
                case State.Dashing:
                    // Lerp covers a fraction dashSpeed*deltaTime of the remaining gap each frame,
                    // clamped to 1. At 10 and 0.016 s that is 16%, so the approach slows as it
                    // closes in.
                    transform.position = Vector3.Lerp(transform.position, dashPosition, dashSpeed * Time.deltaTime);
                    dashTimer.Advance();
                    if (dashTimer.IsComplete())
                    {
                        dashTimer.Reset();
                        state = State.Moving;
                    }
                    break;
                case State.Moving:
                    HandleButton1();
                    // Both buttons are polled in the same frame, so if both are released together
                    // the dash overrides the planting state just set.
                    HandleButton2();
                    break;
                case State.Planting:
                    // Sent every frame while planting so the legs stay stopped.
                    Interact(new AbstractLegs.StopAction());
                    plantingTimer.Advance();
                    if (plantingTimer.IsComplete())
                    {
                        // The seed is placed at height -0.1, the same value as
                        // MaintainDepth.SeedDepth, and the planting stamina is charged only at
                        // this point.
                        Instantiate(fireSeed, new Vector3(transform.position.x, -0.1f, transform.position.z), new Quaternion());
                        Interact(new Stamina.UseStaminaAction(plantStaminaCost));
                        plantingTimer.Reset();
                        state = State.Moving;
                    }
                    break;
            }

            animator.SetInteger("State", (int)state);

            if (Input.GetKeyUp(KeyCode.Escape))
            {
                Application.Quit();
            }
        }

        protected void FixedUpdate()
        {
            switch (state)
            {
                case State.Moving:
                    // Beyond stopDistance of the cursor target the legs get a move action each
                    // physics step; inside it they get a stop action.
                    if (Vector3.Distance(movePosition, transform.position) > stopDistance)
                    {
                        Draw.Axis(movePosition);
                        Interact(new AbstractLegs.MoveAction(movePosition));
                    }
                    else
                    {
                        Interact(new AbstractLegs.StopAction());
                    }
                    // Zero or negative x velocity picks the -1 scale, so a standing player faces
                    // the negative-x side.
                    if (rigidbody.velocity.x > 0)
                    {
                        transform.localScale = new Vector3(1f, transform.localScale.y, transform.localScale.z);
                    }
                    else
                    {
                        transform.localScale = new Vector3(-1f, transform.localScale.y, transform.localScale.z);
                    }

                    if (footPrints != null)
                    {
                        // A footprint is dropped each time the player is more than 0.5 units from
                        // the last one, placed 0.1 below the body and turned along the velocity;
                        // lastFootPrintPosition starts at the origin.
                        if (rigidbody.velocity.magnitude > 0f && Vector3.Distance(transform.position, lastFootPrintPosition) > 0.5f)
                        {
                            Instantiate(footPrints, transform.position - (Vector3.up * 0.1f), Quaternion.LookRotation(rigidbody.velocity.normalized, Vector3.up));
                            lastFootPrintPosition = transform.position;
                        }
                    }

                    // Speed is divided by 3 before it reaches the animator, so a speed of 3 gives
                    // 1.
                    animator.SetFloat("Speed", rigidbody.velocity.magnitude / 3f);
                    break;
                case State.Dashing:
                    break;
                case State.Planting:
                    break;
            }
        }

        private void HandleButton1()
        {
             // Reacts on button release, not on press.
             if (Input.GetMouseButtonUp(0) || Input.GetButtonUp("Plant"))
            {
                if (stamina.stamina >= plantStaminaCost)
                {
                    state = State.Planting;
                }
            }
        }

        private void HandleButton2()
        {
            if (Input.GetMouseButtonUp(1) || Input.GetButtonUp("Dash"))
            {
                if (stamina.stamina >= dashStaminaCost)
                {
                    // The dash aims at the cursor target as it is now; later cursor moves do not
                    // redirect it.
                    dashPosition = movePosition;
                    Interact(new Stamina.UseStaminaAction(dashStaminaCost));
                    state = State.Dashing;
                }
            }
        }

        private RaycastHit? GetMouseTargetHit()
        {
            // Takes the cursor point one unit in front of inputCamera, then aims from
            // Camera.main's position through it. An orthographic main camera uses its forward
            // vector instead, since its view rays are parallel. A miss within 100 units returns
            // null.
            Vector3 virtualPosition = inputCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 1f));
            RaycastHit rayHit;
            Vector3 virtualForward = virtualPosition - Camera.main.transform.position;
            if (Camera.main.orthographic)
            {
                virtualForward = Camera.main.transform.forward;
            }
            Draw.Line(virtualPosition, virtualPosition + virtualForward * 100f, Color.red);
            if (Physics.Raycast(virtualPosition, virtualForward, out rayHit, 100f))
            {
                return rayHit;
            }

            return null;
        }
    }
}

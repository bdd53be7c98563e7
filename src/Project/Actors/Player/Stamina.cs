/*
 * Keeps stamina between zero and a modifiable maximum; it regenerates in timed steps and drops
 * through use or consume actions.
 */
using Framework;
using Framework.StatSystem;
using Framework.Utility;
using UnityEngine;

namespace Project.Actors.Player
{
    public class Stamina : CoreBehaviour
    {
        public Stat maxStamina = new Stat(1);
        public Stat staminaRegenRate = new Stat(0.1f);
        public float stamina = 1;

        UnityTimer regenTimer = new UnityTimer(1, false);

        protected override void CoreAwake()
        {
            AddActionHandler<UseStaminaAction>(UseStamina);
            AddActionHandler<ConsumeStaminaAction>(ConsumeStamina);

            // Starts full, because the Stat converts implicitly to its current modified value.
            stamina = maxStamina;
        }

        protected override void CoreUpdate()
        {
            regenTimer.Advance();

            // The timer is only reset after a regen step, so at full stamina it stays complete,
            // and the next drop below max regenerates on the very next frame.
            if (regenTimer.IsComplete() && stamina < maxStamina)
            {
                stamina += staminaRegenRate;
                regenTimer.Reset();
            }

            // This also clears negatives left by UseStamina; for example, 0.2 minus 0.5 stays at
            // -0.3 until clamped to 0 here.
            stamina = Mathf.Clamp(stamina, 0, maxStamina);
        }

        void UseStamina(UseStaminaAction action)
        {
            stamina -= action.amount;
        }

        void ConsumeStamina(ConsumeStaminaAction action)
        {
            stamina = 0;
        }

        public class UseStaminaAction : CoreAction
        {
            public float amount;

            public UseStaminaAction(float amount)
            {
                this.amount = amount;
            }
        }

        public class ConsumeStaminaAction : CoreAction
        {
            public ConsumeStaminaAction()
            {

            }
        }
    }

}

/*
 * Each frame sets the health and stamina bar widths to 200 times the player's current values, so 1
 * gives a 200-unit bar and 0.5 a 100-unit one; the height delta stays zero.
 */
using Framework;
using Project.Actors.Player;
using UnityEngine;
using UnityEngine.UI;

namespace Project.Display
{
    public class StatusDisplay : CoreBehaviour
    {
        public Health playerHealth;
        public Stamina playerStamina;
        public RectTransform healthBar;
        public RectTransform staminaBar;

        protected override void CoreAwake()
        {
        }

        protected override void CoreUpdate()
        {
            healthBar.sizeDelta = new Vector2(playerHealth.health * 200f, 0f);
            staminaBar.sizeDelta = new Vector2(playerStamina.stamina * 200f, 0f);
        }
    }
}

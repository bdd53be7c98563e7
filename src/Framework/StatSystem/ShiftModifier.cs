/*
 * Modifier that adds a fixed amount to a stat's running value; for example, current 3 with amount
 * 2 gives 5.
 */
namespace Framework.StatSystem
{
    public class ShiftModifier : Modifierlike
    {
        float ammount;

        public ShiftModifier(float ammount)
        {
            this.ammount = ammount;
        }

        public float GetStrength()
        {
            return ammount;
        }

        public float Apply(ModifiableVariable stat)
        {
            return stat.GetCurrentValue() + ammount;
        }
    }
}

/*
 * Modifier that adds to a stat's running value the change its factor makes to the base value.
 */
namespace Framework.StatSystem
{
    public class ScaleModifier : Modifierlike
    {
        public float factor;

        public ScaleModifier(float factor)
        {
            this.factor = factor;
        }

        public float GetStrength()
        {
            return factor;
        }

        public float Apply(ModifiableVariable stat)
        {
            // For example, base 4, current 6 and factor 1.5 give 6 + (6 - 4) = 8.
            return stat.GetCurrentValue() + ((stat.GetBaseValue() * factor) - stat.GetBaseValue());
        }
    }
}

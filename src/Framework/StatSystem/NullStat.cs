/*
 * Fixed-value stat that ignores every modifier operation and keeps no superstat. Its value,
 * current value and base value are all the same number, which is 1 unless one is given.
 */
using Framework.Utility;

namespace Framework.StatSystem
{
    [System.Obsolete("Not currently required")]
    public class NullStat : ModifiableVariable, Statlike
    {
        float value;

        public NullStat()
        {
            value = 1;
        }

        public NullStat(float value)
        {
            this.value = value;
        }

        public string GetName()
        {
            return "Null";
        }

        public void SetSuperstat(Statlike superstat)
        {
        }

        public void AddModifier(Modifierlike modifier)
        {
        }

        public void RemoveModifier(Modifierlike modifier)
        {
        }

        public void RemoveModifier<ModifierType>(float strength) where ModifierType : Modifierlike
        {
        }

        /// <summary>
        /// Returns a new empty list on each call, so anything a caller adds to it has no effect on
        /// this stat.
        /// </summary>
        public System.Collections.Generic.List<Modifierlike> GetModifiers()
        {
            return new System.Collections.Generic.List<Modifierlike>();
        }

        public float GetValue()
        {
            return value;
        }

        public float GetCurrentValue()
        {
            return value;
        }

        public float GetBaseValue()
        {
            return value;
        }

        /// <summary>
        /// Lets the stat be used directly as a float, always giving its fixed value.
        /// </summary>
        public static implicit operator float(NullStat self)
        {
            return self.GetValue();
        }
    }
}

/*
 * Numeric stat with a base value, its own modifier list and an optional superstat whose modifiers
 * are applied first. GetValue recomputes from the base on every call and stores each intermediate
 * result in currentValue, so each modifier can read the running value through GetCurrentValue.
 */
using Framework.Utility;
using System;
using System.Collections.Generic;

namespace Framework.StatSystem
{
    [System.Serializable]
    public class Stat : ModifiableVariable, Statlike
    {
        string name;
        public float baseValue;
        float currentValue;

        List<Modifierlike> modifiers;

        Statlike superstat;

        public Stat(float value)
        {
            baseValue = value;
            modifiers = new List<Modifierlike>();
        }

        public Stat(string name, float value) : this(value)
        {
            this.name = name;
        }

        public string GetName()
        {
            return name;
        }

        public void SetSuperstat(Statlike superstat)
        {
            // Only a direct self reference is rejected; a longer cycle through other stats is not
            // checked.
            if (superstat == this)
            {
                throw new ArgumentException("Superstat is the same as stat it was passed into, will cause an infinite loop!");
            }

            this.superstat = superstat;
        }

        public void AddModifier(Modifierlike modifier)
        {
            modifiers.Add(modifier);
        }

        public void RemoveModifier(Modifierlike modifier)
        {
            modifiers.Remove(modifier);
        }

        public void RemoveModifier<ModifierType>(float strength) where ModifierType : Modifierlike
        {
            for (int i = 0; i < modifiers.Count; i++)
            {
                // Matches the exact runtime type, not subclasses, and requires exact float
                // equality of strength; only the first match in this stat's own list is removed.
                if (modifiers[i].GetType() == typeof(ModifierType) && modifiers[i].GetStrength() == strength)
                {
                    modifiers.RemoveAt(i);
                    return;
                }
            }
        }

        public List<Modifierlike> GetModifiers()
        {
            List<Modifierlike> modifiers = new List<Modifierlike>();

            // Superstat modifiers come first, including any the superstat inherits from its own
            // superstat, which matches the order GetValue applies them in.
            if (superstat != null)
            {
                modifiers.AddRange(superstat.GetModifiers());
            }

            modifiers.AddRange(this.modifiers);

            return modifiers;
        }

        public float GetBaseValue()
        {
            return baseValue;
        }

        public float GetCurrentValue()
        {
            return currentValue;
        }

        public float GetValue()
        {
            currentValue = baseValue;
            if (superstat != null)
                for (int i = 0; i < superstat.GetModifiers().Count; i++)
                {
                    // Each modifier receives this stat, so its Apply reads the result left by the
                    // previous one; for example, base 2 with shift 1 then scale 1.5 goes 2, then
                    // 3, then 3 + 1 = 4.
                    currentValue = superstat.GetModifiers()[i].Apply(this);
                }

            for (int i = 0; i < modifiers.Count; i++)
            {
                currentValue = modifiers[i].Apply(this);
            }

            return currentValue;
        }

        public static implicit operator float(Stat self)
        {
            return self.GetValue();
        }

        public static implicit operator int(Stat self)
        {
            // The cast truncates toward zero, so a value of 2.9 becomes 2.
            return (int)self.GetValue();
        }
    }
}

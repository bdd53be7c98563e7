/*
 * Bundles stat modifiers that are added to an Attributes component together and, when a duration
 * is given, taken off again once a timer runs out. Apply must come before Update or the private
 * Remove, because it stores the Attributes that the timed removal uses; Attributes ticks Update
 * every frame. StatModifiers supports collection-initializer syntax through its two-argument Add.
 */
using Framework.Utility;
using System;
using System.Collections.Generic;

namespace Framework.StatSystem
{
    [System.Serializable]
    public class StatEffect : StatEffectlike
    {
        public bool timerOn;
        StatModifiers statModifiers;
        UnityTimer effectTimer;
        Attributes attributes;

        public StatEffect(StatModifiers statModifiers)
        {
            // Without a duration, effectTimer stays null, so the effect never expires and
            // TimeRemaining reports 0.
            timerOn = false;
            this.statModifiers = statModifiers;
        }

        public StatEffect(StatModifiers statModifiers, float time) : this(statModifiers)
        {
            effectTimer = new UnityTimer(time, false);
        }

        public StatEffect(StatType.Id id, Modifierlike modifier, float time) : this(new StatModifiers { { id, modifier } }, time)
        {
        }

        public float TimeRemaining()
        {
            if (effectTimer != null)
            {
                // For example, a 3-second effect advanced by 1.2 seconds reports 1.8; after
                // expiry, the reset timer reports the full 3 again.
                return effectTimer.GetEnd() - effectTimer.GetCurrent();
            }
            else
            {
                return 0;
            }
        }

        public void Apply(Attributes attributes)
        {
            this.attributes = attributes;

            if (effectTimer != null)
            {
                timerOn = true;
            }

            for (int i = 0; i < statModifiers.Count; i++)
            {
                attributes.GetStat(statModifiers[i].id).AddModifier(statModifiers[i].modifier);
            }
        }

        public void Remove(Attributes attributes)
        {
            for (int i = 0; i < statModifiers.Count; i++)
            {
                // Removal works by modifier reference, so it only undoes modifiers on stats that
                // GetStat returns from the stored table, and each call removes one occurrence.
                attributes.GetStat(statModifiers[i].id).RemoveModifier(statModifiers[i].modifier);
            }
        }

        public void Update()
        {
            if (effectTimer != null && timerOn)
            {
                effectTimer.Advance();

                if (effectTimer.IsComplete())
                {
                    timerOn = false;
                    Remove();
                    // Reset rewinds the timer, so a later Apply of the same effect counts the full
                    // duration again.
                    effectTimer.Reset();
                }
            }
        }

        void Remove()
        {
            for (int i = 0; i < statModifiers.Count; i++)
            {
                attributes.GetStat(statModifiers[i].id).RemoveModifier(statModifiers[i].modifier);
            }
        }
    }

    public class StatModifier
    {
        public StatType.Id id;
        public Modifierlike modifier;

        public StatModifier(StatType.Id id, Modifierlike modifier)
        {
            this.id = id;
            this.modifier = modifier;
        }
    }

    public class StatModifiers : System.Collections.Generic.List<StatModifier>
    {
        public void Add(StatType.Id id, Modifierlike modifier)
        {
            Add(new StatModifier(id, modifier));
        }
    }
}

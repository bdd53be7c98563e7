/*
 * Component that holds an actor's stats by id, along with the stat effects applied to it. Awake
 * builds the stat table and registers handlers for modifier and effect actions. Start then
 * announces this component to its sibling components through an ExposeAttributes action. Each
 * frame, every stored effect is ticked so that timed ones can expire.
 */
using Framework.InteractionSystem;
using System.Collections.Generic;
using Framework.Utility;
using Assets.Framework.Classes.Experiments;

namespace Framework.StatSystem
{
    [UnityEngine.AddComponentMenu("Scripts/Framework/Actor Components/Base/Attributes")]
    public class Attributes : CoreBehaviour
    {
        public System.Collections.Generic.Dictionary<StatType.Id, Statlike> stats;
        public List<StatEffect> statEffects;

        public Statlike GetStat(StatType.Id id)
        {
            // A missing id yields a new Stat with base 1 that is not stored, so modifiers added to
            // it are not seen by later lookups.
            if (!stats.ContainsKey(id))
            {
                return new Stat(1);
            }

            return stats[id];
        }

        public Statlike GetStat(StatType.Id id, float defaultValue)
        {
            if (!stats.ContainsKey(id))
            {
                return new Stat(defaultValue);
            }

            return stats[id];
        }

        public Statlike GetStat(StatType.Id id, StatType.Id fallbackId, float defaultValue)
        {
            // Lookup order is the primary id, then fallbackId, then a new unstored Stat of
            // defaultValue.
            if (!stats.ContainsKey(id))
            {
                if (!stats.ContainsKey(fallbackId))
                {
                    return new Stat(defaultValue);
                }

                return stats[fallbackId];
            }
            else
            {
                return stats[id];
            }
        }

        protected override void CoreAwake()
        {
            //individual stats use the implicit == operator casting on them, so can be compared to like floats but will automatically be set to base if no modifiers
            stats = new Dictionary<StatType.Id, Statlike>();
            stats.Add(StatType.Example, new Stat("Example", 5));
            stats.Add(StatType.WalkSpeed, new Stat("Walk Speed", 1));
            stats.Add(StatType.JumpHeight, new Stat("Jump Height", 1));
            stats.Add(StatType.MaxJumpCount, new Stat("Jump Count", 1));

            statEffects = new List<StatEffect>();

            AddActionHandler<SendModifier>(ApplyModifier);
            AddActionHandler<ApplyStatEffect>(AddStatEffect);
        }

        protected override void CoreStart()
        {
            // Sent in Start rather than in Awake, so the stats built in CoreAwake already exist
            // when other components get this reference.
            SelfInteract(new ExposeAttributes(this));
        }

        protected override void CoreUpdate()
        {
            // Expired effects stay in the list, but their Update does nothing once their timer has
            // switched off.
            for (int i = 0; i < statEffects.Count; i++)
            {
                statEffects[i].Update();
            }
        }

        void ApplyModifier(SendModifier action)
        {
            GetStat(action.GetStatId()).AddModifier(action.GetModifier());
        }

        void AddStatEffect(ApplyStatEffect action)
        {
            statEffects.Add(action.GetStatEffect());
            action.GetStatEffect().Apply(this);
        }
    }
}

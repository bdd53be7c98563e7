/*
 * An action that pairs a StatType.Id with a Modifierlike. Both are set in the constructor and read
 * back through the getters.
 */
using UnityEngine;
using Framework;
using Framework.StatSystem;

namespace Assets.Framework.Classes.Experiments{
	public class SendModifier : CoreAction {

		private StatType.Id statId;
		private Modifierlike modifier;

		public SendModifier(CoreBehaviour sender, StatType.Id statId, Modifierlike modifier) : base(sender) {
			this.statId = statId;
			this.modifier = modifier;
		}

		public StatType.Id GetStatId(){
			return statId;
		}

		public Modifierlike GetModifier(){
			return modifier;
		}
	}
}

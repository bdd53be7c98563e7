/*
 * An action that carries one StatEffect from its sender; ExperimentalConsumable builds and
 * delivers it.
 */
using UnityEngine;
using Framework;
using Framework.StatSystem;

namespace Assets.Framework.Classes.Experiments{
	public class ApplyStatEffect : CoreAction {

		private StatEffect statEffect;

		public ApplyStatEffect(CoreBehaviour sender, StatEffect statEffect) : base(sender) {
			this.statEffect = statEffect;
		}

		public StatEffect GetStatEffect(){
			return statEffect;
		}
	}
}

using UnityEngine;
using Framework;

namespace Framework{
	namespace Experiments{
		public class ExperimentalItemDefinitions : CoreBehaviour {

			protected override void CoreAwake ()
			{
			}
		}
	}
}

/*
 * Spark that returns a holding slot from Using Item to Idle.
 */
using Framework.PlasmaStateSystem;

namespace Framework.ActorComponents
{
	public class EndUse : Spark
	{
	}
}

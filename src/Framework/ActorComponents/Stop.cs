/*
 * Spark that returns grounded legs to Standing, or floating legs to Treading.
 */
using Framework.PlasmaStateSystem;

namespace Framework.ActorComponents
{
	public class Stop : Spark
	{
	}
}

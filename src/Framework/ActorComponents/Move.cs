/*
 * Spark that starts Walking from Standing, or Swimming from Treading Water.
 */
using Framework.PlasmaStateSystem;

namespace Framework.ActorComponents
{
	public class Move : Spark
	{
	}
}

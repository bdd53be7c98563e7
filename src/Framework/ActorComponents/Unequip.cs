/*
 * Spark that moves an item slot from Holding back to Empty.
 */
using Framework.PlasmaStateSystem;

namespace Framework.ActorComponents
{
	public class Unequip : Spark
	{
	}
}

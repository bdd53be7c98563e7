/*
 * Spark that moves an item slot from Empty to Holding.
 */
using Framework.PlasmaStateSystem;

namespace Framework.ActorComponents
{
	public class Equip : Spark
	{
	}
}

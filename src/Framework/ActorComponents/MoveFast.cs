/*
 * Spark that moves the legs from Walking to Running.
 */
using Framework.PlasmaStateSystem;

namespace Framework.ActorComponents
{
	public class MoveFast : Spark
	{
	}
}

/*
 * Spark that sends an item slot from any state into Forced Empty.
 */
using Framework.PlasmaStateSystem;

namespace Framework.ActorComponents
{
    public class ForceEmpty : Spark
    {
    }
}

/*
 * Spark that returns an item slot from Forced Empty to Empty.
 */
using Framework.PlasmaStateSystem;

namespace Framework.ActorComponents
{
    public class ReleaseForceEmpty : Spark
    {
    }
}

/*
 * Spark that moves a holding slot from Idle to Using Item.
 */
using Framework.PlasmaStateSystem;

namespace Framework.ActorComponents
{
    public class Use : Spark
    {
    }
}

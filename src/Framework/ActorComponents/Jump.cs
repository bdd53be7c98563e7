/*
 * Spark that enters Jumping, subject to the jump count guards.
 */
using Framework.PlasmaStateSystem;

namespace Framework.ActorComponents
{
    public class Jump : Spark
    {
    }
}

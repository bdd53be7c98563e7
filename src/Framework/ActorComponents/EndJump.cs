/*
 * Spark that moves the legs out of Jumping into Airborne.
 */
using Framework.PlasmaStateSystem;

namespace Framework.ActorComponents
{
    public class EndJump : Spark
    {
    }
}

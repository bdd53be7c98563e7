/*
 * Spark that moves the legs from any grounded state into Airborne.
 */
using Framework.PlasmaStateSystem;

namespace Framework.ActorComponents
{
    public class LeaveGround : Spark
    {
    }
}

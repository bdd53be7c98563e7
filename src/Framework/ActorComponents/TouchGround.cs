/*
 * Spark that takes falling legs back into Grounded.
 */
using Framework.PlasmaStateSystem;

namespace Framework.ActorComponents
{
    public class TouchGround : Spark
    {
    }
}

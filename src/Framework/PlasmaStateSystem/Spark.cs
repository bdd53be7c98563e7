/*
 * Base for sparks, the events a StateMachine queues and routes by exact runtime type.
 */
namespace Framework.PlasmaStateSystem
{
	public abstract class Spark : Sparklike
	{
		protected Spark()
		{
			
		}
	}
}

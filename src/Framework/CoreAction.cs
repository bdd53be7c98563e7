/*
 * The base class for framework actions: it passes the sender, or null, to the Action base. The
 * runtime type name serves as its text in log messages.
 */
using Framework.InteractionSystem;
using Framework.PlasmaStateSystem;
namespace Framework
{
	public class CoreAction : Action, Sparklike
	{
		protected CoreAction () : base (null) {}
		protected CoreAction (CoreBehaviour sender) : base (sender) {}

		public override string ToString ()
		{
			return GetType ().Name;
		}
	}
}

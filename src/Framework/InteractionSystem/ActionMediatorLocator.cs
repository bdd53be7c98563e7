/*
 * Locates the shared ActionMediator, with NullActionMediator as its null-object type.
 */
using Framework.Sharing;

namespace Framework.InteractionSystem
{
	public class ActionMediatorLocator : ServiceLocator<ActionMediator, NullActionMediator> 
	{

	}
}

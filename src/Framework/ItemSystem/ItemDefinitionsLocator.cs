/*
 * Locates the shared ItemDefinitions, with NullItemDefinitions as its null-object type.
 */
using Framework.Sharing;

namespace Framework.ItemSystem
{
	public class ItemDefinitionsLocator : ServiceLocator<ItemDefinitions, NullItemDefinitions>
	{

	}
}

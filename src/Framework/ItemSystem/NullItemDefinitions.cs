/*
 * Lookup always throws here, but the method hides the base with new rather than overriding it, so
 * it applies only through this type.
 */
using System;

namespace Framework.ItemSystem
{
	public class NullItemDefinitions : ItemDefinitions
	{
		public new ItemDefinitionlike GetItemDefinition(string name)
		{
			throw new ArgumentException("An item definition with name: " + name + " does not exist.");
		}
	}
}

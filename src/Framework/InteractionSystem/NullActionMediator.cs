/*
 * Mediator whose Broadcast delivers nothing: it writes a console notice and returns false.
 */
using System;

namespace Framework.InteractionSystem
{
	public class NullActionMediator : ActionMediator
	{
		public override bool Broadcast(Actionlike action)
		{
			Console.WriteLine("A broadcast was attempted on a NullActionMediator.");
			return false;
		}
	}
}

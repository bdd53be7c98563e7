/*
 * Delivers an action to every receiver listed under its exact runtime type, removing null entries
 * on the way. Reports whether at least one receiver accepted it.
 */
using Framework.Sharing;
using Framework.Utility;

namespace Framework.InteractionSystem
{
	public class ActionMediator : Mediator<Actionlike, Interactable>
	{
		//Broadcast
		//			Input:	Actionlike
		//					
		//			Output: Bool; Is message received or not.
		public override bool Broadcast(Actionlike action)
		{
			int count = 0;
			if (messageMap.ContainsKey(action.GetType()))
				for (int i = 0; i < messageMap[action.GetType()].Count; i++)
				{
					if (messageMap[action.GetType()][i] == null)
					{
						messageMap[action.GetType()].RemoveAt(i); 
						// Stepping back keeps the next receiver from being skipped after the
						// removal.
						i--;
					}
					else
					{
						if (messageMap[action.GetType()][i].Receive(action))
							count++;
					}
				}
			return count > 0;
		}
	}
}

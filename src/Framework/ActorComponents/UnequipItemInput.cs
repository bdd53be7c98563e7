/*
 * Action with no payload that asks an item slot to drop its held item.
 */
namespace Framework.ActorComponents
{
    public class UnequipItemInput : CoreAction
    {
        public UnequipItemInput(CoreBehaviour sender) : base(sender) {}
    }
}

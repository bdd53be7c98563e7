/*
 * Item transfer action that asks an item slot to equip the given item.
 */
using Framework.ItemSystem;

namespace Framework.ActorComponents
{
    public class EquipItemInput : ItemTransfer
    {
        public EquipItemInput(CoreBehaviour sender, Itemlike item) : base(sender, item)
        {
        }
    }
}

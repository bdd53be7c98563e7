/*
 * Checks that item definitions build the right concrete item class. The constructor registers
 * definition Test of ItemType.Example and Test2 of ItemType.TestType with the shared
 * ItemDefinitions service. Setup fetches Test before each test and Shutdown clears it. The tests
 * expect an Example definition to produce a plain Item and a TestType definition to produce a
 * TestItem.
 */
using System;
using Framework.ItemSystem;
using Testing.Root;
using UnityEngine;
using Framework.Utility;
using Framework.Sharing;

namespace Testing.ItemSystem
{
    /// <summary>
    /// Minimal Item subclass with empty inventory hooks, used as the expected product of the
    /// TestType definition.
    /// </summary>
    public class TestItem : Item
    {
        public TestItem(ItemDefinitionlike definition, GameObject owner) : base(definition, owner)
        {
        }

        public override void EnterInventory()
        {
        }

        public override void LeaveInventory()
        {
        }
    }

    public class ItemDefinitionTests : Tests
    {
        ItemDefinition itemDefinition;

        public ItemDefinitionTests()
        {
            ServiceLocator<ItemDefinitions, NullItemDefinitions>.Get().AddItemDefinition(
                new ItemDefinition("Test", ItemType.Example, "Test item."));
            ServiceLocator<ItemDefinitions, NullItemDefinitions>.Get().AddItemDefinition(
                new ItemDefinition("Test2", ItemType.TestType, "Test item 2."));
        }

        public void Setup()
        {
            // The cast throws if the registered Test definition is not an ItemDefinition.
            itemDefinition = (ItemDefinition)ServiceLocator<ItemDefinitions, NullItemDefinitions>.Get().GetItemDefinition("Test");
        }

        public void Shutdown()
        {
            itemDefinition = null;
        }

        public void CreateItemInstanceTest()
        {
            GameObject go = new GameObject();
            go.name = "CreateItemInstanceTest Object";
            Itemlike item = itemDefinition.CreateItemInstance(go);
            Assert(item != null, "Item not null");
            // GetType gives the exact runtime type, so an Item subclass would not pass this check.
            Assert(item.GetType(), typeof(Item), "Item is type of ExampleItem");
        }

        public void CreateItemInstanceTest_Alternate()
        {
            ItemDefinitionlike definition = ServiceLocator<ItemDefinitions, NullItemDefinitions>.Get().GetItemDefinition("Test2");
            GameObject go = new GameObject();
            go.name = "CreateItemInstanceTest_Alternative Object";
            Itemlike item = definition.CreateItemInstance(go);
            Assert(item != null, "Item not null");
            Assert(item.GetType(), typeof(TestItem), "Item is type of TestItem");
        }
    }
}

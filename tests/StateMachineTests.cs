/*
 * Builds the item slot's state tree by hand and checks how StateMachine handles sparks. Ignite
 * only queues a spark; Update applies queued sparks in order, then runs update actions. The trace
 * list records enter, update and exit actions so their order can be asserted.
 */
using System.Collections.Generic;
using System.Linq;
using Framework.ActorComponents;
using Framework.PlasmaStateSystem;
using Xunit;

namespace Tests
{
	/// <summary>The item slot's chain of states, as ItemSlot builds it.</summary>
	public class StateMachineTests
	{
		readonly List<string> trace = new List<string>();
		readonly State main, empty, forcedEmpty, holding, idle, usingItem;
		readonly StateMachine machine = new StateMachine();
		/// <summary>
		/// Guard of the Empty-to-Holding Equip transition; tests flip it to block that move.
		/// </summary>
		bool allowed = true;

		public StateMachineTests()
		{
			// Constructor arguments after the name are an optional superstate, then enter, update
			// and exit actions; null skips one.
			main = new State("Main", () => trace.Add("enter Main"), () => trace.Add("update Main"), () => trace.Add("exit Main"));
			empty = new State("Empty", main, () => trace.Add("enter Empty"));
			forcedEmpty = new State("Forced Empty", main);
			holding = new State("Holding", main, () => trace.Add("enter Holding"), () => trace.Add("update Holding"));
			idle = new State("Idle", holding, null, () => trace.Add("update Idle"), () => trace.Add("exit Idle"));
			usingItem = new State("Using Item", holding);
			// Initial states pick the substate entered with a parent: entering Holding lands in
			// Idle, starting in Main lands in Empty.
			holding.SetInitialStates(idle);
			main.SetInitialStates(empty);
			empty.SetTransition<Equip>(holding, () => allowed);
			holding.SetTransition<Unequip>(empty);
			main.SetTransition<ForceEmpty>(forcedEmpty);
			forcedEmpty.SetTransition<ReleaseForceEmpty>(empty);
			idle.SetTransition<Use>(usingItem);
			usingItem.SetTransition<EndUse>(idle);
			machine.SetInitialState(main);
		}

		string States()
		{
			// GetState gives the innermost active states, so this reads Idle rather than the whole
			// chain.
			return string.Join(",", machine.GetState().Select(s => s.GetName()));
		}

		[Fact]
		public void SparkMovesTheStateOnTheNextUpdate()
		{
			machine.Ignite(new Equip());
			Assert.Equal("Empty", States());
			machine.Update();
			Assert.Equal("Idle", States());
			Assert.True(machine.HasState(holding));
			Assert.True(machine.HasState(main));
			Assert.False(machine.HasState(empty));
		}

		[Fact]
		public void ConditionalTransitionWaitsForItsCondition()
		{
			allowed = false;
			machine.Ignite(new Equip());
			machine.Update();
			Assert.Equal("Empty", States());
			allowed = true;
			machine.Ignite(new Equip());
			machine.Update();
			Assert.Equal("Idle", States());
		}

		[Fact]
		public void NearestStateUpTheChainHandlesTheSpark()
		{
			machine.Ignite(new Equip());
			// Both sparks apply in the one Update: Equip reaches Idle, then Use is taken by Idle.
			machine.Ignite(new Use());
			machine.Update();
			Assert.Equal("Using Item", States());
			// Using Item has no transition for Unequip: Holding, its superstate, handles it.
			machine.Ignite(new Unequip());
			machine.Update();
			Assert.Equal("Empty", States());
			// ForceEmpty is Main's, so it applies from any substate; only ReleaseForceEmpty leaves.
			machine.Ignite(new ForceEmpty());
			machine.Ignite(new Equip());
			machine.Update();
			Assert.Equal("Forced Empty", States());
			machine.Ignite(new ReleaseForceEmpty());
			machine.Update();
			Assert.Equal("Empty", States());
		}

		[Fact]
		public void ActionsRunUpTheSuperstateChain()
		{
			machine.Ignite(new Equip());
			machine.Update();
			// Exits run from the innermost state outward and the whole chain is re-entered from
			// Main down; update actions also run from Main down.
			Assert.Equal(new[] { "exit Main", "enter Main", "enter Holding", "update Main", "update Holding", "update Idle" }, trace);
			trace.Clear();
			machine.Ignite(new Unequip());
			machine.Update();
			Assert.Equal(new[] { "exit Idle", "exit Main", "enter Main", "enter Empty", "update Main" }, trace);
		}
	}
}

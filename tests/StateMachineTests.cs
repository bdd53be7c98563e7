using Framework.ActorComponents;
using Framework.PlasmaStateSystem;
using Xunit;

namespace Tests
{
	public class StateMachineTests
	{
		[Fact]
		public void SparkMovesTheStateOnTheNextUpdate()
		{
			var main = new State("Main");
			var empty = new State("Empty", main);
			var holding = new State("Holding", main);
			main.SetInitialStates(empty);
			empty.SetTransition<Equip>(holding);
			var machine = new StateMachine();
			machine.SetInitialState(main);

			machine.Ignite(new Equip());
			Assert.True(machine.HasState(empty));
			machine.Update();
			Assert.Equal(new Statelike[] { holding }, machine.GetState());
			Assert.True(machine.HasState(main));
		}
	}
}

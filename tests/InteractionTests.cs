/*
 * Checks how actions travel between components in small scenes built through Host: a component's
 * own start action, a rotated boom steering the move logic, and an announced fade reaching a
 * renderer on another object. Each test loads objects, runs frames and asserts on the log or on
 * component state.
 */
using Framework.ActorComponents;
using Framework.Sharing;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class InteractionTests : Engine
	{
		[Fact]
		public void ComponentActsOnItselfAtStart()
		{
			Host.Load(Host.Build("Component")).AddComponent<ComponentTest>();
			Assert.Contains("Recevied started action.", Run(1));
		}

		[Fact]
		public void BoomHandsItsTransformToTheMoveLogicAsForwardReference()
		{
			GameObject player = Host.Build("Player");
			player.AddComponent<ExamplePlayerInput>();
			player.AddComponent<PlayerTestMoveLogic>();
			Legs legs = player.AddComponent<Legs>();
			Host.Load(player);
			Host.Load(Host.Build("Camera")).AddComponent<Camera>();
			GameObject boom = Host.Build("Boom");
			boom.transform.rotation = Quaternion.Euler(0, 90, 0);
			boom.AddComponent<ThirdPersonBoom>();
			Host.Load(boom);

			Host.Axis("Move X", 1);
			string log = Run(1);

			Assert.DoesNotContain("Error", log);
			Assert.Equal(new Vector3(1, 0, 0), legs.targetPosition);
		}

		[Fact]
		public void AnnouncedActionReachesSubscribersOnOtherObjects()
		{
			Host.Load(Host.Build("Services")).AddComponent<ServiceProvider>();
			GameObject faded = Host.Build("Faded");
			faded.AddComponent<FadeRenderer>();
			// Visual is built as a child of Faded, so the fade has a Renderer below it to act on.
			Renderer renderer = Host.Build("Visual", faded).AddComponent<Renderer>();
			Host.Load(faded);
			ComponentTest announcer = Host.Load(Host.Build("Announcer")).AddComponent<ComponentTest>();
			Run(1);

			Assert.True(announcer.Announce(new FadeRenderer.FadeOutAction(1)));
			Run(25);
			Assert.InRange(renderer.material.color.a, 0.4f, 0.6f);
			// No component here takes the FadeImage action, so Announce reports false.
			Assert.False(announcer.Announce(new FadeImage.FadeOutAction(1)));
		}
	}
}

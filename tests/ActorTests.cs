using Assets.Framework.Classes.Experiments;
using Framework.ActorComponents;
using Framework.StatSystem;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class ActorTests : Engine
	{
		[Fact]
		public void ExamplePlayerWalksStopsJumpsOnceAndLands()
		{
			GameObject player = ExamplePlayer();
			Legs legs = player.GetComponent<Legs>();
			Rigidbody body = player.GetComponent<Rigidbody>();
			// A timeWarp of 0.5 must show up as Time.timeScale within two frames. It is set back
			// to 1 so that the frame counts below run at normal speed.
			player.GetComponent<PlayerTestMoveLogic>().timeWarp = 0.5f;
			Run(2);
			Assert.Equal(0.5f, Time.timeScale);
			player.GetComponent<PlayerTestMoveLogic>().timeWarp = 1;

			Host.Axis("Move X", 1);
			Run(50);
			Assert.StartsWith("Walking", legs.stateString);
			Assert.True(player.transform.position.z > 2);
			Host.Axis("Move X", 0);
			Run(50);
			Assert.StartsWith("Standing", legs.stateString);
			Assert.True(body.velocity.magnitude < 0.1f);

			Tap(down => Host.Button("Jump", down));
			Assert.StartsWith("Jumping", legs.stateString);
			Run(30);
			// A second Jump tap, 30 frames into the air, must leave jumpCount at 1 with the legs
			// Falling, so the example player gets only one jump.
			Tap(down => Host.Button("Jump", down));
			Assert.StartsWith("Falling", legs.stateString);
			Assert.Equal(1, legs.jumpCount);

			body.velocity = Vector3.zero;
			// At y 1 the player's unit box spans 0.5 to 1.5, resting on the ground box, which
			// spans -0.5 to 0.5. With its velocity zeroed, it should stand within three frames and
			// its jump count should reset to 0.
			player.transform.position = new Vector3(player.transform.position.x, 1, player.transform.position.z);
			Run(3);
			Assert.StartsWith("Standing", legs.stateString);
			Assert.Equal(0, legs.jumpCount);
		}

		[Fact]
		public void NoJumpInTheAirWithoutAJumpFromTheGround()
		{
			GameObject actor = Solid("Actor", Vector3.up, Vector3.one);
			Legs legs = actor.AddComponent<Legs>();
			Attributes attributes = actor.AddComponent<Attributes>();
			Host.Load(actor);
			Run(3);
			// The actor has no ground beneath it, so it is still falling when MaxJumpCount is
			// raised by one; the jump command must then change nothing.
			attributes.SelfInteract(new SendModifier(attributes, StatType.MaxJumpCount, new ShiftModifier(1)));
			Assert.StartsWith("Falling", legs.stateString);

			attributes.SelfInteract(new JumpCommand(attributes));
			Run(2);
			Assert.StartsWith("Falling", legs.stateString);
			Assert.Equal(0, legs.jumpCount);
		}

		[Fact]
		public void MoverTakesTheVelocityOfMovingGroundAndPushesItBack()
		{
			GameObject platform = Solid("Platform", Vector3.zero, new Vector3(10, 1, 10));
			platform.AddComponent<MovingPlatform>().positions = new[] { new Vector3(3, 0, 0), new Vector3(-3, 0, 0) };
			Rigidbody platformBody = platform.GetComponent<Rigidbody>();
			// The platform weighs 1000 against the rider's default mass of 1, yet the rider's push
			// must still give it a small opposite velocity.
			platformBody.mass = 1000;
			Host.Load(platform);
			GameObject rider = Solid("Rider", Vector3.up, Vector3.one);
			PhysicsMover mover = rider.AddComponent<PhysicsMover>();
			Host.Load(rider);

			Run(15);
			// Ground velocity is the rider's velocity minus its ground-relative velocity, and it
			// must lie within 20% of the platform's x velocity.
			Vector3 groundVelocity = rider.GetComponent<Rigidbody>().velocity - mover.GetGroundRelativeVelocity();
			Assert.True(platformBody.velocity.x > 1);
			Assert.InRange(groundVelocity.x, platformBody.velocity.x * 0.8f, platformBody.velocity.x * 1.2f);

			mover.ChangeVelocity(new Vector3(0, 0, 10), 100);
			Run(1);
			Assert.True(platformBody.velocity.z < 0);

			// By frame 56 the platform must be heading back toward its second position at x -3.
			Run(40);
			Assert.True(platformBody.velocity.x < 0);
		}

		[Fact]
		public void ContactAtTheSideIsNoGround()
		{
			// The wall's unit box at x 1 touches the actor's box only along its side face at x
			// 0.5, so the actor must keep falling.
			Host.Load(Solid("Wall", new Vector3(1, 1, 0), Vector3.one));
			GameObject actor = Solid("Actor", Vector3.up, Vector3.one);
			Legs legs = actor.AddComponent<Legs>();
			Host.Load(actor);
			Run(3);
			Assert.StartsWith("Falling", legs.stateString);
		}

		[Fact]
		public void BoomFollowsSpinsAndKeepsTheTargetInView()
		{
			Host.Load(Host.Build("Player")).transform.position = Vector3.up;
			Transform camera = Host.Load(Host.Build("Camera")).transform;
			camera.gameObject.AddComponent<Camera>();
			Host.Load(Host.Build("Boom")).AddComponent<ThirdPersonBoom>();

			Run(1);
			Assert.Equal(new Vector3(0, 10.9f, -9.9f), Round(camera.position));

			Host.Axis("Mouse X", 1);
			Run(1);
			Host.Axis("Mouse X", 0);
			Assert.True(System.Math.Abs(camera.position.x) > 0.1f);

			// This box sits near the line from the target at (0, 1, 0) to the camera's starting
			// spot (0, 10.9, -9.9). The boom must pull in to 4 to 7 units while the box is there,
			// and move back beyond 13 once it is destroyed.
			GameObject obstacle = Host.Load(Solid("Obstacle", new Vector3(0, 5.7f, -4.2f), Vector3.one));
			Run(100);
			float near = Vector3.Distance(camera.position, Vector3.up);
			Assert.InRange(near, 4, 7);
			Object.Destroy(obstacle);
			Run(100);
			Assert.True(Vector3.Distance(camera.position, Vector3.up) > 13);
		}

		/// <summary>
		/// Rounds each component to one decimal place, for example 10.94 becomes Floor(109.9) / 10,
		/// which is 10.9, so small drift passes the exact comparison.
		/// </summary>
		static Vector3 Round(Vector3 v)
		{
			return new Vector3(Mathf.Floor(v.x * 10 + 0.5f) / 10, Mathf.Floor(v.y * 10 + 0.5f) / 10, Mathf.Floor(v.z * 10 + 0.5f) / 10);
		}
	}
}

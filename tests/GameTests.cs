/*
 * Tests the example game's actors end to end: the two-button player, stamina and health, the
 * status bars, the demon's fragments and bolts, the seed that grows into a guardian, and damage
 * between layers. Layers 8 and 9 mark the good and evil sides and are set together with the
 * matching tags. Player, Demon and Guardian build the recurring setups, and Aim turns world points
 * into mouse pixels. Each test steps frames with Run or Tap, then checks states, stamina, health,
 * positions and which objects remain in the scene.
 */
using System.Linq;
using Framework;
using Framework.Sharing;
using Project;
using Project.Actors;
using Project.Actors.Player;
using Project.Display;
using Project.Effects;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class GameTests : Engine
	{
		/// <summary>
		/// Layer numbers for the two sides. Damager and ExplosionDamage are expected to hurt only
		/// objects on a layer other than their own.
		/// </summary>
		const int Good = 8, Evil = 9;

		/// <summary>The example's player under an overhead camera: screen pixel (400 + 30x, 300 + 30z) is world (x, z).</summary>
		static GameObject Player()
		{
			Host.Load(Host.Build("Services")).AddComponent<ServiceProvider>();
			Host.Load(Solid("Ground", new Vector3(0, -1, 0), new Vector3(40, 1, 40)));
			GameObject camera = Host.Build("Camera");
			camera.tag = "MainCamera";
			camera.transform.position = new Vector3(0, 20, 0);
			camera.transform.rotation = Quaternion.Euler(90, 0, 0);
			Camera view = camera.AddComponent<Camera>();
			view.orthographic = true;
			// An orthographic size of 10 makes the 300 pixels from the screen's center to its top
			// edge span 10 units, or 30 pixels per unit. With the camera straight above the
			// origin, the center pixel (400, 300) lands on world (0, 0).
			view.orthographicSize = 10;
			Host.Load(camera);
			GameObject player = Solid("Player", Vector3.zero, Vector3.one);
			player.tag = "Good";
			player.layer = Good;
			TwoButtonPlayerInput input = player.AddComponent<TwoButtonPlayerInput>();
			input.inputCamera = view;
			input.fireSeed = Host.Build("Seed");
			input.footPrints = Host.Build("Footprint");
			player.AddComponent<Stamina>();
			player.AddComponent<Health>();
			player.AddComponent<HumanLegs>();
			Host.Build("Visual", player).AddComponent<Animator>();
			return Host.Load(player);
		}

		static void Aim(float x, float z)
		{
			// For example, Aim(4, 0) puts the mouse at pixel (520, 300).
			Host.MousePosition(new Vector3(400 + 30 * x, 300 + 30 * z, 0));
		}

		static int Count(string name)
		{
			// Only objects tagged Untagged are searched, and among them clones such as footprints
			// and seeds are matched by name.
			return GameObject.FindGameObjectsWithTag("Untagged").Count(o => o.name == name);
		}

		[Fact]
		public void PlayerWalksToTheAimPlantsAndDashes()
		{
			GameObject player = Player();
			TwoButtonPlayerInput input = player.GetComponent<TwoButtonPlayerInput>();
			Stamina stamina = player.GetComponent<Stamina>();
			Animator animator = player.transform.FindChildRecursively("Visual").GetComponent<Animator>();
			Aim(4, 0);
			Run(50);
			// A scale x of 1 marks the player facing +x; aiming to the left later flips it to -1.
			Assert.Equal(1f, player.transform.localScale.x);
			Assert.True((float)Host.Parameter(animator, "Speed") > 0.2f);
			Run(250);
			// After 300 frames the player must be within 0.6 of the aim point and must have left
			// at least six footprints.
			Assert.InRange(Vector3.Distance(player.transform.position, new Vector3(4, 0, 0)), 0, 0.6f);
			Assert.True(Count("Footprint(Clone)") >= 6);

			Tap(down => Host.Mouse(0, down));
			Assert.Equal(TwoButtonPlayerInput.State.Planting, input.state);
			Assert.Equal((int)TwoButtonPlayerInput.State.Planting, Host.Parameter(animator, "State"));
			// Planting must drop a seed between 45 and 55 frames after the tap and leave stamina
			// below 0.2.
			Run(45);
			Assert.Equal(0, Count("Seed(Clone)"));
			Run(10);
			Assert.Equal(1, Count("Seed(Clone)"));
			Assert.True(stamina.stamina < 0.2f);

			Run(100);
			float before = stamina.stamina;
			Aim(-2, 0);
			Tap(down => Host.Button("Dash", down));
			Assert.Equal(TwoButtonPlayerInput.State.Dashing, input.state);
			// The dash must cost exactly 0.2 stamina, taken on the tap.
			Assert.Equal(before - 0.2f, stamina.stamina, 3);
			Run(25);
			Assert.Equal(TwoButtonPlayerInput.State.Moving, input.state);
			Assert.True(player.transform.position.x < -1);
			Aim(-6, 0);
			Run(10);
			Assert.Equal(-1f, player.transform.localScale.x);

			Tap(down => Host.Key(KeyCode.Escape, down));
			// Escape must reach Application.Quit, which sets Host.Quitting.
			Assert.True(Host.Quitting);
		}

		[Fact]
		public void ShortStaminaRefusesPlantAndDash()
		{
			GameObject player = Player();
			Run(1);
			// At 0.05 stamina, neither the Plant button nor mouse button 1 may change the state or
			// spend any stamina.
			player.GetComponent<Stamina>().stamina = 0.05f;
			Tap(down => Host.Button("Plant", down));
			Tap(down => Host.Mouse(1, down));
			Assert.Equal(TwoButtonPlayerInput.State.Moving, player.GetComponent<TwoButtonPlayerInput>().state);
			Assert.Equal(0.05f, player.GetComponent<Stamina>().stamina);
		}

		[Fact]
		public void StaminaRegeneratesEachSecondUpToItsMax()
		{
			Stamina stamina = Host.Load(Host.Build("Runner")).AddComponent<Stamina>();
			stamina.SelfInteract(new Stamina.UseStaminaAction(0.5f));
			// After 0.5 is used, stamina must hold at 0.5 for 45 frames and reach 0.6 by 55, so it
			// regains 0.1 per step. It then caps at 1, and consuming empties it to 0.
			Run(45);
			Assert.Equal(0.5f, stamina.stamina, 3);
			Run(10);
			Assert.Equal(0.6f, stamina.stamina, 3);
			Run(300);
			Assert.Equal(1f, stamina.stamina);
			stamina.SelfInteract(new Stamina.ConsumeStaminaAction());
			Assert.Equal(0f, stamina.stamina);
		}

		[Fact]
		public void HealthTakesOneHurtPerDamageTimeAndLeavesACorpse()
		{
			GameObject actor = Host.Build("Actor");
			actor.transform.localScale = new Vector3(2, 2, 2);
			Health health = actor.AddComponent<Health>();
			health.corpse = Host.Build("Corpse");
			Host.Load(actor);
			health.SelfInteract(new Health.HurtAction(0.4f, Vector3.zero));
			// The second hurt falls within the damage time and is ignored, so health is 1 - 0.4 =
			// 0.6.
			health.SelfInteract(new Health.HurtAction(0.4f, Vector3.zero));
			Assert.Equal(0.6f, health.health, 3);
			Run(55);
			// A hurt of 0.6 empties the remaining 0.6 of health. The actor survives until the next
			// frame, then its corpse replaces it with the same scale of 2.
			health.SelfInteract(new Health.HurtAction(0.6f, Vector3.zero));
			Assert.False(actor == null);
			Run(1);
			Assert.True(actor == null);
			Assert.Equal(new Vector3(2, 2, 2), GameObject.Find("Corpse(Clone)").transform.localScale);
		}

		[Fact]
		public void StatusDisplaySizesTheBars()
		{
			GameObject status = Host.Build("Status");
			StatusDisplay display = status.AddComponent<StatusDisplay>();
			display.playerHealth = status.AddComponent<Health>();
			display.playerStamina = status.AddComponent<Stamina>();
			display.healthBar = status.AddComponent<RectTransform>();
			display.staminaBar = Host.Build("Stamina Bar", status).AddComponent<RectTransform>();
			Host.Load(status);
			display.playerHealth.health = 0.5f;
			display.playerStamina.stamina = 0.25f;
			Run(1);
			// Both bars imply a full width of 200: 0.5 of health gives 100, and 0.25 of stamina
			// gives 50.
			Assert.Equal(new Vector2(100, 0), display.healthBar.sizeDelta);
			Assert.Equal(new Vector2(50, 0), display.staminaBar.sizeDelta);
		}

		/// <summary>
		/// The bolt and fragment objects are built but not loaded; the brain is given them to copy.
		/// The demon itself is loaded and returned.
		/// </summary>
		static GameObject Demon(GameObject earlyTarget)
		{
			GameObject bolt = Solid("Bolt", Vector3.zero, Vector3.one * 0.3f);
			bolt.layer = Evil;
			bolt.AddComponent<BoltLogic>();
			Host.Build("Particles", bolt);
			GameObject demon = Solid("Demon", Vector3.zero, Vector3.one * 2);
			demon.tag = "Evil";
			demon.layer = Evil;
			DemonBrain brain = demon.AddComponent<DemonBrain>();
			brain.bolt = bolt;
			brain.fragment = Host.Build("Fragment");
			brain.fragment.AddComponent<Spinner>();
			brain.earlyTarget = earlyTarget;
			demon.AddComponent<Health>();
			return Host.Load(demon);
		}

		[Fact]
		public void DemonSpinsFragmentsAndShootsBoltsThatHurt()
		{
			GameObject target = Solid("Target", new Vector3(2.5f, 0, 0), Vector3.one);
			target.layer = Good;
			Health health = target.AddComponent<Health>();
			GameObject demon = Demon(Host.Load(target));
			// On load the demon must have 20 fragment children, each spinning.
			Assert.Equal(20, demon.transform.childCount);
			Assert.All(Enumerable.Range(0, 20), i => Assert.NotEqual(0, demon.transform.GetChild(i).GetComponent<Spinner>().spinSpeed));

			Run(55);
			BoltLogic bolt = Object.FindObjectsOfType<BoltLogic>().Single();
			// The first bolt must aim at the early target, hit it within 60 frames for 0.2 damage,
			// and leave its particles unparented with a DestroyTimer.
			Assert.Same(target, bolt.target);
			Run(60);
			Assert.True(bolt == null);
			Assert.Equal(0.8f, health.health, 3);
			Transform particles = GameObject.Find("Particles").transform;
			Assert.Null(particles.parent);
			Assert.NotNull(particles.GetComponent<DestroyTimer>());
		}

		[Fact]
		public void DemonTurnsOnTheNearestGoodAsItsHealthFalls()
		{
			GameObject far = Host.Load(Host.Build("Far"));
			far.tag = "Good";
			far.transform.position = new Vector3(-9, 0, 0);
			GameObject near = Host.Load(Host.Build("Near"));
			near.tag = "Good";
			near.transform.position = new Vector3(4, 0, 0);
			Health health = Demon(far).GetComponent<Health>();
			// At 0.4 health the demon must switch from its early target at x -9 to the nearer good
			// object at x 4. At 0.1 health it must have three bolts out after 60 more frames.
			health.health = 0.4f;
			Run(105);
			Assert.Same(near, Object.FindObjectsOfType<BoltLogic>().Single().target);
			health.health = 0.1f;
			Run(60);
			Assert.Equal(3, Object.FindObjectsOfType<BoltLogic>().Length);
		}

		[Fact]
		public void BoltExpiresAfterFiveSeconds()
		{
			GameObject bolt = Host.Build("Bolt");
			bolt.AddComponent<BoltLogic>();
			Host.Load(bolt);
			// The bolt must still exist after 245 frames and be gone by frame 255.
			Run(245);
			Assert.False(bolt == null);
			Run(10);
			Assert.True(bolt == null);
		}

		/// <summary>
		/// The guardian is returned unloaded, so it can serve as a transformation target to be
		/// copied or be loaded directly.
		/// </summary>
		static GameObject Guardian()
		{
			GameObject guardian = Solid("Guardian", Vector3.zero, Vector3.one);
			guardian.tag = "Good";
			guardian.layer = Good;
			guardian.AddComponent<FireGuardianBrain>();
			guardian.AddComponent<HumanLegs>().moveSpeed = new Framework.StatSystem.Stat(3);
			guardian.AddComponent<Health>();
			guardian.AddComponent<Damager>();
			Host.Build("Particles", guardian).AddComponent<ParticleSystem>();
			return guardian;
		}

		[Fact]
		public void SeedGrowsIntoAGuardianThatChargesTheEvilAndBurnsOut()
		{
			GameObject demon = Host.Load(Solid("Demon", new Vector3(6, 0, 0), Vector3.one));
			demon.tag = "Evil";
			GameObject seed = Host.Build("Seed");
			TimedTransformation growth = seed.AddComponent<TimedTransformation>();
			growth.time = 0.5f;
			growth.offset = new Vector3(0, 0.2f, 0);
			growth.transformationTarget = Guardian();
			Host.Load(seed);

			Run(30);
			Assert.True(seed == null);
			GameObject guardian = GameObject.Find("Guardian(Clone)");
			// The grown guardian must appear at the seed's offset y of 0.2, then move toward the
			// demon at x 6 while still facing +x.
			Assert.Equal(0.2f, guardian.transform.position.y, 3);
			Assert.True(guardian.transform.position.x < 0.5f);
			Run(50);
			Assert.True(guardian.transform.position.x > 0.5f);
			Assert.Equal(1f, guardian.transform.localScale.x);

			// Within 150 more frames the guardian must burn out, leaving its particles unparented
			// and no longer looping.
			Run(150);
			Assert.True(guardian == null);
			Transform particles = GameObject.Find("Particles").transform;
			Assert.Null(particles.parent);
			Assert.False(particles.GetComponent<ParticleSystem>().loop);
		}

		[Fact]
		public void GuardianStopsWhenNoEvilIsLeft()
		{
			GameObject demon = Host.Load(Solid("Demon", new Vector3(20, 0, 0), Vector3.one));
			demon.tag = "Evil";
			GameObject guardian = Host.Load(Guardian());
			Run(50);
			Assert.True(guardian.GetComponent<Rigidbody>().velocity.x > 1);
			// Once the only Evil-tagged object is destroyed, the guardian's velocity must fall to
			// nearly 0.
			Object.Destroy(demon);
			Run(50);
			Assert.True(guardian.GetComponent<Rigidbody>().velocity.magnitude < 0.1f);
		}

		[Fact]
		public void DamagerAndExplosionHurtOnlyOtherLayers()
		{
			Health victim = Solid("Victim", Vector3.zero, Vector3.one).AddComponent<Health>();
			victim.gameObject.layer = Evil;
			Health friend = Solid("Friend", new Vector3(0, 0, 0.5f), Vector3.one).AddComponent<Health>();
			friend.gameObject.layer = Good;
			GameObject damager = Solid("Damager", new Vector3(0.5f, 0, 0), Vector3.one);
			damager.layer = Good;
			damager.AddComponent<Rigidbody>();
			damager.AddComponent<Damager>();
			Host.Load(victim.gameObject);
			Host.Load(friend.gameObject);
			Host.Load(damager);
			Run(2);
			// The damager's box touches both the victim at the origin and the friend at z 0.5.
			// Only the victim, on the other layer, may lose health: 1 becomes 0.9.
			Assert.Equal(new[] { 0.9f, 1f }, new[] { victim.health, friend.health });

			Health outside = Host.Load(Solid("Outside", new Vector3(0, 0, 5), Vector3.one)).AddComponent<Health>();
			outside.gameObject.layer = Evil;
			Run(50);
			GameObject blast = Host.Build("Blast");
			blast.layer = Good;
			ExplosionDamage explosion = blast.AddComponent<ExplosionDamage>();
			explosion.damageStrength = 0.5f;
			explosion.range = 2;
			Host.Load(blast);
			Run(1);
			// The blast's range of 2 reaches the victim, taking 0.9 down to 0.4, but not the body
			// at z 5. Values are rounded to 3 places before being compared as doubles.
			Assert.Equal(new[] { 0.4, 1, 1 }, new[] { victim.health, friend.health, outside.health }.Select(h => System.Math.Round(h, 3)));
		}
	}
}

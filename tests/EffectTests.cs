/*
 * Tests small effect and display components one at a time. Each test builds an object with the
 * component under test, loads it, runs frames, and then checks what the component changes:
 * material or image alpha, scale, light intensity, position, rotation, animator parameters,
 * destruction, or the logged text.
 */
using Framework.Sharing;
using Project;
using Project.Effects;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class EffectTests : Engine
	{
		[Fact]
		public void VanishFadeFadesTheVisualOutAndDestroys()
		{
			Host.Load(Host.Build("Services")).AddComponent<ServiceProvider>();
			GameObject print = Host.Build("Footprint");
			print.AddComponent<VanishFade>().fadeTime = 0.2f;
			Renderer visual = Host.Build("Visual", print).AddComponent<Renderer>();
			Host.Load(print);
			Run(5);
			// With a fade time of 0.2, five frames in the visual must be partly faded; ten frames
			// later the footprint must be gone.
			Assert.InRange(visual.material.color.a, 0.4f, 0.7f);
			Run(10);
			Assert.True(print == null);
		}

		[Fact]
		public void RingBurstGrowsAndDimsWhileFading()
		{
			GameObject ring = Host.Build("Ring");
			RingBurst burst = ring.AddComponent<RingBurst>();
			burst.light = ring.AddComponent<Light>();
			Renderer visual = Host.Build("Visual", ring).AddComponent<Renderer>();
			Host.Load(ring);
			Run(25);
			// Twenty-five frames must reach the burst's midpoint, where the scale has grown to 1.5
			// and both the light and the alpha have fallen to 0.5.
			Assert.Equal(1.5f, ring.transform.localScale.x, 2);
			Assert.Equal(0.5f, burst.light.intensity, 2);
			Assert.Equal(0.5f, visual.material.color.a, 2);
		}

		[Fact]
		public void InstructionsFadeOutOnAnyKey()
		{
			Host.Load(Host.Build("Services")).AddComponent<ServiceProvider>();
			GameObject instructions = Host.Build("Instructions");
			Image image = instructions.AddComponent<Image>();
			// The display is looked up by its full name in the assembly that holds Health, then
			// added as a Type instead of through the generic AddComponent.
			instructions.AddComponent(typeof(Health).Assembly.GetType("Assets.Project.Scripts.Display.InstructionsDisplay"));
			Host.Load(instructions);
			Run(10);
			Assert.Equal(1f, image.color.a);
			// Holding mouse button 0 counts as any key; the image must be about half faded 76
			// frames later.
			Host.Mouse(0, true);
			Run(76);
			Assert.Equal(0.5f, image.color.a, 1);
		}

		[Fact]
		public void SmallEffectsDoWhatTheirNamesSay()
		{
			GameObject timed = Host.Build("Timed");
			timed.AddComponent<DestroyTimer>().destroyTime = 0.2f;
			Host.Load(timed);
			GameObject floating = Host.Build("Floating");
			Float bounce = floating.AddComponent<Float>();
			bounce.bounceSpeed = 1;
			bounce.bounceDistance = 2;
			Spinner spinner = Host.Load(floating).AddComponent<Spinner>();
			spinner.spinSpeed = 90;
			GameObject scaled = Host.Build("Scaled");
			RandomScaler scaler = scaled.AddComponent<RandomScaler>();
			scaler.allowFlip = false;
			Host.Load(scaled);
			GameObject held = Host.Build("Held");
			held.transform.position = new Vector3(0, 3, 0);
			held.AddComponent<MaintainDepth>().fromStart = true;
			held.AddComponent<Rigidbody>().velocity = Vector3.up;
			Host.Load(held);

			Run(50);
			Assert.True(timed == null);
			// With a bounce speed of 1 and a distance of 2, the z position must follow
			// 2·sin(time).
			Assert.Equal(2 * Mathf.Sin(Time.time), floating.transform.position.z, 3);
			Assert.Equal(90f, floating.transform.rotation.eulerAngles.y, 1);
			Vector3 scale = scaled.transform.localScale;
			// With allowFlip false, every scale component must stay positive, between 0.5 and 1.5.
			Assert.All(new[] { scale.x, scale.y, scale.z }, s => Assert.InRange(s, 0.5f, 1.5f));
			// MaintainDepth with fromStart must hold y near its start of 3, even though the body
			// moves upward at 1 unit per second.
			Assert.InRange(held.transform.position.y, 3f, 3.05f);
		}

		[Fact]
		public void AnimationTestMovesTheControllerByVertical()
		{
			GameObject walker = Host.Build("Walker");
			walker.AddComponent<CharacterController>();
			Animator animator = walker.AddComponent<Animator>();
			walker.AddComponent<AnimationTest>();
			Host.Load(walker);
			Host.Axis("Vertical", 1);
			Run(10);
			// A Vertical axis of 1 must move the controller 0.4 along z in ten frames and set
			// Speed to 2; holding LeftShift raises Speed to 6.
			Assert.Equal(0.4f, walker.transform.position.z, 3);
			Assert.Equal(2f, Host.Parameter(animator, "Speed"));
			Host.Key(KeyCode.LeftShift, true);
			Run(1);
			Assert.Equal(6f, Host.Parameter(animator, "Speed"));
		}

		[Fact]
		public void ExplosionOnEPushesBodiesWithinFive()
		{
			Host.Load(Host.Build("Explosion")).AddComponent<Explosion>();
			Rigidbody near = Host.Load(Solid("Near", new Vector3(3, 0, 0), Vector3.one)).AddComponent<Rigidbody>();
			Rigidbody far = Host.Load(Solid("Far", new Vector3(10, 0, 0), Vector3.one)).AddComponent<Rigidbody>();
			Host.Key(KeyCode.E, true);
			// Run returns the captured console output, which must contain the explosion's HIT
			// message. The body 3 units away must be pushed outward, while the one at 10 must stay
			// at rest.
			string log = Run(2);
			Assert.Contains("HIT", log);
			Assert.True(near.velocity.x > 1);
			Assert.Equal(Vector3.zero, far.velocity);
		}
	}
}

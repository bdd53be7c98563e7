/*
 * Checks the stat system: modifiers sent to Attributes reaching Legs, timed effects expiring,
 * superstat ordering, and a pickup that doubles walk speed only for an actor with Attributes. Stat
 * values are read through GetStat or the Stat casts after running frames.
 */
using System;
using Assets.Framework.Classes.Experiments;
using Framework.ActorComponents;
using Framework.StatSystem;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class StatTests : Engine
	{
		[Fact]
		public void LegsTakeTheirStatsFromTheExposedAttributes()
		{
			GameObject player = ExamplePlayer();
			Run(2);
			Attributes attributes = player.GetComponent<Attributes>();
			// The modifier is sent before the two jump taps, so Legs reads the raised MaxJumpCount
			// when the second tap comes.
			attributes.SelfInteract(new SendModifier(attributes, StatType.MaxJumpCount, new ShiftModifier(1)));

			Tap(down => Host.Button("Jump", down));
			Run(30);
			Tap(down => Host.Button("Jump", down));

			Assert.Equal(2, player.GetComponent<Legs>().jumpCount);
		}

		[Fact]
		public void TimedEffectIsRemovedWhenItsTimeRunsOut()
		{
			Attributes attributes = Host.Load(Host.Build("Actor")).AddComponent<Attributes>();
			// A scale of 2 on a base of 1 gives the 2 read next; after the 0.1-second duration the
			// stat falls back to 1.
			attributes.SelfInteract(new ApplyStatEffect(attributes, new StatEffect(StatType.WalkSpeed, new ScaleModifier(2), 0.1f)));
			Assert.Equal(2f, attributes.GetStat(StatType.WalkSpeed).GetValue());
			Run(6);
			Assert.Equal(1f, attributes.GetStat(StatType.WalkSpeed).GetValue());
		}

		[Fact]
		public void SuperstatModifiersComeFirstAndAStatIsNotItsOwnSuperstat()
		{
			var stat = new Stat(2);
			var superstat = new Stat(1);
			superstat.AddModifier(new ShiftModifier(1));
			stat.AddModifier(new ScaleModifier(3));
			stat.SetSuperstat(superstat);
			// 2 shifted by 1 gives 3, then scaling adds 2 x 3 - 2.
			Assert.Equal(7f, (float)stat);
			Assert.Equal(7, (int)stat);
			Assert.Throws<ArgumentException>(() => stat.SetSuperstat(stat));
		}

		[Fact]
		public void ConsumableDoublesWalkSpeedForThreeSecondsThenGoes()
		{
			GameObject actor = Solid("Actor", Vector3.zero, Vector3.one);
			actor.AddComponent<Rigidbody>();
			Attributes attributes = actor.AddComponent<Attributes>();
			Host.Load(actor);
			GameObject pickup = Solid("Pickup", Vector3.zero, Vector3.one);
			// Both boxes sit at the origin and the pickup's collider is a trigger, so they overlap
			// at once and the pickup acts on the first frame.
			pickup.GetComponent<Collider>().isTrigger = true;
			pickup.AddComponent<ExperimentalConsumable>().type = true;
			Host.Load(pickup);

			Run(1);
			Assert.Equal(2f, attributes.GetStat(StatType.WalkSpeed).GetValue());
			Assert.True(pickup == null);
			Run(150);
			Assert.Equal(1f, attributes.GetStat(StatType.WalkSpeed).GetValue());
		}

		[Fact]
		public void ConsumableStaysForAnActorWithoutAttributes()
		{
			GameObject actor = Solid("Actor", Vector3.zero, Vector3.one);
			actor.AddComponent<Rigidbody>();
			Host.Load(actor);
			GameObject pickup = Solid("Pickup", Vector3.zero, Vector3.one);
			pickup.GetComponent<Collider>().isTrigger = true;
			pickup.AddComponent<ExperimentalConsumable>();
			Host.Load(pickup);

			Run(2);
			// Two frames pass with the boxes overlapping, yet the pickup survives because the
			// actor lacks Attributes.
			Assert.False(pickup == null);
		}
	}
}

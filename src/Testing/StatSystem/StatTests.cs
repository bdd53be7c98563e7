/*
 * Checks Stat behaviour with shift and scale modifiers, using the Tests assertion counters. Every
 * test method reads the shared stat field, so Setup must run first to supply a fresh Stat with
 * base value 1, and Shutdown clears the field afterwards. The expected values below are all worked
 * from that base of 1.
 */
using UnityEngine;
using System.Linq;
using System;

using Framework.StatSystem;

using T = Testing.Root.Tests;

namespace Testing.StatSystem {
public class StatTests : T  {

	Stat stat;

	public StatTests (){}

	public void Setup () {
		stat = new Stat(1);
	}

	public void Shutdown () {
		stat = null;
	}

	public void SetSuperstatTest () {
		Stat superstat = new Stat(1);
		superstat.AddModifier(new ScaleModifier(2));
		stat.SetSuperstat(superstat);
		// Expects the superstat's modifier to be counted among this stat's modifiers, so the count
		// is 1 even though none was added to the stat directly.
		Assert(stat.GetModifiers().Count, 1, "Modifier count = 1");
		Assert(stat.GetValue(), 2f, "Value = 2");
	}

	public void SetSuperstatTest_SuperSuper () {
		Stat superstat = new Stat(1);
		superstat.AddModifier(new ScaleModifier(2));
		Stat superstatstat = new Stat(1);
		superstatstat.AddModifier(new ShiftModifier(1));
		superstatstat.SetSuperstat(superstat);
		stat.SetSuperstat(superstatstat);
		Assert(stat.GetModifiers().Count, 2, "Modifier count = 2");
		// Modifiers reach the stat through two superstat levels; scale 2 and then shift 1 on base
		// 1 gives 1 × 2 + 1 = 3.
		Assert(stat.GetValue(), 3f, "Value = 3");
	}

	public void AddModifierTest () {
		ShiftModifier mod = new ShiftModifier(1);
		stat.AddModifier(mod);
		Assert(stat.GetValue(), 2f, "Value = 2");
		Assert(stat.GetModifiers().Count, 1, "Modifier count = 1");
	}

	public void RemoveModifierTest () {
		ShiftModifier mod = new ShiftModifier(1);
		stat.AddModifier(mod);
		Assert(stat.GetModifiers().Count, 1, "Modifier count = 1");
		stat.RemoveModifier(mod);
		Assert(stat.GetValue(), 1f, "Value = 1");
		Assert(stat.GetModifiers().Count, 0, "Modifier count = 0");
	}

	public void RemoveModifierTest_TypeAndStrength () {
		ShiftModifier shiftMod = new ShiftModifier(1);
		ScaleModifier scaleMod = new ScaleModifier(1);
		stat.AddModifier(shiftMod);
		stat.AddModifier(scaleMod);
		Assert(stat.GetModifiers().Count, 2, "Modifier count = 2");
		// Only the ShiftModifier of strength 1 is removed. The ScaleModifier of equal strength
		// stays, and scaling by 1 leaves the base at 1.
		stat.RemoveModifier<ShiftModifier>(1);
		Assert(stat.GetValue(), 1f, "Value = 1");
		Assert(stat.GetModifiers().Count, 1, "Modifier count = 1");
	}

	public void GetValueTest_ShiftScale () {
		ShiftModifier mod1 = new ShiftModifier(1);
		ScaleModifier mod2 = new ScaleModifier(3);
		stat.AddModifier(mod1);
		stat.AddModifier(mod2);
		// Expects scaling before shifting: 1 × 3 + 1 = 4, whereas (1 + 1) × 3 would give 6.
		Assert(stat.GetValue(), 4f, "Value = 4");
	}

	public void GetValueTest_ScaleScale () {
		ScaleModifier mod1 = new ScaleModifier(1.5f);
		ScaleModifier mod2 = new ScaleModifier(3);
		stat.AddModifier(mod1);
		stat.AddModifier(mod2);
		// Expects scales to add their excess over 1 instead of multiplying: 1 × (1 + 0.5 + 2) =
		// 3.5, not 4.5. That value is exact in binary, so Equals can match it.
		Assert(stat.GetValue(), 3.5f, "Value = 3.5");
	}

	public void GetValueTest_ShiftShift () {
		ShiftModifier mod1 = new ShiftModifier(1);
		ShiftModifier mod2 = new ShiftModifier(-1);
		stat.AddModifier(mod1);
		stat.AddModifier(mod2);
		// Opposite shifts cancel: 1 + 1 − 1 = 1.
		Assert(stat.GetValue(), 1f, "Value = 1");
	}

	private void Log (string message) {
		Debug.Log(message);
	}

}
}

/*
 * Declares the stat contracts: variables with base, current and computed values plus a modifier
 * list, modifiers that compute a float from their variable, named stats with a superstat, and
 * timed effects applied to and removed from Attributes.
 */
using System.Collections.Generic;// To user lists of stats and modifiers.
using UnityEngine;

namespace Framework.StatSystem {
	public interface ModifiableVariable {
		void AddModifier (Modifierlike modifier);
		void RemoveModifier (Modifierlike modifier);
		/// <summary>
		/// Selects the modifier by its type and strength, not by instance.
		/// </summary>
		void RemoveModifier<ModifierType> (float strength) where ModifierType : Modifierlike;
		List<Modifierlike> GetModifiers();
		float GetValue ();
		float GetCurrentValue ();
		float GetBaseValue ();
	}

	public interface Modifierlike {
		float GetStrength ();
		float Apply (ModifiableVariable variable);
	}

	public interface Statlike : ModifiableVariable {
		string GetName ();
		void SetSuperstat (Statlike stat);
	}

	public interface StatEffectlike {
		float TimeRemaining ();
		void Apply (Attributes attributes);
		void Remove (Attributes attributes);
		void Update ();
	}
}

/*
 * Declares four key states; with no explicit values they default to 0 through 3 in declaration
 * order.
 */
using UnityEngine;

namespace Framework.ActorComponents {
	public enum KeyState {
		Pressed,
		Released,
		Up,
		Down
	}
}

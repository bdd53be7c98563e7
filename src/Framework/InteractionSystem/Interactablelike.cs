/*
 * Defines the interaction contracts. An Interactable hands out its GameObject and itself, and
 * takes Actionlike values through Announce, Receive and four interact variants; each variant also
 * has an overload with an announce flag, and all of them return bool. Exposure methods link an
 * interactable to an action Type or clear that link. A Receivable reports the Interactable that
 * sent it, and Actionlike is an empty marker.
 */
using System;
using UnityEngine;

namespace Framework.InteractionSystem {
	public interface Interactable {
		GameObject GetGameObject ();
		object GetSelf ();
		bool Announce (Actionlike action);

		//Announces Exposed Interact Record
		bool ExposedInteract (Actionlike action);
		bool ExposedInteract (Actionlike action, bool announce);
		bool SelfInteract (Actionlike action);
		bool SelfInteract (Actionlike action, bool announce);
		bool DirectInteract (GameObject gameObject, Actionlike action);
		bool DirectInteract (GameObject gameObject, Actionlike action, bool announce);
		bool Interact (Actionlike action);
		bool Interact (Actionlike action, bool announce);
		bool Receive (Actionlike action);

		// sender must hand off record so that new receiver can change exposer for him
		void RequestExpose (Interactable requester);
		void Expose (Type actType, Interactable interactable);
		void ClearExposed (Interactable interactable);
	}

	public interface Actionlike {
	}

	public interface Receivable {
		Interactable GetSender ();
	}
}

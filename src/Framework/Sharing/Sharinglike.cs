/*
 * Declares a register that returns instances by their type, and a mediator that broadcasts
 * messages to subscribers registered per message subtype.
 */
using UnityEngine;

namespace Framework.Sharing {
	public interface TypeRegisterlike<RegistreeType>  {
		void Register (RegistreeType registree);
		RegistreeTypeType Get<RegistreeTypeType> ()
			where RegistreeTypeType : RegistreeType;
	}

	public interface Mediatorlike<MessageType, SubscriberType> {
		bool Broadcast (MessageType message);
		/// <summary>
		/// The generic argument, not a runtime value, selects which message subtype the
		/// subscription covers.
		/// </summary>
		void Subscribe<ConcreteMessageType> (SubscriberType subscriber)
			where ConcreteMessageType : MessageType;
		void Unsubscribe<ConcreteMessageType> (SubscriberType subscriber)
			where ConcreteMessageType : MessageType;
		bool HasSubscriber<ConcreteMessageType> (SubscriberType subscriber)
			where ConcreteMessageType : MessageType;
	}
}

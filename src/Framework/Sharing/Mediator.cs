/*
 * Base for mediators that keep a list of subscribers for each concrete message type, while
 * subclasses decide in Broadcast how a message reaches them. Subscribe, Unsubscribe and
 * HasSubscriber all key the map by the type argument given, not by the runtime type of any
 * message.
 */
using Framework.DataStructures;
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Framework.Sharing
{
    public abstract class Mediator<MessageType, SubscriberType> : Mediatorlike<MessageType, SubscriberType>
    {
        protected ListMap<Type, SubscriberType> messageMap;

        public Mediator()
        {
            this.messageMap = new ListMap<Type, SubscriberType>();
        }

        public abstract bool Broadcast(MessageType message);

        public void Subscribe<ConcreteMessageType>(SubscriberType subscriber) where ConcreteMessageType : MessageType
        {
            // The HasSubscriber check keeps a subscriber from being listed twice under one message
            // type, so a repeated Subscribe call does nothing.
            if (!HasSubscriber<ConcreteMessageType>(subscriber))
            {
                messageMap.Add(typeof(ConcreteMessageType), subscriber);

                Log("Subscribed " + subscriber + " of message " + typeof(ConcreteMessageType).Name + " to " + GetType().Name);
            }
        }

        public void Unsubscribe<ConcreteMessageType>(SubscriberType subscriber) where ConcreteMessageType : MessageType
        {
            messageMap.Remove(typeof(ConcreteMessageType), subscriber);

            Log("Unsubscribed " + subscriber + " of message " + typeof(ConcreteMessageType).Name + " to " + GetType().Name);
        }

        public bool HasSubscriber<ConcreteMessageType>(SubscriberType subscriber) where ConcreteMessageType : MessageType
        {
            return messageMap.Contains(typeof(ConcreteMessageType), subscriber);
        }

        void Log(string message)
        {
        }
    }
}

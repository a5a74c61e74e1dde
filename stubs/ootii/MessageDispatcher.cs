// Stand-in for com.ootii.Messages: messages by name to the handlers listening for that name, sent now or after
// a delay of game time.
using System.Collections.Generic;
using UnityEngine;

namespace com.ootii.Messages
{
    public delegate void MessageHandler(IMessage rMessage);

    public interface IMessage
    {
        string Type { get; set; }
        object Sender { get; set; }
        object Data { get; set; }
    }

    public class Message : IMessage
    {
        public string Type { get; set; }
        public object Sender { get; set; }
        public object Data { get; set; }
    }

    public static class MessageDispatcher
    {
        static readonly Dictionary<string, List<MessageHandler>> handlers = new Dictionary<string, List<MessageHandler>>();

        static MessageDispatcher() { Engine.Resetting += () => handlers.Clear(); }

        public static void AddListener(string messageType, MessageHandler handler)
        {
            if (!handlers.TryGetValue(messageType, out List<MessageHandler> list)) handlers[messageType] = list = new List<MessageHandler>();
            list.Add(handler);
        }

        public static void RemoveListener(string messageType, MessageHandler handler)
        {
            if (handlers.TryGetValue(messageType, out List<MessageHandler> list)) list.Remove(handler);
        }

        public static void SendMessage(string messageType) => SendMessage(null, messageType, null, 0f);

        public static void SendMessage(object sender, string messageType, object data, float delay)
        {
            IMessage message = new Message { Type = messageType, Sender = sender, Data = data };
            if (delay > 0f) vp_Timer.In(delay, () => Send(message));
            else Send(message);
        }

        static void Send(IMessage message)
        {
            if (!handlers.TryGetValue(message.Type, out List<MessageHandler> list)) return;
            foreach (MessageHandler h in list.ToArray())
            {
                // A handler on a destroyed object is skipped: the object no longer listens.
                if (h.Target is Object o && !o) continue;
                h(message);
            }
        }
    }
}

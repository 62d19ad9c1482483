// Small replacement for Firebase Messaging (the push server can't be had here). Attaching a handler
// to TokenReceived hands it a registration token; the host's send delivers a message to
// MessageReceived only while its topic is subscribed.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Firebase.Messaging
{
    public class FirebaseNotification
    {
        public string Body { get; internal set; }

        public override string ToString() => Body;
    }

    public class FirebaseMessage
    {
        public FirebaseNotification Notification { get; internal set; }
        public string From { get; internal set; }
        public Uri Link { get; internal set; }
        public IDictionary<string, string> Data { get; internal set; }
    }

    public class MessageReceivedEventArgs : EventArgs
    {
        public FirebaseMessage Message { get; internal set; }
    }

    public class TokenReceivedEventArgs : EventArgs
    {
        public string Token { get; internal set; }
    }

    public static class FirebaseMessaging
    {
        static readonly object gate = new object();
        static readonly HashSet<string> topics = new HashSet<string>();
        static EventHandler<MessageReceivedEventArgs> messageHandlers;
        static readonly string token = Guid.NewGuid().ToString("N");

        internal static void reset()
        {
            lock (gate)
            {
                topics.Clear();
                messageHandlers = null;
            }
        }

        public static event EventHandler<MessageReceivedEventArgs> MessageReceived
        {
            add { lock (gate) messageHandlers += value; }
            remove { lock (gate) messageHandlers -= value; }
        }

        public static event EventHandler<TokenReceivedEventArgs> TokenReceived
        {
            // The handler runs at once on the attaching thread with this process's fixed token and
            // is never kept, unlike Firebase, which calls it when a token becomes available and
            // again on refresh; so removing it here has nothing to undo.
            add => value(null, new TokenReceivedEventArgs { Token = token });
            remove { }
        }

        public static Task Subscribe(string topic)
        {
            lock (gate) topics.Add(topic);
            return Task.CompletedTask;
        }

        public static Task Unsubscribe(string topic)
        {
            lock (gate) topics.Remove(topic);
            return Task.CompletedTask;
        }

        // The push server sends a message to a topic; answers whether it was delivered.
        public static bool send(string topic, string text)
        {
            EventHandler<MessageReceivedEventArgs> handlers;
            lock (gate)
            {
                if (!topics.Contains(topic))
                    return false;
                handlers = messageHandlers;
            }
            if (handlers == null)
                return false;
            handlers(null, new MessageReceivedEventArgs
            {
                Message = new FirebaseMessage
                {
                    From = "/topics/" + topic,
                    Notification = new FirebaseNotification { Body = text },
                    Data = new Dictionary<string, string>()
                }
            });
            return true;
        }
    }
}

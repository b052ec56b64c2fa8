using System;

namespace Common
{
    /// <summary>
    /// One bus per event type: senders and listeners of the same EventObj type meet at Instance.
    /// </summary>
    public class EventBus<T> where T : EventObj
    {
        static readonly EventBus<T> _instance = new EventBus<T>();

        public static EventBus<T> Instance
        {
            get { return _instance; }
        }

        public event EventHandler<EventBusEventArgs<T>> MessageHandler;

        /// <summary>
        /// Calls the handlers in the order they were added; a handler that sets Handled stops the
        /// ones after it.
        /// </summary>
        public void SendMessage(object sender, T message)
        {
            EventHandler<EventBusEventArgs<T>> handlers = MessageHandler;
            if (handlers == null)
            {
                return;
            }

            EventBusEventArgs<T> args = new EventBusEventArgs<T>(message);
            foreach (EventHandler<EventBusEventArgs<T>> handler in handlers.GetInvocationList())
            {
                handler(sender, args);
                if (args.Handled)
                {
                    break;
                }
            }
        }
    }
}

/*
 * Carries one message to the EventBus handlers; once a handler sets Handled, the later handlers
 * are not called.
 */
using System;

namespace Common
{
    public class EventBusEventArgs<T> : EventArgs
    {
        T _message;

        public EventBusEventArgs(T message)
        {
            _message = message;
        }

        public T Message
        {
            get { return _message; }
        }

        public bool Handled { get; set; }
    }
}

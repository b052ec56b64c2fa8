using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;

namespace Common.DataObject
{
    /// <summary>
    /// Base of the data objects: change notification for binding, and a Message that Validate
    /// leaves for the caller.
    /// </summary>
    public class BaseDOType : INotifyPropertyChanged
    {
        AbstractMessageType _message;

        public event PropertyChangedEventHandler PropertyChanged;

        public AbstractMessageType Message
        {
            get { return _message; }
            set { SetNotifyingProperty(() => Message, ref _message, value); }
        }

        /// <summary>
        /// True when the object may be saved; overrides set Message when it may not.
        /// </summary>
        public virtual bool Validate()
        {
            return true;
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Stores the value and raises PropertyChanged with the name of the property the
        /// expression points at, only when the value differs from the stored one.
        /// </summary>
        protected void SetNotifyingProperty<T>(Expression<Func<T>> property, ref T field, T value)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return;
            }
            field = value;
            OnPropertyChanged(((MemberExpression)property.Body).Member.Name);
        }
    }
}

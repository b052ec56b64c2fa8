/*
 * Keeps an ordered list of messages under a lock and answers queries about it: counts by kind,
 * error checks and the first error text. Add, clear and count calls take the instance lock on the
 * calling thread. GetMessagesOfType runs its filter on the application's UI dispatcher and blocks
 * until that finishes, so it needs a running WPF Application. HasErrors, IsSuccessful and
 * GetFirstErrorMessage are built on the count and filter methods.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;

namespace Common
{
    public class MessageCollectionType : Common.DataObject.BaseDOType
    {
        /// <summary>
        /// Guards the add, clear, count and filter operations on _messages.
        /// </summary>
        private object _lock = new object();
        private MyObservableCollection<AbstractMessageType> _messages = new MyObservableCollection<AbstractMessageType>();

        public ReadOnlyObservableCollection<AbstractMessageType> Messages
        {
            get
            {
                // Each call wraps the live list rather than copying it, so the returned view shows
                // later adds and clears.
                return new ReadOnlyObservableCollection<AbstractMessageType>(_messages);
            }
        }

        public void AddMessage(AbstractMessageType msg)
        {
            lock (_lock)
            {
                _messages.Add(msg);
            }
        }

        public void AddInfoMessage(string infoMessage)
        {
            InfoMessageType infoMsg = new InfoMessageType(infoMessage);
            lock (_lock)
            {
                _messages.Add(infoMsg);
            }
        }

        public void AddWarningMessage(string warningMessage)
        {
            WarningMessageType warningMsg = new WarningMessageType(warningMessage);
            lock (_lock)
            {
                _messages.Add(warningMsg);
            }
        }

        public void AddErrorMessage(string errorMessage)
        {
            ErrorMessageType errorMsg = new ErrorMessageType(errorMessage);
            lock (_lock)
            {
                _messages.Add(errorMsg);
            }
        }

        public void AddExceptionMessage(Exception exception)
        {
            ExceptionMessageType exceptionMsg = new ExceptionMessageType(exception);
            lock (_lock)
            {
                _messages.Add(exceptionMsg);
            }
        }

        public void ClearMessages()
        {
            lock (_lock)
            {
                _messages.Clear();
            }
        }

        public int GetMessageCount(MessageTypeEnum type)
        {
            int msgCount = 0;
            lock (_lock)
            {
                foreach (AbstractMessageType msg in _messages)
                {
                    if (msg.MessageType == type)
                    {
                        msgCount++;
                    }
                }
            }

            return msgCount;
        }

        public Collection<AbstractMessageType> GetMessagesOfType(MessageTypeEnum type)
        {
            Collection<AbstractMessageType> messages = null;

            // DO NOT run with Lock,otherwise this will be a Deadlock !
            Application.Current.Dispatcher.Invoke
            (
                () =>
                {
                    // Dispatcher.Invoke runs this delegate synchronously and returns only after it
                    // completes, so messages is assigned before the method returns it. The result
                    // is a new collection, so later changes to the list do not alter it.
                    messages = new Collection<AbstractMessageType>();
                    lock (_lock)
                    {
                        foreach (AbstractMessageType msg in _messages)
                        {
                            if (msg.MessageType == type)
                            {
                                messages.Add(msg);
                            }
                        }
                    }
                }
            );

            return messages;
        }

        public bool HasErrors()
        {
            // Counts with two separate locked passes; for example, one Warning plus one Exception
            // gives true. IsSuccessful below is its exact negation.
            return GetMessageCount(MessageTypeEnum.Exception) > 0 || GetMessageCount(MessageTypeEnum.Error) > 0;
        }

        public bool IsSuccessful()
        {
            return GetMessageCount(MessageTypeEnum.Error) == 0 && GetMessageCount(MessageTypeEnum.Exception) == 0;
        }

        public string GetFirstErrorMessage
        {
            get
            {
                // Exception messages win over Error messages regardless of order. With an Error
                // added before an Exception, the Exception's text (message plus stack trace) is
                // returned, and null is returned when neither kind exists.
                Collection<AbstractMessageType> errorMessages = GetMessagesOfType(MessageTypeEnum.Exception);
                if (errorMessages.Count == 0)
                {
                    errorMessages = GetMessagesOfType(MessageTypeEnum.Error);
                    if (errorMessages.Count == 0)
                    {
                        return null;
                    }
                }

                return errorMessages[0].Content;
            }
        }

        public void SetMessages(ReadOnlyObservableCollection<AbstractMessageType> messages)
        {
            lock (_lock)
            {
                // Appends to the existing messages without clearing them first and keeps the same
                // message instances, so duplicates are possible.
                foreach (AbstractMessageType message in messages)
                {
                    _messages.Add(message);
                }
            }
        }
    }
}

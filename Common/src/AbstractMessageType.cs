/*
 * Models a message as text plus one MessageTypeEnum kind. Each concrete subclass sets the kind in
 * its constructor, so a message's kind follows from the class that created it, although both
 * properties stay publicly settable afterwards.
 */
namespace Common
{
    public abstract class AbstractMessageType
    {
        private string _content;
        private MessageTypeEnum _messageType;

        public string Content
        {
            get { return _content; }
            set { _content = value; }
        }
        public MessageTypeEnum MessageType
        {
            get { return _messageType; }
            set { _messageType = value; }
        }
        /// <summary>
        /// Returning Content lets a message print as its own text wherever it is converted to a
        /// string.
        /// </summary>
        public override string ToString()
        {
            return Content;
        }
    }

    public class InfoMessageType : AbstractMessageType
    {
        public InfoMessageType(string content)
        {
            MessageType = MessageTypeEnum.Information;
            Content = content;
        }
    }

    public class WarningMessageType : AbstractMessageType
    {
        public WarningMessageType(string content)
        {
            MessageType = MessageTypeEnum.Warning;
            Content = content;
        }
    }

    public class ErrorMessageType : AbstractMessageType
    {
        public ErrorMessageType(string content)
        {
            MessageType = MessageTypeEnum.Error;
            Content = content;
        }
    }

    public class ExceptionMessageType : AbstractMessageType
    {
        public ExceptionMessageType(System.Exception exception)
        {
            // A null exception fails here on the Message access. An exception that was never
            // thrown has a null StackTrace, which concatenation treats as empty, so the text is
            // the message followed by a line break.
            string content = exception.Message + System.Environment.NewLine + exception.StackTrace;

            MessageType = MessageTypeEnum.Exception;
            Content = content;
        }
    }

}

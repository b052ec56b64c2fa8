namespace Common.DataObject
{
    /// <summary>
    /// One message for the Messages log: what happened, where, the input and technical detail.
    /// </summary>
    public class MessageDOType
    {
        public MessageType MessageType;
        public MessageSource MessageSource;
        public string MessageText;
        public string InputData;
        public string TechMessage;
    }
}

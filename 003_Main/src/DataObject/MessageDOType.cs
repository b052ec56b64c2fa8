using Common.DataObject;

namespace Main.DataObject
{
    /// <summary>
    /// A log message about one database call, handed to SaveMessage.
    /// </summary>
    public class MessageDOType
    {
        public MessageType MessageType { get; set; }
        public MessageSource MessageSource { get; set; }
        public string MessageText { get; set; }
        public string TechMessage { get; set; }
        public string InputData { get; set; }
    }
}

/*
 * A one-method contract for receiving a message object that is to be shown as progress.
 */
namespace Common
{
    public interface IProgressMessageHandler
    {
        void ShowProgressMessage(AbstractMessageType message);
    }
}

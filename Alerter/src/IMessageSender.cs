/*
 * Defines the single Send call through which alert senders deliver an AlerterMsg.
 */
namespace Alerter
{
    public interface IMessageSender
    {
        ulong Send(AlerterMsg message);
    }
}

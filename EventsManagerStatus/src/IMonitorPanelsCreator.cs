/*
 * Declares one call that sends a named method request, with arguments, from a sender id to a
 * recipient id and returns an untyped object.
 */
namespace EventsManagerStatus
{
    public interface IMonitorPanelsCreator
    {
        object SendRequest(string senderId, string recipientId, string method, params object[] list);

    }
}

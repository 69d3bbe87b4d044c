using System;
using CalvaTro.UI;

namespace CalvaTro
{
    /// <summary>
    /// Behavior related to Base classes and Shared objects
    /// </summary>
    public interface IFramework
    {
        /// <summary>
        /// Other members of this interface give no access to services, so modules that need shared
        /// services obtain them through this manager.
        /// </summary>
        ServicesManager ServicesManager { get; }
        /// <summary>
        /// Returns a PageControl by its id, so one module can reach a page part that another module
        /// owns.
        /// </summary>
        PageControl GetPagePart(string id);

        /// <summary>
        /// Sends a request to another module
        /// </summary>
        /// <param name="senderId">The ID of the call we want to identify</param>
        /// <param name="recipientId">The ID of the call want want to send the request to</param>
        /// <param name="bringToFront">If true causes the call being sent to be bought to the front</param>
        /// <param name="method">The name of the method we want to call</param>
        /// <param name="list">The list of parameters to send</param>
        /// <returns></returns>
        object SendRequest(string senderId, string recipientId, string method, bool bringToFront, params object[] list);

        /// <summary>
        /// Sends a request to another module
        /// </summary>
        /// <param name="senderId">The ID of the call we want to identify</param>
        /// <param name="recipientId">The ID of the call want want to send the request to</param>
        /// <param name="loadPlugin">If true bring the plugin with the receiver of the request to the front</param>
        /// <param name="bringToFront">If true causes the call being sent to be bought to the front</param>
        /// <param name="method">The name of the method we want to call</param>
        /// <param name="list">The list of parameters to send</param>
        /// <returns></returns>
        object SendRequest(string senderId, string recipientId, string method, bool bringToFront, bool loadPlugin, params object[] list);


        /// <summary>
        /// Sends a message to all other modules which have an exactly match of the method with the parameters
        /// </summary>
        /// <param name="senderId">The ID of the call we want to identify</param>
        /// <param name="method">The name of the method we want to call</param>
        /// <param name="list">The list of parameters to send</param>
        void BroadcastRequest(string senderId, string method, params object[] list);

        /// <summary>
        /// Displays a text on the bottom of the program
        /// </summary>
        /// <param name="text">The text we want to display</param>
        /// <param name="progress">The progress of the tasks (0-100)</param>
        /// <param name="marquee">Displays a 'working direction'</param>
        void SetStatusBar(string text, int progress, bool marquee);

        /// <summary>
        /// Displays a message just above the status bar
        /// </summary>
        /// <param name="text">The text to display</param>
        /// <param name="type">The type of message</param>
        /// <param name="handler">The handler that will be fired when the message is clicked</param>
        void ShowBottomNoteBar(string text, BottomNoteType type, EventHandler handler);

        /// <summary>
        /// Sets an Shared Object
        /// </summary>
        /// <param name="key">The ID of the Shared Object</param>
        /// <param name="value">The object to add</param>
        void SetSharedObject(string key, object value);

        /// <summary>
        /// Gets the value of a Shared Object
        /// </summary>
        /// <param name="key">The ID of the Shared Object</param>
        /// <returns></returns>
        object GetSharedObject(string key);
    }
}

/*
 * Delivers an alert body as a pop-up message to each recipient's computer, one recipient at a
 * time. On OS major version 6 or later it starts the msg command with the address and body quoted
 * by QuoteArgument; on older versions it calls NetMessageBufferSend directly. Send returns 0 on
 * success and 0xFFFFFFFF when a native send fails or an exception escapes the loop.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Text;

namespace Alerter
{
    //
    //NetMessageSender
    //
    public class NetMessageSender : IMessageSender
    {
        [DllImport("Netapi32", CharSet = CharSet.Unicode)]
        extern static int NetMessageBufferSend(
           string servername,
           string msgname,
           string fromname,
           string buf,
           int buflen
           );

        public NetMessageSender()
        {
        }

        /// <summary>
        /// Quotes a value so the started process parses it back as one argument: backslashes before
        /// a quote or the closing quote are doubled and each quote gets one more. For example a\"b
        /// becomes "a\\\"b", C:\dir\ becomes "C:\dir\\" and null becomes "".
        /// </summary>
        private static string QuoteArgument(string value)
        {
            StringBuilder sb = new StringBuilder("\"");
            int backslashes = 0;
            foreach (char c in value ?? String.Empty)
            {
                if (c == '\\')
                {
                    backslashes++;
                    continue;
                }
                sb.Append('\\', c == '"' ? backslashes * 2 + 1 : backslashes);
                backslashes = 0;
                sb.Append(c);
            }
            sb.Append('\\', backslashes * 2);
            sb.Append('"');
            return sb.ToString();
        }

        public UInt64 Send(AlerterMsg message)
        {
            UInt64 result = 0;
            try
            {
                foreach (Recipient recipient in message.RecipientList)
                {
                    LANDETROLog.LogInfo("Sending network alert to computer: {0}",
                        new object [] {recipient.Address});
                    // A failed msg launch is only logged and leaves result unchanged;
                    // Process.Start does not wait, so the command's own outcome is not checked.
                    if (Environment.OSVersion.Version.Major >= 6)
                    {
                        try
                        {
                            string data = String.Format("{0} console {1}",
                                                        QuoteArgument("/server:" + recipient.Address),
                                                        QuoteArgument(message.MessageBody));
                            Process.Start("msg", data);
                        }
                        catch (Exception ex)
                        {
                            LANDETROLog.LogException(ex);
                        }
                    }
                    else
                    {
                        // The length is in bytes: two per UTF-16 character plus two for the
                        // terminator, so a body of Hi gives 6.
                        int status = NetMessageBufferSend(null,
                            recipient.Address,
                            null,
                            message.MessageBody,
                            message.MessageBody.Length * 2 + 2);
                        if (status != 0)
                        {
                            LANDETROLog.LogError("Failed to send network alert to computer {0}: error {1}",
                                new object [] {recipient.Address, status});
                            result = 0xFFFFFFFF;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Unexpected exception occurred when attempting to send network messages : {0}",
                    new object [] {ex.Message});
                result = 0xFFFFFFFF;
            }
            return result;
        }
    }
}

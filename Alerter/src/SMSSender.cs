/*
 * Hands an alert to a native SMS routine in a single call covering all recipients. The constructor
 * reads the configuration file path and the selected service name; Send joins the recipient
 * addresses, passes them with the body, that path and a registry key under HKLM, and returns 0 on
 * success or 0xFFFFFFFF on failure, logging either outcome.
 */
using System.Runtime.InteropServices;
using System;
using selmcrmi;
namespace Alerter
{
    //
    //SMSSender
    //
    public class SMSSender : IMessageSender
    {
        String m_transportProtocol;
        String m_configFilePath;

		[DllImport("LANDETROCommsWrapper.dll")]
		private static extern bool SendSmsMessage(string numbers, string text, string configFilePath, string regKey);
        /// <summary>
        /// m_transportProtocol stays null when the selectedservice option is absent; it appears
        /// only in log lines.
        /// </summary>
        public SMSSender()
        {
            LandetroComms conf = new LandetroComms();
            m_configFilePath = conf.GetXMLPath();
            if (conf.Configuration.MoveToOptionByName("selectedservice"))
            {
                m_transportProtocol = conf.Configuration.GetOptionAttribute("value");
            }
        }

        public UInt64 Send(AlerterMsg message)
        {
            UInt64 result = 0;
            try
            {
                string numbers = "";
                // Addresses are joined with semicolons and no trailing one: 111 and 222 give
                // 111;222, and an empty list gives an empty string.
                for(int i = 0; i < message.RecipientList.Count; i++)
                {
                    Recipient r = message.RecipientList[i];
                    numbers += r.Address;
                    if (i < message.RecipientList.Count - 1)
                        numbers += ";";
                }
				// A false return and any exception both yield 0xFFFFFFFF, so callers cannot tell
				// them apart from the result.
				if ( !SendSmsMessage( numbers,
									message.MessageBody,
                                    m_configFilePath,
								    "HKLM\\" + GlobalConfig.RegKey
                                    ) )
                {
                    result = 0xFFFFFFFF;
                    LANDETROLog.LogError("Failed to send sms: {0}, {1}, {2}, {3}",
                        new string[] { numbers, message.MessageBody, m_configFilePath, m_transportProtocol });
                }
                else
                {
                    LANDETROLog.LogInfo("Success sendin sms: {0}, {1}, {2}, {3}",
                        new string[] { numbers, message.MessageBody, m_configFilePath, m_transportProtocol });

                }

               
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Unexpected exception when attempting to send SMS message: {0}",
                    new string[] { ex.Message });
                result = 0xFFFFFFFF;
            }
            return result;
        }

    }
}

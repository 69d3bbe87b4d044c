/*
 * Collects pending monitor messages and mails them as one HTML alert to the administrators group.
 * Callers queue messages with AddMessage and call ProcessMessages repeatedly. Each call checks
 * whether the batch is full or the interval has passed; if so, it formats every queued message
 * into a line of the body, empties the queue and hands the alert to the service provider. The list
 * and the last-send time are the only state the two calls share, and no locking is done here.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.Remoting.Contexts;
using monitorop.MonitorData;
using AlerterDataProtocols;
using selmcrmi;
using selmcrmi.UsersSettings;

namespace monitorop
{
    class MessageSender
    {
        /// <summary>
        /// Compared against TotalSeconds, so this means 100 seconds between timed sends.
        /// </summary>
        const int SendInterval = 100;
        /// <summary>
        /// A batch of this size is sent at once, without waiting for the interval.
        /// </summary>
        const int MaxMessages = 100;

        List<Message> m_messages;
        DateTime m_lastSendTime;
        ServiceProvider m_sp;
        ResStrings m_strings;

        public MessageSender(ServiceProvider sp)
        {
            m_messages = new List<Message>();
            // Starting the clock here means the first timed send comes one interval after
            // construction, not one interval after the first call.
            m_lastSendTime = DateTime.Now;
            m_sp = sp;
            m_strings = new ResStrings();
            // Resource lookups below resolve their keys within the "monitor" module.
            m_strings.SetModule("monitor");
        }

        public void AddMessage(Message message)
        {
            m_messages.Add(message);
        }

        private string getSourceString(MessageSource source)
        {
            // Only two sources get their own label; every other value falls back to the
            // not-available string.
            switch (source)
            {
                case MessageSource.DatabaseModule:
                    return m_strings.GetString("IDS_MS_TYPE_DATABASE");
                case MessageSource.EnterpriseMaintenance:
                    return m_strings.GetString("IDS_MS_TYPE_MAINTENANCE");
                default:
                    return m_strings.GetString("IDS_MS_NA");
            }
        }

        public void ProcessMessages()
        {
            try
            {
                TimeSpan timeSinceLastSend = DateTime.Now - m_lastSendTime;
                // Either trigger is enough: for example 100 messages after 10 seconds, or 3
                // messages after 100 seconds.
                if (m_messages.Count >= MaxMessages || timeSinceLastSend.TotalSeconds >= SendInterval)
                {
                    if (m_messages.Count > 0)
                    {
                        string messagesText = "";
                        foreach (Message message in m_messages)
                        {
                            string messageText = String.Format("{0} {1} {2} {3}",
                                                               message.TimeStamp,
                                                               getSourceString(message.Source),
                                                               message.JobId,
                                                               message.MessageText);
                            // Lines are joined with HTML breaks because the alert is sent as an
                            // HTML email.
                            messagesText = messagesText + messageText + "<br />";
                        }

                        // The queue is emptied before the alert is built, so if the group lookup
                        // or the send throws, those messages are dropped rather than sent again.
                        m_messages.Clear();
                        {
                            UsersManager usersManager = new UsersManager();
                        Group administratorsGroup =
                            usersManager.GetGroupByName("EventsManagerAdministrators");
                        SendEmailAlert alert = new SendEmailAlert();
                        alert.GroupsIds.Add(administratorsGroup.Id);
                        alert.MessageSubject = m_strings.GetString("IDS_MS_EMAIL_SUBJECT");
                        alert.MessageBody = messagesText;
                        alert.SendHtmlEmail = true;
                        m_sp.ProcessData("SendEmailAlert", alert, false,
                                         "monitor", false);
                            }
                    }
                    // The timer resets even when nothing was queued, so an empty interval restarts
                    // it; after an exception this line is skipped and the next call re-checks at
                    // once.
                    m_lastSendTime = DateTime.Now;
                }
            }
            catch (System.Exception ex)
            {
                LANDETROLog.LogException(ex);
            }
        }
    }
}

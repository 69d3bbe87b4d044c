/*
 * Turns an alert aimed at users and groups into messages for each channel and delivers them. Each
 * entry point except the SNMP one loads every user from UsersManager and keeps those listed by id
 * or belonging to a listed group. For each kept user it records the email, network and SMS
 * addresses and which channels are enabled for the current hour. The Create*Messages helpers then
 * append AlerterMsg objects to one ArrayList. Each message goes through SendMessage(AlerterMsg),
 * which hands it to the static sender registered for its type and reports failures to the monitor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using selmcrmi.UsersSettings;
using AlerterDataProtocols;
//
//
//  Contains definition of the MessageDispatcher class responsible for mapping
//  abstract uses and groups with their connection parameters wchich are passed as a sinle address string.
//
namespace Alerter
{
    //
    //  MessageDispatcher
    //
    //  This class abstracts messages into AlerterMsg objects as defined in the AlerterMsg.cs file,
    //  
    public class MessageDispatcher
    {
        //
        //Creates real messages out of abstract messages that can be send using the
        //appropriate protocol
        //
        static Hashtable m_messageSenders;
        /// <summary>
        /// These typed fields hold the same instances that the static constructor registers in
        /// m_messageSenders; the dispatch path reads the senders through the table, not through
        /// these fields.
        /// </summary>
        static EmailSender m_emailMessageSender;
        static SMSSender m_smsMessageSender;
        static NetMessageSender m_netMessageSender;
        static SNMPTrapMessageSender m_snmpTrapsMessageSender;

        #region Constructor
        /// <summary>
        /// There is one shared sender for each message type, and SendMessage(AlerterMsg) looks them
        /// up by type under a lock on this table.
        /// </summary>
        static MessageDispatcher()
        {
            // The table is keyed by the boxed AlerterMsg.MessageType values, and Hashtable.Add
            // throws on a repeated key, so each type can be registered only once.
            m_messageSenders = new Hashtable();
            m_emailMessageSender = new EmailSender();
            m_smsMessageSender = new SMSSender();
            m_netMessageSender = new NetMessageSender();
            m_snmpTrapsMessageSender = new SNMPTrapMessageSender();

            // A type missing from this table makes the lookup in SendMessage(AlerterMsg) return
            // null, so the Send call there throws and is caught, giving 0xFFFFFFFF without any
            // monitor notification.
            m_messageSenders.Add(AlerterMsg.MessageType.mtEmail, m_emailMessageSender);
            m_messageSenders.Add(AlerterMsg.MessageType.mtNetwork, m_netMessageSender);
            m_messageSenders.Add(AlerterMsg.MessageType.mtSMS, m_smsMessageSender);
            m_messageSenders.Add(AlerterMsg.MessageType.mtSNMPTrap, m_snmpTrapsMessageSender);
        }
        #endregion

        //
        //Checks if an id is in a list of ids
        //
        private bool IdInList(Guid id, List<Guid> list)
        {
            // A linear scan with ==: an empty list gives false, and a null list makes foreach
            // throw, which the caller's catch turns into a failure of the whole user lookup.
            bool idInList = false;
            foreach (Guid gId in list)
            {
                if (id == gId)
                {
                    idInList = true;
                    break;
                }
            }
            return idInList;
        }

        //
        //Checks if at least one of the ids of ids1 list is in the list of ids2 list.
        //
        private bool IsOneMatchingId(List<Guid> ids1, List<Guid> ids2)
        {
            // The break inside the inner loop leaves only that loop, so found is checked again to
            // stop the outer one. For ids1 {A, B} and ids2 {B} the scan misses on A, matches on B
            // and returns true; either list empty gives false.
            bool found = false;
            foreach (Guid i1 in ids1)
            {
                foreach (Guid i2 in ids2)
                {
                    if (i1 == i2)
                    {
                        found = true;
                        break;
                    }
                }
                if (found)
                    break;
            }
            return found;
        }

        //
        //Converts a string formated list of ids to a List<Guid> class
        //
        public static List<Guid> ConvertStringIdsToList(string ids)
        {
            // Ids are separated by commas only, and an id that is not a valid Guid makes the Guid
            // constructor throw, failing the whole call.
            List<string> lResultStringIds = new List<string>(ids.Split(','));
            // An empty string still splits into one empty element, so ConvertStringIdsToList("")
            // throws rather than returning an empty list; "id1,id2" yields two Guids in the same
            // order.
            List<Guid> listResult = new List<Guid>();
            foreach(string sId in lResultStringIds)
            {
                listResult.Add(new Guid(sId));
            }
            return listResult;
        }

        //
        //Create the email,net and sms userDefinitions that will be used to create messages
        //
        private UInt64 CreateUserDefinitionsFromIds(List<Guid> groupsIds,
                                                    List<Guid> usersIds,
                                                    Hashtable userDefinitions)
        {
            // Fills the caller's table in place and returns 0 or 0xFFFFFFFF. After an exception
            // the table may already hold some users, but every caller checks the result and then
            // builds no messages.
            UInt64 result = 0;
            try
            {
                // The user list is read afresh on each call, so changed user settings apply to the
                // next alert.
                selmcrmi.UsersSettings.UsersManager userMgr = new selmcrmi.UsersSettings.UsersManager();
                List<selmcrmi.UsersSettings.User> users = userMgr.GetUsers();

                //select users for whom messages will be sent
                foreach (selmcrmi.UsersSettings.User user in users)
                {
                    List<Guid> userGroupIds = user.GroupsIds;
                    // A user is chosen when listed directly or when any of its groups is listed; a
                    // user matching both ways is still visited, and added, once.
                    if (IdInList(user.Id, usersIds)
                        ||
                        IsOneMatchingId(userGroupIds, groupsIds))
                    {
                        //User is part of groups for wich an alert is intended
                        UserDefinition userDefToAdd = new UserDefinition();
                        
                        // A contact field that throws when read is treated as empty, so that
                        // channel is skipped for this user.
                        try
                        {
                            userDefToAdd.EmailAddress = user.EmailAddress;
                        }
                        catch (Exception)
                        {
                            userDefToAdd.EmailAddress = "";
                        }

                        try
                        {
                            userDefToAdd.NetworkAddress = user.NetworkMessage;
                        }
                        catch (Exception)
                        {
                            userDefToAdd.NetworkAddress = "";
                        }


                        try
                        {
                            userDefToAdd.SmsAddress = user.MobileNumber;
                        }
                        catch (Exception)
                        {
                            userDefToAdd.SmsAddress = "";
                        }

                        // The encoder is read below as a [day, hour] grid of booleans, with the
                        // day from 0 to 6 and the hour from DateTime.Hour, 0 to 23.
                        selmcrmi.NormalOpTimeEncoder nopTimeEnc = new selmcrmi.NormalOpTimeEncoder(user.WorkingHours);
                        // Local time is read once, so the day and the hour tested come from the
                        // same instant even across midnight.
                        DateTime dt = DateTime.Now;
                        int dayofWeek = (int)dt.DayOfWeek;
                        // DayOfWeek counts Sunday as 0; the working hours count Monday as day 0
                        // (NormalOpTimeEncoder), so Monday (1) becomes 0 and Sunday (0) becomes 6.
                        dayofWeek = dayofWeek - 1;
                        if (dayofWeek < 0)
                            dayofWeek = 7 + dayofWeek;
                        LANDETROLog.LogInfo("Testing normal operational time for {0}", new object []
                        {dt});
                        // True means the current hour is a working hour, so the working-hours
                        // flags decide this user's channels; otherwise the not-working-hours flags
                        // apply. A user whose flag for this period is off gets no message on that
                        // channel even with an address stored.
                        if (nopTimeEnc[dayofWeek,dt.Hour] == true)
                        {
                            LANDETROLog.LogInfo("During not", new object[] {});
                            userDefToAdd.SendEmailMessage = user.SendEmailWorkingHours;
                            userDefToAdd.SendNetworkMessage = user.NetSendWorkingHours;
                            userDefToAdd.SendSmsMessage = user.SendSMSWorkingHours;
                        }
                        else
                        {
                            LANDETROLog.LogInfo("Outside not", new object[] { });
                            userDefToAdd.SendEmailMessage = user.SendEmailNotWorkingHours;
                            userDefToAdd.SendNetworkMessage = user.NetSendNotWorkingHours;
                            userDefToAdd.SendSmsMessage = user.SendSMSNotWorkingHours;
                        }

                        // Entries are keyed by user name, so two users with the same name keep
                        // only the last one.
                        userDefinitions[user.Name] = userDefToAdd;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from GetUsers or a null id list, abandons the whole
                // lookup rather than just the current user.
                LANDETROLog.LogWarning("Unexpected exception when creating users definitions: {0}",
                    new string [] {ex.Message});
                // 0xFFFFFFFF is 4294967295, the same value SendMessage(AlerterMsg) treats as a
                // failed delivery.
                result = 0xFFFFFFFF;
            }
            return result;
        }

        //
        //Create the sms messages
        //
        private UInt64 CreateSmsMessages(ArrayList messages,
                                         Hashtable userDefinitions,
                                         string smsMessage)
        {
            // Returns 0 or 0xFFFFFFFF; on an exception the messages already added stay in the
            // list, and the callers still send them.
            UInt64 result = 0;
            try
            {
                //send sms
                foreach (UserDefinition ud in userDefinitions.Values)
                {
                    // One SMS message is created for each user, and its single recipient holds the
                    // stored number exactly as entered.
                    if (ud.SendSmsMessage == true)
                    {
                        // A user with SMS enabled but no stored number is passed over without a
                        // log entry. Hashtable.Values has no defined order, so the messages do not
                        // follow the order of the user list.
                        if (String.IsNullOrEmpty(ud.SmsAddress) == false)
                        {
                            AlerterMsg smsMsg = new AlerterMsg();
                            smsMsg.Type = AlerterMsg.MessageType.mtSMS;
                            smsMsg.MessageBody = smsMessage;
                            Recipient recipient = new Recipient();
                            recipient.Address = ud.SmsAddress;
                            smsMsg.RecipientList.Add(recipient);
                            messages.Add(smsMsg);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogWarning("Unexpected exception when creating SMS messages: {0}",
                    new string [] {ex.Message});
                result = 0xFFFFFFFF;
            }
            return result;
        }

        //
        //Create snmpTrap messages
        //
        private UInt64 CreateSnmpTrapsMessage(ArrayList messages,
                                               string snmpMessage,
                                               Dictionary<String, String> fields,
                                               string logType)
        {
            UInt64 result = 0;
            try
            {
                // Exactly one trap is built per call, independent of any user. Because
                // messages.Add comes last, a failure while copying fields, such as a null fields
                // dictionary, leaves no trap in the list.
                AlerterMsg snmpTrapMsg = new AlerterMsg();
                snmpTrapMsg.Type = AlerterMsg.MessageType.mtSNMPTrap;
                snmpTrapMsg.MessageBody = snmpMessage;
                snmpTrapMsg.LogType = logType;
                foreach (string key in fields.Keys)
                {
                    snmpTrapMsg.Fields[key] = fields[key];
                }
                messages.Add(snmpTrapMsg);

            }
            catch (Exception ex)
            {
                LANDETROLog.LogWarning("Unexpected exception when creating SMS messages: {0}",
                    new string[] { ex.Message });
                result = 0xFFFFFFFF;
            }
            return result;
        }

        //
        //Create email messages
        //
        private UInt64 CreateEmailMessages(ArrayList messages, 
                                           Hashtable userDefinitions,
                                           string emailMessage,
                                           string emailSubject,
                                           bool isPlainText)
        {
            // Returns 0 or 0xFFFFFFFF; as with the other builders, messages appended before an
            // exception remain in the caller's list.
            UInt64 result = 0;
            try
            {
                //send email
                foreach (UserDefinition ud in userDefinitions.Values)
                {
                    if (ud.SendEmailMessage == true)
                    {
                        if (String.IsNullOrEmpty(ud.EmailAddress) == false)
                        {
                            // One email message per user carries all of that user's addresses as
                            // recipients, whereas SMS gets one message per user with a single
                            // recipient.
                            AlerterMsg emailMsg = new AlerterMsg();
                            emailMsg.Type = AlerterMsg.MessageType.mtEmail;
                            emailMsg.MessageBody = emailMessage;
                            emailMsg.MessageSubject = emailSubject;
                            emailMsg.IsPlainText = isPlainText;
                            // Addresses are separated by semicolons and empty parts are dropped,
                            // but the message is added even when no recipient remains.
                            String [] emails = ud.EmailAddress.Split(';');
                            foreach(string email in emails)
                            {
                                // Parts are not trimmed: "a@x;;b@y" gives two recipients, and
                                // "a@x; b@y" keeps the leading space in " b@y".
                                if (email.Length > 0)
                                {
                                    Recipient recipient = new Recipient();
                                    recipient.Address = email;
                                    emailMsg.RecipientList.Add(recipient);
                                }
                            }
                            messages.Add(emailMsg);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogWarning("Unexpected exception when creating Email messages: {0}",
                    new string[] { ex.Message });
                result = 0xFFFFFFFF;
            }
            return result;
        }

        //
        //Create network messages
        //
        private UInt64 CreateNetworkMessages(ArrayList messages,
                                            Hashtable userDefinitions,
                                            string networkMessage)
        {
            UInt64 result = 0;
            try
            {
                //send network message
                foreach (UserDefinition ud in userDefinitions.Values)
                {
                    if (ud.SendNetworkMessage == true)
                    {
                        if (String.IsNullOrEmpty(ud.NetworkAddress) == false)
                        {
                            // Built like the email case: one message per user, holding every
                            // semicolon-separated part that is not empty, again without trimming.
                            AlerterMsg emailMsg = new AlerterMsg();
                            emailMsg.Type = AlerterMsg.MessageType.mtNetwork;
                            emailMsg.MessageBody = networkMessage;
                            ArrayList arrayList = new ArrayList(ud.NetworkAddress.Split(';'));
                            foreach (string network in arrayList)
                            {
                                if (network.Length > 0)
                                {
                                    Recipient recipient = new Recipient();
                                    recipient.Address = network;   
                                    emailMsg.RecipientList.Add(recipient);
                                }
                            }
                            // Unlike email, a network message whose addresses are all empty is not
                            // queued.
                            if (emailMsg.RecipientList.Count > 0)
                                messages.Add(emailMsg);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogWarning("Unexpected exception when creating Network messages: {0}",
                    new string[] { ex.Message });
                result = 0xFFFFFFFF;
            }
            return result;
        }

        //
        //Sends a message to some users or group of users
        //
        public UInt64 SendMessage(List<Guid> users,
                                  List<Guid> groups,
                                  string smsMessage,
                                  string emailMessage,
                                  string networkMessage,
                                  string snmpMessage,
                                  string emailSubject,
                                  bool isPlainText,
                                  Dictionary<String,String> fields,
                                  string logType)
        {
            // The return value reflects only the last message sent, so creation errors set to 1
            // and earlier send failures get overwritten.
            UInt64 result = 0;
            try
            {
                Hashtable userDefinitions = new Hashtable();
                // A failed user lookup skips every channel, the SNMP trap included, even though
                // the trap itself needs no users.
                result = CreateUserDefinitionsFromIds(groups,
                                                    users,
                                                    userDefinitions);
                if (result == 0)
                {
                    ArrayList abstractMessages = new ArrayList();
                    // All four builders run even when one fails and append to the same list. The
                    // list therefore holds emails, then SMS, then network messages, then the
                    // single trap, and the send loop keeps that order.
                    if (CreateEmailMessages(abstractMessages,
                                                userDefinitions,
                                                emailMessage,
                                                emailSubject,
                                                isPlainText) != 0)
                    {
                        result = 1;
                    }
                    if (CreateSmsMessages(abstractMessages,
                                              userDefinitions,
                                              smsMessage) != 0)
                    {
                        result = 1;
                    }
                    if (CreateNetworkMessages(abstractMessages,
                                                  userDefinitions,
                                                  networkMessage) != 0)
                    {
                        result = 1;
                    }
                    if (CreateSnmpTrapsMessage(abstractMessages,
                                               snmpMessage,
                                               fields,
                                               logType) != 0)
                    {
                        result = 1;
                    }
                    foreach (AlerterMsg message in abstractMessages)
                    {
                        // Messages with an empty body, and emails with no subject, are skipped
                        // here, but the single-channel entry points below do not apply these
                        // checks.
                        if (String.IsNullOrEmpty(message.MessageBody))
                        {
                            LANDETROLog.LogWarning("Message with empty body, skipping",
                                new object [] {});
                            continue;
                        }
                        if (message.Type == AlerterMsg.MessageType.mtEmail &&
                            String.IsNullOrEmpty(message.MessageSubject))
                        {
                            LANDETROLog.LogWarning("Email message with empty subject, skipping",
                                new object[] { });
                            continue;
                        }

                        // Each call takes the lock on its own, so sends from other threads can run
                        // between two messages of this alert.
                        result = SendMessage(message);
                    }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogWarning("Unexpected exception occurred when attempting to send email messages : {0}",
                    new string[] { ex.Message });
                result = 0xFFFFFFFF;
            }
            return result;
        }

        //
        //Sends the actual message object by deferring to one of the IMessageSender derivatives
        //to do the real work
        //
        public UInt64 SendMessage(AlerterMsg message)
        {
            // Returns the sender's own result, or 0xFFFFFFFF when the lookup, the send or the
            // failure report throws.
            UInt64 result;
            // Serializes every send across all channels, because the sender instances are shared
            // statics.
            lock (m_messageSenders)
            {
                result = 0;
                try
                {
                    try
                    {
                        // The cast throws InvalidCastException if the registered object is not an
                        // IMessageSender, and the catch below maps that to 0xFFFFFFFF.
                        IMessageSender messageSender = (IMessageSender)m_messageSenders[message.Type];
                        // Send runs while the lock is held, so a slow delivery on one channel
                        // holds up sends on every other channel.
                        result = messageSender.Send(message);
                        // 0xFFFFFFFF from a sender marks a failed delivery, which is reported to
                        // the monitor naming the first recipient.
                        if (result == 0xFFFFFFFF)
                        {
                            //report the failed delivery to the monitor
                            monitorop.MonitorData.Message notification = new monitorop.MonitorData.Message();
                            // The notification is tied to no job, log or machine, so those fields
                            // get placeholder text, and Source and Type get their enum defaults.
                            notification.JobId = "N/A";
                            notification.LogName = "N/A";
                            notification.Machine = "N/A";
                            notification.Source = default(monitorop.MonitorData.MessageSource);
                            notification.TimeStamp = DateTime.Now;
                            notification.Type = default(monitorop.MonitorData.MessageType);
                            // The format strings are looked up by id within the module selected
                            // here, each taking the first recipient's address as its argument.
                            selmcrmi.ResStrings resStrings = new selmcrmi.ResStrings();
                            resStrings.SetModule("alerter");
                            switch (message.Type)
                            {
                                case AlerterMsg.MessageType.mtEmail:
                                    // Only the first recipient is named, even when several
                                    // addresses were attempted. An email message with no
                                    // recipients makes this index throw; the catch below then logs
                                    // it, and no notification is added.
                                    notification.MessageText = resStrings.GetFormatedString("IDS_ERROR_EMAIL",
                                        new object[] { message.RecipientList[0].Address });
                                    break;
                                case AlerterMsg.MessageType.mtNetwork:
                                    notification.MessageText = resStrings.GetFormatedString("IDS_ERROR_NET",
                                        new object[] { message.RecipientList[0].Address });
                                    break;
                                case AlerterMsg.MessageType.mtSMS:
                                    notification.MessageText = resStrings.GetFormatedString("IDS_ERROR_SMS",
                                        new object[] { message.RecipientList[0].Address });
                                    break;
                                // A trap has no recipient address to report, so its text takes no
                                // arguments.
                                case AlerterMsg.MessageType.mtSNMPTrap:
                                    notification.MessageText = resStrings.GetFormatedString("IDS_ERROR_SNMP",
                                        new object[] { });
                                    break;
                            }
                            // The notification is added while the lock is still held, after the
                            // sender has returned.
                            monitorop.MonitorDataManager.AddNotificationObject(notification);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception from the lookup, the send or the report ends here, and the
                        // result becomes 0xFFFFFFFF whatever Send returned.
                        LANDETROLog.LogWarning("Exception occurred when attempting to send message : {0}",
                            new String[] { ex.Message });
                        result = 0xFFFFFFFF;
                    }
                }
                catch (Exception ex)
                {
                    LANDETROLog.LogWarning("Unexpected exception when attempting to send message: {0}",
                        new string[] { ex.Message });
                    result = 0xFFFFFFFF;
                }
            }
            return result;
        }

        #region Preper to send abstract messages
        //
        //Public API - converts an alerter message into an email alerter message
        //and directs the converted message to the intended recepients
        //
        public UInt64 SendEmailMessage(SendEmailAlert sendInfo)
        {
            // Follows the same steps as the combined SendMessage, restricted to email.
            UInt64 result = 0;
            try
            {
                Hashtable userDefinitions = new Hashtable();
                result = CreateUserDefinitionsFromIds(sendInfo.GroupsIds,
                                                    sendInfo.UsersIds,
                                                    userDefinitions);
                if (result == 0)
                {
                    ArrayList abstractMessages = new ArrayList();
                    // SendHtmlEmail is inverted into isPlainText, so a false value yields a
                    // plain-text email.
                    if (CreateEmailMessages(abstractMessages,
                                                userDefinitions,
                                                sendInfo.MessageBody,
                                                sendInfo.MessageSubject,
                                                !sendInfo.SendHtmlEmail) != 0)
                    {
                        result = 1;
                    }
                    // An empty user selection leaves the list empty, so the loop does nothing and
                    // the result stays 0, or 1 if the builder failed.
                    foreach (AlerterMsg message in abstractMessages)
                    {
                        result = SendMessage(message);
                    }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogWarning("Unexpected exception occurred when attempting to send email messages : {0}",
                    new string [] {ex.Message});
                result = 0xFFFFFFFF;
            }
            return result;
        }

        //
        //Public API - converts an alerter message into a network alerter message
        //and directs the converted message to the intended recepients
        //
        public UInt64 SendNetworkMessage(SendNetworkAlert sendInfo)
        {
            // The network counterpart of SendEmailMessage. Only users whose network flag is on for
            // the current hour and who hold at least one address that is not empty get a message.
            UInt64 result = 0;
            try
            {
                Hashtable userDefinitions = new Hashtable();
                result = CreateUserDefinitionsFromIds(sendInfo.GroupsIds,
                                                    sendInfo.UsersIds,
                                                    userDefinitions);
                if (result == 0)
                {
                    ArrayList abstractMessages = new ArrayList();
                    if (CreateNetworkMessages(abstractMessages,
                                                  userDefinitions,
                                                  sendInfo.MessageBody) != 0)
                    {
                        result = 1;
                    }
                    foreach (AlerterMsg message in abstractMessages)
                    {
                        result = SendMessage(message);
                    }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogWarning("Unexpected exception occurred when attempting to send network messages : {0}",
                    new string[] { ex.Message });
                result = 0xFFFFFFFF;
            }
            return result;
        }

        //
        //Public API - converts an alerter message into an sms alerter message
        //and directs the converted message to the intended recepients
        //
        public UInt64 SendSMSMessage(SendSMSAlert sendInfo)
        {
            // The SMS counterpart. Each selected user with SMS enabled for the current hour and a
            // stored number produces one message.
            UInt64 result = 0;
            try
            {
                Hashtable userDefinitions = new Hashtable();
                result = CreateUserDefinitionsFromIds(sendInfo.GroupsIds,
                                                    sendInfo.UsersIds,
                                                    userDefinitions);
                if (result == 0)
                {
                    ArrayList abstractMessages = new ArrayList();
                    if (CreateSmsMessages(abstractMessages,
                                              userDefinitions,
                                              sendInfo.MessageBody) != 0)
                    {
                        result = 1;
                    }
                    foreach (AlerterMsg message in abstractMessages)
                    {
                        result = SendMessage(message);
                    }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogWarning("Unexpected exception occurred when attempting to send SMS messages : {0}",
                    new string[] { ex.Message });
                result = 0xFFFFFFFF;
            }
            return result;
        }


        //
        //Public API - converts an alerter message into a snmp alerter message
        //and directs the converted message to the intended recepients
        //
        public UInt64 SendSnmpTrapMessage(SendSNMPTrapAlert sendInfo)
        {
            // Traps do not depend on users or groups, so no user lookup happens here.
            UInt64 result = 0;
            try
            {
                ArrayList abstractMessages = new ArrayList();
                // If building the trap fails, no message is added, so the loop below does nothing
                // and the call returns 1.
                if (CreateSnmpTrapsMessage(abstractMessages,
                                            sendInfo.MessageBody,
                                            sendInfo.Fields,
                                            sendInfo.LogType) != 0)
                {
                    result = 1;
                }
                foreach (AlerterMsg message in abstractMessages)
                {
                    result = SendMessage(message);
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogWarning("Unexpected exception occurred when attempting to send SMS messages : {0}",
                    new string[] { ex.Message });
                result = 0xFFFFFFFF;
            }
            return result;
        }
        #endregion
    }
}

/*
 * Sends an alert as email through the first configured SMTP server that accepts it, and falls back
 * to the next server on failure. Send calls SelectFirstServer, which takes the first server key
 * and loads its settings into the shared fields through FetchServerData. It then builds either the
 * internal MailSender or a .NET SmtpClient. Each attempt rebuilds the MailMessage with
 * MessageToMailMessage, and after a failure SelectNextServer advances m_serverName and builds the
 * sender again in the same way. The choice between the two senders is read once in the
 * constructor, and it also decides whether HTML images are embedded as attachments.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net.Mail;
using selmcrmi;
using Logger;
using System.Net.Mime;
using System.Text.RegularExpressions;
using NSGeneralSettings;
using NSGeneralSettings.NSAlertingOptions.NSEmail;
using NSGeneralSettings.NSAlertingOptions.NSEmail.NSServers;

namespace Alerter
{
    public class EmailSender : IMessageSender
    {
        /// <summary>
        /// Connection settings of the currently selected server. FetchServerData fills them, and
        /// the selection methods read them when they build the sender.
        /// </summary>
        private string m_smtpServer;
        private int m_smtpServerPort;

        private bool m_useSmptAuthentication;
        private string m_smtpUser;
        private string m_smtpPass;

        private string m_senderEmail;
        private string m_senderDisplayName;

        /// <summary>
        /// Key of the currently selected server in the configured server collection. The value ""
        /// means no server is selected, and SelectNextServer relies on it both to pick the first
        /// key and to signal that the list is exhausted.
        /// </summary>
        private string m_serverName;

        #region Fields

        private SmtpClient m_smtpClient;
        private MailSender m_emailSender;
        /// <summary>
        /// Read once in the constructor, so a later settings change is not seen by this instance.
        /// True uses MailSender. False uses SmtpClient and embeds HTML images.
        /// </summary>
        private bool m_useInternalServer;


        #endregion

        #region Init and Destroy

        public EmailSender()
        {
            m_useInternalServer = NSAlertingOptions.NSEmail.O_Email.UseInternalServer;
            if (m_useInternalServer)
            {
                LANDETROLog.LogInfo("Email will be sent using internal sender");
            }
            else
            {
                LANDETROLog.LogInfo("Email will be sent using .net sender");
            }
        } 
        #endregion

        #region Init functions

        /// <summary>
        /// Builds a MailMessage from the alert, or returns null if any step throws. Note that it
        /// rewrites message.MessageBody in place.
        /// </summary>
        private MailMessage MessageToMailMessage(AlerterMsg message)
        {
            MailMessage mailMessage = null;

            try
            {
                mailMessage = new MailMessage();

                // The sender address comes from the selected server's settings, so FetchServerData
                // must have run first. If MailAddress rejects the address, it throws, and the
                // catch returns null.
                mailMessage.From = new MailAddress(m_senderEmail,m_senderDisplayName);

                for (int i = 0; i < message.RecipientList.Count; i++)
                {
                    Recipient currentRecipient = message.RecipientList[i];
                    // Each recipient address is parsed by MailAddress. One malformed address
                    // throws and makes the whole message null, so no recipient gets it on this
                    // attempt.
                    mailMessage.To.Add(new MailAddress(currentRecipient.Address));
                }

                LANDETROLog.LogInfo("Creating mail message.");

                // Every line ending, whether CRLF, lone LF or lone CR, is normalised to CRLF. A
                // unique marker string is used first so that existing CRLF pairs are not doubled
                // by the later replacements.
                message.MessageBody = message.MessageBody.Replace("\r\n", "{9AAEF5B1-F3F5-49bd-8A93-13D8EE830D36}");
                message.MessageBody = message.MessageBody.Replace("\n", "{9AAEF5B1-F3F5-49bd-8A93-13D8EE830D36}");
                message.MessageBody = message.MessageBody.Replace("\r", "{9AAEF5B1-F3F5-49bd-8A93-13D8EE830D36}");
                // For example, "a\nb\r\nc\r" becomes "a\r\nb\r\nc\r\n". Running this a second time
                // leaves the text unchanged, so rewriting MessageBody on every retry in Send does
                // not grow it.
                message.MessageBody = message.MessageBody.Replace("{9AAEF5B1-F3F5-49bd-8A93-13D8EE830D36}", "\r\n");

                string body = message.MessageBody;
                string subject = message.MessageSubject;
                // BigEndianUnicode is UTF-16 big-endian; otherwise the process's default encoding
                // is used. The subject always uses Encoding.Default, whatever this setting says.
                if (NSAlertingOptions.O_AlertingOptions.SendUnicodeEmail)
                {
                    mailMessage.BodyEncoding = Encoding.BigEndianUnicode;
                }
                else
                {
                    mailMessage.BodyEncoding = Encoding.Default;
                }
                mailMessage.SubjectEncoding = Encoding.Default;
                mailMessage.Subject = subject;
                mailMessage.Body = body;
                LANDETROLog.LogInfo("Mail message is plain text: {0}.", message.IsPlainText);
                mailMessage.IsBodyHtml = !message.IsPlainText;

                // embed images referenced in HTML as attachments when sending with the .net sender
                if (mailMessage.IsBodyHtml)
                {
                    // Only the .NET sender path rewrites images. With the internal sender, the src
                    // values stay exactly as written in the body.
                    if (!m_useInternalServer)
                    {
                        // The lazy match stops at the next quote, so src="a.png" alt="x" captures
                        // only a.png. IgnoreCase also matches SRC=.
                        string pattern = @"src=""(.*?)""";
                        Regex rgx = new Regex(pattern, RegexOptions.IgnoreCase);
                        Match match = rgx.Match(mailMessage.Body);

                        List<Group> matches = new List<Group>();

                        // Collects each src="..." value in the HTML so it can be attached and
                        // referenced by Content-ID.
                        while (match.Success)
                        {
                            for (int c = 1; c <= match.Groups.Count; c++)
                            {
                                Group g = match.Groups[c];
                                if (g.Length > 0)
                                {
                                    matches.Add(g);
                                }
                            }

                            match = match.NextMatch();
                        }

                        if (matches.Count > 0)
                        {
                            for (int i = 0; i < matches.Count; i++)
                            {
                                // For example, src="charts\daily.png" gives the path
                                // DataFolder_Operational\charts\daily.png.
                                string attachmentPath = Config.DataFolder_Operational + "\\" + matches[i].Value;
                                // Paths that resolve outside the operational data folder, for
                                // example through "..", are skipped rather than attached.
                                if (!IsInsideFolder(Config.DataFolder_Operational, attachmentPath))
                                {
                                    LANDETROLog.LogWarning("Image {0} is outside the data folder and is not attached.", matches[i].Value);
                                    continue;
                                }
                                // A missing image (the digest's commented-out chart on a first
                                // run) is skipped, so the rest of the message is still built.
                                if (!System.IO.File.Exists(attachmentPath))
                                {
                                    LANDETROLog.LogWarning("Image {0} was not found and is not attached.", matches[i].Value);
                                    continue;
                                }

                                Attachment currAttach = new Attachment(attachmentPath);
                                // The ContentId is the raw src text, so the cid: rewrite below
                                // must use the same string for the mail client to find the image.
                                currAttach.ContentId = matches[i].Value;

                                mailMessage.Attachments.Add(currAttach);

                                // Rewrites the quoted src to a "cid:" reference that matches the
                                // attachment's ContentId.
                                mailMessage.Body = mailMessage.Body.Replace("\"" + matches[i].Value + "\"", "\"cid:" + matches[i].Value + "\"");
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
                if (mailMessage != null)
                {
                    // Disposing releases any attachments already opened, so a failed build does
                    // not leave image files locked.
                    mailMessage.Dispose();
                    mailMessage = null;
                }
            }
            if (mailMessage == null)
            {
                LANDETROLog.LogWarning("Mail message is null.");
            }

            return mailMessage;
        }

        /// <summary>
        /// Example: folder C:\Data and path C:\Data\..\Other\x.png resolve to C:\Data\ and
        /// C:\Other\x.png, so the result is false. Any exception GetFullPath throws lands in the
        /// catch of MessageToMailMessage, which then returns null.
        /// </summary>
        private static bool IsInsideFolder(string folder, string path)
        {
            // The trailing separator stops a sibling folder with the same name prefix from
            // counting as inside.
            string fullFolder = System.IO.Path.GetFullPath(folder + "\\");
            string fullPath = System.IO.Path.GetFullPath(path);
            return fullPath.StartsWith(fullFolder, StringComparison.OrdinalIgnoreCase);
        }

        #endregion

        #region Misc. methods

        private void FetchServerData()
        {
            LANDETROLog.LogInfo("Fetching server data ...");

            try
            {

                // If anything here throws, the fields assigned before the failure hold the new
                // server's values, the rest keep their earlier ones, and only a log entry records
                // it.
                C_Server oneServer = new C_Server(m_serverName);

                m_smtpServer = oneServer.Name;
                m_smtpServerPort = oneServer.Port;
                m_useSmptAuthentication = oneServer.LogonRequired;
                m_smtpUser = oneServer.Username;
                // The stored password is decrypted here and kept in the field so the selection
                // methods can build credentials from it.
                m_smtpPass = EncryptionModule.Encrypter.Decrypt(oneServer.Password);
                m_senderEmail = oneServer.SenderEmail;
                m_senderDisplayName = oneServer.SenderDisplayName;
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
            }
        }

        /// <summary>
        /// Picks the first configured server and builds the sender for it. Returns false when none
        /// is configured or setup throws.
        /// </summary>
        private bool SelectFirstServer()
        {
            bool retval = true;

            try
            {
                m_serverName = "";

                // Only the first key in the collection's enumeration order is read. An empty
                // collection leaves m_serverName as "", so the method returns false.
                foreach (string key in NSAlertingOptions.NSEmail.NSServers.O_Servers._DObj.Objs.Keys)
                {
                    m_serverName = key;
                    break;
                }

                if( "" != m_serverName)
                {
                    LANDETROLog.LogInfo("Fetching server data and initializing smtp client.");
                    FetchServerData();
                    if (m_useInternalServer)
                    {
                        // MailSender is given only the host; m_smtpServerPort is used only by
                        // SmtpClient. Connect runs here, so a connection failure reaches the catch
                        // and the method returns false.
                        m_emailSender = new MailSender(m_smtpServer);
                        if (m_useSmptAuthentication)
                        {
                            m_emailSender.SetCredentials(m_smtpUser, m_smtpPass);
                        }
                        m_emailSender.Connect();
                    }
                    else
                    {
                        m_smtpClient = new SmtpClient(m_smtpServer, m_smtpServerPort);

                        if (m_useSmptAuthentication)
                        {
                            m_smtpClient.UseDefaultCredentials = false;
                            m_smtpClient.Credentials = new System.Net.NetworkCredential(m_smtpUser, m_smtpPass);
                        }
                        else
                        {
                            // Without logon, the client presents the process account's default
                            // network credentials.
                            m_smtpClient.UseDefaultCredentials = true;
                            m_smtpClient.Credentials = System.Net.CredentialCache.DefaultNetworkCredentials;
                        }
                    }
                }
                else
                {
                    retval = false;
                }
            }
            catch (Exception e)
            {
                LANDETROLog.LogWarning("Unhanded exception when attempting to get data from CRMI : {0} ", e.Message);
                retval = false;
            }

            return retval;
        }

        /// <summary>
        /// Moves to the key that follows the current one in enumeration order. Returns false once
        /// the last server has been tried. If m_serverName is already "", it picks the first key.
        /// </summary>
        private bool SelectNextServer()
        {
            bool retval = true;

            try
            {
                // Worked example with keys A, B and C and current B: at B the name is cleared, and
                // at C it is taken. With current C, the name is cleared on the last key and the
                // loop ends, so the method returns false and Send stops.
                foreach (string key in NSAlertingOptions.NSEmail.NSServers.O_Servers._DObj.Objs.Keys)
                {
                    if("" == m_serverName)
                    {
                        m_serverName = key;
                        break;
                    }

                    if (key == m_serverName)
                    {
                        m_serverName = "";
                    }
                }

                if ("" != m_serverName)
                {
                    LANDETROLog.LogInfo("Fetching server data and initializing smtp client.");
                    FetchServerData();
                    // Same sender setup as SelectFirstServer. The new MailSender or SmtpClient
                    // replaces the one built for the previous server.
                    if (m_useInternalServer)
                    {
                        m_emailSender = new MailSender(m_smtpServer);
                        if (m_useSmptAuthentication)
                        {
                            m_emailSender.SetCredentials(m_smtpUser, m_smtpPass);
                        }
                        m_emailSender.Connect();
                    }
                    else
                    {
                        m_smtpClient = new SmtpClient(m_smtpServer, m_smtpServerPort);

                        if (m_useSmptAuthentication)
                        {
                            m_smtpClient.UseDefaultCredentials = false;
                            m_smtpClient.Credentials = new System.Net.NetworkCredential(m_smtpUser, m_smtpPass);
                        }
                        else
                        {
                            m_smtpClient.UseDefaultCredentials = true;
                            m_smtpClient.Credentials = System.Net.CredentialCache.DefaultNetworkCredentials;
                        }
                    }
                }
                else
                {
                    retval = false;
                }
            }
            catch (Exception e)
            {
                LANDETROLog.LogWarning("Unexpected exception when attempting to get data from CRMI : {0} ", e.Message);
                retval = false;
            }

            return retval;
        }

        #endregion

        #region IMessageSender Members

        /// <summary>
        /// Tries the servers in order until one send succeeds. The message is rebuilt on every
        /// attempt. Returns 0 on success and uint.MaxValue once all servers have failed.
        /// </summary>
        public ulong Send(AlerterMsg message)
        {
            ulong retval = 0;

            // If the first server cannot be set up, because none is configured or setup throws,
            // nothing is sent and uint.MaxValue is returned. In that case the next server is not
            // tried.
            if (SelectFirstServer())
            {
                do
                {
                    // Reset on every attempt, so a failure on an earlier server does not carry
                    // over to a later success.
                    retval = (ulong)0;
                    try
                    {
                        MailMessage msg = MessageToMailMessage(message);
                        if (msg == null)
                        {
                            // Throwing sends a build failure into the same catch as a send
                            // failure, so the next server is tried.
                            throw new InvalidOperationException("Mail message could not be built.");
                        }
                        if (m_useInternalServer)
                        {
                            // MailSender reports a failed send by its result, not by throwing.
                            if (!m_emailSender.Send(msg))
                            {
                                retval = (ulong)(uint.MaxValue);
                            }
                        }
                        else
                        {
                            // SmtpClient.Send throws on failure, and the catch turns that into
                            // uint.MaxValue.
                            m_smtpClient.Send(msg);
                        }
                        // Attachments keep their image files open, so they are disposed after a
                        // successful send.
                        foreach (Attachment currAttachment in msg.Attachments)
                        {
                            currAttachment.Dispose();
                        }
                        msg.Attachments.Clear();

                    }
                    catch (Exception e)
                    {
                        LANDETROLog.LogExceptionAsWarning(e);
                        retval = (ulong)(uint.MaxValue);
                    }
                }while ((ulong)0 != retval && SelectNextServer());

                // The loop ends either on success or when SelectNextServer returns false. A
                // non-zero value here therefore means the last server tried failed, or the next
                // one could not be set up.
                if ((ulong)0 != retval)
                {
                    LANDETROLog.LogWarning("Failed to send email alert.");
                }
            }
            else
            {
                LANDETROLog.LogWarning("No server configured.");
                retval = (ulong)(uint.MaxValue);
            }

            return retval;
        }
        #endregion

    }
}

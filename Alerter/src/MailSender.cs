/*
 * Speaks SMTP directly over a raw TCP socket to deliver one MailMessage. The caller builds it with
 * the server's IPv4 address, may call SetCredentials and SendUnicode, then calls Connect, Send and
 * Disconnect in that order. Connect opens the socket, checks the greeting, sends EHLO and, when
 * needed, performs AUTH LOGIN; Send and Disconnect reuse that socket. SendData and SendBase64Data
 * carry every command and read at most one reply, comparing only its opening characters with an
 * expected code. Failures are logged and returned as false, except in Disconnect, which has no
 * handler.
 */
using System;
using System.Text;
using System.Net.Sockets;
using System.Net;
using System.Net.Mail;

namespace Alerter
{
    class MailSender
    {
        /// <summary>
        /// Must be an IPv4 literal: Connect parses it with IPAddress.Parse for an InterNetwork
        /// socket, and a host name throws there, which Connect reports as false.
        /// </summary>
        String m_serverIp;
        String m_user;
        String m_pass;
        bool m_authenticate;
        bool m_sendUnicode;

        /// <summary>
        /// Created by Connect and reused by every later call; until Connect runs it is null, so
        /// Send fails and Disconnect throws.
        /// </summary>
        Socket m_socket;

        public MailSender(String serverIp)
        {
            m_serverIp = serverIp;
        }

        /// <summary>
        /// Must come before Connect, the only place where login happens.
        /// </summary>
        public void SetCredentials(String user, String pass)
        {
            m_authenticate = true;
            m_user = user;
            m_pass = pass;
        }

        /// <summary>
        /// Read only by Send, so it must precede that call; nothing turns it off again.
        /// </summary>
        public void SendUnicode()
        {
            m_sendUnicode = true;
        }

        public bool Connect()
        {
            bool result = false;
            try
            {
                m_socket = new Socket(AddressFamily.InterNetwork,
                                      SocketType.Stream,
                                      ProtocolType.Tcp);

                m_socket.Connect(new IPEndPoint(IPAddress.Parse(m_serverIp),
                                                25));
                String connectionMessage;
                byte [] recData = new Byte[1000];

                // A single Receive into a 1000-byte buffer; only the start of whatever arrived is
                // examined.
                m_socket.Receive(recData);

                String response = Encoding.ASCII.GetString(recData).Trim();
                // Anything other than a 220 greeting leaves result false and skips EHLO and login.
                if (response.StartsWith("220"))
                    result = true;

                if(result)
                {
                    bool supportsAUTH = false;
                    connectionMessage = "EHLO " + Environment.MachineName + Environment.NewLine; 

                    m_socket.Send(Encoding.ASCII.GetBytes(connectionMessage));
                    m_socket.Receive(recData);
                    response = Encoding.ASCII.GetString(recData).Trim();

                    if (response.StartsWith("250"))
                    {
                        result = true;
                        supportsAUTH = response.Contains("AUTH");
                    }
                    else
                    {
                        result = false;
                    }

                    if(result)
                    {
                        // Outcomes: no AUTH advertised means success with or without credentials;
                        // AUTH advertised without SetCredentials means failure; otherwise success
                        // depends on the LOGIN exchange.
                        if (supportsAUTH)
                        {
                            if (m_authenticate)
                            {
                                // For a reply of 250-host, 250-AUTH LOGIN PLAIN and 250 OK on
                                // separate lines, the second line matches and LOGIN is used; with
                                // 250-AUTH PLAIN instead, the else branch fails the connection.
                                String [] responseLines = response.Split(new string[] {Environment.NewLine},
                                                                         StringSplitOptions.RemoveEmptyEntries);
                                result = false;
                                foreach(String str in responseLines)
                                {
                                    if(str.Contains("AUTH"))
                                    {
                                        if (str.Contains("LOGIN"))
                                        {
                                            // AUTH LOGIN is a three-step exchange: the command and
                                            // the base64 user name each expect a specific 334
                                            // prompt, and the base64 password expects 235.
                                            // Credentials are encoded as ASCII before base64.
                                            if (SendData("AUTH LOGIN" + Environment.NewLine,
                                                "334 VXNlcm5hbWU6",
                                                null) == true)
                                            {
                                                result = SendData(Convert.ToBase64String(Encoding.ASCII.GetBytes(m_user))
                                                                                    + Environment.NewLine,
                                                    "334 UGFzc3dvcmQ6",
                                                    null);
                                            }
                                            else
                                            {
                                                result = false;
                                                break;
                                            }

                                            if (result == false)
                                                break;

                                            result = SendData(Convert.ToBase64String(Encoding.ASCII.GetBytes(m_pass))
                                                                                + Environment.NewLine, 
                                                "235",
                                                null);
                                            break;
                                        }
                                        else //not supported desired authentication method
                                        {
                                            result = false;
                                            break;
                                        }

                                    }
                                }
                            }
                            else
                            {
                                result = false;
                            }
                        }
                    }//connection succeded

                }//socket.connected

            }
            catch (Exception ex)
            {
                // Parse, socket and receive errors all end here and become false.
                LANDETROLog.LogException(ex);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Encodes the text with encoding, or ASCII when it is null, and sends it. With a null
        /// expectedResponse nothing is read and the result is true; otherwise one reply is read and
        /// must start with expectedResponse, so 250 matches a reply of 250 2.1.0 Ok.
        /// </summary>
        private bool SendData(string dataToSend,
                String expectedResponse,
                System.Text.Encoding encoding)
        {
            bool result = false;
            try
            {
                
                if(encoding == null)
                    m_socket.Send(System.Text.Encoding.ASCII.GetBytes(dataToSend));
                else
                    m_socket.Send(encoding.GetBytes(dataToSend));

                if (expectedResponse != null)
                {
                    byte[] recData = new Byte[1000];

                    m_socket.Receive(recData);

                    String response = Encoding.ASCII.GetString(recData).Trim();
                    result = response.StartsWith(expectedResponse);
                }
                else
                    result = true;
            }
            catch(Exception ex)
            {
                LANDETROLog.LogException(ex);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Like SendData, but the encoded bytes become one base64 line before sending; with UTF-8,
        /// Hi goes out as SGk=.
        /// </summary>
        private bool SendBase64Data(string dataToSend,
            String expectedResponse,
            System.Text.Encoding encoding)
        {
            bool result = false;
            try
            {
                if (encoding == null)
                    dataToSend = Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(dataToSend));
                else
                    dataToSend = Convert.ToBase64String(encoding.GetBytes(dataToSend));

                m_socket.Send(Encoding.ASCII.GetBytes(dataToSend));

                if (expectedResponse != null)
                {
                    byte[] recData = new Byte[1000];

                    m_socket.Receive(recData);
                
                    String response = Encoding.ASCII.GetString(recData).Trim();
                    result = response.StartsWith(expectedResponse);
                }
                else
                    result = true;
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Needs a successful Connect. MAIL FROM, RCPT TO and DATA each must get their expected
        /// code before the next step runs; only msg.To[0] is used, for both the envelope and the To
        /// header. The return value rests on the 250 after the final dot.
        /// </summary>
        public bool Send(MailMessage msg)
        {
            bool result = false;

            try
            {
                result = true;

                String dataToSend;
                //send mail from
                if (result)
                {
                    dataToSend = "MAIL FROM:<" + msg.From.Address + ">" + Environment.NewLine;
                    result = SendData(dataToSend,
                                      "250",
                                      null);
                }

                //send mail to
                if (result)
                {
                    dataToSend = "RCPT TO:<" + msg.To[0].Address + ">" + Environment.NewLine;
                    result = SendData(dataToSend,
                                      "250",
                                      null);
                }

                //send message data
                if (result)
                {
                    dataToSend = "DATA" + Environment.NewLine;
                    result = SendData(dataToSend,
                                      "354",
                                      null);
                }
                if (result)
                {
                    dataToSend = "From: <" + msg.From.Address + ">" + Environment.NewLine;
                    dataToSend += "To: <" + msg.To[0].Address + ">" + Environment.NewLine;
                    // Header and body writes pass no expected reply, so their results are ignored;
                    // the server answers only once the terminating dot arrives.
                    SendData(dataToSend, null, null);
                    dataToSend = "Subject: " + msg.Subject + Environment.NewLine;
                    SendData(dataToSend, null, msg.SubjectEncoding);
                    dataToSend = "Mime-Version: 1.0;" + Environment.NewLine;

                    // In Unicode mode the body is sent as base64 of UTF-8 bytes, and the
                    // header names the UTF-8 charset.
                    if (m_sendUnicode)
                    {
                        if (msg.IsBodyHtml)
                            dataToSend += "Content-Type: text/html; charset=UTF-8;" + Environment.NewLine;
                        else dataToSend += "Content-Type: text/plain; charset=UTF-8;" + Environment.NewLine;
                        // The second NewLine leaves a blank line, which ends the header block in
                        // both modes.
                        dataToSend += "Content-Transfer-Encoding: base64;" + Environment.NewLine + Environment.NewLine;
                    }
                    else
                    {
                        if (msg.IsBodyHtml)
                            dataToSend += "Content-Type: text/html;" + Environment.NewLine;
                        else dataToSend += "Content-Type: text/plain;" + Environment.NewLine;
                        dataToSend += "Content-Transfer-Encoding: 7bit;" + Environment.NewLine + Environment.NewLine;
                    }

                    SendData(dataToSend, null, null);
                    dataToSend = msg.Body;

                    if (m_sendUnicode)
                        SendBase64Data(dataToSend, null, System.Text.Encoding.UTF8);
                    else
                        SendData((dataToSend.StartsWith(".") ? "." : "") + dataToSend.Replace("\n.", "\n.."), null, null);

                    // A line holding only a dot ends the DATA section; the 250 that follows means
                    // the server accepted the message.
                    dataToSend = Environment.NewLine + "." + Environment.NewLine;
                    result = SendData(dataToSend, "250", null);
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Sends QUIT without reading the reply and returns true whenever the socket send does not
        /// throw; Connect must have run first.
        /// </summary>
        public bool Disconnect()
        {
            m_socket.Send(Encoding.ASCII.GetBytes("QUIT" + Environment.NewLine));
            return true;
        }
    }
}

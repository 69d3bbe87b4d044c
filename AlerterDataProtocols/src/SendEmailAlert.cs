/*
 * Serializable data object for an email-only alert: subject, body, an HTML flag and the user and
 * group ids to address.
 */
using System;
using System.Collections.Generic;

namespace AlerterDataProtocols
{
    [Serializable]
    public class SendEmailAlert
    {
        private string m_messageBody;
        private string m_messageSubject;
        private bool   m_sendHtmlEmail;
        private List<Guid> m_groupsIds;
        private List<Guid> m_usersIds;

        /// <summary>
        /// Both id lists are created here and have no setters, so callers fill them in place;
        /// subject and body stay null until set, and SendHtmlEmail defaults to false.
        /// </summary>
        public SendEmailAlert()
        {
            m_usersIds = new List<Guid>();
            m_groupsIds = new List<Guid>();
        }
        public string MessageBody
        {
            get { return m_messageBody; }
            set { m_messageBody = value; }
        }
        public string MessageSubject
        {
            get { return m_messageSubject; }
            set { m_messageSubject = value; }
        }
        public bool SendHtmlEmail
        {
            get { return m_sendHtmlEmail; }
            set { m_sendHtmlEmail = value; }
        }
        public List<Guid> GroupsIds
        {
            get { return m_groupsIds; }
        }

        public List<Guid> UsersIds
        {
            get { return m_usersIds; }
        }
    }
}

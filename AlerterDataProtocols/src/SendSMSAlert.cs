/*
 * Serializable data object for an SMS alert: a message body and the user and group ids it goes to.
 */
using System;
using System.Collections.Generic;

namespace AlerterDataProtocols
{
    [Serializable]
    public class SendSMSAlert
    {
        private string m_messageBody;
        private List<Guid> m_groupsIds;
        private List<Guid> m_usersIds;

        /// <summary>
        /// The id lists exist from construction and can only be filled, not replaced; MessageBody
        /// starts null.
        /// </summary>
        public SendSMSAlert()
        {
            m_groupsIds = new List<Guid>();
            m_usersIds = new List<Guid>();
        }
        public string MessageBody
        {
            get { return m_messageBody; }
            set { m_messageBody = value; }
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

//
//
//
namespace Alerter
{
    //
    //Recipient - Used by AlerterMsg class when specifying message recipients
    //
    public class Recipient
    {
        #region Members
        /// <summary>
        /// Holds an email address, computer name or phone number, depending on the message type.
        /// </summary>
        string m_address;
        #endregion
        #region Constructor
        public Recipient()
        {
        }
        public string Address { get { return m_address; } set { m_address = value; } }
        #endregion
    }
}

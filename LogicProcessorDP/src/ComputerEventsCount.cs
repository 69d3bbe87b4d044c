/*
 * Serializable record pairing a computer name with an integer count. The name stays null and the
 * count stays zero until they are set, and the setters accept any value.
 */
#region Using Directives

using System;

#endregion

namespace LogicProcessorDP
{
    [Serializable]
    public class ComputerEventsCount
    {
        #region Private attributes

        int m_entriesNo;
        string m_computerName;

        #endregion

        #region Public properties

        public string ComputerName
        {
            get { return m_computerName; }
            set { m_computerName = value; }
        }

        public int EntriesNo
        {
            get { return m_entriesNo; }
            set { m_entriesNo = value; }
        }

        #endregion
    }
}

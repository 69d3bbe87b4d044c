/*
 * Serializable result holding a list of ComputerEventsCount entries, each a name-and-count record.
 */
using System;
using System.Collections.Generic;

namespace LogicProcessorDP
{
    [Serializable]
    public class ProcessEventsResults
    {
        #region Construction

        public ProcessEventsResults()
        {
            // Creating the list here makes ComputersInfo non-null from the start. The setter can
            // still replace it with null or an outside list.
            m_computersInfo = new List<ComputerEventsCount>();
        }

        #endregion

        #region Private attributes

        List<ComputerEventsCount> m_computersInfo;

        #endregion

        #region Public properties

        public List<ComputerEventsCount> ComputersInfo
        {
            get { return m_computersInfo; }
            set { m_computersInfo = value; }
        }

        #endregion
    }
}

/*
 * Serializable holder for a single Guid processor identifier. It stays Guid.Empty until assigned,
 * and nothing here generates or checks it.
 */
#region Using Directives

using System;

#endregion

namespace LogicProcessorDP
{
    [Serializable]
    public class CreateLogicProcessorResults
    {
        #region Private attributes

        Guid m_processorId;

        #endregion

        #region Public properties

        public Guid ProcessorId
        {
            get { return m_processorId; }
            set { m_processorId = value; }
        }

        #endregion
    }
}

/*
 * Serializable message carrying only a Guid processor identifier, which is Guid.Empty when unset.
 */
using System;

namespace LogicProcessorDP
{
    [Serializable]
    public class ReleaseLogicProcessor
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

/*
 * Serializable pair of a Guid processor identifier and a raw IntPtr.
 */
#region Using directives

using System;


#endregion
namespace LogicProcessorDP
{
    [Serializable]
    public class ProcessEvents
    {
        #region Private attributes

        Guid m_processorId;
        /// <summary>
        /// Serialization keeps only the numeric address, which points at memory solely within the
        /// process that set it.
        /// </summary>
        IntPtr m_data;

        #endregion

        #region Public properties

        public Guid ProcessorId
        {
            get { return m_processorId; }
            set { m_processorId = value; }
        }

        public IntPtr Data
        {
            get { return m_data; }
            set { m_data = value; }
        }

        #endregion
    }
}

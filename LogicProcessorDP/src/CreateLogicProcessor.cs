/*
 * Serializable request that bundles a ProcessorType with a computer name. The properties store
 * whatever they receive, so a null name or an integer cast to an undeclared enum value passes
 * through unchanged.
 */
#region Using Directives

using System;

#endregion

namespace LogicProcessorDP
{
    [Serializable]
    public class CreateLogicProcessor
    {
        #region Private attributes

        /// <summary>
        /// Defaults to Windows, the zero member, if never assigned.
        /// </summary>
        private ProcessorType m_type;
        private string m_computerName;

        #endregion

        #region Public properties

        public ProcessorType Type
        {
            get
            {
                return this.m_type;
            }
            set
            {
                this.m_type = value;
            }
        }

        public string ComputerName
        {
            get
            {
                return this.m_computerName;
            }
            set
            {
                this.m_computerName = value;
            }
        }

        #endregion
    }
}

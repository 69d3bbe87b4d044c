#region Using Directives


#endregion

namespace LogicProcessorDP
{
    /// <summary>
    /// The numbers are explicit and 4 is unused. Keep existing values stable, since serialized
    /// messages carry them.
    /// </summary>
    public enum ProcessorType
    {
        Windows = 0,
        Syslog = 1,
        W3celff = 2,
        MSSqlServer = 3,
        SNMPTraps = 5,
        Oracle = 6,
        /// <summary>The syslog collector's processor (SyslogCollectorPlugin); it runs the syslog rules.</summary>
        CORRELATION = 7
    }
}

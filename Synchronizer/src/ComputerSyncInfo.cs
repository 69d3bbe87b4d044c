namespace Synchronizer
{
    /// <summary>What the sync found out about one domain computer.</summary>
    public class ComputerSyncInfo
    {
        public string machineName;
        public bool isServer;
        /// <summary>Constants.MACHINE_FLAG_* bits (16: domain controller); a workstation until probed otherwise.</summary>
        public int type = Constants.MACHINE_FLAG_WORKSTATION_OS;
    }
}

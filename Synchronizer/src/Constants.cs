namespace Synchronizer
{
    /// <summary>
    /// Bits of ComputerSyncInfo.type, matched against a group's DomainSyncFlags (Computers stores them:
    /// 1 workstations, 2 servers, 4 Exchange, 8 ISA, 16 domain controllers).
    /// </summary>
    public static class Constants
    {
        public const int MACHINE_FLAG_WORKSTATION_OS = 1;
        public const int MACHINE_FLAG_SERVER_OS = 2;
        public const int MACHINE_FLAG_MAIL_SERVER = 4;
        public const int MACHINE_FLAG_ISA_SERVER = 8;
    }
}

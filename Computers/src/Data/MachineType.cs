/*
 * Lists machine roles alongside detection outcomes as one integer-backed enum.
 */
namespace Computers.Data
{
    public enum MachineType
    {
        CantBeScanned = -2,
        /// <summary>
        /// Values count up from -2, so NotDetected is -1 and AlreadySet is 0.
        /// </summary>
        NotDetected,
        AlreadySet,
        Workstation,
        Server,
        DomainControler,
        IsaServer,
        ExchangeServer
    };
}

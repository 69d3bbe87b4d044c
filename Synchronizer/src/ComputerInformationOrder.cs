using System.Collections.Generic;

namespace Synchronizer
{
    /// <summary>
    /// One machine to probe, queued by a domain thread for the info workers; the worker adds the
    /// result to infoList (the domain's shared list) under the queue's lock.
    /// </summary>
    public class ComputerInformationOrder
    {
        public string computerForWhichToGetInfo;
        public string computerGroup;
        public bool isServer;
        public List<ComputerSyncInfo> infoList;
    }
}

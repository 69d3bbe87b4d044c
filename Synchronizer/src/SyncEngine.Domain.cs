using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Threading;
using Microsoft.Win32;
using GarreNo;

namespace Synchronizer{
    // The other half of SyncEngine: one thread per domain lists the domain's computers and has the
    // info workers probe them; the workers read each machine's role from its registry.
    public partial class SyncEngine {

        /// <summary>
        /// Domain thread (parameter "domain;first group"): lists the computer accounts of the domain
        /// through LDAP, queues one ComputerInformationOrder per machine for the info workers, waits
        /// for all their results and stores them in domainInformation[domain]. The entry is stored
        /// even when the domain cannot be read, so PerformSynchronization stops waiting for it.
        /// </summary>
        protected void SyncDomainThreadFunc(object _param) {
            string threadParam = _param as string;
            string domain = threadParam;
            string computerGroup = "";
            List<ComputerSyncInfo> domainComputers = new List<ComputerSyncInfo>();
            try {
                int sep = threadParam.IndexOf(';');
                if (sep >= 0) {
                    domain = threadParam.Substring(0, sep);
                    computerGroup = threadParam.Substring(sep + 1);
                }
                LANDETROLog.LogInfo("Reading the computers of domain {0}..", domain);
                int ordersCount = 0;
                using (DirectoryEntry domainEntry = new DirectoryEntry("LDAP://" + domain))
                using (DirectorySearcher searcher = new DirectorySearcher(domainEntry, "(objectClass=computer)",
                    new string[] { "name", "operatingSystem" })) {
                    searcher.PageSize = 1000;
                    using (SearchResultCollection results = searcher.FindAll()) {
                        foreach (SearchResult result in results) {
                            if (result.Properties["name"].Count == 0) continue;
                            string operatingSystem = result.Properties["operatingSystem"].Count > 0
                                ? result.Properties["operatingSystem"][0].ToString() : "";
                            ComputerInformationOrder order = new ComputerInformationOrder();
                            order.computerForWhichToGetInfo = result.Properties["name"][0].ToString();
                            order.computerGroup = computerGroup;
                            order.isServer = operatingSystem.IndexOf("Server", StringComparison.OrdinalIgnoreCase) >= 0;
                            order.infoList = domainComputers;
                            lock (machineInfoQueue) {
                                machineInfoQueue.Enqueue(order);
                            }
                            ordersCount++;
                        }
                    }
                }
                LANDETROLog.LogInfo("Domain {0}: {1} computers queued for probing", domain, ordersCount);
                while (!stopSynchronization) {
                    lock (machineInfoQueue) {
                        if (domainComputers.Count >= ordersCount) break;
                    }
                    Thread.Sleep(500);
                }
            } catch (ThreadAbortException) {
                throw;
            } catch (Exception ex) {
                LANDETROLog.LogError("ERROR: could not read the computers of domain {0}: {1}, {2}",
                    domain, ex.Message, ex.InnerException != null ? ex.InnerException.Message : "");
            }
            lock (domainInformation) {
                domainInformation[domain] = domainComputers;
            }
        }

        /// <summary>
        /// Reads the machine's ProductType from its registry (WinNT workstation, ServerNT server,
        /// LanmanNT domain controller) and sets isServer and the OS bits of type.
        /// </summary>
        public static void GetFunctionalTypeOfMachine(ComputerSyncInfo _info) {
            RegistryKey remoteKey = null;
            RegistryKey pk = null;
            try {
                remoteKey = RegistryKey.OpenRemoteBaseKey(RegistryHive.LocalMachine, _info.machineName);
                pk = remoteKey.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\ProductOptions");
                string productType = pk != null ? pk.GetValue("ProductType") as string : null;
                if (productType == null) {
                    LANDETROLog.LogError("ERROR: could not read the product type of machine {0}", _info.machineName);
                } else if (string.Equals(productType, "WinNT", StringComparison.OrdinalIgnoreCase)) {
                    _info.isServer = false;
                    _info.type = (_info.type & ~Constants.MACHINE_FLAG_SERVER_OS) | Constants.MACHINE_FLAG_WORKSTATION_OS;
                } else {
                    _info.isServer = true;
                    _info.type = (_info.type & ~Constants.MACHINE_FLAG_WORKSTATION_OS) | Constants.MACHINE_FLAG_SERVER_OS;
                    // 16: domain controller (Computers' "Domain Controllers" sync type)
                    if (string.Equals(productType, "LanmanNT", StringComparison.OrdinalIgnoreCase)) _info.type |= 16;
                }
            } catch (Exception ex) {
                LANDETROLog.LogError("ERROR: unexpected error in getting the type of machine: {2}; error: {0}, {1}",
                    ex.Message, ex.InnerException != null ? ex.InnerException.Message : "",
                    _info.machineName);
            }
            if (pk != null) pk.Close();
            if (remoteKey != null) remoteKey.Close();
        }
    }
}

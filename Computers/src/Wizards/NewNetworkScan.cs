/*
 * Scans the network for computers, works out each one's role, lets the user choose which to add
 * within the licence limits, and saves the chosen ones into computer groups. On load the
 * credentials page is taken out of the page sequence, so leaving the inclusion page starts the
 * background worker. The worker's DoWork runs StartNetworkSearch, which lists computers either
 * from the joined domain or from the local workgroup, and then probes every computer on
 * thread-pool threads. Those threads write to static fields shared across the form: the results
 * dictionary, the messages queue and the numThreads and doneEvent countdown. A 10-second timer
 * drains the messages queue on the UI thread into the status tree. Later pages fill the virtual
 * list view, check the licence and save the selection, then record exclusions and domain-sync
 * flags on the dedicated groups.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using selmcrmi.ComputersSettings;
using CommonUtils;
using System.DirectoryServices;
using System.Threading;
using System.DirectoryServices.ActiveDirectory;
using Computers.Data;
using CommonUtils.Computers;
using Computers.Wizards.Pages;
using selmcrmi.SQLServerAudit;
using ContinuousTrack;
using Computers.Dialogs;
using General;
using selmcrmi;
using selmcrmi.Authentication;
using EventsManagerAudit;
using Domain = CommonUtils.Computers.Domain;


namespace Computers.Wizards
{
    public partial class NewNetworkScan : Form
    {
        /// <summary>
        /// Holds the name of the joined domain, which GetLocalDirectoryEntry sets on the worker
        /// thread and each scan first resets to empty. An empty value is what listView1_MouseDown
        /// reads as "not in a domain". The finish page copies this name onto each synced group.
        /// </summary>
        private string domainName = "";

        /// <summary>
        /// Counts the thread-pool work items still outstanding. Each item decrements it with
        /// Interlocked in its finally block, and the item that brings it to zero sets doneEvent,
        /// which releases the scanning thread blocked on WaitOne.
        /// </summary>
        private static int numThreads = 0;
        /// <summary>
        /// Collects the Domain objects filled in by GetComputersWkThread. It is locked on every add
        /// because the adds come from pool threads.
        /// </summary>
        private static List<Domain> domainList;
        /// <summary>
        /// Recreated before each batch of work items, so a signal left over from an earlier batch
        /// cannot release the next wait.
        /// </summary>
        private static ManualResetEvent doneEvent;
        /// <summary>
        /// Maps each probed computer name to its result code, written under a lock by
        /// GetOSTypeThreadWork and read by GetMachinesType after the wait. The codes are -2 for an
        /// unsupported OS, -1 for no connection, 1 for a workstation, 2 for a server, 3 for a
        /// domain controller, 4 for ISA and 5 for Exchange.
        /// </summary>
        private static Dictionary<string, int> results;
        /// <summary>
        /// Filled from AuthenticationSettings when the form loads. These credentials are passed to
        /// the probes only when the machine is not in a domain; inside a domain the probes pass
        /// null and use the current identity.
        /// </summary>
        private static string username = "";
        private static string password = "";
        /// <summary>
        /// Set to true only when StartNetworkSearch finds the local domain. It decides whether
        /// probes pass credentials, how SaveData places servers and workstations, whether monitored
        /// machines go to the exclusion list, and whether the finish page syncs groups.
        /// </summary>
        private static bool isDomain = false;
        /// <summary>
        /// Holds the credential sets entered on the credentials page. UpdateCredentialsPage
        /// disables adding once the list holds 10 sets.
        /// </summary>
        private static List<CredentialSet> credentialList = null;
        /// <summary>
        /// Set by the cancel handler and checked between scan phases and at the start of each
        /// probe. A probe that sees it skips the remote call but still counts down the latch, so
        /// the wait always ends.
        /// </summary>
        private static bool CancelPressed = false;
        /// <summary>
        /// Queues status lines produced on pool threads. timer_Tick drains the queue under a lock,
        /// and StartNetworkSearch flushes anything left at 100 percent when the scan ends.
        /// </summary>
        private static Queue<StatusNotification> messages;
        /// <summary>
        /// Holds the percentage added for each drained message, as set by SetProgressSteps.
        /// progressBarTotal is the running sum and is reset at each scan start.
        /// </summary>
        private static double progressBarStep = 0;
        private static double progressBarTotal = 0;
        static private object locker = new Object();

        /// <summary>
        /// Backing store for the virtual list view. An item's index in this list is its row index
        /// in lvEvSources, so the list must not be reordered while the page is shown.
        /// </summary>
        private List<ComputerData> computerList;

        private Guid idGroupDefServers = new Guid("f4a98caa-9e1a-4ad8-b9ae-7fa4b9d7b42c");
        private Guid idGroupDefWks = new Guid("d1387401-bce2-47f7-b939-fe20f02cbb17");

        /// <summary>
        /// These are the IDs of the dedicated groups. SaveData and the finish page look each group
        /// up by its ID, and CheckGroup requires that it exists and has the expected IsServer
        /// value.
        /// </summary>
        private Guid idGroupServers = new Guid("f4a98caa-9e1a-4ad8-b9ae-7fa4b9d7b42c");
        private Guid idGroupWks = new Guid("d1387401-bce2-47f7-b939-fe20f02cbb17");
        private Guid idGroupDC = new Guid("73cad1b3-369c-46f0-9af0-d41ac2d6bc09");
        private Guid idGroupExchange = new Guid("fe325034-cf10-4c8a-9930-a75203aa5f22");
        private Guid idGroupISA = new Guid("f3aee7d7-4c6e-4390-9055-4a4625d4751f");
        /// <summary>
        /// The fallback group that SaveData chooses before placing computers. Computers are placed
        /// here when their dedicated group is not usable.
        /// </summary>
        private Guid groupId = Guid.Empty;

        private ComputersManager crmiComputers;

        private bool isReadOnly;
        private bool onlyServers;
        
        /// <summary>
        /// The first page clears these flags and the inclusion page sets them from the checked
        /// rows. GetMachinesType removes any probed machine whose type has its flag cleared.
        /// </summary>
        private bool includeWks;
        private bool includeSvr;
        private bool includeExchange;
        private bool includeISA;
        private bool includeDC;
        /// <summary>
        /// Rebuilt by SaveData with the names of already-monitored computers found in a domain
        /// scan. The finish page adds them to the excluded computers when domain sync is chosen.
        /// </summary>
        private List<string> compExclusion;

        /// <summary>
        /// Created lazily from the stored licence key by ReloadLicense or ValidateLicense,
        /// whichever runs first.
        /// </summary>
        private General.LicenseValidator licProvider;
        // A negative licence figure (no valid key) counts as zero, as in the SQL Server wizard.
        private int ServersAllowed { get { return Math.Max(licProvider.ServersAllowed, 0); } }
        private int WorkstationsAllowed { get { return Math.Max(licProvider.WorkstationsAllowed, 0); } }
        /// <summary>
        /// The number of workstations over the licence that the user agreed to register as servers.
        /// ValidateLicense sets it and SaveData counts it down as it saves workstations.
        /// </summary>
        private int noWksToSvr;

        /// <summary>
        /// After SaveData this holds the fallback group it picked: the default group, or the first
        /// group listed.
        /// </summary>
        public Guid GroupId
        {
            get { return groupId; }
            set { groupId = value; }
        }

        private List<Guid> computersIds;
        /// <summary>
        /// Creates the list on first read. SaveData appends the ID of each computer it adds, so
        /// callers should read this after the computer-list page has moved on.
        /// </summary>
        public List<Guid> ComputersIds
        {
            get 
            {
                if (computersIds == null)
                {
                    computersIds = new List<Guid>();
                }
                return computersIds;
            }
            set { computersIds = value; }
        }

        public bool IsReadOnly
        {
            get { return isReadOnly; }
            set { isReadOnly = value; }
        }

        /// <summary>
        /// The manager can be injected by the caller. If none is supplied, each method that needs
        /// one creates its own.
        /// </summary>
        public ComputersManager CrmiComputers
        {
            get { return crmiComputers; }
            set { crmiComputers = value; }
        }

        public NewNetworkScan()
        {
            
            InitializeComponent();
            
        }

        /// <summary>
        /// Sends the notification through ReportProgress so that ProgressChanged runs on the UI
        /// thread. The percentage of 0 sets the bar back to zero.
        /// </summary>
        private delegate void SetStatusDelegate(StatusNotification sn);
        // This method will update the UI with statuses from our background thread.
        private void SetStatus(StatusNotification sn)
        {
            backgroundWorkerNetworkSearch.ReportProgress(0, sn);
        }

        /// <summary>
        /// Returns the directory entry of the domain this computer belongs to and stores the
        /// domain's name in domainName. On any failure, such as a computer in a workgroup, it logs
        /// a warning and returns null, which makes StartNetworkSearch scan the workgroup instead.
        /// </summary>
        private DirectoryEntry GetLocalDirectoryEntry()
        {
            DirectoryEntry de = null;

            try
            {
                System.DirectoryServices.ActiveDirectory.Domain local = System.DirectoryServices.ActiveDirectory.Domain.GetComputerDomain();
                domainName = local.Name;
                de = local.GetDirectoryEntry();
            }
            catch (Exception ex)
            {
                LANDETROLog.LogWarning("Couldn't get the computer domain: " + ex.Message);
            }

            return de;

        }

        /// <summary>
        /// Sets how far the bar moves for each drained status message. For example, 40 computers
        /// with max 100 give a step of 2.5, so after three messages progressBarTotal is 7.5 and the
        /// bar shows 7. A count of zero or less gives a step of 0, which leaves the bar still.
        /// </summary>
        private static void SetProgressSteps(int number, int max)
        {
            try
            {
                if (number > 0)
                {
                    progressBarStep = (double)max / number;
                }
                else
                {
                    progressBarStep = 0;
                }

            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Set Progress Steps : " + ex.Message);
            }

        }

        /// <summary>
        /// Runs on the worker thread from DoWork. It resets the shared state, decides between a
        /// domain scan and a workgroup scan, classifies the computers found, and then flushes any
        /// queued messages. Every UI update goes through ReportProgress.
        /// </summary>
        private void StartNetworkSearch()
        {
            LANDETROLog.LogInfo("Start network search >>");
            try
            {
                LANDETROLog.LogInfo("Clean or create objects >>");
                // The static fields outlive a scan and are shared by every form instance, so each
                // run clears them first. Any failure during this reset is ignored and the scan
                // goes on.
                isDomain = false;
                CancelPressed = false;
                treeView.Nodes.Clear();
                progressBarTotal = 0;

                domainName = "";

                if (computerList == null)
                {
                    computerList = new List<ComputerData>();
                }

                computerList.Clear();
                if (domainList == null)
                {
                    domainList = new List<Domain>();
                }

                domainList.Clear();
                if (results == null)
                {
                    results = new Dictionary<string, int>();
                }

                results.Clear();

                if (messages == null)
                {
                    messages = new Queue<StatusNotification>();
                }

                messages.Clear();
                LANDETROLog.LogInfo("<< end creating objects");
            }
            catch (Exception)
            {
                //try to continue even if the above didn't work
            }



            backgroundWorkerNetworkSearch.ReportProgress(0, new StatusNotification(Properties.Resources.ScanLDStartAnalyzing, false, StatusType.Information));

            LANDETROLog.LogInfo("Get information about local computer");
            //get local computer information
            DirectoryEntry localDirEntry = GetLocalDirectoryEntry();
            // A non-null entry means the computer is joined to a domain, so the domain's computer
            // objects are listed. Otherwise the workgroup is enumerated.
            if (localDirEntry != null)
            {
                LANDETROLog.LogInfo("Local computer is part of a domain");
                isDomain = true;
                backgroundWorkerNetworkSearch.ReportProgress(0, new StatusNotification(String.Format(Properties.Resources.ScanLDPartDomain, domainName), false, StatusType.Information));
                backgroundWorkerNetworkSearch.ReportProgress(0, new StatusNotification(String.Format(Properties.Resources.ScanLDStartScanningNetwork, domainName), false, StatusType.Information));

                if (!CancelPressed)
                {
                    GetComputersFromDomain(localDirEntry);
                }
            }
            else
            {
                backgroundWorkerNetworkSearch.ReportProgress(0, new StatusNotification(String.Format(Properties.Resources.ScanLDNotPartDomain, domainName), false, StatusType.Information));
                if (!CancelPressed)
                {
                    GetComputersFromNetwork();
                }
            }

            // Probing runs only when the user has not cancelled and at least one computer was
            // found. This keeps GetMachinesType from waiting on a countdown of zero.
            if ((!CancelPressed) && (computerList.Count > 0))
            {
                GetMachinesType();
            }

            // Anything the timer has not yet shown is reported at 100 percent, which fills the bar
            // as the worker finishes.
            if (messages.Count > 0)
            {
                while (messages.Count > 0)
                {
                    backgroundWorkerNetworkSearch.ReportProgress(100, messages.Dequeue());
                };
            }
        }

        /// <summary>
        /// Updates the note above the list with the licence status for the current selection.
        /// Remaining capacity is the allowance minus the count already registered minus the
        /// selected count. For example, 10 servers allowed, 7 registered and 5 selected gives -2,
        /// so the note reports 2 over the server limit. Servers are checked first, and only one
        /// message is ever shown.
        /// </summary>
        private void ReloadLicense()
        {
            if (licProvider == null)
            {
                Licensing lic = new Licensing();
                licProvider = new General.LicenseValidator(lic.LicenseKey);
            }

            
                //check service first
                if ((ServersAllowed - ComputerTypes.ServersCount - GetNoServers()) < 0)
                {
                    noteControl.Title = String.Format(Properties.Resources.LicenseStatusExceedServers, (-(ServersAllowed - ComputerTypes.ServersCount - GetNoServers())).ToString());
                }
                else if ((WorkstationsAllowed - ComputerTypes.WorkstationsCount - GetNoWorkstations()) < 0)
                {
                    noteControl.Title = String.Format(Properties.Resources.LicenseStatusExceedWks, (-(WorkstationsAllowed - ComputerTypes.WorkstationsCount - GetNoWorkstations())).ToString());
                }
                else
                {
                    noteControl.Title = String.Format(Properties.Resources.LicenseType, ServersAllowed.ToString(), (ServersAllowed - ComputerTypes.ServersCount - GetNoServers()).ToString(), WorkstationsAllowed.ToString(), (WorkstationsAllowed - ComputerTypes.WorkstationsCount - GetNoWorkstations()).ToString());
                }
            
        }

        /// <summary>
        /// Searches the directory for computer objects and turns each result into a ComputerData
        /// row. Every row starts unselected with type NotDetected and gets the current domainName.
        /// </summary>
        private void GetComputersFromDomain(DirectoryEntry entryAD)
        {
            bool ok = false;

            backgroundWorkerNetworkSearch.ReportProgress(3, new StatusNotification(Properties.Resources.ScanLDTryingConnectDomain, false, StatusType.Information));
            ok = true;

            if (ok)
            {
                //connect to domain using default credentials
                try
                {
                    

                    DirectorySearcher ds = new DirectorySearcher();
                    ds.Filter = "(&ObjectCategory=computer)";
                    // SizeLimit caps the search at 1000 computer entries, and PageSize asks for
                    // results in pages of the same size.
                    ds.SizeLimit = 1000;
                    ds.PageSize = 1000;
                    SearchResultCollection results = ds.FindAll();
                    ComputerData newMachine = null;
                    if (results.Count > 0)
                    {
                        string[] parthParts;
                        computerList = new List<ComputerData>();
                        // The progress step comes from the number of entries found here, so each
                        // later probe message moves the bar by 100 divided by that count.
                        SetProgressSteps(results.Count, 100);
                        backgroundWorkerNetworkSearch.ReportProgress(0, new StatusNotification(String.Format("Found {0} computers in the domain {1}", results.Count.ToString(), domainName), false, StatusType.Information));

                        foreach (SearchResult sr in results)
                        {
                            string path = sr.Path;
                            parthParts = path.Split(',');
                            newMachine = new ComputerData();
                            if (parthParts[0].ToLower().StartsWith("ldap://cn="))
                            {
                                newMachine.Computername = parthParts[0].ToLower().Replace("ldap://cn=", "");
                            }
                            newMachine.Domain = domainName;
                            newMachine.IsSelected = false;
                            newMachine.Type = MachineType.NotDetected;
                            computerList.Add(newMachine);
                        }
                    }

                    ds = null;

                }
                catch (Exception ex)
                {
                    // On any failure an error line is added to the tree and a warning is logged.
                    // Rows added before the failure stay in computerList.
                    backgroundWorkerNetworkSearch.ReportProgress(3, new StatusNotification(String.Format(Properties.Resources.ScanLDTryingConnectFail), false, StatusType.Error));
                    LANDETROLog.LogWarning("Couldn't not get computer list. Exception + " + ex.Message);
                }

            }
            else
            {
                //connect failed using configured credentials. get the credentials from user;
                backgroundWorkerNetworkSearch.ReportProgress(3, new StatusNotification(String.Format(Properties.Resources.ScanLDConnectFailUsingDef), false, StatusType.Error));
                LANDETROLog.LogWarning("Couldn't not connect to AD using default credentials");
            }

        }

        /// <summary>
        /// Enumerates the workgroup this computer belongs to on one pool thread and blocks until it
        /// finishes. The computers returned then become NotDetected rows tagged with the workgroup
        /// name.
        /// </summary>
        private void GetComputersFromNetwork()
        {
            // Starts with a new queue, so the found-computers message comes only from this
            // enumeration.
            messages = new Queue<StatusNotification>();
            List<Domain> localGroup = new List<Domain>();

            try
            {
                string localDomainParent = CommonUtils.Computers.EnumerateComputers.GetJoinedDomain();
                Domain local = new Domain();
                local.Name = localDomainParent;
                backgroundWorkerNetworkSearch.ReportProgress(0, new StatusNotification(String.Format(Properties.Resources.ScanLDScanningLocalGroup, localDomainParent), false, StatusType.Information));
                // This is a countdown of one: the single work item sets doneEvent in its finally
                // block, so WaitOne returns even when the enumeration throws.
                doneEvent = new ManualResetEvent(false);
                numThreads = 1;
                ThreadPool.QueueUserWorkItem(new WaitCallback(GetComputersWkThread), local);
                doneEvent.WaitOne();
                computerList = new List<ComputerData>();

                ComputerData newMachine = null;
                // Reads local.Computers, which the work item filled in through the same Domain
                // object passed to it as state.
                foreach (CommonUtils.Computers.Computer aComp in local.Computers)
                {
                    newMachine = new ComputerData();
                    newMachine.Computername = aComp.Name;
                    newMachine.Domain = local.Name;
                    newMachine.Type = MachineType.NotDetected;
                    computerList.Add(newMachine);
                }
            }
            catch (Exception ex)
            {
                backgroundWorkerNetworkSearch.ReportProgress(3, new StatusNotification(String.Format(Properties.Resources.ScanLDErrorScanLNetwork), false, StatusType.Error));
                LANDETROLog.LogError("Trying to get computers. Exception : " + ex.Message);
            }
        }

        /// <summary>
        /// Pool-thread body that enumerates the computers of the Domain passed as state. It sets
        /// the progress step from their count, records the domain and queues a found-computers
        /// message. Any exception is swallowed.
        /// </summary>
        private static void GetComputersWkThread(Object obj)
        {
            Domain domain = null;
            try
            {
                domain = (Domain)obj;
                EnumerateComputers.RetrieveComputers(domain);
                SetProgressSteps(domain.Computers.Count, 100);
                
                lock (domainList)
                {
                    domainList.Add(domain);
                }

                lock (messages)
                {
                    messages.Enqueue(new StatusNotification(String.Format(Properties.Resources.ScanLDFoundComputers, domain.Computers.Count.ToString(), domain.Name), false, StatusType.Information));

                }

            }
            catch (Exception)
            {
                //nothing here
            }
            finally
            {
                // Counts down the latch whatever happened above. The last item to finish releases
                // the waiting scan thread.
                if (Interlocked.Decrement(ref numThreads) == 0)
                {
                    doneEvent.Set();
                }

            }

        }

        /// <summary>
        /// Treats a computer as already covered when the SQL Server audit settings list it by exact
        /// name or list one of its instances. For example, "SRV01" matches an entry
        /// "SRV01\SQLEXPRESS". The settings are reloaded on every call, which happens once per
        /// computer.
        /// </summary>
        private bool HasSqlServerSettings(string compName)
        {
            bool has = false;

            SQLServerAuditSettings settings = SQLServerAuditSettingsMgr.LoadSettings();
            if (settings.LookupServerByName(compName) != null || settings.LookupServerStartingWith(compName + "\\") != null)
            {
                has = true;
            }

            return has;
        }

        /// <summary>
        /// Returns true when the computers manager already holds a computer with this name. It
        /// creates the manager first if none was set.
        /// </summary>
        private bool IsAlreadyMonitored(string compName)
        {
            bool alreadyMonitored = false;
            
            if (crmiComputers == null)
            {
                crmiComputers = new ComputersManager();
            }

            ComputerInfo comp = crmiComputers.GetComputerByName(compName);
            if (comp != null)
            {
                alreadyMonitored = true;
            }

            return alreadyMonitored;
        }

        /// <summary>
        /// Counts the selected rows that take a server licence: servers, domain controllers,
        /// Exchange and ISA machines, and also undetected machines. Machines of type AlreadySet or
        /// CantBeScanned are never counted.
        /// </summary>
        private int GetNoServers()
        {
            int total = 0;
            foreach (ComputerData machine in computerList)
            {
                if ((machine.Type == MachineType.Server && machine.IsSelected) ||
                    (machine.IsSelected && machine.Type == MachineType.NotDetected) ||
                    (machine.IsSelected && machine.Type == MachineType.DomainControler) ||
                    (machine.IsSelected && machine.Type == MachineType.ExchangeServer) ||
                    (machine.IsSelected && machine.Type == MachineType.IsaServer)
                    )
                {
                    total++;
                }
            }

            return total;
        }

        /// <summary>
        /// Counts only selected rows of type Workstation. Workstations that SaveData will register
        /// as servers are still counted here.
        /// </summary>
        private int GetNoWorkstations()
        {
            int total = 0;
            foreach (ComputerData machine in computerList)
            {
                if (machine.Type == MachineType.Workstation && machine.IsSelected)
                {
                    total++;
                }
            }

            return total;
        }

        /// <summary>
        /// Classifies every row. Computers that are already monitored or already in the SQL Server
        /// audit settings are marked AlreadySet without a probe. All others are probed in parallel.
        /// After the wait, each result code is turned into a type and a selection, and types the
        /// user excluded are removed.
        /// </summary>
        private void GetMachinesType()
        {
            if (crmiComputers == null)
            {
                crmiComputers = new ComputersManager();
            }

            results = new Dictionary<string, int>();
            LANDETROLog.LogInfo("Found {0} computers. Start checking OS >>", computerList.Count);
            // The countdown is set to the full count before any item is queued. If it were raised
            // one item at a time, a probe that finished quickly could bring it to zero and release
            // the wait too early.
            numThreads = computerList.Count;
            doneEvent = new ManualResetEvent(false);
            for (int i = 0; i < computerList.Count; i++)
            {
                // These rows skip the probe, so their share of the countdown is taken here
                // instead. If every row is skipped, the last decrement sets the event and WaitOne
                // returns at once.
                if (HasSqlServerSettings(computerList[i].Computername) || IsAlreadyMonitored(computerList[i].Computername))
                {
                    computerList[i].Type = MachineType.AlreadySet;
                    if (Interlocked.Decrement(ref numThreads) == 0)
                    {
                        doneEvent.Set();
                    }
                    continue;
                }
                else
                {
                    ThreadPool.QueueUserWorkItem(new WaitCallback(GetOSTypeThreadWork), computerList[i].Computername);
                }
            }

            LANDETROLog.LogInfo("Waiting for threads to finish the work");
            // Blocks the worker thread until every probe has finished, including probes that threw
            // an exception or saw the cancel flag.
            doneEvent.WaitOne();

            List<ComputerData> toRemove = new List<ComputerData>();
            foreach (ComputerData data in computerList)
            {
                // Rows without a result keep their current type and are never filtered out. That
                // covers AlreadySet rows and rows whose probe was skipped by cancel or failed
                // before recording, which stay NotDetected.
                if (results.ContainsKey(data.Computername))
                {
                    switch (results[data.Computername])
                    {
                        case -2://not supported
                            data.Type = MachineType.CantBeScanned;
                            break;

                        case -1://can't connect
                             data.Type = MachineType.NotDetected;
                            break;

                        case 1://workstation
                            data.Type = MachineType.Workstation;
                            data.IsSelected = true;
                            break;

                        case 2://server
                            data.Type = MachineType.Server;
                            data.IsSelected = true;
                            break;

                        case 3://dc
                            data.Type = MachineType.DomainControler;
                            data.IsSelected = true;
                            break;

                        case 4://isa
                            data.Type = MachineType.IsaServer;
                            data.IsSelected = true;
                            break;

                        case 5://exchange
                            data.Type = MachineType.ExchangeServer;
                            data.IsSelected = true;
                            break;

                        default:
                            data.Type = MachineType.NotDetected;
                            break;

                    }

                    // Only probed rows reach these checks. A row is dropped when its type's
                    // inclusion flag is false; for example, with only Workstations checked, every
                    // server, DC, Exchange and ISA row is removed.
                    if ((!includeWks) && (data.Type == MachineType.Workstation))
                    {
                        toRemove.Add(data);
                        continue;
                    }

                    if ((!includeSvr) && (data.Type == MachineType.Server))
                    {
                        toRemove.Add(data);
                        continue;
                    }

                    if ((!includeDC) && (data.Type == MachineType.DomainControler))
                    {
                        toRemove.Add(data);
                        continue;
                    }

                    if ((!includeExchange) && (data.Type == MachineType.ExchangeServer))
                    {
                        toRemove.Add(data);
                        continue;
                    }

                    if ((!includeISA) && (data.Type == MachineType.IsaServer))
                    {
                        toRemove.Add(data);
                        continue;
                    }

                }
            }

            // Rows are removed after the loop because removing them from computerList while the
            // foreach enumerates it would throw.
            if (toRemove.Count > 0)
            {
                foreach (ComputerData data in toRemove)
                {
                    computerList.Remove(data);
                }
            }

            toRemove.Clear();

            LANDETROLog.LogInfo("<< End Getting OS for computers");
        }

        /// <summary>
        /// Probes one computer on a pool thread. It records a result code in results and queues a
        /// status message for it. The code starts at -1, so a failure before the probe returns
        /// counts as "can't connect".
        /// </summary>
        public static void GetOSTypeThreadWork(Object computername)
        {
            int ret = -1;
            try
            {
                if (!CancelPressed)
                {
                    LANDETROLog.LogInfo("Get OS for " + computername);


                    // The helper is told to try its search fallback only when the local OS major
                    // version is below 6.
                    int version = Environment.OSVersion.Version.Major;
                    bool trySearch = false;
                    if (version < 6)
                    {
                        trySearch = true;
                    }
                    // Inside a domain, null credentials make the probe use the current identity.
                    // Outside one, the auto-discovery account loaded at form load is used.
                    if (isDomain)
                    {
                        ret = GetOSHelper.GetMachineType(computername.ToString(), null, null, trySearch);
                    }
                    else
                    {
                        ret = GetOSHelper.GetMachineType(computername.ToString(), username, password, trySearch);
                    }

                    //if srvr, test if it's ISA or exchange
                    if (ret == 2)
                    {
                        LANDETROLog.LogInfo("Machine is sever. Test Isa or exchange settings");
                        // ISA is tested before Exchange, so a server that passes both tests is
                        // recorded as ISA (4) and never as Exchange (5).
                        if (GetOSHelper.IsISAServer((string)computername))
                        {
                            LANDETROLog.LogInfo("Machine has Isa Settings");
                            ret = 4;
                        }
                        else
                        {
                            if (GetOSHelper.IsExchangeServer((string)computername))
                            {
                                LANDETROLog.LogInfo("Machine has Exchange Settings");
                                ret = 5;
                            }
                        }
                    }

                    // A name seen twice makes Add throw. The catch below logs the error, no
                    // message is queued for that probe, and the finally block still counts down.
                    lock (results)
                    {
                        LANDETROLog.LogInfo("End Getting os for " + computername);
                        results.Add(computername.ToString(), ret);
                    }

                    // An unsupported OS queues a warning, no connection queues an error, and codes
                    // 1 to 5 queue a success message. Any other code queues nothing.
                    lock (messages)
                    {
                        switch (ret)
                        {
                            case -2://not supported
                                messages.Enqueue(new StatusNotification(string.Format(Properties.Resources.ScanLDNetworkOsWrong, computername), false, StatusType.Warning));
                                LANDETROLog.LogInfo("Machine type :" + ret.ToString());
                                break;

                            case -1://can't connect
                                messages.Enqueue(new StatusNotification(string.Format(Properties.Resources.ScanLDNetworkInvalidCred, computername), false, StatusType.Error));
                                LANDETROLog.LogInfo("Machine type :" + ret.ToString());
                                break;

                            case 1://workstation
                                messages.Enqueue(new StatusNotification(string.Format(Properties.Resources.ScanLDSuccessConnect, computername), false, StatusType.Information));
                                LANDETROLog.LogInfo("Machine type :" + ret.ToString());
                                break;

                            case 2://server
                                messages.Enqueue(new StatusNotification(string.Format(Properties.Resources.ScanLDSuccessConnect, computername), false, StatusType.Information));
                                LANDETROLog.LogInfo("Machine type :" + ret.ToString());
                                break;

                            case 3://dc
                                messages.Enqueue(new StatusNotification(string.Format(Properties.Resources.ScanLDSuccessConnect, computername), false, StatusType.Information));
                                LANDETROLog.LogInfo("Machine type :" + ret.ToString());
                                break;

                            case 4://isa
                                messages.Enqueue(new StatusNotification(string.Format(Properties.Resources.ScanLDSuccessConnect, computername), false, StatusType.Information));
                                LANDETROLog.LogInfo("Machine type :" + ret.ToString());
                                break;

                            case 5://exchange
                                messages.Enqueue(new StatusNotification(string.Format(Properties.Resources.ScanLDSuccessConnect, computername), false, StatusType.Information));
                                LANDETROLog.LogInfo("Machine type :" + ret.ToString());
                                break;

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError(ex.Message);
            }
            finally
            {//count down the latch
                // Decrements the countdown on every path, including cancel and exceptions.
                // Skipping this would leave GetMachinesType waiting forever.
                if (Interlocked.Decrement(ref numThreads) == 0)
                {
                    doneEvent.Set();
                }

            }
        }

        /// <summary>
        /// Shows the "empty" label when nothing was found. It sets the virtual list size, which
        /// makes the list view call RetrieveVirtualItem for the visible rows.
        /// </summary>
        private void SetList()
        {
            lblEmptyList.Visible = (computerList.Count == 0);
            lvEvSources.VirtualListSize = computerList.Count;
        }

        /// <summary>
        /// Maps a status type to an index in imageList1, the tree's image list. Error uses index 2,
        /// warning 3, information 1, and any other type 0.
        /// </summary>
        private int GetImageIndex(StatusType type)
        {
            switch (type)
            {
                case StatusType.Error:
                    return 2;

                case StatusType.Warning:
                    return 3;

                case StatusType.Information:
                    return 1;

                default:
                    return 0;

            }

        }

        /// <summary>
        /// Returns true only when the group exists and its IsServer value matches the one expected.
        /// A false result makes SaveData fall back to groupId and stops the finish page from
        /// syncing that group.
        /// </summary>
        private bool CheckGroup(Guid groupId, bool isServer)
        {
            bool ok = true;

            if (crmiComputers == null)
            {
                crmiComputers = new selmcrmi.ComputersSettings.ComputersManager();
            }

            if (crmiComputers.GetGroup(groupId) == null)
            {
                ok = false;
            }
            else
            {
                ComputerGroupInfo group = crmiComputers.GetGroup(groupId);
                if (group.IsServer != isServer)
                {
                    ok = false;
                }
            }

            return ok;
        }

        /// <summary>
        /// Disables Add once exactly 10 credential sets are stored, and enables it again when the
        /// count changes.
        /// </summary>
        private void UpdateCredentialsPage()
        {
            if (credentialList.Count == 10)
            {
                btnAddSet.Enabled = false;               
            }
            else
            {
                btnAddSet.Enabled = true;
            }

        }

        /// <summary>
        /// Registers every selected row that was classified and is not already monitored, using
        /// inherited defaults for the monitoring settings. Each computer goes either to the
        /// dedicated group for its type or to the fallback groupId with an explicit IsServer value.
        /// Already-monitored rows found in a domain are collected for exclusion instead, and the
        /// names added are written to the audit log.
        /// </summary>
        private void SaveData()
        {
            bool createDefaultServers = false;
            bool createDefaultWks = false;
            bool createDefaultDC = false;
            bool createDefaultExchange = false;
            bool createDefaultISA = false;

            if (crmiComputers == null)
            {
                crmiComputers = new selmcrmi.ComputersSettings.ComputersManager();
            }

            try
            {
                // An empty default ID, or an exception while reading it, makes the first group
                // returned by GetComputersGroups the fallback.
                if (ComputersManager.DefaultGroupId == Guid.Empty)
                {
                    groupId = crmiComputers.GetComputersGroups()[0].Id;//all computers
                }
                else
                {
                    groupId = ComputersManager.DefaultGroupId;
                }
            }
            catch (Exception)
            {
                groupId = crmiComputers.GetComputersGroups()[0].Id;//all computers

            }

            // In a domain, the server and workstation groups are used only when CheckGroup accepts
            // them. Outside a domain these two kinds always go to the fallback group. The DC,
            // Exchange and ISA groups below are checked in both cases.
            if (isDomain)
            {
                if (!CheckGroup(idGroupServers, true))
                    createDefaultServers = true;
                if (!CheckGroup(idGroupWks, false))
                    createDefaultWks = true;
            }
            else
            {
                createDefaultServers = true;
                createDefaultWks = true;
            }
            //DC groups
            if (!CheckGroup(idGroupDC, true))
                createDefaultDC = true;

            //exchange
            if (!CheckGroup(idGroupExchange, true))
                createDefaultExchange = true;

            //isa
            if (!CheckGroup(idGroupISA, true))
                createDefaultISA = true;

            //save computers
            string add = "";
            // The list is rebuilt on every save, so running SaveData again does not keep names
            // from an earlier save.
            compExclusion = new List<string>();
            foreach (ComputerData machineData in computerList)
            {
                // only save the machine if it's type is deduced
                if (machineData.IsSelected)
                {
                    // Rows that cannot be scanned or are already monitored are never added, even
                    // when they are selected.
                    if (machineData.Type != MachineType.CantBeScanned && machineData.Type != MachineType.AlreadySet)
                    {
                        ComputerInfo compInfo = new ComputerInfo();
                        compInfo.Enabled = true;
                        compInfo.Name = machineData.Computername;
                        // A row with a username keeps its own credentials, which come from the
                        // credentials dialog. An empty username makes the computer inherit
                        // credentials.
                        if (machineData.Username != "")
                        {
                            compInfo.InheritCredentials = false;
                            compInfo.UserName = machineData.Username;
                            compInfo.Password = machineData.Password;
                        }
                        else
                        {
                            compInfo.InheritCredentials = true;
                        }
                        compInfo.InheritChecks = true;
                        compInfo.WindowsEventsInheritSettings = true;
                        compInfo.WindowsArchiveAllEvents = true;
                        compInfo.WindowsVistaSubscription = false;
                        compInfo.W3CInheritSettings = true;
                        compInfo.W3cArchiveAll = true;
                        compInfo.SyslogInheritSettings = true;
                        compInfo.SyslogArchiveAll = true;
                        compInfo.SyslogProcessEvents = true;
                        compInfo.SNMPTrapsInheritSettings = true;
                        compInfo.SNMPTrapsArchiveAll = true;
                        compInfo.SNMPTrapsProcessEvents = true;
                        compInfo.SNMPTrapsDecodeMessages = false;
                        compInfo.SNMPTrapsDecodePassword = "";
                        compInfo.Profiles = new List<Guid>();

                        // Selected undetected machines always go to the fallback group as explicit
                        // servers. This matches GetNoServers, which counts them as servers.
                        if (machineData.Type == MachineType.NotDetected)
                        {
                            compInfo.GroupId = groupId;
                            compInfo.IsServer = true;
                            compInfo.InheritIsServer = false;
                        }
                        if (machineData.Type == MachineType.Server)
                        {
                            if (createDefaultServers)
                            {
                                compInfo.GroupId = groupId;
                                compInfo.InheritIsServer = false;
                                compInfo.IsServer = true;
                            }
                            else
                            {
                                compInfo.GroupId = idGroupServers;
                                compInfo.InheritIsServer = true;
                            }
                        }

                        if (machineData.Type == MachineType.Workstation)
                        {
                            bool isSvr = false;
                            // Uses up the licence overflow the user accepted. For example, with
                            // noWksToSvr at 3, the first three selected workstations in list order
                            // are saved as explicit servers and the rest as workstations.
                            if (noWksToSvr > 0)
                            {
                                isSvr = true;
                                noWksToSvr--;
                            }

                            if (createDefaultWks)
                            {
                                compInfo.GroupId = groupId;
                                if (isSvr)
                                {
                                    compInfo.InheritIsServer = false;
                                    compInfo.IsServer = true;
                                }
                                else
                                {
                                    compInfo.InheritIsServer = false;
                                    compInfo.IsServer = false;
                                }
                            }
                            else
                            {
                                compInfo.GroupId = idGroupWks;
                                if (isSvr)
                                {
                                    compInfo.InheritIsServer = false;
                                    compInfo.IsServer = true;
                                }
                                else
                                {
                                    compInfo.InheritIsServer = true;
                                }
                            }
                        }

                        if (machineData.Type == MachineType.DomainControler)
                        {
                            if (createDefaultDC)
                            {
                                compInfo.GroupId = groupId;
                                compInfo.InheritIsServer = false;
                                compInfo.IsServer = true;
                            }
                            else
                            {
                                compInfo.GroupId = idGroupDC;
                                compInfo.InheritIsServer = true;
                            }
                        }

                        if (machineData.Type == MachineType.ExchangeServer)
                        {
                            if (createDefaultExchange)
                            {
                                compInfo.GroupId = groupId;
                                compInfo.InheritIsServer = false;
                                compInfo.IsServer = true;
                            }
                            else
                            {
                                compInfo.GroupId = idGroupExchange;
                                compInfo.InheritIsServer = true;
                            }
                        }
                        if (machineData.Type == MachineType.IsaServer)
                        {
                            if (createDefaultISA)
                            {
                                compInfo.GroupId = groupId;
                                compInfo.InheritIsServer = false;
                                compInfo.IsServer = true;
                            }
                            else
                            {
                                compInfo.GroupId = idGroupISA;
                                compInfo.InheritIsServer = true;
                            }
                        }
                        

                        // Once this call returns, the computer's ID is recorded for ComputersIds
                        // and its name is appended to the audit text.
                        crmiComputers.AddComputer(compInfo);

                        add = add + " " + compInfo.Name;
                        ComputersIds.Add(compInfo.Id);                        
                    }
                    else
                    {
                        // Already-monitored machines are queued for exclusion only in a domain
                        // scan, because the exclusion list is used only by the domain sync on the
                        // finish page.
                        if (machineData.Type == MachineType.AlreadySet)
                        {
                            if (isDomain)
                            {
                                LANDETROLog.LogInfo("Add computer {0} to exclusion list", machineData.Computername);
                                compExclusion.Add(machineData.Computername);
                            }
                        }
                    }
                }
            }

            // The audit entry lists the saved names separated by spaces, for example " pc01 pc02".
            // It is written even when nothing was added.
            EventsManagerAudit.Audit.LogInfoDB(EventsManagerAudit.ActionType.Create, String.Format(Properties.Resources.ActionAddCompScanLocalDomain, add));
        }

        /// <summary>
        /// Checks the selection against the licence before saving. Going over the server limit
        /// blocks the save. Going over the workstation limit is allowed only when the extra
        /// workstations, counted as servers, still fit and the user says Yes. For example, with 20
        /// workstations allowed, 18 registered and 5 selected, wksExceed is 3. With 10 servers
        /// allowed, 4 registered and 2 selected, 3 + 4 + 2 = 9 fits, so the user is asked, and Yes
        /// stores 3 in noWksToSvr.
        /// </summary>
        private bool ValidateLicense()
        {
            if (licProvider == null)
            {
                Licensing lic = new Licensing();
                licProvider = new General.LicenseValidator(lic.LicenseKey);
            }

            int totalSvr = GetNoServers();
            int totalWks = GetNoWorkstations();

            //check service first
            if ((ServersAllowed - ComputerTypes.ServersCount - totalSvr) < 0)
            {
                MsgBox.Show(String.Format(Properties.Resources.LicenseWizardSvrExceed, (totalSvr + ComputerTypes.ServersCount - ServersAllowed).ToString()), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                LANDETROLog.LogInfo("Server license is exceed ");
                return false;
            }
            else
            {
                //check workstations
                int wksExceed;
                int svrExceed;
                DialogResult res;
                if ((WorkstationsAllowed - ComputerTypes.WorkstationsCount - totalWks) < 0)
                {
                    wksExceed = (totalWks + ComputerTypes.WorkstationsCount - WorkstationsAllowed);

                    //check total license
                    if (((wksExceed + ComputerTypes.ServersCount + totalSvr) > ServersAllowed))
                    {
                        svrExceed = (wksExceed + ComputerTypes.ServersCount + totalSvr - ServersAllowed);
                        LANDETROLog.LogInfo("Total machines license is exceed.");
                        MsgBox.Show(String.Format(Properties.Resources.LicenseTotalLimitExceed, ServersAllowed.ToString(), WorkstationsAllowed.ToString(), svrExceed.ToString()), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }
                    res = MsgBox.Show(String.Format(Properties.Resources.LicenseWizardWksExceed, wksExceed), MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if (res == DialogResult.No)
                    {
                        LANDETROLog.LogInfo("Workstation license is exceed.");
                        return false;
                    }
                    else
                    {
                        noWksToSvr = wksExceed;
                    }
                }
            }

            return true;

        }

        #region Threading System.Windows.Controls and event handlers
        #region Wizard page message handling

        /// <summary>
        /// Stops draining messages because the scan has ended, then fills the computer list and
        /// shows the licence status for the current selection.
        /// </summary>
        private void wizardPageScanning_CloseFromNext(object sender, CommonUtils.Wizard.PageEventArgs e)
        {
            timer.Stop();
            SetList();
            ReloadLicense();
        }

        /// <summary>
        /// Clears the typed username and password when leaving the credentials page backwards.
        /// </summary>
        private void wizardPageCredentials_CloseFromBack(object sender, CommonUtils.Wizard.PageEventArgs e)
        {
            textBoxPass.Clear();
            textBoxUser.Clear();
        }

        /// <summary>
        /// Re-enables the wizard buttons that were disabled when the scan started.
        /// </summary>
        private void backgroundWorkerNetworkSearch_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            wizard.IsDisableButtons = false;
            wizard.EnableButtons();
        }

        /// <summary>
        /// Builds the row for the requested index on demand. The columns are name, domain, a type
        /// string and a status text that depends on the machine type.
        /// </summary>
        private void listView1_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            e.Item = new ListViewItem();
            e.Item.Text = computerList[e.ItemIndex].Computername;
            e.Item.SubItems.Add(computerList[e.ItemIndex].Domain);

            switch (computerList[e.ItemIndex].Type)
            {
                case MachineType.CantBeScanned:
                    e.Item.SubItems.Add("-");
                    e.Item.SubItems.Add(Properties.Resources.ScanLDStatusOsNotSupported);
                    break;

                case MachineType.AlreadySet:
                    e.Item.SubItems.Add("");
                    e.Item.SubItems.Add(Properties.Resources.ScanLDStatusMachineMonitored);
                    break;

                case MachineType.Server:
                    e.Item.SubItems.Add(Properties.Resources.ServerString);
                    e.Item.SubItems.Add(Properties.Resources.ScanLDStatusMachineServer);
                    break;

                case MachineType.Workstation:
                    e.Item.SubItems.Add(Properties.Resources.WksString);
                    e.Item.SubItems.Add(Properties.Resources.ScanLDStatusMachineWorkstation);
                    break;

                case MachineType.NotDetected:
                    e.Item.SubItems.Add("-");
                    e.Item.SubItems.Add(Properties.Resources.ScanLDStatusWrongCred);
                    break;

                case MachineType.DomainControler:
                    e.Item.SubItems.Add(Properties.Resources.ServerString);
                    e.Item.SubItems.Add(Properties.Resources.ScanLDStatusDC);
                    break;

                case MachineType.IsaServer:
                    e.Item.SubItems.Add(Properties.Resources.ServerString);
                    e.Item.SubItems.Add(Properties.Resources.ScanLDStatusISA);
                    break;

                case MachineType.ExchangeServer:
                    e.Item.SubItems.Add(Properties.Resources.ServerString);
                    e.Item.SubItems.Add(Properties.Resources.ScanLDStatusExchange);
                    break;
            }

            // Every row uses image 1 of imageList. State image 1 shows the box checked and 0
            // unchecked. AlreadySet rows always show checked even though IsSelected is false.
            e.Item.ImageIndex = 1;
            if (computerList[e.ItemIndex].Type == MachineType.AlreadySet)
            {
                e.Item.StateImageIndex = 1;//forever checked
            }
            else
            {
                e.Item.StateImageIndex = computerList[e.ItemIndex].IsSelected ? 1 : 0;
            }
        }

        /// <summary>
        /// Toggles a row only when the click lands on its check box and the row is neither already
        /// monitored nor unscannable. Every change redraws that row and refreshes the licence note.
        /// </summary>
        private void listView1_MouseDown(object sender, MouseEventArgs e)
        {
            ListViewHitTestInfo info = this.lvEvSources.HitTest(e.X, e.Y);
            if ((info.Location == ListViewHitTestLocations.StateImage)
                && (computerList[info.Item.Index].Type != MachineType.AlreadySet)&&(computerList[info.Item.Index].Type != MachineType.CantBeScanned))              
            {
                if (!computerList[info.Item.Index].IsSelected)
                {
                    if (computerList[info.Item.Index].Type == MachineType.NotDetected)
                    {
                        // An empty domain name means a workgroup scan. The user must supply
                        // working credentials, and the type the dialog reports is applied. A value
                        // outside 1 to 5 leaves the row NotDetected but still selects it.
                        if (domainName == "")
                        {
                            DAddCredentials frmCred = new DAddCredentials();
                            frmCred.Computername = computerList[info.Item.Index].Computername;
                            if (frmCred.ShowDialog() == DialogResult.OK)
                            {
                                if (frmCred.MachineType == 1)
                                {
                                    computerList[info.Item.Index].Type = MachineType.Workstation;
                                }
                                if (frmCred.MachineType == 2)
                                {
                                    computerList[info.Item.Index].Type = MachineType.Server;
                                }
                                if (frmCred.MachineType == 3)
                                {
                                    computerList[info.Item.Index].Type = MachineType.DomainControler;
                                }

                                if (frmCred.MachineType == 4)
                                {
                                    computerList[info.Item.Index].Type = MachineType.IsaServer;
                                }

                                if (frmCred.MachineType == 5)
                                {
                                    computerList[info.Item.Index].Type = MachineType.ExchangeServer;
                                }

                                computerList[info.Item.Index].Username = frmCred.Username;
                                computerList[info.Item.Index].Password = frmCred.Password;
                                // This toggle runs only when the row was unselected, so it always
                                // selects the row.
                                computerList[info.Item.Index].IsSelected = !computerList[info.Item.Index].IsSelected;
                                lvEvSources.RedrawItems(info.Item.Index, info.Item.Index, false);
                                //selected nodes has changed;
                                ReloadLicense();
                            }
                        }
                        else
                        {
                            // In a domain an unreachable machine cannot be given other credentials
                            // here. After the message it is selected and treated as a server.
                            MsgBox.Show(Properties.Resources.ScanLDDomainMachineNotReachable, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            computerList[info.Item.Index].Type = MachineType.Server;
                            computerList[info.Item.Index].IsSelected = !computerList[info.Item.Index].IsSelected;
                            lvEvSources.RedrawItems(info.Item.Index, info.Item.Index, false);
                            ReloadLicense();

                        }
                    }
                    else
                    {
                        computerList[info.Item.Index].IsSelected = !computerList[info.Item.Index].IsSelected;
                        lvEvSources.RedrawItems(info.Item.Index, info.Item.Index, false);
                        ReloadLicense();
                    }
                }
                else
                {
                    computerList[info.Item.Index].IsSelected = !computerList[info.Item.Index].IsSelected;
                    lvEvSources.RedrawItems(info.Item.Index, info.Item.Index, false);
                    ReloadLicense();
                }
            }
        }

        /// <summary>
        /// Starts a scan the same way the inclusion page does. Buttons stay disabled until
        /// RunWorkerCompleted, and the timer starts draining status messages.
        /// </summary>
        private void wizardPageCredentials_CloseFromNext(object sender, CommonUtils.Wizard.PageEventArgs e)
        {
            wizard.IsDisableButtons = true;
            treeView.Nodes.Clear();
            if (backgroundWorkerNetworkSearch.IsBusy)
            {
                backgroundWorkerNetworkSearch.CancelAsync();
            }

            backgroundWorkerNetworkSearch.RunWorkerAsync();

            timer.Start();
        }

        /// <summary>
        /// SaveData runs only when the licence check passes. The domain-sync box is shown and
        /// pre-checked only for domain scans.
        /// </summary>
        private void wizardPageComputerList_CloseFromNext(object sender, CommonUtils.Wizard.PageEventArgs e)
        {


            if (ValidateLicense())
            {
                SaveData();
            }

            chkBoxSyncDomain.Visible = isDomain;
            chkBoxSyncDomain.Checked = isDomain;


        }

        /// <summary>
        /// Refills the inclusion list with every type checked. The item order must match the index
        /// switch in wizardPageInclusion_CloseFromNext. All include flags are cleared so that the
        /// next page sets them only from the boxes still checked.
        /// </summary>
        private void wizardPageFirst_CloseFromNext(object sender, CommonUtils.Wizard.PageEventArgs e)
        {
            checkedListBoxInclude.Items.Clear();
            checkedListBoxInclude.Items.Add("Workstations", true);
            checkedListBoxInclude.Items.Add("Generic Servers", true);
            checkedListBoxInclude.Items.Add("Domain Controllers", true);
            checkedListBoxInclude.Items.Add("Exchange Servers", true);
            checkedListBoxInclude.Items.Add("ISA Servers", true);

            includeDC = false;
            includeExchange = false;
            includeISA = false;
            includeSvr = false;
            includeWks = false;
        }

        /// <summary>
        /// Runs on the UI thread for each ReportProgress call. It sets the bar, clamped to 100,
        /// then routes main messages to the status label and all others to a new tree node with a
        /// status icon, scrolled into view.
        /// </summary>
        private void backgroundWorkerNetworkSearch_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.UserState != null)
            {
                StatusNotification sn = (StatusNotification)e.UserState;

                //check if the message was received with too big a value
                if (e.ProgressPercentage > progressBar.Maximum)
                {
                    progressBar.Value = 100;
                }
                else
                {
                    progressBar.Value = e.ProgressPercentage;
                }

                if (sn.IsMainMessage)
                {
                    //is a main message change also the header
                    lblStatus.Text = sn.Message;
                }
                else
                {
                    //is a message show in tree
                    TreeNode item = new TreeNode(sn.Message);
                    int imageIdx = GetImageIndex(sn.Type);
                    item.ImageIndex = imageIdx;
                    treeView.Nodes.Add(item);
                    item.EnsureVisible();
                }

            }
        }

        /// <summary>
        /// Runs the whole scan on the worker thread. The UI is updated only through ReportProgress
        /// and the timer.
        /// </summary>
        private void backgroundWorkerNetworkSearch_DoWork(object sender, DoWorkEventArgs e)
        {
            StartNetworkSearch();
        }

        /// <summary>
        /// Every 10 seconds this drains queued probe messages on the UI thread. Each message adds
        /// one progress step before it is reported. Exceptions are swallowed so the timer keeps
        /// running.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {

            try
            {
                lock (messages)
                {
                    while (messages.Count > 0)
                    {
                        progressBarTotal = progressBarTotal + progressBarStep;
                        backgroundWorkerNetworkSearch.ReportProgress((int)progressBarTotal, messages.Dequeue());
                    }
                }
            }
            catch (Exception)
            {
                //nothing
            }

        }

        /// <summary>
        /// Sets the cancel flag that the probes check, then pumps the message loop until the worker
        /// finishes. Pumping lets ProgressChanged and RunWorkerCompleted still run while the UI
        /// thread waits.
        /// </summary>
        private void wizard_CloseFromCancel(object sender, CancelEventArgs e)
        {
            CancelPressed = true;
            wizard.DisableCancel();
            this.UseWaitCursor = true;
            while (backgroundWorkerNetworkSearch.IsBusy)
            {
                System.Windows.Forms.Application.DoEvents();
            }
        }

        /// <summary>
        /// Resets the buttons and cursor and loads the auto-discovery credentials used for
        /// workgroup probes. It removes the credentials page from the sequence, so the scan starts
        /// when the inclusion page is left.
        /// </summary>
        private void NewNetworkScan_Load(object sender, EventArgs e)
        {
            wizard.EnableButtons();
            wizard.EnableCancel();
            this.UseWaitCursor = false;

            username = AuthenticationSettings.AutoDiscoveryUser;
            password = AuthenticationSettings.AutoDiscoveryPass;

            if (wizard.Pages.Contains(wizardPageCredentials))
            {
                wizard.Pages.Remove(wizardPageCredentials);
            }

            credentialList = new List<CredentialSet>();

        }
        #endregion

        /// <summary>
        /// Adds a set only when the trimmed username is not empty, storing the trimmed password
        /// with it. The Add button's state is updated either way.
        /// </summary>
        private void btnAddSet_Click(object sender, EventArgs e)
        {
            //add to list
            if (textBoxUser.Text.Trim().Length != 0)
            {
                CredentialSet credObj = new CredentialSet();
                credObj.Username = textBoxUser.Text.Trim();
                credObj.Password = textBoxPass.Text.Trim();
                credentialList.Add(credObj);
                lstBoxCredentials.Items.Add(credObj);
            }

            UpdateCredentialsPage();
        }

        
        /// <summary>
        /// Removes the same position from credentialList and from the list box. The list removal
        /// comes first, while SelectedIndex still points at the chosen item.
        /// </summary>
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            credentialList.RemoveAt(lstBoxCredentials.SelectedIndex);
            lstBoxCredentials.Items.RemoveAt(lstBoxCredentials.SelectedIndex);
            UpdateCredentialsPage();

        }

        /// <summary>
        /// Clears both credential collections only after the user confirms, then re-enables Add.
        /// </summary>
        private void deleteAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MsgBox.Show("Are you sure you want to delete all?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                credentialList.Clear();
                lstBoxCredentials.Items.Clear();
                UpdateCredentialsPage();
            }
        }

        /// <summary>
        /// Runs only for a domain scan with sync checked. It saves the collected exclusions, then
        /// marks each dedicated group that CheckGroup accepts for domain sync with this domain's
        /// name.
        /// </summary>
        private void wizardPageFinish_CloseFromNext(object sender, CommonUtils.Wizard.PageEventArgs e)
        {
            if (isDomain && chkBoxSyncDomain.Checked)
            {
                if (compExclusion != null && compExclusion.Count > 0)
                {
                    LANDETROLog.LogInfo("Saving excluded computers >>");
                    foreach (string comp in compExclusion)
                    {
                        ComputersManager.ExcludedComputers.Add(comp);
                    }
                    ComputersManager.SaveExcludedComputers();
                    LANDETROLog.LogInfo("End saving excluded computers >>");
                }

                if (crmiComputers == null)
                {
                    crmiComputers = new selmcrmi.ComputersSettings.ComputersManager();
                }

                //set sync for groups
                //wks
                if (CheckGroup(idGroupWks, false))
                {
                    ComputerGroupInfo group = crmiComputers.GetGroup(idGroupWks);
                    LANDETROLog.LogInfo("Set sync for group {0}", group.Name);
                    // Resetting to 0 before the OR leaves exactly one flag per group: workstations
                    // 1, servers 2, Exchange 4, ISA 8 and DC 16.
                    group.DomainSyncFlags = 0;
                    group.DomainSyncFlags = group.DomainSyncFlags | 1;
                    group.DomainName = domainName;
                    crmiComputers.UpdateGroup(group);
                }

                //servers
                if (CheckGroup(idGroupServers, true))
                {
                    ComputerGroupInfo group = crmiComputers.GetGroup(idGroupServers);
                    LANDETROLog.LogInfo("Set sync for group {0}", group.Name);
                    group.DomainSyncFlags = 0;
                    group.DomainSyncFlags = group.DomainSyncFlags | 2;
                    group.DomainName = domainName;
                    crmiComputers.UpdateGroup(group);
                }

                //exchange
                if (CheckGroup(idGroupExchange, true))
                {
                    ComputerGroupInfo group = crmiComputers.GetGroup(idGroupExchange);
                    LANDETROLog.LogInfo("Set sync for group {0}", group.Name);
                    group.DomainSyncFlags = 0;
                    group.DomainSyncFlags = group.DomainSyncFlags | 4;
                    group.DomainName = domainName;
                    crmiComputers.UpdateGroup(group);
                }

                //DC
                if (CheckGroup(idGroupDC, true))
                {
                    ComputerGroupInfo group = crmiComputers.GetGroup(idGroupDC);
                    LANDETROLog.LogInfo("Set sync for group {0}", group.Name);
                    group.DomainSyncFlags = 0;
                    group.DomainSyncFlags = group.DomainSyncFlags | 16;
                    group.DomainName = domainName;
                    crmiComputers.UpdateGroup(group);
                }

                if (CheckGroup(idGroupISA, true))
                {
                    ComputerGroupInfo group = crmiComputers.GetGroup(idGroupISA);
                    LANDETROLog.LogInfo("Set sync for group {0}", group.Name);
                    group.DomainSyncFlags = 0;
                    group.DomainSyncFlags = group.DomainSyncFlags | 8;
                    group.DomainName = domainName;
                    crmiComputers.UpdateGroup(group);
                }
            }
        }

        /// <summary>
        /// Keeps the wizard on this page when nothing is checked. Otherwise it sets the include
        /// flags and starts the background scan.
        /// </summary>
        private void wizardPageInclusion_CloseFromNext(object sender, CommonUtils.Wizard.PageEventArgs e)
        {
            if (checkedListBoxInclude.CheckedIndices.Count == 0)
            {
                MsgBox.Show("At least one event sources type must be selected!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.Page = wizardPageInclusion;
            }
            else
            {
                // Checked indices follow the order in which the first page added the items, from 0
                // for workstations to 4 for ISA servers.
                foreach (int bla in checkedListBoxInclude.CheckedIndices)
                {
                    int idx = bla;
                    switch (idx)
                    {
                        case 0:
                            includeWks = true;
                            break;

                        case 1:
                            includeSvr = true;
                            break;

                        case 2:
                            includeDC = true;
                            break;

                        case 3:
                            includeExchange = true;
                            break;

                        case 4:
                            includeISA = true;
                            break;

                    }
                }

                // Disables the wizard buttons until RunWorkerCompleted, clears the previous scan's
                // tree, starts the worker, and starts the timer that shows probe messages.
                wizard.IsDisableButtons = true;
                treeView.Nodes.Clear();
                if (backgroundWorkerNetworkSearch.IsBusy)
                {
                    backgroundWorkerNetworkSearch.CancelAsync();
                }

                backgroundWorkerNetworkSearch.RunWorkerAsync();

                timer.Start();
            }
        }
        #endregion
    }
}

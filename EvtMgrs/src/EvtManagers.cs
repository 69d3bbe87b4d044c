using ODBCModuleWrapper;
using CmdUtils;
using selmcrmi;

namespace EvtMgrs
{
    /// <summary>
    /// This class simplifies the way of dealing alarms/events-related stuff.
    /// Example: It provides methods to retrieve a Description given an event ID specifying
    /// which strategy to follow depending on the SOURCE of the event (LANGUARD, or other app maybe)
    /// </summary>
    public static class EvtManagers
    {
        //Handles event descriptions
        private static DescriptionsMgr descMgr = new DescriptionsMgr();

        /// <summary>
        /// Handles extended tags that goes with descriptions
        /// </summary>
        private static ExtTagsMgr tagsMgr = new ExtTagsMgr();

        /// <summary>
        /// Controls the table that keeps admin user informatuon
        /// </summary>
        private static AdminUsersMgr adminsMgr = new AdminUsersMgr();

        /// <summary>
        /// Manages trustees information for the receivers
        /// </summary>
        private static TrusteeMgr trusteeMgr = new TrusteeMgr();

        /// <summary>
        /// Manages process information for lockdown plugin
        /// </summary>
        private static ProcessMgr processMgr = new ProcessMgr();

        /// <summary>
        /// Manages the graphics cache
        /// </summary>
        private static GraphicsCacheMgr graphicsMgr = new GraphicsCacheMgr();

        /// <summary>
        /// Manages events from the event box (check results)
        /// </summary>
        private static LANDETROEventsMgr landetroEventsMgr = new LANDETROEventsMgr();
        
        /// <summary>
        /// Manages the checks information cache
        /// </summary>
        private static ChecksCacheMgr checksMgr = new ChecksCacheMgr();

        /// <summary>
        /// Manages the machines action  list information
        /// </summary>
        private static ConnectionsMgr connectionsMgr = new ConnectionsMgr();



        /// <summary>
        /// Use this method to get the managers instance. Call this method, then invoke any appropriate given method on it
        /// </summary>
        /// <returns></returns>
        public static DescriptionsMgr GetDescriptionsMgr()
        {
            // All getters hand back the same static instance created at type initialization, so
            // state is shared across every caller in the process.
            return descMgr;
        }

        /// <summary>
        /// Use this method to the extended tags manager.
        /// </summary>
        /// <returns></returns>
        public static ExtTagsMgr GetExtTagsMgr()
        {
            return tagsMgr;
        }

        /// <summary>
        /// Use this method to the admin users manager
        /// </summary>
        /// <returns></returns>
        public static AdminUsersMgr GetAdminUsersMgr()
        {
            return adminsMgr;
        }

        /// <summary>
        /// Use this method to the trustee manager
        /// </summary>
        /// <returns></returns>
        public static TrusteeMgr GetTrusteeMgr()
        {
            return trusteeMgr;
        }

        /// <summary>
        /// Use this method to the process manager
        /// </summary>
        /// <returns></returns>
        public static ProcessMgr GetProcessMgr()
        {
            return processMgr;
        }

        /// <summary>
        /// Use this method to the graphics cache manager
        /// </summary>
        /// <returns></returns>
        public static GraphicsCacheMgr GetGraphicsCacheMgr()
        {
            return graphicsMgr;
        }
        
        
        ///<summary>
        /// Use this method to the Events manager
        /// </summary>
        /// <returns></returns>
        public static LANDETROEventsMgr GetLANDETROEventsMgr()
        {
            // Initialization happens on each fetch rather than at construction; the manager guards
            // it with its own flag, so repeated calls only pay for a bool check.
            landetroEventsMgr.Initialize();
            return landetroEventsMgr;
        }

        /// <summary>
        /// Use this method to the checks cache manager
        /// </summary>
        /// <returns></returns>
        public static ChecksCacheMgr GetChecksCacheMgr()
        {
            // Initialize runs on every call to this getter, so whatever ChecksCacheMgr.Initialize
            // does is repeated each time unless that class guards it itself.
            checksMgr.Initialize();
            return checksMgr;
        }

        /// <summary>
        /// Unlike the event and checks managers, this one is returned without any initialization
        /// step.
        /// </summary>
        public static ConnectionsMgr GetConnectionsMgr()
        {
            return connectionsMgr;
        }

        /// <summary>
        /// Loads per-machine data into the shared trustee and process managers; every caller sees
        /// the result because the managers are static.
        /// </summary>
        public static void LoadDataForMachine(string _machine)
        {
            // The trustee data is loaded before the process data; the second argument is passed as
            // true here, and its meaning lives in TrusteeMgr.
            trusteeMgr.LoadDataForMachine(_machine, true);
            processMgr.LoadDataForMachine(_machine);
        }

        public static void UnloadDataForMachine(string _machine)
        {
            // Unloading follows the same order as loading: trustees first, then processes.
            trusteeMgr.UnloadDataForMachine(_machine);
            processMgr.UnloadDatatForMachine(_machine);
        }

    }
}

using System;


/// <summary>
/// This class acts as the proxy for the NT Collector. All external interaction
/// happens through this class
/// </summary>
public class WinCollectorProxy : IPluginInterface
{
    protected IPluginInterface sp;
    private ConfigurationObject configurator;
    private WinCollectorEngine winCollector;

    // license details
    protected LicenseInfo licenseInfo;

    /// <summary>
    /// Returns "WinCollectorProxy" as the name of this class
    /// </summary>
    public string ImplementorName
    {
        get { return "WinCollectorProxy"; }
    }

    /// <summary>
    /// This function acts as the entry point for this class
    /// </summary>
    /// <param name="initializeObject">The ConfigurationObject contains all info
    /// required to start the Component</param>
    public ulong Initialize(Object initializeObject)
    {
        configurator = (ConfigurationObject)initializeObject;
        // These protocol names must match the strings compared in ProcessData, or messages of that
        // type will not be handled.
        configurator.DataProtocols.Add(typeof(ScanOrder).Name);
        configurator.DataProtocols.Add("SetLicensingInfo");
        configurator.DataProtocols.Add("GetNotification");                

        winCollector = new WinCollectorEngine();
        winCollector.Initialize(configurator);

        return 0UL;
    }

    /// <summary>
    /// This function implements the communication logic for Message Processor.
    /// It receives the dataProtocol to determine the type of operation required
    /// and expectResult,senderName to populate the respective 
    /// fields in the outgoing object.
    /// </summary>
    /// <param name="dataProtocol">Type of data object being sent</param>
    /// <param name="inputObject">Actual data object</param>
    /// <param name="expectResults">Are synchronous</param>
    /// <param name="senderName">Name of the sender</param>
    /// <param name="sync">Is it in synchronous mode</param>
    public Object ProcessData(string dataProtocol, Object inputObject,
                              bool expectResults, string senderName, 
                              bool sync)
    {
        object result = null;

        // A null input returns 1, a thrown exception returns 0xFFFFFFFF, and handled or
        // unrecognised protocols return 0.
        if (inputObject == null)
        {
            LANDETROLog.LogWarning("Null input object; exiting operation");
            return 1UL;
        }
        
        try
        {
            if (dataProtocol == typeof(ScanOrder).Name)
            {
                result
                    = winCollector.ProcessData(dataProtocol, inputObject, 
                                               expectResults, senderName,
                                               sync);
                LANDETROLog.LogInfo("Before return : {0}", 
                               (result != null) ? result.ToString()
                                                : "No object");
                return result;                                                
            }
            else if (dataProtocol == "SetLicensingInfo")
            {
                licenseInfo = (LicenseInfo)inputObject;
                // The engine shares the same LicenseInfo object, so later changes made through the
                // engine also show up in this proxy's licenseInfo.
                winCollector.licenseInfo = licenseInfo;
            }
            else if (dataProtocol == "GetNotification")
            {
                // A new LicenseInfo is returned so the caller gets only the machine list, not the
                // engine's object.
                LicenseInfo info = new LicenseInfo();
                // The lock is taken on this proxy, so it only orders GetNotification calls with
                // one another; the SetLicensingInfo branch assigns licenseInfo without it.
                lock (this)
                {
                    // Copy and clear under one lock so a list handed out is never handed out again
                    // by a second GetNotification call.
                    info.machineList = winCollector.licenseInfo.machineList;
                    
                    // list has been consumed, zero it out!
                    winCollector.licenseInfo.machineList = "";  
                }

                return (info);
            }
        }
        catch (System.Exception e)
        {
            LANDETROLog.LogError("Unexpected error: {0}", e.ToString());
            return 0xFFFFFFFFUL;
        }        
        return 0UL;
    }

    /// <summary>
    /// This function should be called to release all the resources acquired
    /// by this class
    /// </summary>
    /// <param name="uninitializeObject">This parameter is not used in this
    /// function.</param>    
    public ulong UnInitialize(Object uninitializeObject)
    {
        try
        {
            // The argument is not read here, and null is passed on to the engine.
            winCollector.UnInitialize(null);            
        }
        catch (System.Exception e)
        {
            LANDETROLog.LogError("Unexpected error : {0}", e.ToString());
            return 0xFFFFFFFFUL;
        }

        return 0UL;
    }

}

/// <summary>
/// Plain data holder for a license key, server and workstation counts, a machine list, and two
/// command-name constants; the constructor sets an empty key and zero counts, leaving machineList
/// null.
/// </summary>
public class LicenseInfo
{
    public LicenseInfo()
    {
        licenseKey = "";
        serverNo = 0;
        workstationNo = 0;

    }

    public const string SEND_LICENSE_INFO = "SetLicensingInfo";

    public const string GET_NOTIFCATION = "GetNotification";

    public string licenseKey;
    public int serverNo;
    public int workstationNo;

    public string machineList;
};

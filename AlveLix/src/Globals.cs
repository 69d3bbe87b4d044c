public class Globals

{
    /// <summary>
    /// Status codes returned by IPluginInterface.Initialize and UnInitialize, held as ulong so
    /// E_FAIL fits as 0xFFFFFFFF.
    /// </summary>
    public const ulong S_OK = 0x00000000;
    public const ulong E_FAIL = 0xFFFFFFFF;
    public const ulong S_FALSE = 0x00000001;

    public const string SERVICE_PROVIDER_URI = "LANDETRO_SP";               //The name of the service provider for remoting
    public const int SERVICE_PROVIDER_PORT = 1011;      //The port for the remote server connection
    public const string GLOBAL_MODULE_NAME = "ALVELIX";
    public const string RESULTS_DATA_PROTOCOL = "RESULTS";
    public Globals()
    {
    }

}

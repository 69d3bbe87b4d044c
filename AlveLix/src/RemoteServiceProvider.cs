/*
 * Forwards every IPluginInterface member to one static ServiceProvider shared by all instances.
 * Deriving from MarshalByRefObject lets callers in another application domain reach it through a
 * proxy. The static field must be assigned before Initialize, UnInitialize or ProcessData is
 * called.
 */
using System;
using selmcrmi;

public class RemoteServiceProvider : MarshalByRefObject, IPluginInterface
{
    //********************************************************
    //Attributes
    //********************************************************
    public static IPluginInterface ServiceProvider = null;     //The service provider for this class


    //********************************************************
    //Properties
    //********************************************************
    public string ImplementorName
    {
        get
        {
            // Without a provider this reports an empty name instead of throwing.
            if (ServiceProvider != null)
                return ServiceProvider.ImplementorName;
            else
                return "";
        }
    }
    //********************************************************
    //Methods
    //********************************************************
    public ulong Initialize(System.Object initializeObject)
    {
        // If ServiceProvider is null, this throws NullReferenceException.
        return ServiceProvider.Initialize(initializeObject);
    }

    public ulong UnInitialize(System.Object uninitializeObject)
    {
        return ServiceProvider.UnInitialize(uninitializeObject);
    }

    public System.Object ProcessData (string dataProtocol, object inputObject, bool expectResults, string senderName, bool sync)
    {
        // Arguments and the result pass through unchanged.
        return ServiceProvider.ProcessData(dataProtocol, inputObject, expectResults, senderName, sync);
    }
}

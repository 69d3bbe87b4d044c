using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using selmcrmi;

/// <summary>
/// The service's plug-in host. Initialize reads the dependency file (one
/// line per plug-in: assembly file, class), creates each plug-in and hands it its own
/// ConfigurationObject; the protocol names a plug-in adds to DataProtocols route ProcessData to it.
/// Calls with sync == false (and no results wanted) go to one worker thread, in order.
/// </summary>
public class ServiceProvider : IPluginInterface
{
    /// <summary>
    /// A call taken by ProcessData with sync false and no results wanted. Its handlers are looked
    /// up when the worker runs it, not when it is queued.
    /// </summary>
    private class QueuedCall
    {
        public string DataProtocol;
        public object InputObject;
        public string SenderName;
    }

    private readonly List<IPluginInterface> plugins = new List<IPluginInterface>();
    /// <summary>
    /// Maps each protocol name to its plug-ins in load order, each plug-in at most once per name.
    /// It is read and written only under the plugins lock.
    /// </summary>
    private readonly Dictionary<string, List<IPluginInterface>> routes = new Dictionary<string, List<IPluginInterface>>();
    private readonly Queue<QueuedCall> queue = new Queue<QueuedCall>();
    private Thread worker;
    /// <summary>
    /// Written under the queue lock, so the worker reads it in step with the queue count.
    /// </summary>
    private bool stopping;
    private bool initialized;

    /// <summary>The host's own configuration: DataProtocols lists every routed name.</summary>
    public AlveLix.ConfigurationObject ConfigurationObject { get; private set; }

    public ServiceProvider()
    {
        ConfigurationObject = new AlveLix.ConfigurationObject();
        ConfigurationObject.DataProtocols = new ArrayList();
        ConfigurationObject.ServiceProvider = this;
    }

    public string ImplementorName
    {
        get { return "ServiceProvider"; }
    }

    /// <summary>
    /// initializeObject: the path of the dependency file (default DataFolder\opspdependencies.dep).
    /// A plug-in that cannot be loaded or initialized is logged and left out. Loads once.
    /// </summary>
    public ulong Initialize(object initializeObject)
    {
        lock (plugins)
        {
            // Later calls return S_OK without rereading the file until UnInitialize clears
            // initialized.
            if (initialized)
            {
                return Globals.S_OK;
            }
            // This is set before the file is read. If the file cannot be read, this call returns
            // E_FAIL and later calls return S_OK without retrying.
            initialized = true;
            // A null or non-string initializeObject falls back to the default path.
            string depFile = initializeObject as string ?? ConfigurationObject.GlobalConfig.DataFolder + "\\opspdependencies.dep";
            string[] lines;
            try
            {
                lines = File.ReadAllLines(depFile);
            }
            catch (Exception e)
            {
                LANDETROLog.LogError("Cannot read the plug-in list {0}: {1}", depFile, e.Message);
                return Globals.E_FAIL;
            }
            foreach (string line in lines)
            {
                // Commas, semicolons, spaces and tabs all separate fields, so a path containing a
                // space splits apart. Only the first two fields are used: "a.dll, Ns.Cls" gives
                // "a.dll" and "Ns.Cls".
                string[] parts = line.Split(new char[] { ',', ';', ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length < 2 || parts[0].StartsWith("#"))
                {
                    continue;
                }
                LoadPlugin(parts[0], parts[1]);
            }
            LANDETROLog.LogInfo("{0} plug-ins loaded, {1} protocols", plugins.Count, routes.Count);
            // Cleared so that after UnInitialize, initializing again starts a worker that waits
            // instead of exiting at once.
            stopping = false;
            worker = new Thread(WorkerThread);
            worker.Name = "Service provider queue";
            worker.IsBackground = true;
            worker.Start();
            return Globals.S_OK;
        }
    }

    private void LoadPlugin(string assemblyFile, string className)
    {
        try
        {
            // A relative assembly path resolves against HomeFolder.
            string path = Path.IsPathRooted(assemblyFile) ? assemblyFile : ConfigurationObject.GlobalConfig.HomeFolder + "\\" + assemblyFile;
            Assembly assembly = Assembly.LoadFrom(path);
            // An unknown class name or a class that is not an IPluginInterface throws here and is
            // logged by the catch.
            IPluginInterface plugin = (IPluginInterface)Activator.CreateInstance(assembly.GetType(className, true));

            AlveLix.ConfigurationObject config = new AlveLix.ConfigurationObject();
            config.DataProtocols = new ArrayList();
            config.ServiceProvider = this;

            // A non-S_OK code is only logged; the plug-in is still added and routed. If Initialize
            // throws, the plug-in is never added and is never uninitialized.
            ulong result = plugin.Initialize(config);
            if (result != Globals.S_OK)
            {
                LANDETROLog.LogWarning("Plug-in {0} initialized with code {1:X}", className, result);
            }
            plugins.Add(plugin);
            foreach (object name in config.DataProtocols)
            {
                string protocol = name.ToString();
                List<IPluginInterface> handlers;
                if (!routes.TryGetValue(protocol, out handlers))
                {
                    handlers = new List<IPluginInterface>();
                    routes.Add(protocol, handlers);
                    // The host's DataProtocols gets each name once, when it is first registered.
                    ConfigurationObject.DataProtocols.Add(protocol);
                }
                if (!handlers.Contains(plugin))
                {
                    handlers.Add(plugin);
                }
            }
            LANDETROLog.LogInfo("Plug-in {0} ({1}) loaded: {2}", className, assemblyFile, string.Join(", ", (string[])config.DataProtocols.ToArray(typeof(string))));
        }
        catch (Exception e)
        {
            // Constructor failures reach here wrapped by reflection, so the inner message is the
            // plug-in's own.
            LANDETROLog.LogError("Cannot load plug-in {0} from {1}: {2}", className, assemblyFile,
                (e.InnerException != null) ? e.InnerException.Message : e.Message);
        }
    }

    /// <summary>
    /// Runs queued calls, then uninitializes every plug-in.
    /// </summary>
    public ulong UnInitialize(object uninitializeObject)
    {
        lock (queue)
        {
            // The worker exits only when stopping is set and the queue is empty, so calls already
            // queued still run.
            stopping = true;
            Monitor.PulseAll(queue);
        }
        if (worker != null)
        {
            // After 30 s the host goes on regardless, so a call still running in the worker can
            // overlap the plug-ins' UnInitialize.
            worker.Join(30000);
            worker = null;
        }
        ulong result = Globals.S_OK;
        lock (plugins)
        {
            foreach (IPluginInterface plugin in plugins)
            {
                try
                {
                    if (plugin.UnInitialize(uninitializeObject) != Globals.S_OK)
                    {
                        // One plug-in failing does not skip the others; the overall result becomes
                        // S_FALSE.
                        result = Globals.S_FALSE;
                    }
                }
                catch (Exception e)
                {
                    LANDETROLog.LogError("Plug-in {0} failed to uninitialize: {1}", plugin.ImplementorName, e.Message);
                    result = Globals.S_FALSE;
                }
            }
            plugins.Clear();
            routes.Clear();
            ConfigurationObject.DataProtocols.Clear();
            initialized = false;
        }
        return result;
    }

    /// <summary>
    /// Routes to the plug-ins that registered dataProtocol. expectResults: called at once, the
    /// answers in an ArrayList. Otherwise sync: called at once, the last answer; not sync: queued,
    /// S_OK. A name no plug-in handles is logged and gives null.
    /// </summary>
    public object ProcessData(string dataProtocol, object inputObject, bool expectResults, string senderName, bool sync)
    {
        // This is a copy, so plug-ins are called outside the plugins lock and a concurrent
        // UnInitialize cannot change the list mid-loop.
        List<IPluginInterface> handlers = Handlers(dataProtocol);
        if (handlers == null)
        {
            LANDETROLog.LogWarning("No plug-in handles {0} (from {1})", dataProtocol, senderName);
            return null;
        }
        if (expectResults)
        {
            ArrayList results = new ArrayList();
            foreach (IPluginInterface plugin in handlers)
            {
                // Results hold one entry per handler in load order; a handler that throws leaves
                // null in its slot.
                results.Add(Call(plugin, dataProtocol, inputObject, true, senderName, true));
            }
            return results;
        }
        if (!sync)
        {
            lock (queue)
            {
                queue.Enqueue(new QueuedCall { DataProtocol = dataProtocol, InputObject = inputObject, SenderName = senderName });
                Monitor.Pulse(queue);
            }
            return Globals.S_OK;
        }
        object result = null;
        foreach (IPluginInterface plugin in handlers)
        {
            // Only the last handler's answer is returned.
            result = Call(plugin, dataProtocol, inputObject, false, senderName, true);
        }
        return result;
    }

    private List<IPluginInterface> Handlers(string dataProtocol)
    {
        lock (plugins)
        {
            List<IPluginInterface> handlers;
            return routes.TryGetValue(dataProtocol, out handlers) ? new List<IPluginInterface>(handlers) : null;
        }
    }

    private static object Call(IPluginInterface plugin, string dataProtocol, object inputObject, bool expectResults, string senderName, bool sync)
    {
        try
        {
            return plugin.ProcessData(dataProtocol, inputObject, expectResults, senderName, sync);
        }
        catch (Exception e)
        {
            LANDETROLog.LogError("Plug-in {0} failed on {1}: {2}", plugin.ImplementorName, dataProtocol, e.Message);
            return null;
        }
    }

    private void WorkerThread()
    {
        while (true)
        {
            QueuedCall call;
            lock (queue)
            {
                // The loop re-checks after every wake, so a wake with nothing queued and no stop
                // waits again.
                while (queue.Count == 0 && !stopping)
                {
                    Monitor.Wait(queue);
                }
                if (queue.Count == 0)
                {
                    return;
                }
                call = queue.Dequeue();
            }
            // A protocol removed by UnInitialize after queuing drops the call without a log entry.
            List<IPluginInterface> handlers = Handlers(call.DataProtocol);
            if (handlers == null)
            {
                continue;
            }
            foreach (IPluginInterface plugin in handlers)
            {
                Call(plugin, call.DataProtocol, call.InputObject, false, call.SenderName, false);
            }
        }
    }
}

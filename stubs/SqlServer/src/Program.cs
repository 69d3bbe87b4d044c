// Stand-in for Microsoft SQL Server: start-up of the TDS listener on 127.0.0.1.
// mono SqlServerStandIn.exe --port 14330 --data /tmp/sqldata --user sa --password <p>
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SqlServerStandIn
{
    static class Program
    {
        internal static string DataDir = "data";
        internal static string User = "sa";
        internal static string Password = "";

        static int Main(string[] args)
        {
            int port = 1433;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--port": port = int.Parse(args[i + 1]); break;
                    case "--data": DataDir = args[i + 1]; break;
                    case "--user": User = args[i + 1]; break;
                    case "--password": Password = args[i + 1]; break;
                    default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
                }
            }
            DataDir = Path.GetFullPath(DataDir);
            Directory.CreateDirectory(DataDir);
            SqlFunctions.Register();
            Engine.EnsureDatabase("master");

            // Binds to the loopback address only, whereas a SQL Server instance can also be set to
            // listen on its other network addresses.
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.CancelKeyPress += (s, e) => { listener.Stop(); Environment.Exit(0); };
            Console.WriteLine("listening on 127.0.0.1:" + port);
            while (true)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (SocketException) { return 0; }
                client.NoDelay = true;
                Thread t = new Thread(() => new TdsSession(client).Run());
                t.IsBackground = true;
                t.Start();
            }
        }
    }
}

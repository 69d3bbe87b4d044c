/*
 * Reads command-line arguments and either stores a username and password in
 * AuthenticationSettings' auto-discovery fields or prints both stored values to the console.
 */
using System;
using selmcrmi;
using selmcrmi.Authentication;
using CmdLineCommon;

namespace SetCredentials {
    class Program {
        static void Main(string[] args) {
            Params CommandLine = new Params(args);
            // If only one of the two is given, nothing is assigned and the "afiseaza" branch is
            // tested instead.
            if (CommandLine.HasParameter("username") && CommandLine.HasParameter("password")) {
                AuthenticationSettings.AutoDiscoveryPass = CommandLine.FetchParamValue("password");
                AuthenticationSettings.AutoDiscoveryUser = CommandLine.FetchParamValue("username");
                // Runs only after both values are assigned, so the flush sees the new pair.
                ConfigMgr.FlushSettings();
            } else if (CommandLine.HasSimpleParam("afiseaza")) {
                Console.WriteLine(AuthenticationSettings.AutoDiscoveryUser);
                Console.WriteLine(AuthenticationSettings.AutoDiscoveryPass);
            }
        }
    }
}

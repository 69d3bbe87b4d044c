/*
 * Prepares a Windows machine for a program that uses SQL Server components. Main resolves
 * installer paths under a Prerequisites folder in the working directory. For the C runtime, SQL
 * Native Client and SQL Management Objects, it checks for an uninstall registry key and runs the
 * matching silent installer only when that key is absent. It then copies extracted SQL Server
 * files into Program Files, imports a .reg file and registers an assembly in the GAC. InitPaths
 * fills the static path fields that every install and deploy method reads, so it must run first,
 * and the process exits with -1 at the first failed step and 0 otherwise.
 */
using System;
using Microsoft.Win32;
using System.IO;
using System.Runtime.InteropServices;
using System.Diagnostics;


namespace CheckPrerequisites
{
    class Program
    {
        // Registry Root Key for 64 bit Application
        public static UIntPtr HKEY_CURRENT_USER = (UIntPtr)(unchecked((int)0x80000001));
        public static UIntPtr HKEY_LOCAL_MACHINE = (UIntPtr)(unchecked((int)0x80000002));

        /// <summary>
        /// Access-right bits for the samDesired mask of RegOpenKeyExW; they are combined with
        /// bitwise OR.
        /// </summary>
        public static int KEY_QUERY_VALUE = 0x0001;
        public static int KEY_READ = 0x20019;
        public static int KEY_SET_VALUE = 0x0002;
        public static int KEY_CREATE_SUB_KEY = 0x0004;
        public static int KEY_ENUMERATE_SUB_KEYS = 0x0008;
        public static int KEY_WOW64_64KEY = 0x0100;
        public static int KEY_WOW64_32KEY = 0x0200;

        /// <summary>
        /// Set once by InitPaths and read by the install and deploy methods afterwards.
        /// </summary>
        static string m_prePath;
        static string m_prePathVCRedist;
        static string m_prePathSQLN;
        static string m_prePathSMO;
        static string m_prePathMSSQL;

        /// <summary>
        /// Returns 0 (ERROR_SUCCESS) when the key opens; any other value is a Windows error code.
        /// </summary>
        [DllImport("advapi32.dll", EntryPoint = "RegOpenKeyExW", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int RegOpenKeyExW(UIntPtr hKey, string subKey, uint options, int sam, out UIntPtr phkResult);

        /// <summary>
        /// KEY_WOW64_64KEY makes even a 32-bit process open the 64-bit registry view, so the mask
        /// is 0x20019 | 0x0100 = 0x20119. Any nonzero status, whether the key is missing or access
        /// is denied, counts as absent.
        /// </summary>
        public static bool LocalMachineKeyExists64(string keyName)
        {
            UIntPtr hKey;
            if (RegOpenKeyExW(HKEY_LOCAL_MACHINE, keyName, 0, KEY_READ | KEY_WOW64_64KEY, out hKey) == 0) //The key exists
                return true;
            return false;
        }

        /// <summary>
        /// Uses the managed Registry API in the process's default registry view. Any exception is
        /// reported as absent, and an opened key is closed at once because only its existence
        /// matters.
        /// </summary>
        private static bool LocalMachineKeyExists(string keyName) {
            try
            {
                RegistryKey regkey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(keyName);
                if (regkey != null)
                {
                    regkey.Close();
                    return true;
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// PROCESSOR_ARCHITEW6432 is set when a 32-bit process runs on 64-bit Windows, so checking
        /// it as well detects a 64-bit OS from either process bitness.
        /// </summary>
        static bool Is64()
        {
            if (System.Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE").Contains("64"))
                return true;
            if (System.Environment.GetEnvironmentVariable("PROCESSOR_ARCHITEW6432") != null
                && System.Environment.GetEnvironmentVariable("PROCESSOR_ARCHITEW6432").Contains("64"))
                return true;
            return false;
        }

        /// <summary>
        /// With dir "C:\Setup", m_prePath becomes "C:\Setup\Prerequisites" and the MSI names are
        /// chosen by OS bitness. The C runtime installer is the same file on both.
        /// </summary>
        static void InitPaths(string dir)
        {
            m_prePath = dir + "\\Prerequisites";
            m_prePathVCRedist = m_prePath + "\\vcredist_x86.exe";
            if (Is64())
            {
                m_prePathSQLN = m_prePath + "\\sqlncli_x64.msi";
                m_prePathSMO = m_prePath + "\\SQLServer2005_XMO_x64.msi";

            }
            else
            {
                m_prePathSQLN = m_prePath + "\\sqlncli.msi";
                m_prePathSMO = m_prePath + "\\SQLServer2005_XMO.msi";
            }
            m_prePathMSSQL = m_prePath + "\\MSSQL";

            // if MSSQL folder does not exist, it is extracted from mssql.cab
            if (!Directory.Exists(m_prePathMSSQL))
            {
                Console.WriteLine("Unpacking mssql files ...");
                Directory.CreateDirectory(m_prePathMSSQL);
                // expand with -F:* extracts every file in the cab into the target folder, and
                // waiting lets later steps see the files. Because only the folder's existence is
                // tested, an existing folder, even an empty one, is used as-is.
                Process exeProcess = Process.Start("expand", "\"" + m_prePath + "\\mssql.cab\" -F:* \"" + m_prePathMSSQL + "\"");
                exeProcess.WaitForExit();
            }

            Console.WriteLine("Prerequisites paths are:");
            Console.WriteLine(m_prePath);
            Console.WriteLine(m_prePathVCRedist);
            Console.WriteLine(m_prePathSQLN);
            Console.WriteLine(m_prePathSMO);
            Console.WriteLine(m_prePathMSSQL);
        }

        /// <summary>
        /// Recurses depth-first, copying a folder's files before descending into its subfolders.
        /// </summary>
        public static void CopyFolder(string sourceFolder, string destFolder)
        {
            try
            {
                // Files that already exist at the destination are overwritten; any other error
                // makes the catch abandon the rest of this folder silently.
                if (!Directory.Exists(destFolder))
                {
                    Directory.CreateDirectory(destFolder);
                }
                string[] files = Directory.GetFiles(sourceFolder);
                foreach (string file in files)
                {
                    string name = Path.GetFileName(file);
                    string dest = Path.Combine(destFolder, name);
                    File.Copy(file, dest, true);
                }
                string[] folders = Directory.GetDirectories(sourceFolder);
                foreach (string folder in folders)
                {
                    string name = Path.GetFileName(folder);
                    string dest = Path.Combine(destFolder, name);
                    // Each recursive call has its own try, so an error inside one subfolder stops
                    // only that subtree and its siblings are still copied.
                    CopyFolder(folder, dest);
                }
            }
            catch (Exception)
            {
            }
        }

        static bool IsVCRedistInstalled()
        {
            return LocalMachineKeyExists("Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\{FF66E9F6-83E7-3A3E-AF14-8DE9A809A6A4}");
        }

        static bool InstallVCRedist()
        {
            // Runs the redistributable with /q and waits; only exit code 0 counts as success.
            Process exeProcess = Process.Start(m_prePathVCRedist, "/q");
            exeProcess.WaitForExit();
            return exeProcess.ExitCode == 0;
        }

        static bool IsSQLNativeClientInstalled()
        {
            // The 64-bit OS uses a different product key, looked up explicitly in the 64-bit view.
            if (Is64())
                return LocalMachineKeyExists64("Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\{751EE164-9F12-4E57-ADB0-02D8F34A10AD}");
            else
                return LocalMachineKeyExists("Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\{50A0893D-47D8-48E0-A7E8-44BCD7E4422E}");
        }

        static bool InstallSQLNativeClient()
        {
            // msiexec /i installs the package and /q suppresses its UI. The path is quoted because
            // the working directory may contain spaces.
            Process exeProcess = Process.Start("msiexec", "/q /i \"" + m_prePathSQLN + "\"");
            exeProcess.WaitForExit();
            return exeProcess.ExitCode == 0;
        }

        static bool IsSQLManagementObjectsInstalled()
        {
            // Same pattern as the native client check, with a separate product key per
            // architecture.
            if (Is64())
                return LocalMachineKeyExists64("Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\{5677B005-B609-4B5B-9F3C-132BB085D3CF}");
            else
                return LocalMachineKeyExists("Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\{8B562F87-8385-4B95-A8C2-13C008872D6C}");
        }

        static bool InstallSQLManagementObjects()
        {
            Process exeProcess = Process.Start("msiexec", "/q /i \"" + m_prePathSMO + "\"");
            exeProcess.WaitForExit();
            return exeProcess.ExitCode == 0;
        }

        static bool DeployMSSqlBinaries()
        {
            // copy MSSQL files
            CopyFolder(m_prePathMSSQL + "\\Microsoft SQL Server", Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + "\\Microsoft SQL Server");
            // copy MSSQL registry keys
            Process exeProcess;

            // Lowercasing lets the replace match regardless of case, e.g. "C:\Windows\System32"
            // becomes "c:\windows\syswow64" on a 64-bit OS.
            string systemPath = Environment.GetFolderPath(Environment.SpecialFolder.System).ToLower();
            if(Is64())
                systemPath = systemPath.Replace("system32", "syswow64");
            Console.WriteLine("System path is: " + systemPath);

            if (Is64())
            {
                // /s imports the .reg file without prompting. The exit code is checked below, so a
                // failed import is reported.
                exeProcess = Process.Start(systemPath + "\\regedit.exe", "/s \"" + m_prePathMSSQL + "\\Microsoft SQL Server - x64.reg\"");
            }
            else
            {
                exeProcess = Process.Start(systemPath + "\\regedt32.exe", "/s \"" + m_prePathMSSQL + "\\Microsoft SQL Server - x86.reg\"");
            }          
            exeProcess.WaitForExit();
            // Stops before the GAC step when the registry import fails.
            if (exeProcess.ExitCode != 0)
                return false;

            // install mssql assemblies to gac
            exeProcess = Process.Start(m_prePathMSSQL + "\\gacinstall.exe", "\"" + m_prePathMSSQL + "\\Microsoft.SqlServer.InstApi.dll\"");
            exeProcess.WaitForExit();
            return exeProcess.ExitCode == 0;
        }

        static int Main(string[] args)
        {
            bool success = true;

            // Init paths
            InitPaths(Environment.CurrentDirectory);
            
            if (!IsVCRedistInstalled())
            {
                Console.WriteLine("Installing C Runtime.");
                success = InstallVCRedist();
                if (!success)
                {
                    Console.WriteLine("Error installing C Runtime!");
                    return -1;
                }
            }
            else
                Console.WriteLine("C Runtime is arleady installed.");
            
            // If the client is already installed, success keeps its true value from the C runtime
            // step, so the check below passes.
            if (!IsSQLNativeClientInstalled() )
            {
                Console.WriteLine("Installing SQL Native Client.");
                success = InstallSQLNativeClient();
            }
            else
                Console.WriteLine("SQL Native Client is arleady installed.");
            // Checked after the if/else so that a failed install reports the error and exits with
            // -1.
            if(!success)
            {
                Console.WriteLine("Error installing SQL Native Client!");
                return -1;
            }

            if (!IsSQLManagementObjectsInstalled())
            {
                Console.WriteLine("Installing SQL Management Objects.");
                success = InstallSQLManagementObjects();
            }
            else
                Console.WriteLine("SQL Management Objects is arleady installed.");
            if (!success)
            {
                Console.WriteLine("Error installing SQL Management Objects!");
                return -1;
            }

            // Every earlier failure has already returned, so success is true whenever control
            // reaches here.
            if (success)
            {
                Console.WriteLine("Deploying SQL binaries");
                if (!DeployMSSqlBinaries())
                {
                    Console.WriteLine("Error deploying SQL binaries!");
                    return -1;
                }
            }
            
            // Zero tells the caller that all prerequisites are present and the SQL binaries were
            // deployed.
            return 0;
        }
    }
}

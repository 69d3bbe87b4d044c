using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using EvtMgrs;

namespace ChecksEngine
{
    public partial class ChecksProcessor
    {
        /// <summary>
        /// A check whose body is a PowerShell script: the script runs with the computer as its first
        /// argument ($args[0]); each line it writes is a detail of the result. No output: the
        /// condition is not met (null); the script cannot run or fails: logged, null.
        /// </summary>
        protected CheckResults ExecutePSCheck(string computer, CheckInfo info, List<string> input)
        {
            try
            {
                ProcessStartInfo start = new ProcessStartInfo("powershell.exe",
                    "-NoProfile -NonInteractive -Command \"& {" + info.header.checkBody.Replace("\"", "\\\"") + "} '" + computer.Replace("'", "''") + "'\"");
                start.UseShellExecute = false;
                start.RedirectStandardOutput = true;
                start.RedirectStandardError = true;
                start.CreateNoWindow = true;
                using (Process process = Process.Start(start))
                {
                    string output = process.StandardOutput.ReadToEnd();
                    string error = process.StandardError.ReadToEnd();
                    process.WaitForExit();
                    if (process.ExitCode != 0)
                    {
                        LANDETROLog.LogError("ERROR: script check {0} on machine {1} failed ({2}): {3}", info.checkName, computer, process.ExitCode, error);
                        return null;
                    }
                    CheckResults res = null;
                    foreach (string line in output.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        if (res == null)
                        {
                            res = new CheckResults(info);
                            res.checkResult = 0;
                        }
                        res.resultDetails.Add(line);
                    }
                    return res;
                }
            }
            catch (Exception e)
            {
                LANDETROLog.LogError("ERROR: cannot run script check {0} on machine {1}: {2}", info.checkName, computer, e.Message);
                return null;
            }
        }

        /// <summary>
        /// Stores the results that raised something (null: condition not met) through the checks
        /// cache: check name -> result bits as 16 hex digits followed by the details, one a line,
        /// under the computer's group.
        /// </summary>
        protected void SaveChecksResultsToEvents(Hashtable checkResults)
        {
            Hashtable encoded = new Hashtable();
            foreach (DictionaryEntry entry in checkResults)
            {
                CheckResults res = entry.Value as CheckResults;
                if (res == null)
                    continue;
                encoded[entry.Key] = ((ulong)res.checkResult).ToString("X16") + string.Join("\n", res.resultDetails.ToArray());
            }
            if (encoded.Count == 0)
                return;

            string group = "";
            ComputersSettings.ComputersManager compMan = new ComputersSettings.ComputersManager();
            ComputersSettings.ComputerInfo compInfo = compMan.GetComputerByName(computer);
            if (compInfo != null)
            {
                ComputersSettings.ComputerGroupInfo groupInfo = compMan.GetGroup(compInfo.GroupId);
                if (groupInfo != null)
                    group = groupInfo.Name;
            }
            mgr.AddCheckResults(encoded, computer, group, DateTime.Now);
        }
    }
}

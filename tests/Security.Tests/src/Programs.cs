using System;
using System.Diagnostics;
using System.IO;

namespace Security.Tests
{
	/// <summary>Runs one of the built programs the way a user starts it: under Mono, from the program folder.</summary>
	internal static class Programs
	{
		public static string Folder
		{
			get { return Path.GetDirectoryName(typeof(Programs).Assembly.Location); }
		}

		public static string Run(string exe, int timeoutMs, params string[] args)
		{
			ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Path.Combine(Folder, exe) + "\" " + string.Join(" ", args));
			psi.UseShellExecute = false;
			psi.RedirectStandardOutput = true;
			psi.RedirectStandardError = true;
			psi.WorkingDirectory = Folder;
			psi.EnvironmentVariables["MONO_IOMAP"] = "all";
			using (Process p = Process.Start(psi))
			{
				string output = p.StandardOutput.ReadToEnd() + p.StandardError.ReadToEnd();
				if (!p.WaitForExit(timeoutMs))
				{
					p.Kill();
					throw new TimeoutException(exe + " did not end: " + output);
				}
				return output;
			}
		}
	}
}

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

		/// <summary>A copy of the program folder with its own Data folder, so that a run's settings stay its own.</summary>
		public static string Install()
		{
			string home = Path.Combine(Path.GetTempPath(), "install" + Guid.NewGuid().ToString("N"));
			CopyTree(Folder, home);
			// The settings as shipped (deploy/Data), not those that earlier runs left in the build's folder.
			Directory.Delete(Path.Combine(home, "Data"), true);
			CopyTree(Path.Combine(Folder, "..", "deploy", "Data"), Path.Combine(home, "Data"));
			return home;
		}

		private static void CopyTree(string from, string to)
		{
			Directory.CreateDirectory(to);
			foreach (string f in Directory.GetFiles(from))
				if (Array.IndexOf(new[] { ".dll", ".exe", ".config", ".xml", ".html", ".dep", ".dat", ".gif", ".mht" }, Path.GetExtension(f)) >= 0)
					File.Copy(f, Path.Combine(to, Path.GetFileName(f)));
			foreach (string d in Directory.GetDirectories(from))
				if (Path.GetFileName(d) != "DebugLogs")
					CopyTree(d, Path.Combine(to, Path.GetFileName(d)));
		}

		public static string Run(string exe, int timeoutMs, params string[] args)
		{
			int exitCode;
			return Run(Folder, exe, timeoutMs, out exitCode, args);
		}

		public static string Run(string folder, string exe, int timeoutMs, out int exitCode, params string[] args)
		{
			ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Path.Combine(folder, exe) + "\" " + string.Join(" ", args));
			psi.UseShellExecute = false;
			psi.RedirectStandardOutput = true;
			psi.RedirectStandardError = true;
			psi.WorkingDirectory = folder;
			psi.EnvironmentVariables["MONO_IOMAP"] = "all";
			using (Process p = Process.Start(psi))
			{
				string output = p.StandardOutput.ReadToEnd() + p.StandardError.ReadToEnd();
				if (!p.WaitForExit(timeoutMs))
				{
					p.Kill();
					throw new TimeoutException(exe + " did not end: " + output);
				}
				exitCode = p.ExitCode;
				return output;
			}
		}
	}
}

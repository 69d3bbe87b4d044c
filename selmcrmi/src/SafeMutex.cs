using System;
using System.IO;
using System.Text;
using System.Threading;

namespace selmcrmi
{
	/// <summary>
	/// A lock shared by every process of the product (a Windows named mutex in the original).
	/// Under Mono a named Mutex is private to its process, so the lock is a byte-range lock on a
	/// file in the temp folder (seen by other processes) plus a semaphore for this process's threads.
	/// </summary>
	public class SafeMutex
	{
		private readonly SemaphoreSlim local = new SemaphoreSlim(1, 1);
		private readonly string lockFile;
		private FileStream stream;

		public SafeMutex(string name)
		{
			StringBuilder sb = new StringBuilder();
			foreach (char c in name)
				sb.Append(char.IsLetterOrDigit(c) || c == '_' || c == '-' ? c : '_');
			lockFile = Path.Combine(Path.GetTempPath(), "selmcrmi_" + sb + ".lock");
		}

		public bool WaitOne()
		{
			local.Wait();
			try
			{
				FileStream fs = new FileStream(lockFile, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite | FileShare.Delete);
				while (true)
				{
					try
					{
						fs.Lock(0, 1);
						break;
					}
					catch (IOException)
					{
						Thread.Sleep(50);
					}
				}
				stream = fs;
			}
			catch (Exception ex)
			{
				// Without the file the lock still holds among this process's threads.
				LANDETROLog.LogWarning("SafeMutex {0}: {1}", lockFile, ex.Message);
			}
			return true;
		}

		public void Release()
		{
			FileStream fs = stream;
			stream = null;
			if (fs != null)
			{
				try { fs.Unlock(0, 1); }
				catch (Exception) { }
				fs.Close();
			}
			local.Release();
		}
	}
}

using System;
using System.IO;

namespace Security.Tests
{
	/// <summary>
	/// Runs test code in its own AppDomain over an installed copy of the program folder, so that the
	/// program's settings (its Data folder) and static state are that copy's alone.
	/// </summary>
	public sealed class InstalledDomain : IDisposable
	{
		private readonly AppDomain domain;
		public string Home { get; private set; }

		public InstalledDomain()
		{
			Home = Programs.Install();
			domain = AppDomain.CreateDomain("installed", null, new AppDomainSetup { ApplicationBase = Home });
		}

		public T Create<T>() where T : MarshalByRefObject
		{
			return (T)domain.CreateInstanceAndUnwrap(typeof(T).Assembly.FullName, typeof(T).FullName);
		}

		public void Dispose()
		{
			// Unloading runs the finalizers of the domain's objects; one that waits on the network
			// must not hold the test run, so the unload gets a minute.
			System.Threading.Thread unload = new System.Threading.Thread(() =>
			{
				try { AppDomain.Unload(domain); } catch (CannotUnloadAppDomainException) { }
			});
			unload.IsBackground = true;
			unload.Start();
			unload.Join(60000);
			try { Directory.Delete(Home, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
		}
	}
}

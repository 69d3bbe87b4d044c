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
			try { AppDomain.Unload(domain); } catch (CannotUnloadAppDomainException) { }
			try { Directory.Delete(Home, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
		}
	}
}

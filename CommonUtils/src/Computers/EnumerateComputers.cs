using System;
using System.Collections.Generic;

namespace CommonUtils.Computers
{
	/// <summary>
	/// Finds domains and computers. The network is not browsed here: the domain is the one this
	/// machine belongs to (its workgroup or domain name) and the computer found in it is this
	/// machine.
	/// </summary>
	public static class EnumerateComputers
	{
		/// <summary>
		/// Name of the domain or workgroup this machine belongs to.
		/// </summary>
		public static string GetJoinedDomain()
		{
			string domain = Environment.UserDomainName;
			return string.IsNullOrEmpty(domain) ? Environment.MachineName : domain;
		}

		/// <summary>
		/// Adds the domains found to the list (the joined domain, when not listed yet).
		/// </summary>
		public static void RetrieveDomains(List<Domain> domains)
		{
			string joined = GetJoinedDomain();
			foreach (Domain domain in domains)
			{
				if (string.Compare(domain.Name, joined, true) == 0)
					return;
			}
			Domain local = new Domain();
			local.Name = joined;
			domains.Add(local);
		}

		/// <summary>
		/// Adds the computers found in the domain to domain.Computers (this machine, for the
		/// joined domain), each once.
		/// </summary>
		public static void RetrieveComputers(Domain domain)
		{
			if (string.Compare(domain.Name, GetJoinedDomain(), true) != 0)
				return;
			foreach (Computer computer in domain.Computers)
			{
				if (string.Compare(computer.Name, Environment.MachineName, true) == 0)
					return;
			}
			Computer local = new Computer();
			local.Name = Environment.MachineName;
			domain.Computers.Add(local);
		}
	}
}

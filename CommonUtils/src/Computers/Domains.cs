using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace CommonUtils.Computers
{
	/// <summary>
	/// The domains and computers seen so far, kept in an XML file of the data folder
	/// (&lt;Domains&gt;&lt;Domain Name=".."&gt;&lt;Computer Name=".."/&gt;...).
	/// </summary>
	public class Domains : List<Domain>
	{
		/// <summary>
		/// Reads the file; a missing or unreadable file gives an empty list.
		/// </summary>
		public static Domains LoadFromFile(string path)
		{
			Domains domains = new Domains();
			try
			{
				if (!File.Exists(path))
					return domains;
				XmlDocument doc = new XmlDocument();
				doc.Load(path);
				foreach (XmlNode domainNode in doc.SelectNodes("/Domains/Domain"))
				{
					Domain domain = new Domain();
					domain.Name = domainNode.Attributes["Name"] != null ? domainNode.Attributes["Name"].Value : "";
					foreach (XmlNode computerNode in domainNode.SelectNodes("Computer"))
					{
						Computer computer = new Computer();
						computer.Name = computerNode.Attributes["Name"] != null ? computerNode.Attributes["Name"].Value : "";
						domain.Computers.Add(computer);
					}
					domains.Add(domain);
				}
			}
			catch (Exception ex)
			{
				LANDETROLog.LogException(ex);
			}
			return domains;
		}

		public void SaveToFile(string path)
		{
			try
			{
				XmlDocument doc = new XmlDocument();
				XmlElement root = doc.CreateElement("Domains");
				doc.AppendChild(root);
				foreach (Domain domain in this)
				{
					XmlElement domainElement = doc.CreateElement("Domain");
					domainElement.SetAttribute("Name", domain.Name);
					foreach (Computer computer in domain.Computers)
					{
						XmlElement computerElement = doc.CreateElement("Computer");
						computerElement.SetAttribute("Name", computer.Name);
						domainElement.AppendChild(computerElement);
					}
					root.AppendChild(domainElement);
				}
				doc.Save(path);
			}
			catch (Exception ex)
			{
				LANDETROLog.LogException(ex);
			}
		}

		/// <summary>
		/// The computers of every domain.
		/// </summary>
		public List<Computer> GetAllComputers()
		{
			List<Computer> computers = new List<Computer>();
			foreach (Domain domain in this)
				computers.AddRange(domain.Computers);
			return computers;
		}
	}
}

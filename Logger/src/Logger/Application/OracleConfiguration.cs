/*
 * Keeps per-group Oracle settings, each with a schedule interval and maintenance days, in a list
 * that is serialized to and from an XML file under the data folder. Adding and removing lock the
 * list, adding replaces any entry with the same group name, and SaveSettings holds the same lock
 * while serializing. LoadSettings returns null when the file cannot be read or parsed.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using System.Collections.Generic;

namespace Logger.Application
{

[Serializable]
public class OracleConfigurationSetting
{
	public string groupName;
	public int scheduleIntervalInMinutes;
    public int maintenanceInDays;

	public OracleConfigurationSetting()
	{
	}
}

[Serializable]
public class OracleConfigurationForServerGroups
{
	public List<OracleConfigurationSetting> settings = new List<OracleConfigurationSetting>();
	
	/// <summary>
	/// Removes the first entry with the same groupName before adding, so re-adding a group replaces
	/// its setting; the break is needed because removing inside foreach invalidates the enumerator.
	/// </summary>
	public void AddSettingForServer(OracleConfigurationSetting _setting)
	{
		lock(settings)
		{
			foreach(OracleConfigurationSetting setting in settings)
			{
				if (_setting.groupName == setting.groupName)
				{
					settings.Remove(setting);
					break;
				}
			}
			settings.Add(_setting);
		}
	}
	
	/// <summary>
	/// Removes only the first matching entry; an unknown group name changes nothing.
	/// </summary>
	public void RemoveSettingForGroup(string _groupName)
	{
		lock(settings)
		{
			foreach(OracleConfigurationSetting setting in settings)
			{
				if (_groupName == setting.groupName)
				{
					settings.Remove(setting);
					break;
				}
			}
		}
	}
	
	public void SaveSettings()
	{
		try
		{
			StreamWriter fileWriter = new StreamWriter(new selmcrmi.GlobalConfig().DataFolder + @"\Operational\OracleData\OracleSettings.xml");
			XmlSerializer xmlSerializer=new XmlSerializer(typeof(OracleConfigurationForServerGroups));
			
			lock(settings)
			{
				xmlSerializer.Serialize(fileWriter,this);
			}
			
			fileWriter.Close(); 
		}
		catch(Exception except)
		{
			Application.LANDETROLog.LogException(except);
		}
	}
	
	/// <summary>
	/// Deserializes the whole object from the file SaveSettings writes; any error is logged and
	/// null is returned, so callers must handle null.
	/// </summary>
	public static OracleConfigurationForServerGroups LoadSettings()
	{
		OracleConfigurationForServerGroups oracleConfigurationForServerGroups = null;
		try
		{
            StreamReader fileReader = new StreamReader(new selmcrmi.GlobalConfig().DataFolder + @"\Operational\OracleData\OracleSettings.xml");
			XmlSerializer xmlSerializer=new XmlSerializer(typeof(OracleConfigurationForServerGroups));
			oracleConfigurationForServerGroups = xmlSerializer.Deserialize(fileReader) as OracleConfigurationForServerGroups;
			fileReader.Close();
		}
		catch(Exception except)
		{
			Application.LANDETROLog.LogException(except);
		}
		
		return oracleConfigurationForServerGroups;
	}

}

}//Logger.Application

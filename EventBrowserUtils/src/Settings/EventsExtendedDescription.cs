/*
 * Loads toolcfg_masterevents.xml from the GlobalConfig data folder and builds a map from event id
 * to extended description text. Each event's text is its EventViewerMoreInformation text followed
 * by the legend texts that its own Legends/Table entries name. Those names are looked up in the
 * document-level legend table. The escapes %n, %r and %t become newline, carriage return and tab.
 * Errors are logged, and whatever was collected before the error is returned.
 */
using System;
using System.Collections.Generic;

using System.Xml;

namespace EventBrowserUtils.Settings
{
    public class EventsExtendedDescription
    {
        private XmlDocument xmlDoc;

        /// <summary>
        /// If GlobalConfig fails, xmlDoc stays null. The later SelectNodes calls then throw inside
        /// their own try blocks, and those methods return empty dictionaries.
        /// </summary>
        public EventsExtendedDescription()
        {
            try
            {
                selmcrmi.GlobalConfig myGlobalConfig = new selmcrmi.GlobalConfig();
                string path = myGlobalConfig.DataFolder + "\\toolcfg_masterevents.xml";
                xmlDoc = new XmlDocument();
                xmlDoc.Load(path);
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Exception: {0}", ex.Message);
            }
        }

        private Dictionary<string, string> GetLegendTable()
        {
            Dictionary<string, string> legendTable = new Dictionary<string, string>();

            try
            {
                XmlNodeList legendNodes = xmlDoc.SelectNodes("/EventPropertiesDatabase/Tables/Legends/Table");

                for (int i = 0; i < legendNodes.Count; i++)
                {
                    XmlNode tableNode = legendNodes[i];
                    XmlAttribute nameNode = (XmlAttribute)tableNode.Attributes.GetNamedItem("name");
                    XmlNode valueNode = tableNode.FirstChild;

                    // FirstChild.Value is the text content. A first child that is an element has a
                    // null Value and is skipped. A repeated name makes Add throw, which ends the
                    // loop with the entries gathered so far.
                    if ((valueNode != null) && (!string.IsNullOrEmpty(valueNode.Value)))
                    {
                        // For example, "a%nb" becomes "a", a newline, then "b".
                        string value = valueNode.Value.Replace("%n", "\n");
                        value = value.Replace("%r", "\r");
                        value = value.Replace("%t", "\t");
                        legendTable.Add(nameNode.Value, value);
                    }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Exception: {0}", ex.Message);
            }

            return legendTable;
        }

        public Dictionary<int, string> GetExtendedDescriptionList()
        {
            Dictionary<int, string> extDescriptionTable = new Dictionary<int, string>();

            try
            {
                Dictionary<string, string> legendTable = GetLegendTable();
                XmlNodeList eventNodeList = xmlDoc.SelectNodes("/EventPropertiesDatabase/EventLog/EventSource/EventProperties/Event");

                for (int i = 0; i < eventNodeList.Count; i++)
                {
                    string value = "";

                    
                    XmlNode eventNode = eventNodeList[i];
                    XmlAttribute eventIdNode = (XmlAttribute)eventNode.Attributes.GetNamedItem("id");

                    XmlNode viewerMoreInfoNode = eventNode.SelectSingleNode("EventViewerMoreInformation");
                    // An event with no EventViewerMoreInformation element gives null here, and the
                    // resulting exception ends the whole method with the events processed so far.
                    XmlNode viewerMoreInfoValueNode = viewerMoreInfoNode.FirstChild;

                    if ((viewerMoreInfoValueNode != null) && (!string.IsNullOrEmpty(viewerMoreInfoValueNode.Value)))
                    {
                        string moreInfoValue = viewerMoreInfoValueNode.Value.Replace("%n", "\n");
                        moreInfoValue = moreInfoValue.Replace("%r", "\r");
                        moreInfoValue = moreInfoValue.Replace("%t", "\t");
                        value = moreInfoValue.Trim() + "\n";
                    }
                    
                    XmlNodeList legendNodeList = eventNode.SelectNodes("Tables/Legends/Table");

                    // Writes one placeholder per legend table, in index order ("@0@@1@…"). The
                    // output order is therefore fixed by index, and each table's sequence_position
                    // chooses which placeholder it fills. With positions 1 then 0, the second
                    // table's text comes first.
                    for (int j = 0; j < legendNodeList.Count; j++)
                    {
                        value += "@" + j + "@";
                    }

                    for (int j = 0; j < legendNodeList.Count; j++)
                    {
                        XmlNode tableNode = legendNodeList[j];
                        XmlAttribute seqPositionNode = (XmlAttribute)tableNode.Attributes.GetNamedItem("sequence_position");
                        XmlNode valueNode = tableNode.FirstChild;
                        
                        // A known legend name is replaced by its trimmed text framed by newlines.
                        // An unknown name, or a table without text, removes the placeholder
                        // instead. A placeholder that no sequence_position names stays in the text
                        // as @n@.
                        if ((valueNode != null) && (legendTable.ContainsKey(valueNode.Value)))
                        {
                            value = value.Replace("@" + seqPositionNode.Value + "@", "\n" + legendTable[valueNode.Value].Trim() + "\n");
                        }
                        else
                        {
                            value = value.Replace("@" + seqPositionNode.Value + "@", "");
                        }
                    }
                    // An event with neither text nor legends gives an empty string and is left
                    // out. A duplicate or non-numeric id throws and ends the loop.
                    if (!string.IsNullOrEmpty(value))
                    {
                        extDescriptionTable.Add(int.Parse(eventIdNode.Value), value);
                    }                    
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Exception: {0}", ex.Message);
            }

            return extDescriptionTable;
        }
    }

    /// <summary>
    /// Plain pair of a Name and a Hash string with no behaviour of its own.
    /// </summary>
    public class ExtTag
    {
        private string name;
        private string hash;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string Hash
        {
            get { return hash; }
            set { hash = value; }
        }
    }
}

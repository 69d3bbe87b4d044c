/*
 * Turns LANguard scan results, carried as XML in an event description, into text and cache rows
 * for event 0. LANguardEvent is the XmlSerializer shape of a scan; GetComputer and GetExtendedTags
 * deserialize it, and GetExtendedTags flattens eight figures into numbered replacement strings
 * that fill the %1–%8 slots of the GetDescription template. The static AddImportantEvent reads
 * those numbered values back out of the extended tags and, through the shared GraphicsCacheMgr,
 * records one critical-event row per problem found, or a single row under the rule name when none
 * is found. Only event ID 0 is recognized, and only with category 0 where a category is taken.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using System.IO;
using ODBCModuleWrapper;

namespace EvtMgrs
{
    /// <summary>
    /// Public field names are the XML element names XmlSerializer reads; fields absent from the XML
    /// keep their initial values, such as computer 'N/A'.
    /// </summary>
    [Serializable]
    public class LANguardEvent
    {
        public int highVulnerabilities;
        public int mediumVulnerabilities;
        public int lowVulnerabilities;
        public int potentialVulnerabilities;
        public int missingServicePacks;
        public int missingPatches;
        /// <summary>
        /// Initialized, so the loop in GetExtendedTags has a list to walk even when the XML carries
        /// no vulnerabilities.
        /// </summary>
        public List<string> topTenVulnerabilities = new List<string>();
        public int openTCPDangerousPorts;
        public int openUDPDangerousPorts;
        public int passwordMinimunLength;
        public int passwordMinimumAge;
        public int passwordMaximumAge;
        public string passwordForceLogoff = "never force";
        public string passwordHistory = "no history";
        public int installedApplications;
        public int unauthorizedApplications;
        public int antivirusApplications;
        public int antivirusApplicationsUpToDate;
        public int successAudit;
        public int failureAudit;
        public string computer = "N/A";

        /// <summary>
        /// Sum of the four severity counts, e.g. 2 high, 3 medium, 0 low and 1 potential give 6;
        /// this becomes replacement string 01.
        /// </summary>
        public int GetNumberOfVulnerabilities()
        {
            return this.highVulnerabilities + this.mediumVulnerabilities + this.lowVulnerabilities + this.potentialVulnerabilities;
        }

        /// <summary>
        /// TCP plus UDP dangerous ports; this becomes replacement string 03.
        /// </summary>
        public int GetNumberOfDangerousPorts()
        {
            return this.openTCPDangerousPorts + this.openUDPDangerousPorts;
        }
    }

    public class LANguardMgr
    {
        /// <summary>
        /// Gets the category description for a certain event on LANguard.
        /// </summary>
        /// <param name="_eventID">Event ID to search.</param>
        /// <param name="_categoryNumber">Category number from event.</param>
        public string GetCategory(int _eventID, int _categoryNumber)
        {
            // Only event 0 with category 0 has a name; every other pair returns an empty string.
            switch (_eventID)
            {
                case 0:
                    if (_categoryNumber == 0)
                        return "Scan results";
                    break;
            }
            return "";
        }

        /// <summary>
        /// Gets the extended tags from a LANguard event.
        /// </summary>
        /// <param name="_eventID">Event ID to search.</param>
        /// <param name="_eventDescription">Serialized scan results.</param>
        /// <param name="_importantField">Receives the scanned computer.</param>
        /// <returns>Extended tags from the LANguard event.</returns>
        public string GetExtendedTags(int _eventID, string _eventDescription, ref string _importantField)
        {
            // Event 0 only: deserializes the scan, passes its computer back through
            // _importantField, and appends eight replacement strings numbered 01–08 in the order
            // of the %1–%8 placeholders in GetDescription. On a parse error the description is
            // logged, an empty string is returned and _importantField keeps its incoming value.
            switch (_eventID)
            {
                case 0:
                    {
                        try
                        {
                            StringReader serHandler = new StringReader(_eventDescription);
                            XmlSerializer serializer = new XmlSerializer(typeof(LANguardEvent));
                            LANguardEvent langev = (LANguardEvent)serializer.Deserialize(serHandler);
                            serHandler.Close();

                            _importantField = langev.computer;

                            StringBuilder sb = new StringBuilder();
                            // The number is padded to two digits, e.g. 1 becomes '01'; the same
                            // two-digit numbers appear in the markers AddImportantEvent searches
                            // for.
                            string index = String.Format("{0:D2}", 1);
                            LANDETROEventsMgr.AddReplacementString(sb, langev.GetNumberOfVulnerabilities().ToString(), index);
                            index = String.Format("{0:D2}", 2);
                            StringBuilder vulns = new StringBuilder();
                            // Names are joined with commas and no spaces, e.g. 'a' and 'b' give
                            // 'a,b'; an empty list gives an empty string for 02.
                            foreach (string s in langev.topTenVulnerabilities)
                            {
                                if (vulns.Length != 0)
                                    vulns.Append(",");
                                vulns.Append(s);
                            }
                            LANDETROEventsMgr.AddReplacementString(sb, vulns.ToString(), index);
                            index = String.Format("{0:D2}", 3);
                            LANDETROEventsMgr.AddReplacementString(sb, langev.GetNumberOfDangerousPorts().ToString(), index);
                            index = String.Format("{0:D2}", 4);
                            LANDETROEventsMgr.AddReplacementString(sb, langev.missingPatches.ToString(), index);
                            index = String.Format("{0:D2}", 5);
                            LANDETROEventsMgr.AddReplacementString(sb, langev.missingServicePacks.ToString(), index);
                            index = String.Format("{0:D2}", 6);
                            LANDETROEventsMgr.AddReplacementString(sb, langev.unauthorizedApplications.ToString(), index);
                            index = String.Format("{0:D2}", 7);
                            LANDETROEventsMgr.AddReplacementString(sb, langev.antivirusApplications.ToString(), index);
                            index = String.Format("{0:D2}", 8);
                            LANDETROEventsMgr.AddReplacementString(sb, langev.antivirusApplicationsUpToDate.ToString(), index);
                            return sb.ToString();
                        }
                        catch (Exception ex)
                        {
                            LANDETROLog.LogError("ERROR: unexpected error getting extended tags from {0}. Error: {1}, {2}", _eventDescription, ex.Message, ex.InnerException != null ? ex.InnerException.Message : "");
                        }
                        break;
                    }
            }
            return "";
        }

        /// <summary>
        /// Gets the description template for a certain event on LANguard.
        /// </summary>
        /// <param name="_eventID">Event ID to search.</param>
        /// <param name="_categoryNumber">Category number from event.</param>
        public string GetDescription(int _eventID, int _categoryNumber)
        {
            // The placeholders %1–%8 match replacement strings 01–08 built in GetExtendedTags;
            // e.g. %3 is the dangerous-port total and %8 the up-to-date antivirus count.
            switch (_eventID)
            {
                case 0:
                    if (_categoryNumber == 0)
                        return "LANguard scan has found:\r\n" +
                                "\t%1 vulnerabilities (%2)\r\n" +
                                "\t%3 dangerous open ports\r\n" +
                                "\t%4 missing patches\r\n" +
                                "\t%5 missing service packs\r\n" +
                                "\t%6 unauthorized applications\r\n" +
                                "\t%7 antivirus applications (%8 up to date)";
                    break;
            }
            return "";
        }

        /// <summary>
        /// Gets the computer from event description.
        /// </summary>
        /// <param name="_eventDescription">Event description.</param>
        /// <returns>Corresponding computer.</returns>
        public string GetComputer(string _eventDescription)
        {
            try
            {
                // Deserializes the whole scan only to read the computer; on failure it logs and
                // returns empty, while XML without a computer element gives 'N/A'.
                StringReader serHandler = new StringReader(_eventDescription);
                XmlSerializer serializer = new XmlSerializer(typeof(LANguardEvent));
                LANguardEvent langev = (LANguardEvent)serializer.Deserialize(serHandler);
                serHandler.Close();

                return langev.computer;
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("ERROR: unexpected error getting computer from {0}. Error: {1}, {2}", _eventDescription, ex.Message, ex.InnerException != null ? ex.InnerException.Message : "");
            }
            return "";
        }

        /// <summary>
        /// Adds a LANguard event to the cache.
        /// </summary>
        /// <param name="_eventID">Event ID.</param>
        /// <param name="_eventTime">Event time.</param>
        /// <param name="_computer">Computer that generated the event.</param>
        /// <param name="_ruleName">Name of rule that generated the event.</param>
        /// <param name="_tableSource">Table that's the source of the event.</param>
        /// <param name="_extTags">Extended tags containing event information.</param>
        /// <param name="_securityLevel">The security level in the source table.</param>
        public static bool AddImportantEvent(int _eventID, DateTime _eventTime, string _computer, string _ruleName, string _tableSource, string _extTags, int _securityLevel)
        {
            bool result = false;
            bool foundAtLeastOne = false;

            // Rows go into the GraphicsCacheMgr obtained from EvtManagers; when none is returned
            // nothing is recorded and false is returned.
            GraphicsCacheMgr gf = EvtManagers.GetGraphicsCacheMgr();
            if (gf == null)
            {
                return false;
            }

            try
            {
                // Only event 0 is handled; for any other ID no row is added and the result stays
                // false.
                switch (_eventID)
                {
                    case 0:
                        {
                            string input = _extTags;
                            string extTagFormat;
                            string val;
                            int offset = 0;
                            // Walks the markers '~01~%' through '~08~%' in order, each pass
                            // consuming the text up to and including its marker.
                            for (int i = 1; i <= 8; ++i)
                            {
                                extTagFormat = String.Format("~{0:D2}~%", i);
                                offset = input.IndexOf(extTagFormat);
                                // A marker at offset 0, or one that is not found, stops parsing
                                // with a warning; rows already added for earlier numbers stay.
                                if (offset > 0)
                                {
                                    // The value is the text before the marker minus its first
                                    // marker-length characters; e.g. the segment 'abcde7' before
                                    // '~01~%' (five characters) gives '7'.
                                    val = input.Substring(0, offset);
                                    input = input.Substring(offset + extTagFormat.Length);
                                    string newVal = val.Substring(extTagFormat.Length);
                                    // Number 2, the vulnerability list, is consumed but adds no
                                    // row.
                                    switch (i)
                                    {
                                        case 1:
                                            // Comparisons are on exact text, so for numbers 1 and
                                            // 3–6 only the string '0' counts as zero.
                                            if (newVal != "0")
                                            {
                                                gf.AddImportantEvent(_eventID, _eventTime, _computer, "Vulnerabilities found", _tableSource, _securityLevel);
                                                foundAtLeastOne = true;
                                            }
                                            break;
                                        case 3:
                                            if (newVal != "0")
                                            {
                                                gf.AddImportantEvent(_eventID, _eventTime, _computer, "Dangerous ports found", _tableSource, _securityLevel);
                                                foundAtLeastOne = true;
                                            }
                                            break;
                                        case 4:
                                            if (newVal != "0")
                                            {
                                                gf.AddImportantEvent(_eventID, _eventTime, _computer, "Missing patches found", _tableSource, _securityLevel);
                                                foundAtLeastOne = true;
                                            }
                                            break;
                                        case 5:
                                            if (newVal != "0")
                                            {
                                                gf.AddImportantEvent(_eventID, _eventTime, _computer, "Missing service packs found", _tableSource, _securityLevel);
                                                foundAtLeastOne = true;
                                            }
                                            break;
                                        case 6:
                                            if (newVal != "0")
                                            {
                                                gf.AddImportantEvent(_eventID, _eventTime, _computer, "Unauthorized applications found", _tableSource, _securityLevel);
                                                foundAtLeastOne = true;
                                            }
                                            break;
                                        case 7:
                                            // Antivirus numbers invert the test: a value of '0' is
                                            // the problem, e.g. number 7 equal to '0' records 'No
                                            // antivirus found'.
                                            if (newVal == "0")
                                            {
                                                gf.AddImportantEvent(_eventID, _eventTime, _computer, "No antivirus found", _tableSource, _securityLevel);
                                                foundAtLeastOne = true;
                                            }
                                            break;
                                        case 8:
                                            if (newVal == "0")
                                            {
                                                gf.AddImportantEvent(_eventID, _eventTime, _computer, "Antivirus not up to date", _tableSource, _securityLevel);
                                                foundAtLeastOne = true;
                                            }
                                            break;
                                    }
                                    continue;
                                }
                                LANDETROLog.LogWarning("Error parsing ext tags {0}", _extTags);
                                break;
                            }
                            // When no number flagged a problem, one row under the caller's rule
                            // name still records the scan.
                            if (!foundAtLeastOne)
                            {
                                gf.AddImportantEvent(_eventID, _eventTime, _computer, _ruleName, _tableSource, _securityLevel);
                            }
                            // True for event 0 even when parsing stopped early, as long as no
                            // exception was thrown.
                            result = true;
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("ERROR: unexpected adding important LANguard event from {0}. Error: {1}, {2}", _computer, ex.Message, ex.InnerException != null ? ex.InnerException.Message : "");
            }

            return result;
        }
    }
}

/*
 * Reads per-column default values from an XML settings file and maps between stored values and the
 * text shown to users, with type-aware matching for reverse lookups. The XML document is static:
 * the first instance loads it from the configured data folder, and every later instance reuses it,
 * whatever its log type. Each instance builds an XPath template for its log type, and every lookup
 * fills the column id and a child element name into that template before querying. Lookups catch
 * and log errors and fall back to the input value or to an empty result, while VerifyFieldValue
 * normalizes user input for each field type.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Data;
using selmcrmi;
using CommonUtils;
using EventBrowserUtils.Formatting;
using FiltersSettings = selmcrmi.FiltersSettings;
using DbStructure = selmcrmi.DbStructure;

namespace EventBrowserUtils.Settings
{
    /// <summary>
    /// IsMatchingValue relies on the IsDateMatch, IsTimeMatch, IsDateTimeMatch, IsNumericMatch and
    /// IsStringMatch helpers inherited from DefaultDataFormatter.
    /// </summary>
    public class FieldDefaultValues:DefaultDataFormatter
    {
        #region Constants

        /// <summary>
        /// Values of the logType attribute in the XML file, one for each log type handled by
        /// GetLogTypeString.
        /// </summary>
        private const string logTypeWindows = "WindowsEvents";
        private const string logTypeW3C = "W3C";
        private const string logTypeSyslog = "Syslog";
        private const string logTypeSQLServer = "SQLServer";
        private const string logTypeSNMPTraps = "SNMPTraps";
        private const string logTypeOracleAudit = "OracleAudit";

        #endregion

        #region Member Data
        /// <summary>
        /// Per-instance template, with {0} standing for the column id and {1} for the child element
        /// name.
        /// </summary>
        private string xPath;
        
        /// <summary>
        /// Shared by all instances; it is set only while it is still null, so it is loaded once and
        /// never reloaded while the process runs.
        /// </summary>
        private static System.Xml.XmlDocument xmlDoc;
        #endregion


        #region Constructors

        public FieldDefaultValues(DbStructure.LogType logType)
        {
            //Check if xml document is not already loaded
            if (xmlDoc == null)
            {
                //Get the root path of the application
                GlobalConfig gConfig = new GlobalConfig();
                // The file name is fixed and only the folder comes from GlobalConfig. A missing or
                // malformed file makes XmlDocument.Load throw out of the constructor.
                string configPath = gConfig.DataFolder + @"\" + @"toolcfg_defaultValues.xml";

                //load the document
                xmlDoc = new System.Xml.XmlDocument();
                xmlDoc.Load(configPath);
            }

            //Generate the xpath
            xPath = string.Format("EventsDefaultValues/EventLogType" + @"[@logType=""{0}""]/Column[@id=""{1}""]/{2}"
                , GetLogTypeString(logType)
                , @"{0}"
                , @"{1}");
        }


        //Get the log type as string
        private string GetLogTypeString(DbStructure.LogType logType)
        {
            // A log type without a case maps to an empty string, so the XPath matches only
            // EventLogType elements whose logType attribute is empty.
            switch (logType)
            {
                case DbStructure.LogType.WindowsEvents: return logTypeWindows;
                case DbStructure.LogType.W3C: return logTypeW3C;
                case DbStructure.LogType.Syslog: return logTypeSyslog;
                case DbStructure.LogType.SQLServer: return logTypeSQLServer;
                case DbStructure.LogType.SnmpTrap: return logTypeSNMPTraps;
                case DbStructure.LogType.OracleAudit: return logTypeOracleAudit;
                default: return "";
            }
        }

        //Check if the value matched to the field and that it should be equal or included in the event list
        private bool IsMatchingValue(string value1, string value2, FiltersSettings.FieldType fieldType, FiltersSettings.FieldOperator fieldOperator)
        {
            // Each typed comparison goes to the inherited match helper with the same final false
            // argument. Field types without a case never match.
            switch (fieldType)
            {
                case FiltersSettings.FieldType.Date:
                    return IsDateMatch(value1, value2, fieldOperator, false);
                case FiltersSettings.FieldType.Time:
                    return IsTimeMatch(value1, value2, fieldOperator, false);
                case FiltersSettings.FieldType.DateTime:
                    return IsDateTimeMatch(value1, value2, fieldOperator, false);
                case FiltersSettings.FieldType.Numeric:

                    return IsNumericMatch(value1, value2, fieldOperator, false);

                case FiltersSettings.FieldType.Text:

                    return IsStringMatch(value1, value2, fieldOperator, false);
                default:
                    return false;

            }            
        }

        #endregion

        #region Public Methods


        //Get all possible field values
        public Dictionary<string, string> GetDefaultValues(string fieldId)
        {
            Dictionary<string, string>  resultTable = new Dictionary<string, string>();
            try
            {

                // Each ColumnData element under the column adds one entry, keyed by its
                // DisplayValue text and holding its Value text.
                XmlNodeList list = xmlDoc.SelectNodes(string.Format(xPath, fieldId, "ColumnData"));

                for (int i = 0; i < list.Count; i++)
                {
                    XmlNode val = list[i].SelectSingleNode("Value").FirstChild;
                    XmlNode dispVal = list[i].SelectSingleNode("DisplayValue").FirstChild;

                    // Dictionary.Add throws on a repeated display value, and a ColumnData that
                    // lacks Value or DisplayValue throws on FirstChild. Both are caught below, so
                    // callers get whatever entries were read up to that point.
                    resultTable.Add(dispVal.Value, val.Value);
                }                
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Exception: {0}", ex.Message);
            }
            return resultTable;
        }

        public Dictionary<string, string> GetCategories(DataLayer dataLayer)
        {
            Dictionary<string, string> resultTable = new Dictionary<string, string>();           
            string queryString="SELECT DISTINCT CATEGORY FROM EVENTS";
            if (dataLayer != null)
            {
                
                // Category names come from the events table, not from the XML file, and serve as
                // both key and shown value. A null data layer or a null query result gives an
                // empty dictionary.
                DataTable queryResult = dataLayer.GetData(queryString);
                if (queryResult != null)
                {
                    for (int i = 0; i < queryResult.Rows.Count; i++)
                    {
                        DataRow row = queryResult.Rows[i];
                        // DISTINCT keeps Add from seeing duplicate keys. Rows with a NULL
                        // category are skipped.
                        if (row.IsNull("CATEGORY"))
                            continue;
                        // The casts expect the CATEGORY column to hold strings.
                        resultTable.Add((string)row["CATEGORY"], (string)row["CATEGORY"]);
                    }
                }
                
            }

            return resultTable;
        }

        //Get the display value 
        public string GetDisplayValue(string fieldId, string value)
        {
            try
            {
                XmlNodeList list = xmlDoc.SelectNodes(string.Format(xPath, fieldId, "ColumnData"));

                for (int i = 0; i < list.Count; i++)
                {
                    XmlNode val = list[i].SelectSingleNode("Value").FirstChild;
                    
                    // The stored value is compared ignoring case, so "error" finds an entry stored
                    // as "Error". The first matching ColumnData wins.
                    if(string.Compare(val.Value, value, true)==0)
                    {
                        XmlNode dispVal = list[i].SelectSingleNode("DisplayValue").FirstChild;
                        return dispVal.Value;                        
                    }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Exception: {0}", ex.Message);
            }

            // With no match, or after an error, the value passed in is returned unchanged, so
            // callers always get something to display.
            return value;
        }

        //verify if the display value is in the list and return the actual value from the database
        public string GetValue(string fieldId, string displayValue)
        {
            // Without a type or operator, the lookup uses a numeric equality match.
            return GetValue(fieldId, displayValue, FiltersSettings.FieldType.Numeric, FiltersSettings.FieldOperator.Equal);
        }

        public string GetValue(string fieldId, string displayValue, FiltersSettings.FieldType fieldType)
        {
            return GetValue(fieldId, displayValue, fieldType, FiltersSettings.FieldOperator.Equal);
        }

        /// <summary>
        /// Reverse lookup: the first ColumnData whose DisplayValue matches the user's text, under
        /// the given type and operator, supplies the stored Value.
        /// </summary>
        public string GetValue(string fieldId, string displayValue, FiltersSettings.FieldType fieldType, FiltersSettings.FieldOperator fieldOperator)
        {
            try
            {

                XmlNodeList list = xmlDoc.SelectNodes(string.Format(xPath, fieldId, "ColumnData"));

                for (int i = 0; i < list.Count; i++)
                {
                    XmlNode dispVal = list[i].SelectSingleNode("DisplayValue").FirstChild;

                    if (IsMatchingValue(dispVal.Value, displayValue, fieldType, fieldOperator))
                    {
                        XmlNode val = list[i].SelectSingleNode("Value").FirstChild;
                        return val.Value;
                    }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Exception: {0}", ex.Message);
            }
            // Without a match, the user's own text is returned as the value, so free input passes
            // straight through.
            return displayValue;
        }

        //Get a list with field values for a speciffic field
        public List<string> GetValues(string fieldId, string displayValue, FiltersSettings.FieldType fieldType, FiltersSettings.FieldOperator fieldOperator)
        {
            // Works like GetValue, but collects the stored Value of every matching entry in
            // document order.
            List<string> resultList = new List<string>();
            try
            {

                XmlNodeList list = xmlDoc.SelectNodes(string.Format(xPath, fieldId, "ColumnData"));

                for (int i = 0; i < list.Count; i++)
                {
                    XmlNode dispVal = list[i].SelectSingleNode("DisplayValue").FirstChild;

                    if (IsMatchingValue(dispVal.Value, displayValue, fieldType, fieldOperator))
                    {
                        XmlNode val = list[i].SelectSingleNode("Value").FirstChild;
                        resultList.Add(val.Value);
                    }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Exception: {0}", ex.Message);
            }

            // The list is never returned empty. With no matches, or after an error before any
            // value was collected, it holds the display value itself.
            if (resultList.Count == 0)
            {
                resultList.Add(displayValue);
            }

            return resultList;
        }

        //Verify if value is using correct format for the specified field type
        public string VerifyFieldValue(string value, FiltersSettings.FieldType fieldType)
        {
            DateTime result;
            int intResult;
            string returnValue;
            // An empty string means the value did not parse for its type; a non-empty result is
            // the text to use.
            switch (fieldType)
            {
                case FiltersSettings.FieldType.Date:
                    try
                    {
                        // Dates must match the current culture's short date pattern exactly. The
                        // input is returned as typed, not reformatted.
                        result = DateTime.ParseExact(value, "d", null);
                        returnValue = value;
                    }
                    catch
                    {
                        returnValue = "";
                    }
                    break;
                case FiltersSettings.FieldType.Time:
                    // Times and date-times accept any format DateTime.TryParse understands, and
                    // are rewritten in the current culture's long time format or general format.
                    if (!DateTime.TryParse(value, out result))
                        return "";
                    return result.ToLongTimeString();

                case FiltersSettings.FieldType.DateTime:
                    if (!DateTime.TryParse(value, out result))
                        return "";
                    return result.ToString();

                case FiltersSettings.FieldType.Numeric:

                    // Numbers are normalized through int, so " 42" and "+042" both come back as
                    // "42"; values outside the int range are rejected.
                    if (!int.TryParse(value, out intResult))
                        return "";
                    return intResult.ToString();

                default:
                    // Text and any other field type are returned as given.
                    return value;

            }

            // Reached only from the Date case, because every other case returns directly.
            return returnValue;
        }

        //Check if the field has default values
        public bool HasDefaultValues(string fieldId, out bool hasEditableValues)
        {
            hasEditableValues = false;
            // The presence of a HasEditableValues element is what marks a column as having default
            // values. Its text "1" makes them editable; any other text makes them read-only.
            XmlNode val = xmlDoc.SelectSingleNode(string.Format(xPath, fieldId, "HasEditableValues"));

            if (val != null)
            {
                hasEditableValues = val.FirstChild.Value.Equals("1") == true ? true : false;
                return true;
            }

            // No element means no defaults, and hasEditableValues stays false.
            return false;
        }

        #endregion
    }
}

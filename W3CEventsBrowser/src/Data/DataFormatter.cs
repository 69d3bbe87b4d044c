/*
 * Turns event DataRows into display text and row text colors for the W3C events browser.
 * FormatDescription builds the multi-line detail text: it calls FormatData for each column value,
 * takes an optional preamble from DescriptionsList and lists labelled extra fields through
 * FormatExtraFields. Extra fields are stored in one string as groups of the form @id@value~id~,
 * which FormatExtended and FormatExtraFields both parse. For colors, TextColorMatch returns the
 * color of the first matching filter in ColorFilters, which is kept sorted by Index. GetTextColor
 * only reads ColorsCache, so colors must be stored there before a row index is requested.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using EventBrowserUtils;
using EventBrowserUtils.Settings;
using selmcrmi.FiltersSettings;
using EventBrowserUtils.Formatting;

namespace W3CEventsBrowser.Data
{
    /// <summary>
    /// This class is in charge of formatting and returning data to the browser display
    /// </summary>
    public class DataFormatter : DefaultDataFormatter, IDescriptionFormatter
        , IDataFormatter, IStringField
    {
        /// <summary>
        /// Cache of Color per row to avoid computations each time we'll need the color
        /// </summary>
        private Color[] colorsCache; //used to keep track of colors filter to color entries (filter row with mathing colors)

        /// <summary>
        /// Created on first read by the ColorFilters getter, and re-sorted by Index whenever it is
        /// assigned.
        /// </summary>
        private List<Filter> colorFilters;

        /// <summary>
        /// That member represent the value can be returned by user define detail method
        /// </summary>
        private bool hasExtendedGroup;

        /// <summary>
        /// default value for Combo field where display string might be different from the numeric value
        /// </summary>
        private FieldDefaultValues defaultValues;

        /// <summary>
        /// Keyed by the row's W3CELF_ID text; each value is appended verbatim near the top of the
        /// detail text.
        /// </summary>
        private Dictionary<string, string> descriptionsList; //List of descriptions bound to their respective ID

        /// <summary>
        /// Maps an extra-field id to the label shown in the detail text. If it is null, the lookup
        /// throws, the exception is swallowed and no extra-field lines are produced.
        /// </summary>
        private Dictionary<string, string> extraFieldsList; //List of extra fields bound to their respective ID

        #region constructors
        /// <summary>
        /// Create a new data formatter, useful for fetching data from events
        /// </summary>
        /// <param name="rowsPerPage">max rows per page</param>
        public DataFormatter(int rowsPerPage)
        {
            // The cache holds one color per row of the current page, so valid indexes for
            // GetTextColor run from 0 to rowsPerPage - 1.
            this.colorsCache = new Color[rowsPerPage];
        }
        #endregion

        #region properties
        public List<Filter> ColorFilters
        {
            get
            {
                // TextColorMatch iterates through this property, so an unset list behaves as an
                // empty one (no filters, default color).
                if (this.colorFilters == null)
                {
                    this.colorFilters = new List<Filter>(); //to make sure there is a Filter pool
                }
                return this.colorFilters;
            }

            set
            {
                this.colorFilters = value;
                // The value must be non-null because it is sorted at once. The caller's list is
                // sorted in place, ascending by Index, so TextColorMatch tries lower-Index filters
                // first.
                this.colorFilters.Sort(CompareFilters); //Reordering the array in case the Filter's order changed (sort order)
            }
        }

        /// <summary>
        /// Cache of text colors per displayed row
        /// </summary>
        public Color[] ColorsCache
        {
            get { return colorsCache; }
            set { colorsCache = value; }
        }

        /// <summary>
        /// Whether an extended group is present
        /// </summary>
        public bool HasExtendedGroup
        {
            get { return hasExtendedGroup; }
            set { hasExtendedGroup = value; }
        }

        /// <summary>
        /// Supplies display strings for the coded PC_ALERT_LEVEL and IN_WORK_HOURS columns. If it
        /// is null, FormatData falls back to base formatting for those columns.
        /// </summary>
        public FieldDefaultValues DefaultValues
        {
            get { return defaultValues; }
            set { this.defaultValues = value; }
        }

        /// <summary>
        /// Descriptions list, used to simplify underlaying query.
        /// </summary>
        public Dictionary<string, string> DescriptionsList
        {
            get { return descriptionsList; }
            set { descriptionsList = value; }
        }

        /// <summary>
        /// Fields query, used to simplify underlaying query.
        /// </summary>
        public Dictionary<string, string> ExtraFieldsList
        {
            get { return extraFieldsList; }
            set { extraFieldsList = value; }
        }
        #endregion

        #region methods

        #region IDataFormatter
        /// <summary>
        /// Builds the detail text in this order: the colored alert header, the optional preamble,
        /// one "label&lt;tab&gt;value" line per standard column, the extra-field section and a
        /// trailing unicode marker.
        /// </summary>
        public override string FormatDescription(DataRow row)
        {
            StringBuilder descrBuilder = new StringBuilder();

            //Changing null or empty rulename into a proper label :
            string ruleName = "";
            // DBNull.ToString() yields an empty string, so a null rule name and an empty rule name
            // both get the N/A label.
            if (String.IsNullOrEmpty(row["RULE_NAME"].ToString()))
            {
                ruleName = W3CEventsBrowser.Properties.Resources.NA;
            }
            else
            {
                ruleName = row["RULE_NAME"].ToString();
            }
            //Formatting Alert Level:
            if (!String.IsNullOrEmpty(row["PC_ALERT_LEVEL"].ToString()))
            {
                // Braces in the alert text and rule name are doubled so that String.Format keeps
                // them literal; only the two {0} slots take the color name. For example, level 4
                // with display "High" and rule "R{1}" gives "@{0}@High: R{{1}}~{0}~", which
                // becomes "@redcolor@High: R{1}~redcolor~".
                String descriptionLink = "@{0}@" + (FormatData(row, "PC_ALERT_LEVEL") + ": " + ruleName).Replace("{", "{{").Replace("}", "}}") + "~{0}~";
                String strColoredAlert = row["PC_ALERT_LEVEL"].ToString();
                switch(strColoredAlert)
                {
                    case "0":
                        descriptionLink = String.Format(descriptionLink, "whitecolor");
                        break;
                    case "1":
                        descriptionLink = String.Format(descriptionLink, "greencolor");
                        break;
                    case "2":
                        descriptionLink = String.Format(descriptionLink, "yellowcolor");
                        break;
                    case "3":
                        descriptionLink = String.Format(descriptionLink, "orangecolor");
                        break;
                    case "4":
                        descriptionLink = String.Format(descriptionLink, "redcolor");
                        break;
                    case "5":
                        descriptionLink = String.Format(descriptionLink, "greycolor");
                        break;
                    default:
                        // An unrecognised level puts "{0}" back into both slots, so the markers
                        // read @{0}@ and ~{0}~, and the doubled braces in the text are collapsed
                        // back to single ones.
                        descriptionLink = String.Format(descriptionLink, "{0}");
                        break;
                }
                // No newline follows the header, so the preamble or the Date line starts on the
                // same line unless the preamble supplies a break.
                descrBuilder.AppendFormat("{0}", descriptionLink);
            }
            //ALL columns shown:
            if(descriptionsList != null && descriptionsList.ContainsKey(row["W3CELF_ID"].ToString()))
            {
                descrBuilder.AppendFormat("{0}", descriptionsList[row["W3CELF_ID"].ToString()]);
            }
            descrBuilder.AppendFormat("{0}\t\t{1}\n", W3CEventsBrowser.Properties.Resources.Date, FormatData(row, "DATE"));
            descrBuilder.AppendFormat("{0}\t\t{1}\n", W3CEventsBrowser.Properties.Resources.Time, FormatData(row, "TIME"));
            // The internal event id is written raw rather than through FormatData.
            descrBuilder.AppendFormat("{0}\t{1}\n", W3CEventsBrowser.Properties.Resources.InternalEventId, row["ESM_ID"].ToString());
            descrBuilder.AppendFormat("{0}\t{1}\n", W3CEventsBrowser.Properties.Resources.InWorkHours, FormatData(row, "IN_WORK_HOURS"));
            descrBuilder.AppendFormat("{0}\t\t{1}\n", W3CEventsBrowser.Properties.Resources.CIP, FormatData(row, "C-IP"));
            descrBuilder.AppendFormat("{0}\t{1}\n", W3CEventsBrowser.Properties.Resources.CSUSERNAME, FormatData(row, "CS-USERNAME"));
            descrBuilder.AppendFormat("{0}\t\t{1}\n", W3CEventsBrowser.Properties.Resources.SPORT, FormatData(row, "S-PORT"));
            descrBuilder.AppendFormat("{0}\t{1}\n", W3CEventsBrowser.Properties.Resources.CSMETHOD, FormatData(row, "CS-METHOD"));
            descrBuilder.AppendFormat("{0}\t{1}\n", W3CEventsBrowser.Properties.Resources.CSURISTEM, FormatData(row, "CS-URI-STEM"));
            descrBuilder.AppendFormat("{0}\t{1}\n", W3CEventsBrowser.Properties.Resources.CSURIQUERY, FormatData(row, "CS-URI-QUERY"));
            descrBuilder.AppendFormat("{0}\t{1}\n", W3CEventsBrowser.Properties.Resources.SCSTATUS, FormatData(row, "SC-STATUS"));
            descrBuilder.AppendFormat("{0}\t{1}\n", W3CEventsBrowser.Properties.Resources.CSUSERAGENT, FormatData(row, "Cs(User-Agent)"));
            //Not always displayed columns:
            String extraFields = FormatExtraFields(row["EXTRA_FIELDS"].ToString());
            if(!String.IsNullOrEmpty(extraFields))
            {
                descrBuilder.AppendFormat("\n{0}\n{1}", W3CEventsBrowser.Properties.Resources.ExtraFields, extraFields);
            }

            //Show a warning if database support do not support Unicode
            if (descrBuilder.ToString().Contains("???"))
            {
                descrBuilder.Append("\n");
                descrBuilder.Append("@showwarningunicode@");
            }

            return descrBuilder.ToString();
        }

        /// <summary>
        /// Formats five columns specially and passes every other column to the base formatter. Any
        /// exception, such as casting a DBNull DATE or TIME, or a null DefaultValues, also falls
        /// back to base.FormatData. Dates and times use the current culture's short date and long
        /// time formats.
        /// </summary>
        public override string FormatData(DataRow row, string columnId)
        {
            String localstr;
            try
            {
                switch (columnId)
                {
                    case "PC_ALERT_LEVEL":
                        localstr = defaultValues.GetDisplayValue(columnId, row["PC_ALERT_LEVEL"].ToString());
                        break;
                    case "DATE":
                        DateTime time = (DateTime)row["DATE"];
                        localstr = time.ToShortDateString();
                        break;
                    case "TIME":
                        localstr = ((DateTime)row["TIME"]).ToLongTimeString();
                        break;
                    case "IN_WORK_HOURS":
                        localstr = defaultValues.GetDisplayValue(columnId, row["IN_WORK_HOURS"].ToString());
                        break;
                    case "EXTRA_FIELDS":
                        // In the grid, extra fields appear as a compact comma-separated list of
                        // values with no labels.
                        localstr = FormatExtended((String)row["EXTRA_FIELDS"]);
                        break;
                    default:
                        return base.FormatData(row, columnId);
                }
            }
            catch
            {
                return base.FormatData(row, columnId);
            }
            return localstr;
        }

        public override string FormatData(DataRow row, ColumnHeaderItem column)
        {
            // Both overloads share the same column switch, keyed by the header's Id.
            return FormatData(row, column.Id);
        }

        public override int GetImage(DataRow row)
        {
            return base.GetImage(row);
        }

        /// <summary>
        /// The index is a row position within the cache (the page), not within the whole result
        /// set. An index outside the cache throws.
        /// </summary>
        public override Color GetTextColor(int idx)
        {
            return this.colorsCache[idx];
        }

        /// <summary>
        /// Extract and format a collection of fields
        /// </summary>
        /// <param name="extraFields">Extra fields Collection</param>
        /// <returns>formated Extra fields values</returns>
        public static String FormatExtended(String extraFields)
        {
            // Collects the non-empty values from @id@value~id~ groups, separated by ", ". For
            // example, "@a@x~a~@b@y~b~" (length 14) gives "x, y". Any exception, for example from
            // an empty or malformed string, is swallowed, and the values gathered so far are
            // returned.
            StringBuilder returnStr = new StringBuilder();
            try
            {
                bool flagEndProcess = false;
                int startIndex = 0, endIndex = 0;
                String extraFieldId = "", extraFieldValue = "";
                while (!flagEndProcess)
                {
                    // After a group, endIndex points at the '~' of its closing marker, so this
                    // finds the opening '@' of the next group.
                    startIndex = extraFields.IndexOf("@", endIndex);
                    endIndex = extraFields.IndexOf("@", startIndex + 1);
                    // The id is the text between the first two '@'. In the example above, the
                    // first pass reads "a" from positions 1 to 1.
                    extraFieldId = extraFields.Substring(startIndex + 1, (endIndex - startIndex - 1));
                    // The markers are searched again from the current group's opening '@', so a
                    // repeated id resolves to the group being read.
                    startIndex = extraFields.IndexOf("@" + extraFieldId + "@", startIndex);
                    endIndex = extraFields.IndexOf("~" + extraFieldId + "~", startIndex);
                    // The value lies between the end of @id@ and the start of ~id~. For "a":
                    // Substring(0 + 1 + 2, 4 - 0 - 1 - 2) gives Substring(3, 1), which is "x".
                    extraFieldValue = extraFields.Substring(startIndex + extraFieldId.Length + 2, endIndex - startIndex - extraFieldId.Length - 2);
                    // The separator is added only once something has been written, so skipped
                    // empty values never leave a leading or doubled comma.
                    if (returnStr.Length == 0)
                    {
                        if(!String.IsNullOrEmpty(extraFieldValue))
                        {
                            returnStr.AppendFormat("{0}", extraFieldValue);
                        }
                    }
                    else
                    {
                        if (!String.IsNullOrEmpty(extraFieldValue))
                        {
                            returnStr.AppendFormat(", {0}", extraFieldValue);
                        }
                    }
                    // Parsing stops only when the closing marker ends exactly at the end of the
                    // string. In the example, the second group's endIndex of 11 plus 1 + 2 equals
                    // the length of 14.
                    if ((endIndex + extraFieldId.Length + 2) == extraFields.Length)
                    {
                        flagEndProcess = true;
                    }
                }
            }
            catch{}
            return returnStr.ToString();
        }

        /// <summary>
        /// Extract and format a collection of fields
        /// </summary>
        /// <param name="extraFields">Extra fields Collection</param>
        /// <returns>formated Extra fields in readable format with field description</returns>
        private String FormatExtraFields(String extraFields)
        {
            // Parses the same group format as FormatExtended, but writes one "\tlabel:\tvalue\n"
            // line per group whose id is in ExtraFieldsList. Ids without a label are skipped,
            // while empty values still get a line. With {"a":"Host"}, "@a@x~a~" gives
            // "\tHost:\tx\n".
            StringBuilder returnStr = new StringBuilder();
            try
            {
                bool flagEndProcess = false;
                int startIndex = 0, endIndex = 0;
                String extraFieldId = "", extraFieldValue = "";
                while (!flagEndProcess)
                {
                    startIndex = extraFields.IndexOf("@", endIndex);
                    endIndex = extraFields.IndexOf("@", startIndex + 1);
                    extraFieldId = extraFields.Substring(startIndex + 1, (endIndex - startIndex - 1));
                    startIndex = extraFields.IndexOf("@" + extraFieldId + "@", startIndex);
                    endIndex = extraFields.IndexOf("~" + extraFieldId + "~", startIndex);
                    extraFieldValue = extraFields.Substring(startIndex + extraFieldId.Length + 2, endIndex - startIndex - extraFieldId.Length - 2);
                    if (extraFields != null)
                        if(extraFieldsList.ContainsKey(extraFieldId))
                            if(extraFieldValue != null)
                                returnStr.AppendFormat("\t{0}:\t{1}\n", extraFieldsList[extraFieldId], extraFieldValue);
                    if ((endIndex + extraFieldId.Length + 2) == extraFields.Length)
                    {
                        flagEndProcess = true;
                    }
                }
            }
            catch{}
            return returnStr.ToString();
        }

        /// <summary>
        /// provides the event text color
        /// </summary>
        /// <param name="row">event to process</param>
        /// <returns>A color</returns>
        public Color TextColorMatch(DataRow row)
        {
            // The first matching filter wins; because the list is sorted, that is the one with the
            // lowest Index. Filter.Color is read as a packed ARGB integer.
            for (int i = 0; i < ColorFilters.Count; i++)
            {
                if (IsMatchingFilter(ColorFilters[i], row))
                {
                    return Color.FromArgb(ColorFilters[i].Color);
                }
            }
            // Rows that match no filter, including when there are no filters at all, keep the
            // system window-text color.
            return SystemColors.WindowText;
        }

        /// <summary>
        /// Check if filter match row
        /// </summary>
        /// <param name="filter">Filter to check</param>
        /// <param name="row">event to test</param>
        /// <returns>true if the row match the condition</returns>
        private bool IsMatchingFilter(Filter filter, DataRow row)
        {
            // A filter's lines are combined with OR: the first line that matches ends the loop
            // with true. A filter with no lines yields false. A field type not handled by the
            // switch leaves isMatching false, so that line never matches.
            try
            {
                bool isMatching = false;
                for (int i = 0; i < filter.Lines.Count; i++)
                {
                    FilterLine line = filter.Lines.Lines[i];
                    // A column name that the row lacks throws. The catch below then treats the
                    // whole filter as not matching.
                    object ruleField = row[line.SqlFieldName];
                    switch (line.FieldType)
                    {
                        case FieldType.Date:
                            isMatching = IsDateMatch(ruleField, line.Value, line.FieldOperator, line.NotOperator);
                            break;
                        case FieldType.Time:
                            isMatching = IsTimeMatch(ruleField, line.Value, line.FieldOperator, line.NotOperator);
                            break;
                        case FieldType.DateTime:
                            isMatching = IsDateTimeMatch(ruleField, line.Value, line.FieldOperator, line.NotOperator);
                            break;
                        case FieldType.Numeric:
                            isMatching = IsNumericMatch(ruleField, line.Value, line.FieldOperator, line.NotOperator);
                            break;
                        case FieldType.String:
                            isMatching = IsStringMatch(ruleField, line.Value, line.FieldOperator, line.NotOperator);
                            break;
                    }
                    if (isMatching)
                    {
                        break;
                    }
                }
                return isMatching;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Orders filters by ascending Index. List.Sort is not stable, so filters with equal Index
        /// may end up in either order.
        /// </summary>
        private int CompareFilters(Filter x, Filter y)
        {
            if (x.Index == y.Index)
            {
                return 0;
            }
            if (x.Index < y.Index)
            {
                return -1;
            }
            return 1;
        }
        #endregion

        #region IStringField Members

        /// <summary>
        /// Reports DATE, TIME, S-PORT and SC-STATUS as non-string fields. Every other name,
        /// including unknown ones, is reported as a string field.
        /// </summary>
        public Boolean IsStringField(string fieldName)
        {
            switch (fieldName)
            {
                case "DATE":
                    return false;

                case "TIME":
                    return false;

                case "S-PORT":
                    return false;

                case "SC-STATUS":
                    return false;
            }
            return true;
        }

        #endregion
        #endregion
    }
}

/*
 * Turns event rows from a DataTable into display text for an event browser: grid cell strings, a
 * multi-line detail description, an XML rendering, row icons and per-row text colours. Extended
 * fields live in a packed tag string, either EXT_TAGS or REL_EXT_TAGS when HasExtendedGroup is
 * set, whose entries look like "%@ID@value~ID~%". FormatExtended and ParseDescription both pull
 * values out of that format. The description and XML output depend on the DescriptionsList and
 * ExtDescriptionsList lookups, and FormatData depends on DefaultValues; all three are assigned
 * from outside after construction. Colour filters are kept sorted by Index, so TextColorMatch
 * returns the first match in that order.
 */
using System;
using System.Data;
using System.Drawing;
using System.Collections.Generic;
using System.Text;

using EventBrowserUtils;
using EventBrowserUtils.Formatting;

using selmcrmi.FiltersSettings;

using selmcrmi;
using selmcrmi.DbStructure;
using WindowsEventsBrowser.Properties;

using EventBrowserUtils.Settings;

namespace WindowsEventsBrowser
{
    public class DataFormatter : DefaultDataFormatter, IDescriptionFormatter, IDataFormatter, IStringField
    {
       
        /// <summary>
        /// The colour cache gets one slot per visible grid row. GetTextColor indexes it directly,
        /// so row indexes must stay below rowsPerPage unless ColorsCache is replaced.
        /// </summary>
        public DataFormatter(int rowsPerPage)
        {
            colorsCache = new Color[rowsPerPage];
        }

        #region DescItem class
        /// <summary>
        /// Pairs the text that FormatDescription uses (Description) with the event data template
        /// that FormatXmlDataDescription uses (Template). DescriptionsList keys these items by
        /// DESCRIPTION_ID.
        /// </summary>
        public class DescriptionItem
        {
            string description;
            string template;
            public string Description
            {
                get { return description; }
                set { description = value; }
            }
            public string Template
            {
                get { return template; }
                set { template = value; }
            }
        }
        #endregion

        #region Parameters

        List<Filter> colorFilters;
        /// <summary>
        /// Reading creates an empty list on demand, so TextColorMatch can loop without a null
        /// check. Assigning sorts the given list in place by Filter.Index.
        /// </summary>
        public List<Filter> ColorFilters
        {
            get
            {
                if (colorFilters == null)
                {
                    colorFilters = new List<Filter>();
                }
                return colorFilters;
            }
            set
            {
                colorFilters = value;
                colorFilters.Sort(CompareFilters);
            }
        }


        Color[] colorsCache;
        public Color[] ColorsCache
        {
            get { return colorsCache; }
            set { colorsCache = value; }
        }

        /// <summary>
        /// When true, the description, XML and extended-column methods read extended tags from
        /// REL_EXT_TAGS instead of EXT_TAGS.
        /// </summary>
        bool hasExtendedGroup;
        public bool HasExtendedGroup
        {
            get { return hasExtendedGroup; }
            set { hasExtendedGroup = value; }
        }

        FieldDefaultValues defaultValues;
        public FieldDefaultValues DefaultValues
        {
            get { return defaultValues; }
            set { defaultValues = value; }
        }

        /// <summary>
        /// Keyed by DESCRIPTION_ID. When the dictionary is null or the key is missing, the row gets
        /// no template description and an empty XML template.
        /// </summary>
        Dictionary<int, DescriptionItem> descriptionsList;
        public Dictionary<int, DescriptionItem> DescriptionsList
        {
            get
            {
                return descriptionsList;
            }
            set
            {
                descriptionsList = value;
            }
        }

        /// <summary>
        /// Keyed by EVENTID. The text may contain [*EVENT_USERNAME*] and [*EVENT_SOURCECOMPUTER*]
        /// markers; FormatDescription swaps these for the row's formatted values before it fills
        /// the numbered placeholders.
        /// </summary>
        Dictionary<int, string> extDescriptionsList;
        public Dictionary<int, string> ExtDescriptionsList
        {
            get
            {
                return extDescriptionsList;
            }
            set
            {
                extDescriptionsList = value;
            }
        }

        /// <summary>
        /// Only LOG_NAME formatting depends on this: the display value is looked up only for RTLOG.
        /// </summary>
        LogType selectedLog = LogType.SECURITY;
        public LogType SelectedLog
        {
            get { return selectedLog; }
            set { selectedLog = value; }
        }

        #endregion

        #region Methods


        /// <summary>
        /// Builds the detail pane text in this order: an optional coloured alert header, a
        /// tab-aligned block of origin fields, the template and extended descriptions when present,
        /// and an online lookup line. Markers wrapped in '@' and '~' stay in the text for whatever
        /// renders it.
        /// </summary>
        public override string FormatDescription(DataRow row)
        {
            StringBuilder sb = new StringBuilder();
            string simpleDesc = "";
            string extDesc = "";

            // Get description from template
            if (descriptionsList != null && descriptionsList.ContainsKey((int)row["DESCRIPTION_ID"]))
            {
                simpleDesc = descriptionsList[(int)row["DESCRIPTION_ID"]].Description;
                // Both descriptions fill %1, %2 and so on from the row's packed tags by position.
                // ParseDescription also normalizes line breaks and tabs first.
                simpleDesc = ParseDescription(simpleDesc, hasExtendedGroup ? (string)row["REL_EXT_TAGS"] : (string)row["EXT_TAGS"]).Trim();
            }

            //Get description from event info file
            if (extDescriptionsList != null && extDescriptionsList.ContainsKey((int)row["EVENTID"]))
            {
                extDesc = extDescriptionsList[(int)row["EVENTID"]];

                extDesc = extDesc.Replace("[*EVENT_USERNAME*]", FormatData(row, "USERNAME"));
                extDesc = extDesc.Replace("[*EVENT_SOURCECOMPUTER*]", FormatData(row, "COMPUTER"));

                extDesc = ParseDescription(extDesc, hasExtendedGroup ? (string)row["REL_EXT_TAGS"] : (string)row["EXT_TAGS"]).Trim();
            }

            string rule;
            // ToString on DBNull gives an empty string, so a null rule name and an empty one both
            // show the NA resource.
            if (string.IsNullOrEmpty(row["RULE_NAME"].ToString()))
            {
                rule = Resources.NA;
            }
            else
            {
                rule = (string)row["RULE_NAME"].ToString();
            }
            // Alert level icon and rule name
            if (!string.IsNullOrEmpty(row["PC_ALERT_LEVEL"].ToString()))
            {
                // The header is wrapped as @{0}@text~{0}~ and then passed to string.Format, so
                // braces in the level text or rule name are doubled to stay literal. Example:
                // level "2" with rule "Logon" gives "@yellowcolor@<level text>:
                // Logon~yellowcolor~".
                string s = "@{0}@" + (FormatData(row, "PC_ALERT_LEVEL") + ": " + rule).Replace("{", "{{").Replace("}", "}}") + "~{0}~";
                string level = row["PC_ALERT_LEVEL"].ToString();

                switch (level)
                {
                    case "0":
                        s = string.Format(s, "whitecolor");
                        break;
                    case "1":
                        s = string.Format(s, "greencolor");
                        break;
                    case "2":
                        s = string.Format(s, "yellowcolor");
                        break;
                    case "3":
                        s = string.Format(s, "orangecolor");
                        break;
                    case "4":
                        s = string.Format(s, "redcolor");
                        break;
                    case "5":
                        s = string.Format(s, "greycolor");
                        break;
                    default:
                        // An unknown level keeps a literal "{0}" in both markers.
                        s = string.Format(s, "{0}");
                        break;
                }

                sb.AppendFormat("{0}", s);
            }

            sb.AppendFormat("{0}\n", Resources.EventOriginDetails);
            sb.AppendFormat("\t{0}\t\t{1}\n", Resources.Date, FormatData(row, "EVENT_DATE"));

            sb.AppendFormat("\t{0}\t\t{1}\n", Resources.Time, FormatData(row, "EVENT_TIME"));
            sb.AppendFormat("\t{0}\t\t{1}\n", Resources.Type, FormatData(row, "TYPE"));
            sb.AppendFormat("\t{0}\t{1}\n", Resources.Username, FormatData(row, "USERNAME"));
            sb.AppendFormat("\t{0}\t{1}\n", Resources.Computer, FormatData(row, "COMPUTER"));
            sb.AppendFormat("\t{0}\t\t{1}\n", Resources.Source, FormatData(row, "SOURCE"));
            sb.AppendFormat("\t{0}\t\t{1}\n", Resources.Category, FormatData(row, "CATEGORY"));
            sb.AppendFormat("\t{0}\t\t{1}\n", Resources.EventId, FormatData(row, "EVENTID"));
            sb.AppendFormat("\t{0}\t{1}\n", Resources.InternalEventId, FormatData(row, "SELMID"));
            sb.AppendFormat("\t{0}\t{1}\n", Resources.InWorkHours, FormatData(row, "IN_WORK_HOURS"));
            sb.AppendFormat("\n{0} {1}\n", Resources.EventRefersAdmin, FormatData(row, "OPCODE"));

            if (!string.IsNullOrEmpty(simpleDesc))
            {
                sb.AppendFormat("\n{0}\n", simpleDesc);
            }
            if (!string.IsNullOrEmpty(extDesc))
            {
                sb.AppendFormat("\n{0}\n{1}\n", Resources.MoreInformationAboutEvent, extDesc);
            }
            sb.AppendFormat("\n{0}\n", Resources.OnlineInformationAboutEvent);
            // Resources.EventIdSite is a format string that takes the event id and the source
            // name; spaces in the source are turned into '+'.
            sb.AppendFormat(Resources.EventIdSite,
                FormatData(row, "EVENTID"),
                FormatData(row, "SOURCE").Replace(" ", "+"));

            sb.AppendFormat("\n");

            // A "???" anywhere in the finished text appends a warning marker at the end.
            if (sb.ToString().Contains("???"))
            {
                sb.Append("\n@showwarningunicode@");
            }

            return sb.ToString();
        }

        #region event xml parser

        /// <summary>
        /// Collects the system tags, the source, the extended tag string and the template for the
        /// row's DESCRIPTION_ID, then hands them to XMLComposer.GetXML. Null columns become empty
        /// strings. Any exception is logged, and the method then returns an empty string.
        /// </summary>
        public override string FormatXmlDataDescription(DataRow row)
        {
            string rslt = "";

            try
            {
                string sys_tags = "";
                string source = "";
                string strExtTags = "";
                string eventTemplate = "";

                if (!row.IsNull("SYS_TAGS"))
                {
                    sys_tags = row["SYS_TAGS"] as string;
                }

                if (!row.IsNull("SOURCE"))
                {
                    source = row["SOURCE"] as string;
                }

                // Only the column chosen by HasExtendedGroup is read. If that column is null, the
                // tags stay empty even when the other column has data.
                if (hasExtendedGroup && !row.IsNull("REL_EXT_TAGS"))
                {
                    strExtTags = row["REL_EXT_TAGS"] as string;
                    strExtTags = strExtTags.Trim();
                }
                else if (!hasExtendedGroup && !row.IsNull("EXT_TAGS"))
                {
                    strExtTags = row["EXT_TAGS"] as string;
                    strExtTags = strExtTags.Trim();
                 
                }

                if (descriptionsList != null && descriptionsList.ContainsKey((int)row["DESCRIPTION_ID"]))
                {
                    eventTemplate = descriptionsList[(int)row["DESCRIPTION_ID"]].Template;
                }

                rslt = XMLComposer.GetXML(sys_tags, source, strExtTags, eventTemplate);

            }
            catch (Exception e)
            {
                LANDETROLog.LogError("Exception: {0}", e.Message);
            }



            return rslt;
        }
        #endregion

        /// <summary>
        /// Format any value suitable for showing in output grid.
        /// </summary>
        /// <param name="row">Event record</param>
        /// <param name="columnId">Input data columnId</param>
        /// <returns>Formated string data</returns>
        public override string FormatData(DataRow row, string columnId)
        {
            // Any exception in the special cases, such as a failed cast or an unset DefaultValues,
            // is swallowed, and the value falls through to the base formatter.
            try
            {
                switch (columnId)
                {
                    case "TYPE":
                        return defaultValues.GetDisplayValue(columnId, row["TYPE"].ToString());
                        
                    case "PC_ALERT_LEVEL":
                        return defaultValues.GetDisplayValue(columnId, row["PC_ALERT_LEVEL"].ToString());
        
                    case "EVENT_DATE":
                        // EVENT_DATE and EVENT_TIME are both read as DateTime. Only the short date
                        // or the long time is shown, each formatted with the current culture.
                        DateTime dt = (DateTime)(row["EVENT_DATE"]);
                        return dt.ToShortDateString();

                    case "EVENT_TIME":
                        return ((DateTime)(row["EVENT_TIME"])).ToLongTimeString();
                        
                    case "IN_WORK_HOURS":
                        return defaultValues.GetDisplayValue(columnId, row["IN_WORK_HOURS"].ToString());

                    case "OPCODE":
                        // OPCODE shows yes only when its text is exactly "1". Any other value,
                        // including null, shows no.
                        return row["OPCODE"].ToString() == "1" ? Resources.YesString : Resources.NoString;

                    case "LOG_NAME":
                        if (SelectedLog == LogType.RTLOG)
                        {
                            return defaultValues.GetDisplayValue(columnId, (string)row["LOG_NAME"]);
                        }
                        else
                        {
                            // For every log other than RTLOG, LOG_NAME is formatted by the base
                            // class.
                            break;
                        }


                    default:
                        break;
                }
            }
            catch
            {
            }

            return base.FormatData(row, columnId);
        }
        /// <summary>
        /// Format any value suitable for showing in output grid.
        /// </summary>
        /// <param name="row">Event record</param>
        /// <param name="column">Input data column</param>
        /// <returns></returns>
        public override string FormatData(DataRow row, ColumnHeaderItem column)
        {
            // Extended columns are not table columns: their value is cut out of the packed tag
            // string by column id, with line breaks and tabs flattened to spaces. A missing entry
            // yields null.
            if (!column.IsExtended)
            {
                return FormatData(row, column.Id);
            }
            else
            {
                if (!hasExtendedGroup)
                {
                    return FormatExtended(row["EXT_TAGS"] as string ?? "", column.Id);
                }
                else
                {
                    return FormatExtended(row["REL_EXT_TAGS"] as string ?? "", column.Id);
                }
            }
        }

        /// <summary>
        /// TYPE values are the event type flags that the collector stores (1 error, 2 warning,
        /// 4 information, 8 and 16 audits); 0 shows the error icon too.
        /// </summary>
        public override int GetImage(DataRow row)
        {
            int ntype = (int)row["TYPE"];

            // Values other than the listed flags use the base class icon.
            switch (ntype)
            {
                case 0:
                    return (int)Image.Error;

                case 1:
                    return (int)Image.Error;

                case 2:
                    return (int)Image.Warning;

                case 4:
                    return (int)Image.Information;

                case 8:
                    return (int)Image.AuditSuccess;

                case 16:
                    return (int)Image.AuditFailure;

                default:
                    return base.GetImage(row);
            }
        }

        public override Color GetTextColor(int idx)
        {
            // Cache entries are Color.Empty until colours are stored into ColorsCache.
            return colorsCache[idx];
        }

        /// <summary>
        /// Takes one piece left after splitting on "%@", e.g. "01@abc~01~%". It returns the text
        /// between the first '@' and the closing "~01~%". Trace: idx=2 and the end marker starts at
        /// 6 of 11, so end_tag_index becomes 5 and Substring(3, 3) gives "abc". The result is empty
        /// when there is no '@' after position 0 or no matching end marker.
        /// </summary>
        private string GetExtTagValue(string tag)
        {
            string rslt = "";
            int idx = tag.IndexOf("@");

            if (idx > 0)
            {
                string end_term = string.Format("~{0}~%", tag.Substring(0, idx));
                int end_tag_index = tag.IndexOf(end_term);

                if (end_tag_index > 0)
                {
                    end_tag_index = tag.Length - end_tag_index;
                    rslt = tag.Substring(idx + 1, tag.Length - idx - end_tag_index - 1);
                }
            }
            return rslt;
        }

        private string ParseDescription(string description, string tags)
        {
            try
            {
                description = description.Replace("%n", "");
                description = description.Replace("%r", "");
                description = description.Replace("%0", "\n");
                description = description.Replace("%t", "\t");
                // The doubled CRLF is collapsed before single CRLFs are converted, so a blank line
                // becomes a single line break.
                description = description.Replace("\r\n\r\n", "\n");
                description = description.Replace("\r\n", "\n");
                description = description.Replace("\r", "");

                string rslt = description;

                // Splitting on "%@" leaves one piece per tag, in stored order. The i-th piece
                // fills placeholder %i, whatever its id.
                string[] tgs = tags.Split(new string[] { "%@", "%~" }, StringSplitOptions.RemoveEmptyEntries);

                // Counts down so %10 is replaced before %1; counting up, %1 would also consume the
                // start of %10.
                for (int i = tgs.Length; i > 0; i--)
                {
                    rslt = rslt.Replace("%" + i, GetExtTagValue(tgs[i - 1]));
                }

                return rslt;
            }
            catch (Exception e)
            {
                // On failure, the text comes back with the normalization steps that already ran,
                // but with no placeholders filled.
                LANDETROLog.LogWarning("Exception: {0}", e.Message);
                return description;
            }
        }


        /// <summary>
        /// Format data from extended EXT_TAGS field
        /// </summary>
        /// <param name="extTags">Data from EXT_TAGS field</param>
        /// <param name="columnId">Needed column Id</param>
        public static string FormatExtended(string extTags, string columnId)
        {
            return FormatExtended(extTags, columnId, true);
        }
        /// <summary>
        /// Format data from extended EXT_TAGS field
        /// </summary>
        /// <param name="extTags">Data from EXT_TAGS field</param>
        /// <param name="id">Needed column Id</param>
        /// <param name="trim">If false then we keep line endings</param>
        public static string FormatExtended(string extTags, string id, bool trim)
        {
            // Entries are delimited as "%@ID@value~ID~%", and the value between the delimiters is
            // trimmed. Example: "%@User@ bob ~User~%" with id "User" gives "bob". The result is
            // null when either delimiter is missing.
            string start = string.Format("%@{0}@", id);
            string end = string.Format("~{0}~%", id);

            int b = extTags.IndexOf(start);
            int e = extTags.IndexOf(end);

            if (b != -1 && e != -1)
            {
                b += start.Length;
                string rslt = extTags.Substring(b, e - b).Trim();
                // With trim, line breaks and tabs become spaces so the value fits one grid cell.
                // Filter matching passes false to compare against the original text.
                if (trim)
                {
                    rslt = rslt.Replace("\n", " ");
                    rslt = rslt.Replace("\r", " ");
                    rslt = rslt.Replace("\t", " ");
                }
                return rslt;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Check if this row matches coloring filter
        /// </summary>
        /// <param name="row">Row of data</param>
        /// <returns>Color</returns>
        public Color TextColorMatch(DataRow row)
        {
            // Filters are checked in Index order, and the first match decides the colour. When no
            // filter matches, the system window text colour is returned.
            for (int i = 0; i < ColorFilters.Count; i++)
            {
                if (IsMatchingFilter(ColorFilters[i], row))
                {
                    return Color.FromArgb(ColorFilters[i].Color);
                }
            }
            return SystemColors.WindowText;
        }

        /// <summary>
        /// A filter's lines are combined with OR: the first matching line ends the loop. Any
        /// exception, such as a missing column or a failed cast, counts as no match.
        /// </summary>
        private bool IsMatchingFilter(Filter filter, DataRow row)
        {
            try
            {
                bool matched = false;
                for (int i = 0; i < filter.Lines.Count; i++)
                {
                    FilterLine line = filter.Lines.Lines[i];
                    object ob = row[line.SqlFieldName];

                    if (line.IsExtended)
                    {
                        // Extended lines read the packed tags from the line's SQL column and keep
                        // line endings. A missing tag hands null to the comparer.
                        ob = FormatExtended((string)ob, line.ExtendedFieldName, false);
                    }

                    // Field types not listed leave matched false for this line.
                    switch (line.FieldType)
                    {
                        case FieldType.Date:
                            matched = IsDateMatch(ob, line.Value, line.FieldOperator, line.NotOperator);
                            break;
                        case FieldType.Time:
                            matched = IsTimeMatch(ob, line.Value, line.FieldOperator, line.NotOperator);
                            break;
                        case FieldType.DateTime:
                            matched = IsDateTimeMatch(ob, line.Value, line.FieldOperator, line.NotOperator);
                            break;
                        case FieldType.Numeric:
                            matched = IsNumericMatch(ob, line.Value, line.FieldOperator, line.NotOperator);
                            break;
                        case FieldType.String:
                            matched = IsStringMatch(ob, line.Value, line.FieldOperator, line.NotOperator);
                            break;
                    }
                    if (matched)
                    {
                        break;
                    }
                }

                return matched;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Fix coloring filter order
        /// </summary>
        /// <param name="x">Filter 1</param>
        /// <param name="y">Filter 2</param>
        /// <returns></returns>
        private int CompareFilters(Filter x, Filter y)
        {
            // Orders filters by ascending Index. List.Sort is not stable, so filters with equal
            // indexes may not keep their relative order.
            if (x.Index == y.Index)
            {
                return 0;
            }
            else if (x.Index < y.Index)
            {
                return -1;
            }
            else
            {
                return 1;
            }
        }

        public bool IsStringField(string fieldName)
        {
            // Only the date, time and event id columns are non-string. Every other name, including
            // unknown ones, counts as a string field.
            switch (fieldName)
            {
                case "EVENT_DATE": return false;
                case "EVENT_TIME": return false;
                case "EVENTID": return false;
            }
            return true;
        }

        #endregion
    }
}

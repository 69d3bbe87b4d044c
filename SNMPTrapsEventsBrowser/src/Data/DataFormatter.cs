/*
 * Formats SNMP trap rows from a DataTable for display: a string per column, a multi-line
 * description and a text color chosen by user filters. FormatDescription builds the detail text
 * from several sources: FormatData for looked-up columns, the shared SnmpInfoMgr OID cache for the
 * trap name, lazily loaded trap types, and FormatTrapData for trap-data entries resolved through
 * the SnmpOid property. DefaultValues must be set before alert level, work hours or generic type
 * can be translated; while it is null, FormatData swallows the exception and falls back to the
 * base formatter. TextColorMatch tries ColorFilters in ascending Index order, and GetTextColor
 * reads a per-row color from ColorsCache, which is sized by rowsPerPage.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Xml.XPath;
using System.Text;
using EventBrowserUtils.Formatting;
using EventBrowserUtils;
using EventBrowserUtils.Settings;
using selmcrmi;
using selmcrmi.FiltersSettings;
using selmcrmi.SnmpInfo;

namespace SNMPTrapsEventsBrowser.Data
{
    public class DataFormatter : DefaultDataFormatter, IDescriptionFormatter, IDataFormatter, IStringField
    {
        /// <summary>
        /// Loaded on the first FormatDescription call and reused for every later row.
        /// </summary>
        SnmpTrapTypes snmpTypes = null;
        private List<Filter> colorFilters;
        /// <summary>
        /// Holds one color per row slot on a page. GetTextColor indexes it directly, so an index of
        /// rowsPerPage or more throws.
        /// </summary>
        private Color[] colorsCache;

        private bool hasExtendedGroup;
        FieldDefaultValues defaultValues;
        Dictionary<string, string> descriptionsList;
        Dictionary<string, string> extraFieldsList;

        /// <summary>
        /// rowsPerPage fixes the length of the color cache; zero gives an empty cache.
        /// </summary>
        public DataFormatter(int rowsPerPage)
        {
            colorsCache = new Color[rowsPerPage];
        }

        public List<Filter> ColorFilters
        {
            get
            {
                // Created on first access so that TextColorMatch can iterate without a null check.
                if (colorFilters == null)
                {
                    colorFilters = new List<Filter>();
                }
                return colorFilters;
            }
            set
            {
                colorFilters = value;
                // Sorts the assigned list itself, in place, by ascending Index, so the
                // lowest-Index filter is tried first. Assigning null throws here.
                colorFilters.Sort(CompareFilters);
            }
        }

        public Color[] ColorsCache
        {
            get
            {
                return colorsCache;
            }
            set
            {
                colorsCache = value;
            }
        }

        public bool HasExtendedGroup
        {
            get { return hasExtendedGroup; }
            set { hasExtendedGroup = value; }
        }

        public FieldDefaultValues DefaultValues
        {
            get { return defaultValues; }
            set { defaultValues = value; }
        }

        public Dictionary<String, String> DescriptionsList
        {
            get { return descriptionsList; }
            set { descriptionsList = value; }
        }

        public Dictionary<String, String> ExtraFieldsList
        {
            get { return extraFieldsList; }
            set { extraFieldsList = value; }
        }

        /// <summary>
        /// Used by FormatTrapData to name trap-data OIDs. While it is null, FormatTrapData returns
        /// an empty string.
        /// </summary>
        SnmpOid snmpOid = null;
        public SnmpOid SnmpOid
        {
            get { return snmpOid; }
            set { snmpOid = value; }
        }

        public override string FormatDescription(DataRow row)
        {
            StringBuilder sb = new StringBuilder();

            String rulename = "";
            // An empty RULE_NAME is shown as the NA resource text.
            if (row["RULE_NAME"].ToString().Length == 0)
            {
                rulename = Properties.Resources.NA;

            }
            else
            {
                rulename = row["RULE_NAME"].ToString();
            }

            if (row["PC_ALERT_LEVEL"].ToString().Length > 0)
            {
                // Braces in the display text and rule name are doubled so that string.Format keeps
                // them literal, and both placeholders get the same color token. With display value
                // V and rule name R, level "2" yields "@yellowcolor@V: R~yellowcolor~".
                String msg = "@{0}@" + (FormatData(row, "PC_ALERT_LEVEL") + ": " + rulename).Replace("{", "{{").Replace("}", "}}") + "~{0}~";
                String level = row["PC_ALERT_LEVEL"].ToString();
                switch (level)
                {
                    case "0":
                        msg = string.Format(msg, "whitecolor");
                        break;
                    case "1":
                        msg = string.Format(msg, "greencolor");
                        break;
                    case "2":
                        msg = string.Format(msg, "yellowcolor");
                        break;
                    case "3":
                        msg = string.Format(msg, "orangecolor");
                        break;
                    case "4":
                        msg = string.Format(msg, "redcolor");
                        break;
                    case "5":
                        msg = string.Format(msg, "greycolor");
                        break;
                    default:
                        // For an unlisted level, the "{0}" argument puts a literal {0} back into
                        // both markers; the doubled braces in the text become single ones.
                        msg = string.Format(msg, "{0}");
                        break;
                }
                // The header line has no trailing newline, so the Date line follows directly after
                // the closing marker.
                sb.AppendFormat("{0}", msg);
            }

            // Date and time come from FormatData, as a short date and a long time in the current
            // culture.
            sb.AppendFormat("{0}\t\t{1}\n", Properties.Resources.Date, FormatData(row, "DATE"));
            sb.AppendFormat("{0}\t\t{1}\n", Properties.Resources.Time, FormatData(row, "TIME"));
            sb.AppendFormat("{0}\t{1}\n", Properties.Resources.InternalEventId, row["ESM_ID"].ToString());
            sb.AppendFormat("{0}\t{1}\n", Properties.Resources.SourceComputer, row["SOURCE_COMPUTER"].ToString());

            // A DBNull TRAP_OID becomes an empty string.
            String oid = row.IsNull("TRAP_OID") ? "" : (string)row["TRAP_OID"];
            String name = "";
            String displayoid = "";
            SnmpOid soid = null;

            // The name is added only when the shared OID cache is loaded and contains this OID;
            // otherwise only the number is shown.
            if (SnmpInfoMgr.CachedOids != null)
            {
                soid = SnmpInfoMgr.CachedOids.LookupOid(oid);
                if (soid != null)
                {
                    name = soid.FullName;
                }
            }

            // For example, OID "1.3.6.1.4.1.9" with FullName N displays as "1.3.6.1.4.1.9( N )".
            // An empty OID shows NA and gets no name.
            displayoid = (oid == null || oid.Length == 0) ? Properties.Resources.NA : oid;
            if (displayoid.CompareTo(Properties.Resources.NA) != 0)
            {
                displayoid += ((name == null || name.Length == 0) ? "" : "( " + name + " )");
            }

            sb.AppendFormat("{0}\t\t{1}\n", Properties.Resources.TrapOid, displayoid);

            sb.AppendFormat("{0}\t{1}\n", Properties.Resources.CommunityString, row["COMMUNITY_STRING"].ToString());
            sb.AppendFormat("{0}\t{1}\n", Properties.Resources.SNMPVersion, row["SNMP_VERSION"].ToString());
            // Prints the raw generic type followed by its display value in parentheses.
            sb.AppendFormat("{0}\t{1}\n", Properties.Resources.SnmpGenericType, row["TYPE_GENERIC"] + " ( " + FormatData(row, "TYPE_GENERIC") + " ) ");

            if (snmpTypes == null)
            {
                snmpTypes = SnmpInfoMgr.LoadSnmpTrapTypes();
            }
            SnmpTrapType trapType = null;
            // Any failure leaves trapType null, and then only the raw specific type is printed.
            // Failures include a DBNull TRAP_OID cast, a non-numeric TYPE_SPECIFIC, or an
            // exception from the lookup.
            try
            {
                trapType = snmpTypes.GetTrapType((string)row["TRAP_OID"], Int32.Parse(row["TYPE_SPECIFIC"].ToString()));
            }
            catch (Exception)
            {
            }
            if (trapType != null)
            {
                sb.AppendFormat("{0}\t{1}\n", Properties.Resources.SnmpSpecificType, row["TYPE_SPECIFIC"].ToString() + " ( " + trapType.Name + " ) ");
                sb.AppendFormat("{0}\t{1}\n", Properties.Resources.SpecificTrapTypeDesciption, trapType.Description);
            }
            else
            {
                sb.AppendFormat("{0}\t{1}\n", Properties.Resources.SnmpSpecificType, row["TYPE_SPECIFIC"].ToString());
            }

            sb.AppendFormat("{0}\t{1}\n", Properties.Resources.InWorkHours, FormatData(row, "IN_WORK_HOURS"));

            // A DBNull cell becomes null through "as", FormatTrapData returns an empty string for
            // it, and the Trap data section is left out.
            String trapdata = FormatTrapData(row["TRAP_DATA"] as String);
            if (!String.IsNullOrEmpty(trapdata))
            {
                sb.AppendFormat("\n{0}\n{1}", Properties.Resources.TrapData, trapdata);
            }

            soid = null;

            // If the finished text contains "???" anywhere, a warning marker token is appended on
            // its own line.
            if (sb.ToString().Contains("???"))
            {
                sb.Append("\n@showwarningunicode@");
            }

            return sb.ToString();
        }

        /// <summary>
        /// The three lookup columns go through DefaultValues, and DATE and TIME are cast to
        /// DateTime. Any other column, or any exception such as a null DefaultValues or a DBNull
        /// date, falls through to base.FormatData.
        /// </summary>
        public override string FormatData(DataRow row, string columnId)
        {
            try
            {
                switch (columnId)
                {
                    case "PC_ALERT_LEVEL":
                        return defaultValues.GetDisplayValue(columnId, row["PC_ALERT_LEVEL"].ToString());
                    case "IN_WORK_HOURS":
                        return defaultValues.GetDisplayValue(columnId, row["IN_WORK_HOURS"].ToString());
                    case "TYPE_GENERIC":
                        return defaultValues.GetDisplayValue(columnId, row["TYPE_GENERIC"].ToString());
                    case "DATE":
                        DateTime d = (DateTime)row["DATE"];
                        return d.ToShortDateString();
                    case "TIME":
                        DateTime date = (DateTime)row["TIME"];
                        return date.ToLongTimeString();
                    case "TRAP_OID":
                        return row["TRAP_OID"].ToString();
                }
            }
            catch
            {
            }

            return base.FormatData(row, columnId);
        }

        public override string FormatData(DataRow row, EventBrowserUtils.ColumnHeaderItem column)
        {
            // Formats by the column's Id, so both overloads give the same text.
            return FormatData(row, column.Id);
        }

        public override int GetImage(DataRow row)
        {
            return base.GetImage(row);
        }

        public override Color GetTextColor(int index)
        {
            // The index is not checked against the cache length.
            return colorsCache[index];
        }

        /// <summary>
        /// Splits on both '@' and '~'. Starting at index 2 and stepping by 4, piece i-1 is read as
        /// an OID and piece i as its value. For pieces [a, o1, v1, b, c, o2, v2], this gives the
        /// pairs (o1, v1) and (o2, v2). Any exception stops the loop and returns the lines built so
        /// far.
        /// </summary>
        private string FormatTrapData(string trapdata)
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                if (!String.IsNullOrEmpty(trapdata))
                {
                    string[] TrapDataArray = trapdata.Split(new String[] { "@", "~" }, StringSplitOptions.None);
                    for (int i = 2; i < TrapDataArray.Length; i += 4)
                    {
                        // When snmpOid is null nothing is appended, so the whole result is empty.
                        if (snmpOid != null)
                        {
                            SnmpOid snmpidOid = null;
                            snmpidOid = snmpOid.LookupOid(TrapDataArray[i - 1]);
                            if (snmpidOid == null)
                            {
                                // Falls back to the parent OID by dropping the last component,
                                // e.g. "1.3.6.1.2.1.2.2.1.1.5" becomes "1.3.6.1.2.1.2.2.1.1". An
                                // OID with no '.' makes Substring throw, which ends formatting
                                // through the outer catch.
                                string parentOid = TrapDataArray[i - 1].Substring(0, TrapDataArray[i - 1].LastIndexOf("."));
                                snmpidOid = snmpOid.LookupOid(parentOid);
                            }
                            // Entries with an empty value are skipped, whether or not their OID
                            // resolved.
                            if (snmpidOid != null && !String.IsNullOrEmpty(TrapDataArray[i]))
                            {
                                if (string.Compare(snmpidOid.Name, "snmpTrapOID", true) == 0)
                                {
                                    // Line layout: tab, resolved name, " - ", resolved OID, colon,
                                    // tab, value.
                                    sb.AppendFormat("\t{0} - {1}:\t{2}\n", snmpidOid.Name, snmpidOid.Oid, TrapDataArray[i]);
                                }
                                else
                                {
                                    sb.AppendFormat("\t{0} - {1}:\t{2}\n", snmpidOid.Name, snmpidOid.Oid, TrapDataArray[i]);
                                }
                            }
                            else
                            {
                                if (!String.IsNullOrEmpty(TrapDataArray[i]))
                                {
                                    // Unresolved OIDs are printed raw together with their value.
                                    sb.AppendFormat("\t{0}:\t{1}\n", TrapDataArray[i - 1], TrapDataArray[i]);
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            return sb.ToString();
        }


        /// <summary>
        /// If the OID starts with "4", its first component is replaced by that number modulo 10,
        /// e.g. "43.6.1" becomes "3.6.1". A non-numeric first component leaves the OID unchanged.
        /// An OID that starts with "4" but has no '.' throws from Substring, which is outside the
        /// try.
        /// </summary>
        private string FormatOID(string oid)
        {
            string newoid = oid;
            if (oid.StartsWith("4"))
            {
                int index = oid.IndexOf(".");
                string id = oid.Substring(0, index);
                try
                {
                    int oidid = Int32.Parse(id);
                    newoid = (oidid % 10).ToString() + oid.Substring(index);
                }
                catch
                {
                }

            }

            return newoid;
        }

        /// <summary>
        /// The first filter in sorted order that matches wins and its stored ARGB value becomes the
        /// color. With no match the color is SystemColors.WindowText.
        /// </summary>
        public Color TextColorMatch(DataRow row)
        {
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
        /// A filter's lines are ORed: the loop stops at the first line that matches. A filter with
        /// no lines, an unlisted FieldType, or any exception such as a missing column, yields
        /// false.
        /// </summary>
        private bool IsMatchingFilter(Filter filter, DataRow row)
        {
            try
            {
                bool result = false;

                for (int j = 0; j < filter.Lines.Count; j++)
                {
                    FilterLine line = filter.Lines.Lines[j];
                    object cell = row[line.SqlFieldName];

                    switch (line.FieldType)
                    {
                        case FieldType.FieldTypeDate:
                            result = IsDateMatch(cell, line.Value, line.FieldOperator, line.NotOperator);
                            break;

                        case FieldType.FieldTypeTime:
                            result = IsTimeMatch(cell, line.Value, line.FieldOperator, line.NotOperator);
                            break;

                        case FieldType.FieldTypeTimeStamp:
                            result = IsDateTimeMatch(cell, line.Value, line.FieldOperator, line.NotOperator);
                            break;

                        case FieldType.FieldTypeNumeric:
                            result = IsNumericMatch(cell, line.Value, line.FieldOperator, line.NotOperator);
                            break;

                        case FieldType.FieldTypeString:
                            result = IsStringMatch(cell, line.Value, line.FieldOperator, line.NotOperator);
                            break;
                    }
                    if (result == true)
                    {
                        break;
                    }
                }
                return result;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Orders filters by ascending Index. Equal indexes compare as 0, and List.Sort is not
        /// stable, so filters with the same Index may come out in any order.
        /// </summary>
        private int CompareFilters(Filter x, Filter y)
        {
            if (x.Index == y.Index)
                return 0;
            if (x.Index < y.Index)
                return -1;
            return 1;
        }

        /// <summary>
        /// Only DATE and TIME are reported as non-string; every other field name, unknown ones
        /// included, counts as a string field.
        /// </summary>
        public bool IsStringField(string fieldName)
        {
            switch (fieldName)
            {
                case ("DATE"):
                    return false;
                case ("TIME"):
                    return false;
                default:
                    return true;
            }
        }
    }
}

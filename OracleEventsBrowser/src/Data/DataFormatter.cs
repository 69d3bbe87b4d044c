/*
 * Turns Oracle audit event rows into display text: a tab-aligned details description with colour
 * markup, per-column cell text, and values pulled out of tagged extended-field strings. It also
 * picks each row's text colour from colour filters. Filters are evaluated line by line with the
 * base class match helpers, in ascending Index order when assigned through ColorFilters. The
 * constructor loads the extended field id-to-name map once. DefaultValues must be assigned before
 * alert level or work-hours cells are formatted; otherwise those cells fall back to the base
 * formatter.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Drawing;

using OracleEventsBrowser.Properties;

using EventBrowserUtils;
using EventBrowserUtils.Settings;

using selmcrmi.Log;
using selmcrmi.FiltersSettings;

namespace OracleEventsBrowser.Data
{
    /// <summary>
    /// Uses the base DefaultDataFormatter for every column it does not handle itself, and for any
    /// column whose own formatting throws.
    /// </summary>
    public class DataFormatter : EventBrowserUtils.Formatting.DefaultDataFormatter, EventBrowserUtils.Formatting.IDescriptionFormatter, EventBrowserUtils.Formatting.IDataFormatter, EventBrowserUtils.Formatting.IStringField
    {
        /// <summary>
        /// Filters checked by TextColorMatch; the first one whose lines match decides a row's
        /// colour.
        /// </summary>
        private List<Filter> colorFilters = null;
        /// <summary>
        /// One colour per row slot, sized to the page length in the constructor; GetTextColor reads
        /// it by index with no range check, so indexes must stay below its length.
        /// </summary>
        private Color[] colorsCache = null;
        /// <summary>
        /// Only stored and exposed here; nothing in this class reads it.
        /// </summary>
        private bool hasExtendedGroup = false;

        /// <summary>
        /// Maps raw codes to display text for PC_ALERT_LEVEL and IN_WORK_HOURS; null until a caller
        /// sets it.
        /// </summary>
        private FieldDefaultValues defaultValues = null;

        /// <summary>
        /// Only stored and exposed here; FormatDescription does not consult it.
        /// </summary>
        private Dictionary<string, string> descriptionsList = null;
        /// <summary>
        /// Extended field id to field name, filled by GetExtendedFields and read by GetTagName to
        /// label extended values.
        /// </summary>
        private Dictionary<string, string> extraFieldsList = null;

        #region Constructors
        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="rowsPerPage">
        /// Determines size of Cache for colors.
        /// </param>
        public DataFormatter(int rowsPerPage)
        {
            this.colorsCache = new Color[rowsPerPage];
            // Loaded once per formatter, so columns added to the viewer configuration later are
            // not seen by this instance.
            this.extraFieldsList = GetExtendedFields();
        }
        #endregion

        /// <summary>
        /// List of color filters that is formatting data.
        /// </summary>
        public List<Filter> ColorFilters
        {
            get 
            { 
                // Created lazily so callers can add filters without a null check; filters added
                // through this getter are not re-sorted.
                if( this.colorFilters == null )
                    this.colorFilters = new List<Filter>();

                return this.colorFilters; 
            }
            set 
            { 
                this.colorFilters = value;
                // Sorting by Index means TextColorMatch, which returns on the first match, gives
                // priority to the lowest Index.
                this.colorFilters.Sort( CompareFilters ); 
            }
        }

        /// <summary>
        /// Cache for row color.
        /// </summary>
        public Color[] ColorsCache
        {
            get { return this.colorsCache; }
            set { this.colorsCache = value; }
        }

        public bool HasExtendedGroup
        {
            get { return this.hasExtendedGroup; }
            set { this.hasExtendedGroup = value; }
        }

        public FieldDefaultValues DefaultValues
        {
            get { return this.defaultValues; }
            set { this.defaultValues = value; }
        }

        public Dictionary<string, string> DescriptionsList
        {
            get { return this.descriptionsList; }
            set { this.descriptionsList = value; }
        }

        public Dictionary<string, string> ExtraFieldsList
        {
            get { return this.extraFieldsList; }
            set { this.extraFieldsList = value; }
        }

        /// <summary>
        /// Formats details description.
        /// </summary>
        /// <param name="row">
        /// Data used in details.
        /// </param>        
        public override string FormatDescription(DataRow row)
        {
            StringBuilder strbDetail = new StringBuilder();

            String sRuleName = "";

            // A DBNull rule name also lands here, since DBNull converts to an empty string.
            if (String.IsNullOrEmpty(row["RULE_NAME"].ToString()) == true)
            {
                sRuleName = OracleEventsBrowser.Properties.Resources.NA;
            }
            else
            {
                sRuleName = row["RULE_NAME"].ToString();
            }

            if (String.IsNullOrEmpty(row["PC_ALERT_LEVEL"].ToString()) == false)
            {
                // Builds a header template of the form @{0}@text~{0}~. Braces in the level text
                // and rule name are doubled so the string.Format below fills only the two {0}
                // slots. For example, text "High: a{b}" with level "4" becomes @redcolor@High:
                // a{b}~redcolor~.
                string lastMessage = "@{0}@" + (FormatData(row, "PC_ALERT_LEVEL") + ": " + sRuleName).Replace("{", "{{").Replace("}", "}}") +  "~{0}~";

                String sColor = row["PC_ALERT_LEVEL"].ToString();
                switch (sColor)
                {
                    case "0":
                        lastMessage = string.Format(lastMessage, "whitecolor");
                        break;
                    case "1":
                        lastMessage = string.Format(lastMessage, "greencolor");
                        break;
                    case "2":
                        lastMessage = string.Format(lastMessage, "yellowcolor");
                        break;
                    case "3":
                        lastMessage = string.Format(lastMessage, "orangecolor");
                        break;
                    case "4":
                        lastMessage = string.Format(lastMessage, "redcolor");
                        break;
                    case "5":
                        lastMessage = string.Format(lastMessage, "greycolor");
                        break;
                    default:
                        // Unknown levels put a literal {0} back into both markers; the Format call
                        // still undoubles any braces in the text.
                        lastMessage = string.Format(lastMessage, "{0}");
                        break;
                }
                
                strbDetail.AppendFormat("{0}", lastMessage);
            }

            // Tab counts differ per label so values line up in columns; a changed resource label
            // may need its tab count adjusted.
            strbDetail.AppendFormat("{0}\n", Resources.EventOriginDetails);
            strbDetail.AppendFormat("\t{0}\t\t{1}\n", Resources.Date, FormatData(row, "DATE"));
            strbDetail.AppendFormat("\t{0}\t\t{1}\n", Resources.Time, FormatData(row, "TIME"));
            strbDetail.AppendFormat("\t{0}\t{1}\n", Resources.InWorkHours, FormatData(row, "IN_WORK_HOURS"));
            strbDetail.AppendFormat("\t{0}\t{1}\n", Resources.SourceComputer, FormatData(row, "SOURCE_COMPUTER"));
            strbDetail.AppendFormat("\t{0}\t{1}\n", Resources.InternalEventID, FormatData(row, "ESM_ID"));
            strbDetail.AppendFormat("\t{0}\t{1}\n", Resources.PCAlertLevel, FormatData(row, "PC_ALERT_LEVEL"));
            strbDetail.AppendFormat("\t{0}\t{1}\n", Resources.EsmInstanceID, FormatData(row, "ESM_INSTANCE_ID"));
            
            // The leading newline separates the event origin block from the audit record fields.
            strbDetail.AppendFormat("\n{0}\t{1}\n", Resources.SessionID, FormatData(row, "SESSIONID"));
            strbDetail.AppendFormat("{0}\t\t{1}\n", Resources.EntryID, FormatData(row, "ENTRYID"));
            strbDetail.AppendFormat("{0}\t{1}\n", Resources.StatementID, FormatData(row, "STATEMENTID"));            
            strbDetail.AppendFormat("{0}\t{1}\n", Resources.TimeStamp, FormatData(row, "TIMESTAMP"));
            strbDetail.AppendFormat("{0}{1}\n", Resources.ExtendedTimeStamp, FormatData(row, "EXTENDED_TIMESTAMP"));            
            strbDetail.AppendFormat("{0}\t{1}\n", Resources.OSUserName, FormatData(row, "OS_USERNAME"));
            strbDetail.AppendFormat("{0}\t{1}\n", Resources.UserName, FormatData(row, "USERNAME"));
            strbDetail.AppendFormat("{0}\t\t{1}\n", Resources.Terminal, FormatData(row, "TERMINAL"));
            strbDetail.AppendFormat("{0}\t{1}\n", Resources.UserHost, FormatData(row, "USERHOST"));           
            strbDetail.AppendFormat("{0}\t\t{1}\n", Resources.Action, FormatData(row, "ACTION"));
            strbDetail.AppendFormat("{0}\t{1}\n", Resources.ActionName, FormatData(row, "ACTION_NAME"));
            strbDetail.AppendFormat("{0}\t{1}\n", Resources.ReturnCode, FormatData(row, "RETURNCODE"));
            strbDetail.AppendFormat("{0}\t{1}\n", Resources.ObjName, FormatData(row, "OBJ_NAME"));
            strbDetail.AppendFormat("{0}\t{1}\n", Resources.ObjPrivilege, FormatData(row, "OBJ_PRIVILEGE"));
            strbDetail.AppendFormat("{0}\t{1}\n", Resources.SysPrivilege, FormatData(row, "SYS_PRIVILEGE"));
            strbDetail.AppendFormat("{0}\t{1}\n", Resources.Grantee, FormatData(row, "GRANTEE"));
            strbDetail.AppendFormat("{0}\t{1}\n", Resources.AdminOption, FormatData(row, "ADMIN_OPTION"));
            strbDetail.AppendFormat("{0}\t\t{1}\n", Resources.Owner, FormatData(row, "OWNER"));
            strbDetail.AppendFormat("{0}\t{1}\n", Resources.NewOwner, FormatData(row, "NEW_OWNER"));
            strbDetail.AppendFormat("{0}\t{1}\n", Resources.NewName, FormatData(row, "NEW_NAME"));            
            strbDetail.AppendFormat("{0}\t{1}\n", Resources.SESActions, FormatData(row, "SES_ACTIONS"));
            strbDetail.AppendFormat("{0}\t{1}\n", Resources.LogoffLRead, FormatData(row, "LOGOFF_LREAD"));
            strbDetail.AppendFormat("{0}\t{1}\n", Resources.LogoffPRead, FormatData(row, "LOGOFF_PREAD"));
            strbDetail.AppendFormat("{0}\t{1}\n", Resources.LogoffLWrite, FormatData(row, "LOGOFF_LWRITE"));
            strbDetail.AppendFormat("{0}\t{1}\n", Resources.LogoffDLock, FormatData(row, "LOGOFF_DLOCK"));
            strbDetail.AppendFormat("{0}\t{1}\n", Resources.LogoffTime, FormatData(row, "LOGOFF_TIME"));
            strbDetail.AppendFormat("{0}\t{1}\n", Resources.CommentText, FormatData(row, "COMMENT_TEXT"));            
            strbDetail.AppendFormat("{0}\t\t{1}\n", Resources.Client_ID, FormatData(row, "CLIENT_ID"));
            strbDetail.AppendFormat("{0}\t{1}\n", Resources.EContext_ID, FormatData(row, "ECONTEXT_ID"));
            strbDetail.AppendFormat("{0}\t{1}\n", Resources.PrivUsed, FormatData(row, "PRIV_USED"));
            strbDetail.AppendFormat("{0}\t{1}\n", Resources.SessionCPU, FormatData(row, "SESSION_CPU"));
            strbDetail.AppendFormat("{0}\t{1}\n", Resources.GlobalUID, FormatData(row, "GLOBAL_UID"));
            strbDetail.AppendFormat("{0}\t{1}\n", Resources.ProxySID, FormatData(row, "PROXY_SESSIONID"));
            strbDetail.AppendFormat("{0}\t{1}\n", Resources.InstanceNo, FormatData(row, "INSTANCE_NUMBER"));
            strbDetail.AppendFormat("{0}\t{1}\n", Resources.OSProcess, FormatData(row, "OS_PROCESS"));
            strbDetail.AppendFormat("{0}\t{1}\n", Resources.TransactionId, FormatData(row, "TRANSACTIONID"));
            strbDetail.AppendFormat("{0}\t{1}\n", Resources.AuditOption, FormatData(row, "AUDIT_OPTION"));
            strbDetail.AppendFormat("{0}\t\t{1}\n", Resources.SCN, FormatData(row, "SCN"));
            strbDetail.AppendFormat("{0}\t\t{1}\n", Resources.DBID, FormatData(row, "DBID"));
            strbDetail.AppendFormat("{0}\t\t{1}\n", Resources.SqlBind, FormatData(row, "SQL_BIND"));
            strbDetail.AppendFormat("{0}\t\t{1}\n", Resources.SqlText, FormatData(row, "SQL_TEXT"));
            strbDetail.AppendFormat("{0}\t{1}\n", Resources.ObjEditionName, FormatData(row, "OBJ_EDITION_NAME"));

            // Checks the whole assembled text, labels included. If "???" occurs anywhere, a
            // warning token is appended on its own line for the viewer to act on.
            if( strbDetail.ToString().Contains( "???" ) )
                strbDetail.Append( "\n@showwarningunicode@" );

            return strbDetail.ToString();
        }

        /// <summary>
        /// Formats data for column.
        /// </summary>
        /// <param name="row">
        /// Data row to get data from.
        /// </param>
        /// <param name="columnId">
        /// Column Id to get definition data from.
        /// </param>
        public override string FormatData(DataRow row, string columnId)
        {
            // Columns listed in the switch get special formatting; all others go straight to the
            // base formatter.
            string formattedData;

            try
            {
                switch (columnId)
                {
                    case "PC_ALERT_LEVEL":
                        // If DefaultValues was never set, the null reference exception is caught
                        // below and base formatting is used instead.
                        formattedData = defaultValues.GetDisplayValue(columnId, row["PC_ALERT_LEVEL"].ToString());
                        break;
                    case "IN_WORK_HOURS":
                        formattedData = defaultValues.GetDisplayValue(columnId, row["IN_WORK_HOURS"].ToString());
                        break;
                    case "DATE":
                        // Non-DateTime values such as DBNull produce an empty cell instead of an
                        // error.
                        formattedData = (row["DATE"] is DateTime) ? ((DateTime)row["DATE"]).ToShortDateString() : "";
                        break;
                    case "TIME":
                        formattedData = (row["TIME"] is DateTime) ? ((DateTime)row["TIME"]).ToLongTimeString() : "";
                        break;
                    case "START_TIME":
                        formattedData = (row["START_TIME"] is DateTime) ? ((DateTime)row["START_TIME"]).ToString() : "";
                        break;
                    case "TEXT_DATA":
                        // Flattens the text onto one line. "\r\n" is replaced before "\r" so each
                        // pair becomes a single space; a lone "\n" is left as is.
                        string temp = row["TEXT_DATA"].ToString();
                        temp = temp.Replace("\r\n", " ");
                        temp = temp.Replace("\r", " ");
                        temp = temp.Replace("\t", " ");
                        formattedData = temp;
                        break;
                    default:
                        return base.FormatData(row, columnId);
                }
            }
            catch { return base.FormatData(row, columnId); }

            return formattedData;
        }

        /// <summary>
        /// Formats the data make sure it is within required range.
        /// </summary>
        /// <param name="row">
        /// Data row to get data from.
        /// </param>
        /// <param name="column">
        /// Column to get definition data from.
        /// </param>
        public override string FormatData(DataRow row, ColumnHeaderItem column)
        {
            // Ordinary columns are formatted by Id. Extended columns are cut out of the raw tag
            // string held in SqlFieldName, with newlines and tabs flattened.
            if( column.IsExtended == false )
                return this.FormatData( row, column.Id );

            // A non-string or DBNull cell becomes "", so FormatExtended finds no tag and the cell
            // value is null.
            return FormatExtended( row[column.SqlFieldName] as string ?? "", column.Id, true );
        }

        /// <summary>
        /// Chooses image for row from Alerts group.
        /// </summary>
        /// <param name="row">
        /// Data row to get data from.
        /// </param>
        public override int GetImage(DataRow row)
        {
            return base.GetImage(row);
        }

        /// <summary>
        /// Get color for current row.
        /// </summary>
        /// <param name="idx">
        /// Row index.
        /// </param>
        public override Color GetTextColor(int idx)
        {
            // Returns the colour stored for this slot; it is not computed here, so the slot must
            // have been filled beforehand.
            return this.colorsCache[idx];
        }

        public static string FormatExtended(string extTags, string id, bool trim)
        {
            string tagOpen = string.Format("%@{0}@", id);
            string tagClosed = string.Format("~{0}~%", id);

            int indexOpen = extTags.IndexOf(tagOpen);
            int indexClose = extTags.IndexOf(tagClosed);

            if (indexOpen != -1 && indexClose != -1)
            {
                indexOpen += tagOpen.Length;
                // Only the first occurrence of each marker is used. A close marker that comes
                // before the open one gives a negative length, and Substring throws.
                string result = extTags.Substring(indexOpen, (indexClose - indexOpen)).Trim();

                if (trim)
                {
                    // With trim set, inner line breaks and tabs become spaces so the value fits in
                    // a single grid cell; filters pass false to match against the raw value.
                    result = result.Replace("\n", " ");
                    result = result.Replace("\r", " ");
                    result = result.Replace("\t", " ");
                }

                return result;
            }

            return null;
        }

        /// <summary>
        /// Checks row data to find matching color filter.
        /// </summary>
        /// <param name="row">
        /// Data row to be checked.
        /// </param>
        public Color TextColorMatch(DataRow row)
        {
            // Filters are tried in list order and the first match wins; without a match the row
            // keeps the normal system window text colour.
            for (int i = 0; i < this.ColorFilters.Count; i++)
            {
                if (IsMatchingFilter(this.ColorFilters[i], row))
                {
                    // The filter's colour is held as a packed ARGB integer.
                    return Color.FromArgb( this.ColorFilters[i].Color );
                }
            }

            return SystemColors.WindowText;
        }

        /// <summary>
        /// Checks one filter for lines that match data.
        /// </summary>
        /// <param name="filter">
        /// Filter to be checked.
        /// </param>
        /// <param name="row">
        /// Data row to be checked.
        /// </param>
        private bool IsMatchingFilter(Filter filter, DataRow row)
        {
            // A filter's lines are OR-ed: one matching line is enough. Any exception, for example
            // a missing column or an invalid cast, makes the filter count as not matching.
            try
            {
                bool filterMatching = false;

                for (int i = 0; i < filter.Lines.Count; i++)
                {
                    // The count is read from filter.Lines, while the line itself comes from its
                    // inner Lines collection.
                    FilterLine line = filter.Lines.Lines[i];

                    object data = row[line.SqlFieldName];

                    // Change data for folder extended fields
                    if (line.IsExtended)
                    {
                        // A non-string cell such as DBNull makes this cast throw, which the catch
                        // turns into "no match". A missing tag passes null on to the match
                        // helpers.
                        data = FormatExtended((string)data, line.ExtendedFieldName, false);
                    }

                    // Check is record is matching filter one line at a time.
                    switch (line.FieldType)
                    {
                        case FieldType.Date:
                            filterMatching = IsDateMatch(data, line.Value, line.FieldOperator, line.NotOperator);
                            break;

                        case FieldType.Time:
                            filterMatching = IsTimeMatch(data, line.Value, line.FieldOperator, line.NotOperator);
                            break;

                        case FieldType.DateTime:
                            filterMatching = IsDateTimeMatch(data, line.Value, line.FieldOperator, line.NotOperator);
                            break;

                        case FieldType.Number:
                            filterMatching = IsNumericMatch(data, line.Value, line.FieldOperator, line.NotOperator);
                            break;

                        case FieldType.String:
                            filterMatching = IsStringMatch(data, line.Value, line.FieldOperator, line.NotOperator);
                            break;
                    }

                    // Since filters have Match On = Any mode no need to test other filter
                    if (filterMatching)
                        break;
                }
                return filterMatching;

            }
            catch
            {
                // In case of error, do not format row
                return false;
            }
        }

        /// <summary>
        /// Comperer function for sorting filters by index
        /// </summary>
        /// <param name="x">First filter</param>
        /// <param name="y">Second filter</param>
        /// <returns>Similar to other 'Compare' methods</returns>
        private int CompareFilters(Filter x, Filter y)
        {
            // Sorts filter by index for color filtering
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

        /// <summary>
        /// Check is field with provided name is string field.
        /// </summary>
        /// <param name="fieldName">
        /// Name of field
        /// </param>
        /// <returns>
        /// True if field is string field, otherwise false.
        /// </returns>
        public bool IsStringField(string fieldName)
        {
            // If one of names is not in the list this is string type field.
            switch (fieldName)
            {
                case "DATE":
                    return false;
                case "TIME":
                    return false;
                case "START_TIME":
                    return false;
                case "END_TIME":
                    return false;
                case "CLIENT_PID":
                    return false;
                case "DURATION":
                    return false;
                case "DATABASE_ID":
                    return false;
                case "TRANSACTION_ID":
                    return false;
                case "ERROR":
                    return false;
                case "SEVERITY":
                    return false;
                case "STATE":
                    return false;
                case "10":
                    return false;
                case "11":
                    return false;
                case "19":
                    return false;
                case "21":
                    return false;
                case "22":
                    return false;
                case "24":
                    return false;
                case "1D":
                    return false;
            }

            return true;
        }

        #region Extended fields helper methods

        private string GetTagId(string tag)
        {
            string tagOpen = "%@";
            string tagClose = "@";

            int start = tag.IndexOf(tagOpen);
            int end = tag.IndexOf(tagClose, start + 3);

            // Computed end is one place to short but fixed to ignore char @ at the end.
            return tag.Substring(start + tagOpen.Length, end - 2);
        }

        private string GetTagData(string tagid, string index)
        {
            string tagOpen = "%@" + tagid + "@";
            string tagClose = "~" + tagid;

            int start = index.IndexOf(tagOpen);
            int end = index.LastIndexOf(tagClose);

            return index.Substring(start + tagOpen.Length, end - start - tagOpen.Length);
        }  
        
        /// <summary>
        /// Ids with no configured extended column get "", which GetExtendedDescription treats as
        /// "do not show".
        /// </summary>
        private string GetTagName(string tagid)
        {
            if (ExtraFieldsList.ContainsKey(tagid))
            {
                return ExtraFieldsList[tagid];
            }

            return "";
        }

        /// <summary>
        /// Builds an extended-fields block with a heading and one "name: value" line per known tag
        /// with data. The heading is added even when no tag qualifies.
        /// </summary>
        private string GetExtendedDescription(string ext_tags)
        {
            StringBuilder extraStringBuilder = new StringBuilder();

            extraStringBuilder.AppendFormat("{0}\n", Resources.ExtFields);

            String tag_id = "";
            String tag_name = "";
            String tag_data = "";

            // Splitting on the "~%" terminator leaves each segment as "%@id@value~id"; the piece
            // after the last terminator is empty and is skipped below.
            String[] splitArray = ext_tags.Split(new string[] { "~%" }, StringSplitOptions.None);

            foreach (string s in splitArray)
            {
                if (s != "")
                {
                    try
                    {
                        tag_id = GetTagId(s);
                        tag_name = GetTagName(tag_id);
                        tag_data = GetTagData(tag_id, s);
                        if (tag_name != "" && tag_data != "")
                        {
                            extraStringBuilder.AppendFormat("\t{0}:\t{1}\n", tag_name, tag_data);
                        }
                    }
                    catch (Exception ex)
                    {
                        // One malformed segment logs the error and discards the whole block,
                        // including lines already built.
                        LANDETROLog.LogError("GetExtendedDesciption: " + ex.Message);
                        return "";
                    }
                }
            }
            return extraStringBuilder.ToString();
        }       

        /// <summary>
        /// Walks the viewer column list from MoveFirstColumn(5) until an empty id is returned.
        /// GetProperty reads properties of the current column, so it must be called before
        /// MoveNextColumn.
        /// </summary>
        private Dictionary<string, string> GetExtendedFields()
        {
            Dictionary<string, string> strExtraFields = new Dictionary<string, string>();

            selmcrmi.EvtViewerColumns columns = new selmcrmi.EvtViewerColumns();
            String extraColumn = columns.MoveFirstColumn(5);
            String fieldId = "";
            String fieldName = "";

            while (extraColumn != "")
            {
                if (columns.GetProperty("IsExtended") == "1")
                {
                    fieldId = extraColumn;
                    fieldName = columns.GetProperty("FieldName");
                    // Dictionary.Add throws on a duplicate id, and nothing here catches it, so the
                    // constructor would fail.
                    strExtraFields.Add(fieldId, fieldName);       
                }
                
                extraColumn = columns.MoveNextColumn();
            }
            return strExtraFields;
        }
        #endregion
    }
}

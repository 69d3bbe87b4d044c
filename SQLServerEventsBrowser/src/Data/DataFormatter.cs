using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Drawing;

using selmcrmi;
using selmcrmi.FiltersSettings;
using EventBrowserUtils;
using EventBrowserUtils.Formatting;
using EventBrowserUtils.Settings;
using SQLServerEventsBrowser.Properties;

namespace SQLServerEventsBrowser.Data
{
  /// <summary>
  /// Utility class.
  /// </summary>
  public class DataFormatter : DefaultDataFormatter, IDescriptionFormatter, IDataFormatter, IStringField
  {
    List<Filter> colorFilters;
    Color[] colorsCache;
    bool hasExtendedGroup;
    FieldDefaultValues defaultValues;
    Dictionary<string,string> descriptionsList;
    Dictionary<string, string> extraFieldsList;

    public DataFormatter(int rowsPerPage)
      : base()
    {
      // Indexed by the row's position on the current page, as read by GetTextColor.
      colorsCache = new Color[rowsPerPage];
      extraFieldsList = GetExtendedFields();
    }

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
        // Filters are kept sorted by Index, so in TextColorMatch the lowest-index matching filter
        // wins. Assigning null throws here when Sort is called.
        colorFilters = value;
        colorFilters.Sort(CompareFilters);
      }
    }
    public Color[] ColorsCache
    {
      get { return colorsCache; }
      set { colorsCache = value; }
    }
    public bool HasExtendedGroup
    {
      get { return hasExtendedGroup; }
      set { hasExtendedGroup = value; }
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
      get { return extraFieldsList; }
      set { extraFieldsList = value; }
    }
    
    #region IDescriptionFormatter Members

    public override string FormatDescription(DataRow row)
    {
      StringBuilder sb = new StringBuilder();
      string eventDescription = "";
      string prefix, color, extData;

      //EventDescription
      if (string.IsNullOrEmpty(row["RULE_NAME"].ToString()))
      {
        eventDescription = Resources.NA;
      }
      else
      {
        eventDescription = row["RULE_NAME"].ToString();
      }

      //Append event level with color
      if (!string.IsNullOrEmpty(row["PC_ALERT_LEVEL"].ToString()))
      {
        //event description
        prefix = "@{0}@" + FormatData(row, "PC_ALERT_LEVEL") + ": " + eventDescription.Replace("{", "{{").Replace("}", "}}") + "~{0}~";
        
        color = row["PC_ALERT_LEVEL"].ToString();
        switch (color)
        {
          case ("0"):
            prefix = string.Format(prefix, "whitecolor");
            break;
          case ("1"):
            prefix = string.Format(prefix, "greencolor");
            break;
          case ("2"):
            prefix = string.Format(prefix, "yellowcolor");
            break;
          case ("3"):
            prefix = string.Format(prefix, "orangecolor");
            break;
          case ("4"):
            prefix = string.Format(prefix, "redcolor");
            break;
          case ("5"):
            prefix = string.Format(prefix, "greycolor");
            break;
          default:
            prefix = string.Format(prefix, "{0}");
            break;
        }
        sb.AppendFormat("{0}", prefix);
      }

      sb.AppendFormat("{0}\t\t{1}\n", Resources.Date, FormatData(row, "DATE"));
      sb.AppendFormat("{0}\t\t{1}\n", Resources.Time, FormatData(row, "TIME"));
      sb.AppendFormat("{0}\t{1}\n", Resources.InWorkHours, FormatData(row, "IN_WORK_HOURS"));
      sb.AppendFormat("{0}\t{1}\n", Resources.InternalEventID, FormatData(row, "ESM_ID"));
      sb.AppendFormat("{0}\t\t{1}\n", Resources.Server, FormatData(row, "SERVER"));
      sb.AppendFormat("{0}\t{1}\n", Resources.EventClass, FormatData(row, "EVENT_CLASS"));
      sb.AppendFormat("{0}\t{1}\n", Resources.ApplicationName, FormatData(row, "APPLICATION_NAME"));
      sb.AppendFormat("{0}\t\t{1}\n", Resources.NtUserName, FormatData(row, "NT_USER_NAME"));
      sb.AppendFormat("{0}\t{1}\n", Resources.LoginName, FormatData(row, "LOGIN_NAME"));
      sb.AppendFormat("{0}\t{1}\n", Resources.ClientPID, FormatData(row, "CLIENT_PID"));
      sb.AppendFormat("{0}\t\t{1}\n", Resources.SPID, FormatData(row, "SPID"));
      sb.AppendFormat("{0}\t{1}\n", Resources.StartTime, FormatData(row, "START_TIME"));
      sb.AppendFormat("{0}\t\t{1}\n", Resources.Duration, FormatData(row, "DURATION"));
      sb.AppendFormat("{0}\t{1}\n", Resources.DatabaseID, FormatData(row, "DATABASE_ID"));
      sb.AppendFormat("{0}\t{1}\n", Resources.DatabaseName, FormatData(row, "DATABASE_NAME"));
      sb.AppendFormat("{0}\t{1}\n", Resources.TransactionId, FormatData(row, "TRANSACTION_ID"));
      sb.AppendFormat("{0}\t{1}\n", Resources.ErrorCode, FormatData(row, "ERROR"));
      sb.AppendFormat("{0}\t\t{1}\n", Resources.Severity, FormatData(row, "SEVERITY"));
      sb.AppendFormat("{0}\t\t{1}\n", Resources.State, FormatData(row, "STATE"));
      // TEXT_DATA is written raw so its line breaks stay in the description; FormatData would
      // flatten them into spaces.
      sb.AppendFormat("{0}\t{1}\n\n", Resources.TextData, row["TEXT_DATA"].ToString());

      //Add extended data
      extData = row["EXT_TAGS"].ToString();
      if (!string.IsNullOrEmpty(extData))
      {
        sb.Append(GetExtendedDescription(extData));
      }

      //Indicate if there is unicode data
      if (sb.ToString().Contains("???"))
      {
        sb.Append("\n@showwarningunicode@");
      }
      
      return sb.ToString();
    }

    public override string FormatData(DataRow row, string columnId)
    {
      string formattedData;
      string textData;

      try
      {
        switch (columnId)
        {
          case ("PC_ALERT_LEVEL"):
            formattedData = defaultValues.GetDisplayValue(columnId, row["PC_ALERT_LEVEL"].ToString());
            break;
          case ("IN_WORK_HOURS"):
            formattedData = defaultValues.GetDisplayValue(columnId, row["IN_WORK_HOURS"].ToString());
            break;
          case ("DATE"):
            formattedData = (row["DATE"] is DateTime) ? ((DateTime)row["DATE"]).ToShortDateString() : "";
            break;
          case ("TIME"):
            formattedData = (row["TIME"] is DateTime) ? ((DateTime)row["TIME"]).ToLongTimeString() : "";
            break;
          case ("START_TIME"):
            formattedData = (row["START_TIME"] is DateTime) ? ((DateTime)row["START_TIME"]).ToString() : "";
            break;
          case ("TEXT_DATA"):
            //format the data
            textData = row["TEXT_DATA"].ToString();
            // "\r\n" is replaced before a lone "\r", so a Windows line break becomes one space,
            // not two. A lone "\n" is left as it is.
            textData = textData.Replace("\r\n", " ");
            textData = textData.Replace("\r", " ");
            textData = textData.Replace("\t", " ");
            formattedData = textData;
            break;
          default:
            return base.FormatData(row, columnId);
        }
      }
      catch { return base.FormatData(row, columnId); }

      return formattedData;
    }

    public override string FormatData(DataRow row, ColumnHeaderItem column)
    {
      if (!column.IsExtended)
      {
        return this.FormatData(row, column.Id);
      }
      else
      {
        // The extended value comes from the SQL field holding the tag string. If that field is not
        // a string (for example DBNull), it is treated as an empty tag string.
        return FormatExtended(row[column.SqlFieldName] as string ?? string.Empty, column.Id, true);
      }
    }

    public override int GetImage(DataRow row)
    {
      return base.GetImage(row);
    }

    /// <summary>
    /// Returns the text color of the input index. Used only when the extended highlight option is off.
    /// </summary>
    /// <param name="idx">Index of the input row on the current page</param>
    /// <returns>The color to be used for the text of the input row</returns>
    public override Color GetTextColor(int idx)
    {
      // idx must lie within the page; the cache has one entry per row, sized rowsPerPage, so a
      // larger index throws.
      return this.colorsCache[idx];
    }
    #endregion

    /// <summary>
    /// Gets the index's information from the extended tags and removes \r\t\n if trim is true.
    /// </summary>
    /// <param name="extTags">extended tags list</param>
    /// <param name="id">id of extended field to lookup</param>
    /// <param name="trim">Bool indicating whether to remove \r\t\n contained in extended data.</param>
    /// <returns></returns>
    public static string FormatExtended(string extTags, string id, bool trim)
    {
      // Tags look like "%@id@data~id~%". Only the first header and the first footer are used, so
      // when a tag repeats, only the first value is read. If the footer comes before the header,
      // Substring gets a negative length and throws.
      string tagHeader = string.Format("%@{0}@", id);
      string tagFooter = string.Format("~{0}~%", id);

      int startIdx = extTags.IndexOf(tagHeader);
      int endIdx = extTags.IndexOf(tagFooter);

      if (startIdx != -1 && endIdx != -1)
      {
        startIdx += tagHeader.Length;
        string data = extTags.Substring(startIdx, endIdx - startIdx).Trim();
        if (trim)
        {
          data = data.Replace("\n", " ");
          data = data.Replace("\r", " ");
          data = data.Replace("\t", " ");
        }
        return data;
      }
      else
      {
        // Null means the tag is absent. IsMatchingFilter passes this null on to the type-specific
        // comparers.
        return null;
      }
    }

    /// <summary>
    /// Returns the text color based on filters. Used only when the extended highlight is on.
    /// </summary>
    /// <param name="row">Data row to compare with the filters</param>
    /// <returns>The color the row needs to have based on filters, system windows text color if there is no match</returns>
    public Color TextColorMatch(DataRow row)
    {
      // Filters are checked in Index order and the first match supplies the color. Color holds a
      // packed ARGB integer.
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
    /// Returns a bool indicating if the filter applies by comparing the filter lines with the row fields.
    /// </summary>
    /// <param name="filter">Filter to check if it applies</param>
    /// <param name="row">Row to compare</param>
    /// <returns>True if the filter applies</returns>
    private bool IsMatchingFilter(Filter filter, DataRow row)
    {
      try
      {
        bool result = false;
        // Lines are OR-ed together: the first matching line decides, and a filter with no lines
        // never matches. Field types not listed leave result unchanged, so that line takes the
        // previous line's result.
        for (int i = 0; i < filter.Lines.Count; i++)
        {
          FilterLine line = filter.Lines.Lines[i];
          object data = row[line.SqlFieldName];
          if (line.IsExtended)
          {
            // trim is false here, so filters compare against the raw extended text with its line
            // breaks intact, unlike the displayed value.
            data = DataFormatter.FormatExtended((string)data, line.ExtendedFieldName, false);
          }

          switch (line.FieldType)
          {
            case (FieldType.datetime):
              result = IsDateMatch(data, line.Value, line.FieldOperator, line.NotOperator);
              break;
            case (FieldType.time):
              result = IsTimeMatch(data, line.Value, line.FieldOperator, line.NotOperator);
              break;
            case (FieldType.longdatetime):
              result = IsDateTimeMatch(data, line.Value, line.FieldOperator, line.NotOperator);
              break;
            case (FieldType.number):
              result = IsNumericMatch(data, line.Value, line.FieldOperator, line.NotOperator);
              break;
            case (FieldType.tstring):
              result = IsStringMatch(data, line.Value, line.FieldOperator, line.NotOperator);
              break;
          }
          if (result)
          {
            break;
          }
        }
        return result;
      }
      catch { return false; }
    }

    /// <summary>
    /// Compare 2 filters based on their index.
    /// </summary>
    /// <param name="x">Filter to compare</param>
    /// <param name="y">Filter to compare</param>
    /// <returns>-1 if x is smaller, 0 if they are equal, 1 if y is smaller</returns>
    private int CompareFilters(Filter x, Filter y)
    {
      if (x.Index == y.Index) return 0;
      else return (x.Index < y.Index) ? -1 : 1;
    }

    /// <summary>
    /// Returns true if the given field is string. This is used for searching purposes.
    /// </summary>
    /// <param name="fieldName">Name of the field to check</param>
    /// <returns>True if the field is string. False otherwise.</returns>
    public bool IsStringField(string fieldName)
    {
      // Returning false marks a field as non-text, so it is not searched as a string. Any name not
      // listed counts as text.
      switch (fieldName)
      {
        case ("DATE"):
          return false;
        case ("TIME"):
          return false;
        case ("START_TIME"):
          return false;
        case ("END_TIME"):
          return false;
        case ("CLIENT_PID"):
          return false;
        case ("DURATION"):
          return false;
        case ("DATABASE_ID"):
          return false;
        case ("TRANSACTION_ID"):
          return false;
        case ("ERROR"):
          return false;
        case ("SEVERITY"):
          return false;
        case ("STATE"):
          return false;

        // hidden columns
        case ("10"):
          return false;
        case ("11"):
          return false;
        case ("19"):
          return false;
        case ("21"):
          return false;
        case ("22"):
          return false;
        case ("24"):
          return false;
        case ("1D"):
          return false;
        default:
          return true;
      }
    }

    /// <summary>
    /// Gets the ID of the given extended field.
    /// </summary>
    /// <param name="tag">Extended field full tag.</param>
    /// <returns>ID of the extended field inside the tag.</returns>
    private string GetTagId(string tag)
    {
      string startTag = "%@";
      string endTag = "@";

      int startIdx = tag.IndexOf(startTag);
      int endIdx = tag.IndexOf(endTag, startIdx + 3);

      return tag.Substring(startIdx + startTag.Length, endIdx - 2);
    }

    /// <summary>
    /// Gets the data from the extended tag.
    /// </summary>
    /// <param name="tagid">ID of the extended field.</param>
    /// <param name="index">Index of the tag in the ext_tags string.</param>
    /// <returns>Information contained in the extended field tag.</returns>
    private string GetTagData(string tagid, string index)
    {
      string startTag = "%@" + tagid + "@";
      // The end marker is matched by LastIndexOf, so data that itself contains "~" plus the id is
      // kept up to its last occurrence. The pieces passed in have lost their trailing "~%" to the
      // split in GetExtendedDescription, so only the "~id" part remains here.
      string endTag = "~" + tagid;

      int startIdx = index.IndexOf(startTag);
      int endIdx = index.LastIndexOf(endTag);

      return index.Substring(startIdx + startTag.Length, endIdx - startIdx - startTag.Length);
    }

    /// <summary>
    /// Gets the name of the given extended field.
    /// </summary>
    /// <param name="tagid">Id of the extended field.</param>
    /// <returns>Name of the given extended field.</returns>
    private string GetTagName(string tagid)
    {
      if (ExtraFieldsList.ContainsKey(tagid))
        return (ExtraFieldsList[tagid]);
      else
        return "";
    }

    /// <summary>
    /// Gets the string with the extended fields with their
    /// descriptions for the given description string.
    /// </summary>
    /// <param name="ext_tags">Description string containing extended fields.</param>
    /// <returns>String containing the names and data of
    /// the extended fields of the current event</returns>
    private string GetExtendedDescription(string ext_tags)
    {
      StringBuilder sb = new StringBuilder();
      sb.AppendFormat("{0}\n", Resources.ExtFields);
      string fieldname = "";
      string id = "";
      string data = "";
      string[] parsedData;

      //Parse all fields
      parsedData = ext_tags.Split(new string[] { "~%" }, StringSplitOptions.None);
      foreach (string info in parsedData)
      {
        if (info != "")
        {
          try
          {
            id = GetTagId(info);
            fieldname = GetTagName(id);
            data = GetTagData(id, info);
            // Fields whose id is not among the extended columns, or whose data is empty, are left
            // out of the description.
            if ((fieldname != "") && (data != ""))
            {
              sb.AppendFormat("\t{0}:\t{1}\n", fieldname, data);
            }
          }
          catch (System.Exception ex)
          {
            LANDETROLog.LogError("GetExtendedDesciption: " + ex.Message);
            return ("");
          }
        }
      }

      return (sb.ToString());
    }

    /// <summary>
    /// Gets a list with the extended fields and their names
    /// </summary>
    /// <returns>List containing the different extended 
    /// fields names and their description</returns>
    private Dictionary<string, string> GetExtendedFields()
    {
      Dictionary<string, string> ExtendedList = new Dictionary<string, string>();
      EvtViewerColumns columns = new EvtViewerColumns();
      // The columns are enumerated until an empty id comes back. Only extended columns are added;
      // a repeated id throws on Add, and the constructor fails with it.
      string column = columns.MoveFirstColumn(5);
      string id = "";
      string fieldName = "";

      //Parse through all fields
      while (column != "")
      {
        if (columns.GetProperty("IsExtended") == "1")
        {
          id = column;
          fieldName = columns.GetProperty("FieldName");
          ExtendedList.Add(id, fieldName);
        }
        column = columns.MoveNextColumn();
      }
      return (ExtendedList);
    }
  }
}

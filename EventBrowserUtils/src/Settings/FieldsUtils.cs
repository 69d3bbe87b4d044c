/*
 * Describes, for each column, which values and comparison operators the filter editor offers, and
 * picks the input control that suits each column. LoadFieldSettings builds one FieldsUtils entry
 * per column from the XML defaults, read through FieldDefaultValues, and from GetFieldOperators.
 * SetControlForField later reads such an entry to configure a MultipleControl, and can replace its
 * default values with values from the database. Two plain data classes carry column details for
 * building export queries and report headers.
 */
using System;
using System.Collections.Generic;
using CommonUtils;
using selmcrmi;
using FiltersSettings = selmcrmi.FiltersSettings;
using DbStructure = selmcrmi.DbStructure;

namespace EventBrowserUtils.Settings
{
    /// <summary>
    /// Holds the settings of one column; the static methods below create these objects and consume
    /// them.
    /// </summary>
    public class FieldsUtils
    {
        #region member data
        private bool hasDefaultValues;
        private bool hasEditableValues;
        /// <summary>
        /// Maps display text to stored value. It stays null when the column has no XML defaults.
        /// </summary>
        private Dictionary<string, string> defaultValues;
        //operators that should be displayed for the field
        private List<string> fieldOperators;


        #endregion

        #region properties
        public bool HasDefaultValues { get { return hasDefaultValues; } set { hasDefaultValues = value; } }
        public bool HasEditableValues { get { return hasEditableValues; } set { hasEditableValues = value; } }
        public Dictionary<string, string> DefaultValues { get { return defaultValues; } set { defaultValues = value; } }
        public List<string> FieldOperators { get { return fieldOperators; } set { fieldOperators = value; } }

        #endregion

        #region public methods
        //Set the control that should be displayed for the field
        public static void SetControlForField(ref MultipleControl multipleControl, IDbValues dbValues, ColumnHeaderItem column, FieldsUtils field)
        {
            switch (column.FieldType)
            {
                case FiltersSettings.FieldType.Date:
                    multipleControl.SelectedControl = ControlType.crmDateTimePicker;
                    break;
                case FiltersSettings.FieldType.Time:
                    multipleControl.SelectedControl = ControlType.crmTimerPicker;
                    break;
                case FiltersSettings.FieldType.DateTime:
                    multipleControl.SelectedControl = ControlType.crmDateTimer;
                    break;
                case FiltersSettings.FieldType.Numeric:
                    multipleControl.SelectedControl = ControlType.crmNumericEditBox;
                    break;
                default:


                    if (field.HasDefaultValues)
                    {
                        // Editable defaults give an editable combo box; read-only defaults give a
                        // read-only one.
                        multipleControl.SelectedControl = field.HasEditableValues == true ? ControlType.crmComboBoxEditable : ControlType.crmComboBoxReadOnly;
                        multipleControl.Items.Clear();

                        // When the database source knows this column id, its values, fetched by
                        // SQL field name, replace the XML defaults on the field object itself.
                        // Later users of that FieldsUtils therefore see the database values too.
                        if (dbValues != null && dbValues.Fields != null && dbValues.Fields.Contains(column.Id))
                        {
                            field.DefaultValues = dbValues.GetDbValues(column.SqlFieldName);

                        }

                        // Only the display texts, which are the dictionary keys, become items; the
                        // stored values stay in DefaultValues for lookup.
                        foreach (string newItem in field.DefaultValues.Keys)
                        {
                            multipleControl.Items.Add(newItem);
                        }

                        multipleControl.SelectedIndex = 0;
                    }
                    else
                    {
                        // Without default values, this branch selects the numeric edit box
                        // control.
                        multipleControl.SelectedControl = ControlType.crmNumericEditBox;
                    }
                    break;
            }

        }

        /// <summary>
        /// The shorter overloads assume no default values and no color filter.
        /// </summary>
        public static List<string> GetFieldOperators(FiltersSettings.FieldType fieldType)
        {
            return GetFieldOperators(fieldType, false, false, false, null);
        }

        public static List<string> GetFieldOperators(FiltersSettings.FieldType fieldType, string fieldName)
        {            
            return GetFieldOperators(fieldType, false, false, false, fieldName);
        }

        /// <summary>
        /// Returns display strings from the resources, in the order the operator list shows them.
        /// </summary>
        public static List<string> GetFieldOperators(FiltersSettings.FieldType fieldType, bool hasDefaultValues, bool hasEditableValues, bool isForColorFilter, string fieldName)
        {
            //Add operators
            List<string> opList = new List<string>();

            switch (fieldType)
            {
                case FiltersSettings.FieldType.Date:

                    // Date and date-time share the same four operators, while time offers only
                    // LessThan and GreaterThan.
                    opList.Add(Properties.Resources.Equal);
                    opList.Add(Properties.Resources.LessThan);
                    opList.Add(Properties.Resources.GreaterThan);
                    opList.Add(Properties.Resources.Occured);
                    break;
                case FiltersSettings.FieldType.Time:
                    opList.Add(Properties.Resources.LessThan);
                    opList.Add(Properties.Resources.GreaterThan);
                    break;
                case FiltersSettings.FieldType.DateTime:

                    opList.Add(Properties.Resources.Equal);
                    opList.Add(Properties.Resources.LessThan);
                    opList.Add(Properties.Resources.GreaterThan);
                    opList.Add(Properties.Resources.Occured);
                    break;
                case FiltersSettings.FieldType.Numeric:

                    opList.Add(Properties.Resources.Equal);
                    opList.Add(Properties.Resources.LessThan);
                    opList.Add(Properties.Resources.GreaterThan);
                    break;
                default:
                    
                    // A read-only dropdown offers only Equal, which fits its fixed item list. This
                    // check comes before the TextColumns check and takes precedence over it.
                    if (hasDefaultValues && !hasEditableValues)
                    {
                        //Dropdown operators
                        opList.Add(Properties.Resources.Equal);                        
                    }
                    
                    else if (!string.IsNullOrEmpty(fieldName) && 
                        DbStructure.DbStructureInfo.TextColumns.Contains(fieldName))
                    {
                        opList.Add(Properties.Resources.Equal);
                        opList.Add(Properties.Resources.Like);
                        opList.Add(Properties.Resources.Contains);
                    }
                    else
                    {
                        opList.Add(Properties.Resources.Equal);
                        opList.Add(Properties.Resources.Like);
                        opList.Add(Properties.Resources.Contains);
                        opList.Add(Properties.Resources.ValueInList);
                    }
                    break;

            }

            // Color filters get NotEqual appended after the type-specific operators; for a numeric
            // column the result is Equal, LessThan, GreaterThan, NotEqual.
            if (isForColorFilter)
                opList.Add(Properties.Resources.NotEqual);

            return opList;
        }

        public static Dictionary<string, FieldsUtils> LoadFieldSettings(DbStructure.LogType logType, List<ColumnHeaderItem> columnsList)
        {
            return LoadFieldSettings(logType, columnsList, false);
        }
        
        //Load the dropdown controls data
        public static Dictionary<string, FieldsUtils> LoadFieldSettings(DbStructure.LogType logType, List<ColumnHeaderItem> columnsList, bool isForColorFilter)
        {
            Dictionary<string, FieldsUtils> fieldDefinitionsList = new Dictionary<string,FieldsUtils>();
            // Reused across columns. Each HasDefaultValues call resets it through the out
            // parameter, so no value carries over from the previous column.
            bool hasEditableValues = false;
            
            // One FieldDefaultValues serves every column, and its constructor loads the shared XML
            // document on first use.
            FieldDefaultValues defVal = new FieldDefaultValues(logType);

            // For each column: check the XML for defaults, derive the operators from that result
            // and the SQL field name, then load the default values only when they exist.
            for (int i = 0; i < columnsList.Count; i++)
            {
                //Get new field                
                FieldsUtils field = new FieldsUtils();

                //Check if the field has default values
                field.HasDefaultValues = defVal.HasDefaultValues(columnsList[i].Id, out hasEditableValues);

                //Land the operators that should be used for this field
                field.FieldOperators = GetFieldOperators(columnsList[i].FieldType, field.HasDefaultValues, hasEditableValues, isForColorFilter, columnsList[i].SqlFieldName);
                                                
                //if the field contains default values
                if (field.HasDefaultValues)
                {
                    // The editable flag and the values are set only for columns with defaults;
                    // other columns keep false and a null DefaultValues.
                    field.HasEditableValues = hasEditableValues;
                    field.DefaultValues = defVal.GetDefaultValues(columnsList[i].Id);
                }

                // Entries are keyed by column Id. Two columns with the same Id make Add throw, and
                // nothing here catches that exception.
                fieldDefinitionsList.Add(columnsList[i].Id, field);
            }
            return fieldDefinitionsList;
        }

        #endregion
        
    }

    /// <summary>
    /// This class will hold all the required data from a ColumnHeaderItem in order to construct the sql query for the extract plugin
    /// </summary>
    public class SelectedFieldExportQuery
    {
        #region Member Data

        private string columnName;
		private bool isExtended;
		/// <summary>
		/// Backs the ColumnHeaderName property.
		/// </summary>
		private string coloumnHeaderName;
		private string columnId;
		private FiltersSettings.FieldType fieldType;

		#endregion

		#region Properties
		public FiltersSettings.FieldType FieldType
		{
			get
			{
				return this.fieldType;
			}
			set
			{
				this.fieldType = value;
			}
		}

		public string ColumnName
		{
			get
			{
				return this.columnName;
			}
			set
			{
				this.columnName = value;
			}
		}

		public string ColumnHeaderName
		{
			get
			{
				return this.coloumnHeaderName;
			}
			set
			{
				this.coloumnHeaderName = value;
			}
		}

		public string ColumnId
		{
			get
			{
				return this.columnId;
			}
			set
			{
				this.columnId = value;
			}
		}

		public bool IsExtended
		{
			get
			{
				return this.isExtended;
			}
			set
			{
				this.isExtended = value;
			}
		}
		#endregion

		#region Constructors
		public SelectedFieldExportQuery()
		{
			this.columnName = String.Empty;
			this.columnId = String.Empty;
			this.isExtended = false;
			this.coloumnHeaderName = String.Empty;
			// With no arguments, the type is set through the property to -1 cast to FieldType, and
			// the strings start empty rather than null.
			this.FieldType = (FiltersSettings.FieldType)(-1);

		}

		/// <summary>
		/// Parameter order is column name, header text, id, extended flag, then type. Header and id
		/// are both strings, so swapping them still compiles.
		/// </summary>
		public SelectedFieldExportQuery(string columnName, 
                                        string columnHeader,
                                        string columnId, bool isExt,
                                        FiltersSettings.FieldType type)
		{
			this.columnName = columnName;
			this.columnId = columnId;
			this.isExtended = isExt;
			this.coloumnHeaderName = columnHeader;
			this.FieldType = type;
		}
		#endregion

	}

	/// <summary>
	/// This class will provide the necessary information for field headers
	/// </summary>
	public class FieldDefinitionExport
	{
		#region Member Data

		private string columnName;
		private bool isExtended;
		private string columnHeaderName;
		private string columnId;
		/// <summary>
		/// The field type is kept as a plain int here, unlike in SelectedFieldExportQuery, and the
		/// constructor defaults it to -1.
		/// </summary>
		private int fieldType;
		private string reportColumn;
		private string source;
		private string eventId;
		private int index;

		#endregion

		#region Properties

		public int Index
		{
			get
			{
				return this.index;
			}
			set
			{
				this.index = value;
			}
		}

		public string EventId
		{
			get
			{
				return this.eventId;
			}
			set
			{
				this.eventId = value;
			}
		}

		public string Source
		{
			get
			{
				return this.source;
			}
			set
			{
				this.source = value;
			}
		}

		public string ReportColumn
		{
			get
			{
				return this.reportColumn;
			}
			set
			{
				this.reportColumn = value;
			}
		}

		public int FieldType
		{
			get
			{
				return this.fieldType;
			}
			set
			{
				this.fieldType = value;
			}
		}

		public string ColumnName
		{
			get
			{
				return this.columnName;
			}
			set
			{
				this.columnName = value;
			}
		}

		public string ColumnHeaderName
		{
			get
			{
				return this.columnHeaderName;
			}
			set
			{
				this.columnHeaderName = value;
			}
		}

		public string ColumnId
		{
			get
			{
				return this.columnId;
			}
			set
			{
				this.columnId = value;
			}
		}

		public bool IsExtended
		{
			get
			{
				return this.isExtended;
			}
			set
			{
				this.isExtended = value;
			}
		}
		#endregion

		#region Constructors

		/// <summary>
		/// All strings start empty, the field type starts at -1 and Index at 0.
		/// </summary>
		public FieldDefinitionExport()
		{
			this.columnName = String.Empty;
			this.columnId = String.Empty;
			this.isExtended = false;
			this.columnHeaderName = String.Empty;
			this.FieldType = -1;
			this.ReportColumn = String.Empty;
			this.Source = String.Empty;
			this.EventId = String.Empty;
			this.Index = 0;
		}
		#endregion
	}
}

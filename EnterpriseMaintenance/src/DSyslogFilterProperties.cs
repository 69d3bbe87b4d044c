/*
 * Edits one syslog filter condition. On load, the condition stored serialized in JobFilter.Tag is
 * turned back into a SyslogCondition and shown in three text boxes and two drop-down lists. On
 * save, the controls are read into a new SyslogCondition, which is serialized back into Tag and
 * passed to SyslogEventsParser to rebuild JobFilter.Filter. Each edit control and list is wired to
 * OnChange, which marks the page dirty, and validation never rejects a save.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using CommonUtils.PropertyPage;
using GarreNo;
using ScanningProfiles;

using selmcrmi;
using selmcrmi.ImportExportSettings;
using selmcrmi.DbStructure; // GetLogTablesInfo on an instance (the ArrayList extension)
using SipConditions = System.Collections.Generic.List<ScanningProfiles.RuleCondition>;

namespace EnterpriseMaintenance
{
	/// <summary>
	/// Property page that edits a syslog filter kept in the JobFilter data object. The condition is
	/// stored serialized in Tag and also converted into Filter on save.
	/// </summary>
	public class DSyslogFilterProperties : CommonUtils.PropertyPage.PropertyPageBase
	{

		#region Construction/Destruction
		/// <summary>
		/// InitializeComponent also subscribes the Load, SaveData and ValidateData handlers and
		/// OnChange, so nothing is loaded until the form's Load event fires.
		/// </summary>
		public DSyslogFilterProperties()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		#endregion	// Construction/Destruction
		
		#region Public properties

		/// <summary>
		/// Typed view over DataObject: the setter stores any value unchecked, and the getter reads
		/// it back with an "as" cast, so a DataObject of another type comes back as null.
		/// </summary>
		public selmcrmi.ImportExportSettings.JobFilter JobFilter
		{
			get
			{
				// With no data object, a new filter is created for the first syslog log table. An
				// empty table list throws here.
				if (DataObject == null)
				{
					DataObject = new selmcrmi.ImportExportSettings.JobFilter();

					selmcrmi.DbStructure.DbStructureInfo dbStructure = new selmcrmi.DbStructure.DbStructureInfo();
					// The new filter's Logs list starts with one Id, the one of the first table
					// returned.
					ArrayList syslogTables = dbStructure.GetLogTablesInfo(selmcrmi.DbStructure.LogType.Syslog);
					(DataObject as selmcrmi.ImportExportSettings.JobFilter).Logs.Add(((selmcrmi.DbStructure.LogTableInfo)syslogTables[0]).Id);
				}
				return DataObject as selmcrmi.ImportExportSettings.JobFilter;
			}
			set
			{
				DataObject = value;
			}
		}
		#endregion	// Public properties

		#region Private methods

		/// <summary>
		/// Runs once per form load, after the constructor has built the controls.
		/// </summary>
		private void DSyslogFilterProperties_Load(object sender, System.EventArgs e)
		{
			// This must be created before LoadConditionsPage, which fills the severity and
			// facility lists from it.
			crmiSyslogInfo = new selmcrmi.SyslogInfo.SyslogInfoManager();
			LoadConditionsPage();
			// Filling the controls raises OnChange, so the dirty flag is reset after loading.
			IsDirty = false;

		}//DSyslogFilterProperties_Load

		/// <summary>
		/// Reading JobFilter here can create a default DataObject if none was set, so Tag is then
		/// the new filter's Tag.
		/// </summary>
		private void LoadConditionsPage()
		{
			// If Tag does not deserialize to a SyslogCondition, the page shows empty text and "no
			// filter" in both lists.
			SyslogCondition condition = RuleCondition.Deserialize(this.JobFilter.Tag, typeof(SyslogCondition)) as SyslogCondition;
			if (condition != null)
			{
				this.edMessage.Text = condition.Message;
				this.edProcess.Text = condition.Process;
				this.edComputer.Text = condition.Computer;
				LoadSeverityList(condition.Severity);
				LoadFacilityList(condition.Facility);

			}
			else
			{
				this.edMessage.Text = "";
				this.edProcess.Text = "";
				this.edComputer.Text = "";
				LoadSeverityList(-1);
				LoadFacilityList(-1);
			}
		}//LoadConditionsPage

		/// <summary>
		/// Builds the list from the values that crmiSyslogInfo loads, after the "no filter" entry.
		/// For example, if the entry with Value 3 is added at index 4, a selection of 3 gives sel =
		/// 4. If several entries share the selection value, the last one added wins.
		/// </summary>
		private void LoadSeverityList(int selection)
		{
			// Index 0 is the "no filter" entry added first. It stays selected when no entry's
			// Value matches, for example when selection is -1.
			int sel = 0;
			cbSeverity.Items.Clear();
			AddNotFilter(cbSeverity);
			List<selmcrmi.SyslogInfo.SeverityData> logInfoCollection = crmiSyslogInfo.
			LoadSeverityData();
			foreach (selmcrmi.SyslogInfo.SeverityData entry in logInfoCollection)
			{
				// The item type is shared with DSyslogRuleProperties, so the list shows Name while
				// Value is the number that is saved.
				DSyslogRuleProperties.SyslogInfo syslogInfo = new DSyslogRuleProperties.SyslogInfo();
				syslogInfo.Name = entry.DisplayValue;
				syslogInfo.Value = entry.Value;
				int current = cbSeverity.Items.Add(syslogInfo);
				if (syslogInfo.Value == selection)
					sel = current;
			}
			// Setting SelectedIndex raises SelectedIndexChanged and so OnChange; Load clears the
			// dirty flag afterwards.
			cbSeverity.SelectedIndex = sel;
		}

		/// <summary>
		/// Works the same way as LoadSeverityList, but for facility values.
		/// </summary>
		private void LoadFacilityList(int selection)
		{
			int sel = 0;
			cbFacility.Items.Clear();
			AddNotFilter(cbFacility);
			List<selmcrmi.SyslogInfo.FacilityData> logInfoCollection = crmiSyslogInfo.
			LoadFacilityData();
			foreach (selmcrmi.SyslogInfo.FacilityData entry in logInfoCollection)
			{
				DSyslogRuleProperties.SyslogInfo syslogInfo = new DSyslogRuleProperties.SyslogInfo();
				syslogInfo.Name = entry.DisplayValue;
				syslogInfo.Value = entry.Value;
				int current = cbFacility.Items.Add(syslogInfo);
				if (syslogInfo.Value == selection)
					sel = current;
			}
			cbFacility.SelectedIndex = sel;
		}

		/// <summary>
		/// Called right after Items.Clear, so the entry lands at index 0 and is selected until the
		/// caller picks another index.
		/// </summary>
		private void AddNotFilter(ComboBox combo)
		{
			DSyslogRuleProperties.SyslogInfo syslogInfo = new DSyslogRuleProperties.SyslogInfo();
			syslogInfo.Name = EnterpriseMaintenance.Properties.Resources.NoFilter;
			syslogInfo.Value = -1;
			combo.SelectedIndex = combo.Items.Add(syslogInfo);
		}
		
		/// <summary>
		/// The isNew and sender arguments are not used; every save rewrites the whole condition.
		/// </summary>
		private void DSyslogFilterProperties_SaveData(bool isNew, CommonUtils.PropertyPage.PropertyPageBase sender)
		{
			SaveConditionsPage();
		}//DSyslogFilterProperties_SaveData

		protected void SaveConditionsPage()
		{
			SyslogCondition condition = new SyslogCondition();
			// Trimming turns text that holds only whitespace into an empty string before it is
			// stored and parsed.
			condition.Message = this.edMessage.Text.Trim();
			condition.Process = this.edProcess.Text.Trim();
			condition.Computer = this.edComputer.Text.Trim();

			// -1 is the value stored for "no filter", the same value AddNotFilter gives its entry.
			if (cbSeverity.SelectedIndex != -1)
				condition.Severity = ((DSyslogRuleProperties.SyslogInfo)cbSeverity.Items[cbSeverity.SelectedIndex]).Value;
			else
				condition.Severity = -1;

			// Same rule as for severity: no selection stores -1.
			if (cbFacility.SelectedIndex != -1)
				condition.Facility = ((DSyslogRuleProperties.SyslogInfo)cbFacility.Items[cbFacility.SelectedIndex]).Value;
			else
				condition.Facility = -1;

			// Tag is written before the filter expression, so it keeps the new condition even if
			// building the expression fails.
			this.JobFilter.Tag = RuleCondition.Serialize(condition, typeof(SyslogCondition));
			SaveConditionFilters(condition);
		}//SaveConditionsPage
		
		/// <summary>
		/// Each condition field, including a -1 severity or facility, is passed to the parser,
		/// which then builds the expression.
		/// </summary>
		private void SaveConditionFilters(SyslogCondition condition)
		{
			// Failures are only logged. The page still saves, and Filter keeps whatever value it
			// had before.
			try
			{
				SyslogEventsParser parser = new SyslogEventsParser();
				parser.AddMessages(condition.Message);
				parser.AddProcesses(condition.Process);
				parser.AddComputers(condition.Computer);
				parser.AddSeverity(condition.Severity);
				parser.AddFacility(condition.Facility);
				// GetFilter receives the current Filter value, and its result replaces it.
				this.JobFilter.Filter = parser.GetFilter(this.JobFilter.Filter);
			}
			catch (Exception ex)
			{
				// Only the exception message is logged, with no stack trace.
				LANDETROLog.LogError("Failed to save the filtering conditions " + ex.Message);
			}

		}

		/// <summary>
		/// Wired to ValidateData in InitializeComponent.
		/// </summary>
		private bool DSyslogFilterProperties_ValidateData()
		{
			// Nothing on this page blocks saving.
			return true;
		}//DSyslogFilterProperties_ValidateData

		/// <summary>
		/// Shared TextChanged/SelectedIndexChanged handler for all five input controls.
		/// </summary>
		private void OnChange(object sender, System.EventArgs e)
		{
			IsDirty = true;
		}//OnChange

		#endregion	// Private methods

		/// <summary>
		/// Disposes the designer components container, if any, before the base class disposes the
		/// form.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		#region Designer generated code
		private System.Windows.Forms.TabPage tabPageFilter;
		private System.Windows.Forms.ComboBox cbSeverity;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox cbFacility;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label6;
		protected internal System.Windows.Forms.TextBox edProcess;
		private System.Windows.Forms.Label label7;
		protected internal System.Windows.Forms.TextBox edMessage;
		private CommonUtils.PropertyPage.PropertyPageHeader propertyPageHeader4;
		private System.Windows.Forms.Label label1;
		protected internal System.Windows.Forms.TextBox edComputer;
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Stays null until the Load handler sets it; LoadSeverityList and LoadFacilityList use it
		/// and so need to run after that point.
		/// </summary>
		private selmcrmi.SyslogInfo.SyslogInfoManager crmiSyslogInfo;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DSyslogFilterProperties));
			this.tabPageFilter = new System.Windows.Forms.TabPage();
			this.label1 = new System.Windows.Forms.Label();
			this.edComputer = new System.Windows.Forms.TextBox();
			this.cbSeverity = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.cbFacility = new System.Windows.Forms.ComboBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.edProcess = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.edMessage = new System.Windows.Forms.TextBox();
			this.propertyPageHeader4 = new CommonUtils.PropertyPage.PropertyPageHeader();
			this.tabProperties.SuspendLayout();
			this.tabPageFilter.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabProperties
			// 
			this.tabProperties.Controls.Add(this.tabPageFilter);
			// 
			// btnApply
			// 
			resources.ApplyResources(this.btnApply, "btnApply");
			// 
			// btnOK
			// 
			resources.ApplyResources(this.btnOK, "btnOK");
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			// 
			// tabPageFilter
			// 
			this.tabPageFilter.Controls.Add(this.label1);
			this.tabPageFilter.Controls.Add(this.edComputer);
			this.tabPageFilter.Controls.Add(this.cbSeverity);
			this.tabPageFilter.Controls.Add(this.label3);
			this.tabPageFilter.Controls.Add(this.cbFacility);
			this.tabPageFilter.Controls.Add(this.label4);
			this.tabPageFilter.Controls.Add(this.label6);
			this.tabPageFilter.Controls.Add(this.edProcess);
			this.tabPageFilter.Controls.Add(this.label7);
			this.tabPageFilter.Controls.Add(this.edMessage);
			this.tabPageFilter.Controls.Add(this.propertyPageHeader4);
			resources.ApplyResources(this.tabPageFilter, "tabPageFilter");
			this.tabPageFilter.Name = "tabPageFilter";
			this.tabPageFilter.UseVisualStyleBackColor = true;
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// edComputer
			// 
			this.edComputer.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.RecentlyUsedList;
			resources.ApplyResources(this.edComputer, "edComputer");
			this.edComputer.Name = "edComputer";
			this.edComputer.TextChanged += new System.EventHandler(this.OnChange);
			// 
			// cbSeverity
			// 
			this.cbSeverity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbSeverity.FormattingEnabled = true;
			resources.ApplyResources(this.cbSeverity, "cbSeverity");
			this.cbSeverity.Name = "cbSeverity";
			this.cbSeverity.SelectedIndexChanged += new System.EventHandler(this.OnChange);
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// cbFacility
			// 
			this.cbFacility.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbFacility.FormattingEnabled = true;
			resources.ApplyResources(this.cbFacility, "cbFacility");
			this.cbFacility.Name = "cbFacility";
			this.cbFacility.SelectedIndexChanged += new System.EventHandler(this.OnChange);
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			// 
			// edProcess
			// 
			this.edProcess.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.RecentlyUsedList;
			resources.ApplyResources(this.edProcess, "edProcess");
			this.edProcess.Name = "edProcess";
			this.edProcess.TextChanged += new System.EventHandler(this.OnChange);
			// 
			// label7
			// 
			resources.ApplyResources(this.label7, "label7");
			this.label7.Name = "label7";
			// 
			// edMessage
			// 
			resources.ApplyResources(this.edMessage, "edMessage");
			this.edMessage.Name = "edMessage";
			this.edMessage.TextChanged += new System.EventHandler(this.OnChange);
			// 
			// propertyPageHeader4
			// 
			resources.ApplyResources(this.propertyPageHeader4, "propertyPageHeader4");
			this.propertyPageHeader4.Image = ((System.Drawing.Image)(resources.GetObject("propertyPageHeader4.Image")));
			this.propertyPageHeader4.Name = "propertyPageHeader4";
			this.propertyPageHeader4.TabStop = false;
			// 
			// DSyslogFilterProperties
			// 
			this.AcceptButton = this.btnOK;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.btnCancel;
			this.Name = "DSyslogFilterProperties";
			this.SaveData += new CommonUtils.PropertyPage.PropertyPageBase.SaveDataDelegate(this.DSyslogFilterProperties_SaveData);
			this.ValidateData += new CommonUtils.PropertyPage.PropertyPageBase.ValidateDataDelegate(this.DSyslogFilterProperties_ValidateData);
			this.Load += new System.EventHandler(this.DSyslogFilterProperties_Load);
			this.tabProperties.ResumeLayout(false);
			this.tabPageFilter.ResumeLayout(false);
			this.tabPageFilter.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}

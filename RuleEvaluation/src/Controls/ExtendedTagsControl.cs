using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using selmcrmi;
using RulesSettings = selmcrmi.RulesSettings;

// Module Interfaces
using ODBCModuleWrapper;
using System.IO;
using System.Xml;
using RuleEvaluation.Properties;
using RuleEvaluation.Forms;
using RuleEvaluation.Helpers;

namespace RuleEvaluation.Controls
{
    /// <summary>
    /// Class used to represent the extended tags control
    /// </summary>
    public class ExtendedTagsControl : UserControl
    {
        private RulesSettings.RuleType ruleType; //holds the value of the rule type
        /// <summary>
        /// Maps a tag name to its tag ID; the combo box items are rebuilt from it on each update.
        /// </summary>
        private Dictionary<string, string> tagsHashtable; //dictionary holding extended tags values
        /// <summary>
        /// Created on first use and reused for later dialogs.
        /// </summary>
        private SnmpOidForm snmpOidForm; // SNMP Oid form used to configure SNMP OIDs (used for SNMP rules)

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;
        private ContextMenuStrip cmExtendedTags;
        private ToolStripMenuItem removeTagToolStripMenuItem;
        private Button btnAdd;
        private ComboBox cbExtendedTags;
        private Label lblValue;
        private TextBox tbValue;
        private Label lblExtendedField;
        private ListView lvExtendedTags;
        private ColumnHeader chExtendedField;
        private ColumnHeader chValue;

        #region Properties

        /// <summary>
        /// Gets or sets the extended tags collection
        /// </summary>
        [Browsable(false)]
        public Dictionary<ExtendedTagItem, String> ExtendedTags { get; set; }

        /// <summary>
        /// Gets or sets if all extended publicTags have been processed
        /// </summary>
        [Browsable(false)]
        public bool ExtendedTagsProcessed { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Construction of ExtendedTagsControl class
        /// </summary>
        public ExtendedTagsControl()
        {
            // This constructor does not call InitializeControl, so tagsHashtable stays null and
            // ruleType keeps its default value.
            InitializeComponent();
        }

        /// <summary>
        /// Construction of ExtendedTagsControl class
        /// </summary>
        /// <param name="ruleType">the rule type</param>
        public ExtendedTagsControl(RulesSettings.RuleType ruleType)
        {
            this.InitializeComponent();
            InitializeControl(ruleType);
        }

        /// <summary>
        /// Initialization of the control
        /// </summary>
        private void InitializeControl(RulesSettings.RuleType ruleType)
        {
            this.ruleType = ruleType;
            tagsHashtable = new Dictionary<string, string>();
            ExtendedTagsProcessed = false;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Method for updating the control'd display information
        /// </summary>
        public void UpdateControl()
        {
            // Any exception ends the update silently, and the combo box may be left empty or
            // partly filled.
            try
            {
                // Clear the tags combo box 
                cbExtendedTags.Items.Clear();

                switch (ruleType)
                {
                    case RulesSettings.RuleType.SNMP:
                        {
                            // Clears OIDs added earlier through the dialog, so each update removes
                            // them from the combo box. Entries already in ExtendedTags are not
                            // touched.
                            tagsHashtable.Clear();
                            break;
                        }

                    case RulesSettings.RuleType.Archive:
                        {
                            // Create a dictionary to hold the archive tags
                            tagsHashtable.Clear();

                            // Try to open the archive columns confiburation file
                            GlobalConfig gc = new GlobalConfig();
                            string archiveColumnsConfigFilePath = Path.Combine(gc.DataFolder, Resources.ExtendedTagColumnsConfigFilePath);

                            try
                            {
                                XmlDocument doc = new XmlDocument();
                                doc.Load(archiveColumnsConfigFilePath);

                                XmlNodeList configColumnsNodes = doc.SelectNodes("/SELMConfiguration/Configuration/Columns");

                                foreach (XmlNode configColumnsNode in configColumnsNodes)
                                {
                                    // Only the Columns node with id "5" is read, and in it only
                                    // columns whose SqlFieldName is EXT_TAGS. A missing attribute
                                    // or child element throws, which the catch below swallows, and
                                    // ExtendedTagsProcessed keeps its earlier value.
                                    if (@"5" == configColumnsNode.Attributes["id"].Value)
                                    {
                                        XmlNodeList configColumnNodes = configColumnsNode.SelectNodes("Column");

                                        foreach (XmlNode configColumnNode in configColumnNodes)
                                        {
                                            if (@"EXT_TAGS" == configColumnNode["SqlFieldName"].InnerText)
                                            {
                                                // Maps the field name to the Column id; a repeated
                                                // name keeps the last id.
                                                tagsHashtable[configColumnNode["FieldName"].InnerText] = configColumnNode.Attributes["id"].Value;
                                            }
                                        }
                                    }
                                }

                                // Update the extended tags processed flag to true
                                ExtendedTagsProcessed = true;
                            }
                            catch (Exception)
                            {
                            }

                            break;
                        }

                    case RulesSettings.RuleType.Firewall:
                        {
                            FillTagsHashtable(string.Format("SELECT * FROM {0}", "w3celf_extra_fields"), "FIELD_NAME", "FIELD_ID");
                            break;
                        }

                    case RulesSettings.RuleType.Syslog:
                        {
                            FillTagsHashtable(string.Format("SELECT * FROM {0}", "tags"), "NAME", "TAG_ID");
                            break;
                        }
                }

                // Create a temporary collection
                List<ExtendedTagItem> tempExtendedTagItemCollection = new List<ExtendedTagItem>();
                foreach (KeyValuePair<string, string> kvp in tagsHashtable)
                {
                    // The dictionary key becomes TagName and the value becomes TagID.
                    ExtendedTagItem item = new ExtendedTagItem { TagID = kvp.Value, TagName = kvp.Key };
                    tempExtendedTagItemCollection.Add(item);
                }

                // The SNMP combo box holds only this placeholder after an update, because
                // tagsHashtable was cleared. It is left unsorted so that it stays at index 0.
                if (RulesSettings.RuleType.SNMP == ruleType)
                {
                    // Add the "SNMP OID ..." item
                    tempExtendedTagItemCollection.Add(new ExtendedTagItem { TagName = Resources.ExtendedTagSnmpFirstComboBoxItemText });
                }
                else
                {
                    // Sort the temp collection
                    tempExtendedTagItemCollection.Sort(new ExtendedTagItemComparer());
                }

                // Which five entries are dropped depends on the order set by
                // ExtendedTagItemComparer, so changing the comparer changes what is removed. With
                // five or fewer entries nothing is removed.
                if (ruleType == RulesSettings.RuleType.Syslog && tempExtendedTagItemCollection.Count > 5)
                {
                    // Remove the first five extended fields - they are identical with the export fields
                    tempExtendedTagItemCollection.RemoveRange(0, 5);
                }

                // Add the tag from the temporary collection to the final storage collection
                foreach (ExtendedTagItem tempItem in tempExtendedTagItemCollection)
                {
                    cbExtendedTags.Items.Add(tempItem);
                }
                
                // Set the "Add" button enabled state
                if (ExtendedTagsProcessed)
                {
                    // Enabled even with no selection; AddExtendedTagToList still returns while
                    // SelectedIndex is -1.
                    btnAdd.Enabled = true;
                }
                else
                {
                    btnAdd.Enabled = false;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Method for filling in the extended tags dictionary
        /// </summary>
        private void FillTagsHashtable(string selectStatement, string fieldName, string fieldID)
        {
            try
            {
                DBAccessWr dbAccessObj = new DBAccessWr();
                dbAccessObj.Connect();
                // Cleared only after Connect, so an exception from Connect leaves the previous
                // tags in place.
                tagsHashtable.Clear();

                if (dbAccessObj.IsConnected())
                {
                    ODBCRecordSetWr recordset = dbAccessObj.CreateRecordSet(selectStatement);
                    ODBCRowSetWr rowset = recordset.CreateRowSet();
                    // Reads rows starting at 0, with 10000 passed as the last argument.
                    recordset.Fetch(rowset, 0, 10000);

                    int count = rowset.RowCount();
                    for (int i = 0; i < count; i++)
                    {
                        string extTagName = rowset.GetRowAt(i).GetStringField(fieldName);
                        string extTagID = rowset.GetRowAt(i).GetStringField(fieldID);

                        // When names repeat, the last row read wins.
                        tagsHashtable[extTagName] = extTagID;
                    }

                    // "Field 1" to "Field 28" are added only when the query returned at least one
                    // row; an empty table leaves both them and the processed flag unset. IDs are
                    // two-digit, e.g. Field 7 gets "07".
                    if (count > 0)
                    {
                        if (ruleType == RulesSettings.RuleType.Syslog)
                        {
                            // Add from Field 1 to Field 28 manually
                            for (int i = 1; i <= 28; i++)
                            {
                                // The indexer overwrites a database tag with the same name, e.g. a
                                // row named "Field 3" ends up with ID "03".
                                tagsHashtable[string.Format("Field {0}", i)] = i.ToString("00");
                            }
                        }
                        // Set the extended tags processed flag
                        ExtendedTagsProcessed = true;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Method for refreshing information about extended tags
        /// </summary>
        private void RefreshExtendedTags()
        {
            if (-1 == cbExtendedTags.SelectedIndex)
            {
                // Disable the add button
                btnAdd.Enabled = false;
                return;
            }

            ExtendedTagItem eti = cbExtendedTags.SelectedItem as ExtendedTagItem;
            // A field already in the list shows its stored value and cannot be added a second
            // time.
            if (ExtendedTags.ContainsKey(eti))
            {
                // Disable the add button
                btnAdd.Enabled = false;

                // Set the textbox value
                tbValue.Text = ExtendedTags[eti];
            }
            else
            {
                // Enable the add button
                btnAdd.Enabled = true;

                // Reset the textbox value
                tbValue.Text = string.Empty;
            }

            if (RulesSettings.RuleType.SNMP == ruleType)
            {
                try
                {
                    // For SNMP rules, index 0 is always the placeholder item added by
                    // UpdateControl, so picking it opens the OID dialog instead of choosing a
                    // field.
                    if (0 == cbExtendedTags.SelectedIndex)
                    {
                        // Instantiate the SNMP OID form
                        if (null == snmpOidForm)
                        {
                            snmpOidForm = new SnmpOidForm();
                        }

                        if (DialogResult.OK == snmpOidForm.ShowDialog())
                        {
                            ExtendedTagItem snmpOidTag = snmpOidForm.ExtendedTagItem;

                            // The new tag is added only when no combo item shares its TagName;
                            // otherwise the combo box and tagsHashtable stay unchanged.
                            bool shouldInsert = false;
                            foreach (object o in cbExtendedTags.Items)
                            {
                                ExtendedTagItem item = o as ExtendedTagItem;
                                if (item.TagName == snmpOidTag.TagName)
                                {
                                    shouldInsert = true;
                                    break;
                                }
                            }

                            if (!shouldInsert)
                            {
                                // Add the received extended tag to the tagsHashtable
                                tagsHashtable[snmpOidTag.TagName] = snmpOidTag.TagID;

                                // Insert the received tag into the cbExtendedTags                                 
                                cbExtendedTags.Items.Add(snmpOidTag);
                                // Selecting the new tag raises SelectedIndexChanged and re-enters
                                // this method with a non-zero index, so the dialog is not shown
                                // again and the Add button reflects the new tag.
                                cbExtendedTags.SelectedIndex = cbExtendedTags.Items.Count - 1;
                            }
                        }
                    }

                    // Index 0 here means the dialog was cancelled or returned an already listed
                    // name, so the placeholder stays selected and cannot be added as a field.
                    if (0 == cbExtendedTags.SelectedIndex)
                    {
                        btnAdd.Enabled = false;
                    }

                    // SNMP rules count as processed after any selection, including a cancelled
                    // dialog.
                    ExtendedTagsProcessed = true;
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Method for removing tags from the extended tags list
        /// </summary>
        private void RemoveTagsFromList()
        {
            foreach (ListViewItem lvi in lvExtendedTags.SelectedItems)
            {
                ExtendedTagItem eti = lvi.Tag as ExtendedTagItem;

                lvExtendedTags.Items.Remove(lvi);
                ExtendedTags.Remove(eti);

                ExtendedTagItem selectedEti = cbExtendedTags.SelectedItem as ExtendedTagItem;
                // When the removed field is the one selected in the combo box, refreshing
                // re-enables Add and clears the value box.
                if (selectedEti == eti)
                {
                    RefreshExtendedTags();
                }
            }
        }

        /// <summary>
        /// Method for adding extended tag to the extended tags list
        /// </summary>
        private void AddExtendedTagToList()
        {
            if (-1 == cbExtendedTags.SelectedIndex)
            {
                return;
            }

            // Only an exactly empty value is rejected; whitespace is accepted.
            if (string.Empty == tbValue.Text)
            {
                return;
            }

            // Create a list view item and add it to lvExtendedTags
            ExtendedTagItem tag = cbExtendedTags.SelectedItem as ExtendedTagItem;
            // Dictionary.Add throws for an existing key. Both the button and the Enter key act
            // only while btnAdd is enabled, and RefreshExtendedTags disables it for fields already
            // in ExtendedTags.
            ExtendedTags.Add(tag, tbValue.Text);

            ListViewItem lvi = new ListViewItem(new string[] { tag.TagName, tbValue.Text })
            {
                Tag = tag
            };

            lvExtendedTags.Items.Add(lvi);
            // ListView sorts by item text, which is the TagName in the first column.
            lvExtendedTags.Sorting = SortOrder.Ascending;
            lvExtendedTags.Sort();

            // Disable the add button
            btnAdd.Enabled = false;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Event handler used to catch the <see cref="ComboBox.SelectedIndexChanged"/> event
        /// </summary>
        /// <param name="sender">the object generating the event</param>
        /// <param name="e">parameters associated with the event</param>
        private void cbExtendedTags_SelectedIndexChanged(object sender, EventArgs e)
        {
            RefreshExtendedTags();
        }

        /// <summary>
        /// Event handler used to catch the <see cref="Button.Click"/> event
        /// </summary>
        /// <param name="sender">the object generating the event</param>
        /// <param name="e">parameters associated with the event</param>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            AddExtendedTagToList();
        }

        /// <summary>
        /// Event handler used to catch the <see cref="ContextMenuStrip.Opening"/> event
        /// </summary>
        /// <param name="sender">the object generating the event</param>
        /// <param name="e">parameters associated with the event</param>
        private void cmExtendedTags_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // No selection cancels the menu; otherwise the label matches one or several fields.
            switch (lvExtendedTags.SelectedIndices.Count)
            {
                case 0:
                    {
                        e.Cancel = true;
                        return;
                    }

                case 1:
                    {
                        removeTagToolStripMenuItem.Text = Resources.ExtendedTagRemoveField;
                        break;
                    }

                default:
                    {
                        removeTagToolStripMenuItem.Text = Resources.ExtendedTagRemoveFields;
                        break;
                    }
            }
        }

        /// <summary>
        /// Event handler used to catch the <see cref="ToolStripItem.Click"/> event
        /// </summary>
        /// <param name="sender">the object generating the event</param>
        /// <param name="e">parameters associated with the event</param>
        private void removeTagToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RemoveTagsFromList();
        }

        /// <summary>
        /// Event handler used to catch the <see cref="Control.KeyDown"/> event
        /// </summary>
        /// <param name="sender">the object generating the event</param>
        /// <param name="e">parameters associated with the event</param>
        private void tbValue_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyData includes modifiers, so only a plain Enter adds, and only while Add is
            // enabled.
            if (Keys.Return == e.KeyData)
            {
                if (btnAdd.Enabled)
                {
                    AddExtendedTagToList();
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Event handler used to catch the <see cref="Control.KeyDown"/> event
        /// </summary>
        /// <param name="sender">the object generating the event</param>
        /// <param name="e">parameters associated with the event</param>
        private void lvExtendedTags_KeyDown(object sender, KeyEventArgs e)
        {
            // Only a plain Delete removes the selected rows.
            if (Keys.Delete == e.KeyData)
            {
                RemoveTagsFromList();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Event handler used to catch the <see cref="OnLoad"/> event
        /// </summary>
        /// <param name="e">parameters associated with the event</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Initialize the extended tags collection
            if (!DesignMode)
            {
                // ExtendedTags is created here at run time and replaces any dictionary assigned
                // before the control loads; the methods that use it need OnLoad to have run first.
                ExtendedTags = new Dictionary<ExtendedTagItem, string>();

                // Perform control update
                UpdateControl();
            }
        }

        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.cmExtendedTags = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.removeTagToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.btnAdd = new System.Windows.Forms.Button();
            this.cbExtendedTags = new System.Windows.Forms.ComboBox();
            this.lblValue = new System.Windows.Forms.Label();
            this.tbValue = new System.Windows.Forms.TextBox();
            this.lblExtendedField = new System.Windows.Forms.Label();
            this.lvExtendedTags = new System.Windows.Forms.ListView();
            this.chExtendedField = new System.Windows.Forms.ColumnHeader();
            this.chValue = new System.Windows.Forms.ColumnHeader();
            this.cmExtendedTags.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmExtendedTags
            // 
            this.cmExtendedTags.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.removeTagToolStripMenuItem});
            this.cmExtendedTags.Name = "cmExtendedTags";
            this.cmExtendedTags.Size = new System.Drawing.Size(141, 26);
            this.cmExtendedTags.Opening += new System.ComponentModel.CancelEventHandler(this.cmExtendedTags_Opening);
            // 
            // removeTagToolStripMenuItem
            // 
            this.removeTagToolStripMenuItem.Name = "removeTagToolStripMenuItem";
            this.removeTagToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
            this.removeTagToolStripMenuItem.Text = "Remove Tag";
            this.removeTagToolStripMenuItem.Click += new System.EventHandler(this.removeTagToolStripMenuItem_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAdd.Location = new System.Drawing.Point(264, 82);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(108, 23);
            this.btnAdd.TabIndex = 11;
            this.btnAdd.Text = "Add";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // cbExtendedTags
            // 
            this.cbExtendedTags.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbExtendedTags.DropDownHeight = 300;
            this.cbExtendedTags.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbExtendedTags.DropDownWidth = 200;
            this.cbExtendedTags.FormattingEnabled = true;
            this.cbExtendedTags.IntegralHeight = false;
            this.cbExtendedTags.Location = new System.Drawing.Point(264, 16);
            this.cbExtendedTags.Name = "cbExtendedTags";
            this.cbExtendedTags.Size = new System.Drawing.Size(108, 21);
            this.cbExtendedTags.TabIndex = 8;
            this.cbExtendedTags.SelectedIndexChanged += new System.EventHandler(this.cbExtendedTags_SelectedIndexChanged);
            // 
            // lblValue
            // 
            this.lblValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblValue.AutoSize = true;
            this.lblValue.Location = new System.Drawing.Point(261, 40);
            this.lblValue.Name = "lblValue";
            this.lblValue.Size = new System.Drawing.Size(37, 13);
            this.lblValue.TabIndex = 9;
            this.lblValue.Text = "Value:";
            // 
            // tbValue
            // 
            this.tbValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbValue.Location = new System.Drawing.Point(264, 56);
            this.tbValue.Name = "tbValue";
            this.tbValue.Size = new System.Drawing.Size(108, 20);
            this.tbValue.TabIndex = 10;
            this.tbValue.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbValue_KeyDown);
            // 
            // lblExtendedField
            // 
            this.lblExtendedField.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblExtendedField.AutoSize = true;
            this.lblExtendedField.Location = new System.Drawing.Point(261, 0);
            this.lblExtendedField.Name = "lblExtendedField";
            this.lblExtendedField.Size = new System.Drawing.Size(80, 13);
            this.lblExtendedField.TabIndex = 7;
            this.lblExtendedField.Text = "Extended Field:";
            // 
            // lvExtendedTags
            // 
            this.lvExtendedTags.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvExtendedTags.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chExtendedField,
            this.chValue});
            this.lvExtendedTags.ContextMenuStrip = this.cmExtendedTags;
            this.lvExtendedTags.FullRowSelect = true;
            this.lvExtendedTags.HideSelection = false;
            this.lvExtendedTags.Location = new System.Drawing.Point(0, 0);
            this.lvExtendedTags.Name = "lvExtendedTags";
            this.lvExtendedTags.Size = new System.Drawing.Size(255, 105);
            this.lvExtendedTags.TabIndex = 6;
            this.lvExtendedTags.UseCompatibleStateImageBehavior = false;
            this.lvExtendedTags.View = System.Windows.Forms.View.Details;
            this.lvExtendedTags.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvExtendedTags_KeyDown);
            // 
            // chExtendedField
            // 
            this.chExtendedField.Text = "Extended Field";
            this.chExtendedField.Width = 125;
            // 
            // chValue
            // 
            this.chValue.Text = "Value";
            this.chValue.Width = 100;
            // 
            // ExtendedTagsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.cbExtendedTags);
            this.Controls.Add(this.lblValue);
            this.Controls.Add(this.tbValue);
            this.Controls.Add(this.lblExtendedField);
            this.Controls.Add(this.lvExtendedTags);
            this.Name = "ExtendedTagsControl";
            this.Size = new System.Drawing.Size(375, 105);
            this.cmExtendedTags.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}

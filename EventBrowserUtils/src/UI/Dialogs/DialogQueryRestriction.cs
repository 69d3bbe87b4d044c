/*
 * Builds and edits one filter condition (field, operator, value) for an event-log query, writing
 * the result into the caller's FilterLine when OK is pressed. On Load it reads the column list,
 * per-field settings and, when there is one, the extended tag group, then Initialize copies the
 * existing filter line into the controls. The Standard and Extended radio buttons choose which
 * list backs the virtual list view; for SNMP logs, Extended shows a tree of OIDs instead. That
 * tree is built once on a BackgroundWorker and filled lazily as nodes expand. A find strip looks
 * up tree nodes by OID or by name. btnOk_Click validates the input and picks one of four Update
 * methods; a failed check clears canClose so FormClosing keeps the dialog open.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using selmcrmi.DbStructure;
using selmcrmi.FiltersSettings;
using selmcrmi.SnmpInfo;
using EventBrowserUtils.Properties;
using EventBrowserUtils.Settings;

namespace EventBrowserUtils.UI.Dialogs
{
    public partial class DialogQueryRestriction : Form
    {
        #region Private Fields

        /// <summary>
        /// SQL column name that SNMP extended restrictions are written against.
        /// </summary>
        private const string trapDataFieldName = "TRAP_DATA";
        private const string snmpTrapValue = "{0}.0";
        /// <summary>
        /// Text of the placeholder child that gives an unloaded tree node its expand glyph;
        /// treeView_BeforeExpand recognises a node still to be loaded by this exact text.
        /// </summary>
        private const string dummyTreeNodeString = "<Dummy Tree Node>";
        /// <summary>
        /// Nodes added at this Level or shallower are expanded as soon as they are added, so the
        /// top of the OID tree loads eagerly.
        /// </summary>
        private const int expandLevels = 3;

        /// <summary>
        /// Read by FormClosing to cancel a close; btnOk_Click sets it from validation and
        /// UpdateStandardRestriction clears it when a number fails to parse.
        /// </summary>
        private bool canClose;
        /// <summary>
        /// Root of the loaded OID hierarchy, set by BuildTree on the worker thread and later used
        /// by the name and OID lookups of the find strip.
        /// </summary>
        private SnmpOid snmpOid;
        /// <summary>
        /// Drives behaviour (SNMP tree, security-only button, field settings), while
        /// selectedLogType only chooses which column set is loaded.
        /// </summary>
        private LogType logType;
        private LogType selectedLogType;
        private bool hasExtendedGroup;
        private List<ColumnHeaderItem> columnsList;
        private List<ExtTag> extendedGroupList;
        private Dictionary<string, FieldsUtils> fieldSettingsList;
        /// <summary>
        /// Prefix used by the FindColumn and FindExtTag predicates; it must be set before
        /// List.FindIndex calls them.
        /// </summary>
        private string textToFind;
        private bool foundTreeNodeByName;
        private FilterLine filterLine;
        private IDbValues dbValues;
        private IExtendedGroup extendedGroup;

        #endregion

        #region Public Properties

        /// <summary>
        /// The caller must set this before the dialog loads, since Initialize reads it; the Update
        /// methods overwrite its properties in place when OK is pressed.
        /// </summary>
        public FilterLine FilterLine
        {
            set { filterLine = value; }
            get { return filterLine; }
        }

        /// <summary>
        /// Passed to FieldsUtils.SetControlForField to fill the value control for the selected
        /// column.
        /// </summary>
        public IDbValues DbValues
        {
            set { dbValues = value; }
            get { return dbValues; }
        }

        /// <summary>
        /// Supplies the extended tag list and, for extended restrictions, the SQL field name; when
        /// null, Load uses an empty tag list.
        /// </summary>
        public IExtendedGroup ExtendedGroup
        {
            set { extendedGroup = value; }
            get { return extendedGroup; }
        }

        /// <summary>
        /// Backed by the check state of the context menu item, so toggling the menu changes which
        /// tags GetExtendedGroup returns.
        /// </summary>
        private bool ShowSecurityTags
        {
            get { return windowsSecurityExtendedTagsToolStripMenuItem.Checked; }
            set { windowsSecurityExtendedTagsToolStripMenuItem.Checked = value; }
        }

        private bool ShowVistaTags
        {
            get { return windowsVistaExtendedTagsToolStripMenuItem.Checked; }
            set { windowsVistaExtendedTagsToolStripMenuItem.Checked = value; }
        }


        #endregion

        #region Constructor


        /// <summary>
        /// Uses the same log type for behaviour and for choosing the column set.
        /// </summary>
        public DialogQueryRestriction( LogType logType, bool hasExtendedGroup )
        {
            InitializeComponent();

            // Set after InitializeComponent because the menu strip must already exist.
            contextMenuStrip.Renderer = new CalvaTro.UI.ToolStrips.ContextMenuStripRenderer();
            this.logType = logType;
            this.selectedLogType = logType;
            this.hasExtendedGroup = hasExtendedGroup;
        }


        /// <summary>
        /// Lets the loaded columns come from a log type other than the one that drives behaviour.
        /// </summary>
        public DialogQueryRestriction( LogType logType, LogType selectedLogType, bool hasExtendedGroup )
        {
            InitializeComponent();

            contextMenuStrip.Renderer = new CalvaTro.UI.ToolStrips.ContextMenuStripRenderer();
            this.logType = logType;
            this.selectedLogType = selectedLogType;
            this.hasExtendedGroup = hasExtendedGroup;
        }


        #endregion

        #region Private Methods


        /// <summary>
        /// Copies the filter line into the controls; Load calls it only after columnsList,
        /// fieldSettingsList and extendedGroupList are loaded.
        /// </summary>
        private void Initialize()
        {
            // Reset on each load so a close is allowed until a failed OK press clears it.
            canClose = true;
            radioButtonExtended.Enabled = hasExtendedGroup;
            // Setting Checked raises the CheckedChanged handlers, which set the list size and
            // select the first row before the filter line's own field is selected below.
            radioButtonStandard.Checked = true;

            // An extended filter line reopens on the Extended side, except one whose SQL field is
            // REL_EXT_TAGS (compared case-insensitively), which stays on Standard.
            if ( radioButtonExtended.Enabled && filterLine.IsExtended && string.Compare( filterLine.SqlFieldName,
                "REL_EXT_TAGS", true ) != 0 )
                radioButtonExtended.Checked = true;

            // The virtual list size must match whichever list is active, because
            // RetrieveVirtualItem indexes that list directly.
            listView.VirtualListSize = !radioButtonExtended.Checked ? columnsList.Count : extendedGroupList.Count;

            // If the tree is not built yet, the CheckedChanged handler has already started the
            // worker, so this selection finds nothing and RunWorkerCompleted selects the node
            // again once the tree exists.
            if ( logType == LogType.SNMP && radioButtonExtended.Checked )
                SelectTreeNode( filterLine.ExtendedFieldName );
            else
            {
                // Both lookups fall back to index 0 when the name is not found, so a row is always
                // selected as long as the list has at least one entry.
                int index = !radioButtonExtended.Checked
                    ? GetFieldIndex( filterLine.FieldName )
                    : GetExtTagIndex( filterLine.ExtendedFieldName );

                // Selecting the row raises listView_SelectedIndexChanged, which refills the
                // operator list; that is why the operator is set only after this.
                listView.SelectedIndices.Add( index );
                listView.EnsureVisible( index );
            }

            // The stored operator is turned into its display text so it matches an item in the
            // combo box.
            cbFieldOperator.SelectedItem = EventBrowserUtils.Formatting.FormatUtils.FormatFieldOperator( filterLine.FieldOperator );
            if ( !string.IsNullOrEmpty( filterLine.DisplayValue ) )
                multipleControl.Value = filterLine.DisplayValue;
        }


        /// <summary>
        /// Runs before the form is shown and does the loading the constructors leave out.
        /// </summary>
        private void DialogQueryRestriction_Load( object sender, EventArgs e )
        {
            toolStripFind.Renderer = new CalvaTro.UI.ToolStrips.FindToolStripRendered();
            AcceptButton = btnOk;
            CancelButton = btnCancel;

            // The column set comes from selectedLogType, but the field settings from logType.
            columnsList = ColumnsConfiguration.LoadColumns( selectedLogType, false );
            fieldSettingsList = FieldsUtils.LoadFieldSettings( logType, columnsList );

            if ( hasExtendedGroup )
            {
                extendedGroupList = extendedGroup != null
                    ? extendedGroup.GetExtendedGroup( false, ShowSecurityTags, ShowVistaTags )
                    : new List<ExtTag>();
                // Sorted by tag name using CompareExtTags, so tags appear alphabetically in the
                // list.
                extendedGroupList.Sort( CompareExtTags );
            }

            Initialize();

            ActiveControl = radioButtonStandard.Checked ? radioButtonStandard : radioButtonExtended;
            // The drop-down's text records the find mode; the first menu item (OID) is the
            // starting mode, and the handlers compare Text against the menu item texts to tell the
            // modes apart.
            toolStripDropDownButton.Text = toolStripDropDownButton.DropDownItems[0].Text;
        }


        /// <summary>
        /// Runs on the worker thread, so it builds nodes under a detached holder node and never
        /// touches the TreeView; the real root is the holder's first child.
        /// </summary>
        private TreeNode BuildTree()
        {
            TreeNode node = new TreeNode();
            snmpOid = SnmpInfoMgr.LoadSnmpInfo();
            AddNode( snmpOid, node );

            return node;
        }


        /// <summary>
        /// Creates the node for one OID, named by its OID string and tagged with the SnmpOid, and
        /// adds a placeholder child so it can be expanded before its children are loaded.
        /// </summary>
        private TreeNode AddNode( SnmpOid snmpOid, TreeNode parentNode )
        {
            TreeNode node = new TreeNode( string.Format( Resources.SNMPTrapsString, snmpOid.Name, snmpOid.Oid ) );
            node.Name = snmpOid.Oid;
            node.Tag = snmpOid;
            node.Nodes.Add( dummyTreeNodeString );

            // Only a null parent adds straight to the TreeView; BuildTree and BeforeExpand always
            // pass a parent.
            if ( parentNode == null )
                treeView.Nodes.Add( node );
            else
                parentNode.Nodes.Add( node );

            // Expanding a node that is already in the tree raises BeforeExpand, which loads its
            // children; those at Level 3 or less expand in turn, so the tree fills several levels
            // deep.
            if ( node.Level <= expandLevels )
                node.Expand();

            return node;
        }


        /// <summary>
        /// Maps a field type to an index in imageList; index 6 is the image keyed DateTime1.ico and
        /// every other type uses 3.
        /// </summary>
        private int GetItemImageIndex( FieldType fieldType )
        {
            switch ( fieldType )
            {
                case FieldType.FIELD_TYPE_DATETIME:
                    return 0;
                case FieldType.FIELD_TYPE_INT:
                    return 1;
                case FieldType.FIELD_TYPE_LONG:
                    return 2;
                case FieldType.FIELD_TYPE_DATETIME_REGISTRY:
                    return 6;
                default:
                    return 3;
            }
        }


        /// <summary>
        /// Updates for extended columns of event logs
        /// </summary>
        private void UpdateStdExtRestriction()
        {
            // Used by btnOk_Click for extended columns of SECURITY and DIRECTORY logs while
            // Standard is checked.
            ColumnHeaderItem columnHeader = this.columnsList[ listView.SelectedIndices[ 0 ] ];

            filterLine.IsExtended = true;
            filterLine.FieldName = columnHeader.FieldName;
            // The column's alternative SQL name is used only when the dialog has an extended group
            // and that name is not empty.
            filterLine.SqlFieldName = hasExtendedGroup && !string.IsNullOrEmpty( columnHeader.AlternativeSqlFieldName )
                ? columnHeader.AlternativeSqlFieldName
                : columnHeader.SqlFieldName;
            filterLine.FieldType = columnHeader.FieldType;
            filterLine.FieldOperator =
                EventBrowserUtils.Formatting.FormatUtils.FormatFieldOperator( cbFieldOperator.SelectedItem as string );


            // extended tags are "isExtended=true" and "extendedFieldName=01 - Name", we need to pull out the 
            // numeric value
            string hash = columnHeader.Id;
            // Keeps only what follows the first space, so an Id of "Ext 5" gives "5"; with no
            // space IndexOf returns -1 and the whole Id is kept.
            hash = hash.Substring( hash.IndexOf( " " ) + 1 );

            // back to a string with 0 prefix if necessary.
            if ( hash.Length == 1 )
                hash = "0" + hash;


            // Continuing the example, "5" becomes "05", while a two-character value such as "12"
            // is stored unchanged.
            filterLine.ExtendedFieldName = hash;
            filterLine.DisplayValue = multipleControl.Value;
            // Extended columns store the typed text unchanged as the query value.
            filterLine.Value = filterLine.DisplayValue;
        }


        /// <summary>
        /// Updates for all other log Types
        /// </summary>
        private void UpdateStandardRestriction()
        {
            // Settings are looked up by column Id, so every column in columnsList needs an entry
            // in fieldSettingsList.
            ColumnHeaderItem columnHeader = this.columnsList[ listView.SelectedIndices[ 0 ] ];
            FieldsUtils fieldsUtils = fieldSettingsList[ columnHeader.Id ];
            filterLine.IsExtended = radioButtonExtended.Checked;
            filterLine.FieldName = columnHeader.FieldName;
            filterLine.SqlFieldName = columnHeader.SqlFieldName;
            filterLine.FieldType = FiltersUtils.GetFieldType( logType, filterLine.SqlFieldName );
            filterLine.FieldOperator =
                EventBrowserUtils.Formatting.FormatUtils.FormatFieldOperator( cbFieldOperator.SelectedItem as string );
            filterLine.DisplayValue = multipleControl.Value;

            // When the field has a default-value table and the typed text is one of its keys, the
            // mapped value goes into the query instead of the text.
            if ( fieldsUtils.HasDefaultValues && fieldsUtils.DefaultValues.ContainsKey( filterLine.DisplayValue ) )
            {
                // For an OPCode field (name compared case-insensitively), a mapped value of "0"
                // becomes an empty string; for example, a display key mapped to "0" gives Value
                // "".
                if ( string.Compare( filterLine.SqlFieldName, "OPCode", true ) == 0 )
                {
                    if ( fieldsUtils.DefaultValues[ filterLine.DisplayValue ] == "0" )
                        filterLine.Value = "";
                    else
                        filterLine.Value = fieldsUtils.DefaultValues[ filterLine.DisplayValue ];
                }
                else
                    filterLine.Value = fieldsUtils.DefaultValues[ filterLine.DisplayValue ];

            }
            else if ( filterLine.FieldType == FieldType.FIELD_TYPE_LONG )
            {
                // A LONG field's text must parse as Int32. If it doesn't, including numbers
                // outside Int32 range, the dialog says so and stays open.
                try
                {
                    // Int32 range limits this check, so "3000000000" fails; in that case Value
                    // keeps whatever it held before.
                    int.Parse( filterLine.DisplayValue );
                    filterLine.Value = filterLine.DisplayValue;
                }
                catch
                {
                    // The OK button's DialogResult still starts a close, so FormClosing cancels it
                    // by reading this flag.
                    canClose = false;
                    CommonUtils.MsgBox.Show( Resources.InvalidNumber, MessageBoxButtons.OK, MessageBoxIcon.Warning );
                }
            }
            else
                filterLine.Value = filterLine.DisplayValue;
        }


        /// <summary>
        /// updates for event logs
        /// </summary>
        private void UpdateExtendedRestriction()
        {
            // Used on the Extended side for logs other than SNMP; the row index goes straight into
            // extendedGroupList.
            ExtTag tag = this.extendedGroupList[ listView.SelectedIndices[ 0 ] ];

            filterLine.IsExtended = radioButtonExtended.Checked;
            filterLine.FieldName = tag.Name;
            // Every extended tag is queried through the single SQL field reported by the extended
            // group, with the tag told apart by its hash.
            filterLine.SqlFieldName = this.extendedGroup.FieldName;
            filterLine.FieldType = FieldType.FIELD_TYPE_STRING;
            filterLine.FieldOperator =
                EventBrowserUtils.Formatting.FormatUtils.FormatFieldOperator( cbFieldOperator.SelectedItem as string );
            // The tag's hash identifies the tag; GetExtTagIndex later uses it to find the row
            // again when the filter is edited.
            filterLine.ExtendedFieldName = tag.Hash;
            filterLine.DisplayValue = multipleControl.Value;
            filterLine.Value = filterLine.DisplayValue;
        }


        private void UpdateSNMPExtendedRestriction()
        {
            // ValidateData has already made sure a node is selected; every node's Tag holds the
            // SnmpOid given to it by AddNode.
            SnmpOid oid = (SnmpOid)treeView.SelectedNode.Tag;

            filterLine.FieldName = oid.Name;
            // The OID string is saved so that SelectTreeNode can find the node again when this
            // filter line is edited.
            filterLine.ExtendedFieldName = oid.Oid;
            filterLine.SqlFieldName = trapDataFieldName;
            filterLine.FieldOperator =
                EventBrowserUtils.Formatting.FormatUtils.FormatFieldOperator( cbFieldOperator.SelectedItem as string );
            filterLine.FieldType = FieldType.FIELD_TYPE_STRING;
            filterLine.Value = multipleControl.Value;
            filterLine.DisplayValue = multipleControl.Value;
            filterLine.IsExtended = true;
        }


        /// <summary>
        /// Case-insensitive match on the display field name; an unknown name falls back to the
        /// first column rather than -1.
        /// </summary>
        private int GetFieldIndex( string fieldName )
        {
            for ( int i = 0; i < columnsList.Count; i++ )
            {
                if ( string.Compare( fieldName, columnsList[ i ].FieldName, true ) == 0 )
                    return i;
            }

            return 0;
        }


        /// <summary>
        /// Looks in the current tag group first, then again with the Vista tags turned on.
        /// </summary>
        private int GetExtTagIndex( string hash )
        {
            //try to find the hash in the current group
            int index = LocateExtTag( hash );

            // if not found, add the Vista extended tag group and try again
            if ( index == -1 )
            {
                // Setting this also ticks the Vista tags menu item, so the wider list stays in
                // place after the dialog has loaded.
                ShowVistaTags = true;
                extendedGroupList = extendedGroup.GetExtendedGroup( false, ShowSecurityTags, ShowVistaTags );
                index = LocateExtTag( hash );
                // The list size is set after reloading so that the virtual list covers the longer
                // tag list.
                listView.VirtualListSize = extendedGroupList.Count;
            }

            // if still not found, then default to the first hash
            if ( index == -1 )
                index = 0;

            return index;
        }


        /// <summary>
        /// Returns the first tag whose hash matches case-insensitively, or -1 when there is none.
        /// </summary>
        private int LocateExtTag( string hash )
        {
            // iterate through the group looking for the hash
            for ( int i = 0; i < extendedGroupList.Count; i++ )
            {
                if ( string.Compare( hash, extendedGroupList[ i ].Hash, true ) == 0 )
                    return i;
            }

            return -1;
        }


        /// <summary>
        /// Checks the start of the field name to be sure that it matches the searched for text
        /// </summary>
        /// <param name="columnHeader"></param>
        /// <returns></returns>
        private bool FindColumn( ColumnHeaderItem columnHeader )
        {
            // Case-insensitive prefix match under the current culture (null culture), reading the
            // shared textToFind field.
            return columnHeader.FieldName.StartsWith( textToFind, true, null );
        }


        private bool FindExtTag( ExtTag extTag )
        {
            return extTag.Name.StartsWith( textToFind, true, null );
        }


        /// <summary>
        /// Null tags sort before any other tag; otherwise the order is by Name, compared by
        /// culture.
        /// </summary>
        private int CompareExtTags( ExtTag x, ExtTag y )
        {
            if ( x == null )
                return -1;

            if ( y == null )
                return 1;

            return x.Name.CompareTo( y.Name );
        }


        /// <summary>
        /// Uses the same test as UpdateDialog: SNMP on the Extended side needs a tree node, and
        /// every other case needs exactly one list row.
        /// </summary>
        private bool ValidateData()
        {
            // there must be a field selected from the list (or a node from the tree for SNMP traps)

            if ( ( logType != LogType.SNMP && listView.SelectedIndices.Count != 1 ) ||
                ( logType == LogType.SNMP && radioButtonStandard.Checked && listView.SelectedIndices.Count != 1 ) ||
                ( logType == LogType.SNMP && radioButtonExtended.Checked && treeView.SelectedNode == null ) )
            {
                CommonUtils.MsgBox.Show( Resources.SelectField, MessageBoxButtons.OK, MessageBoxIcon.Warning );
                // Focus moves back to the list even in the tree case.
                listView.Focus();
                return false;
            }

            return true;
        }


        /// <summary>
        /// In OID mode the suggestions are the children of the OID typed so far; in name mode they
        /// are the OIDs whose names match the text.
        /// </summary>
        private void UpdateAutoCompleteSource()
        {
            try
            {
                if ( toolStripDropDownButton.Text.Equals( toolStripMenuItemOid.Text ) )
                {
                    // Text with no dot gives an empty prefix, which makes GetAutoComleteSource
                    // offer only the root OID.
                    string partialOid = toolStripTextBoxLookFor.Text.Contains( "." ) ? toolStripTextBoxLookFor.Text : "";
                    // Cuts at the last dot, so "1.3.6" becomes "1.3" and the children of 1.3 are
                    // suggested.
                    if ( !string.IsNullOrEmpty( partialOid ) )
                        partialOid = partialOid.Substring( 0, partialOid.LastIndexOf( "." ) );

                    toolStripTextBoxLookFor.AutoCompleteCustomSource = GetAutoComleteSource( partialOid );
                }
                else
                    toolStripTextBoxLookFor.AutoCompleteCustomSource = GetAutoCompleteSourceByName(
                        toolStripTextBoxLookFor.Text );
            }
            catch ( Exception ex )
            {
                // Errors here are only logged, so a failed lookup just leaves the earlier
                // suggestions in place.
                LANDETROLog.LogError( "Exception: {0}", ex.Message );
            }

        }


        /// <summary>
        /// Reloads the tags with the current menu check states, resets the virtual list to that
        /// size and selects the first row when there is one.
        /// </summary>
        private void RefreshExtTagsList()
        {
            // The button that opens the tag-group menu appears only for SECURITY logs.
            btnExtendedFields.Visible = ( logType == LogType.SECURITY );
            extendedGroupList = extendedGroup.GetExtendedGroup( false, ShowSecurityTags, ShowVistaTags );
            listView.VirtualListSize = extendedGroupList.Count;
            listView.SelectedIndices.Clear();

            if ( listView.VirtualListSize > 0 )
            {
                listView.SelectedIndices.Add( 0 );
                listView.EnsureVisible( 0 );
            }

            listView.Refresh();
        }


        /// <summary>
        /// OK and the value control are enabled only when something the Update methods can read is
        /// selected.
        /// </summary>
        private void UpdateDialog()
        {
            bool isItemSelected = logType != LogType.SNMP
                ? listView.SelectedIndices.Count == 1
                : ( radioButtonStandard.Checked
                    ? listView.SelectedIndices.Count == 1
                    : treeView.SelectedNode != null );

            multipleControl.Enabled = isItemSelected;
            btnOk.Enabled = isItemSelected;
        }


        /// <summary>
        /// Passing true shows the list view and hides the tree and the lookup link; false does the
        /// reverse. The find strip can be hidden here but is never shown.
        /// </summary>
        private void EnableControls( bool disable )
        {
            bool enable = !disable;
            listView.Visible = disable;
            treeView.Visible = enable;
            lblLookupOID.Visible = enable;

            if ( toolStripFind.Visible )
                toolStripFind.Visible = enable;
        }


        /// <summary>
        /// Looks up a name in the loaded OID hierarchy and selects the matching node through its
        /// OID; an unknown name shows a warning.
        /// </summary>
        private void SelectNodeByName( string name )
        {
            foundTreeNodeByName = false;
            SnmpOid snmpoid = snmpOid.LookupOidByName( name );

            if ( snmpoid != null )
            {
                SelectTreeNode( snmpoid.Oid, false );
                if ( foundTreeNodeByName )
                    toolStripTextBoxLookFor.Text = snmpoid.Name;
            }
            else
                CommonUtils.MsgBox.Show( Resources.OidNotFound, MessageBoxButtons.OK, MessageBoxIcon.Warning );
        }


        /// <summary>
        /// Selects without a warning; when nothing matches, the first root node is selected
        /// instead.
        /// </summary>
        private void SelectTreeNode( string oid )
        {
            SelectTreeNode( oid, false );
        }


        /// <summary>
        /// finds the tree node which corresponds to the selected filterline which will be edited, or
        /// finds the node which was selected by the user by clicking on it.
        /// </summary>
        /// <param name="oid"></param>
        private void SelectTreeNode( string oid, bool showMessage )
        {
            // Exceptions from the search are logged rather than shown to the user.
            try
            {
                TreeNode node = null;

                // A null or empty OID skips the search, so the fallback below selects the first
                // root node.
                if ( !string.IsNullOrEmpty( oid ) )
                    node = FindNode( oid );

                if ( showMessage && node == null )
                    CommonUtils.MsgBox.Show( Resources.OidNotFound, MessageBoxButtons.OK, MessageBoxIcon.Warning );

                // Falls back to the first root node, or to no selection when the tree is empty.
                treeView.SelectedNode = node != null ? node : treeView.Nodes.Count > 0 ? treeView.Nodes[ 0 ] : null;
            }
            catch ( Exception ex )
            {
                LANDETROLog.LogError( "Exception: {0}", ex.Message );
            }
        }


        /// <summary>
        /// Walks down one OID component at a time, starting from the root node whose Name is the
        /// first component.
        /// </summary>
        private TreeNode FindNode( string oid )
        {
            // the first portion of the OID identifies the root of the correct tree
            string id = oid.Contains( "." ) ? oid.Substring( 0, oid.IndexOf( "." ) ) : oid;

            // must find the tree portion to iterate through to get the correct Node.
            for ( int i = 0; i < treeView.Nodes.Count; i++ )
            {
                if ( string.Compare( id, treeView.Nodes[ i ].Name, true ) == 0 )
                    return FindNode( oid, id, treeView.Nodes[ i ] );
            }

            return null;
        }


        private TreeNode FindNode( string oid, string id, TreeNode node )
        {
            if ( string.Compare( node.Name, oid, true ) == 0 )
                return node;

            // The search starts past the current prefix and its dot, so IndexOf finds the dot that
            // ends the next component.
            int index = oid.IndexOf( '.', id.Length + 1 );
            string partialOid = index >= 0 ? oid.Substring( 0, index ) : oid;
            // Expanding first raises BeforeExpand, which replaces the placeholder with real
            // children so the loop below can match them.
            node.Expand();

            for ( int i = 0; i < node.Nodes.Count; i++ )
            {
                if ( string.Compare( partialOid, node.Nodes[ i ].Name, true ) == 0 )
                    return FindNode( oid, partialOid, node.Nodes[ i ] );
            }

            return null;
        }


        /// <summary>
        /// An empty name offers only the root's name; otherwise the result comes from
        /// LookupOidsByName on the loaded hierarchy.
        /// </summary>
        private AutoCompleteStringCollection GetAutoCompleteSourceByName( string name )
        {
            AutoCompleteStringCollection autoCompleteStrings = new AutoCompleteStringCollection();

            try
            {
                // snmpOid is null until the tree has been built, so using the find box before that
                // fails here and is only logged.
                if ( string.IsNullOrEmpty( name ) )
                    autoCompleteStrings.Add( snmpOid.Name );
                else
                {
                    List<SnmpOid> list = this.snmpOid.LookupOidsByName( name );

                    foreach ( SnmpOid snmpoid in list )
                        autoCompleteStrings.Add( snmpoid.Name );
                }
            }
            catch ( Exception ex )
            {
                LANDETROLog.LogError( ex.Message );
            }

            return autoCompleteStrings;
        }


        /// <summary>
        /// An empty OID offers the root OID; otherwise each direct child of the looked-up OID is
        /// offered, and an unknown OID gives an empty list.
        /// </summary>
        private AutoCompleteStringCollection GetAutoComleteSource( string oid )
        {
            AutoCompleteStringCollection autoCompleteStrings = new AutoCompleteStringCollection();

            try
            {
                if ( string.IsNullOrEmpty( oid ) )
                    autoCompleteStrings.Add( snmpOid.Oid );
                else
                {
                    SnmpOid snmpoid = this.snmpOid.LookupOid( oid );

                    if ( snmpoid != null )
                    {
                        for ( int i = 0; i < snmpoid.SubItems.Count; i++ )
                            autoCompleteStrings.Add( snmpoid.SubItems[ i ].Oid );
                    }
                }
            }
            catch ( Exception ex )
            {
                LANDETROLog.LogError( "Exception: {0}", ex.Message );
            }

            return autoCompleteStrings;
        }


        #endregion

        #region Private Delegates


        /// <summary>
        /// Raised for both radio buttons as the check moves, so the Checked test skips the
        /// unchecking event while UpdateDialog runs either way.
        /// </summary>
        private void radioButtonStandard_CheckedChanged( object sender, EventArgs e )
        {
            if ( radioButtonStandard.Checked )
            {
                // required since standard rules can be applied to SNMP filters
                if ( logType == LogType.SNMP )
                    EnableControls( true );

                btnExtendedFields.Visible = false;
                // Switching lists means resizing the virtual list and selecting the first row,
                // which refills the operator list through SelectedIndexChanged.
                listView.VirtualListSize = columnsList.Count;
                listView.SelectedIndices.Clear();

                if ( listView.VirtualListSize > 0 )
                {
                    listView.SelectedIndices.Add( 0 );
                    listView.EnsureVisible( 0 );
                }

                listView.Refresh();
            }

            UpdateDialog();
        }


        /// <summary>
        /// For logs other than SNMP it switches the list to tags; for SNMP it offers string
        /// operators and swaps the list for the OID tree.
        /// </summary>
        private void radioButtonExtended_CheckedChanged( object sender, EventArgs e )
        {
            if ( radioButtonExtended.Checked )
            {
                if ( logType != LogType.SNMP )
                    RefreshExtTagsList();
                else
                {
                    cbFieldOperator.Items.Clear();
                    cbFieldOperator.Items.AddRange( FieldsUtils.GetFieldOperators( FieldType.FIELD_TYPE_STRING ).ToArray() );
                    cbFieldOperator.SelectedIndex = 0;
                    multipleControl.SelectedControl = CommonUtils.ControlType.ComboBox;

                    EnableControls( false );

                    // The tree is built only once; IsBusy stops a second worker starting while the
                    // first build is still running.
                    if ( treeView.Nodes.Count == 0 && !backgroundWorkerBuildTree.IsBusy )
                    {
                        // The loading label is brought to the front so it covers the empty tree
                        // until RunWorkerCompleted hides it.
                        lblLoading.Visible = true;
                        lblLoading.BringToFront();
                        backgroundWorkerBuildTree.RunWorkerAsync();
                    }
                    else
                        SelectTreeNode( null );
                }
            }

            UpdateDialog();
        }


        /// <summary>
        /// In virtual mode the list holds no items of its own, so each visible row is built here
        /// from the list chosen by the radio buttons.
        /// </summary>
        private void listView_RetrieveVirtualItem( object sender, RetrieveVirtualItemEventArgs e )
        {
            e.Item = new ListViewItem();

            if ( radioButtonStandard.Checked )
            {
                // get the required columnheader and extract the content required to build the List entry
                ColumnHeaderItem columnHeader = this.columnsList[ e.ItemIndex ];
                e.Item.Text = columnHeader.FieldName;
                e.Item.ImageIndex = GetItemImageIndex( columnHeader.FieldType );
            }
            else
            {
                ExtTag tag = this.extendedGroupList[ e.ItemIndex ];
                e.Item.Text = tag.Name;
                e.Item.ImageIndex = 3; // this is okay, as long as the index is not out of range.
            }
        }


        /// <summary>
        /// Each time the selection changes, the value is cleared and the operators are reloaded for
        /// the newly selected field.
        /// </summary>
        private void listView_SelectedIndexChanged( object sender, EventArgs e )
        {
            UpdateDialog();

            // this delegate is called before the form is created, and during the form creation the first
            // time it is called we don't want it to do anything
            if ( listView.SelectedIndices.Count > 0 )
            {
                multipleControl.Value = null;
                cbFieldOperator.Items.Clear();

                if ( radioButtonStandard.Checked )
                {
                    ColumnHeaderItem columnHeader = this.columnsList[ listView.SelectedIndices[ 0 ] ];
                    FieldsUtils fieldsUtils = fieldSettingsList[ columnHeader.Id ];
                    // Operators come from the field's settings; the value control is then chosen
                    // from the column and, where given, the values supplied by dbValues.
                    cbFieldOperator.Items.AddRange( fieldsUtils.FieldOperators.ToArray() );
                    FieldsUtils.SetControlForField( ref multipleControl, dbValues, columnHeader, fieldsUtils );
                }
                else
                {
                    cbFieldOperator.Items.AddRange( FieldsUtils.GetFieldOperators( FieldType.FIELD_TYPE_STRING ).ToArray() );
                    multipleControl.SelectedControl = CommonUtils.ControlType.ComboBox;
                }

                // Selecting the first operator raises cbFieldOperator_SelectedIndexChanged, which
                // may swap the value control again for date fields, so this must come after
                // SetControlForField.
                cbFieldOperator.SelectedIndex = 0;
            }
        }


        /// <summary>
        /// Handles type-ahead in the virtual list: it searches from the start index and wraps to
        /// the beginning when nothing matches further down.
        /// </summary>
        private void listView_SearchForVirtualItem( object sender, SearchForVirtualItemEventArgs e )
        {
            if ( e.IsTextSearch )
            {
                textToFind = e.Text;

                if ( !radioButtonExtended.Checked )
                {
                    e.Index = columnsList.FindIndex( e.StartIndex, FindColumn );

                    if ( e.Index == -1 )
                        e.Index = columnsList.FindIndex( FindColumn );
                }
                else
                {
                    e.Index = extendedGroupList.FindIndex( e.StartIndex, FindExtTag );

                    if ( e.Index == -1 )
                        e.Index = extendedGroupList.FindIndex( FindExtTag );
                }
            }
        }


        /// <summary>
        /// Only date fields on the Standard side change here, since the value control depends on
        /// which operator is chosen.
        /// </summary>
        private void cbFieldOperator_SelectedIndexChanged( object sender, EventArgs e )
        {
            if ( listView.SelectedIndices.Count > 0 && radioButtonStandard.Checked )
            {
                ColumnHeaderItem columnHeaderItem = columnsList[ listView.SelectedIndices[ 0 ] ];
                FieldType fieldType = columnHeaderItem.FieldType;

                if ( fieldType == FieldType.FIELD_TYPE_DATETIME || fieldType == FieldType.FIELD_TYPE_DATETIME_REGISTRY )
                {
                    // With the Occured operator, the value becomes a choice among the field's
                    // default-value keys, and the first key is preselected.
                    if ( string.Compare( ( string ) cbFieldOperator.SelectedItem, Resources.Occured, true ) == 0 )
                    {
                        multipleControl.SelectedControl = CommonUtils.ControlType.ComboBoxEx;
                        FieldsUtils fieldsUtils = fieldSettingsList[ columnHeaderItem.Id ];

                        if ( fieldsUtils.HasDefaultValues )
                        {
                            multipleControl.Items.Clear();

                            foreach ( string s in fieldsUtils.DefaultValues.Keys )
                                multipleControl.Items.Add( s );

                            multipleControl.SelectedIndex = 0;
                        }
                    }
                    else
                        multipleControl.SelectedControl = fieldType == FieldType.FIELD_TYPE_DATETIME
                            ? CommonUtils.ControlType.DateTimePicker
                            : CommonUtils.ControlType.TextBox;
                }
            }
        }


        /// <summary>
        /// The assignment stores the validation result in canClose, so an invalid entry also
        /// cancels the close that the OK button's DialogResult starts.
        /// </summary>
        private void btnOk_Click( object sender, EventArgs e )
        {
            if ( canClose = ValidateData() )
            {
                if ( radioButtonStandard.Checked )
                {
                    ColumnHeaderItem columnHeader = this.columnsList[ listView.SelectedIndices[ 0 ] ];

                    // Extended columns of SECURITY and DIRECTORY logs are stored with an extended
                    // field name taken from the column Id; all others go through the standard
                    // path.
                    if ( columnHeader.IsExtended &&
                        ( logType == LogType.SECURITY || logType == LogType.DIRECTORY ) )
                        UpdateStdExtRestriction();
                    else
                    {

                        UpdateStandardRestriction();
                    }
                }
                else if ( logType != LogType.SNMP )
                    UpdateExtendedRestriction();
                else
                    UpdateSNMPExtendedRestriction();
            }
        }


        /// <summary>
        /// Loads children on demand: a node whose only child is the placeholder gets that child
        /// replaced by one node for each sub-OID.
        /// </summary>
        private void treeView_BeforeExpand( object sender, TreeViewCancelEventArgs e )
        {
            if ( e.Node.Nodes.Count == 1 && e.Node.Nodes[ 0 ].Text == dummyTreeNodeString )
            {
                // BeginUpdate and EndUpdate stop the tree repainting while the children are added,
                // and adding them can expand shallow nodes in turn.
                treeView.BeginUpdate();
                e.Node.Nodes.Clear();
                SnmpOid sOid = ( SnmpOid ) e.Node.Tag;

                for ( int i = 0; i < sOid.SubItems.Count; i++ )
                    AddNode( sOid.SubItems[ i ], e.Node );

                treeView.EndUpdate();
            }
        }


        /// <summary>
        /// Copies the selected node's name or OID into the find box, depending on the current find
        /// mode, and clears the value for the new node.
        /// </summary>
        private void treeView_AfterSelect( object sender, TreeViewEventArgs e )
        {
            if ( toolStripDropDownButton.Text.Equals( toolStripMenuItemObject.Text ) )
                toolStripTextBoxLookFor.Text = ( ( SnmpOid ) e.Node.Tag ).Name;
            else
                toolStripTextBoxLookFor.Text = ( ( SnmpOid ) e.Node.Tag ).Oid;

            UpdateDialog();
            multipleControl.Value = null;
        }


        private void treeView_KeyDown( object sender, KeyEventArgs e )
        {
            // the multiply key kills app when tree node is expanded.
            if ( e.KeyCode == Keys.Multiply )
                e.Handled = true;
        }


        /// <summary>
        /// Runs on a thread-pool thread, so no control is touched here; the result is returned to
        /// the UI thread through e.Result.
        /// </summary>
        private void backgroundWorkerBuildTree_DoWork( object sender, DoWorkEventArgs e )
        {
            e.Result = BuildTree();
        }


        /// <summary>
        /// Runs on the UI thread. If BuildTree threw, reading e.Result throws, and the catch below
        /// logs it.
        /// </summary>
        private void backgroundWorkerBuildTree_RunWorkerCompleted( object sender, RunWorkerCompletedEventArgs e )
        {
            try
            {
                //set the tree node;
                TreeNode node = ( TreeNode ) e.Result;
                lblLoading.Hide();
                treeView.BeginUpdate();
                treeView.Nodes.Clear();
                // The holder node from BuildTree only carries the root, which is what gets moved
                // into the tree.
                TreeNode root = node.Nodes[ 0 ];
                treeView.Nodes.Add( root );
                // Under Mono, Expand on a node outside a tree raises no BeforeExpand, so the root
                // shows its placeholder: expanding it again in the tree fills the first levels.
                root.Collapse();
                root.Expand();
                treeView.EndUpdate();
                // The first suggestion list contains only the root OID.
                toolStripTextBoxLookFor.AutoCompleteCustomSource = GetAutoComleteSource( "" );

                // This selects the node of the filter line being edited, or the first root node
                // when there is none.
                if ( filterLine != null && !string.IsNullOrEmpty( filterLine.ExtendedFieldName ) )
                    SelectTreeNode( filterLine.ExtendedFieldName );
                else
                    SelectTreeNode( "" );

                // This changes a few things if we are editing an existing filter line
                if ( filterLine != null && !string.IsNullOrEmpty( filterLine.DisplayValue ) )
                    multipleControl.Value = filterLine.DisplayValue;
            }
            catch ( Exception ex )
            {
                LANDETROLog.LogError( "Exception: {0}", ex.Message );
            }
        }


        /// <summary>
        /// The link shows or hides the find strip and, when it is shown, puts the cursor in its
        /// text box.
        /// </summary>
        private void lblLookupOID_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e )
        {
            toolStripFind.Visible = !toolStripFind.Visible;

            if ( toolStripFind.Visible )
                toolStripTextBoxLookFor.Focus();
        }


        private void toolStripButtonClose_Click( object sender, EventArgs e )
        {
            toolStripFind.Visible = false;
        }


        /// <summary>
        /// The suggestions are refreshed only when the timer is off, so after each refresh any
        /// further typing is ignored until timer_Tick switches the timer off again.
        /// </summary>
        private void toolStripTextBoxLookFor_TextChanged( object sender, EventArgs e )
        {
            // When we restart the timer, we just wait to be sure user have finished typing
            if ( !timer.Enabled )
            {
                UpdateAutoCompleteSource();
                timer.Enabled = true;
            }
        }


        /// <summary>
        /// Return runs a find; AcceptButton is cleared while the box has focus, so the same key
        /// press does not also press OK.
        /// </summary>
        private void toolStripTextBoxLookFor_KeyDown( object sender, KeyEventArgs e )
        {
            if ( e.KeyCode == Keys.Return )
                toolStripButtonFind_Click( sender, e );
        }


        /// <summary>
        /// In name mode the text is looked up as an object name; in OID mode it is matched against
        /// node OIDs, with a warning when there is no match.
        /// </summary>
        private void toolStripButtonFind_Click( object sender, EventArgs e )
        {
            if ( toolStripDropDownButton.Text.Equals( toolStripMenuItemObject.Text ) )
                SelectNodeByName( toolStripTextBoxLookFor.Text );
            else
                SelectTreeNode( toolStripTextBoxLookFor.Text, true );
        }


        /// <summary>
        /// Cleared so that Return in the find box does not accept the dialog.
        /// </summary>
        private void toolStripTextBoxLookFor_Enter( object sender, EventArgs e )
        {
            AcceptButton = null;
        }


        /// <summary>
        /// OK becomes the default button again once focus leaves the find box.
        /// </summary>
        private void toolStripTextBoxLookFor_Leave( object sender, EventArgs e )
        {
            AcceptButton = btnOk;
        }


        /// <summary>
        /// A cancelled close resets the flag, so only the close right after a failed OK is blocked
        /// and the next Cancel or close goes through.
        /// </summary>
        private void DialogQueryRestriction_FormClosing( object sender, FormClosingEventArgs e )
        {
            e.Cancel = !canClose;
            canClose = true;
        }


        /// <summary>
        /// The tag-group menu opens under the button's bottom-left corner, converted from form
        /// coordinates to screen coordinates.
        /// </summary>
        private void btnExtendedFields_Click( object sender, EventArgs e )
        {
            Point contextMenuPosition = new Point( btnExtendedFields.Left, btnExtendedFields.Bottom );
            contextMenuStrip.Tag = 1;
            contextMenuStrip.Show( PointToScreen( contextMenuPosition ) );
        }


        /// <summary>
        /// Ending the timer lets the next text change refresh the suggestions again.
        /// </summary>
        private void timer_Tick( object sender, EventArgs e )
        {
            timer.Enabled = false;
        }


        /// <summary>
        /// CheckOnClick has already flipped the check before this runs, so the reload picks up the
        /// new state.
        /// </summary>
        private void windowsSecurityExtendedTagsToolStripMenuItem_Click( object sender, EventArgs e )
        {
            // refresh list with new modification
            RefreshExtTagsList();
        }


        private void windowsVistaExtendedTagsToolStripMenuItem_Click( object sender, EventArgs e )
        {
            // refresh list with new modification
            RefreshExtTagsList();
        }


        /// <summary>
        /// Switches the find box to OID mode and shows the selected node's OID in it; the text
        /// change then refreshes the suggestions.
        /// </summary>
        private void toolStripMenuItemOid_Click( object sender, EventArgs e )
        {
            SnmpOid snmpoid = treeView.SelectedNode != null ? ( SnmpOid ) treeView.SelectedNode.Tag : null;
            if ( snmpoid != null )
                toolStripTextBoxLookFor.Text = snmpoid.Oid;
            toolStripDropDownButton.Text = toolStripMenuItemOid.Text;
        }


        /// <summary>
        /// Switches the find box to name mode and shows the selected node's name in it.
        /// </summary>
        private void toolStripMenuItemObject_Click( object sender, EventArgs e )
        {
            SnmpOid snmpoid = treeView.SelectedNode != null ? ( SnmpOid ) treeView.SelectedNode.Tag : null;
            if ( snmpoid != null )
                toolStripTextBoxLookFor.Text = snmpoid.Name;
            toolStripDropDownButton.Text = toolStripMenuItemObject.Text;
        }
        #endregion


    }
}

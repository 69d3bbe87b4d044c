using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using selmcrmi.DbStructure;

namespace EventBrowserUtils.UI.Dialogs
{
    /// <summary>
    /// Edits one field definition of an HTML report column: the event id and source it applies
    /// to ("*" = any) and the event field (one of the columns of SelectedLogType) that fills it.
    /// </summary>
    public class DialogAddDefinition : Form
    {
        private TextBox txtEventId;
        private TextBox txtSource;
        private ComboBox cmbField;
        private Button btnOK;
        private Button btnCancel;
        private LogType selectedLogType;
        private bool isEdit;
        private string fieldId = "";
        /// <summary>
        /// The items of cmbField are added one for one from this list, in the same order. A combo
        /// index can therefore be used directly as an index into this list.
        /// </summary>
        private List<ColumnHeaderItem> fields = new List<ColumnHeaderItem>();

        public DialogAddDefinition()
        {
            Text = "Field Definition";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(340, 150);

            Label lblId = new Label();
            lblId.Text = "Event ID:";
            lblId.SetBounds(12, 15, 90, 18);
            txtEventId = new TextBox();
            txtEventId.SetBounds(105, 12, 223, 20);
            Label lblSource = new Label();
            lblSource.Text = "Source:";
            lblSource.SetBounds(12, 43, 90, 18);
            txtSource = new TextBox();
            txtSource.SetBounds(105, 40, 223, 20);
            Label lblField = new Label();
            lblField.Text = "Field:";
            lblField.SetBounds(12, 71, 90, 18);
            cmbField = new ComboBox();
            cmbField.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbField.SetBounds(105, 68, 223, 21);
            btnOK = new Button();
            btnOK.Text = "OK";
            btnOK.SetBounds(172, 115, 75, 23);
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel = new Button();
            btnCancel.Text = "Cancel";
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.SetBounds(253, 115, 75, 23);
            Controls.AddRange(new Control[] { lblId, txtEventId, lblSource, txtSource, lblField, cmbField, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            Load += new EventHandler(DialogAddDefinition_Load);
        }

        public LogType SelectedLogType
        {
            get { return selectedLogType; }
            set { selectedLogType = value; }
        }

        public bool IsEdit
        {
            get { return isEdit; }
            set { isEdit = value; }
        }

        public string EventId
        {
            get { return txtEventId.Text.Trim(); }
            set { txtEventId.Text = value; }
        }

        public string Source
        {
            get { return txtSource.Text.Trim(); }
            set { txtSource.Text = value; }
        }

        /// <summary>Id of the chosen column (ColumnHeaderItem.Id).</summary>
        public string FieldId
        {
            get { return fieldId; }
            // Null becomes "", so the Id comparison in Load never meets null.
            set { fieldId = value ?? ""; }
        }

        private ColumnHeaderItem SelectedField
        {
            // This index is valid only while cmbField and fields are filled together, as Load
            // does.
            get { return cmbField.SelectedIndex >= 0 ? fields[cmbField.SelectedIndex] : null; }
        }

        public string ColumnHeaderName
        {
            get { return SelectedField != null ? SelectedField.FieldName : ""; }
        }

        public string ColumnName
        {
            get { return SelectedField != null ? SelectedField.SqlFieldName : ""; }
        }

        public int FieldType
        {
            get { return SelectedField != null ? (int)SelectedField.FieldType : 0; }
        }

        public bool isExtended
        {
            get { return SelectedField != null && SelectedField.IsExtended; }
        }

        private void DialogAddDefinition_Load(object sender, EventArgs e)
        {
            // A null result becomes an empty list. The combo then stays empty and OK does nothing.
            fields = ColumnsConfiguration.LoadColumns(selectedLogType) ?? new List<ColumnHeaderItem>();
            cmbField.Items.Clear();
            foreach (ColumnHeaderItem field in fields)
            {
                cmbField.Items.Add(field.FieldName);
                // In edit mode the entry whose Id equals fieldId is preselected. If several
                // entries match, the last one wins.
                if (isEdit && field.Id == fieldId)
                    cmbField.SelectedIndex = cmbField.Items.Count - 1;
            }
            // With no match, or when not editing, the first field is selected. SelectedField is
            // then non-null whenever any field exists.
            if (cmbField.SelectedIndex < 0 && cmbField.Items.Count > 0)
                cmbField.SelectedIndex = 0;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // If no field is chosen, or the event id or source is blank after trimming, the dialog
            // stays open and shows no message.
            if (SelectedField == null || EventId.Length == 0 || Source.Length == 0)
                return;
            // fieldId changes only on a valid OK, so Cancel keeps the value passed in.
            fieldId = SelectedField.Id;
            DialogResult = DialogResult.OK;
        }
    }
}

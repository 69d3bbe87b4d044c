/*
 * A modal dialog that creates or edits one color filter: a name, an ARGB color and a single
 * condition made of a column, an operator and a value. The caller sets Filter, ColorFilters,
 * FieldSettingsList and DbValues before ColumnsList, because assigning ColumnsList selects the
 * first column at once, and that selection reads the field settings. Choosing a column rebuilds
 * the operator list and the value control, and choosing a date operator can swap the value
 * control. OK validates the name, rewrites Filter in place with one FilterLine and closes with
 * DialogResult.OK, while the FormClosing handler and canClose decide which close attempts go
 * through.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using CommonUtils;
using selmcrmi.DbStructure;
using selmcrmi.FiltersSettings;

using EventBrowserUtils.Formatting;
using EventBrowserUtils.Properties;
using EventBrowserUtils.Settings;

namespace EventBrowserUtils.UI.Dialogs
{
    public class DialogColorFilterCondition : Form
    {
        private LogType logType;
        private bool hasExtendedGroup;
        /// <summary>
        /// Read and inverted by the FormClosing handler: a close attempt goes through only while
        /// this is true, and every attempt flips it.
        /// </summary>
        private bool canClose;
        /// <summary>
        /// Edited in place by UpdateFilter; Initialize reads it during Load, so it must be non-null
        /// before the form is shown.
        /// </summary>
        private Filter filter;
        /// <summary>
        /// Existing color filters searched for name clashes; must be non-null by the time OK is
        /// pressed.
        /// </summary>
        private List<Filter> colorFilters;
        private List<ColumnHeaderItem> columnsList;
        /// <summary>
        /// Keyed by ColumnHeaderItem.Id and read through the indexer without a check, so every
        /// offered column needs an entry.
        /// </summary>
        private Dictionary<string, FieldsUtils> fieldSettingsList;
        private IDbValues dbValues;
        private IContainer components;
        private ColorButton colorBtn;
        private ComboBox cbColumn;
        private ComboBox cbFieldOperator;
        private TextBox edName;
        private Label lblColor;
        private Label lblName;
        private Button btnCancel;
        private Button btnOk;
        private MultipleControl multipleControl;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;

        public Filter Filter
        {
            get { return filter; }
            set { filter = value; }
        }

        public List<Filter> ColorFilters
        {
            get { return colorFilters; }
            set { colorFilters = value; }
        }

        public List<ColumnHeaderItem> ColumnsList
        {
            get
            {
                return columnsList;
            }
            set
            {
                this.columnsList = value;
                // Refilling selects the first column, which reads fieldSettingsList and dbValues,
                // so those must be assigned before this setter.
                this.RefreshColumnsList();
            }
        }

        public Dictionary<string, FieldsUtils> FieldSettingsList
        {
            get
            {
                return fieldSettingsList;
            }
            set
            {
                fieldSettingsList = value;
            }
        }

        public IDbValues DbValues
        {
            get
            {
                return dbValues;
            }
            set
            {
                dbValues = value;
            }
        }

        /// <summary>
        /// logType decides in UpdateFilter whether an extended column gets the extended line and
        /// feeds GetFieldType; hasExtendedGroup picks the alternative SQL field name.
        /// </summary>
        public DialogColorFilterCondition(LogType logType, bool hasExtendedGroup)
        {
            InitializeComponent();
            this.logType = logType;
            this.hasExtendedGroup = hasExtendedGroup;
        }

        private void DialogColorFilterCondition_Load(object sender, EventArgs e)
        {
            // inicializa componentes do formulario
            this.Initialize();
            // Enter routes through btnOk_Click and its validation; Escape goes through btnCancel,
            // whose DialogResult is Cancel.
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            // inicializa cursor para o campo nome
            this.ActiveControl = this.edName;
        }

        // refresca lista de colunas para associar cor
        private void RefreshColumnsList()
        {
            // A null list is ignored; otherwise selecting index 0 fires
            // cbColumn_SelectedIndexChanged, so the list needs at least one column.
            if (this.ColumnsList == null)
                return;
            // limpa lista de colunas
            this.cbColumn.Items.Clear();
            // adiciona colunas
            for (Int32 i = 0; i < this.columnsList.Count; i++)
                cbColumn.Items.Add(this.columnsList[i].FieldName);
            // ativa primeira coluna
            this.cbColumn.SelectedIndex = 0;
        }

        // inicializa componentes
        private void Initialize()
        {
            // pode fechar
            canClose = true;
            // A filter with no lines leaves the controls at their defaults; otherwise only its
            // first line is shown. Order matters: the column selection refills the operators and
            // clears the value, and the operator selection may swap the date control, so the value
            // is set last.
            if (filter.Lines.Lines.Count > 0)
            {
                // nome de filtro de cor
                edName.Text = filter.Name;
                // cor titulo de filtro de cor
                colorBtn.Color = Color.FromArgb(filter.Color);

                FilterLine filterLine = filter.Lines.Lines[0];

                // coluna do filtro
                cbColumn.SelectedItem = filterLine.FieldName;

                // operador de campo
                cbFieldOperator.SelectedItem = filterLine.NotOperator ? Resources.NotEqual : FormatUtils.FormatFieldOperator(filterLine.FieldOperator);

                // valor
                multipleControl.Value = filterLine.DisplayValue;

            }
        }

        // obtem restricao extendida para logtype standard
        private FilterLine GetStdExtRestriction()
        {
            // Builds the line for an extended column shown in a standard log; the field type comes
            // from the column header, not from GetFieldType.
            FilterLine line = new FilterLine();
            ColumnHeaderItem columnHeader = this.columnsList[this.cbColumn.SelectedIndex];

            line.IsExtended = true;

            line.FieldName = columnHeader.FieldName;
            // The alternative SQL name is used only when the dialog has an extended group and the
            // header supplies a non-empty alternative; otherwise SqlFieldName is used.
            line.SqlFieldName = 
                (this.hasExtendedGroup && !String.IsNullOrEmpty(columnHeader.AlternativeSqlFieldName)) 
                ? columnHeader.AlternativeSqlFieldName : columnHeader.SqlFieldName;
            line.FieldType = columnHeader.FieldType;

            // The NotEqual text, compared ignoring case, is stored as Equal plus NotOperator,
            // which Initialize turns back into NotEqual.
            if (String.Compare((String)cbFieldOperator.SelectedItem, Resources.NotEqual, true) == 0)
            {
                line.FieldOperator = FieldOperator.Equal;
                line.NotOperator = true;
            }
            else
            {
                line.FieldOperator = FormatUtils.FormatFieldOperator((String)cbFieldOperator.SelectedItem);
            }

            // The column Id is carried so the extended field can be found again.
            line.ExtendedFieldName = columnHeader.Id;

            line.DisplayValue = this.multipleControl.Value;
            // Unlike GetStandardRestriction, no default-value lookup is done, so Value equals the
            // text entered.
            line.Value = line.DisplayValue;

            return line;
        }

        // obtem restricao de painel pre-defenido
        private FilterLine GetStandardRestriction()
        {
            FilterLine line = new FilterLine();
            ColumnHeaderItem columnHeader = this.columnsList[this.cbColumn.SelectedIndex];
            // The dictionary indexer throws if the column Id has no settings.
            FieldsUtils columnSettings = this.fieldSettingsList[columnHeader.Id];

            line.FieldName = columnHeader.FieldName;
            line.SqlFieldName = columnHeader.SqlFieldName;
            // The type is looked up from the log type and SQL name rather than taken from the
            // header.
            line.FieldType = FiltersUtils.GetFieldType(this.logType, line.SqlFieldName);

            if (String.Compare((String)cbFieldOperator.SelectedItem, Resources.NotEqual, true) == 0)
            {
                line.FieldOperator = FieldOperator.Equal;
                line.NotOperator = true;
            }
            else
            {
                line.FieldOperator = FormatUtils.FormatFieldOperator((String)cbFieldOperator.SelectedItem);
            }

            // DisplayValue keeps the text shown, such as a key picked from the Occured list. Value
            // becomes DefaultValues[key] when that text is a key; any other text passes through
            // unchanged.
            line.DisplayValue = multipleControl.Value;

            // verifica se campo tem valores padrao
            if (columnSettings.HasDefaultValues && columnSettings.DefaultValues.ContainsKey(line.DisplayValue))
                line.Value = columnSettings.DefaultValues[line.DisplayValue];
            else
                line.Value = line.DisplayValue;

            return line;
        }

        // atualiza o filtro de cor de acordo com a coluna selecionada
        private void UpdateFilter()
        {
            ColumnHeaderItem columnHeader = columnsList[cbColumn.SelectedIndex];

            filter.Name = edName.Text;
            // Stored as an ARGB integer, which Initialize turns back with Color.FromArgb.
            filter.Color = colorBtn.Color.ToArgb();
            filter.IsColor = true;

            // Earlier lines are dropped, so the filter always ends with exactly one line.
            filter.Lines.Lines.Clear();

            // valida se o campo para exibicao de log estendido
            if (columnHeader.IsExtended && (logType == LogType.Standard || logType == LogType.StandardWithImages))
            {
                // Only Standard and StandardWithImages logs take the extended line; extended
                // columns in other log types fall through to the standard line.
                filter.Lines.Lines.Add(GetStdExtRestriction());
                return;
            }

            // filtro para log padrao
            filter.Lines.Lines.Add(GetStandardRestriction());
        }

        // verifica se filtro de cor ja existe
        private bool ExistsColorFilterName(string filterName)
        {
            // Linear scan comparing names ignoring case; the first match ends it.
            for (Int32 i = 0; i < this.colorFilters.Count; i++)
            {
                if (string.Compare(filterName, this.colorFilters[i].Name, true) == 0)
                    return true;
            }
            return false;
        }

        // valida filtro
        private bool ValidateFilter()
        {
            // Both checks always run, so an empty name and a clash can each show a message before
            // false is returned.
            bool canContinue = true;
            string fName = edName.Text.Trim();

            if (fName.Length == 0)
            {
                global::CommonUtils.MsgBox.Show(this, Resources.MustEnterFilterName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                edName.Focus();
                canContinue = false;
            }

            // verifica se nome de filtro existe
            if (string.Compare(filter.Name, fName, true) != 0 && ExistsColorFilterName(fName))
            {
                // Reached only when the trimmed name differs, ignoring case, from the filter's
                // current name. An edited filter therefore never clashes with its own entry:
                // "Alarms" retyped as " alarms " skips this check.
                global::CommonUtils.MsgBox.Show(this, Resources.NameMustBeUnique, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                edName.Focus();
                edName.SelectAll();
                edName.SelectedText = edName.Text;
                canContinue = false;
            }

            return canContinue;
        }

        private void DialogColorFilterCondition_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Trace: canClose is true after Load, so the first close passes and flips it to false.
            // When canClose is false, one attempt is refused and the next one passes.
            e.Cancel = !canClose;
            canClose = !canClose;
        }

        private void cbColumn_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Runs on every column change, including the one forced by the ColumnsList setter and
            // by Initialize.
            ColumnHeaderItem columnHeader = this.columnsList[this.cbColumn.SelectedIndex];
            FieldsUtils colUtils = this.fieldSettingsList[columnHeader.Id];

            // limpa operadores
            this.cbFieldOperator.Items.Clear();
            // Replaces the four resource entries loaded in InitializeComponent. Selecting index 0
            // fires cbFieldOperator_SelectedIndexChanged before the value is cleared and
            // SetControlForField is called.
            this.cbFieldOperator.Items.AddRange(colUtils.FieldOperators.ToArray());
            // dispara operador igual
            this.cbFieldOperator.SelectedIndex = 0;
            // limpa valor
            this.multipleControl.Value = null;

            // configura controle
            FieldsUtils.SetControlForField(ref multipleControl, dbValues, columnHeader, colUtils);
        }

        private void cbFieldOperator_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only DateTime and DateTimeBin columns react; for other types the operator leaves the
            // value control alone.
            ColumnHeaderItem columnHeader = this.columnsList[this.cbColumn.SelectedIndex];

            // se for campo de data valida
            if (columnHeader.FieldType == FieldType.DateTime || columnHeader.FieldType == FieldType.DateTimeBin)
            {
                // se o texto for Ocorreu troca controle para ComboBox
                if (String.Compare((String)this.cbFieldOperator.SelectedItem, Resources.Occured, true) == 0)
                {
                    // Occured switches to a combo box filled with the DefaultValues keys, with the
                    // first one selected; GetStandardRestriction maps the chosen key back to its
                    // value on save.
                    this.multipleControl.SelectedControl = ControlType.ComboBox;

                    FieldsUtils colUtils = this.fieldSettingsList[columnHeader.Id];

                    if (colUtils.HasDefaultValues)
                    {
                        this.multipleControl.Items.Clear();

                        foreach (string key in colUtils.DefaultValues.Keys)
                            this.multipleControl.Items.Add(key);
                        this.multipleControl.SelectedIndex = 0;

                    }

                }
                else
                {
                    // Any other date operator uses a date picker for DateTime and a masked date
                    // box for DateTimeBin.
                    this.multipleControl.SelectedControl = columnHeader.FieldType == FieldType.DateTime ? ControlType.DateTimeBox : ControlType.MaskedDateTime;
                }
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // canClose stays true: the dialog closes only through the DialogResult set here.
            if (this.ValidateFilter())
            {
                // The filter is written only after validation passes; on failure the dialog stays
                // open with the Filter unchanged.
                UpdateFilter();
                this.DialogResult = DialogResult.OK;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Forces the next close attempt through, even if an earlier close left canClose false.
            canClose = true;
        }

        /// <summary>
        /// Disposes the designer container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Text and positions come from the form's resources; btnCancel's DialogResult.Cancel
        /// closes the dialog without any validation.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogColorFilterCondition));
            this.colorBtn = new global::CommonUtils.ColorButton();
            this.multipleControl = new global::CommonUtils.MultipleControl();
            this.cbColumn = new System.Windows.Forms.ComboBox();
            this.cbFieldOperator = new System.Windows.Forms.ComboBox();
            this.edName = new System.Windows.Forms.TextBox();
            this.lblColor = new System.Windows.Forms.Label();
            this.lblName = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // colorBtn
            // 
            this.colorBtn.Automatic = "Automatic";
            this.colorBtn.Color = System.Drawing.Color.Blue;
            resources.ApplyResources(this.colorBtn, "colorBtn");
            this.colorBtn.MoreColors = "More Colors...";
            this.colorBtn.Name = "colorBtn";
            this.colorBtn.UseVisualStyleBackColor = true;
            // 
            // multipleControl
            // 
            resources.ApplyResources(this.multipleControl, "multipleControl");
            this.multipleControl.Name = "multipleControl";
            this.multipleControl.SelectedControl = CommonUtils.ControlType.TextBox;
            this.multipleControl.SelectedIndex = -1;
            this.multipleControl.Value = "";
            // 
            // cbColumn
            // 
            this.cbColumn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cbColumn, "cbColumn");
            this.cbColumn.Name = "cbColumn";
            this.cbColumn.SelectedIndexChanged += new System.EventHandler(this.cbColumn_SelectedIndexChanged);
            // 
            // cbFieldOperator
            // 
            this.cbFieldOperator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cbFieldOperator, "cbFieldOperator");
            this.cbFieldOperator.Items.AddRange(new object[] {
            resources.GetString("cbFieldOperator.Items"),
            resources.GetString("cbFieldOperator.Items1"),
            resources.GetString("cbFieldOperator.Items2"),
            resources.GetString("cbFieldOperator.Items3")});
            this.cbFieldOperator.Name = "cbFieldOperator";
            this.cbFieldOperator.SelectedIndexChanged += new System.EventHandler(this.cbFieldOperator_SelectedIndexChanged);
            // 
            // edName
            // 
            resources.ApplyResources(this.edName, "edName");
            this.edName.Name = "edName";
            // 
            // lblColor
            // 
            resources.ApplyResources(this.lblColor, "lblColor");
            this.lblColor.Name = "lblColor";
            // 
            // lblName
            // 
            resources.ApplyResources(this.lblName, "lblName");
            this.lblName.Name = "lblName";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            // None: Mono closes a dialog as soon as the button sets DialogResult, before btnOk_Click
            // validates; btnOk_Click sets OK once the filter is valid.
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnOk.Name = "btnOk";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label4
            // 
            this.label4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // DialogColorFilterCondition
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.label4);
            this.Controls.Add(this.multipleControl);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cbFieldOperator);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cbColumn);
            this.Controls.Add(this.colorBtn);
            this.Controls.Add(this.edName);
            this.Controls.Add(this.lblColor);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DialogColorFilterCondition";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DialogColorFilterCondition_FormClosing);
            this.Load += new System.EventHandler(this.DialogColorFilterCondition_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}

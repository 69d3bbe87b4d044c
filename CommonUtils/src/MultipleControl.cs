/*
 * Lets one slot in a form show any of several editors (date, time, date-time, fixed list, editable
 * list, text box, check box or nothing) and read or write its content as a single string. Each
 * editor sits in its own fill-docked panel stacked in the same area. Setting SelectedControl
 * enables tabbing only for the chosen editor, shows its panel on top and reads the editor back
 * into the cached string. Setting Value pushes a string into the current editor, and every
 * editor's change event runs OnSelectedTextChanged, so the cached string follows user edits.
 * Choose the mode before assigning Value, because Value only writes into the editor of the mode
 * already selected.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace CommonUtils
{
    /// <summary>
    /// Represents a control that can be different type depending on selected control type
    /// <para>/^ru Компонент, который может отображаться как различые элементы управления в зависимости от выбранного типа */</para>
    /// </summary>
    public class MultipleControl : UserControl
    {
        /// <summary>
        /// Current mode. The Load handler reapplies whatever it holds, so the matching panel
        /// appears even if the property was never set.
        /// </summary>
        private ControlType selectedControl;
        /// <summary>
        /// Cached string form of the active editor's content: "1"/"0" for the check box, empty for
        /// NONE, and null when the fixed list has no selected item.
        /// </summary>
        private String controlValue;

        /// <summary>
        /// Selected control type
        /// <para>/^ru Тип отображаемого компонента */</para>
        /// </summary>
        public ControlType SelectedControl
        {
            get
            {
                return selectedControl;
            }

            set
            {
                selectedControl = value;
                // Tab stops are cleared on all seven editors and then re-enabled only for the
                // chosen one, so tabbing never lands on an editor hidden behind the front panel.
                SetTabStop(false);

                switch (selectedControl)
                {
                    case ControlType.DatePicker:
                        dtDate.TabStop = true;
                        panelDatePicker.Show();
                        panelDatePicker.BringToFront();
                        // The current-culture short date text is what Value returns until the
                        // picker changes.
                        controlValue = dtDate.Value.ToShortDateString();
                        break;

                    case ControlType.TimePicker:
                        dtTime.TabStop = true;
                        panelTimePicker.Show();
                        panelTimePicker.BringToFront();
                        controlValue = dtTime.Value.ToLongTimeString();
                        break;

                    case ControlType.DateTimePicker:
                        dtDateTime.TabStop = true;
                        panelDateTimePicker.Show();
                        panelDateTimePicker.BringToFront();
                        controlValue = dtDateTime.Value.ToString();
                        break;

                    case ControlType.ComboBox:
                        cbValue.TabStop = true;
                        panelComboBox.Show();
                        panelComboBox.BringToFront();
                        // Null when nothing is selected; an item that is not a string makes this
                        // cast throw InvalidCastException.
                        controlValue = (String)cbValue.SelectedItem;
                        break;

                    case ControlType.EditBox:
                        edValue.TabStop = true;
                        panelEditBox.Show();
                        panelEditBox.BringToFront();
                        controlValue = edValue.Text;
                        break;

                    case ControlType.EditComboBox:
                        cbEditValue.TabStop = true;
                        panelEditComboBox.Show();
                        panelEditComboBox.BringToFront();
                        controlValue = cbEditValue.Text;
                        break;

                    case ControlType.CHECKED:
                        chkValue.TabStop = true;
                        panelCheckBox.Show();
                        panelCheckBox.BringToFront();
                        controlValue = chkValue.Checked ? "1" : "0";
                        break;

                    // NONE has no editor, so no tab stop is re-enabled and the value becomes
                    // empty.
                    case ControlType.NONE:
                        panelNone.Show();
                        panelNone.BringToFront();
                        controlValue = "";
                        break;
                }
            }
        }

        /// <summary>
        /// Control value
        /// <para>/^ru Значение компонента */</para>
        /// </summary>
        public String Value
        {
            get
            {
                return controlValue;
            }

            set
            {
                // Stored first, but setting the editor below can raise its change event, which
                // rewrites controlValue in the editor's own format. For example, Value = "true" in
                // check box mode on an unchecked box checks it, CheckedChanged fires, and Value
                // then reads "1".
                controlValue = value;

                // NONE has no case here, so in that mode the string is only stored.
                switch (selectedControl)
                {
                    case ControlType.DatePicker:
                        // Null falls back to the current time. Text that DateTime.Parse cannot
                        // read throws FormatException, after controlValue has already been
                        // overwritten.
                        if (controlValue != null)
                            dtDate.Value = DateTime.Parse(controlValue);
                        else
                            dtDate.Value = DateTime.Now;
                        break;

                    case ControlType.TimePicker:
                        if (controlValue != null)
                            dtTime.Value = DateTime.Parse(controlValue);
                        else
                            dtTime.Value = DateTime.Now;
                        break;

                    case ControlType.DateTimePicker:
                        if (controlValue != null)
                            dtDateTime.Value = DateTime.Parse(controlValue);
                        else
                            dtDateTime.Value = DateTime.Now;
                        break;

                    case ControlType.ComboBox:
                        cbValue.SelectedItem = controlValue;
                        break;

                    case ControlType.EditComboBox:
                        cbEditValue.Text = controlValue;
                        break;

                    case ControlType.EditBox:
                        edValue.Text = controlValue;
                        break;

                    case ControlType.CHECKED:
                        // Only "1" or a case-insensitive "true" checks the box. Any other text,
                        // including null, unchecks it.
                        chkValue.Checked = controlValue == "1" || string.Compare(controlValue, "true", true) == 0;
                        break;
                }
            }
        }

        /// <summary>
        /// List of items that have combo box controls
        /// <para>/^ru Список параметров, если компонент отображается как ComboBox или EditComboBox */</para>
        /// </summary>
        public ComboBox.ObjectCollection Items
        {
            get
            {
                // Null outside the two list modes, so callers must check before adding
                // items.
                if (selectedControl == ControlType.ComboBox)
                {
                    return cbValue.Items;
                }
                else
                    if (selectedControl == ControlType.EditComboBox)
                    {
                        return cbEditValue.Items;
                    }

                    else
                        return null;
            }
        }

        /// <summary>
        /// Gets or sets currently selected index from combo box controks
        /// <para>/^ru Позиция выбранного параметра из списка, если компонент отображается как ComboBox или EditComboBox */</para>
        /// </summary>
        public int SelectedIndex
        {
            get
            {

                // -1 outside the two list modes matches the ComboBox convention for "no
                // selection".
                if (selectedControl == ControlType.ComboBox)
                {
                    return cbValue.SelectedIndex;
                }
                else
                    if (selectedControl == ControlType.EditComboBox)
                    {
                        return cbEditValue.SelectedIndex;
                    }
                    else
                        return -1;
            }
            set
            {
                if (selectedControl == ControlType.ComboBox)
                {
                    // An index at or past Count is silently ignored. Values below Count reach
                    // ComboBox.SelectedIndex, where -1 clears the selection.
                    if (cbValue.Items.Count > value)
                        cbValue.SelectedIndex = value;
                }
                else
                    if (selectedControl == ControlType.EditComboBox)
                        if (cbEditValue.Items.Count > value)
                            cbEditValue.SelectedIndex = value;
            }
        }

        /// <summary>
        /// Set tabstop property for each control in user control (need for paging)
        /// </summary>
        private void SetTabStop(bool value)
        {
            // Covers every editor, so only the caller's explicit re-enable decides which one is
            // reachable by Tab.
            dtDate.TabStop = value;
            dtTime.TabStop = value;
            dtDateTime.TabStop = value;
            cbValue.TabStop = value;
            cbEditValue.TabStop = value;
            edValue.TabStop = value;
            chkValue.TabStop = value;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public MultipleControl()
        {
            // Every panel starts hidden, so nothing shows until a mode is applied.
            InitializeComponent();
        }

        /// <summary>
        /// Init control on load
        /// </summary>
        void MultipleControl_Load(object sender, EventArgs e)
        {
            // Reassigning the field through the property runs the full mode setup once the control
            // is loaded.
            SelectedControl = selectedControl;
        }

        /// <summary>
        /// Handle changed value
        /// </summary>
        private void OnSelectedTextChanged(object sender, EventArgs e)
        {
            // Shared handler for all inner controls. It always reads the control of the
            // current mode, whichever control raised the event.
            switch (selectedControl)
            {
                case ControlType.DatePicker:
                    controlValue = dtDate.Value.ToShortDateString();
                    break;

                case ControlType.TimePicker:
                    controlValue = dtTime.Value.ToLongTimeString();
                    break;

                case ControlType.DateTimePicker:
                    controlValue = dtDateTime.Value.ToString();
                    break;

                case ControlType.ComboBox:
                    controlValue = (String)cbValue.SelectedItem;
                    break;

                case ControlType.EditBox:
                    controlValue = edValue.Text;
                    break;

                case ControlType.EditComboBox:
                    controlValue = cbEditValue.Text;
                    break;

                // Uses the same "1"/"0" encoding as the mode setter. NONE has no case, so the
                // cached value is left as it is.
                case ControlType.CHECKED:
                    controlValue = chkValue.Checked ? "1" : "0";
                    break;
            }
        }

        /// <summary>
        /// <para>Releases unmanaged and optionally managed resources.</para>
        /// <para>- ru - Освобождает неуправляемые и — по желанию — управляемые ресурсы, занятые MultipleControl.</para>
        /// </summary>
        /// <param name="disposing"><para>true to release both managed and unmanaged resources; false to release only unmanaged resources.</para>
        /// <para>- ru - Значение true освобождает управляемые и неуправляемые ресурсы; а значение false — только неуправляемые ресурсы. </para></param>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so the null check is what keeps this
            // from throwing.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// <para>Required method for Designer support - do not modify the contents of this method with the code editor.</para>
        /// <para>- ru - Требуемый метод для поддержки Конструктора - не изменяйте содержимое этого метода с помощью редактора кода.</para>
        /// </summary>
        private void InitializeComponent()
        {
            this.panelEditBox = new System.Windows.Forms.Panel();
            this.edValue = new System.Windows.Forms.TextBox();
            this.dtDate = new System.Windows.Forms.DateTimePicker();
            this.panelDatePicker = new System.Windows.Forms.Panel();
            this.panelTimePicker = new System.Windows.Forms.Panel();
            this.dtTime = new System.Windows.Forms.DateTimePicker();
            this.panelDateTimePicker = new System.Windows.Forms.Panel();
            this.dtDateTime = new System.Windows.Forms.DateTimePicker();
            this.panelComboBox = new System.Windows.Forms.Panel();
            this.cbValue = new System.Windows.Forms.ComboBox();
            this.panelEditComboBox = new System.Windows.Forms.Panel();
            this.cbEditValue = new System.Windows.Forms.ComboBox();
            this.panelCheckBox = new System.Windows.Forms.Panel();
            this.chkValue = new System.Windows.Forms.CheckBox();
            this.panelNone = new System.Windows.Forms.Panel();
            this.panelEditBox.SuspendLayout();
            this.panelDatePicker.SuspendLayout();
            this.panelTimePicker.SuspendLayout();
            this.panelDateTimePicker.SuspendLayout();
            this.panelComboBox.SuspendLayout();
            this.panelEditComboBox.SuspendLayout();
            this.panelCheckBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelEditBox
            // 
            this.panelEditBox.Controls.Add(this.edValue);
            this.panelEditBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelEditBox.Location = new System.Drawing.Point(0, 0);
            this.panelEditBox.Name = "panelEditBox";
            this.panelEditBox.Size = new System.Drawing.Size(346, 21);
            this.panelEditBox.TabIndex = 0;
            this.panelEditBox.Visible = false;
            // 
            // edValue
            // 
            this.edValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.edValue.Location = new System.Drawing.Point(0, 0);
            this.edValue.Name = "edValue";
            this.edValue.Size = new System.Drawing.Size(346, 20);
            this.edValue.TabIndex = 0;
            this.edValue.TextChanged += new System.EventHandler(this.OnSelectedTextChanged);
            // 
            // dtDate
            // 
            this.dtDate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dtDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtDate.Location = new System.Drawing.Point(0, 0);
            this.dtDate.Name = "dtDate";
            this.dtDate.Size = new System.Drawing.Size(346, 20);
            this.dtDate.TabIndex = 0;
            this.dtDate.ValueChanged += new System.EventHandler(this.OnSelectedTextChanged);
            // 
            // panelDatePicker
            // 
            this.panelDatePicker.Controls.Add(this.dtDate);
            this.panelDatePicker.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDatePicker.Location = new System.Drawing.Point(0, 0);
            this.panelDatePicker.Name = "panelDatePicker";
            this.panelDatePicker.Size = new System.Drawing.Size(346, 21);
            this.panelDatePicker.TabIndex = 0;
            this.panelDatePicker.Visible = false;
            // 
            // panelTimePicker
            // 
            this.panelTimePicker.Controls.Add(this.dtTime);
            this.panelTimePicker.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelTimePicker.Location = new System.Drawing.Point(0, 0);
            this.panelTimePicker.Name = "panelTimePicker";
            this.panelTimePicker.Size = new System.Drawing.Size(346, 21);
            this.panelTimePicker.TabIndex = 0;
            this.panelTimePicker.Visible = false;
            // 
            // dtTime
            // 
            this.dtTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dtTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtTime.Location = new System.Drawing.Point(0, 0);
            this.dtTime.Name = "dtTime";
            this.dtTime.ShowUpDown = true;
            this.dtTime.Size = new System.Drawing.Size(346, 20);
            this.dtTime.TabIndex = 0;
            this.dtTime.ValueChanged += new System.EventHandler(this.OnSelectedTextChanged);
            // 
            // panelDateTimePicker
            // 
            this.panelDateTimePicker.Controls.Add(this.dtDateTime);
            this.panelDateTimePicker.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDateTimePicker.Location = new System.Drawing.Point(0, 0);
            this.panelDateTimePicker.Name = "panelDateTimePicker";
            this.panelDateTimePicker.Size = new System.Drawing.Size(346, 21);
            this.panelDateTimePicker.TabIndex = 0;
            this.panelDateTimePicker.Visible = false;
            // 
            // dtDateTime
            // 
            this.dtDateTime.CustomFormat = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " " + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern;
            this.dtDateTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dtDateTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtDateTime.Location = new System.Drawing.Point(0, 0);
            this.dtDateTime.Name = "dtDateTime";
            this.dtDateTime.Size = new System.Drawing.Size(346, 20);
            this.dtDateTime.TabIndex = 0;
            this.dtDateTime.ValueChanged += new System.EventHandler(this.OnSelectedTextChanged);
            // 
            // panelComboBox
            // 
            this.panelComboBox.Controls.Add(this.cbValue);
            this.panelComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelComboBox.Location = new System.Drawing.Point(0, 0);
            this.panelComboBox.Name = "panelComboBox";
            this.panelComboBox.Size = new System.Drawing.Size(346, 21);
            this.panelComboBox.TabIndex = 0;
            this.panelComboBox.Visible = false;
            // 
            // cbValue
            // 
            this.cbValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbValue.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbValue.FormattingEnabled = true;
            this.cbValue.Location = new System.Drawing.Point(0, 0);
            this.cbValue.Name = "cbValue";
            this.cbValue.Size = new System.Drawing.Size(346, 21);
            this.cbValue.TabIndex = 0;
            this.cbValue.SelectedIndexChanged += new System.EventHandler(this.OnSelectedTextChanged);
            // 
            // panelEditComboBox
            // 
            this.panelEditComboBox.Controls.Add(this.cbEditValue);
            this.panelEditComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelEditComboBox.Location = new System.Drawing.Point(0, 0);
            this.panelEditComboBox.Name = "panelEditComboBox";
            this.panelEditComboBox.Size = new System.Drawing.Size(346, 21);
            this.panelEditComboBox.TabIndex = 0;
            this.panelEditComboBox.Visible = false;
            // 
            // cbEditValue
            // 
            this.cbEditValue.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
            this.cbEditValue.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbEditValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbEditValue.FormattingEnabled = true;
            this.cbEditValue.Location = new System.Drawing.Point(0, 0);
            this.cbEditValue.Name = "cbEditValue";
            this.cbEditValue.Size = new System.Drawing.Size(346, 21);
            this.cbEditValue.TabIndex = 0;
            this.cbEditValue.TextChanged += new System.EventHandler(this.OnSelectedTextChanged);
            // 
            // panelCheckBox
            // 
            this.panelCheckBox.Controls.Add(this.chkValue);
            this.panelCheckBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelCheckBox.Location = new System.Drawing.Point(0, 0);
            this.panelCheckBox.Name = "panelCheckBox";
            this.panelCheckBox.Size = new System.Drawing.Size(346, 21);
            this.panelCheckBox.TabIndex = 0;
            this.panelCheckBox.Visible = false;
            // 
            // chkValue
            // 
            this.chkValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkValue.Location = new System.Drawing.Point(0, 0);
            this.chkValue.Name = "chkValue";
            this.chkValue.Size = new System.Drawing.Size(346, 21);
            this.chkValue.TabIndex = 0;
            this.chkValue.UseVisualStyleBackColor = true;
            this.chkValue.CheckedChanged += new System.EventHandler(this.OnSelectedTextChanged);
            // 
            // panelNone
            // 
            this.panelNone.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelNone.Location = new System.Drawing.Point(0, 0);
            this.panelNone.Name = "panelNone";
            this.panelNone.Size = new System.Drawing.Size(346, 21);
            this.panelNone.TabIndex = 0;
            this.panelNone.Visible = false;
            // 
            // MultipleControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelNone);
            this.Controls.Add(this.panelCheckBox);
            this.Controls.Add(this.panelEditComboBox);
            this.Controls.Add(this.panelComboBox);
            this.Controls.Add(this.panelTimePicker);
            this.Controls.Add(this.panelDateTimePicker);
            this.Controls.Add(this.panelDatePicker);
            this.Controls.Add(this.panelEditBox);
            this.Name = "MultipleControl";
            this.Size = new System.Drawing.Size(346, 21);
            this.Load += new System.EventHandler(this.MultipleControl_Load);
            this.panelEditBox.ResumeLayout(false);
            this.panelEditBox.PerformLayout();
            this.panelDatePicker.ResumeLayout(false);
            this.panelTimePicker.ResumeLayout(false);
            this.panelDateTimePicker.ResumeLayout(false);
            this.panelComboBox.ResumeLayout(false);
            this.panelEditComboBox.ResumeLayout(false);
            this.panelCheckBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private IContainer components;
        /// <summary>
        /// Each editor is the only child of its own panel. All panels fill the same area, so
        /// whichever panel is in front is the one seen.
        /// </summary>
        private Panel panelEditBox;
        private TextBox edValue;
        private DateTimePicker dtDate;
        private Panel panelDatePicker;
        private Panel panelTimePicker;
        private DateTimePicker dtTime;
        private Panel panelDateTimePicker;
        private DateTimePicker dtDateTime;
        private Panel panelComboBox;
        private ComboBox cbValue;
        private Panel panelEditComboBox;
        private ComboBox cbEditValue;
        private Panel panelCheckBox;
        private CheckBox chkValue;
        private Panel panelNone;
    }
}

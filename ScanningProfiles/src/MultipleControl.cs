/*
 * Takes a parameter value as a date, a time, free text or a pick from a list, and always exchanges
 * it as a string. Each input kind sits on its own panel. Setting SelectedControl hides all four
 * panels, shows the matching one and syncs the stored text with its control. Writing Value stores
 * the text and pushes it into the active control, and user edits come back through one shared
 * handler that rewrites the stored text. Value and Items act only on the current mode, so the mode
 * is set first.
 */
using selmcrmi;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ScanningProfiles
{
	/// <summary>
	/// Hosts one panel per input kind. Only the panel matching SelectedControl is shown, and Value
	/// always reports the entry as text.
	/// </summary>
	public class MultipleControl : UserControl
	{
		private IContainer components = null;
		private Panel panelEditBox;
		private TextBox edValue;
		private DateTimePicker dtDate;
		private Panel panelDatePicker;
		private Panel panelTimePicker;
		private DateTimePicker dtTime;
		private Panel panelComboBox;
		private ComboBox cbValue;
		/// <summary>
		/// Starts as DatePicker, the enum's first member, until a caller sets another mode.
		/// </summary>
		private ControlType selectedControl;
		private String controlValue;
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MultipleControl));
			this.panelEditBox = new System.Windows.Forms.Panel();
			this.edValue = new System.Windows.Forms.TextBox();
			this.dtDate = new System.Windows.Forms.DateTimePicker();
			this.panelDatePicker = new System.Windows.Forms.Panel();
			this.panelTimePicker = new System.Windows.Forms.Panel();
			this.dtTime = new System.Windows.Forms.DateTimePicker();
			this.panelComboBox = new System.Windows.Forms.Panel();
			this.cbValue = new System.Windows.Forms.ComboBox();
			this.panelEditBox.SuspendLayout();
			this.panelDatePicker.SuspendLayout();
			this.panelTimePicker.SuspendLayout();
			this.panelComboBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelEditBox
			// 
			this.panelEditBox.Controls.Add(this.edValue);
			resources.ApplyResources(this.panelEditBox, "panelEditBox");
			this.panelEditBox.Name = "panelEditBox";
			// 
			// edValue
			// 
			resources.ApplyResources(this.edValue, "edValue");
			this.edValue.Name = "edValue";
			this.edValue.TextChanged += new System.EventHandler(this.OnSelectedIndexChanged);
			// 
			// dtDate
			// 
			resources.ApplyResources(this.dtDate, "dtDate");
			this.dtDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtDate.Name = "dtDate";
			this.dtDate.ValueChanged += new System.EventHandler(this.OnSelectedIndexChanged);
			// 
			// panelDatePicker
			// 
			this.panelDatePicker.Controls.Add(this.dtDate);
			resources.ApplyResources(this.panelDatePicker, "panelDatePicker");
			this.panelDatePicker.Name = "panelDatePicker";
			// 
			// panelTimePicker
			// 
			this.panelTimePicker.Controls.Add(this.dtTime);
			resources.ApplyResources(this.panelTimePicker, "panelTimePicker");
			this.panelTimePicker.Name = "panelTimePicker";
			// 
			// dtTime
			// 
			resources.ApplyResources(this.dtTime, "dtTime");
			this.dtTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
			this.dtTime.Name = "dtTime";
			this.dtTime.ShowUpDown = true;
			this.dtTime.ValueChanged += new System.EventHandler(this.OnSelectedIndexChanged);
			// 
			// panelComboBox
			// 
			this.panelComboBox.Controls.Add(this.cbValue);
			resources.ApplyResources(this.panelComboBox, "panelComboBox");
			this.panelComboBox.Name = "panelComboBox";
			// 
			// cbValue
			// 
			resources.ApplyResources(this.cbValue, "cbValue");
			this.cbValue.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbValue.FormattingEnabled = true;
			this.cbValue.Name = "cbValue";
			this.cbValue.SelectedIndexChanged += new System.EventHandler(this.OnSelectedIndexChanged);
			// 
			// MultipleControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panelComboBox);
			this.Controls.Add(this.panelTimePicker);
			this.Controls.Add(this.panelDatePicker);
			this.Controls.Add(this.panelEditBox);
			this.DoubleBuffered = true;
			this.Name = "MultipleControl";
			this.Load += new System.EventHandler(this.MultipleControl_Load);
			this.panelEditBox.ResumeLayout(false);
			this.panelEditBox.PerformLayout();
			this.panelDatePicker.ResumeLayout(false);
			this.panelTimePicker.ResumeLayout(false);
			this.panelComboBox.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		
		public ControlType SelectedControl {
			get { return this.selectedControl; }
			set { 
				// Only a real change of mode hides the panels and re-reads the value.
				if (this.selectedControl != value) {
					this.selectedControl = value;
					this.HideAll();
					switch (this.selectedControl) {
						case ControlType.DatePicker:
							{
								this.panelDatePicker.Show();
								// The date, time and list modes take Value from their control. The
								// edit box mode works the other way and pushes the stored Value
								// into the text box.
								this.controlValue = this.dtDate.Value.ToShortDateString();
								break;
							}
						case ControlType.TimePicker:
							{
								this.panelTimePicker.Show();
								this.controlValue = this.dtTime.Value.ToLongTimeString();
								break;
							}
						case ControlType.ComboBox:
							{
								this.panelComboBox.Show();
								// Null when the list has no selection, and an item that is not a
								// string throws here.
								this.controlValue = (String)this.cbValue.SelectedItem;
								break;
							}
						case ControlType.EditBox:
							{
								this.panelEditBox.Show();
								this.edValue.Text = controlValue;
								break;
							}
						default:
							{
								break;
							}
					}
				}
			}
		}
		
		public String Value {
			get { return this.controlValue; }
			set {
				this.controlValue = value;
				switch (this.selectedControl) {
					case ControlType.DatePicker:
						{
							// A null Value resets the picker to the current moment. Other text is
							// parsed with DateTime.Parse under the current culture and throws if
							// it does not parse.
							if (this.controlValue != null) {
								// Assigning a different date fires ValueChanged, so the shared
								// handler rewrites controlValue as the short date, and text that
								// carried a time comes back as the date alone.
								this.dtDate.Value = DateTime.Parse(this.controlValue);
							} else {
								this.dtDate.Value = DateTime.Now;
							} 
							
							break;
						}
					case ControlType.TimePicker:
						{
							if (this.controlValue != null) {
								this.dtTime.Value = DateTime.Parse(this.controlValue);
							} else {
								this.dtTime.Value = DateTime.Now;
							} 							
							break;
						}
					case ControlType.ComboBox:
						{
							this.cbValue.SelectedItem = controlValue;
							break;
						}
					case ControlType.EditBox:
						{
							this.edValue.Text = controlValue;
							break;
						}
					default:
						{
							break;
						}
				}
			}
		}
		
		public ArrayList Items {
			// DFilterCondition fills the list through Items.Clear()/Add(); the adapter writes through to the combo.
			get { return ArrayList.Adapter(this.cbValue.Items); }
			set {
				// The list is only filled in ComboBox mode, so SelectedControl must be set first.
				// A null list throws.
				if (this.selectedControl == ControlType.ComboBox) {
					this.cbValue.Items.Clear();
					this.cbValue.Items.AddRange(value.ToArray());
				}
			}
		}
		
		public int SelectedIndex {
			get {
				// Outside ComboBox mode there is no list selection, so -1 is returned.
				if (this.selectedControl == ControlType.ComboBox)
					return this.cbValue.SelectedIndex;
				else return -1;
			}
			set {
				// An index at or past the item count is ignored, while -1 reaches the combo and
				// clears its selection.
				if (this.selectedControl == ControlType.ComboBox)
					if (this.cbValue.Items.Count > value)
						this.cbValue.SelectedIndex = value;
			}

		}

		
		public MultipleControl()
		{
			InitializeComponent();			
		}
		
		private void HideAll()
		{
			this.panelDatePicker.Hide();
			this.panelTimePicker.Hide();
			this.panelComboBox.Hide();
			this.panelEditBox.Hide();
		}
		
		private void MultipleControl_Load(object sender, EventArgs e)
		{
			this.SelectedControl = this.selectedControl;
		}
		
		/// <summary>
		/// All four controls share this handler. It reads the control for the current mode, not the
		/// sender.
		/// </summary>
		private void OnSelectedIndexChanged(object sender, EventArgs e)
		{
			// The date and time strings use the current culture, the same one the Value setter
			// parses with, so text read here can be written back through Value.
			switch (this.selectedControl) {
				case ControlType.DatePicker:
					{
						this.controlValue = this.dtDate.Value.ToShortDateString();
						break;
					}
				case ControlType.TimePicker:
					{
						this.controlValue = this.dtTime.Value.ToLongTimeString();						
						break;
					}
				case ControlType.ComboBox:
					{
						this.controlValue = (String)this.cbValue.SelectedItem;
						break;
					}
				case ControlType.EditBox:
					{
						this.controlValue = edValue.Text;
						break;
					}
				default:
					{
						break;
					}
			}
		}
	}
}

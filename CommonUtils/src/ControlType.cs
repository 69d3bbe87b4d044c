namespace CommonUtils
{
	/// <summary>
	/// Input shown by a MultipleControl. The names differ between the callers' versions; names
	/// that mean the same input share a value.
	/// </summary>
	public enum ControlType
	{
		/// <summary>Text box.</summary>
		TextBox = 0,
		TEXT = TextBox,
		TextControl = TextBox,
		crmNumericEditBox = TextBox,
		EditBox = TextBox,

		/// <summary>Read-only list.</summary>
		ComboBox = 1,
		COMPLETE = ComboBox,
		crmComboBoxReadOnly = ComboBox,

		/// <summary>Editable list.</summary>
		ComboBoxEx = 2,
		crmComboBoxEditable = ComboBoxEx,
		ComboBoxEditControl = ComboBoxEx,
		EditComboBox = ComboBoxEx,

		/// <summary>Date picker.</summary>
		crmDateTimePicker = 3,
		DateControl = crmDateTimePicker,
		DatePicker = crmDateTimePicker,

		/// <summary>Time picker.</summary>
		crmTimerPicker = 4,
		DateTimeTextControl = crmTimerPicker,
		TimePicker = crmTimerPicker,

		/// <summary>Date and time picker.</summary>
		DateTimePicker = 5,
		crmDateTimer = DateTimePicker,
		DateTimeBox = DateTimePicker,
		MaskedDateTime = DateTimePicker,
		DateTimeControl = DateTimePicker,

		/// <summary>Check box (value "1" or "0").</summary>
		CHECKED = 6,

		/// <summary>No input (value "").</summary>
		NONE = 7
	}
}

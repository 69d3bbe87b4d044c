namespace ScanningProfiles
{
    /// <summary>
    /// Типы выбора значений параметров
    /// </summary>
    public enum ControlType
    {
        DatePicker,
        TimePicker,
        EditBox,
        ComboBox,
        // Names DFilterCondition uses; this control has no date-and-time mode, so DateTime is the date picker.
        String = EditBox,
        Dates = DatePicker,
        Times = TimePicker,
        List = ComboBox,
        DateTime = DatePicker
    }
}

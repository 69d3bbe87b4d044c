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
        ComboBox
    }
}

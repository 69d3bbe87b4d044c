namespace CalvaTro
{
    /// <summary>
    /// Kind of note shown by IFramework.ShowBottomNoteBar; ranked Error over Warning over
    /// Information. Later names share the value of the kind they mean.
    /// </summary>
    public enum BottomNoteType
    {
        Information,
        Warning,
        Error,
        Help,
        IconNote = Warning,
        ErrorNote = Error,
        ErrorMessage = Error
    }
}

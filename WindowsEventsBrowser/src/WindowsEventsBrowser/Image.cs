namespace WindowsEventsBrowser
{
    /// <summary>Indexes of the event-type icons in the page's imageListView.</summary>
    public enum Image
    {
        Error = 0,
        Warning = 1,
        Information = 2,
        AuditSuccess = 3,
        AuditFailure = 4
    }
}

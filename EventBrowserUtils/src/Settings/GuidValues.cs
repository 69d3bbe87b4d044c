namespace EventBrowserUtils.Settings
{
    /// <summary>Ids shared by the browser pages (W3CEventsBrowser names the area in its PageAttribute).</summary>
    public static class GuidValues
    {
        /// <summary>Area of the console that holds the events browsers.</summary>
        public const string EventBrowserAreaGuid = "{6A1F3D52-0B7E-4C3A-9E25-3F1B8C7D4E10}";
    }
}

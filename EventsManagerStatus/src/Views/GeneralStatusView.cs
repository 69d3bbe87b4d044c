namespace EventsManagerStatus.Views
{
    /// <summary>
    /// Hosts the panels configured for the "General" view (service, syslog server and database
    /// status, global counts, scanning activity, operational history).
    /// </summary>
    public class GeneralStatusView : PanelsStatusView
    {
        public GeneralStatusView(IMonitorPanelsCreator panelsCreator)
            : base(panelsCreator, "General", "General",
                "The General view shows the state of the service, the syslog server and the database, the events counts and the operational history.")
        {
        }
    }
}

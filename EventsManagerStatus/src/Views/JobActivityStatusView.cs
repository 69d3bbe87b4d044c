namespace EventsManagerStatus.Views
{
    /// <summary>
    /// Hosts the panels configured for the "Job Activity" view (active, queued and maintenance
    /// jobs).
    /// </summary>
    public class JobActivityStatusView : PanelsStatusView
    {
        public JobActivityStatusView(IMonitorPanelsCreator panelsCreator)
            : base(panelsCreator, "Job Activity", "Job Activity",
                "The Job Activity view shows the scanning jobs that run and wait in the service and the maintenance jobs.")
        {
        }
    }
}

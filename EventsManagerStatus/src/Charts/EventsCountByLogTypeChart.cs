namespace EventsManagerStatus.Charts
{
    /// <summary>
    /// Events count by log type (Windows, W3C, syslog) for the selected computer: the same pie as
    /// GlobalEventCountChart.
    /// </summary>
    public class EventsCountByLogTypeChart : GlobalEventCountChart
    {
        public EventsCountByLogTypeChart()
        {
            this.Name = "EventsCountByLogTypeChart";
        }
    }
}

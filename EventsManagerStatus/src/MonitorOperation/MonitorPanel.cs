// The older name of the panel base that ActiveJobsMonitorPanel still derives from; its file also
// imports monitorop.MonitorOperation, the namespace that held it.
namespace monitorop.MonitorOperation { }

namespace EventsManagerStatus.baseMonitorOperation.UITabs
{
    public class MonitorPanel : EventsManagerStatus.MonitorPanels.MonitorPanel
    {
    }
}

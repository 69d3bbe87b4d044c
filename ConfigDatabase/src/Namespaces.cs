// Namespaces named only in using lines.
namespace DbMaintenancePluginDataProtocols { }

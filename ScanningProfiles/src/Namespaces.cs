// Namespaces that ScanningProfiles' files name only in `using` lines and that exist nowhere else.
namespace selmukPLEsmUi.Common { }
namespace plconfigcustomlogs { }
namespace plaudit { }
namespace SelectedAuditManager { }
namespace LANDETROException { }
namespace LANDETRO.Selma.Connection { }
namespace LANDETRO.Selma.Connection.Rules { }

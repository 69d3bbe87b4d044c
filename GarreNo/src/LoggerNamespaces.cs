// Namespaces under which the callers' versions reached this logger. They name them in using
// lines and call LANDETROLog through the global using of GarreNo that their projects declare.
namespace Logger { internal class NamespaceMarker {} }
namespace logger { internal class NamespaceMarker {} }
namespace Logging { internal class NamespaceMarker {} }
namespace garreno { internal class NamespaceMarker {} }
namespace LANDETROLogger { internal class NamespaceMarker {} }
namespace LANDETROUtility { internal class NamespaceMarker {} }
namespace Selma.LANDETRO.Log { internal class NamespaceMarker {} }
namespace LANDETRO.IAM.API.Logger { internal class NamespaceMarker {} }

namespace LANDETRO.Common.Log
{
	/// <summary>The logger under the name ScanningProfiles calls it by.</summary>
	public class LANDETROLog : GarreNo.LANDETROLog {}
}

// Namespace named only in a using line (OraAudit.cs).
namespace com.raldarel.common { }

namespace Logger.Application
{
	/// <summary>The logger under the name OracleConfiguration calls it by (Application.LANDETROLog).</summary>
	internal class LANDETROLog : GarreNo.LANDETROLog {}
}

// Stand-in for System.Data.OracleClient: the framework's assembly version, so references made
// against the framework assembly resolve to this file when it sits next to the program.
using System.Reflection;

[assembly: AssemblyVersion("4.0.0.0")]

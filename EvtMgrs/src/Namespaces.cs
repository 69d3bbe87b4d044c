// Namespace named only in using lines (COMMON.md).
namespace CmdUtils { }

// Namespaces that 003 names only in using lines.
namespace Selm.Common.SelmCrmi { }
namespace Alerter { }

// Namespaces that ChecksEngine names only in using lines.
namespace Selm.Common.SelmCrmi { }
namespace Alerter { }

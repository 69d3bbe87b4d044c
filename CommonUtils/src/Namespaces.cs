// Namespaces that callers name only in using lines.
namespace CommonUtils.Security { internal class NamespaceMarker { } }
namespace CommonUtils.UserData { internal class NamespaceMarker { } }
namespace CommonUtils.ServiceDialog { internal class NamespaceMarker { } }
namespace CommonUtils.Log { internal class NamespaceMarker { } }
namespace CommonUtils.MulticlientVariables { internal class NamespaceMarker { } }
namespace CommonUtils.DateTimeControl { internal class NamespaceMarker { } }

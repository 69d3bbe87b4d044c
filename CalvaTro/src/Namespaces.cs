// Namespaces that other parts name only in `using` lines; a type is needed for them to exist in metadata.
namespace CalvaTro.Security { internal class NamespaceMarker { } }
namespace CalvaTro.Navigation { internal class NamespaceMarker { } }
namespace CalvaTro.TraceLog { internal class NamespaceMarker { } }
namespace CalvaTro.Controls.SecureControls { internal class NamespaceMarker { } }
namespace CalvaTro.UI.MessageQueueTable { internal class NamespaceMarker { } }

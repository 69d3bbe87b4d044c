// Namespaces named only in `using` lines; nothing is used from them.
// DialogQueryBuilder.cs:
namespace plaudit { }
namespace plaudit.Plaudit { }
// W3CEventsBrowser W3CEventsBrowserView.cs (another assembly, so each needs a type to be seen there):
namespace EventBrowserUtils.Forms { internal class NamespaceMarker { } }
namespace EventBrowserUtils.Forms.Action { internal class NamespaceMarker { } }
namespace EventBrowserUtils.Helpers { internal class NamespaceMarker { } }

// Namespaces that callers name in using lines only.
namespace Selma.NSAdvancedSettings
{
	internal class NamespaceMarker { }
}

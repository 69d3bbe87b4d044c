// Namespaces named only in using lines (COMMON.md).
namespace VistaDP { }

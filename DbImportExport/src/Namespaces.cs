// Namespaces that ICompoundFile.cs names only in `using` lines.
namespace CompoundFiles { }
namespace Filter { }

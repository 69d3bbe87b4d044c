// Namespaces named only in using lines (COMMON.md).
namespace collectorprotocols { }
namespace alvelix { }
namespace EvtStats { }
namespace EvtProtos { }

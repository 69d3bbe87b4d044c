// Namespaces that DSNMPTrapsProperties names only in using lines.
namespace foldersMgmtHelper { }
namespace Utilities { }

// Namespaces named only in using lines of this part.
namespace DbConnector { }
namespace plqsdiag { }
namespace plqsdiag.Operations { }
namespace plqsdiag.XMLTreeUtils { }
namespace OraConfig { }
namespace ContinuousTrack { }
namespace Computers.Wizards.Pages { }

// Named only in `using` lines (DNewJobWizard); garreno comes from 040.
namespace calvatro { }

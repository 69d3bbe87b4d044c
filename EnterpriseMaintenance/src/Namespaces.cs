// Named only in `using` lines (DNewJobWizard); garreno comes from GarreNo.
namespace calvatro { }

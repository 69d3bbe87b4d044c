namespace Dundas.Charting.WinControl { internal class NamespaceMarker {} }

// Stand-in for Dundas.Charting.WinControl (Dundas Chart for Windows Forms 5.x, third-party): the
// enum members that EventsManagerStatus names.
namespace Dundas.Charting.WinControl
{
    public enum ChartDashStyle { NotSet, Solid }

    public enum LightStyle { None, Realistic }

    public enum LegendStyle { Table, Column }

    /// <summary>Colour sets for points (pie) or series (line): see Chart.PaletteColors.</summary>
    public enum ChartColorPalette { None, Dundas, Cascade, Village, Custom }

    public enum ChartValueTypes { Auto, Double, String, DateTime }

    public enum MarkerStyle { None, Circle }

    public enum DateTimeIntervalType { Auto, Hours, Days }
}

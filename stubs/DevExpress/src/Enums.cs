// Stand-in for DevExpress.XtraCharts (third-party charting): the enums DevXChart (digester) uses.
namespace DevExpress.XtraCharts
{
    public enum ViewType { Point }
    public enum ScaleType { Qualitative, Numerical, DateTime }
    public enum NumericFormat { General, Number, FixedPoint }
    public enum DateTimeMeasurementUnit { Minute, Hour, Day }
    public enum DateTimeFormat { General, Custom }
}

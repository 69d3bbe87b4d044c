// Stand-in for Dundas.Charting.WinControl (third-party charting): the settings objects that the
// designers of EventsManagerStatus fill. Chart reads the ones that shape the drawing (axis
// range, interval and label format, axis titles, grid colour, area colours); the others are kept.
using System.Drawing;

namespace Dundas.Charting.WinControl
{
    public class ChartArea
    {
        public ChartArea()
        {
            Area3DStyle = new ChartArea3DStyle();
            AxisX = new Axis();
            AxisX2 = new Axis();
            AxisY = new Axis();
            AxisY2 = new Axis();
            BackColor = Color.Empty;
            BorderColor = Color.Empty;
        }

        public string Name { get; set; }
        public ChartArea3DStyle Area3DStyle { get; private set; }
        public Axis AxisX { get; private set; }
        public Axis AxisX2 { get; private set; }
        public Axis AxisY { get; private set; }
        public Axis AxisY2 { get; private set; }
        public Color BackColor { get; set; }
        public Color BorderColor { get; set; }
        public ChartDashStyle BorderStyle { get; set; }
        public int ShadowOffset { get; set; }
    }

    public class ChartArea3DStyle
    {
        public LightStyle Light { get; set; }
        public int XAngle { get; set; }
        public int YAngle { get; set; }
    }

    /// <summary>Minimum/Maximum NaN = worked out from the points.</summary>
    public class Axis
    {
        public Axis()
        {
            LabelStyle = new LabelStyle();
            MajorGrid = new Grid();
            MinorGrid = new Grid();
            MajorTickMark = new TickMark();
            MinorTickMark = new TickMark();
            Minimum = double.NaN;
            Maximum = double.NaN;
            Title = "";
        }

        public LabelStyle LabelStyle { get; private set; }
        public Grid MajorGrid { get; private set; }
        public Grid MinorGrid { get; private set; }
        public TickMark MajorTickMark { get; private set; }
        public TickMark MinorTickMark { get; private set; }
        public string Title { get; set; }
        public double Minimum { get; set; }
        public double Maximum { get; set; }
        public double Interval { get; set; }
        public DateTimeIntervalType IntervalType { get; set; }
        public double IntervalOffset { get; set; }
        public DateTimeIntervalType IntervalOffsetType { get; set; }
    }

    public class LabelStyle
    {
        public string Format { get; set; }
        public double Interval { get; set; }
        public double IntervalOffset { get; set; }
        public DateTimeIntervalType IntervalType { get; set; }
        public DateTimeIntervalType IntervalOffsetType { get; set; }
    }

    public class Grid
    {
        public Grid()
        {
            LineColor = Color.Black;
        }

        public double Interval { get; set; }
        public double IntervalOffset { get; set; }
        public DateTimeIntervalType IntervalType { get; set; }
        public DateTimeIntervalType IntervalOffsetType { get; set; }
        public Color LineColor { get; set; }
    }

    public class TickMark : Grid
    {
    }

    public class Legend
    {
        public Legend()
        {
            BackColor = Color.White;
            BorderColor = Color.Black;
        }

        public string Name { get; set; }
        public StringAlignment Alignment { get; set; }
        public Color BackColor { get; set; }
        public Color BorderColor { get; set; }
        public LegendStyle LegendStyle { get; set; }
        public int ShadowOffset { get; set; }
    }

    public class Title
    {
        public Title()
        {
            Text = "";
        }

        public string Name { get; set; }
        public string Text { get; set; }
    }

    public class BorderSkin
    {
        public Color FrameBackColor { get; set; }
        public Color FrameBackGradientEndColor { get; set; }
        public Color PageColor { get; set; }
    }

    public class ChartPaintEventArgs : System.EventArgs
    {
        public ChartPaintEventArgs(Chart chart, Graphics graphics)
        {
            Chart = chart;
            Graphics = graphics;
        }

        public Chart Chart { get; private set; }
        public Graphics Graphics { get; private set; }
    }

    public delegate void PaintEventHandler(object sender, ChartPaintEventArgs e);
}

// Stand-in for DevExpress.XtraCharts diagrams (third-party charting): the XY diagram and its pane,
// as DevXChart (digester) reaches them.
using System.Drawing;

namespace DevExpress.XtraCharts
{
    public abstract class Diagram
    {
    }

    public class XYDiagram2D : Diagram
    {
        internal XYDiagram2D()
        {
            DefaultPane = new XYDiagramPane();
        }

        public bool EnableScrolling { get; set; }
        public XYDiagramPane DefaultPane { get; private set; }
    }

    public class XYDiagram : XYDiagram2D
    {
        internal XYDiagram(ChartControl chart)
        {
            AxisX = new AxisX(chart, true);
            AxisY = new AxisY(chart, false);
        }

        public AxisX AxisX { get; private set; }
        public AxisY AxisY { get; private set; }
        /// <summary>True: arguments on the vertical axis.</summary>
        public bool Rotated { get; set; }
    }

    public class XYDiagramPane
    {
        public XYDiagramPane()
        {
            BackColor = Color.White;
        }

        public Color BackColor { get; set; }
    }
}

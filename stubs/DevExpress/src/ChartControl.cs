// Stand-in for DevExpress.XtraCharts.ChartControl (third-party charting): holds the diagram and
// series that DevXChart (digester) sets up, reads the plain layout file, and draws and exports with
// System.Drawing (Mono's System.Windows.Forms.DataVisualization.Charting cannot draw: see ExportToImage).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Xml;

namespace DevExpress.XtraCharts
{
    public delegate void CustomDrawAxisLabelEventHandler(object sender, CustomDrawAxisLabelEventArgs e);

    public class ChartControl
    {
        private Diagram diagram;

        public ChartControl()
        {
            Series = new SeriesCollection(this);
            Legend = new Legend();
            Width = 400;
            Height = 300;
            Visible = true;
            Name = "";
        }

        public string Name { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public bool Visible { get; set; }
        public SeriesCollection Series { get; private set; }
        public Legend Legend { get; private set; }
        public int PaletteBaseColorNumber { get; set; }
        /// <summary>
        /// AppearanceName and PaletteBaseColorNumber are only stored and ExportToImage ignores
        /// them, unlike the real control, which takes its colors from them.
        /// </summary>
        public string AppearanceName { get; set; }

        /// <summary>The XY diagram: made by the layout file or by the first series added.</summary>
        public Diagram Diagram
        {
            get { return diagram; }
        }

        public event CustomDrawAxisLabelEventHandler CustomDrawAxisLabel;

        internal XYDiagram EnsureDiagram()
        {
            if (diagram == null)
                diagram = new XYDiagram(this);
            return (XYDiagram)diagram;
        }

        /// <summary>
        /// Reads a layout: &lt;Chart AppearanceName=".."&gt;&lt;Diagram Type="XYDiagram" Rotated=".."&gt;
        /// &lt;AxisX|AxisY&gt;&lt;Title Text=".." Font=".." Visible=".."/&gt;&lt;Label Angle=".."/&gt;.
        /// </summary>
        public void LoadFromFile(string path)
        {
            // Only the attributes listed above are read, and the rest of the file is ignored,
            // while a real layout file restores the whole chart.
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            XmlElement chartElem = doc.DocumentElement.Name == "Chart" ? doc.DocumentElement : doc.DocumentElement["Chart"];
            if (chartElem == null)
                throw new XmlException("No Chart element in " + path);
            if (chartElem.HasAttribute("AppearanceName"))
                AppearanceName = chartElem.GetAttribute("AppearanceName");
            XmlElement diagElem = chartElem["Diagram"];
            if (diagElem == null)
                return;
            string type = diagElem.GetAttribute("Type");
            // Only an XY diagram is built here, and any other Type throws, while the real
            // ChartControl also supports other diagram kinds, such as pie diagrams.
            if (type.Length > 0 && type != "XYDiagram")
                throw new NotSupportedException("Diagram type " + type);
            XYDiagram xy = EnsureDiagram();
            if (diagElem.HasAttribute("Rotated"))
                xy.Rotated = bool.Parse(diagElem.GetAttribute("Rotated"));
            LoadAxis(xy.AxisX, diagElem["AxisX"]);
            LoadAxis(xy.AxisY, diagElem["AxisY"]);
        }

        private static void LoadAxis(AxisBase axis, XmlElement e)
        {
            if (e == null)
                return;
            XmlElement title = e["Title"];
            if (title != null)
            {
                if (title.HasAttribute("Text")) axis.Title.Text = title.GetAttribute("Text");
                if (title.HasAttribute("Visible")) axis.Title.Visible = bool.Parse(title.GetAttribute("Visible"));
                if (title.HasAttribute("Font"))
                    axis.Title.Font = (Font)new FontConverter().ConvertFromInvariantString(title.GetAttribute("Font"));
            }
            XmlElement label = e["Label"];
            if (label != null && label.HasAttribute("Angle"))
                axis.Label.Angle = int.Parse(label.GetAttribute("Angle"), CultureInfo.InvariantCulture);
        }

        /// <summary>The automatic range of an axis: the argument categories or the span of the values.</summary>
        internal void GetAutoRange(bool argumentAxis, out double min, out double max)
        {
            min = 0;
            max = 1;
            if (Series.Count == 0)
                return;
            List<SeriesPoint> points = Series[0].GetPoints();
            if (argumentAxis)
            {
                int count = Series[0].GetArguments(points).Count;
                min = -0.5;
                max = Math.Max(count, 1) - 0.5;
                return;
            }
            if (points.Count == 0)
                return;
            min = double.MaxValue;
            max = double.MinValue;
            foreach (SeriesPoint p in points)
            {
                min = Math.Min(min, p.Value);
                max = Math.Max(max, p.Value);
            }
        }

        internal string OnCustomDrawAxisLabel(AxisBase axis, double value, string text)
        {
            if (CustomDrawAxisLabel == null)
                return text;
            CustomDrawAxisLabelEventArgs e = new CustomDrawAxisLabelEventArgs(new AxisLabelItem(axis, value, text));
            CustomDrawAxisLabel(this, e);
            return e.Item.Text;
        }

        /// <summary>
        /// Draws the chart (Width x Height) with System.Drawing and saves it in the given format.
        /// (Mono's System.Windows.Forms.DataVisualization is a shell here: adding a ChartArea throws
        /// NotImplementedException and SaveImage is not implemented, so it cannot do the drawing.)
        /// Rotated puts the argument categories on the vertical axis.
        /// </summary>
        public void ExportToImage(string filePath, ImageFormat format)
        {
            // Only the first series is drawn, always as points, and neither the legend nor the
            // series labels appear, whereas the real control draws every series in its own view.
            XYDiagram xy = EnsureDiagram();
            int width = Math.Max(Width, 100), height = Math.Max(Height, 80);
            using (Bitmap bmp = new Bitmap(width, height))
            using (Graphics g = Graphics.FromImage(bmp))
            using (Font labelFont = new Font(FontFamily.GenericSansSerif, 8f))
            {
                g.Clear(Color.White);
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                List<SeriesPoint> points = Series.Count > 0 ? Series[0].GetPoints() : new List<SeriesPoint>();
                List<string> args = Series.Count > 0 ? Series[0].GetArguments(points) : new List<string>();
                double aMin = xy.AxisX.Range.MinValueInternal, aMax = xy.AxisX.Range.MaxValueInternal;
                double vMin = xy.AxisY.Range.MinValueInternal, vMax = xy.AxisY.Range.MaxValueInternal;
                if (aMax <= aMin) aMax = aMin + 1;
                if (vMax <= vMin) vMax = vMin + 1;

                // Labels of both axes: categories on the argument axis, grid steps on the value axis.
                List<KeyValuePair<double, string>> argLabels = new List<KeyValuePair<double, string>>();
                for (int i = 0; i < args.Count; i++)
                    argLabels.Add(new KeyValuePair<double, string>(i, OnCustomDrawAxisLabel(xy.AxisX, i, args[i])));
                List<KeyValuePair<double, string>> valLabels = new List<KeyValuePair<double, string>>();
                double step = xy.AxisY.GridSpacing > 0 ? xy.AxisY.GridSpacing : 1;
                if ((vMax - vMin) / step > 50) step = (vMax - vMin) / 50;
                for (double v = Math.Ceiling(vMin / step) * step; v <= vMax; v += step)
                {
                    string fmt = (xy.AxisY.NumericOptions.Format == NumericFormat.FixedPoint ? "F" : "N") + xy.AxisY.NumericOptions.Precision;
                    valLabels.Add(new KeyValuePair<double, string>(v, OnCustomDrawAxisLabel(xy.AxisY, v, v.ToString(fmt, CultureInfo.InvariantCulture))));
                }

                // Plot area: room on the left for the vertical axis's labels, below for the horizontal ones.
                List<KeyValuePair<double, string>> vertLabels = xy.Rotated ? argLabels : valLabels;
                List<KeyValuePair<double, string>> horzLabels = xy.Rotated ? valLabels : argLabels;
                Axis2D horzAxis = xy.Rotated ? (Axis2D)xy.AxisY : xy.AxisX;
                float left = 10, bottom = 10;
                foreach (KeyValuePair<double, string> l in vertLabels)
                    left = Math.Max(left, g.MeasureString(l.Value, labelFont).Width + 8);
                foreach (KeyValuePair<double, string> l in horzLabels)
                {
                    SizeF sz = g.MeasureString(l.Value, labelFont);
                    double rad = horzAxis.Label.Angle * Math.PI / 180;
                    bottom = Math.Max(bottom, (float)(sz.Width * Math.Abs(Math.Sin(rad)) + sz.Height * Math.Abs(Math.Cos(rad))) + 8);
                }
                RectangleF plot = new RectangleF(left, 10, Math.Max(width - left - 15, 10), Math.Max(height - bottom - 10, 10));
                using (SolidBrush paneBrush = new SolidBrush(xy.DefaultPane.BackColor))
                    g.FillRectangle(paneBrush, plot);

                Func<double, float> argPos, valPos;
                if (xy.Rotated)
                {
                    argPos = a => (float)(plot.Bottom - (a - aMin) / (aMax - aMin) * plot.Height);
                    valPos = v => (float)(plot.Left + (v - vMin) / (vMax - vMin) * plot.Width);
                }
                else
                {
                    argPos = a => (float)(plot.Left + (a - aMin) / (aMax - aMin) * plot.Width);
                    valPos = v => (float)(plot.Bottom - (v - vMin) / (vMax - vMin) * plot.Height);
                }

                using (Pen gridPen = new Pen(Color.LightGray))
                using (Pen axisPen = new Pen(Color.Gray))
                {
                    DrawAxisLabels(g, labelFont, argLabels, argPos, xy.AxisX, xy.Rotated, plot, gridPen);
                    DrawAxisLabels(g, labelFont, valLabels, valPos, xy.AxisY, !xy.Rotated, plot, gridPen);
                    g.DrawRectangle(axisPen, plot.X, plot.Y, plot.Width, plot.Height);
                }

                if (Series.Count > 0)
                {
                    PointSeriesView view = (PointSeriesView)Series[0].View;
                    float r = view.PointMarkerOptions.Size / 2f;
                    using (SolidBrush pointBrush = new SolidBrush(view.Color))
                    {
                        foreach (SeriesPoint p in points)
                        {
                            float a = argPos(args.IndexOf(p.Argument)), v = valPos(p.Value);
                            float x = xy.Rotated ? v : a, y = xy.Rotated ? a : v;
                            g.FillEllipse(pointBrush, x - r, y - r, 2 * r, 2 * r);
                        }
                    }
                }
                // through a managed stream: libgdiplus takes the path as given (MONO_IOMAP mends only managed file access)
                using (System.IO.FileStream fs = System.IO.File.Create(filePath))
                    bmp.Save(fs, format);
            }
        }

        /// <summary>Grid line and label for each position; vertical: the axis runs up the left side.</summary>
        private static void DrawAxisLabels(Graphics g, Font font, List<KeyValuePair<double, string>> labels,
            Func<double, float> pos, Axis2D axis, bool vertical, RectangleF plot, Pen gridPen)
        {
            if (!axis.Visible)
                return;
            foreach (KeyValuePair<double, string> l in labels)
            {
                float p = pos(l.Key);
                SizeF sz = g.MeasureString(l.Value, font);
                if (vertical)
                {
                    if (p < plot.Top - 0.5f || p > plot.Bottom + 0.5f) continue;
                    if (axis.GridLines.Visible) g.DrawLine(gridPen, plot.Left, p, plot.Right, p);
                    g.DrawString(l.Value, font, Brushes.Black, plot.Left - sz.Width - 4, p - sz.Height / 2);
                }
                else
                {
                    if (p < plot.Left - 0.5f || p > plot.Right + 0.5f) continue;
                    if (axis.GridLines.Visible) g.DrawLine(gridPen, p, plot.Top, p, plot.Bottom);
                    var state = g.Save();
                    g.TranslateTransform(p, plot.Bottom + 4);
                    g.RotateTransform(axis.Label.Angle);
                    g.DrawString(l.Value, font, Brushes.Black, axis.Label.Angle == 0 ? -sz.Width / 2 : 0, 0);
                    g.Restore(state);
                }
            }
        }
    }

    public class Legend
    {
        public bool Visible { get; set; }
    }
}

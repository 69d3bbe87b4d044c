// Stand-in for Dundas.Charting.WinControl.Chart (Dundas Chart for Windows Forms 5.x, third-party
// charting that no registry serves): the members EventsManagerStatus calls. It draws the two
// chart types EventsManagerStatus uses, "Pie" (one series, slices with percentage labels and a legend of the
// slices) and "Line" (several series over a numeric or date/time x axis, with grid, axis labels,
// axis titles and a legend of the series), with System.Drawing: Mono 6.8's
// System.Windows.Forms.DataVisualization.Charting cannot draw (adding a ChartArea or a Series
// throws NotImplementedException).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;

namespace Dundas.Charting.WinControl
{
    public class Chart : Control, ISupportInitialize
    {
        private static readonly Dictionary<ChartColorPalette, Color[]> palettes = new Dictionary<ChartColorPalette, Color[]>
        {
            { ChartColorPalette.Dundas, new[] { Color.FromArgb(65, 140, 240), Color.FromArgb(252, 180, 65), Color.FromArgb(224, 64, 10), Color.FromArgb(5, 100, 146), Color.FromArgb(191, 191, 191), Color.FromArgb(26, 59, 105), Color.FromArgb(255, 227, 130), Color.FromArgb(18, 156, 221) } },
            { ChartColorPalette.Cascade, new[] { Color.FromArgb(37, 65, 112), Color.FromArgb(54, 96, 158), Color.FromArgb(80, 131, 203), Color.FromArgb(116, 160, 217), Color.FromArgb(153, 188, 230), Color.FromArgb(191, 215, 242), Color.FromArgb(25, 44, 76), Color.FromArgb(10, 20, 40) } },
            { ChartColorPalette.Village, new[] { Color.FromArgb(255, 124, 0), Color.FromArgb(61, 128, 193), Color.FromArgb(95, 160, 60), Color.FromArgb(200, 64, 64), Color.FromArgb(135, 90, 180), Color.FromArgb(170, 170, 60) } },
        };

        public Chart()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            ChartAreas = new ElementCollection<ChartArea>(this);
            Legends = new ElementCollection<Legend>(this);
            Series = new ElementCollection<Series>(this);
            Titles = new ElementCollection<Title>(this);
            BorderSkin = new BorderSkin();
            Palette = ChartColorPalette.Dundas;
        }

        public ElementCollection<ChartArea> ChartAreas { get; private set; }
        public ElementCollection<Legend> Legends { get; private set; }
        public ElementCollection<Series> Series { get; private set; }
        public ElementCollection<Title> Titles { get; private set; }
        /// <summary>
        /// BorderSkin, BorderLineColor, BorderLineStyle and SoftShadows are only stored, and
        /// OnPaint never draws them, unlike Dundas.
        /// </summary>
        public BorderSkin BorderSkin { get; private set; }
        public Color BorderLineColor { get; set; }
        public ChartDashStyle BorderLineStyle { get; set; }
        public ChartColorPalette Palette { get; set; }
        public Color[] PaletteCustomColors { get; set; }
        public bool SoftShadows { get; set; }

        /// <summary>Raised before each drawing (EventsManagerStatus hides small slices' labels there).</summary>
        public event PaintEventHandler PrePaint;

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            Invalidate();
        }

        /// <summary>Collection that redraws the chart when an element or a series' points change.</summary>
        public class ElementCollection<T> : Collection<T>
        {
            private readonly Chart owner;

            internal ElementCollection(Chart owner)
            {
                this.owner = owner;
            }

            protected override void InsertItem(int index, T item)
            {
                base.InsertItem(index, item);
                Series s = item as Series;
                if (s != null)
                    s.Points.Changed += delegate { owner.Invalidate(); };
                owner.Invalidate();
            }
        }

        private Color ColorAt(int i)
        {
            // Only three palettes carry colors here, so any other named palette falls back to the
            // Dundas colors, unlike Dundas, where each palette has its own set.
            Color[] colors = Palette == ChartColorPalette.Custom && PaletteCustomColors != null && PaletteCustomColors.Length > 0
                ? PaletteCustomColors
                : palettes.ContainsKey(Palette) ? palettes[Palette] : palettes[ChartColorPalette.Dundas];
            return colors[i % colors.Length];
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // PrePaint fires once per paint for the whole chart, while Dundas raises it for each
            // chart element, such as each area and legend.
            if (PrePaint != null)
                PrePaint(this, new ChartPaintEventArgs(this, e.Graphics));
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.Clear(BackColor.IsEmpty || BackColor.A == 0 ? Color.White : BackColor);
            Rectangle r = ClientRectangle;
            foreach (Title t in Titles)
            {
                if (string.IsNullOrEmpty(t.Text))
                    continue;
                SizeF ts = g.MeasureString(t.Text, Font);
                g.DrawString(t.Text, Font, Brushes.Black, r.Left + (r.Width - ts.Width) / 2, r.Top + 2);
                r = new Rectangle(r.Left, r.Top + (int)ts.Height + 4, r.Width, r.Height - (int)ts.Height - 4);
            }
            if (Series.Count == 0 || r.Width < 20 || r.Height < 20)
                return;
            // The first series' type decides the whole drawing: "Pie" draws a pie, and any other
            // type, even bar or area, is drawn as lines.
            if (string.Compare(Series[0].ChartType, "Pie", true) == 0)
                DrawPie(g, r, Series[0]);
            else
                DrawLines(g, r);
        }

        private Rectangle DrawLegend(Graphics g, Rectangle r, List<KeyValuePair<string, Color>> items)
        {
            if (Legends.Count == 0 || items.Count == 0)
                return r;
            Legend legend = Legends[0];
            float w = 0;
            foreach (KeyValuePair<string, Color> item in items)
                w = Math.Max(w, g.MeasureString(item.Key, Font).Width);
            int lh = Font.Height + 2;
            int width = (int)w + 24;
            int height = items.Count * lh + 6;
            int x = r.Right - width - 4;
            int y = r.Top + Math.Max(0, (r.Height - height) / 2);
            Rectangle box = new Rectangle(x, y, width, height);
            using (Brush back = new SolidBrush(legend.BackColor))
                g.FillRectangle(back, box);
            using (Pen border = new Pen(legend.BorderColor))
                g.DrawRectangle(border, box);
            for (int i = 0; i < items.Count; i++)
            {
                int iy = y + 3 + i * lh;
                using (Brush b = new SolidBrush(items[i].Value))
                    g.FillRectangle(b, x + 4, iy + 2, 12, lh - 6);
                g.DrawString(items[i].Key, Font, Brushes.Black, x + 20, iy);
            }
            return new Rectangle(r.Left, r.Top, Math.Max(10, x - r.Left - 4), r.Height);
        }

        private void DrawPie(Graphics g, Rectangle r, Series s)
        {
            List<KeyValuePair<string, Color>> items = new List<KeyValuePair<string, Color>>();
            double total = 0;
            for (int i = 0; i < s.Points.Count; i++)
            {
                total += s.Points[i].YValues[0];
                items.Add(new KeyValuePair<string, Color>(s.Format(string.IsNullOrEmpty(s.LegendText) ? "#VALX" : s.LegendText, i), ColorAt(i)));
            }
            Rectangle area = DrawLegend(g, r, items);
            int d = Math.Min(area.Width, area.Height) - 10;
            if (d < 10)
                return;
            Rectangle pie = new Rectangle(area.Left + (area.Width - d) / 2, area.Top + (area.Height - d) / 2, d, d);
            if (total <= 0)
            {
                g.DrawEllipse(Pens.Silver, pie);
                return;
            }
            float start = -90;
            using (Pen border = new Pen(s.BorderColor.IsEmpty ? Color.White : s.BorderColor))
            {
                for (int i = 0; i < s.Points.Count; i++)
                {
                    float sweep = (float)(s.Points[i].YValues[0] * 360.0 / total);
                    if (sweep <= 0)
                        continue;
                    using (Brush b = new SolidBrush(ColorAt(i)))
                        g.FillPie(b, pie, start, sweep);
                    g.DrawPie(border, pie, start, sweep);
                    start += sweep;
                }
            }
            start = -90;
            for (int i = 0; i < s.Points.Count; i++)
            {
                float sweep = (float)(s.Points[i].YValues[0] * 360.0 / total);
                if (sweep > 0 && !string.IsNullOrEmpty(s.Label) && s.Points[i]["PieLabelStyle"] != "Disabled")
                {
                    double a = (start + sweep / 2) * Math.PI / 180;
                    string text = s.Format(s.Label, i);
                    SizeF ts = g.MeasureString(text, Font);
                    float cx = pie.Left + pie.Width / 2f + (float)(Math.Cos(a) * d * 0.32);
                    float cy = pie.Top + pie.Height / 2f + (float)(Math.Sin(a) * d * 0.32);
                    g.DrawString(text, Font, Brushes.Black, cx - ts.Width / 2, cy - ts.Height / 2);
                }
                start += sweep;
            }
        }

        private static double Step(Axis axis, Grid grid)
        {
            double interval = grid.Interval > 0 ? grid.Interval : axis.Interval;
            DateTimeIntervalType type = grid.IntervalType != DateTimeIntervalType.Auto ? grid.IntervalType : axis.IntervalType;
            if (interval <= 0)
                return 0;
            // Only Hours is converted to days, the unit of OLE Automation dates, and any other
            // interval type is taken as days, unlike Dundas.
            return type == DateTimeIntervalType.Hours ? interval / 24.0 : interval;
        }

        private static string AxisLabel(double value, Axis axis, bool dateTime)
        {
            string format = string.IsNullOrEmpty(axis.LabelStyle.Format) ? "G" : axis.LabelStyle.Format;
            if (dateTime)
                return DateTime.FromOADate(value).ToString(format == "G" ? "g" : format, CultureInfo.CurrentCulture);
            return value.ToString(format, CultureInfo.CurrentCulture);
        }

        private void DrawLines(Graphics g, Rectangle r)
        {
            ChartArea area = ChartAreas.Count > 0 ? ChartAreas[0] : new ChartArea();
            List<KeyValuePair<string, Color>> items = new List<KeyValuePair<string, Color>>();
            double xmin = double.MaxValue, xmax = double.MinValue, ymax = 0;
            for (int i = 0; i < Series.Count; i++)
            {
                items.Add(new KeyValuePair<string, Color>(Series[i].Name ?? "", ColorAt(i)));
                foreach (DataPoint p in PointsOf(Series[i]))
                {
                    xmin = Math.Min(xmin, p.XValue);
                    xmax = Math.Max(xmax, p.XValue);
                    ymax = Math.Max(ymax, p.YValues[0]);
                }
            }
            if (!double.IsNaN(area.AxisX.Minimum))
                xmin = area.AxisX.Minimum;
            if (!double.IsNaN(area.AxisX.Maximum))
                xmax = area.AxisX.Maximum;
            if (xmin >= xmax)
            {
                xmin = 0;
                xmax = 1;
            }
            // A round top for the y axis: 1, 2 or 5 times a power of ten, five steps.
            double ystep = 1;
            if (ymax > 0)
            {
                double raw = ymax / 5;
                double pow = Math.Pow(10, Math.Floor(Math.Log10(raw)));
                ystep = raw / pow <= 1 ? pow : raw / pow <= 2 ? 2 * pow : raw / pow <= 5 ? 5 * pow : 10 * pow;
            }
            double ytop = Math.Max(ystep * Math.Ceiling(ymax / ystep), ystep);
            bool dateX = Series.Count > 0 && Series[0].XValueType == ChartValueTypes.DateTime;

            Rectangle rest = DrawLegend(g, r, items);
            int left = (int)g.MeasureString(AxisLabel(ytop, area.AxisY, false), Font).Width + 8 + (string.IsNullOrEmpty(area.AxisY.Title) ? 0 : Font.Height + 2);
            int bottom = Font.Height + 6 + (string.IsNullOrEmpty(area.AxisX.Title) ? 0 : Font.Height + 2);
            Rectangle plot = new Rectangle(rest.Left + left, rest.Top + Font.Height / 2 + 2, rest.Width - left - 12, rest.Height - bottom - Font.Height / 2 - 2);
            if (plot.Width < 10 || plot.Height < 10)
                return;
            using (Brush back = new SolidBrush(area.BackColor.IsEmpty || area.BackColor.A == 0 ? Color.White : area.BackColor))
                g.FillRectangle(back, plot);

            Func<double, float> px = x => plot.Left + (float)((x - xmin) / (xmax - xmin) * plot.Width);
            Func<double, float> py = y => plot.Bottom - (float)(y / ytop * plot.Height);

            using (Pen grid = new Pen(area.AxisY.MajorGrid.LineColor))
            {
                for (double y = 0; y <= ytop + ystep / 2; y += ystep)
                {
                    g.DrawLine(grid, plot.Left, py(y), plot.Right, py(y));
                    string text = AxisLabel(y, area.AxisY, false);
                    SizeF ts = g.MeasureString(text, Font);
                    g.DrawString(text, Font, Brushes.Black, plot.Left - ts.Width - 3, py(y) - ts.Height / 2);
                }
            }
            double xstep = Step(area.AxisX, area.AxisX.MajorGrid);
            if (xstep <= 0 || (xmax - xmin) / xstep > 50)
                xstep = (xmax - xmin) / 6;
            using (Pen grid = new Pen(area.AxisX.MajorGrid.LineColor))
            {
                float lastRight = float.MinValue;
                for (double x = xmin; x <= xmax + xstep / 1000; x += xstep)
                {
                    g.DrawLine(grid, px(x), plot.Top, px(x), plot.Bottom);
                    string text = AxisLabel(x, area.AxisX, dateX);
                    SizeF ts = g.MeasureString(text, Font);
                    float lx = px(x) - ts.Width / 2;
                    if (lx > lastRight)
                    {
                        g.DrawString(text, Font, Brushes.Black, lx, plot.Bottom + 3);
                        lastRight = lx + ts.Width + 2;
                    }
                }
            }
            using (Pen border = new Pen(area.BorderColor.IsEmpty ? Color.Black : area.BorderColor))
                g.DrawRectangle(border, plot);
            if (!string.IsNullOrEmpty(area.AxisX.Title))
            {
                SizeF ts = g.MeasureString(area.AxisX.Title, Font);
                g.DrawString(area.AxisX.Title, Font, Brushes.Black, plot.Left + (plot.Width - ts.Width) / 2, plot.Bottom + Font.Height + 5);
            }
            if (!string.IsNullOrEmpty(area.AxisY.Title))
            {
                SizeF ts = g.MeasureString(area.AxisY.Title, Font);
                GraphicsState state = g.Save();
                g.TranslateTransform(rest.Left + 1, plot.Top + (plot.Height + ts.Width) / 2);
                g.RotateTransform(-90);
                g.DrawString(area.AxisY.Title, Font, Brushes.Black, 0, 0);
                g.Restore(state);
            }

            g.SetClip(plot);
            for (int i = 0; i < Series.Count; i++)
            {
                Series s = Series[i];
                List<PointF> line = new List<PointF>();
                foreach (DataPoint p in PointsOf(s))
                    line.Add(new PointF(px(p.XValue), py(p.YValues[0])));
                using (Pen pen = new Pen(ColorAt(i), Math.Max(1, s.BorderWidth)))
                using (Brush marker = new SolidBrush(ColorAt(i)))
                {
                    if (line.Count > 1)
                        g.DrawLines(pen, line.ToArray());
                    List<DataPoint> points = PointsOf(s);
                    for (int j = 0; j < points.Count; j++)
                    {
                        // Only circle markers are drawn, and other marker styles show nothing
                        // here, unlike Dundas.
                        if ((points[j].markerStyle ?? s.MarkerStyle) == MarkerStyle.Circle)
                            g.FillEllipse(marker, line[j].X - 3, line[j].Y - 3, 6, 6);
                    }
                }
            }
            g.ResetClip();
        }

        private static List<DataPoint> PointsOf(Series s)
        {
            List<DataPoint> list = new List<DataPoint>();
            for (int i = 0; i < s.Points.Count; i++)
                list.Add(s.Points[i]);
            return list;
        }
    }
}

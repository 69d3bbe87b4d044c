// Stand-in for Dundas.Charting.WinControl series and points (third-party charting): the members
// that EventsManagerStatus sets and reads. ChartType is the 5.x string form ("Pie", "Line").
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;

namespace Dundas.Charting.WinControl
{
    public class Series
    {
        public Series()
        {
            Points = new DataPointCollection();
            ChartType = "Column";
            BorderWidth = 1;
            Label = "";
            LegendText = "";
            CustomAttributes = "";
        }

        public string Name { get; set; }
        public string ChartType { get; set; }
        public DataPointCollection Points { get; private set; }
        public Color BorderColor { get; set; }
        public int BorderWidth { get; set; }
        public string CustomAttributes { get; set; }
        /// <summary>Point label: keywords #VALX, #VAL{fmt}, #PERCENT{fmt}.</summary>
        public string Label { get; set; }
        public string LabelToolTip { get; set; }
        /// <summary>Legend text per point of a pie (keywords as Label).</summary>
        public string LegendText { get; set; }
        public string LegendToolTip { get; set; }
        public MarkerStyle MarkerStyle { get; set; }
        public Color ShadowColor { get; set; }
        public int ShadowOffset { get; set; }
        public bool ShowLabelAsValue { get; set; }
        public string ToolTip { get; set; }
        public ChartValueTypes XValueType { get; set; }
        public ChartValueTypes YValueType { get; set; }
        public int YValuesPerPoint { get; set; }

        /// <summary>Replaces the keywords of a label or legend text for one point.</summary>
        internal string Format(string text, int index)
        {
            DataPoint p = Points[index];
            double total = 0;
            for (int i = 0; i < Points.Count; i++)
                total += Points[i].YValues[0];
            string s = text.Replace("#VALX", p.AxisLabel ?? p.XValue.ToString(CultureInfo.CurrentCulture));
            s = Keyword(s, "#PERCENT", total == 0 ? 0 : p.YValues[0] / total, "P2");
            s = Keyword(s, "#VAL", p.YValues[0], "G");
            return s;
        }

        private static string Keyword(string s, string key, double value, string defaultFormat)
        {
            int i;
            while ((i = s.IndexOf(key, StringComparison.Ordinal)) >= 0)
            {
                int end = i + key.Length;
                string format = defaultFormat;
                if (end < s.Length && s[end] == '{')
                {
                    int close = s.IndexOf('}', end);
                    if (close > end)
                    {
                        format = s.Substring(end + 1, close - end - 1);
                        end = close + 1;
                    }
                }
                s = s.Substring(0, i) + value.ToString(format, CultureInfo.CurrentCulture) + s.Substring(end);
            }
            return s;
        }
    }

    public class DataPoint
    {
        private readonly Dictionary<string, string> attributes = new Dictionary<string, string>();

        public DataPoint()
        {
            YValues = new double[1];
        }

        public double XValue { get; set; }
        public double[] YValues { get; set; }
        /// <summary>The x value when it was bound as text (a pie's slice name).</summary>
        public string AxisLabel { get; set; }
        /// <summary>Set on the point, it replaces the series' marker for this point.</summary>
        public MarkerStyle MarkerStyle
        {
            get { return markerStyle ?? MarkerStyle.None; }
            set { markerStyle = value; }
        }

        internal MarkerStyle? markerStyle;

        public string ToolTip { get; set; }

        /// <summary>Custom attributes such as "PieLabelStyle" ("Disabled" hides the slice label).</summary>
        public string this[string name]
        {
            get
            {
                string v;
                return attributes.TryGetValue(name, out v) ? v : null;
            }
            set { attributes[name] = value; }
        }
    }

    public class DataPointCollection
    {
        private readonly List<DataPoint> points = new List<DataPoint>();

        internal event EventHandler Changed;

        public int Count
        {
            get { return points.Count; }
        }

        public DataPoint this[int index]
        {
            get { return points[index]; }
        }

        public void Clear()
        {
            points.Clear();
            OnChanged();
        }

        /// <summary>One point per x value; text x values become the points' labels.</summary>
        public void DataBindXY(IEnumerable xValue, params IEnumerable[] yValues)
        {
            points.Clear();
            List<object> xs = new List<object>();
            foreach (object x in xValue)
                xs.Add(x);
            List<List<double>> ys = new List<List<double>>();
            foreach (IEnumerable column in yValues)
            {
                List<double> values = new List<double>();
                foreach (object y in column)
                    values.Add(Convert.ToDouble(y, CultureInfo.InvariantCulture));
                ys.Add(values);
            }
            for (int i = 0; i < xs.Count; i++)
            {
                DataPoint p = new DataPoint();
                SetX(p, xs[i], i);
                p.YValues = new double[ys.Count];
                for (int j = 0; j < ys.Count; j++)
                    p.YValues[j] = i < ys[j].Count ? ys[j][i] : 0;
                points.Add(p);
            }
            OnChanged();
        }

        /// <summary>Adds one point and returns its index.</summary>
        public int AddXY(object xValue, params object[] yValue)
        {
            DataPoint p = new DataPoint();
            SetX(p, xValue, points.Count);
            p.YValues = new double[yValue.Length];
            for (int j = 0; j < yValue.Length; j++)
                p.YValues[j] = Convert.ToDouble(yValue[j], CultureInfo.InvariantCulture);
            points.Add(p);
            OnChanged();
            return points.Count - 1;
        }

        private static void SetX(DataPoint p, object x, int index)
        {
            if (x is string)
            {
                p.AxisLabel = (string)x;
                p.XValue = index + 1;
            }
            else if (x is DateTime)
                p.XValue = ((DateTime)x).ToOADate();
            else
                p.XValue = Convert.ToDouble(x, CultureInfo.InvariantCulture);
        }

        private void OnChanged()
        {
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }
    }
}

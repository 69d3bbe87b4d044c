// Stand-in for DevExpress.XtraCharts axes (third-party charting): range, labels, title and grid
// settings that DevXChart (digester) sets and reads; an automatic range is worked out from the series.
using System.Drawing;

namespace DevExpress.XtraCharts
{
    public abstract class AxisBase
    {
        internal readonly ChartControl chart;
        internal readonly bool isArgumentAxis;

        internal AxisBase(ChartControl chart, bool isArgumentAxis)
        {
            this.chart = chart;
            this.isArgumentAxis = isArgumentAxis;
            Range = new Range(this);
            NumericOptions = new NumericOptions();
            DateTimeOptions = new DateTimeOptions();
            Label = new AxisLabel();
            Title = new AxisTitle();
            GridLines = new GridLines();
            GridSpacing = 1;
        }

        public Range Range { get; private set; }
        public NumericOptions NumericOptions { get; private set; }
        public DateTimeOptions DateTimeOptions { get; private set; }
        public AxisLabel Label { get; private set; }
        public AxisTitle Title { get; private set; }
        public GridLines GridLines { get; private set; }
        public double GridSpacing { get; set; }
        public DateTimeMeasurementUnit DateTimeMeasureUnit { get; set; }
        public DateTimeMeasurementUnit DateTimeGridAlignment { get; set; }
    }

    public abstract class Axis2D : AxisBase
    {
        internal Axis2D(ChartControl chart, bool isArgumentAxis) : base(chart, isArgumentAxis)
        {
            Visible = true;
        }

        public bool Visible { get; set; }
    }

    public class AxisX : Axis2D
    {
        internal AxisX(ChartControl chart, bool isArgumentAxis) : base(chart, isArgumentAxis) { }
    }

    public class AxisY : Axis2D
    {
        internal AxisY(ChartControl chart, bool isArgumentAxis) : base(chart, isArgumentAxis) { }
    }

    /// <summary>The shown span of an axis; Auto takes it from the data.</summary>
    public class Range
    {
        private readonly AxisBase axis;
        private double min, max;

        internal Range(AxisBase axis)
        {
            this.axis = axis;
            Auto = true;
            ScrollingRange = new ScrollingRange();
        }

        public bool Auto { get; set; }
        public ScrollingRange ScrollingRange { get; private set; }

        public double MinValueInternal
        {
            get
            {
                if (!Auto) return min;
                double a, b;
                axis.chart.GetAutoRange(axis.isArgumentAxis, out a, out b);
                return a;
            }
        }

        public double MaxValueInternal
        {
            get
            {
                if (!Auto) return max;
                double a, b;
                axis.chart.GetAutoRange(axis.isArgumentAxis, out a, out b);
                return b;
            }
        }

        /// <summary>Fixes the span (Auto off).</summary>
        public void SetInternalMinMaxValues(double minValue, double maxValue)
        {
            min = minValue;
            max = maxValue;
            Auto = false;
        }
    }

    public class ScrollingRange
    {
        public bool Auto { get; set; }
        public double MinValueInternal { get; private set; }
        public double MaxValueInternal { get; private set; }

        public void SetInternalMinMaxValues(double minValue, double maxValue)
        {
            MinValueInternal = minValue;
            MaxValueInternal = maxValue;
            Auto = false;
        }
    }

    public class NumericOptions
    {
        public NumericFormat Format { get; set; }
        public int Precision { get; set; }
    }

    public class DateTimeOptions
    {
        public DateTimeFormat Format { get; set; }
        public string FormatString { get; set; }
    }

    public class AxisLabel
    {
        public int Angle { get; set; }
        public string EndText { get; set; }
    }

    public class AxisTitle
    {
        public AxisTitle()
        {
            Text = "";
            Font = new Font("Microsoft Sans Serif", 8.25f);
            Alignment = StringAlignment.Center;
        }

        public string Text { get; set; }
        public Font Font { get; set; }
        public StringAlignment Alignment { get; set; }
        public bool Visible { get; set; }
    }

    public class GridLines
    {
        public bool Visible { get; set; }
    }

    /// <summary>One label of an axis, handed to CustomDrawAxisLabel to change its text.</summary>
    public class AxisLabelItem
    {
        internal AxisLabelItem(AxisBase axis, double value, string text)
        {
            Axis = axis;
            AxisValueInternal = value;
            Text = text;
        }

        public AxisBase Axis { get; private set; }
        public double AxisValueInternal { get; private set; }
        public string Text { get; set; }
    }

    public class CustomDrawAxisLabelEventArgs : System.EventArgs
    {
        internal CustomDrawAxisLabelEventArgs(AxisLabelItem item)
        {
            Item = item;
        }

        public AxisLabelItem Item { get; private set; }
    }
}

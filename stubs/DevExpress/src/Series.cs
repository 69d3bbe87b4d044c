// Stand-in for DevExpress.XtraCharts series (third-party charting): a point series bound to a
// DataTable by column names, as DevXChart (digester) sets it up.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;

namespace DevExpress.XtraCharts
{
    public class Series
    {
        public Series(string name, ViewType viewType)
        {
            Name = name;
            // The view is always a PointSeriesView whatever viewType says, while the real Series
            // creates the view that matches its ViewType.
            View = new PointSeriesView();
            ValueDataMembers = new ValueDataMemberCollection();
            Label = new SeriesLabel();
            Label.Visible = true;
        }

        public string Name { get; set; }
        public SeriesViewBase View { get; private set; }
        public ScaleType ArgumentScaleType { get; set; }
        public ScaleType ValueScaleType { get; set; }
        public string ArgumentDataMember { get; set; }
        public ValueDataMemberCollection ValueDataMembers { get; private set; }
        public object DataSource { get; set; }
        public SeriesLabel Label { get; private set; }

        /// <summary>The points of the bound table: argument column and first value column.</summary>
        internal List<SeriesPoint> GetPoints()
        {
            List<SeriesPoint> points = new List<SeriesPoint>();
            DataTable table = DataSource as DataTable;
            if (table == null || string.IsNullOrEmpty(ArgumentDataMember) || ValueDataMembers.Count == 0)
                return points;
            foreach (DataRow row in table.Rows)
            {
                object v = row[ValueDataMembers[0]];
                if (v == null || v == DBNull.Value)
                    continue;
                double value = v is DateTime ? ((DateTime)v).ToOADate() : Convert.ToDouble(v);
                points.Add(new SeriesPoint(Convert.ToString(row[ArgumentDataMember]), value));
            }
            return points;
        }

        /// <summary>The distinct arguments in the order they first appear (the categories).</summary>
        internal List<string> GetArguments(List<SeriesPoint> points)
        {
            List<string> args = new List<string>();
            foreach (SeriesPoint p in points)
            {
                if (!args.Contains(p.Argument))
                    args.Add(p.Argument);
            }
            return args;
        }
    }

    internal class SeriesPoint
    {
        public SeriesPoint(string argument, double value)
        {
            Argument = argument;
            Value = value;
        }

        public string Argument;
        public double Value;
    }

    public class SeriesCollection : IEnumerable
    {
        private readonly ChartControl chart;
        private readonly List<Series> list = new List<Series>();

        internal SeriesCollection(ChartControl chart)
        {
            this.chart = chart;
        }

        public int Count
        {
            get { return list.Count; }
        }

        public Series this[int index]
        {
            get { return list[index]; }
        }

        /// <summary>Adds the series; a point series gives the chart its XY diagram.</summary>
        public int Add(Series series)
        {
            chart.EnsureDiagram();
            list.Add(series);
            return list.Count - 1;
        }

        public void Clear()
        {
            list.Clear();
        }

        public IEnumerator GetEnumerator()
        {
            return list.GetEnumerator();
        }
    }

    public class ValueDataMemberCollection : List<string>
    {
    }

    public class SeriesLabel
    {
        public bool Visible { get; set; }
    }

    public abstract class SeriesViewBase
    {
    }

    public class PointSeriesView : SeriesViewBase
    {
        public PointSeriesView()
        {
            Color = Color.Red;
            PointMarkerOptions = new PointMarkerOptions();
        }

        public Color Color { get; set; }
        public PointMarkerOptions PointMarkerOptions { get; private set; }
    }

    public class PointMarkerOptions
    {
        public PointMarkerOptions()
        {
            Size = 8;
        }

        public int Size { get; set; }
    }
}

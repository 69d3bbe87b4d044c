/*
 * A WinForms user control that wraps a Dundas chart to plot three line series against time of day
 * for the current local day. The constructor builds the chart in InitializeComponent and then
 * calls Initialize, which swaps in localized series names and pins the X axis to today. The Chart
 * property exposes the inner chart and can replace it. Initialize can be called again to move the
 * axis to a new day.
 */
#region Using directives

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Dundas.Charting.WinControl;

#endregion

namespace EventsManagerStatus.Charts
{
    public class TodayEventsCountChart : UserControl
    {
        private System.ComponentModel.IContainer components;
        private Dundas.Charting.WinControl.Chart chart;

        public TodayEventsCountChart()
        {
            this.InitializeComponent();
            // Must follow InitializeComponent, since Initialize indexes the three series and the
            // chart area created there.
            this.Initialize();
        }

        /// <summary>
        /// A replacement chart needs at least three series and one chart area before Initialize
        /// runs again, or its indexers fail.
        /// </summary>
        public Chart Chart { get { return this.chart; } set { this.chart = value; } }

        public void Initialize()
        {
            // Series order is Windows, W3C, Syslog; localized names replace the designer ones.
            chart.Series[0].Name = Properties.Resources.windowsEvents;
            chart.Series[1].Name = Properties.Resources.w3cEvents;
            chart.Series[2].Name = Properties.Resources.syslogEvents;

            // The designer sets these types to Hours, so major marks fall every 2 hours.
            chart.ChartAreas[0].AxisX.MajorGrid.Interval = 2;
            chart.ChartAreas[0].AxisX.MajorTickMark.Interval = 2;
            chart.ChartAreas[0].AxisX.MinorGrid.Interval = 1;
            chart.ChartAreas[0].AxisX.MinorTickMark.Interval = 1;
            // With offset 0 from midnight, labels land at 00:00, 02:00 and so on up to 24:00,
            // shown in short-time format.
            chart.ChartAreas[0].AxisX.Interval = 2;
            chart.ChartAreas[0].AxisX.IntervalType = DateTimeIntervalType.Hours;
            chart.ChartAreas[0].AxisX.IntervalOffset = 0;
            chart.ChartAreas[0].AxisX.IntervalOffsetType = DateTimeIntervalType.Hours;

            DateTime baseTime;
            // Local midnight today; the X axis spans 00:00 to the next midnight, 1.0 in OA days.
            // The range is fixed when this runs, so call again after midnight.
            baseTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);

            chart.ChartAreas[0].AxisX.Minimum = baseTime.ToOADate();
            chart.ChartAreas[0].AxisX.Maximum = baseTime.AddDays(1).ToOADate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only the first series carries two Y values per point; the other two carry one each.
        /// </summary>
        private void InitializeComponent()
        {
            ChartArea chartArea = new ChartArea();
            Legend legend = new Legend();
            Series series = new Series();
            Series series2 = new Series();
            Series series3 = new Series();
            Title title = new Title();
            this.chart = new Dundas.Charting.WinControl.Chart();
            ((System.ComponentModel.ISupportInitialize)(this.chart)).BeginInit();
            this.SuspendLayout();
            // 
            // chart
            // 
            this.chart.BackColor = System.Drawing.Color.Empty;
            this.chart.BorderLineColor = System.Drawing.Color.Empty;
            this.chart.BorderLineStyle = Dundas.Charting.WinControl.ChartDashStyle.Solid;
            this.chart.BorderSkin.FrameBackColor = System.Drawing.Color.CornflowerBlue;
            this.chart.BorderSkin.FrameBackGradientEndColor = System.Drawing.Color.CornflowerBlue;
            this.chart.BorderSkin.PageColor = System.Drawing.Color.AliceBlue;
            chartArea.AxisX.LabelStyle.Format = "t";
            chartArea.AxisX.LabelStyle.IntervalOffsetType = DateTimeIntervalType.Hours;
            chartArea.AxisX.LabelStyle.IntervalType = DateTimeIntervalType.Hours;
            chartArea.AxisX.MajorGrid.Interval = 0;
            chartArea.AxisX.MajorGrid.IntervalOffset = 0;
            chartArea.AxisX.MajorGrid.IntervalOffsetType = DateTimeIntervalType.Hours;
            chartArea.AxisX.MajorGrid.IntervalType = DateTimeIntervalType.Hours;
            chartArea.AxisX.MajorGrid.LineColor = System.Drawing.Color.Silver;
            chartArea.AxisX.MajorTickMark.Interval = 0;
            chartArea.AxisX.MajorTickMark.IntervalOffset = 0;
            chartArea.AxisX.MajorTickMark.IntervalOffsetType = DateTimeIntervalType.Hours;
            chartArea.AxisX.MajorTickMark.IntervalType = DateTimeIntervalType.Hours;
            chartArea.AxisX.MinorGrid.LineColor = System.Drawing.Color.Silver;
            chartArea.AxisX.Title = "Time of day";
            chartArea.AxisX2.LabelStyle.Interval = 0;
            chartArea.AxisX2.LabelStyle.IntervalOffset = 0;
            chartArea.AxisX2.LabelStyle.IntervalOffsetType = DateTimeIntervalType.Auto;
            chartArea.AxisX2.LabelStyle.IntervalType = DateTimeIntervalType.Auto;
            chartArea.AxisX2.MajorGrid.Interval = 0;
            chartArea.AxisX2.MajorGrid.IntervalOffset = 0;
            chartArea.AxisX2.MajorGrid.IntervalOffsetType = DateTimeIntervalType.Auto;
            chartArea.AxisX2.MajorGrid.IntervalType = DateTimeIntervalType.Auto;
            chartArea.AxisX2.MajorGrid.LineColor = System.Drawing.Color.Silver;
            chartArea.AxisX2.MajorTickMark.Interval = 0;
            chartArea.AxisX2.MajorTickMark.IntervalOffset = 0;
            chartArea.AxisX2.MajorTickMark.IntervalOffsetType = DateTimeIntervalType.Auto;
            chartArea.AxisX2.MajorTickMark.IntervalType = DateTimeIntervalType.Auto;
            chartArea.AxisX2.MinorGrid.LineColor = System.Drawing.Color.Silver;
            chartArea.AxisY.LabelStyle.Format = "N0";
            chartArea.AxisY.LabelStyle.Interval = 0;
            chartArea.AxisY.LabelStyle.IntervalOffset = 0;
            chartArea.AxisY.LabelStyle.IntervalOffsetType = DateTimeIntervalType.Auto;
            chartArea.AxisY.LabelStyle.IntervalType = DateTimeIntervalType.Auto;
            chartArea.AxisY.MajorGrid.Interval = 0;
            chartArea.AxisY.MajorGrid.IntervalOffset = 0;
            chartArea.AxisY.MajorGrid.IntervalOffsetType = DateTimeIntervalType.Auto;
            chartArea.AxisY.MajorGrid.IntervalType = DateTimeIntervalType.Auto;
            chartArea.AxisY.MajorGrid.LineColor = System.Drawing.Color.Silver;
            chartArea.AxisY.MajorTickMark.Interval = 0;
            chartArea.AxisY.MajorTickMark.IntervalOffset = 0;
            chartArea.AxisY.MajorTickMark.IntervalOffsetType = DateTimeIntervalType.Auto;
            chartArea.AxisY.MajorTickMark.IntervalType = DateTimeIntervalType.Auto;
            chartArea.AxisY.MinorGrid.LineColor = System.Drawing.Color.Silver;
            chartArea.AxisY.Title = "Events count";
            chartArea.AxisY2.LabelStyle.Interval = 0;
            chartArea.AxisY2.LabelStyle.IntervalOffset = 0;
            chartArea.AxisY2.LabelStyle.IntervalOffsetType = DateTimeIntervalType.Auto;
            chartArea.AxisY2.LabelStyle.IntervalType = DateTimeIntervalType.Auto;
            chartArea.AxisY2.MajorGrid.Interval = 0;
            chartArea.AxisY2.MajorGrid.IntervalOffset = 0;
            chartArea.AxisY2.MajorGrid.IntervalOffsetType = DateTimeIntervalType.Auto;
            chartArea.AxisY2.MajorGrid.IntervalType = DateTimeIntervalType.Auto;
            chartArea.AxisY2.MajorGrid.LineColor = System.Drawing.Color.Silver;
            chartArea.AxisY2.MajorTickMark.Interval = 0;
            chartArea.AxisY2.MajorTickMark.IntervalOffset = 0;
            chartArea.AxisY2.MajorTickMark.IntervalOffsetType = DateTimeIntervalType.Auto;
            chartArea.AxisY2.MajorTickMark.IntervalType = DateTimeIntervalType.Auto;
            chartArea.AxisY2.MinorGrid.LineColor = System.Drawing.Color.Silver;
            chartArea.BackColor = System.Drawing.Color.White;
            chartArea.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(26)))), ((int)(((byte)(59)))), ((int)(((byte)(105)))));
            chartArea.BorderStyle = Dundas.Charting.WinControl.ChartDashStyle.Solid;
            chartArea.Name = "Default";
            chartArea.ShadowOffset = 1;
            this.chart.ChartAreas.Add(chartArea);
            this.chart.Dock = System.Windows.Forms.DockStyle.Fill;
            legend.BackColor = System.Drawing.Color.White;
            legend.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(26)))), ((int)(((byte)(59)))), ((int)(((byte)(105)))));
            legend.Name = "Default";
            legend.ShadowOffset = 2;
            this.chart.Legends.Add(legend);
            this.chart.Location = new System.Drawing.Point(0, 0);
            this.chart.Name = "chart";
            this.chart.Palette = Dundas.Charting.WinControl.ChartColorPalette.Village;
            series.BorderColor = System.Drawing.Color.White;
            series.BorderWidth = 2;
            series.ChartType = "Line";
            series.MarkerStyle = Dundas.Charting.WinControl.MarkerStyle.Circle;
            series.Name = "Windows Events";
            series.ShadowColor = System.Drawing.Color.White;
            series.ShadowOffset = 2;
            series.XValueType = Dundas.Charting.WinControl.ChartValueTypes.DateTime;
            series.YValuesPerPoint = 2;
            series2.BorderColor = System.Drawing.Color.White;
            series2.BorderWidth = 2;
            series2.ChartType = "Line";
            series2.MarkerStyle = Dundas.Charting.WinControl.MarkerStyle.Circle;
            series2.Name = "W3C Events";
            series2.ShadowColor = System.Drawing.Color.White;
            series2.ShadowOffset = 2;
            series2.XValueType = Dundas.Charting.WinControl.ChartValueTypes.DateTime;
            series3.BorderWidth = 2;
            series3.ChartType = "Line";
            series3.MarkerStyle = Dundas.Charting.WinControl.MarkerStyle.Circle;
            series3.Name = "Syslog Events";
            series3.ShadowColor = System.Drawing.Color.White;
            series3.ShadowOffset = 2;
            series3.XValueType = Dundas.Charting.WinControl.ChartValueTypes.DateTime;
            this.chart.Series.Add(series);
            this.chart.Series.Add(series2);
            this.chart.Series.Add(series3);
            this.chart.Size = new System.Drawing.Size(319, 130);
            this.chart.SoftShadows = false;
            this.chart.TabIndex = 1;
            this.chart.Text = "chart1";
            title.Name = "Title1";
            this.chart.Titles.Add(title);
            // 
            // TodayEventsCountChart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chart);
            this.Name = "TodayEventsCountChart";
            this.Size = new System.Drawing.Size(319, 130);
            ((System.ComponentModel.ISupportInitialize)(this.chart)).EndInit();
            this.ResumeLayout(false);
        }
    }
}

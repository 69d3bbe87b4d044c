/*
 * A user control that draws counts as one pie chart with percentage labels on its slices, and
 * hides the label of any slice under ten percent just before each paint. The designer code builds
 * one chart area, legend, series and title, and hooks chart_PrePaint. Callers reach the chart
 * through the Chart property and fill Series[0] with points.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dundas.Charting.WinControl;
using GarreNo;

namespace EventsManagerStatus.Charts
{
    /// <summary>
    /// Global Event Count Chart - Events count by status
    /// </summary>
    public class GlobalEventCountChart : UserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Docked to fill the control; chart_PrePaint reads only the first series of whichever
        /// chart this field holds.
        /// </summary>
        private Chart chart;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ChartArea chartArea = new ChartArea();
            Legend legend = new Legend();
            Series series = new Series();
            Title title = new Title();
            this.chart = new Chart();
            ((ISupportInitialize)(this.chart)).BeginInit();
            this.SuspendLayout();
            // 
            // chart
            // 
            this.chart.BackColor = Color.Empty;
            this.chart.BorderLineColor = Color.Empty;
            this.chart.BorderLineStyle = ChartDashStyle.Solid;
            this.chart.BorderSkin.FrameBackColor = Color.CornflowerBlue;
            this.chart.BorderSkin.FrameBackGradientEndColor = Color.CornflowerBlue;
            this.chart.BorderSkin.PageColor = Color.AliceBlue;
            chartArea.Area3DStyle.Light = LightStyle.Realistic;
            chartArea.Area3DStyle.XAngle = 39;
            chartArea.Area3DStyle.YAngle = 28;
            chartArea.AxisX.MajorGrid.LineColor = System.Drawing.Color.Silver;
            chartArea.AxisX.MinorGrid.LineColor = System.Drawing.Color.Silver;
            chartArea.AxisX2.MajorGrid.LineColor = System.Drawing.Color.Silver;
            chartArea.AxisX2.MinorGrid.LineColor = System.Drawing.Color.Silver;
            chartArea.AxisY.MajorGrid.LineColor = System.Drawing.Color.Silver;
            chartArea.AxisY.MinorGrid.LineColor = System.Drawing.Color.Silver;
            chartArea.AxisY2.MajorGrid.LineColor = System.Drawing.Color.Silver;
            chartArea.AxisY2.MinorGrid.LineColor = System.Drawing.Color.Silver;
            chartArea.BackColor = System.Drawing.Color.Transparent;
            chartArea.BorderColor = System.Drawing.Color.Transparent;
            chartArea.BorderStyle = ChartDashStyle.Solid;
            chartArea.Name = "Default";
            this.chart.ChartAreas.Add(chartArea);
            this.chart.Dock = DockStyle.Fill;
            legend.Alignment = System.Drawing.StringAlignment.Center;
            legend.BackColor = System.Drawing.Color.White;
            legend.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(26)))), ((int)(((byte)(59)))), ((int)(((byte)(105)))));
            legend.LegendStyle = LegendStyle.Column;
            legend.Name = "Default";
            legend.ShadowOffset = 2;
            this.chart.Legends.Add(legend);
            this.chart.Location = new System.Drawing.Point(0, 0);
            this.chart.Name = "chart";
            this.chart.Palette = ChartColorPalette.Dundas;
            series.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(26)))), ((int)(((byte)(59)))), ((int)(((byte)(105)))));
            series.ChartType = "Pie";
            series.CustomAttributes = "CollectedToolTip=#LEGENDTEXT #VAL{N0}, CollectedColor=Green, PieDrawingStyle=Concave, CollectedThresholdUsePercent=False, CollectedLabel=#PERCENT{P0}";
            series.Label = "#PERCENT{P2}";
            series.LabelToolTip = "#VALX #VAL{N0}";
            series.LegendText = "#VALX";
            series.LegendToolTip = "#VALX #VAL{N0}";
            series.Name = "Default";
            series.ShadowOffset = 2;
            series.ToolTip = "#VALX #VAL{N0}";
            series.XValueType = ChartValueTypes.String;
            series.YValueType = ChartValueTypes.Double;
            this.chart.Series.Add(series);
            this.chart.Size = new System.Drawing.Size(319, 130);
            this.chart.TabIndex = 8;
            this.chart.Text = "chart";
            title.Name = "Title1";
            this.chart.Titles.Add(title);
            this.chart.PrePaint += new Dundas.Charting.WinControl.PaintEventHandler(this.chart_PrePaint);
            // 
            // GlobalEventCountChart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.chart);
            this.Name = "GlobalEventCountChart";
            this.Size = new System.Drawing.Size(319, 130);
            ((ISupportInitialize)(this.chart)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
         
        /// <summary>
        /// Constructor
        /// </summary>
        public GlobalEventCountChart()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chart object
        /// </summary>
        public Chart Chart
        {
            get { return this.chart; }
            // Replaces the field only; the chart added to Controls and subscribed to PrePaint in
            // InitializeComponent stays in place.
            set { this.chart = value; }
        }

        /// <summary>
        /// Pre paint event
        /// </summary>
        private void chart_PrePaint(object sender, ChartPaintEventArgs e)
        {
            try
            {
                // The first pass sums the first Y value of every point, so that each slice's share
                // can be computed in the second pass.
                double yTotal = 0.0;

                for (int i = 0; i < chart.Series[0].Points.Count; i++)
                {
                    yTotal += chart.Series[0].Points[i].YValues[0];
                }

                for (int i = 0; i < chart.Series[0].Points.Count; i++)
                {
                    // The share is truncated to a whole percent. For example, values 5, 45 and 50
                    // give a total of 100, so the first slice is 5 and is below 10. A slice at 9.9
                    // percent also truncates to 9.
                    int value = (int)(chart.Series[0].Points[i].YValues[0] * 100.0 / yTotal);

                    if (value < 10)
                    {
                        // This method never sets the style back, so a label stays disabled on that
                        // point after it is hidden.
                        chart.Series[0].Points[i]["PieLabelStyle"] = "Disabled";
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception is logged rather than rethrown, so painting goes on with any labels
                // changed before the failure.
                LANDETROLog.LogEntry(LANDETROLogType.Error, "Exception: {0}", ex.Message);
            }
        }
    }
}

/*
 * A WinForms user control that wraps one Dundas pie chart, set up in InitializeComponent with a
 * single series named "Default" whose legend shows each point's X value and whose labels show each
 * slice's percentage. Before every paint, chart_PrePaint sums the Y values of Series[0] and turns
 * off the labels of slices below ten percent. Any exception there is logged rather than thrown.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using Dundas.Charting.WinControl;
using GarreNo;


namespace EventsManagerStatus.Charts
{
    public class WinEvtCountByEvtLogChart : System.Windows.Forms.UserControl
    {


        #region Class Members
        // Required designer variable.
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The one chart hosted by this control, docked to fill it; chart_PrePaint reads its
        /// Series[0].
        /// </summary>
        private Dundas.Charting.WinControl.Chart chart;
        #endregion Class Members

        #region Clean up
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // components is checked for null because InitializeComponent here never assigns it.
            if( disposing )
            {
                if( components != null )
                    components.Dispose();
            }
            base.Dispose( disposing );
        }
        #endregion Clean up

        #region Initialization code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Dundas.Charting.WinControl.ChartArea chartArea = new Dundas.Charting.WinControl.ChartArea();
            Dundas.Charting.WinControl.Legend legend = new Dundas.Charting.WinControl.Legend();
            Dundas.Charting.WinControl.Series series = new Dundas.Charting.WinControl.Series();
			Dundas.Charting.WinControl.Title title = new Dundas.Charting.WinControl.Title();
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
            chartArea.Area3DStyle.Light = Dundas.Charting.WinControl.LightStyle.Realistic;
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
            chartArea.BorderStyle = Dundas.Charting.WinControl.ChartDashStyle.Solid;
            chartArea.Name = "Default";
            this.chart.ChartAreas.Add(chartArea);
            this.chart.Dock = System.Windows.Forms.DockStyle.Fill;
            legend.Alignment = System.Drawing.StringAlignment.Center;
            legend.BackColor = System.Drawing.Color.White;
            legend.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(26)), ((System.Byte)(59)), ((System.Byte)(105)));
            legend.Name = "Default";
            legend.ShadowOffset = 2;
            this.chart.Legends.Add(legend);
            this.chart.Location = new System.Drawing.Point(0, 0);
            this.chart.Name = "chart";
            this.chart.Palette = Dundas.Charting.WinControl.ChartColorPalette.Cascade;
            this.chart.PaletteCustomColors = new System.Drawing.Color[] {
                                        System.Drawing.Color.FromArgb(((System.Byte)(65)), ((System.Byte)(140)), ((System.Byte)(240))),
                                        System.Drawing.Color.FromArgb(((System.Byte)(252)), ((System.Byte)(180)), ((System.Byte)(60))),
                                        System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(64)), ((System.Byte)(10))),
                                        System.Drawing.Color.FromArgb(((System.Byte)(5)), ((System.Byte)(100)), ((System.Byte)(146))),
                                        System.Drawing.Color.FromArgb(((System.Byte)(191)), ((System.Byte)(191)), ((System.Byte)(191))),
                                        System.Drawing.Color.Green,
                                        System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(227)), ((System.Byte)(130)))};
            series.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(26)), ((System.Byte)(59)), ((System.Byte)(105)));
            series.ChartType = "Pie";
            series.CustomAttributes = "LabelStyle=Inside, PieDrawingStyle=Concave";
            series.Label = "#PERCENT{P2}";
            series.LabelToolTip = "#VALX #VAL{N0}";
            series.LegendText = "#VALX";
            series.LegendToolTip = "#VALX #VAL{N0}";
            series.Name = "Default";
            series.ShadowOffset = 2;
            series.ToolTip = "#VALX #VAL{N0}";
            series.XValueType = Dundas.Charting.WinControl.ChartValueTypes.String;
            series.YValueType = Dundas.Charting.WinControl.ChartValueTypes.Double;
            this.chart.Series.Add(series);
            this.chart.Size = new System.Drawing.Size(319, 130);
            this.chart.TabIndex = 49;
            this.chart.Text = "chart";
            title.Name = "Title1";
            this.chart.Titles.Add(title);
            this.chart.PrePaint += new Dundas.Charting.WinControl.PaintEventHandler(this.chart_PrePaint);
            // 
            // WinEvtCountByEvtLogChart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chart);
            this.Name = "WinEvtCountByEvtLogChart";
            this.Size = new System.Drawing.Size(319, 130);
            ((System.ComponentModel.ISupportInitialize)(this.chart)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region Constructors
        public WinEvtCountByEvtLogChart()
        {
            InitializeComponent();
        }
        #endregion Constructors

        #region Public Methods
        public Dundas.Charting.WinControl.Chart Chart
        {
            get { return chart; }
            set { chart = value; }
        }
        #endregion Pubic Methods

        #region Private Methods
        /// <summary>
        /// Worked example: Y values 5, 45 and 50 give a total of 100 and percents 5, 45 and 50, so
        /// only the first slice loses its label. This handler only disables labels; it never sets
        /// PieLabelStyle back for a point that later grows.
        /// </summary>
        private void chart_PrePaint(object sender, Dundas.Charting.WinControl.ChartPaintEventArgs e)
        {
            try
            {
                // calculate the total
                double total = 0;
                for (int i = 0; i < chart.Series[0].Points.Count; i++)
                {
                    total += chart.Series[0].Points[i].YValues[0];
                }

                // set pie labels - rule: if the percent is under 10, don't paint the label itself
                for (int i = 0; i < chart.Series[0].Points.Count; i++)
                {
                    // The cast to int truncates, so a slice at 9.9 percent becomes 9 and is
                    // hidden.
                    int percent = (int)(chart.Series[0].Points[i].YValues[0] * 100 / total);
                    if(percent < 10)
                    {
                        chart.Series[0].Points[i]["PieLabelStyle"] = "Disabled";
                    }
                }
            }
            catch(Exception exc)
            {
                // An exception, such as an empty Series collection, only goes to the debugging
                // log; the chart still paints.
                LANDETROLog.LogEntry(LANDETROLogType.debugging, "Exception: {0}", exc.Message);
            }
        }
        #endregion Private Methods
    }
}

/*
 * Wraps a Dundas pie chart in a user control that fills its parent. InitializeComponent builds the
 * chart once, with six palette colours, percent labels and value tooltips, and hooks
 * chart_PrePaint. Before each paint, that handler sums the first series' values and switches off
 * the labels of small slices, while callers fill the points through the Chart property.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Dundas.Charting.WinControl;
using GarreNo;

namespace EventsManagerStatus.Charts
{
    /// <summary>
    /// Pie chart with one series at index 0. The six custom palette colours are applied in point
    /// order, following the xval order set by the monitor panel.
    /// </summary>
    public class EventsTypeByClassificationChart : System.Windows.Forms.UserControl
    {
        #region fields
        private System.ComponentModel.IContainer components;

        private Dundas.Charting.WinControl.Chart chart;
        #endregion

        #region Windows Forms Designer generated code

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
      
        private void InitializeComponent()
        {
            Dundas.Charting.WinControl.ChartArea chartArea1 = new Dundas.Charting.WinControl.ChartArea();
            Dundas.Charting.WinControl.Legend legend1 = new Dundas.Charting.WinControl.Legend();
            Dundas.Charting.WinControl.Series series1 = new Dundas.Charting.WinControl.Series();
            Dundas.Charting.WinControl.Title title1 = new Dundas.Charting.WinControl.Title();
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
            chartArea1.Area3DStyle.Light = Dundas.Charting.WinControl.LightStyle.Realistic;
            chartArea1.Area3DStyle.XAngle = 39;
            chartArea1.Area3DStyle.YAngle = 28;
            chartArea1.AxisX.MajorGrid.LineColor = System.Drawing.Color.Silver;
            chartArea1.AxisX.MinorGrid.LineColor = System.Drawing.Color.Silver;
            chartArea1.AxisX2.MajorGrid.LineColor = System.Drawing.Color.Silver;
            chartArea1.AxisX2.MinorGrid.LineColor = System.Drawing.Color.Silver;
            chartArea1.AxisY.MajorGrid.LineColor = System.Drawing.Color.Silver;
            chartArea1.AxisY.MinorGrid.LineColor = System.Drawing.Color.Silver;
            chartArea1.AxisY2.MajorGrid.LineColor = System.Drawing.Color.Silver;
            chartArea1.AxisY2.MinorGrid.LineColor = System.Drawing.Color.Silver;
            chartArea1.BackColor = System.Drawing.Color.Transparent;
            chartArea1.BorderColor = System.Drawing.Color.Transparent;
            chartArea1.BorderStyle = Dundas.Charting.WinControl.ChartDashStyle.Solid;
            chartArea1.Name = "Default";
            this.chart.ChartAreas.Add(chartArea1);
            this.chart.Dock = System.Windows.Forms.DockStyle.Fill;
            legend1.Alignment = System.Drawing.StringAlignment.Center;
            legend1.BackColor = System.Drawing.Color.White;
            legend1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(26)), ((System.Byte)(59)), ((System.Byte)(105)));
            legend1.Name = "Default";
            legend1.ShadowOffset = 2;
            this.chart.Legends.Add(legend1);
            this.chart.Location = new System.Drawing.Point(0, 0);
            this.chart.Name = "chart";
            this.chart.Palette = Dundas.Charting.WinControl.ChartColorPalette.Custom;
            this.chart.PaletteCustomColors = new System.Drawing.Color[] {
        System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(64)))), ((int)(((byte)(10))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(180)))), ((int)(((byte)(60))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(65)))), ((int)(((byte)(140)))), ((int)(((byte)(240))))),
        System.Drawing.Color.Green,
        System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(191)))), ((int)(((byte)(191))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(233)))), ((int)(((byte)(216)))))};
            series1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(26)), ((System.Byte)(59)), ((System.Byte)(105)));
            series1.ChartType = "Pie";
            series1.CustomAttributes = "LabelStyle=Inside, PieDrawingStyle=Concave";
            series1.Label = "#PERCENT{P2}";
            series1.LabelToolTip = "#VALX #VAL{N0}";
            series1.LegendText = "#VALX";
            series1.LegendToolTip = "#VALX #VAL{N0}";
            series1.Name = "Default";
            series1.ShadowOffset = 2;
            series1.ShowLabelAsValue = true;
            series1.ToolTip = "#VALX #VAL{N0}";
            series1.XValueType = Dundas.Charting.WinControl.ChartValueTypes.String;
            series1.YValueType = Dundas.Charting.WinControl.ChartValueTypes.Double;
            this.chart.Series.Add(series1);
            this.chart.Size = new System.Drawing.Size(319, 130);
            this.chart.TabIndex = 47;
            this.chart.Text = "chart";
            title1.Name = "Title1";
            this.chart.Titles.Add(title1);
            this.chart.PrePaint += new Dundas.Charting.WinControl.PaintEventHandler(this.chart_PrePaint);
            // 
            // EventsTypeByClassificationChart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6, 13);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chart);
            this.Name = "EventsTypeByClassificationChart";
            this.Size = new System.Drawing.Size(319, 130);
            ((System.ComponentModel.ISupportInitialize)(this.chart)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region Constructors
        public EventsTypeByClassificationChart()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }
        #endregion

        #region properties

        public Dundas.Charting.WinControl.Chart Chart
        {
            get { return(this.chart); }
            set { this.chart = value; }
        }

        #endregion

        #region Events

        /// <summary>
        /// Hides the inside label of any slice under 10% of the total.
        /// </summary>
        private void chart_PrePaint(object sender, Dundas.Charting.WinControl.ChartPaintEventArgs e)
        {
            // Any exception, for example from indexing Series[0], is logged and swallowed so this
            // handler does not interrupt painting.
            try
            {
                // The total is summed in a first pass because each slice's share is computed
                // against it; with no points, both loops do nothing.
                double total = 0;
                for (int i = 0; i < this.chart.Series[0].Points.Count; i++)
                {
                    total += this.chart.Series[0].Points[i].YValues[0];
                }
                for (int i = 0; i < this.chart.Series[0].Points.Count; i++)
                {
                    // Truncates toward zero: 9.9 of 100 gives 9, so that label is hidden; 10 of
                    // 100 gives 10 and stays shown.
                    int percent = (int)((this.chart.Series[0].Points[i].YValues[0] * 100) / total);
                    // Labels are only ever disabled here; this handler never turns one back on.
                    if (percent < 10)
                        this.chart.Series[0].Points[i]["PieLabelStyle"] = "Disabled";
                }
            }
            catch(Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.Exception, "Exception: {0}", ex.Message);
            }
        }
        #endregion
    }
}

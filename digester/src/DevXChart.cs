/*
 * Builds a rotated point chart of event counts from the last 24 hours and exports it as a JPEG.
 * Each constructor loads a saved chart layout and builds a connection. It then runs the 24-hour
 * grouping query through LoadSourceTable into sourceTable, hooks the axis-label handler, and sizes
 * the chart with SetChartDataToExport. SetChecksChartData binds sourceTable to a single point
 * series. When the extra column is text, it replaces those values with consecutive ordinals, which
 * chart_CustomDrawAxisLabel maps back to text. GetCriticals reuses the sqlConnection left by
 * LoadSourceTable to get per-level counts, and the finalizer closes that connection if it is still
 * open.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraCharts;
using System.Drawing;
using System.Drawing.Imaging;

namespace digester
{
    public class DevXChart
    {
        #region Members

        /// <summary>
        /// Created by LoadSourceTable and reused by GetCriticals; LoadSourceTable sets it to null
        /// when loading fails, and the finalizer closes it only if it is still open.
        /// </summary>
        private SqlConnection sqlConnection;
        private static string sqlConnectionStringConstIntegrated = "Data Source={0};Initial Catalog={1};Integrated Security=true;MultipleActiveResultSets=True";
        private static string sqlConnectionStringConstAlternative = "Data Source={0};Initial Catalog={1};Integrated Security=false;MultipleActiveResultSets=True;UserId={2};Password={3}";

        /// <summary>
        /// Both constructors fill this builder, and LoadSourceTable opens its connection from the
        /// builder's string.
        /// </summary>
        private SqlConnectionStringBuilder sqlConnectionBuilder;

        /// <summary>
        /// Holds the query result with columns sourceArg, extraArg and totals; LoadSourceTable
        /// replaces it and leaves null on failure, and SetChecksChartData may add an extraArgOrd
        /// column to it.
        /// </summary>
        private System.Data.DataTable sourceTable = new DataTable("SourceTable");
        private Dictionary<string, string> dictSourceArg = new Dictionary<string, string>();

        /// <summary>
        /// Query inputs passed on by GetFormatedQuery; "Last 24 hours" is the only time range for
        /// which FormattedSqlString produces a query.
        /// </summary>
        private string timeRange = "Last 24 hours";
        private string sourceArg = "rule_name";
        private string extraArg = "computer_name";
        /// <summary>
        /// Inserted directly after WHERE and before the date condition, so a non-empty value must
        /// end with a connective such as AND.
        /// </summary>
        private string filters = "";
        private string tableName = "cache_critical_events";

        string serverName = "";
        string databaseName = "";
        string connectionString = "";

        /// <summary>
        /// Both constructors load a saved layout into this control before any data is bound, and
        /// the other methods cast its diagram to XYDiagram, so the layout must define an XY
        /// diagram.
        /// </summary>
        private ChartControl chart = new ChartControl();

        #endregion

        #region constructors

        /// <summary>
        /// Connects with Windows authentication to the given server and database and reads the
        /// layout file from the working directory; the remaining steps match the parameterless
        /// constructor.
        /// </summary>
        public DevXChart(string server_name, string database)
        {
            chart.LoadFromFile("toolcfg_digest_chartlayout.xml");

            // This constructor fills connectionString, and LoadSourceTable reads it through
            // sqlConnectionBuilder.
            connectionString = string.Format(sqlConnectionStringConstIntegrated, server_name, database);
            sqlConnectionBuilder = new SqlConnectionStringBuilder(connectionString);

            // The table must be loaded before SetChartDataToExport, which measures its label texts
            // to size the chart.
            sourceTable = LoadSourceTable();

            // Maps numeric positions on the value axis back to extraArg text when the ordinal
            // column exists.
            chart.CustomDrawAxisLabel += new DevExpress.XtraCharts.CustomDrawAxisLabelEventHandler(chart_CustomDrawAxisLabel);

            SetChartDataToExport();
        }

        /// <summary>
        /// Takes server, database and credentials from the main database connection and reads the
        /// layout from the configured data folder.
        /// </summary>
        public DevXChart()
        {
            chart.LoadFromFile(selmcrmi.Config.DataFolder + "\\toolcfg_digest_chartlayout.xml");

            selmcrmi.DbConnections.DbConnInfo ci = selmcrmi.DbConnections.DbConnsMgr.MainDatabaseConnection;

            sqlConnectionBuilder = new SqlConnectionStringBuilder();
            sqlConnectionBuilder.InitialCatalog = ci.DbName;
            sqlConnectionBuilder.DataSource = ci.Server;
            // A null or empty user name selects Windows authentication; otherwise the stored user
            // name and password are used.
            if(ci.UserName == null || ci.UserName.Length ==0)
                sqlConnectionBuilder.IntegratedSecurity = true;
            else{
                sqlConnectionBuilder.IntegratedSecurity = false;
                sqlConnectionBuilder.UserID = ci.UserName;
                sqlConnectionBuilder.Password = ci.Password;
            }

            sourceTable = LoadSourceTable();

            chart.CustomDrawAxisLabel += new DevExpress.XtraCharts.CustomDrawAxisLabelEventHandler(chart_CustomDrawAxisLabel);

            SetChartDataToExport();
        }

        #endregion

        #region public methods

        /// <summary>
        /// Writes the chart in JPEG format to the given path; CheckDigest deletes any earlier file
        /// at its path before calling this.
        /// </summary>
        public void SaveToImage(string path)
        {
            chart.ExportToImage(path, ImageFormat.Jpeg);
        }

        #endregion

        #region private methods

        /// <summary>
        /// Placeholders: {0} source column expression, {1} filters, {2} and {3} the day-before and
        /// current noon values, {4} the current hour, {5} the table, {6} the extra column
        /// expression. The date condition keeps yesterday's rows at or after the current hour plus
        /// today's rows at or before it. For example, at 14:30 it keeps yesterday from hour 14 on
        /// and today up to hour 14. Rows are ordered by extraArg so equal values sit together.
        /// </summary>
        protected string sqlBy24HChecks
        {
            get
            {
                //  PC_ALERT_LEVEL ranges from 0 to 4, where 0 == information, 1 == warning, 2 = exception, 3 == error, 4 == critical

                return  @"SELECT sourceArg,extraArg,totals from (" +
                     "\tSELECT sourceArg={0}, extraArg={6}, totals = COUNT(0) " +
                     "\tFROM {5}  WITH (nolock) " +
                     "\tWHERE   {1} " +  // filters 
                     @" ((EVENT_DATE = {2} AND DATEPART(hour,event_time)>={4}) OR (EVENT_DATE = {3} AND DATEPART(hour,event_time)<={4})) " +
                     "\tGROUP BY {0},{6} ) TOPall order by extraArg ";
            }
        }

        /// <summary>
        /// Counts level 4 and level 3 rows whose timestamp is later than one day before timeRef.
        /// The timestamp is built from event_date and the hh:mm:ss text of event_time, with the
        /// query's time offset applied. Runs on the sqlConnection left by LoadSourceTable. Logs any
        /// error and returns false.
        /// </summary>
        public bool GetCriticals(out int criticalEventsFound, out int highEventsFound, DateTime timeRef)
        {
            // Levels absent from the result keep these zero counts.
            criticalEventsFound = 0;
            highEventsFound = 0;
            try
            {
                SqlCommand sqlCommand = new SqlCommand("SELECT COUNT([PC_ALERT_LEVEL]), PC_ALERT_LEVEL FROM cache_critical_events " + 
                    "WHERE PC_ALERT_LEVEL in (4,3) AND ([event_date] + convert(varchar(255), event_time, 8) - '12:00:00') > DATEADD(dd, -1, @timeRef) GROUP BY PC_ALERT_LEVEL"
                    , sqlConnection);
                // Rebuilds timeRef from its whole-second parts, dropping fractional seconds before
                // it is sent as the parameter.
                sqlCommand.Parameters.Add("@timeRef", SqlDbType.DateTime).Value = new DateTime(timeRef.Year, timeRef.Month, timeRef.Day, timeRef.Hour, timeRef.Minute, timeRef.Second);
                SqlDataAdapter dA = new SqlDataAdapter(sqlCommand);
                SqlCommandBuilder cmdBuilder = new SqlCommandBuilder(dA);
                DataTable dataTable = new DataTable("cache_critical_events");
                dA.Fill(dataTable);
                foreach (DataRow row in dataTable.Rows)
                {
                    // The unboxing casts need both the count and PC_ALERT_LEVEL to come back as
                    // SQL int; any other type throws into the catch and the method returns false.
                    if ((int)row["PC_ALERT_LEVEL"] == 4)
                    {
                        criticalEventsFound = (int)row[0];
                    }
                    else if ((int)row["PC_ALERT_LEVEL"] == 3)
                    {
                        highEventsFound = (int)row[0];
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
            }
            return false;
        }

        /// <summary>
        /// Returns the grouping query for "Last 24 hours" and an empty string for every other
        /// range. A sourceArg other than rule_name (compared case-insensitively) is wrapped in
        /// upper(), and extraArg always is. The same expressions feed SELECT and GROUP BY, so
        /// grouping on wrapped columns ignores case.
        /// </summary>
        public string FormattedSqlString(string timeRange, string sourceArg, string filters, string tableName, string extraArg)
        {
            // A group size of 9 with 10 decimal digits and the default invariant separators keeps
            // "N" output free of group separators below a billion. For example, 45000.5 formats as
            // 45000.5000000000, which SQL reads as a plain numeric literal.
            int[] g = { 9 };

            NumberFormatInfo nDecimalNotation = new NumberFormatInfo();
            nDecimalNotation.NumberGroupSizes = g;
            nDecimalNotation.NumberDecimalDigits = 10;

            // Noon today and noon yesterday as OLE Automation date numbers less 2.0, each then
            // wrapped in a SQL cast to datetime.
            string s1 = (DateTime.Now.Date.AddHours(12).ToOADate()-2.0).ToString("N", nDecimalNotation);
            string s2 = (DateTime.Now.Date.AddDays(-1).AddHours(12).ToOADate() - 2.0).ToString("N", nDecimalNotation);
            string sqlDate1 = String.Format(" cast( {0} as datetime )  ", s1);
            string sqlDate2 = String.Format(" cast( {0} as datetime )  ", s2);


            if (timeRange.Equals("Last 24 hours"))
                return string.Format(sqlBy24HChecks, !sourceArg.Equals("rule_name", StringComparison.OrdinalIgnoreCase) ? "upper(" + sourceArg + ")" : sourceArg, filters, sqlDate2, sqlDate1, DateTime.Now.Hour, tableName, "upper(" + extraArg + ")");
            else
                return "";
        }

        /// <summary>
        /// Opens a new connection, fills a table with the formatted query and closes the connection
        /// again; on any error it logs, closes and clears sqlConnection and returns null.
        /// </summary>
        private System.Data.DataTable LoadSourceTable()
        {
            string query = GetFormatedQuery();


            try
            {
                sqlConnection = new SqlConnection(sqlConnectionBuilder.ToString());

                sqlConnection.Open();

                SqlCommand sqlCommand = new SqlCommand(query, sqlConnection);
                SqlDataAdapter dataAdapter = new SqlDataAdapter(sqlCommand);
                System.Data.DataTable dataTable = new DataTable();
                dataAdapter.Fill(dataTable); 

                // Closed here but kept in sqlConnection so GetCriticals can run on it later.
                sqlConnection.Close();

                return dataTable;
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
                if (sqlConnection != null)
                {
                    sqlConnection.Close();
                    sqlConnection = null;
                }
                // A null table leaves the chart without data.
                return null;
            }
        }

        protected string GetFormatedQuery()
        {
            return this.FormattedSqlString(this.timeRange, this.sourceArg, this.filters, this.tableName, this.extraArg);
        }

        /// <summary>
        /// Binds the data, then sizes the control so every label fits. Height grows with the AxisX
        /// span and the widest extraArg label; width grows with the AxisY span and the widest
        /// sourceArg label.
        /// </summary>
        public void SetChartDataToExport()
        {
            try
            {
                SetChecksChartData("sourceArg", "extraArg", this.timeRange);
            }
            catch (Exception excep) 
            {
                System.Console.WriteLine(excep.Message);
            }
            
            //manual Autoadjusment of the Axis Labels
            int xShift = 0;
            int yShift = 0;

            // With the rotated diagram, sourceArg labels sit beside the vertical axis, so their
            // widest text in the AxisX title font adds to the width.
            Font fontX = ((XYDiagram)chart.Diagram).AxisX.Title.Font;
            for (int i = 0; sourceTable != null && i < sourceTable.Rows.Count; i++)
            {
                Size fontSize = TextRenderer.MeasureText(sourceTable.Rows[i]["sourceArg"].ToString(), fontX);
                if (fontSize.Width > xShift)
                {
                    xShift = fontSize.Width;
                }
            }

            // The widest extraArg text, measured in the AxisY title font, adds to the height.
            Font fontY = ((XYDiagram)chart.Diagram).AxisY.Title.Font;
            for (int i = 0; sourceTable != null && i < sourceTable.Rows.Count; i++)
            {
                Size fontSize = TextRenderer.MeasureText(sourceTable.Rows[i]["extraArg"].ToString(), fontY);
                if (fontSize.Width > yShift)
                {
                    yShift = fontSize.Width;
                }
            }

            if (((XYDiagram)chart.Diagram).AxisY.Label.Angle != 0)
            {
                // Angled labels need less height, so the measured width is scaled by 1/√2; for
                // example, 100 px becomes 70.
                yShift = (int)(yShift / Math.Sqrt(2));
            }

            // Each span is truncated to an int before scaling. An AxisX span of 10.6 with yShift
            // 70 gives 10 * 15 + 70 + 50 = 270 px high. An AxisY span of 6 with xShift 120 gives 6
            // * 25 + 120 + 100 = 370 px wide.
            int height = (int)(((XYDiagram)chart.Diagram).AxisX.Range.MaxValueInternal - ((XYDiagram)chart.Diagram).AxisX.Range.MinValueInternal) * 15 + yShift + 50;
            int width = (int)(((XYDiagram)chart.Diagram).AxisY.Range.MaxValueInternal - ((XYDiagram)chart.Diagram).AxisY.Range.MinValueInternal) * 25 + xShift + 100;

            chart.Width = width;
            chart.Height = height;
        }

        /// <summary>
        /// Rebinds the data and, when rows exist, limits the visible window through
        /// SetChecksChartAjustments; the chart name set here appears in SetChecksChartData's
        /// warning log.
        /// </summary>
        public void SetChartData()
        {
            chart.Name = this.timeRange + ".Checks";

            double yMin = 0;
            double yMax = 1;
            double xMin = 0;
            double xMax = 1;

            // The ranges read here are passed on under swapped names: the AxisX span goes in as
            // yMin/yMax and the AxisY span as xMin/xMax.
            XYDiagram diagramCasted = chart.Diagram as XYDiagram;
            if (diagramCasted != null)
            {
                yMin = diagramCasted.AxisX.Range.MinValueInternal;
                yMax = diagramCasted.AxisX.Range.MaxValueInternal;
                xMin = diagramCasted.AxisY.Range.MinValueInternal;
                xMax = diagramCasted.AxisY.Range.MaxValueInternal;
            }

            SetChecksChartData("sourceArg", "extraArg", this.timeRange);

            if (this.sourceTable.Rows.Count != 0)
            {
                SetChecksChartAjustments(ref chart, yMin, yMax, xMin, xMax);
            }
        }

        /// <summary>
        /// Shows at most 7 units of AxisX and 15 units of AxisY, counted from each range's minimum.
        /// Each axis's full range becomes its scrolling range, so the rest can be scrolled into
        /// view. Every min/max parameter except xMax is replaced here; xMax keeps the caller's
        /// value when the first series' argument scale is DateTime.
        /// </summary>
        public void SetChecksChartAjustments(ref ChartControl chart, double yMin, double yMax, double xMin, double xMax)
        {
            AxisBase AxisY = ((XYDiagram)chart.Diagram).AxisY;
            AxisBase AxisX = ((XYDiagram)chart.Diagram).AxisX;
            XYDiagram diagram = (XYDiagram)chart.Diagram;

            AxisY = ((XYDiagram)chart.Diagram).AxisY;
            AxisX = ((XYDiagram)chart.Diagram).AxisX;
            AxisY.NumericOptions.Format = NumericFormat.Number;
            AxisY.NumericOptions.Precision = 0;


            double XMin = AxisX.Range.MinValueInternal;
            double XMax = AxisX.Range.MaxValueInternal;

            double YMin = AxisY.Range.MinValueInternal;
            double YMax = AxisY.Range.MaxValueInternal;

            ((XYDiagram2D)diagram).EnableScrolling = true;

            yMin = XMin;
            // For example, an AxisX range of 0 to 20 shows 0 to 7 and scrolls over 0 to 20, while
            // a range of 0 to 5 is shown whole.
            yMax = (XMax < 7) ? XMax : XMin + 7;
            xMin = YMin;
            
            if (chart.Series[0].ArgumentScaleType != ScaleType.DateTime)
            {
                // Same rule with a 15-unit window for AxisY.
                xMax = (YMax < 15) ? YMax : YMin + 15;
            }

            diagram.AxisX.Range.Auto = false;
            diagram.AxisX.Range.SetInternalMinMaxValues(yMin, yMax);
            diagram.AxisY.Range.Auto = false;
            diagram.AxisY.Range.SetInternalMinMaxValues(xMin, xMax);

            diagram.AxisX.Range.ScrollingRange.Auto = false;
            diagram.AxisX.Range.ScrollingRange.SetInternalMinMaxValues(XMin, XMax);
            diagram.AxisY.Range.ScrollingRange.Auto = false;
            diagram.AxisY.Range.ScrollingRange.SetInternalMinMaxValues(YMin, YMax);
        }

        /// <summary>
        /// Rebuilds the chart's only series from sourceTable and styles the axes; errors are logged
        /// as warnings with the chart name and not rethrown. The type of column 1 (extraArg) picks
        /// the value scale. DateTime values are plotted directly with hour or day labels. Any other
        /// type is numbered into an extraArgOrd column, which the label handler turns back into
        /// text.
        /// </summary>
        public void SetChecksChartData(string argumentDataMember, string argumentDataValue, string timeRange)
        {
            //sets and shows the data to the barCharts or lineCharts

            try
            {
                // Clearing first keeps repeated calls from adding series, so chart.Series[0]
                // elsewhere is this one.
                chart.Series.Clear();
                chart.Visible = true;

                Series seriesChecks = new Series("seriesChecks", ViewType.Point);
                chart.Series.Add(seriesChecks);

                int catCounter = 0;
                if (sourceTable != null)
                {
                    DevExpress.XtraCharts.AxisX AxisXChecks = ((XYDiagram)chart.Diagram).AxisX;
                    DevExpress.XtraCharts.AxisY AxisYChecks = ((XYDiagram)chart.Diagram).AxisY;
                    AxisYChecks.Range.Auto = true;
                    AxisYChecks.Label.Angle = 0;
                    AxisYChecks.Title.Text = "";
                    AxisYChecks.GridLines.Visible = true;
                    AxisYChecks.GridSpacing = 1;
                    AxisYChecks.NumericOptions.Format = NumericFormat.FixedPoint;
                    AxisYChecks.NumericOptions.Precision = 0;
                    AxisXChecks.Range.Auto = true;
                    AxisXChecks.Label.EndText = "";
                    AxisXChecks.GridLines.Visible = true;

                    // sourceArg is plotted as qualitative categories along AxisX.
                    seriesChecks.ArgumentScaleType = ScaleType.Qualitative;
                    seriesChecks.ArgumentDataMember = argumentDataMember;

                    if (sourceTable.Columns[1].DataType.Name.Equals("DateTime"))
                    {
                        seriesChecks.ValueScaleType = ScaleType.DateTime;
                        seriesChecks.ValueDataMembers.AddRange(new string[] { argumentDataValue });
                    }
                    else
                    {
                        // The ordinal column is added only once; later calls overwrite its values.
                        if (sourceTable.Columns.IndexOf(argumentDataValue + "Ord") < 0)
                        {
                            sourceTable.Columns.Add(argumentDataValue + "Ord", typeof(System.Int16));
                            sourceTable.AcceptChanges();
                        }

                        // Rows arrive sorted by extraArg, so each change of value starts a new
                        // ordinal: A, A, B, C become 1, 1, 2, 3, and catCounter ends as the number
                        // of distinct values. The initial value only serves as the comparison for
                        // the first row.
                        string previousString = "zzzzzzz_none";
                        string thisString = "";

                        for (int i = 0; i < sourceTable.Rows.Count; i++)
                        {
                            // The cast needs extraArg to be a string; a DBNull value throws and
                            // ends in the warning log.
                            thisString = (string)sourceTable.Rows[i][argumentDataValue];
                            if (!thisString.Equals(previousString, StringComparison.OrdinalIgnoreCase))
                            {
                                catCounter += 1;
                                previousString = thisString;
                            }
                            sourceTable.Rows[i][argumentDataValue + "Ord"] = catCounter;
                        }
                        sourceTable.AcceptChanges();
                        seriesChecks.ValueScaleType = ScaleType.Numerical;
                        seriesChecks.ValueDataMembers.AddRange(new string[] { argumentDataValue + "Ord" });
                    }

                    seriesChecks.DataSource = sourceTable;

                    seriesChecks.Label.Visible = false;

                    // For DateTime values, "Last 24 hours" or any text that parses as a date
                    // selects hourly labels such as "14h"; other ranges get day-of-month labels.
                    if (seriesChecks.ValueScaleType == ScaleType.DateTime) //por hora
                    {
                        DateTime dt; 
                        if (timeRange.Equals("Last 24 hours") || DateTime.TryParse(timeRange, out dt))
                        {
                            AxisYChecks.DateTimeMeasureUnit = DateTimeMeasurementUnit.Hour;
                            AxisYChecks.DateTimeGridAlignment = DateTimeMeasurementUnit.Hour;
                            AxisYChecks.DateTimeOptions.Format = DateTimeFormat.Custom;
                            AxisYChecks.DateTimeOptions.FormatString = "HH";
                            AxisYChecks.Label.EndText = "h";
                        }
                        else//por dia
                        {
                            AxisYChecks.DateTimeMeasureUnit = DateTimeMeasurementUnit.Day;
                            AxisYChecks.DateTimeOptions.Format = DateTimeFormat.Custom;
                            AxisYChecks.DateTimeOptions.FormatString = "dd";
                            AxisYChecks.Label.EndText = "";
                        }
                        // With no rows, an hourly axis spans the 24 hours ending at the current
                        // hour; with rows, the automatic range is widened by one unit at each end.
                        if (sourceTable.Rows.Count == 0)
                        {
                            if (AxisYChecks.DateTimeMeasureUnit == DateTimeMeasurementUnit.Hour)
                            {
                                AxisYChecks.Range.SetInternalMinMaxValues(DateTime.Now.Hour - 24, DateTime.Now.Hour);
                            }
                        }
                        else
                        {
                            AxisYChecks.Range.SetInternalMinMaxValues(AxisYChecks.Range.MinValueInternal - 1, AxisYChecks.Range.MaxValueInternal + 1);
                        }

                        // The title follows the measure unit just set, which in this method is
                        // only Hour or Day.
                        AxisBase AxisY = ((XYDiagram)chart.Diagram).AxisY;
                        if (AxisY.DateTimeMeasureUnit == DateTimeMeasurementUnit.Hour)
                        {
                            AxisY.Title.Text = "Hour";
                        }
                        else if (AxisY.DateTimeMeasureUnit == DateTimeMeasurementUnit.Day)
                        {
                            AxisY.Title.Text = "Day";
                        }
                        else if (AxisY.DateTimeMeasureUnit == DateTimeMeasurementUnit.Minute)
                        {
                            AxisY.Title.Text = "Min";
                        }
                        AxisY.Title.Font = new Font("Microsoft Sans Serif", 10);
                        AxisY.Title.Alignment = StringAlignment.Center;
                        AxisY.Title.Visible = true;
                    }
                    else //não é por dia/hora
                    {
                        ((XYDiagram2D)chart.Diagram).EnableScrolling = false;
                        // Scrolling is turned off, and the range 0 to catCounter + 1 leaves an
                        // empty slot before the first ordinal and after the last; for example,
                        // three categories give 0 to 4.
                        AxisYChecks.Range.SetInternalMinMaxValues(0, catCounter + 1);
                        AxisYChecks.Label.Angle = 25;
                    }
                }
                //Series Checks Colors

                ((PointSeriesView)(seriesChecks.View)).Color = Color.Red;
                ((PointSeriesView)(seriesChecks.View)).PointMarkerOptions.Size = 14;
                ((Axis2D)((XYDiagram)chart.Diagram).AxisY).Visible = true;
                ((XYDiagram)chart.Diagram).Rotated = true;

                ((XYDiagramPane)((XYDiagram2D)((XYDiagram)chart.Diagram)).DefaultPane).BackColor = Color.White;

                // This and the marker, rotation and pane styling before it are applied whether or
                // not sourceTable is null.
                chart.Legend.Visible = false;

                chart.PaletteBaseColorNumber = 0;
                chart.AppearanceName = "Gray";
            }
            catch (Exception e)
            {
                LANDETROLog.LogWarning(chart.Name + " ---------  Exception: {0}", e.Message);
            }
        }

        /// <summary>
        /// Replaces each value-axis label with the extraArg text whose ordinal equals the label
        /// value truncated to an int; for example, 2 shows B. Values with no matching row, such as
        /// the padding at 0 and catCounter + 1, become empty. Without an extraArgOrd column it
        /// returns at once, leaving DateTime labels as formatted.
        /// </summary>
        private void chart_CustomDrawAxisLabel(object sender, DevExpress.XtraCharts.CustomDrawAxisLabelEventArgs e)
        {
            if (this.sourceTable.Columns.IndexOf("extraArgOrd") < 0)
            {
                return;
            }

            AxisBase axis = e.Item.Axis;
            if (axis is AxisY)
            {
                DataRow[] rows = this.sourceTable.Select("extraArgOrd=" + ((int)e.Item.AxisValueInternal));
                if (rows.Length > 0)
                {
                    e.Item.Text = rows[0]["extraArg"].ToString();
                }
                else
                {
                    e.Item.Text = "";
                }
                return;
            }
        }

        #endregion

        #region private destructor
        /// <summary>
        /// Finalizer that closes sqlConnection if it is still open when the object is collected and
        /// logs the outcome.
        /// </summary>
        ~DevXChart()
        {
            //esta implementação permite desconectar do banco de dados de forma correta
            if (sqlConnection != null && sqlConnection.State == ConnectionState.Open)
            {
                try
                {
                    sqlConnection.Close();
                    LANDETROLog.LogInfo("Chart connection closed");
                }
                catch (Exception ex)
                {
                    LANDETROLog.LogError("ERROR: unexpected error closing the chart connection {0}, {1}", ex.Message, ex.InnerException != null ? ex.InnerException.Message : "");
                }
            }
        }
        #endregion
    }
}

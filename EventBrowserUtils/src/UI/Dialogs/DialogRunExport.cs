/*
 * Exports the rows of an event table, or of all event tables combined, to a comma-separated file
 * while a small progress dialog is shown. When the form loads it builds the column list and starts
 * a background worker. The worker counts the matching rows, writes a header line, then fetches
 * pages of 10000 rows through a stored procedure and appends them to the file. The connection,
 * command, file stream and writer are fields shared by these steps. GetCount must run first
 * because it creates the command that the paging setup reuses. On cancel, error or no data the
 * file is deleted, and the completion handler shows a message and closes the dialog.
 */
#region usings

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CommonUtils;
using selmcrmi;
using selmcrmi.DbStructure;
using FiltersSettings = selmcrmi.FiltersSettings;
using EventBrowserUtils.Properties;
using EventBrowserUtils.Settings;

#endregion

namespace EventBrowserUtils.UI.Dialogs
{
    public class DialogRunExport : Form
    {
        #region constants

        /// <summary>
        /// When TableName matches this name (ignoring case), GetCount adds up counts from seven
        /// tables and InitializeSqlComponents calls PAGING_ASC_DESC instead of PAGING_CURSOR.
        /// </summary>
        private const string allEventsTable = "ALL_WINDOWS_EVENTS";

        /// <summary>
        /// The worker returns one of these values as an int, and RunWorkerCompleted turns it into a
        /// message. Cancel is the fallback branch there.
        /// </summary>
        private enum DoWorkResult
        {
            Cancel = -1,
            Success = 0,
            NoData = 1,
            ErrorExp = 2,
            ErrorWriting = 3
        }

        #endregion

        #region fields

        /// <summary>
        /// The caller sets these through the properties before the form loads, because the worker
        /// reads them once it starts.
        /// </summary>
        private string connectionString;
        private string tableName;
        private string sortColumn;
        private string fieldsList;
        private string filters;

        /// <summary>
        /// These are shared by GetCount, InitializeSqlComponents, GetRecordsSaveToFile, WriteLine
        /// and CloseSqlCompFileStream in that order of use.
        /// </summary>
        private SqlConnection connection;
        private SqlCommand command;
        private FileStream fileStream;
        private StreamWriter streamWriter;
        private SqlDataReader dataReader;
        private string fileName;
        private LogType currentlogType;

        /// <summary>
        /// The order of this list fixes the order of both the header cells and the row cells.
        /// </summary>
        private List<SelectedFieldExportQuery> columns;

        private IContainer components;
        private ProgressBar progressBar;
        private Label labelStatus;
        private PictureBox pictureBox;
        private ImageList imageList;
        private Button btnCancel;
        private BackgroundWorker backgroundWorkerSaveData;

        #endregion

        #region Properties

        public LogType CurrentlogType
        {
            get { return currentlogType; }
            set { currentlogType = value; }
        }

        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        public string Filters
        {
            get { return filters; }
            set { filters = value; }
        }

        /// <summary>
        /// This property can only be set, so the string is read only inside the export code.
        /// </summary>
        public string ConnectionString
        {
            set { connectionString = value; }
        }

        public string TableName
        {
            get { return tableName; }
            set { tableName = value; }
        }

        public string SortColumn
        {
            get { return sortColumn; }
            set { sortColumn = value; }
        }

        public List<SelectedFieldExportQuery> Columns
        {
            get { return columns; }
            set { columns = value; }
        }

        #endregion

        public DialogRunExport()
        {
            InitializeComponent();
            // This must come after InitializeComponent, which loads imageList from the form
            // resources.
            pictureBox.Image = imageList.Images[0];
        }

        /// <summary>
        /// Holds the paging command text with a literal {0} left in it. GetRecordsSaveToFile
        /// formats the page number into that slot for each page.
        /// </summary>
        private string commandString = "";

        /// <summary>
        /// Builds the bracketed column list passed to the paging procedure. Every non-extended
        /// column is included, but only the first extended column's name is added. For columns A
        /// (plain) and B, C (extended) the loop gives "[A] ,[B] ,", and the trailing comma is then
        /// dropped to give "[A] ,[B] ". An empty column list gives "".
        /// </summary>
        private string BuildFieldsList()
        {
            var result = "";
            bool first = true;
            foreach (var col in columns)
            {
                if (!col.IsExtended)
                {
                    result = result + "[" + col.ColumnName + "]" + " ,";
                }
                else
                {
                    if (first)
                    {
                        result = result + "[" + col.ColumnName + "]" + " ,";
                        first = false;
                    }
                }
            }
            if (result.EndsWith(","))
            {
                result = result.Remove(result.Length - 1);
            }

            return result;
        }

        /// <summary>
        /// Returns the number of rows matching the filters, or -1 if the connection string is empty
        /// or a SqlException occurs. As a side effect it creates the command field that
        /// InitializeSqlComponents later reuses.
        /// </summary>
        private int GetCount()
        {
            string cmdString = "";
            int count = -1;
     
            if (String.Compare(tableName, allEventsTable, true) == 0)
            {
                if (filters != "")
                {
                    //filters applied extended_tag
                    string extFilters = filters.Replace("EXT_TAGS", "REL_EXT_TAGS");
                    // Only the EVENTS subquery gets the filter with EXT_TAGS renamed to
                    // REL_EXT_TAGS. The other six tables get the filter unchanged.
                    cmdString = String.Format(
                        "SELECT result = ((SELECT COUNT(0) FROM [EVENTS] WHERE {0}) + (SELECT COUNT(0) FROM [APPLICATION_EVENTS] WHERE {1}) + (SELECT COUNT(0) FROM [SYSTEM_EVENTS] WHERE {1}) + (SELECT COUNT(0) FROM [DIRECTORY_EVENTS] WHERE {1}) + (SELECT COUNT(0) FROM [DNS_EVENTS] WHERE {1}) + (SELECT COUNT(0) FROM [FILE_REPLICATION_EVENTS] WHERE {1}) + (SELECT COUNT(0) FROM [CUSTOM_LOGS] WHERE {1}))",
                        extFilters, filters);

                }
                else
                {
                    cmdString =
                        "SELECT result = ((SELECT COUNT(0) FROM [EVENTS]) + (SELECT COUNT(0) FROM [APPLICATION_EVENTS]) + (SELECT COUNT(0) FROM [SYSTEM_EVENTS]) + (SELECT COUNT(0) FROM [DIRECTORY_EVENTS]) + (SELECT COUNT(0) FROM [DNS_EVENTS]) + (SELECT COUNT(0) FROM [FILE_REPLICATION_EVENTS]) + (SELECT COUNT(0) FROM [CUSTOM_LOGS]))";
                }
            }
            else
            {
                // For a single table the filter text is appended as the WHERE clause exactly as
                // given.
                cmdString = "select count(*) from " + TableName;
                if (filters != "")
                {
                    cmdString = cmdString + " where " + filters;
                }
            }

            try
            {
                if (connection != null && connection.State == ConnectionState.Closed)
                {
                    connection.Close();
                }
                connection = new SqlConnection();
                connection.ConnectionString = connectionString;

                command = new SqlCommand();
                command.CommandText = cmdString;
                command.Connection = connection;
                command.CommandTimeout = 0;

                // The command object is already built at this point, so an empty connection string
                // still leaves command set before returning -1.
                if (connectionString == "")
                    return -1;
                if (connection.State == ConnectionState.Closed)
                {
                    connection.Open();
                }
                // COUNT returns an int, and the sum of the counts in the combined query is also an
                // int, so the cast matches the scalar type.
                count = (int) command.ExecuteScalar();
            }
            catch (SqlException sqlex)
            {
                LANDETROLog.LogError("ExportQuery : Error getting count : " + sqlex.Message);
            }
            return count;
        }

        /// <summary>
        /// Runs on the worker thread and returns a DoWorkResult value. The header is written, which
        /// creates the file, before the count is checked. So when there is no data, a page fails or
        /// the user cancels, the file has already been created and is then deleted. An IOException
        /// from any write ends the export as ErrorWriting.
        /// </summary>
        private int DoWork()
        {
            int result = (int) DoWorkResult.Success;
            try
            {
                int count = GetCount();
                int noPages = -1;
                bool deleteFile = false;
                var headerValues = CreateHeader();
                WriteLine(headerValues, true);
                if (count > 0)
                {
                    // The page size here and in GetNoPages must be the same value, or the page
                    // count would not match the pages the procedure returns.
                    InitializeSqlComponents(10000);

                    noPages = GetNoPages(count, 10000);
                    // Example: 25000 rows gives 3 pages and a step of 33 percent. When there are
                    // more than 100 pages the step rounds down to 0, so it is raised to 1.
                    int value = GetProcentageValue(noPages);
                    if (value == 0)
                    {
                        value = 1;
                    }

                    if (noPages != -1)
                    {
                        for (int i = 1; i < noPages + 1; i++)
                        {
                            //stop running
                            if (!backgroundWorkerSaveData.CancellationPending)
                            {
                                if (!GetRecordsSaveToFile(i))
                                {
                                    deleteFile = true;
                                    result = (int) DoWorkResult.ErrorExp;
                                    break;
                                }
                                // With 3 pages and a step of 33: page 1 reports 66, page 2
                                // (noPages - 1) reports 100, and page 3 reports 132.
                                // ProgressChanged ignores 132 because it is above the bar's
                                // maximum.
                                if (i != noPages - 1)
                                {
                                    if (value != 0)
                                    {
                                        backgroundWorkerSaveData.ReportProgress((i + 1)*value);
                                    }          
                                }
                                else
                                {
                                    backgroundWorkerSaveData.ReportProgress(100);
                                }
                            }
                            else
                            {
                                deleteFile = true;
                                result = (int) DoWorkResult.Cancel;
                                break;
                            }
                        }
                    }
                    else
                    {
                        LANDETROLog.LogWarning("Error getting number of pages.");
                        result = (int) DoWorkResult.ErrorExp;
                        deleteFile = true;
                    }
                }
                else
                {
                    if (count < 0)
                        LANDETROLog.LogWarning("Error getting number of records.");
                    deleteFile = true;
                    result = (int) DoWorkResult.NoData;    
                }
              
                // Closes the writer and the connection before any delete, so the file is no longer
                // held open when it is removed.
                CloseSqlCompFileStream();

                if (deleteFile)
                {
                    try
                    {
                        if (File.Exists(fileName))
                        {
                            File.Delete(fileName);
                        }
                        // Fills the bar before the dialog reports a failure or cancel.
                        backgroundWorkerSaveData.ReportProgress(100);
                    }
                    catch (FileNotFoundException fnfe)
                    {
                        LANDETROLog.LogWarning("Could not delete file : " + fnfe.Message);
                    }
                }
                return result;
            }
            catch (IOException ioexc)
            {
                result = (int) DoWorkResult.ErrorWriting;
                LANDETROLog.LogError("Could not write data to file: " + ioexc.Message);
                backgroundWorkerSaveData.ReportProgress(100);
                return result;
            }
        }

        #region File and SQL operations

        /// <summary>
        /// Closes the writer before its underlying stream. Setting command to null means a later
        /// run must go through GetCount again before InitializeSqlComponents.
        /// </summary>
        private void CloseSqlCompFileStream()
        {
            streamWriter.Close();
            fileStream.Close();
            if(connection.State==ConnectionState.Open)
                connection.Close();
            command = null;
        }

        /// <summary>
        /// Builds the paging command template on a new connection but reuses the command created by
        /// GetCount. The text is later run through string.Format again, so any braces in the fields
        /// or filter are doubled here to survive that second pass. The filter's single quotes are
        /// also doubled because it is placed inside an N'...' literal: A = 'x' becomes A = ''x''.
        /// </summary>
        private void InitializeSqlComponents(int pagesize)
        {
            connection = new SqlConnection();
            connection.ConnectionString = connectionString;

            command.CommandTimeout = 0;


            string filter = filters.Replace("'", "''").Replace("{", "{{").Replace("}", "}}");
            string fields = fieldsList.Replace("{", "{{").Replace("}", "}}");
            if (String.Compare(tableName, allEventsTable, true) == 0)
            {
                // "{0}" is passed as an argument, so it lands in the text undoubled and stays a
                // placeholder for the page number.
                command.CommandText = string.Format("EXEC PAGING_ASC_DESC N'{0}', N'{1}', N'{2}', N'{3}', {4}, {5}, N'{6}', N'{7}'", tableName,
                                                        "ID", "SELMID", sortColumn, "{0}", pagesize.ToString(), fields, filter);
            }
            else
            {
                command.CommandText = string.Format("EXEC PAGING_CURSOR N'{0}', N'{1}', N'{2}', {3}, {4}, N'{5}', N'{6}'", TableName,
                                                    "ID", SortColumn, "{0}", pagesize.ToString(), fields, filter);
            }

            command.Connection = connection;
            commandString = command.CommandText;
        }

        /// <summary>
        /// Reads one page and appends each row to the file, returning false only when a
        /// SqlException occurs. The first call opens the connection. The reader is closed after the
        /// loop, so each later page reuses the same open connection.
        /// </summary>
        private bool GetRecordsSaveToFile(int pageNumber)
        {
            bool result = true;
            try
            {
                if (connection.State == ConnectionState.Closed)
                {
                    connection.Open();
                }

                command.CommandText = string.Format(commandString, pageNumber.ToString());
                command.CommandTimeout = 0;

                LANDETROLog.LogInfo("Executing : " + command.CommandText);

                dataReader = command.ExecuteReader();

                var defaultValues = new FieldDefaultValues(currentlogType);
                while (dataReader.Read())
                {
                    // There is one cell for every column, including every extended column. Each
                    // extended cell is parsed by its ColumnId from the value in its ColumnName
                    // field.
                    var rows = new string[columns.Count];
                    int i = 0;
                    foreach (var col in columns)
                    {
                        if (!col.IsExtended)
                        {
                            if (col.FieldType == FiltersSettings.FieldType.TimeOfDay)
                            {
                                // Time and date columns are cast straight to DateTime and written
                                // in the current culture's short form.
                                var timeString = (DateTime) dataReader[col.ColumnName];
                                rows[i] = timeString.ToShortTimeString();
                            }
                            else if (col.FieldType == FiltersSettings.FieldType.Date)
                            {
                                var dateString = (DateTime) dataReader[col.ColumnName];
                                rows[i] = dateString.ToShortDateString();
                            }
                            else
                            {
                                rows[i] = ProcessItem(defaultValues, col.ColumnId, dataReader[col.ColumnName]);
                            }


                        }
                        else
                        {
                            rows[i] = GetDataFromExtended(col.ColumnId, dataReader[col.ColumnName].ToString());
                            // Line breaks and tabs become spaces and commas become semicolons, so
                            // one value cannot split the CSV row or add extra cells.
                            rows[i] = rows[i].Replace("\r\n", " ");
                            rows[i] = rows[i].Replace("\t", " ");
                            rows[i] = rows[i].Replace("\r", " ");
                            rows[i] = rows[i].Replace("\n", " ");
                            rows[i] = rows[i].Replace(",", ";");
                        }
                        i++;
                    }
                    WriteLine(rows, false);
                }
                dataReader.Close();
            }
            catch (SqlException sqlex)
            {
                LANDETROLog.LogError("GetRecords Error : " + sqlex.Message);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Returns the page count rounded up: 25000 rows with 10000 per page gives 2.5, which
        /// becomes 3.
        /// </summary>
        private int GetNoPages(int count, int numberRecords)
        {
            int result = -1;
            float idres = (float) (count)/(numberRecords);
            result = (int) Math.Ceiling(idres);
            return result;
        }

        /// <summary>
        /// A database null turns into "" through ToString. TYPE, PC_ALERT_LEVEL and IN_WORK_HOURS
        /// are mapped to display text by FieldDefaultValues for the current log type, and other
        /// columns keep their raw text. The result is then cleaned the same way as extended values.
        /// </summary>
        private string ProcessItem(FieldDefaultValues defaultValues, string columnId, object value)
        {
            string result = "";
            value = String.IsNullOrEmpty(value.ToString()) ? "" : value.ToString();
            switch (columnId)
            {
                case "TYPE":
                    result = defaultValues.GetDisplayValue(columnId, value.ToString());
                    break;
                case "PC_ALERT_LEVEL":
                    result = defaultValues.GetDisplayValue(columnId, value.ToString());
                    break;
                case "IN_WORK_HOURS":
                    result = defaultValues.GetDisplayValue(columnId, value.ToString());
                    break;
                default:
                    result = value.ToString();
                    break;
            }
            result = result.Replace("\r\n", " ");
            result = result.Replace("\t", " ");
            result = result.Replace("\r", " ");
            result = result.Replace("\n", " ");
            result = result.Replace(",", ";");
            return result;
        }

        /// <summary>
        /// Returns the whole-percent step per page, rounded down: 3 pages gives 33, 150 pages gives
        /// 0.
        /// </summary>
        private int GetProcentageValue(int page)
        {
            int result = 0;
            float res = ((float) 100)/page;
            result = (int) Math.Floor(res);
            return result;
        }

        /// <summary>
        /// The first call must pass isInit true, since that call creates the file stream and
        /// writer. An existing file is truncated with FileMode.Create, and a new one is made with
        /// CreateNew. AutoFlush pushes each write to the file at once. Cells are joined with commas
        /// and the line ends with "\n" only. An empty array writes nothing.
        /// </summary>
        private void WriteLine(string[] values, bool isInit)
        {
            if(isInit)
            {
	            if (!File.Exists(fileName))
	            {
		            fileStream = new FileStream(fileName, FileMode.CreateNew);
		            streamWriter = new StreamWriter(fileStream);
		            streamWriter.AutoFlush = true;
	            }
	            else
	            {
		            fileStream = new FileStream(fileName, FileMode.Create);
		            streamWriter = new StreamWriter(fileStream);
		            streamWriter.AutoFlush = true;
	            }
            }
            for (var index = 0; index < values.Length; index++)
            {
                if (index != values.Length - 1)
                {
                    streamWriter.Write(values[index] + ",");
                }
                else
                {
                    streamWriter.Write(values[index] + "\n");
                }
            }
        }

        /// <summary>
        /// Header cells follow the same order as the columns list, so they line up with the cells
        /// written by GetRecordsSaveToFile.
        /// </summary>
        private string[] CreateHeader()
        {
            var headerColumns = new string[columns.Count];
            int i = 0;
            foreach (SelectedFieldExportQuery col in columns)
            {
                headerColumns[i] = col.ColumnHeaderName;
                i++;
            }
            return headerColumns;
        }

        private string GetDataFromExtended(string id, string ext_tags)
        {
            string result = "";
            try
            {
                var end = "~" + id + "~%";
                var start = "%@" + id + "@";

                if (ext_tags.Contains(start) && ext_tags.Contains(end))
                {
                    int startindex = ext_tags.IndexOf(start);
                    int endindex = ext_tags.IndexOf(end);
                    result = ext_tags.Substring(startindex + start.Length, endindex - startindex - start.Length);
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogWarning("Export Query : Error returning ext_tag data. Reason" + ex.Message);
            }
            return result;
        }

        #endregion

        private void DialogRunExport_Load(object sender, EventArgs e)
        {
            // The field list must be ready before the worker starts, because
            // InitializeSqlComponents reads it on the worker thread.
            fieldsList = BuildFieldsList();
            backgroundWorkerSaveData.RunWorkerAsync();
        }

        private void backgroundWorkerSaveData_DoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = DoWork();
        }

        private void backgroundWorkerSaveData_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Error is checked first because reading e.Result throws when the worker ended with an
            // exception.
            int result = e.Error != null ? (int) DoWorkResult.ErrorExp : (int) e.Result;
            if (result == (int) DoWorkResult.Success)
            {
                MsgBox.Show(Resources.MsgExpSucces, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else if (result == (int) DoWorkResult.NoData)
            {
                MsgBox.Show(Resources.MsgExpCount, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (result == (int) DoWorkResult.ErrorExp)
            {
                MsgBox.Show(Resources.MsgExpError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (result == (int) DoWorkResult.ErrorWriting)
            {
                MsgBox.Show(Resources.MsgExpError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                MsgBox.Show(Resources.MsgExpCancel, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            // The worker is no longer busy at this point, so FormClosing lets this close go
            // through.
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The bar keeps its default maximum of 100, so overshooting page steps are dropped rather
        /// than assigned.
        /// </summary>
        private void backgroundWorkerSaveData_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.ProgressPercentage <= progressBar.Maximum)
                progressBar.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// While the worker runs, every close attempt is blocked. The first attempt asks the user
        /// and, on Yes, requests cancellation and disables the Cancel button. Later attempts then
        /// fall into the busy branch and are refused silently until the worker finishes and
        /// RunWorkerCompleted closes the form.
        /// </summary>
        private void DialogRunExport_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (btnCancel.Enabled && backgroundWorkerSaveData.IsBusy)
            {
                e.Cancel = true;
                DialogResult dr = MsgBox.Show(Resources.QstCancelExp, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dr == DialogResult.Yes)
                {
                    if(backgroundWorkerSaveData.IsBusy)
                        backgroundWorkerSaveData.CancelAsync();
                    btnCancel.Enabled = false;
                }
            }
            else
            {
                if (backgroundWorkerSaveData.IsBusy)
                {
                    e.Cancel = true;
                }
                else
                {
                    e.Cancel = false;
                }
            }
        }

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Cancel is both the form's CancelButton and has DialogResult.Cancel, so Escape or a click
        /// starts a close that FormClosing handles. The worker is set up to report progress and to
        /// accept cancellation.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(DialogRunExport));
            progressBar = new ProgressBar();
            labelStatus = new Label();
            pictureBox = new PictureBox();
            imageList = new ImageList(components);
            btnCancel = new Button();
            backgroundWorkerSaveData = new BackgroundWorker();
            ((ISupportInitialize) pictureBox).BeginInit();
            SuspendLayout();
            // 
            // progressBar
            // 
            progressBar.Location = new Point(59, 32);
            progressBar.Name = "progressBar";
            progressBar.Size = new Size(346, 23);
            progressBar.TabIndex = 0;
            // 
            // labelStatus
            // 
            labelStatus.AutoEllipsis = true;
            labelStatus.Location = new Point(56, 14);
            labelStatus.Name = "labelStatus";
            labelStatus.Size = new Size(348, 13);
            labelStatus.TabIndex = 1;
            labelStatus.Text = "Getting records from database ...";
            // 
            // pictureBox
            // 
            pictureBox.Location = new Point(11, 12);
            pictureBox.Name = "pictureBox";
            pictureBox.Size = new Size(32, 32);
            pictureBox.TabIndex = 2;
            pictureBox.TabStop = false;
            // 
            // imageList
            // 
            imageList.ImageStream = (ImageListStreamer) resources.GetObject("imageList.ImageStream");
            imageList.TransparentColor = Color.FromArgb(255, 128, 128);
            imageList.Images.SetKeyName(0, "Export1_32.PNG");
            // 
            // btnCancel
            // 
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(330, 68);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 23);
            btnCancel.TabIndex = 3;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            // 
            // backgroundWorkerSaveData
            // 
            backgroundWorkerSaveData.WorkerReportsProgress = true;
            backgroundWorkerSaveData.WorkerSupportsCancellation = true;
            backgroundWorkerSaveData.DoWork += backgroundWorkerSaveData_DoWork;
            backgroundWorkerSaveData.RunWorkerCompleted += backgroundWorkerSaveData_RunWorkerCompleted;
            backgroundWorkerSaveData.ProgressChanged += backgroundWorkerSaveData_ProgressChanged;
            // 
            // DialogRunExport
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancel;
            ClientSize = new Size(417, 101);
            Controls.Add(btnCancel);
            Controls.Add(pictureBox);
            Controls.Add(labelStatus);
            Controls.Add(progressBar);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DialogRunExport";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Running export job...";
            FormClosing += DialogRunExport_FormClosing;
            Load += DialogRunExport_Load;
            ((ISupportInitialize) pictureBox).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}

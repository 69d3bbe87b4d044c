/*
 * Exports rows from an event table in the SQL Server database to an HTML file on a background
 * worker, reporting progress page by page and opening the finished file. The caller sets the
 * public properties before the form loads, because Load starts the worker at once. DoWork reads
 * the column definitions and the style template, counts the matching rows with GetCount (which
 * also creates the shared connection and command), writes the header, then fetches each page
 * through a paging stored procedure and writes one table row per record. RunWorkerCompleted turns
 * DoWork's integer result into a message and then closes the dialog.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.IO;
using System.Net;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using EventBrowserUtils.Settings;
using EventBrowserUtils.Properties;
using System.ComponentModel;
using System.Xml.Serialization;
using CommonUtils;
using selmcrmi.DbStructure;
namespace EventBrowserUtils.UI.Dialogs
{
    public partial class DialogRunExportToHTML : Form
    {
        /// <summary>
        /// Compared case-insensitively with tableName. When it matches, counting sums seven event
        /// tables and paging goes through PAGING_ASC_DESC instead of PAGING_CURSOR.
        /// </summary>
        private const string allEventsTable = "ALL_WINDOWS_EVENTS";
        private string connectionString;
        /// <summary>
        /// Paging command text with a literal {0} left for the page number. InitializeSqlComponents
        /// builds it once, and it is formatted again for every page.
        /// </summary>
        private string commandString = "";
        private string tableName;
        private string sortColumn;
        private string filterName = "";
        private string esmProductName = "";
        private string templatePathTable = "";
        private string templatePathStyle = "";
        private string templatePath = "";
        private string filters;
        /// <summary>
        /// Created by GetCount and replaced by InitializeSqlComponents. The command is created only
        /// in GetCount and is reused for paging, so GetCount must run first.
        /// </summary>
        private SqlConnection connection;
        private SqlCommand command;
        /// <summary>
        /// Opened by the first WriteData call with isInit true (from CreateHeader) and closed in
        /// CloseSqlCompFileStream. Every other WriteData call needs them open.
        /// </summary>
        private FileStream fileStream;
        private StreamWriter streamWriter;
        private SqlDataReader dataReader;
        private string fileName;
        private LogType currentlogType;
        /// <summary>
        /// Definitions read from the table template and sorted by Index. Several can share a
        /// ReportColumn and are told apart by Source and EventId.
        /// </summary>
        private List<FieldDefinitionExport> listDefinition;
        /// <summary>
        /// Distinct report column captions in Index order. The header and every row iterate this
        /// list, so the cells line up with the header.
        /// </summary>
        private List<string> columnsReport;
        /// <summary>
        /// Row cap applied in GetCount. DoWork overwrites it from the style template's MaxNoRecords
        /// and falls back to 10000.
        /// </summary>
        private int maxNORecords = MAX_NO_RECORDS;
        /// <summary>
        /// Rows per page. DoWork lowers it to the row count when there are fewer rows; for example,
        /// 400 rows give one page of 400.
        /// </summary>
        private int pageRecords = DEFAULT_PAGE_SIZE;
        private const int DEFAULT_PAGE_SIZE = 1000;
        private const int MAX_NO_RECORDS = 10000;

        public DialogRunExportToHTML()
        {
            InitializeComponent();
            // Shows the single image from the designer's image list.
            pictureBox.Image = imageList.Images[0];
        }

        /// <summary>
        /// Folder in which GetStyleFromCSS looks for the style file named in the template.
        /// </summary>
        public string TemplatePath
        {
            get
            {
                return templatePath;
            }
            set
            {
                templatePath = value;
            }
        }
        public string EsmProductName
        {
            get
            {
                return esmProductName;
            }
            set
            {
                esmProductName = value;
            }
        }
        public string FilterName
        {
            get
            {
                return filterName;
            }
            set
            {
                filterName = value;
            }
        }
        /// <summary>
        /// Path of the XML file that XMLParser reads for the Header, StyleFile, BodyT, Footer and
        /// MaxNoRecords values.
        /// </summary>
        public string TemplatePathStyle
        {
            get
            {
                return templatePathStyle;
            }
            set
            {
                templatePathStyle = value;
            }
        }
        /// <summary>
        /// Path of the XML file deserialized into the list of FieldDefinitionExport. A missing file
        /// yields an empty list and result 4.
        /// </summary>
        public string TemplatePathTable
        {
            get
            {
                return templatePathTable;
            }
            set
            {
                templatePathTable = value;
            }
        }
        /// <summary>
        /// Selects how cells are resolved. SecurityLog, DCSecurityLog and Application match
        /// definitions by the row's SOURCE and EVENTID; other types match by column name only. It
        /// is also passed to FieldDefaultValues.
        /// </summary>
        public LogType CurrentlogType
        {
            get
            {
                return currentlogType;
            }
            set
            {
                currentlogType = value;
            }
        }
        /// <summary>
        /// Output path. An existing file is overwritten, and on success the file is opened with the
        /// shell.
        /// </summary>
        public string FileName
        {
            get
            {
                return fileName;
            }
            set
            {
                fileName = value;
            }
        }
        /// <summary>
        /// SQL condition appended after WHERE, where the empty string means no filter. It is placed
        /// into the SQL text as it stands, so it must be valid for every table it is applied to.
        /// </summary>
        public string Filters
        {
            get
            {
                return filters;
            }
            set
            {
                filters = value;
            }
        }
        /// <summary>
        /// Write-only. An empty value makes GetCount return -1, which DoWork reports as error 2.
        /// </summary>
        public string ConnectionString
        {
            set { this.connectionString = value; }
        }
        public string TableName
        {
            get
            {
                return tableName;
            }
            set
            {
                tableName = value;
            }
        }
        /// <summary>
        /// Sort column passed to the paging procedure.
        /// </summary>
        public string SortColumn
        {
            get
            {
                return sortColumn;
            }
            set
            {
                sortColumn = value;
            }
        }

        //This method abstracts the necesary Total Count for page values
        //It executes a simple COUNT statement on the TableName passed whit the
        //filters if there are any.
        private int GetCount()
        {
            string cmdText = "";
            int recordCount = -1;

            // For the combined table, the count is the sum of seven per-table counts in one scalar
            // query. Only the EVENTS part receives the filter with EXT_TAGS renamed to
            // REL_EXT_TAGS; the other six get the filter unchanged.
            if (string.Compare(tableName, allEventsTable, true) == 0)
            {
                if (filters != "")
                {
                    string filtersWithExtended = filters.Replace("EXT_TAGS", "REL_EXT_TAGS");
                    cmdText = string.Format("SELECT result = ((" +
                        "SELECT COUNT(0) FROM [EVENTS] WHERE {0}) + " +
                        "(SELECT COUNT(0) FROM [APPLICATION_EVENTS] WHERE {1}) + " +
                        "(SELECT COUNT(0) FROM [SYSTEM_EVENTS] WHERE {1}) + " +
                        "(SELECT COUNT(0) FROM [DIRECTORY_EVENTS] WHERE {1}) + " +
                        "(SELECT COUNT(0) FROM [DNS_EVENTS] WHERE {1}) + " +
                        "(SELECT COUNT(0) FROM [FILE_REPLICATION_EVENTS] WHERE {1}) + " +
                        "(SELECT COUNT(0) FROM [CUSTOM_LOGS] WHERE {1}))", filtersWithExtended, filters);
                }
                else
                {
                    cmdText = "SELECT result = ((" +
                        "SELECT COUNT(0) FROM [EVENTS]) + " +
                        "(SELECT COUNT(0) FROM [APPLICATION_EVENTS]) + " +
                        "(SELECT COUNT(0) FROM [SYSTEM_EVENTS]) + " +
                        "(SELECT COUNT(0) FROM [DIRECTORY_EVENTS]) + " +
                        "(SELECT COUNT(0) FROM [DNS_EVENTS]) + " +
                        "(SELECT COUNT(0) FROM [FILE_REPLICATION_EVENTS]) + " +
                        "(SELECT COUNT(0) FROM [CUSTOM_LOGS]))";
                }
            }
            else
            {
                // Other tables are counted directly, with the filter appended when present.
                cmdText = "select count(*) from " + TableName;
                if (filters != "")
                    cmdText += " where " + filters;
            }

            try
            {
                if (connection != null)
                    if (connection.State == ConnectionState.Closed)
                        connection.Close();

                connection = new SqlConnection();
                connection.ConnectionString = connectionString;

                command = new SqlCommand();
                command.CommandText = cmdText;
                command.Connection = connection;
                // A timeout of 0 lets the count run without a time limit.
                command.CommandTimeout = 0;

                // The command is created before this early return, so InitializeSqlComponents
                // still has one to reuse.
                if (connectionString == "")
                    return -1;

                if (connection.State == ConnectionState.Closed)
                    connection.Open();

                // COUNT returns an int, so the cast holds. A SqlException leaves recordCount at
                // -1.
                recordCount = (int)command.ExecuteScalar();

                // Caps the export size. For example, 25000 matching rows with the default cap give
                // 10000, so only ten pages of 1000 are fetched.
                if (recordCount > maxNORecords)
                    recordCount = maxNORecords;
            }
            catch (SqlException sqlExc)
            {
                LANDETROLog.LogError("ExportQuery : Error getting count : " + sqlExc.Message);
            }
            return recordCount;
        }//end of GetCount

        //This method does the work in terms of retrieving data and writing to the 
        //HTML file. For this it uses some static values to recognize the header
        //body and footer file of the HTML. Also for each defintion it checks if 
        //the data is extended data or not in order to be processed in the right way
        private int DoWork()
        {
            // Result codes read by RunWorkerCompleted are 0 success, 2 data error, 3 file error, 4
            // bad template and -1 cancelled. Exceptions other than IOException escape to the
            // worker and show as error 2.
            int returnValue = 0;
            try
            {
                listDefinition = DeseralizeTemplateTable();
                // Sorting by Index fixes both the column order and which definition
                // CheckDataDefinition tries first.
                listDefinition.Sort(CompareFieldDefinition);
                XMLParser parser = new XMLParser(templatePathStyle);

                string header = parser.GetProperty("Header");
                string styleFile = parser.GetProperty("StyleFile");
                string body = parser.GetProperty("BodyT");
                string footer = parser.GetProperty("Footer");

                string style = GetStyleFromCSS(styleFile);

                try
                {
                    // A missing property comes back as an empty string, which int.Parse rejects,
                    // so the default cap is used.
                    maxNORecords = int.Parse(parser.GetProperty("MaxNoRecords"));
                }
                catch (Exception)
                {
                    maxNORecords = MAX_NO_RECORDS;
                }

                // All four template parts and at least one definition are required. Otherwise
                // nothing is written and 4 is returned.
                if ((listDefinition.Count > 0) && (!String.IsNullOrEmpty(header)) && (!String.IsNullOrEmpty(style)) &&
                    (!String.IsNullOrEmpty(body)) && (!String.IsNullOrEmpty(footer)))
                {
                    // A count of -1 still lets the header and footer be written, and then 2 is
                    // returned. A count of 0 writes an empty table and returns 0.
                    int recordsCount = GetCount();
                    int pagesOf = -1;
                    // Opens the output file; every later WriteData call depends on this.
                    CreateHeader(header, style, body);

                    if (recordsCount > 0)
                    {
                        if (pageRecords > recordsCount) pageRecords = recordsCount;

                        InitializeSqlComponents(pageRecords);
                        // For example, 2500 rows with 1000 per page give 3 pages and a step of 33
                        // percent. A step below 1, which comes from more than 100 pages, is raised
                        // to 1.
                        pagesOf = GetNoPages(recordsCount, pageRecords);
                        int procentage = GetProcentageValue(pagesOf);

                        if (procentage == 0) procentage = 1;
                        if (pagesOf != -1)
                        {
                            // Cancellation is checked once per page, so a request takes effect
                            // only after the current page has been written.
                            for (int pageNumber = 1; pageNumber < (pagesOf + 1); pageNumber++)
                            {
                                if (!this.backgroundWorkerSaveData.CancellationPending)
                                {
                                    if (!GetRecordsSaveToFile(pageNumber))
                                    {
                                        returnValue = 2;
                                        break;
                                    }
                                    // Progress reported after page n is (n + 1) times the step,
                                    // except after the page before last, which reports 100. With 3
                                    // pages and a step of 33 this gives 66, 100 and 132, and
                                    // ProgressChanged skips values above the bar's maximum.
                                    if (pageNumber != (pagesOf - 1))
                                    {
                                        if (procentage != 0)
                                            this.backgroundWorkerSaveData.ReportProgress((pageNumber + 1) * procentage);
                                    }
                                    else
                                        this.backgroundWorkerSaveData.ReportProgress(100);
                                }
                                else
                                {
                                    returnValue = -1;
                                    break;
                                }
                            }
                        }
                    }
                    else if (recordsCount < 0)
                        returnValue = 2;
                    // The footer is written and the file closed on every path past the template
                    // check, including zero rows, cancellation and page errors. The file therefore
                    // ends with the footer even when the export stops early.
                    WriteData(footer, false);
                    CloseSqlCompFileStream();
                    return returnValue;
                }
                else
                {
                    returnValue = 4;
                    LANDETROLog.LogWarning("Template doesn't have the correct definition.");
                    return returnValue;
                }
            }
            catch (IOException ioEx)
            {
                // Write failures surface as IOException. Progress is set to 100 before 3 is
                // returned.
                returnValue = 3;
                LANDETROLog.LogError("Could not write data to file: " + ioEx.Message);
                this.backgroundWorkerSaveData.ReportProgress(100);
                return returnValue;
            }
        }

        /// <summary>
        /// Orders definitions by ascending Index. Equal indexes compare as 0, so their relative
        /// order after List.Sort is not fixed.
        /// </summary>
        private int CompareFieldDefinition(FieldDefinitionExport a, FieldDefinitionExport b)
        {
            int compResult = -1;
            if (a.Index > b.Index)
                compResult = 1;
            if (a.Index < b.Index)
                compResult = -1;
            if (a.Index == b.Index)
                compResult = 0;
            return compResult;
        }

        //This method takes the value of the style from the CSS file
        private string GetStyleFromCSS(string styleFile)
        {
            string retValue = "";

            // The file is looked up in TemplatePath joined with a backslash. When it is absent,
            // the empty style makes DoWork return 4.
            if (File.Exists(this.TemplatePath + "\\" + styleFile))
            {
                StreamReader str = new StreamReader(this.TemplatePath + "\\" + styleFile);
                retValue = str.ReadToEnd();
                str.Close();
            }
            return retValue;
        }

        /// <summary>
        /// Needs the writer and stream from WriteData and the connection from GetCount or
        /// InitializeSqlComponents.
        /// </summary>
        private void CloseSqlCompFileStream()
        {
            streamWriter.Close();
            fileStream.Close();

            if (connection.State == System.Data.ConnectionState.Open) connection.Close();
            command = null;
        }

        //This method is used for some variables initialization in order to keep the code modular
        //and controlled in case of changes
        private void InitializeSqlComponents(int pagesize)
        {
            // Replaces the connection from GetCount but keeps its command, which is pointed at the
            // new connection below.
            connection = new SqlConnection();
            connection.ConnectionString = connectionString;
            command.CommandTimeout = 0;
            // Quotes are doubled so the filter stays inside the N'...' literal. Braces are doubled
            // because GetRecordsSaveToFile passes commandString through string.Format again; for
            // example, NAME = 'a{b}' becomes NAME = ''a{{b}}'' here and NAME = ''a{b}'' in the
            // executed text.
            string filtersWithReplace = filters.Replace("'", "''").Replace("{", "{{").Replace("}", "}}");
            if (string.Compare(tableName, allEventsTable, true) == 0)
            {
                // The "{0}" argument is inserted as plain text, which leaves a placeholder for the
                // page number. ID, SELMID and '*' are passed to the procedure as they stand.
                command.CommandText = string.Format("EXEC PAGING_ASC_DESC N'{0}', N'{1}', N'{2}', N'{3}', {4}, {5}, N'{6}', N'{7}'",
                  tableName, "ID", "SELMID", sortColumn, "{0}", pagesize.ToString(), '*', filtersWithReplace);
            }
            else
            {
                command.CommandText = string.Format("EXEC PAGING_CURSOR N'{0}', N'{1}', N'{2}', {3}, {4}, N'{5}', N'{6}'",
                    TableName, "ID", SortColumn, "{0}", pagesize.ToString(), '*', filtersWithReplace);
            }
            command.Connection = connection;
            commandString = command.CommandText;
        }

        //This method does the work of writing the record to the file. 
        //It uses the list of definitions for each column in TemplateTable in order to
        //do the projection of that item
        private bool GetRecordsSaveToFile(int pageNumber)
        {
            bool returnValue = true;
            try
            {
                // The connection is opened on the first page and stays open across pages until
                // CloseSqlCompFileStream.
                if (connection.State == System.Data.ConnectionState.Closed) connection.Open();
                // Fills the page-number placeholder; for example, page 2 turns the {0} argument
                // into 2 ahead of the page size.
                command.CommandText = string.Format(commandString, pageNumber.ToString());
                command.CommandTimeout = 0;
                LANDETROLog.LogInfo("Executing : " + command.CommandText);
                dataReader = command.ExecuteReader();
                FieldDefaultValues fieldDefVal = new FieldDefaultValues(CurrentlogType);
                // Row striping restarts with each page, so the first row of every page is written
                // without the alt class.
                bool isOddRow = false;
                while (dataReader.Read())
                {
                    if (isOddRow == false)
                    {
                        WriteData("<tr>", false);
                    }
                    else
                    {
                        WriteData("<tr class=\"alt\">", false);
                    }
                    // Writes one cell per caption in columnsReport, so each row has as many cells
                    // as the header. A caption with no matching definition gets N/A.
                    foreach (string s in columnsReport)
                    {
                        FieldDefinitionExport def = null;
                        string field = "N/A";

                        // These log types need SOURCE and EVENTID columns in the result, because
                        // the definition for a caption can differ by source and event id.
                        if (CurrentlogType == LogType.SecurityLog || CurrentlogType == LogType.DCSecurityLog ||
                            CurrentlogType == LogType.Application)
                        {
                            string source = dataReader["SOURCE"].ToString();
                            string eventId = dataReader["EVENTID"].ToString();
                            def = CheckDataDefinition(s, source, eventId);
                        }
                        else
                            def = GetFieldDefinitionOtherLogs(s);

                        if (def != null)
                        {
                            if (!def.IsExtended)
                            {
                                // FieldType 3 writes only the time and FieldType 2 only the date.
                                // Both need the column to hold a DateTime; otherwise the cast
                                // fails and the page returns false.
                                if (def.FieldType == 3)
                                {
                                    DateTime detTime = (DateTime)dataReader[def.ColumnName];
                                    field = detTime.ToShortTimeString();
                                }
                                else if (def.FieldType == 2)
                                {
                                    DateTime detDate = (DateTime)dataReader[def.ColumnName];
                                    field = detDate.ToShortDateString();
                                }
                                else
                                {
                                    field = ProcessItem(fieldDefVal, def.ColumnId, (dataReader[def.ColumnName]));
                                }
                            }
                            else
                            {
                                // In the combined table, extended values are read from EXT_TAGS
                                // whatever ColumnName the definition has.
                                if (string.Compare(tableName, allEventsTable, true) == 0)
                                {
                                    field = GetDataFromExtended(def.ColumnId, dataReader["EXT_TAGS"].ToString());
                                }
                                else
                                {
                                    field = GetDataFromExtended(def.ColumnId, dataReader[def.ColumnName].ToString());
                                }
                                field = field.Replace("\r\n", " ");
                                field = field.Replace("\t", " ");
                                field = field.Replace("\r", " ");
                                field = field.Replace("\n", " ");
                                // Line breaks and tabs become spaces and commas become semicolons,
                                // the same cleanup as ProcessItem.
                                field = field.Replace(",", ";");
                            }
                        }
                        // Values are HTML-encoded so that characters such as < and & appear
                        // literally in the page.
                        WriteData("<td>" + WebUtility.HtmlEncode(field) + "</td>", false);
                    }
                    WriteData("</tr>", false);
                    isOddRow = !isOddRow;
                }
                dataReader.Close();
            }
            catch (SqlException sqlExc)
            {
                LANDETROLog.LogError("GetRecords Error : " + sqlExc.Message);
                returnValue = false;
            }
            catch (Exception exc)
            {
                // Any failure, such as a bad cast, stops this page and makes DoWork return 2. Rows
                // already written stay in the file.
                LANDETROLog.LogError("Error on processing: " + exc.Message);
                returnValue = false;
            }
            finally
            {
                if (dataReader != null && !dataReader.IsClosed)
                    dataReader.Close();
            }
            return returnValue;
        }//end of GetRecords

        //This method gets the number of pages that are needed to obtain all the records
        //based on the PageSize that we have designed
        private int GetNoPages(int count, int numberRecords)
        {
            // Rounds up so a partial last page is also fetched: 10000 rows at 1000 per page give
            // 10 pages, and 10001 give 11.
            int retVal = -1;
            float pag = ((float)count / (float)numberRecords);
            retVal = (int)Math.Ceiling(pag);
            return retVal;
        }

        //This method is used to process the item in different ways depending on the data
        //type of the value it gets. It ues the FieldDefaultValues class method in order to
        //get the corect value of the display depending on the data type.
        //After this it cleans some non conform special characters from the obtained value
        private string ProcessItem(FieldDefaultValues defaultValues, string columnId, object value)
        {
            string retValue = "";

            // DBNull and empty values become an empty string.
            value = String.IsNullOrEmpty(value.ToString()) ? "" : value.ToString();
            // Only these three columns are mapped to display text through FieldDefaultValues for
            // the current log type. Any other column is written as its string form.
            switch (columnId)
            {
                case "TYPE":
                    retValue = defaultValues.GetDisplayValue(columnId, value.ToString());
                    break;
                case "PC_ALERT_LEVEL":
                    retValue = defaultValues.GetDisplayValue(columnId, value.ToString());
                    break;
                case "IN_WORK_HOURS":
                    retValue = defaultValues.GetDisplayValue(columnId, value.ToString());
                    break;
                default:
                    retValue = value.ToString();
                    break;
            }
            // Replaces \r\n before \r and \n, so a Windows line break becomes one space, not two.
            retValue = retValue.Replace("\r\n", " ");
            retValue = retValue.Replace("\t", " ");
            retValue = retValue.Replace("\r", " ");
            retValue = retValue.Replace("\n", " ");
            retValue = retValue.Replace(",", ";");
            return retValue;
        }

        //This method takes the procent values from the number of pages
        private int GetProcentageValue(int page)
        {
            // Whole percent per page, rounded down: 3 pages give 33, 7 give 14, and more than 100
            // give 0.
            int retVal = 0;
            float procent = (100f / page);
            retVal = (int)Math.Floor(procent);
            return retVal;
        }

        //This method writes data to the specified file
        private void WriteData(string value, bool isInit)
        {
            // isInit true (passed only by CreateHeader's first call) opens the file empty whether
            // or not it exists, using CreateNew when it does not. AutoFlush writes each line at
            // once, so an export that stops early keeps what was written.
            if (isInit)
                if (!File.Exists(fileName))//if the file doesn't exist we create it
                {
                    fileStream = new FileStream(fileName, FileMode.CreateNew);
                    streamWriter = new StreamWriter(fileStream);
                    streamWriter.AutoFlush = true;
                }
                else//if the file already exists we overwrite it
                {
                    fileStream = new FileStream(fileName, FileMode.Create);
                    streamWriter = new StreamWriter(fileStream);
                    streamWriter.AutoFlush = true;
                }
            streamWriter.WriteLine(value);
        }

        //This method creates header and also the columns member of the table in the html file
        private void CreateHeader(string header, string style, string body)
        {
            WriteData(header, true);
            WriteData(style, false);
            // The body template receives the filter name as {0} and {2}, the product name as {1}
            // and the long date as {3}. Any other brace in it must be doubled, or string.Format
            // throws and the worker reports error 2.
            WriteData(string.Format(body, this.FilterName, this.EsmProductName, this.FilterName, DateTime.Now.ToLongDateString()), false);
            // The header row is built from columnsReport, which LoadColumns fills here before the
            // data rows use it.
            string columns = " <tr> ";
            LoadColumns();
            foreach (string s in columnsReport)
            {
                columns += "<th>" + s + "</th>\n";
            }
            columns += "</tr>";
            WriteData(columns, false);
        }

        //This method obtains the definition of the for logs other thah the security logs
        //other logs don't have the Source and Eventid in their definition
        private FieldDefinitionExport GetFieldDefinitionOtherLogs(string columnName)
        {
            // Returns the first definition, in Index order, whose ReportColumn equals the caption
            // exactly, or null if there is none.
            FieldDefinitionExport returnValue = null;
            foreach (FieldDefinitionExport fe in listDefinition)
            {
                if (fe.ReportColumn == columnName)
                {
                    returnValue = fe;
                    break;
                }
            }
            return returnValue;
        }

        //This method returns the value stored for the given id in the extended data
        private string GetDataFromExtended(string id, string ext_tags)
        {
            string retValue = "";
            try
            {
                // Values are stored as %@id@value~id~%. For example, id 7 in "%@7@abc~7~%" finds
                // the start at 0 and the end at 7, and Substring(4, 3) gives "abc".
                string startIDExtended = "%@" + id + "@";
                string endIDExtended = "~" + id + "~%";
                // A missing marker gives an empty string. If the end marker comes before the
                // start, Substring throws and the warning path also returns empty.
                if (ext_tags.Contains(startIDExtended) && ext_tags.Contains(endIDExtended))
                {
                    int indexOfStartID = ext_tags.IndexOf(startIDExtended);
                    int indexOfEndID = ext_tags.IndexOf(endIDExtended);
                    retValue = ext_tags.Substring(indexOfStartID + startIDExtended.Length, indexOfEndID - indexOfStartID - startIDExtended.Length);
                }
            }
            catch (Exception exc)
            {
                LANDETROLog.LogWarning("Export Query : Error returning ext_tag data. Reason" + exc.Message);
            }
            return retValue;
        }

        //This method takes all the caption eglements and creates a list in order to show
        //the fields in the right order for the columns
        private void LoadColumns()
        {
            columnsReport = new List<string>();
            foreach (FieldDefinitionExport fieldDef in listDefinition)
            {
                // Keeps the first occurrence of each caption, so the column order follows the
                // lowest Index among the definitions that share it.
                if (!columnsReport.Contains(fieldDef.ReportColumn))
                    columnsReport.Add(fieldDef.ReportColumn);
            }
        }

        //This method checks if the eventid and the source are the same with the defintion or
        //are * and returns that definition
        private FieldDefinitionExport CheckDataDefinition(string columnName, string source, string eventId)
        {
            FieldDefinitionExport returnValue = null;
            foreach (FieldDefinitionExport fe in listDefinition)
            {
                if (fe.ReportColumn == columnName)
                {

                    if (fe.EventId.Trim() == "*" && fe.Source.Trim() == "*")
                    {
                        returnValue = fe;
                        break;
                    }
                    if (fe.EventId.Trim() == "*")
                    {
                        if (string.Compare(fe.Source, source, true) == 0)
                        {
                            returnValue = fe;
                            break;
                        }
                    }
                    if (fe.EventId == eventId)
                    {
                        if (fe.Source == "*" || string.Compare(fe.Source, source) == 0)
                        {
                            returnValue = fe;
                            break;
                        }
                    }
                }
            }
            return returnValue;
        }

        private void backgroundWorkerSaveData_DoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = DoWork();
        }

        private void backgroundWorkerSaveData_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // An exception escaping DoWork shows as error 2. Reading e.Result while e.Error is set
            // would throw, so the error is checked first.
            int retVal = e.Error != null ? 2 : (int)e.Result;
            if (retVal == 0)
            {
                MsgBox.Show(Resources.MsgExpSucces, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // Opens the exported file with the program associated with its extension.
                System.Diagnostics.Process.Start(fileName);
            }
            else if (retVal == 1)
            {
                MsgBox.Show(Resources.MsgExpCount, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (retVal == 2)
            {
                MsgBox.Show(Resources.MsgExpError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (retVal == 3)
            {
                MsgBox.Show(Resources.MsgExpError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (retVal == 4)
            {
                MsgBox.Show("Template doesn't have the correct definition.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else //if the process was canceled
            {
                // Code -1 from a cancelled run lands here, as does any other unlisted code.
                MsgBox.Show(Resources.MsgExpCancel, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            // The worker is no longer busy at this point, so FormClosing lets the dialog close.
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {

        }

        private void backgroundWorkerSaveData_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Runs on the UI thread. Values above the maximum are dropped because assigning them
            // to Value would throw.
            if (e.ProgressPercentage <= progressBar.Maximum)
                //If it exceeds a little don't do anything just make the round with the time
                progressBar.Value = e.ProgressPercentage;
        }
        private void DialogRunExport_FormClosing(object sender, FormClosingEventArgs e)
        {
            // While the worker runs, a close request (such as from the Cancel button, whose
            // DialogResult is Cancel) asks for confirmation. Yes requests cancellation and
            // disables the button. The close is refused either way, and the dialog closes later
            // from RunWorkerCompleted.
            if (btnCancel.Enabled && backgroundWorkerSaveData.IsBusy)
            {
                if (MsgBox.Show(Resources.QstCancelExp, MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                    == DialogResult.Yes)
                {
                    //Cancel the asynchronous operation.

                    if (backgroundWorkerSaveData.IsBusy)
                        backgroundWorkerSaveData.CancelAsync();

                    btnCancel.Enabled = false;
                }

                // Close the Form when the backgroundworker is not busy do it, else cancel
                e.Cancel = true;
                return;
            }
            else if (backgroundWorkerSaveData.IsBusy)
            {
                // Once cancellation has been requested the button is disabled, so further close
                // attempts are refused without asking again.
                e.Cancel = true;
                return;
            }
            e.Cancel = false;
        }

        private void DialogRunExportToHTML_Load(object sender, EventArgs e)
        {
            // Starts the export as soon as the form loads, so all properties must be set before
            // the dialog is shown.
            backgroundWorkerSaveData.RunWorkerAsync();
        }


        //Deserializes the the event attribute ang gets the list with the definitions
        public List<FieldDefinitionExport> DeseralizeTemplateTable()
        {
            // Returns an empty list when the file is missing or deserialization fails, which
            // DoWork reports as code 4.
            List<FieldDefinitionExport> list = new List<FieldDefinitionExport>();
            try
            {
                if (File.Exists(templatePathTable))
                {
                    LANDETROLog.LogInfo("Deserialize Template Table >> ");
                    FileStream fs;
                    XmlSerializer ser = new XmlSerializer(typeof(List<FieldDefinitionExport>));
                    fs = new FileStream(templatePathTable, FileMode.OpenOrCreate);
                    list = (List<FieldDefinitionExport>)ser.Deserialize(fs);
                    fs.Close();
                    LANDETROLog.LogInfo(" << End");
                }
            }
            catch (Exception exc)
            {
                LANDETROLog.LogError(exc.Message);
            }
            return list;
        }

    }
}

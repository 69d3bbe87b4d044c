/*
 * Reads the column layout for one log type from EvtViewerColumns by walking its column cursor,
 * turns each accepted column into a ColumnHeaderItem and returns the list sorted by Index.
 * SaveColumns goes the other way: it moves the same cursor to each item's Id, writes back Index,
 * Width and Visible, and commits everything in one SaveUpdates call. The two SQL Server error log
 * types are read through the normal log type's columns but also admit columns flagged
 * OnlyForExtendedLogs. Both methods log and swallow exceptions: loading then returns null, and
 * saving skips the commit.
 */
using selmcrmi;
using DbStructure = selmcrmi.DbStructure;
using FiltersSettings = selmcrmi.FiltersSettings;

using System;
using System.Collections.Generic;

namespace EventBrowserUtils
{
    public class ColumnsConfiguration
    {

        /// <summary>
        /// Convenience overload that returns every column, filterable or not.
        /// </summary>
        public static List<ColumnHeaderItem> LoadColumns(DbStructure.LogType type)
        {
            return LoadColumns(type, true);
        }

        /// <summary>
        /// With allColumns false, only columns whose Filtrable property is not "0" are returned.
        /// Any exception, such as a non-numeric Index, makes the whole call return null rather than
        /// a partial list.
        /// </summary>
        public static List<ColumnHeaderItem> LoadColumns(DbStructure.LogType type, bool allColumns)
        {
            try
            {
                bool isSqlHistoric = false;

                // These two types have no column set of their own and reuse the normal type's
                // columns. isSqlHistoric records the remapping so that extended-only columns are
                // still admitted for them.
                if ((type == DbStructure.LogType.sqlserver_erroros) || (type == DbStructure.LogType.sqlserver_erroros_el))
                {
                    isSqlHistoric = true;
                    type = DbStructure.LogType.normal;
                }

                EvtViewerColumns evtViewerColumns = new EvtViewerColumns();
                List<ColumnHeaderItem> columnsList = new List<ColumnHeaderItem>();

                // MoveFirstColumn and MoveNextColumn work as a cursor, and an empty id ends the
                // walk, so a type with no columns yields an empty list. GetProperty reads the
                // current column, so every read for a column must happen before MoveNextColumn.
                string id = evtViewerColumns.MoveFirstColumn((int)type);

                while (id != "")
                {
                    ColumnHeaderItem columnItem = new ColumnHeaderItem();
                    // Any value other than "0", even an empty one, counts as filterable, whereas
                    // OnlyForExtendedLogs needs exactly "1".
                    columnItem.Filtrable = (evtViewerColumns.GetProperty("Filtrable") == "0") ? false : true;
                    bool onlyForExtended = (evtViewerColumns.GetProperty("OnlyForExtendedLogs") == "1") ? true : false;

                    // The two tests reduce to allColumns || Filtrable and isSqlHistoric ||
                    // !onlyForExtended. For example, a column with Filtrable "1" and
                    // OnlyForExtendedLogs "1" is dropped for the normal type but kept for
                    // sqlserver_erroros.
                    if (allColumns || (!allColumns && columnItem.Filtrable))
                    {
                        if (isSqlHistoric || (!isSqlHistoric && !onlyForExtended))
                        {
                            columnItem.Id = id;
                            // int.Parse throws on an empty or non-numeric Index or Width, which
                            // sends the whole load into the catch.
                            columnItem.Index = int.Parse(evtViewerColumns.GetProperty("Index"));
                            columnItem.FieldName = evtViewerColumns.GetProperty("FieldName");
                            columnItem.SqlFieldName = evtViewerColumns.GetProperty("SqlFieldName");
                            columnItem.AlternativeSqlFieldName = evtViewerColumns.GetProperty("AlternativeSqlFieldName");
                            columnItem.Visible = (evtViewerColumns.GetProperty("Visible") == "1") ? true : false;
                            columnItem.Width = int.Parse(evtViewerColumns.GetProperty("Width"));
                            columnItem.OrderByField = evtViewerColumns.GetProperty("OrderByField");
                            string fldType = evtViewerColumns.GetProperty("FieldType");
                            // An empty FieldType defaults to String. Otherwise the number is cast
                            // to the enum unchecked, so an undefined number is kept as it is.
                            columnItem.FieldType = (FiltersSettings.FieldType)((string.IsNullOrEmpty(fldType)) ? (int)FiltersSettings.FieldType.String : int.Parse(fldType));
                            columnItem.IsExtended = (evtViewerColumns.GetProperty("IsExtended") == "1") ? true : false;
                            columnsList.Add(columnItem);
                        }
                    }
                    id = evtViewerColumns.MoveNextColumn();
                }

                // List.Sort is not stable, so columns that share an Index may come out in either
                // order.
                columnsList.Sort(CompareColumnHeaders);
                return columnsList;
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Exception: {0}", ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Only Index, Width and Visible are persisted; other properties changed on the items are
        /// not written. type goes to MoveToColumnById unchanged, without the SQL Server error type
        /// remapping that LoadColumns applies.
        /// </summary>
        public static void SaveColumns(DbStructure.LogType type, List<ColumnHeaderItem> columnsList)
        {

            try
            {
                EvtViewerColumns evtViewerColumns = new EvtViewerColumns();

                foreach (ColumnHeaderItem ci in columnsList)
                {
                    evtViewerColumns.MoveToColumnById((int)type, ci.Id);
                    evtViewerColumns.SetProperty("Index", ci.Index.ToString());
                    evtViewerColumns.SetProperty("Width", ci.Width.ToString());
                    evtViewerColumns.SetProperty("Visible", (ci.Visible) ? "1" : "0");
                }
                // Updates are committed once after the loop, so an exception inside the loop means
                // nothing is committed and the error is only logged.
                evtViewerColumns.SaveUpdates();
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Exception: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Orders columns by ascending Index; for example, Index 2 against Index 5 gives -1.
        /// </summary>
        private static int CompareColumnHeaders(ColumnHeaderItem x, ColumnHeaderItem y)
        {
            if (x.Index < y.Index)
            {
                return -1;
            }
            else if (x.Index == y.Index)
            {
                return 0;
            }
            
            return 1;
        }
    }

    /// <summary>
    /// Property holder filled by LoadColumns. Its Id is the key SaveColumns uses to find the column
    /// again in EvtViewerColumns.
    /// </summary>
    public class ColumnHeaderItem
    {

        private string id;
        private string fieldName;
        private string sqlFieldName;
        private string alternativeSqlFieldName;
        private bool visible;
        private int index;
        private int width;
        private FiltersSettings.FieldType fieldType;

        private bool filtrable;
        private string orderByField;

        private bool isExtended;

        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        public string FieldName
        {
            get { return fieldName; }
            set { fieldName = value; }
        }

        public string SqlFieldName
        {
            get { return sqlFieldName; }
            set { sqlFieldName = value; }
        }

        public string AlternativeSqlFieldName
        {
            get { return alternativeSqlFieldName; }
            set { alternativeSqlFieldName = value; }
        }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; }
        }

        public int Index
        {
            get { return index; }
            set { index = value; }
        }

        public int Width
        {
            get { return width; }
            set { width = value; }
        }

        public FiltersSettings.FieldType FieldType
        {
            get { return fieldType; }
            set { fieldType = value; }
        }

        public bool Filtrable
        {
            get { return filtrable; }
            set { filtrable = value; }
        }

        public string OrderByField
        {
            get { return orderByField; }
            set { orderByField = value; }
        }

        public bool IsExtended
        {
            get { return isExtended; }
            set { isExtended = value; }
        }

        /// <summary>
        /// The string form of an item is its FieldName, so anything that displays items through
        /// ToString shows the field name.
        /// </summary>
        public override string ToString()
        {
            return FieldName;
        }
    }
}

/*
 * Helper methods for filters: copy a Filter together with its lines, turn a list of filter lines
 * into a SQL condition string, renumber filters, and pass query add, update, delete and name
 * checks through to FiltersSettings. The copy methods stand on their own, while AddNewQuery must
 * compute the next index before it stores the filter. GetFieldType reads a column's type from the
 * table definition of a log type.
 */
using System;
using System.Collections.Generic;
using System.Text;
using selmcrmi.FiltersSettings;
using selmcrmi.DbStructure;
using DbStructure = selmcrmi.DbStructure;

namespace EventBrowserUtils
{
    public class FiltersUtils
    {
        /// <summary>
        /// Every member is static, so this constructor sets up no state.
        /// </summary>
        public FiltersUtils()
        {
        }

        //Clone a filter
        public static Filter CloneFilter(Filter filter)
        {
            // Each scalar property is assigned directly, while the lines are rebuilt through
            // CloneFilterLine, so the clone's list holds new FilterLine objects rather than the
            // source's.
            Filter cloneFilter = new Filter();
           cloneFilter.Color = filter.Color;
           cloneFilter.Description = filter.Description;
           cloneFilter.ParentId = filter.ParentId;
           cloneFilter.Id = filter.Id;
           cloneFilter.Index = filter.Index;
           cloneFilter.IsColor = filter.IsColor;
           cloneFilter.IsRule = filter.IsRule;
           cloneFilter.IsViewer = filter.IsViewer;
           cloneFilter.Name = filter.Name;
           // Clearing first means the clone holds only the copied lines, whatever the new Filter
           // starts with.
           cloneFilter.Lines.Lines.Clear();
           for (int i = 0; i < filter.Lines.Lines.Count; i++)
           {
               FilterLine filterLine = filter.Lines.Lines[i];
               cloneFilter.Lines.Lines.Add(CloneFilterLine(filterLine));
           }
            return cloneFilter;
        }

        public static FilterLine CloneFilterLine(FilterLine fitlerLine)
        {
            // Each property is assigned across to a new FilterLine, including Id and IdFilter, so
            // the copy still points at the same filter and keeps the same line id.
            FilterLine cloneFitlerLine = new FilterLine();
            cloneFitlerLine.ClosedBracketsCount = fitlerLine.ClosedBracketsCount;
            cloneFitlerLine.DisplayValue = fitlerLine.DisplayValue;
            cloneFitlerLine.ExtendedFieldName = fitlerLine.ExtendedFieldName;
            cloneFitlerLine.FieldName = fitlerLine.FieldName;
            cloneFitlerLine.FieldOperator = fitlerLine.FieldOperator;
            cloneFitlerLine.FieldType = fitlerLine.FieldType;
            cloneFitlerLine.Id = fitlerLine.Id;
            cloneFitlerLine.IdFilter = fitlerLine.IdFilter;
            cloneFitlerLine.Index = fitlerLine.Index;
            cloneFitlerLine.IsExtended = fitlerLine.IsExtended;
            cloneFitlerLine.LineLinkOperator = fitlerLine.LineLinkOperator;
            cloneFitlerLine.NotOperator = fitlerLine.NotOperator;
            cloneFitlerLine.OpenBracketsCount = fitlerLine.OpenBracketsCount;
            cloneFitlerLine.SqlFieldName = fitlerLine.SqlFieldName;
            cloneFitlerLine.Value = fitlerLine.Value;
            return cloneFitlerLine;
        }
	
        public static string ConvertFilterLinesToSQL(List<FilterLine> filterLines)
        {        
            string fullString="";

            try
            {
                // The converter works on a FilterLineCollection, so the lines are placed into a
                // new one; the same FilterLine objects are inserted, not clones.
                FilterLineCollection collection = new FilterLineCollection();
                collection.Lines.InsertRange(0, filterLines);
                

                // Init has to run before Convert. Convert(false) fills SqlConditions, which may
                // come back null; a null result is treated as an empty condition.
                DbEngineBase.FilterConverter fc = new DbEngineBase.FilterConverter();
                fc.Init(collection);
                fc.Convert(false);
                
                fullString = fc.SqlConditions==null?"":fc.SqlConditions;
                // Any NUL characters in the converted text are turned into %, the SQL LIKE
                // wildcard.
                fullString = fullString.Replace("\0", "%");
            }
            catch (Exception ex)
            {
                // On any exception, the message is logged and the string built so far is returned.
                // That string is empty when conversion failed before SqlConditions was read.
                LANDETROLog.LogError("Exception: {0}", ex.Message);
            }             

            return fullString;
        }

        //recalculate new index for each color filter
        //since in the database filters are listed in ANSI order (if you have 10 filters you will have 
        //color_filter1, color_filter10, color_filter2, etc.)
        //therefore we must recalculate the indexes before we save the filters (first item will get index=1, second item will get
        //index=2, etc.)
        public static List<Filter> RedoFiltersIndexes(List<Filter> colorFilters)
        {
            // Renumbers in list order and in place, so three filters get indexes 1, 2 and 3. The
            // same list object is returned, and an empty list comes back unchanged.
            for (int i = 0; i < colorFilters.Count; i++)
            {
                colorFilters[i].Index = i + 1;
            }

            return colorFilters;
        }

        public static void AddNewQuery(Filter filter, DbStructure.LogType logType, bool topLevel)
        {
            // Top-level queries are numbered within their log type and parent, and other queries
            // within their parent alone. Either way the new index is the current maximum plus one,
            // so a maximum of 4 gives 5.
            if (topLevel == true)
            {
                filter.Index = FiltersSettings.GetMaxIndexForTLQuery(logType, filter.ParentId) + 1;
                
            }
            else
            {
                filter.Index = FiltersSettings.GetMaxIndexForQuery(filter.ParentId) + 1;
            }

            // The index has to be set before this call so that it is stored with the filter.
            FiltersSettings.AddQueryFilter(filter, logType, topLevel, filter.ParentId);
        }

        public static void UpdateQuery(Filter filter)
        {
            FiltersSettings.UpdateFilter(filter);
        }

        public static void DeleteQuery(Filter filter)
        {
            FiltersSettings.DeleteFilter(filter);
        }

        public static FieldType GetFieldType(DbStructure.LogType logType, string sqlFieldName)
        {
            TableDefinition tableDef = DbStructure.DbStructureInfo.GetTableDefinition(logType);
            // Columns are looked up by SQL name. A name that is not in the table definition is
            // treated as Text.
            if (tableDef.ColumnsNameHash.Contains(sqlFieldName))
            {
                ColumnDefinition columnDef = (ColumnDefinition)tableDef.ColumnsNameHash[sqlFieldName];
                return columnDef.FieldType;

            }
            return FieldType.Text;
        }

        public static bool ExistsFilterName(Guid parentId, string filterName)
        {
            return FiltersSettings.CheckIfQueryExists(parentId, filterName);
        }
    }
}

using System;

namespace EventBrowserUtils.UI.Dialogs
{
    /// <summary>
    /// One field definition of an HTML report template (tableDefinition.xml, XmlSerializer):
    /// which event field (ColumnId / ColumnName, FieldType as (int)FieldType, IsExtended) fills
    /// report column ReportColumn for events with EventId and Source ("*" = any); Index orders
    /// the report columns.
    /// </summary>
    public class FieldDefinitionExport
    {
        public string ReportColumn { get; set; }
        public int Index { get; set; }
        public string EventId { get; set; }
        public string Source { get; set; }
        public string ColumnId { get; set; }
        public string ColumnName { get; set; }
        public string ColumnHeaderName { get; set; }
        public int FieldType { get; set; }
        public bool IsExtended { get; set; }
    }
}

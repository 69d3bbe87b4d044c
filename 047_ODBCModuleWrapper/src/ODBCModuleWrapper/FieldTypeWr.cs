namespace ODBCModuleWrapper
{
    /// <summary>
    /// The member order sets the numeric values that are passed to the field accessors.
    /// </summary>
    public enum FieldTypeWr
    {
        ftBookmark,

        ftInteger,

        ftDouble,

        ftDate,

        ftTime,

        ftTimeStamp,

        ftString,

        ftNumber,

        ftInt64
    };
}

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

        ftInt64,

        // Names monitorop's DbWriter uses; same values as their ft* members.
        Integer = ftInteger,

        String = ftString,

        DateTime = ftTimeStamp
    };
}

namespace EventBrowserUtils.Formatting
{
    /// <summary>
    /// Lets callers ask, by field name, whether a field holds string data.
    /// </summary>
    public interface IStringField
    {
        /// <summary>
        /// Determines whether the specified field name is string field.
        /// </summary>
        /// <param name="fieldName">Name of the field.</param>
        /// <returns>
        /// 	<c>true</c> if the specified field is string field; otherwise, <c>false</c>.
        /// </returns>
        bool IsStringField(string fieldName);
    }
}

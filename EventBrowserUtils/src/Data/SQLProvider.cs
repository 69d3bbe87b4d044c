/*
 * Holds a fixed pair of SQL strings, a row-count query and a data query, and exposes them
 * read-only through ISQLProvider.
 */
namespace EventBrowserUtils.Data
{
    public class SQLProvider : ISQLProvider
    {
        string commandText;
        string countCommand;

        /// <summary>
        /// The count command comes first.
        /// </summary>
        public SQLProvider(string countCommand, string commandText)
        {
            this.countCommand = countCommand;
            this.commandText = commandText;
        }

        public string CommandText
        {
            get { return commandText; }
        }

        public string CountCommand
        {
            get { return countCommand; }
        }
    }

    
}

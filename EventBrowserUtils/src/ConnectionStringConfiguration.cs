/*
 * Builds a SQL Server connection string with SqlConnectionStringBuilder from a server, a database,
 * and either integrated security or a user name and password; the constructor used decides which.
 * The parameterless constructor leaves the server empty, and ConnectionString then falls back to
 * LoadDefaultConnectionString, which returns an empty string.
 */
using System.Data.SqlClient;

namespace EventBrowserUtils
{
    public class ConnectionStringConfiguration
    {
        private string server;
        private string databaseName;
        private bool useNTAuthentication;
        private string user;
        private string password;

        public ConnectionStringConfiguration()
        {
            server = "";
        }

        /// <summary>
        /// This form selects integrated security, and user and password stay null.
        /// </summary>
        public ConnectionStringConfiguration(string server, string databaseName)
        {
            this.server = server;
            this.databaseName = databaseName;
            this.useNTAuthentication = true;
        }

        public ConnectionStringConfiguration(string server, string databaseName, string user, string password)
        {
            this.server = server;
            this.databaseName = databaseName;
            this.useNTAuthentication = false;
            this.user = user;
            this.password = password;
        }

        public string ConnectionString
        {
            get
            {
                // A null server passed to a constructor makes this Length check throw a
                // NullReferenceException.
                if (server.Length > 0)
                {
                    return BuildConnectionString();
                }
                else
                {
                    return LoadDefaultConnectionString();
                }
            }
        }

        string BuildConnectionString()
        {
            SqlConnectionStringBuilder cs = new SqlConnectionStringBuilder();
            cs["Data Source"] = server;
            cs["Initial Catalog"] = databaseName;
            if (useNTAuthentication)
            {
                cs["Integrated Security"] = "True";
            }
            else
            {
                // For SQL authentication, Persist Security Info True keeps the password in the
                // connection's ConnectionString after it is opened.
                cs["Persist Security Info"] = "True";
                cs["User ID"] = user;
                cs["Password"] = password;
            }
            return cs.ConnectionString;
        }

        /// <summary>
        /// Always returns an empty string, so a configuration without a server produces an empty
        /// connection string.
        /// </summary>
        string LoadDefaultConnectionString()
        {
            return "";
        }

    }
}

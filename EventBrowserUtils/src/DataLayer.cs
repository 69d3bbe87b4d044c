/*
 * Runs SQL Server queries over a SqlConnection it creates and owns, taking the SQL text from an
 * ISQLProvider. GetCount runs the count query as a scalar, and the GetData overloads fill a new
 * DataTable. The command or adapter of the running query is kept in a field so that CancelCommand,
 * called while that query runs, can cancel it. The cancel flags then let the catch blocks log a
 * user cancel instead of an error.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace EventBrowserUtils 
{
    public class DataLayer 
    {       
        int commandTimeout;
        /// <summary>
        /// Hold the adapter or command of the running query so CancelCommand can reach it; each is
        /// set back to null once its query finishes without error.
        /// </summary>
        SqlDataAdapter adapter;
        SqlCommand command;
        /// <summary>
        /// Set by CancelCommand before it cancels an adapter query; the GetData catch blocks read
        /// it to tell a cancel from a failure, then reset it.
        /// </summary>
        public bool IsCancel = false;
        SqlConnection connection;
        ISQLProvider sql;
        bool connectionIsActive;

        /// <summary>
        /// Leaves the connection string unset; assign ConnectionString before calling GetCount or
        /// GetData.
        /// </summary>
        public DataLayer(ISQLProvider sql) 
        {
            connection = new SqlConnection();
            this.sql = sql;
        }

        public DataLayer(ISQLProvider sql, string connectinString) 
        {
            connection = new SqlConnection();
            ConnectionString = connectinString;
            this.sql = sql;
        }

        public DataLayer(string commandText, string connectinString) 
        {
            connection = new SqlConnection();
            ConnectionString = connectinString;
            // The count command is empty here, so only the data query has real SQL behind it.
            sql = new Data.SQLProvider("", commandText);
        }

        public DataLayer(string countCommand, string commandText, string connectinString) 
        {
            connection = new SqlConnection();
            ConnectionString = connectinString;
            sql = new Data.SQLProvider(countCommand, commandText);
        }

        public string ConnectionString 
        {
            set 
            {
                // A value is taken only while the connection is closed; otherwise the assignment
                // is dropped without notice.
                if(connection.State == ConnectionState.Closed) 
                {
                    connection.ConnectionString = value;
                }
            }
            get 
            {
                return connection.ConnectionString;
            }
        }

        public ISQLProvider SQLProvider 
        {                        
            set 
            {                
                sql = value;
            }
            get 
            {
                return sql;           
            }
        }

        public bool ConnectionIsActive 
        {
            set 
            {
                connectionIsActive = value;
            }            
            get 
            {
                return connectionIsActive;
            }
        }

        /// <summary>
        /// Starts true; GetCount sets it false before running and CancelCommand sets it true before
        /// cancelling, so the catch can tell a cancel from an error.
        /// </summary>
        public bool IsCountCanceled = true;

        /// <summary>
        /// Returns the count as an int, or -1 when the query fails, is cancelled, or yields
        /// something other than an int.
        /// </summary>
        public int GetCount() 
        {
            int total = -1;
            try 
            {
                IsCountCanceled = false;
                connectionIsActive = true;
            
                LANDETROLog.LogInfo(">> " + sql.CountCommand);
              
                command = new SqlCommand( sql.CountCommand, connection);
                command.CommandTimeout = commandTimeout;
                connection.Open();
                // The direct cast throws on a null or non-int scalar, which lands in the catch and
                // leaves total at -1.
                total = (int)command.ExecuteScalar();
                command = null;
                LANDETROLog.LogInfo("<< " + total);
            }
            catch(Exception e) 
            {
                if(IsCountCanceled)
                {
                    LANDETROLog.LogInfo("The current running query was canceled by the user.");
                }
                else
                {
                    connectionIsActive = false;
                    LANDETROLog.LogError("Exception occurred while getting the record count: {0}", e.Message);
                }
            }
            finally 
            {
                // Closes only when Open succeeded, so a failed Open does not throw again here.
                if(connection.State == ConnectionState.Open)
                    connection.Close();
            }
            return total;        
        }
    
        /// <summary>
        /// Returns null on failure or cancel. The connection is not opened here:
        /// SqlDataAdapter.Fill opens a closed connection itself and closes it again afterwards.
        /// </summary>
        public DataTable GetData() 
        {
            try
            {
                connectionIsActive = true;  
                DataTable data = new DataTable();
                LANDETROLog.LogInfo(">> " + sql.CommandText);
                adapter = new SqlDataAdapter(sql.CommandText, connection);                
                adapter.SelectCommand.CommandTimeout = commandTimeout;
                adapter.Fill(data);
                LANDETROLog.LogInfo("<< ");
                adapter = null;            
                return data;
            }
            catch(Exception e) 
            {
                if(!IsCancel)
                {
                    connectionIsActive = false;
                    LANDETROLog.LogError("Exception occurred while executing the command \"{0}\": {1}", sql.CommandText, e.Message);
                }
                else
                {
                    LANDETROLog.LogInfo("The current running query was canceled by the user.");
                    IsCancel = false;
                }
            }
            return null;
        }
    
        /// <summary>
        /// Runs the given text instead of the provider's command text and otherwise behaves like
        /// GetData().
        /// </summary>
        public DataTable GetData(string commandText) 
        {
            try
            {
                connectionIsActive = true;  
                DataTable data = new DataTable();
                LANDETROLog.LogInfo(">> " + commandText);
                adapter = new SqlDataAdapter(commandText, connection);                
                adapter.SelectCommand.CommandTimeout = commandTimeout;
                adapter.Fill(data);
                LANDETROLog.LogInfo("<< ");
                adapter = null;            
                return data;
            }
            catch(Exception e) 
            {
                if(!IsCancel)
                {
                    connectionIsActive = false;
                    LANDETROLog.LogError("Exception occurred while executing the command \"{0}\": {1}", commandText, e.Message);
                }
                else
                {
                    LANDETROLog.LogInfo("The current running query was canceled by the user.");
                    IsCancel = false;
                }
            }
            return null;
        }


        /// <summary>
        /// Cancels whichever of the count command and the adapter is still held. Each flag is set
        /// before Cancel so that the catch of the interrupted query already sees it.
        /// </summary>
        public void CancelCommand() 
        {
              
            if(command != null) 
            {
                try 
                {
                    IsCountCanceled = true;
                    command.Cancel();                                        
                }
                catch(System.Data.SqlClient.SqlException e) 
                {                    
                    LANDETROLog.LogError("Exception occurred while stopping command. Message : {0}", e.Message);
                }
            }

            if(adapter != null) 
            {
                try 
                {
                    IsCancel = true;
                    adapter.SelectCommand.Cancel();
                }
                catch(System.Data.SqlClient.SqlException e) 
                {                    
                    LANDETROLog.LogError("Exception occurred while stopping command. Message : {0}", e.Message);
                }
            }
        }
    }

    
}

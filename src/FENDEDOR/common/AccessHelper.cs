using System;
using System.Configuration;
using System.Data;
using System.Data.OleDb;
using System.Collections;
using FENDEDOR.sqlLogic;
using System.Web;

namespace FENDEDOR.common
{
    /// <summary>
    /// The helper class to retrieve data from database.
    /// </summary>
    public static class AccessHelper
    {
        /// <summary>
        /// The database connection string.
        /// </summary>
        public static readonly string connectionString = Convert.ToString(ConfigurationManager.ConnectionStrings["BYYHDB"]);

        #region 执行Access语句 方法

        /// <summary>
        /// Execute OleDbCommand (not return any resultset) on a new connection.
        /// </summary>
        /// <param name="cmdSQLID">A Command SQL ID</param>
        /// <param name="paramsTable">Parameters</param>
        /// <returns>An int representing the number of rows affected by the command.</returns>
        public static int ExecuteNonQuery(string cmdSQLID, SortHashtable paramsTable)
        {
            // Create a command to execute
            OleDbCommand cmd = new OleDbCommand();

            // Each call opens and disposes its own connection, so two calls never share a
            // transaction.
            using (OleDbConnection conn = new OleDbConnection(connectionString))
            {
                // The parameter table is passed in so the text can match the keys present. Callers
                // add some keys only when non-empty.
                string cmdSQL = SqlLogicCommon.GetSQLBySqlID(cmdSQLID, paramsTable);

                // Open the connection, 
                PrepareCommand(cmd, conn, null, cmdSQL, paramsTable);

                // Finally, execute the command with parameters.
                int val = cmd.ExecuteNonQuery();
                // Parameters are detached from the command so they are not reused.
                cmd.Parameters.Clear();
                return val;
            }
        }

        /// <summary>
        /// Execute OleDbCommand (not return any result set) with the specified OleDbTransaction.
        /// </summary>
        /// <param name="trans">A valid OleDbTransaction object</param>
        /// <param name="cmdSQLID">A Command SQL ID</param>
        /// <param name="paramsTable">Parameters</param>
        /// <returns>An int representing the number of rows affected by the command</returns>
        public static int ExecuteNonQuery(OleDbTransaction trans, string cmdSQLID, SortHashtable paramsTable)
        {
            // The caller owns the transaction and its connection. This method neither opens a new
            // connection nor closes it. A null trans fails on trans.Connection.
            OleDbCommand cmd = new OleDbCommand();

            string cmdSQL = SqlLogicCommon.GetSQLBySqlID(cmdSQLID, paramsTable);

            // Open the connection, 
            PrepareCommand(cmd, trans.Connection, trans, cmdSQL, paramsTable);

            // Finally, execute the command with parameters.
            int val = cmd.ExecuteNonQuery();
            cmd.Parameters.Clear();
            return val;
        }
        #endregion

        #region 执行Access语句 方法

        /// <summary>
        /// Execute OleDbCommand that returns a DataSet against the database specified 
        /// in the connection string using the provided parameters.
        /// </summary>
        /// <param name="cmdSQLID">A Command SQL ID</param>
        /// <param name="paramsTable">Parameters</param>
        /// <returns>A DataSet holding the result</returns>
        public static DataSet ExecuteDataSet(string cmdSQLID, SortHashtable paramsTable)
        {
            OleDbCommand cmd = new OleDbCommand();

            using (OleDbConnection conn = new OleDbConnection(connectionString))
            {
                // The statement text is chosen by ID together with the keys actually present.
                string cmdSQL = SqlLogicCommon.GetSQLBySqlID(cmdSQLID, paramsTable);

                // Create the command and set its properties
                PrepareCommand(cmd, conn, null, cmdSQL, paramsTable);

                // The connection is already open, so Fill leaves it open. The using block closes
                // it.
                OleDbDataAdapter adapter = new OleDbDataAdapter(cmd);

                DataSet ds = new DataSet();
                try
                {
                    adapter.Fill(ds);
                    cmd.Parameters.Clear();
                    return ds;
                }
                catch
                {
                    // Closes before rethrowing so a failed fill does not hold the connection until
                    // disposal.
                    conn.Close();
                    throw;
                }
            }
        }

        #endregion

        #region private utility methods & constructors

        /// <summary>
        /// Prepare a command for execution
        /// </summary>
        /// <param name="cmd">OleDbCommand object</param>
        /// <param name="conn">OleDbConnection object</param>
        /// <param name="trans">OleDbTransaction object</param>
        /// <param name="cmdSQL">Command SQL string</param>
        /// <param name="paramsTable">Parameters for the SQL</param>
        private static void PrepareCommand(OleDbCommand cmd, OleDbConnection conn, OleDbTransaction trans, string cmdSQL, SortHashtable paramsTable)
        {
            // Opens only when needed, so a transaction's already-open connection is reused as is.
            if (conn.State != ConnectionState.Open)
                conn.Open();

            cmd.Connection = conn;

            cmd.CommandText = cmdSQL;

            //take an action if transaction is not null.
            if (trans != null)
                cmd.Transaction = trans;

            cmd.CommandType = CommandType.Text;

            if (paramsTable != null)
            {
                OleDbParameter param;

                // OLE DB binds text-command parameters by position, not by name. The order of Keys
                // must match the placeholder order in the SQL, which is why SortHashtable keeps
                // insertion order.
                foreach (string key in paramsTable.Keys)
                {
                    param = null;

                    // A null value is sent as DBNull. An empty string stays an empty string, not
                    // NULL.
                    if (paramsTable[key] == null)
                    {
                        param = new OleDbParameter("@" + key, System.DBNull.Value);
                    }
                    else
                    {
                        param = new OleDbParameter("@" + key, paramsTable[key]);
                    }
                    cmd.Parameters.Add(param);
                }
            }
        }
        #endregion

        private static string GetCheckSql(string sql, Hashtable paramsTable)
        {
            if (paramsTable == null) return sql;
            Hashtable cloneParamsTable = (Hashtable)paramsTable.Clone();
            foreach (DictionaryEntry de in cloneParamsTable)
            {
                if (de.Value == null)
                    sql = sql.Replace("@" + de.Key, "NULL");
                else if (string.IsNullOrEmpty(Convert.ToString(de.Value)))
                    sql = sql.Replace("@" + de.Key, "''");
                else
                    sql = sql.Replace("@" + de.Key, "'" + Convert.ToString(de.Value).Replace("'", "''") + "'");
            }
            return sql;
        }
    }

}

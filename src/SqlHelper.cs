/*
 * Runs SQL text or stored procedures against SQL Server. Each call opens its own connection and
 * disposes it before returning, so callers pass only a connection string.
 */
using System.Data;
using System.Data.SqlClient;

namespace POS
{
    /// <summary>
    /// SQL Server 数据访问
    /// </summary>
    public static class SqlHelper
    {
        public static DataSet ExecuteDataset(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            using (SqlConnection conn = new SqlConnection(connectionString))
            using (SqlCommand cmd = new SqlCommand(commandText, conn))
            {
                cmd.CommandType = commandType;
                // 600 seconds (ten minutes) replaces the 30-second default, so long-running
                // procedures and reports are not cut off.
                cmd.CommandTimeout = 600;
                if (commandParameters != null)
                    cmd.Parameters.AddRange(commandParameters);
                DataSet ds = new DataSet();
                using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                {
                    // Fill opens the closed connection itself and closes it again afterwards, so
                    // no Open call is needed here, unlike in ExecuteScalar.
                    da.Fill(ds);
                }
                // Detaching the parameters lets the same SqlParameter objects be added to another
                // command. A parameter that is still in one collection cannot be added to a
                // second.
                cmd.Parameters.Clear();
                return ds;
            }
        }

        public static object ExecuteScalar(string connectionString, CommandType commandType, string commandText)
        {
            using (SqlConnection conn = new SqlConnection(connectionString))
            using (SqlCommand cmd = new SqlCommand(commandText, conn))
            {
                cmd.CommandType = commandType;
                cmd.CommandTimeout = 600;
                conn.Open();
                // Returns the first column of the first row, or null when the result has no rows.
                return cmd.ExecuteScalar();
            }
        }
    }
}

/*
 * The Execute methods each open a new ODBC connection and dispose it before returning, so no
 * transaction spans two calls. GetConnection, by contrast, hands an already opened connection to
 * its caller, who must dispose it. CreateCommand binds args by position, which is why SaveEntity
 * orders the column values before the key.
 */
using System.Data;
using System.Data.Odbc;
using VelveTia.Common;

namespace VelveTia.Dal
{
    /// <summary>
    /// Database access over ODBC with the install's connection string. Values are passed as positional '?' parameters.
    /// </summary>
    public static class DbHelper
    {
        public static OdbcConnection GetConnection()
        {
            OdbcConnection conn = new OdbcConnection(Utility.GetConnectionString());
            conn.Open();
            return conn;
        }

        internal static OdbcCommand CreateCommand(OdbcConnection conn, string sql, object[] args)
        {
            OdbcCommand cmd = new OdbcCommand(sql, conn);
            if (args != null)
            {
                foreach (object arg in args)
                {
                    // A null arg becomes DBNull so that it binds as SQL NULL. AddWithValue infers
                    // the ODBC type from the value's .NET type.
                    cmd.Parameters.AddWithValue("?", arg ?? System.DBNull.Value);
                }
            }
            return cmd;
        }

        public static int ExecuteNonQuery(string sql, params object[] args)
        {
            using (OdbcConnection conn = GetConnection())
            using (OdbcCommand cmd = CreateCommand(conn, sql, args))
            {
                return cmd.ExecuteNonQuery();
            }
        }

        public static object ExecuteScalar(string sql, params object[] args)
        {
            using (OdbcConnection conn = GetConnection())
            using (OdbcCommand cmd = CreateCommand(conn, sql, args))
            {
                return cmd.ExecuteScalar();
            }
        }

        public static DataTable ExecuteDataTable(string sql, params object[] args)
        {
            using (OdbcConnection conn = GetConnection())
            using (OdbcCommand cmd = CreateCommand(conn, sql, args))
            using (OdbcDataAdapter adapter = new OdbcDataAdapter(cmd))
            {
                DataTable table = new DataTable();
                // Fill reads every row into memory before the connection closes, so the returned
                // table is still usable after disposal.
                adapter.Fill(table);
                return table;
            }
        }
    }
}

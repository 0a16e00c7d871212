/*
 * Reads table names, column names and the values of one column from three kinds of database: SQL
 * Server through SqlClient, MySQL through ODBC, and Access through the Jet OLE DB provider. Each
 * backend has three public methods that form a chain: list the tables, list the columns of one
 * chosen table, then select every value of one chosen column as strings. The SQL Server and MySQL
 * methods build their connections from ConnectionString, while the Access methods use
 * AccessFilePath instead, so the matching property has to be set before the first call. Nearly
 * every method returns null on any exception, so null means failure and an empty list means no
 * rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.OleDb;
using System.Data;

using System.Data.Odbc;
using System.Data.SqlClient;

namespace VelveTia.UserInfoImport
{
    /// <summary>
    /// Holds one connection field per backend. Each query method puts a new connection in its
    /// backend's field, opens it, reads, and closes it in a finally block, so no connection stays
    /// open between calls. Because of this, two calls on the same instance at once would overwrite
    /// each other's connection.
    /// </summary>
    class DataBaseImport
    {
        private OleDbConnection accessCon;
        private SqlConnection msSqlCon;
        private OdbcConnection mySqlCon;
        private string accessFilePath;

        /// <summary>
        /// Used by both the SQL Server and the MySQL (ODBC) connections, so its format has to suit
        /// whichever backend is being queried at the time.
        /// </summary>
        private string connectionString;
        public string ConnectionString
        {
            get { return connectionString; }
            set { connectionString = value; }
        }

        public string AccessFilePath
        {
            get { return accessFilePath; }
            set { accessFilePath = value; }
        }

        /// <summary>
        /// Wraps an identifier in the given delimiters, doubling any closing delimiter inside it.
        /// </summary>
        private static string QuoteName(string name, char open, char close)
        {
            if (name == null)
            {
                return null;
            }

            // Doubling the closing delimiter keeps it inside the identifier. For example, name
            // "a]b" with '[' and ']' becomes "[a]]b]", and "Users" becomes "[Users]". Null passes
            // through as null.
            return open + name.Replace(close.ToString(), new string(close, 2)) + close;
        }

        //MsSql
        #region private SqlConnection GetMsSqlConnection()
        /// <summary>
        /// Get MsSql Connection
        /// </summary>
        /// <returns></returns>
        private SqlConnection GetMsSqlConnection()
        {
            // Returns a new connection that is not open yet. Each caller opens it and closes it
            // again in its own finally block.
            return new SqlConnection(connectionString);
        }
        #endregion

        #region public List<string> GetMsSqlTable()
        /// <summary>
        /// 获取数据库中所有表的名称
        /// </summary>
        /// <returns>returns tables name list collection</returns>
        public List<string> GetMsSqlTable()
        {
            try
            {
                List<string> tableList = new List<string>();

                msSqlCon = GetMsSqlConnection();

                // In sysobjects, xtype 'u' selects user tables. The dtproperties table is left out
                // by name even though it is listed among them.
                string sqlStr = "select name from dbo.sysobjects where xtype='u' and " +
                                "(not name LIKE 'dtproperties')";

                SqlCommand cmd = new SqlCommand(sqlStr, msSqlCon);

                msSqlCon.Open();

                SqlDataReader reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    tableList.Add(reader["name"].ToString());
                }

                reader.Close();

                return tableList;
            }
            catch (Exception)
            {
                // Any failure, from connecting to reading, comes back as null rather than as an
                // exception.
                return null;
            }
            finally
            {
                if (msSqlCon != null)
                {
                    msSqlCon.Close();
                }
            }
        }
        #endregion

        #region public List<string> GetMsSqlTableColumn(string tableName)
        /// <summary>
        /// Gets the table column.
        /// </summary>
        /// <param name="tableName">Name of the table.</param>
        /// <returns></returns>
        public List<string> GetMsSqlTableColumn(string tableName)
        {
            try
            {
                List<string> columnList = new List<string>();

                msSqlCon = GetMsSqlConnection();
                msSqlCon.Open();
                // object_name(id) turns each syscolumns row's owning object id into a name, which
                // is compared with the parameter. This returns the columns of every object that
                // has that name.
                string sqlStr = "select name from syscolumns " +
                                "where object_name(id)=@tableName";

                SqlCommand cmd = new SqlCommand(sqlStr, msSqlCon);
                // A null name is sent as DBNull.Value, because a SqlClient parameter whose value
                // is null counts as not supplied and makes the command fail.
                cmd.Parameters.AddWithValue("@tableName", (object)tableName ?? DBNull.Value);
                SqlDataReader reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    columnList.Add(reader[0].ToString());
                }

                reader.Close();

                return columnList;
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                if (msSqlCon != null)
                {
                    msSqlCon.Close();
                }
            }
        }
        #endregion

        #region public List<string> SelectDataFrmMsSql(string colName, string tableName)
        /// <summary>
        /// Selects the data from ms SQL.
        /// </summary>
        /// <param name="colName">Name of the col.</param>
        /// <param name="tableName">Name of the table.</param>
        /// <returns></returns>
        public List<string> SelectDataFrmMsSql(string colName, string tableName)
        {
            try
            {

                // Identifiers cannot be passed as parameters, so they are bracket-quoted instead.
                // For example, colName "Logon Name" and tableName "Users" give: select [Logon
                // Name] from [Users].
                string sqlStr = "select " + QuoteName(colName, '[', ']') + " from " + QuoteName(tableName, '[', ']');

                List<string> logonNameList = new List<string>();

                msSqlCon = GetMsSqlConnection();

                SqlCommand cmd = new SqlCommand(sqlStr, msSqlCon);

                msSqlCon.Open();

                SqlDataReader reader = cmd.ExecuteReader();
                if (reader != null)
                {
                    while (reader.Read())
                    {
                        // Only the first column is read. A database NULL becomes an empty string
                        // through DBNull.ToString, so the list always has one entry for each row.
                        logonNameList.Add(reader[0].ToString());
                    }
                }

                reader.Close();

                return logonNameList;
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                if (msSqlCon != null)
                {
                    msSqlCon.Close();
                }
            }
        }
        #endregion

        //MySql
        #region private OdbcConnection GetMySqlConnection()
        /// <summary>
        /// Get MySql connection
        /// </summary>
        /// <returns></returns>
        private OdbcConnection GetMySqlConnection()
        {
            // An ODBC connection, so the driver and server come entirely from ConnectionString.
            return new OdbcConnection(connectionString);
        }
        #endregion

        #region public List<string> GetMySqlTable()
        /// <summary>
        /// 获取数据库中所有表的名称
        /// </summary>
        /// <returns>returns tables name list collection</returns>
        public List<string> GetMySqlTable()
        {   //通过ODBC先链接到指定的地址和端口,在通过数据库名称，用户名，密码数据
            try
            {
                List<string> tableList = new List<string>();

                mySqlCon = GetMySqlConnection();

                // In MySQL, the single result column of show tables is named after the database,
                // so the loop reads it by index rather than by name.
                string sqlStr = "show tables";

                OdbcCommand cmd = new OdbcCommand(sqlStr, mySqlCon);

                mySqlCon.Open();

                OdbcDataReader reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    tableList.Add(reader[0].ToString());
                }

                reader.Close();

                return tableList;
            }
            catch (Exception ex)
            {
                // Unlike the other methods, this one passes the exception on to the caller instead
                // of returning null.
                throw ex;
            }
            finally
            {
                if (mySqlCon.State == ConnectionState.Open)
                {
                    mySqlCon.Close();
                }
            }
        }
        #endregion

        #region public List<string> GetMySqlTableColumn(string tableName)
        /// <summary>
        /// 获取列名
        /// </summary>
        /// <param name="tableName">Name of the table.</param>
        /// <returns>
        /// returns the names of the columns
        /// </returns>
        public List<string> GetMySqlTableColumn(string tableName)
        {
            try
            {
                mySqlCon = GetMySqlConnection();
                List<string> columnList = new List<string>();

                mySqlCon.Open();

                // Backticks are MySQL's identifier quotes. In the show columns result, the first
                // column (Field) holds each column name, which is why the loop reads index 0.
                string sqlStr = "show columns from " + QuoteName(tableName, '`', '`');

                OdbcCommand cmd = new OdbcCommand(sqlStr, mySqlCon);

                OdbcDataReader reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    columnList.Add(reader[0].ToString());
                }

                reader.Close();

                return columnList;
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                if (mySqlCon.State == ConnectionState.Open)
                {
                    mySqlCon.Close();
                }
            }
        }
        #endregion

        #region public List<string> SelectDataFrmMySql(string colName, string tableName)
        /// <summary>
        /// 获取所有的用户名
        /// </summary>
        /// <param name="colName">
        /// 表中的列名（此列名是想要获取的列名）</param>
        /// <param name="tableName">
        /// 表名</param>
        /// <returns>返回本功能名对应的用户名集合</returns>
        public List<string> SelectDataFrmMySql(string colName, string tableName)
        {
            try
            {
                mySqlCon = GetMySqlConnection();

                // Uses the same single-column select as the SQL Server version, but with backtick
                // quoting. For example, tableName "my`tbl" becomes `my``tbl`.
                string sqlStr = "select " + QuoteName(colName, '`', '`') + " from " + QuoteName(tableName, '`', '`');

                List<string> logonNameList = new List<string>();

                OdbcCommand cmd = new OdbcCommand(sqlStr, mySqlCon);

                mySqlCon.Open();

                OdbcDataReader reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    logonNameList.Add(reader[0].ToString());
                }

                reader.Close();

                return logonNameList;
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                if (mySqlCon.State == ConnectionState.Open)
                {
                    mySqlCon.Close();
                }
            }
        }
        #endregion

        //MsAccess
        #region public OleDbConnection GetAccessConnection()
        /// <summary>
        /// 获取链接
        /// </summary>
        /// <returns>OleDbConnection Connectioning</returns>
        public OleDbConnection GetAccessConnection()
        {
            // Only AccessFilePath feeds this connection; ConnectionString plays no part for
            // Access.
            string conStr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + accessFilePath;

            return new OleDbConnection(conStr);
        }
        #endregion

        #region public List<string> GetAccessTable()
        /// <summary>
        /// 获取所有的表名
        /// </summary>
        /// <returns>所有表名</returns>
        public List<string> GetAccessTable()
        {
            List<string> tableList = new List<string>();

            try
            {
                accessCon = GetAccessConnection();

                accessCon.Open();

                // With no restrictions, the rows cover every table type the provider reports, not
                // just user tables.
                DataTable dt = accessCon.GetOleDbSchemaTable(
                    OleDbSchemaGuid.Tables, null);
                foreach (DataRow schemaRow in dt.Rows)
                {
                    // Each schema row describes one table, and Table_Name is its name.
                    string tableName = schemaRow["Table_Name"].ToString();

                    tableList.Add(tableName);
                }

                return tableList;
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                if (accessCon != null)
                {
                    accessCon.Close();
                }
            }
        }
        #endregion

        #region public List<string> GetAccessTableColumn(string tableName)
        /// <summary>
        /// 根据表名获取列名
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <returns>返回的列名</returns>
        public List<string> GetAccessTableColumn(string tableName)
        {
            List<string> columnList = new List<string>();

            try
            {
                accessCon = GetAccessConnection();

                accessCon.Open();

                // The restriction slots are catalog, schema, table and column. Only the table slot
                // is set, so every column of that table is returned. A null tableName leaves the
                // slot unrestricted.
                DataTable dt = accessCon.GetOleDbSchemaTable(
                    OleDbSchemaGuid.Columns, new object[] { null, null,
                    tableName, null });

                foreach (DataRow schemaRow in dt.Rows)
                {
                    string columnName = schemaRow["Column_Name"].ToString();
                    columnList.Add(columnName);
                }

                return columnList;
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                accessCon.Close();
            }
        }
        #endregion

        #region public List<string> SelectDataFrmAccess(string colName, string tableName)
        /// <summary>
        /// Selects the data FRM access.
        /// </summary>
        /// <param name="colName">Name of the col.</param>
        /// <param name="tableName">Name of the table.</param>
        /// <returns></returns>
        public List<string> SelectDataFrmAccess(string colName, string tableName)
        {
            try
            {
                accessCon = GetAccessConnection();

                // Access accepts the same square-bracket quoting as SQL Server, so QuoteName is
                // called with the same delimiters.
                string sqlStr = "select " + QuoteName(colName, '[', ']') + " from " + QuoteName(tableName, '[', ']');

                List<string> logonNameList = new List<string>();

                OleDbCommand cmd = new OleDbCommand(sqlStr, accessCon);

                accessCon.Open();

                OleDbDataReader reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    // As with the other backends, only the first column is kept and each value
                    // becomes a string.
                    logonNameList.Add(reader[0].ToString());
                }

                reader.Close();

                return logonNameList;
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                accessCon.Close();
            }
        }
        #endregion
    }
}

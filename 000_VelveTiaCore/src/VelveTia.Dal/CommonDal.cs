/*
 * Maps entity classes to table rows by reflection over their public read-write instance
 * properties. It builds SQL with backtick-quoted names and '?' placeholders and runs it through
 * DbHelper. SaveEntity picks INSERT or UPDATE from the first property's value and, after an
 * insert, writes the new key back into the entity. GetEntities reads a table and hands it to
 * ToEntities, which copies the matching non-null columns into new objects.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Linq;
using System.Reflection;

namespace VelveTia.Dal
{
    /// <summary>
    /// Saves and loads entities by convention: table = class name without "Entity", columns = public
    /// properties, and the first declared property is the auto-increment key (0 means a new row).
    /// </summary>
    public class CommonDal
    {
        private static string TableOf(Type type)
        {
            string name = type.Name;
            return name.EndsWith("Entity") ? name.Substring(0, name.Length - 6) : name;
        }

        private static PropertyInfo[] PropertiesOf(Type type)
        {
            // SaveEntity takes element 0 of this array as the key, so it depends on the order
            // GetProperties returns.
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanRead && p.CanWrite).ToArray();
        }

        public void SaveEntity<T>(T entity)
        {
            PropertyInfo[] props = PropertiesOf(typeof(T));
            PropertyInfo key = props[0];
            PropertyInfo[] columns = props.Skip(1).ToArray();
            // Convert.ToInt64 accepts any numeric key type. A key of 0 leads to an INSERT, and 42
            // leads to an UPDATE ... WHERE key=? with 42 bound last.
            bool insert = Convert.ToInt64(key.GetValue(entity, null)) == 0;
            // the column values, then the key for an update's WHERE
            object[] values = columns.Select(p => p.GetValue(entity, null)).Concat(insert ? new object[0] : new[] { key.GetValue(entity, null) }).ToArray();
            // For ProjectUsersEntity this gives INSERT INTO `ProjectUsers` (`ProjectID`,`UserID`)
            // VALUES (?,?) or UPDATE `ProjectUsers` SET `ProjectID`=?,`UserID`=? WHERE
            // `ProjectUserID`=?, with the placeholders in the same order as values.
            string sql = insert
                ? string.Format("INSERT INTO `{0}` ({1}) VALUES ({2})", TableOf(typeof(T)),
                    string.Join(",", columns.Select(p => "`" + p.Name + "`")), string.Join(",", columns.Select(p => "?")))
                : string.Format("UPDATE `{0}` SET {1} WHERE `{2}`=?", TableOf(typeof(T)),
                    string.Join(",", columns.Select(p => "`" + p.Name + "`=?")), key.Name);
            using (OdbcConnection conn = DbHelper.GetConnection())
            using (OdbcCommand cmd = DbHelper.CreateCommand(conn, sql, values))
            {
                cmd.ExecuteNonQuery();
                if (insert)
                {
                    // LAST_INSERT_ID is kept per connection in MySQL, so it must be read on this
                    // same connection. The parameters are cleared because the new text has no
                    // placeholders, and ChangeType fits the result to the key's type.
                    cmd.CommandText = "SELECT LAST_INSERT_ID()";
                    cmd.Parameters.Clear();
                    key.SetValue(entity, Convert.ChangeType(cmd.ExecuteScalar(), key.PropertyType), null);
                }
            }
        }

        /// <summary>
        /// Rows of the entity's table matching the where clause ("" for all), mapped to entities.
        /// </summary>
        public List<T> GetEntities<T>(string where, params object[] args) where T : new()
        {
            // The where text is appended as is, so pass conditions with '?' placeholders and
            // matching args, e.g. GetEntities<UsersEntity>("UserName=?", name).
            string sql = "SELECT * FROM `" + TableOf(typeof(T)) + "`" + (string.IsNullOrEmpty(where) ? "" : " WHERE " + where);
            return ToEntities<T>(DbHelper.ExecuteDataTable(sql, args));
        }

        public static List<T> ToEntities<T>(DataTable table) where T : new()
        {
            PropertyInfo[] props = PropertiesOf(typeof(T));
            List<T> list = new List<T>();
            foreach (DataRow row in table.Rows)
            {
                T entity = new T();
                foreach (PropertyInfo p in props)
                {
                    // A property with no matching column, or a NULL cell, is skipped and keeps the
                    // value new T() gave it, so a partial column set still maps.
                    if (!table.Columns.Contains(p.Name) || row[p.Name] == DBNull.Value)
                        continue;
                    Type target = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                    // Nullable properties are set through their underlying type, and enums from
                    // the stored number, e.g. 2 becomes the member whose value is 2.
                    p.SetValue(entity, target.IsEnum ? Enum.ToObject(target, row[p.Name]) : Convert.ChangeType(row[p.Name], target), null);
                }
                list.Add(entity);
            }
            return list;
        }
    }
}

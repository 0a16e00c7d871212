using System.ComponentModel;

namespace VelveTia.Wizard
{
    /// <summary>
    /// 数据库类型。
    /// </summary>
    public enum DataBaseType
    {
        /// <summary>
        /// Sql Server 数据库
        /// </summary>
        [Description("Sql Server database.")]
        SqlServer,
        /// <summary>
        /// MySQL database over ODBC, the one the services read
        /// </summary>
        [Description("MySQL database.")]
        MySql
    }
}

/*
 * Settings that steer an import: where users come from, which database kind is read, how often the
 * import repeats, and whether checks go by user name or computer name.
 */
namespace VelveTia.UserInfoImport
{
    public enum ImportModes
    {
        OuMode = 0,
        NtGroupMode = 1,
        MixMode = 2,
        FileMode = 3,
        DbMode=4,
        NoMode=5
    }

    internal enum DBType
    {
        MSACCESS = 0,
        MSSQL = 1,
        MYSQL = 2,
        NA =3 
    }

    public enum ImportPeriod
    {
        /// <summary>
        /// NA is -1, which leaves Daily through Yearly at zero to four.
        /// </summary>
        NA=-1,
        Daily=0,
        Weekly=1,
        Monthly=2,
        Quarterly=3,
        Yearly=4,
    }

    public enum AuthMode
    {
        /// <summary>
        /// 用户名验证模式
        /// </summary>
        User = 0,

        /// <summary>
        /// 计算机名验证模式
        /// </summary>
        Computer = 1
    }
}

using System.ComponentModel;

namespace VelveTia.Wizard
{
    /// <summary>
    /// 数据库安装模式。
    /// </summary>
    public enum DataBaseInstallMode
    {
        /// <summary>
        /// 新安装
        /// </summary>
        [Description("Install a new Database.")]
        New = 1,
        /// <summary>
        /// 升级原数据库
        /// </summary>
        [Description("Upgrade the old Database.")]
        Update = 0
    }
}

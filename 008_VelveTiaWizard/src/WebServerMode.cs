using System.ComponentModel;

namespace VelveTia.Wizard
{
    /// <summary>
    /// WEB服务器类型。
    /// </summary>
    public enum WebServerMode
    {
        /// <summary>
        /// 使用Cassini运行系统
        /// </summary>
        [Description("Cassini")]
        Cassini,
        /// <summary>
        /// 使用IIS运行系统
        /// </summary>
        [Description("IIS")]
        IIS
    }
}

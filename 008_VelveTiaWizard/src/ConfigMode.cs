using System.ComponentModel;

namespace VelveTia.Wizard
{
    /// <summary>
    /// 进行配置的模式。
    /// </summary>
    public enum ConfigMode
    {
        /// <summary>
        /// 标准模式(适合新手,选项少)
        /// </summary>
        [Description("Standard")]
        Standard,
        /// <summary>
        /// 高级模式(适合高级用户)
        /// </summary>
        [Description("Advanced")]
        Advanced
    }
}

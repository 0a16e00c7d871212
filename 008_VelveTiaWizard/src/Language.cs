using System.ComponentModel;

namespace VelveTia.Wizard
{
    /// <summary>
    /// Interface language of the wizard; Eng is zero, so it is the default value.
    /// </summary>
    public enum Language
    {
        /// <summary>
        /// 英文
        /// </summary>
        [Description("English")]
        Eng,
        /// <summary>
        /// 简体中文
        /// </summary>
        [Description("SimpleChinese")]
        Chs,
        /// <summary>
        /// 繁体中文
        /// </summary>
        [Description("TraditionalChinese")]
        Cht
    }
}

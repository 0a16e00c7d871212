using System;
using System.ComponentModel;

namespace VelveTia.Wizard
{
    /// <summary>
    /// 授权模式。
    /// </summary>
    public enum LisenseMode
    {
        /// <summary>
        /// 试用授权
        /// </summary>
        [Description("Trial Version")]
        Trial,
        /// <summary>
        /// 通过软件密钥授权
        /// </summary>
        [Description("Register by key")]
        RegCode,
        /// <summary>
        /// 通过硬件加密锁授权
        /// </summary>
        [Description("Register by Dog")]
        RegDog,
    }
}

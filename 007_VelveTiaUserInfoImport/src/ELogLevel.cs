/*
 * Numbered log severity levels, from ERROR at zero up to INFOR.
 */
namespace VelveTia.UserInfoImport
{
    public enum ELogLevel
    {
        ERROR = 0,
        DEBUG = 1,
        TRACE = 2,
        INFOR = 3
    }
}

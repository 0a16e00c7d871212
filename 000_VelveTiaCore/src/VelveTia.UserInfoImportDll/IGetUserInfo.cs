using System.Collections.Generic;

namespace VelveTia.UserInfoImportDll
{
    /// <summary>
    /// Reads groups, users and computers from the directory (LDAP) and from NT groups (WinNT).
    /// </summary>
    public interface IGetUserInfo
    {
        List<string> GetOuList();
        List<string> GetNtGroupList();
        List<UserInfoSt> LoadUsers(List<string> groups);
        List<UserInfoSt> LoadUserInfoFrmNTGroup(List<string> groups);
        List<UserInfoSt> LoadUsersByLoginUserInfo(string domain, List<string> groups, string user, string pwd);
        string GetCurrentOuDomainName();
        string GetOuSubDomainName(string domain, string user, string pwd);
    }
}

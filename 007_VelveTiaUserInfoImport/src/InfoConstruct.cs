/*
 * Writes imported groups and users through the business layer. ImportGroupInfo saves each new
 * group name and keeps the id that SaveGroup returns in a static name-to-id map. ImportUserInfo
 * then uses that map to attach each user to its group, so groups must be imported first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
 

namespace VelveTia.UserInfoImport
{
    class InfoConstruct
    {
        /// <summary>
        /// 添加组信息
        /// </summary>
        /// <param name="groupList"></param>
        public static void ImportGroupInfo(List<string> groupList)
        {
            while (groupList.Contains(null))
            {
                groupList.Remove(null);
            }

            if (groupList == null || groupList.Count < 1)
            {
                return;
            }

            foreach (string groupName in groupList)
            {
                // A group name already recorded is skipped, both within one list and across
                // calls, since the map is static.
                if (!userInfoDic.ContainsKey(groupName))
                    userInfoDic.Add(groupName, Business.GroupsBLL.SaveGroup(groupName));
            }
        }

        /// <summary>
        /// 添加用户ID
        /// </summary>
        /// <param name="usrInfoStList"></param>
        public static void ImportUserInfo(List<UserInfoImportDll.UserInfoSt> usrInfoStList)
        {
            int groupid = -1;
            if (usrInfoStList == null || usrInfoStList.Count < 1)
            {
                return;
            }

            foreach (UserInfoImportDll.UserInfoSt usrInfoSt in usrInfoStList)
            {
                // When the group name is not in the map, TryGetValue sets groupid to 0, so the
                // user is saved with group id 0. A null group name throws instead.
                userInfoDic.TryGetValue(usrInfoSt.groupName, out groupid);
                Business.UsersBLL.SaveUser(groupid, usrInfoSt.userName, usrInfoSt.fullName, usrInfoSt.emailAddr);
            }
        }


        private static Dictionary<string, int> userInfoDic = new Dictionary<string, int>();
    }
}

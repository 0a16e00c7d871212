using System;
using System.Collections.Generic;
using System.Linq;
using VelveTia.Dal;
using VelveTia.Entity;

namespace VelveTia.Business
{
    public static class UsersBLL
    {
        public static List<UsersEntity> GetUsers()
        {
            return new CommonDal().GetEntities<UsersEntity>("");
        }

        public static int SaveUser(int groupId, string userName, string fullName, string email)
        {
            GroupsEntity group = new CommonDal().GetEntities<GroupsEntity>("GroupID=?", groupId).FirstOrDefault();
            return SaveUser(group == null ? null : group.GroupName, userName, fullName, email, null, null, null, false, true, false, null, null);
        }

        /// <summary>
        /// Saves an imported user into the group named groupName (added when missing; TempGroup when empty).
        /// A user whose full name starts ("Prefix") or ends ("Surfix") with the exception keyword is skipped,
        /// and an existing user (found by user name, or by full name when byFullName) is left as it is
        /// unless updateExisting. Null values keep the stored ones. Returns the user's ID, -1 when skipped.
        /// </summary>
        public static int SaveUser(string groupName, string userName, string fullName, string email, string cardId,
            string password, string mfpLoginId, bool byFullName, bool updateExisting,
            bool hasException, string exceptionMode, string exceptionKeyword)
        {
            if (string.IsNullOrEmpty(userName))
            {
                return -1;
            }
            if (hasException && !string.IsNullOrEmpty(exceptionKeyword) && fullName != null
                && ((exceptionMode == "Prefix" && fullName.StartsWith(exceptionKeyword))
                    || (exceptionMode == "Surfix" && fullName.EndsWith(exceptionKeyword))))
            {
                return -1;
            }
            var dal = new CommonDal();
            UsersEntity user = dal.GetEntities<UsersEntity>((byFullName ? "UserFullName" : "UserName") + "=? ORDER BY UserID", userName).FirstOrDefault();
            if (user != null && !updateExisting)
            {
                return user.UserID;
            }
            if (user == null)
            {
                DateTime now = DateTime.Now;
                user = new UsersEntity
                {
                    ConfigID = 1, UserName = userName, IsDeleted = "N",
                    AddDate = now, UpdateDate = now, UpdateDttm = now, LoginDttm = now, QuotaLastUpdate = now
                };
            }
            user.GroupID = string.IsNullOrEmpty(groupName) ? GroupsBLL.SaveGroup("TempGroup") : GroupsBLL.SaveGroup(groupName);
            user.UserFullName = fullName ?? user.UserFullName;
            user.UserEmail = email ?? user.UserEmail;
            user.CardID = cardId ?? user.CardID;
            user.UserPassword = password ?? user.UserPassword;
            user.MFPLoginID = mfpLoginId ?? user.MFPLoginID;
            user.UpdateDate = DateTime.Now;
            dal.SaveEntity(user);
            return user.UserID;
        }
    }
}

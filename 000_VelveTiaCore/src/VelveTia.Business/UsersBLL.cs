using System;
using System.Collections.Generic;
using System.Linq;
using VelveTia.Dal;
using VelveTia.Entity;

namespace VelveTia.Business
{
    public static class UsersBLL
    {
        public static void SaveUser(UsersEntity user)
        {
            new CommonDal().SaveEntity(user);
        }

        public static UsersEntity GetUserByID(int userId)
        {
            return new CommonDal().GetEntities<UsersEntity>("UserID=?", userId).FirstOrDefault();
        }

        public static UsersEntity GetUserByName(string userName)
        {
            return new CommonDal().GetEntities<UsersEntity>("UserName=?", userName).FirstOrDefault();
        }

        public static UsersEntity GetUserByCardId(string cardId)
        {
            if (string.IsNullOrEmpty(cardId))
            {
                return null;
            }
            return new CommonDal().GetEntities<UsersEntity>("CardID=?", cardId).FirstOrDefault();
        }

        public static UsersEntity GetUserByPIN(string pinCode)
        {
            if (string.IsNullOrEmpty(pinCode))
            {
                return null;
            }
            return new CommonDal().GetEntities<UsersEntity>("PINCode=?", pinCode).FirstOrDefault();
        }

        /// <summary>
        /// Whether the user may use the printer: any user who is not deleted.
        /// </summary>
        public static bool CheckUser(UsersEntity user, PrintersEntity printer)
        {
            return user != null && printer != null && user.IsDeleted != "Y";
        }

        /// <summary>
        /// Checks a user name ("DOMAIN\name" for a domain login) and password against the Users table.
        /// </summary>
        public static bool Validate(string userName, string password, out bool isAdLogin, out bool isRegist, out string rightsInfo, bool isDomainAuth)
        {
            isAdLogin = isDomainAuth && userName.IndexOf('\\') > 0;
            isRegist = false;
            rightsInfo = string.Empty;
            UsersEntity user = GetUserByName(userName.Substring(userName.IndexOf('\\') + 1));
            return user != null && user.IsDeleted != "Y" && (user.UserPassword ?? string.Empty) == (password ?? string.Empty);
        }

        /// <summary>
        /// The user's remaining quota (Users.CurrentQuota); unlimited when his config has no quota (QuotaType N).
        /// </summary>
        public static decimal GetBalance(int userId, out bool isInfinity)
        {
            int defaultConfigId;
            int configId = ConfigsBLL.GetConfigID("U", userId, out defaultConfigId);
            CommonDal dal = new CommonDal();
            ConfigQuotaEntity quota = dal.GetEntities<ConfigQuotaEntity>("ConfigID=?", configId).FirstOrDefault()
                ?? dal.GetEntities<ConfigQuotaEntity>("ConfigID=?", defaultConfigId).FirstOrDefault();
            isInfinity = quota == null || quota.QuotaType == "N";
            UsersEntity user = GetUserByID(userId);
            return user == null ? 0 : user.CurrentQuota;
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

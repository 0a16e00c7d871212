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
        }
    }
}

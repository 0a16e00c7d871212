using System.Data;
using System.DirectoryServices;
using VelveTia.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using VelveTia.Dal;
using VelveTia.Entity;
using log4net;
using VelveTia.BO;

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
            GroupsEntity group = GroupsBLL.GetGroupByID(groupId);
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

        public static void SaveUser(UsersEntity user)
        {
            new CommonDal().SaveEntity(user);
        }

        public static UsersEntity GetUserByID(int userId)
        {
            return FirstUser("UserID=?", userId);
        }

        public static UsersEntity GetUserByName(string userName)
        {
            return FirstUser("UserName=?", userName);
        }

        public static UsersEntity GetUserByCardId(string cardId)
        {
            if (string.IsNullOrEmpty(cardId))
            {
                return null;
            }
            return FirstUser("CardID=?", cardId);
        }

        public static UsersEntity GetUserByPIN(string pinCode)
        {
            if (string.IsNullOrEmpty(pinCode))
            {
                return null;
            }
            return FirstUser("PINCode=?", pinCode);
        }

        /// <summary>
        /// Whether the user may use the printer: any user who is not deleted.
        /// </summary>
        public static bool CheckUser(UsersEntity user, PrintersEntity printer)
        {
            return user != null && printer != null && user.IsDeleted != "Y";
        }

        /// <summary>
        /// Checks a user name ("DOMAIN\name" for a domain login) of the Users table and its password: against
        /// the directory with domain authentication (as ValidateUserByDomain), else against the Users table.
        /// </summary>
        public static bool Validate(string userName, string password, out bool isAdLogin, out bool isRegist, out string rightsInfo, bool isDomainAuth)
        {
            isAdLogin = isDomainAuth && userName.IndexOf('\\') > 0;
            isRegist = false;
            rightsInfo = string.Empty;
            UsersEntity user = GetUserByName(userName.Substring(userName.IndexOf('\\') + 1));
            if (user == null || user.IsDeleted == "Y")
            {
                return false;
            }
            return isDomainAuth ? ValidateUserByDomain(userName, password) : (user.UserPassword ?? string.Empty) == (password ?? string.Empty);
        }

        /// <summary>
        /// The user's remaining quota (Users.CurrentQuota); unlimited when his config has no quota (QuotaType N).
        /// </summary>
        public static decimal GetBalance(int userId, out bool isInfinity)
        {
            int defaultConfigId;
            int configId = ConfigsBLL.GetConfigID("U", userId, out defaultConfigId);
            ConfigQuotaEntity quota = ConfigsBLL.GetConfigQuotaByConfigID(configId) ?? ConfigsBLL.GetConfigQuotaByConfigID(defaultConfigId);
            isInfinity = quota == null || quota.QuotaType == "N";
            UsersEntity user = GetUserByID(userId);
            return user == null ? 0 : user.CurrentQuota;
        }

        public static UsersEntity GetUserByFullName(string fullName)
        {
            return FirstUser("UserFullName = ?", fullName);
        }

        public static void UpdateUser(UsersEntity user)
        {
            new CommonDal().SaveEntity(user);
        }

        public static void DeleteUserByID(int userID)
        {
            DbHelper.ExecuteNonQuery("DELETE FROM Users WHERE UserID = ?", userID);
        }

        public static void DeleteUsers(List<int> userIDs)
        {
            userIDs.ForEach(DeleteUserByID);
        }

        /// <summary>
        /// Every user with the name of its group.
        /// </summary>
        public static List<UsersWithGroupInfo> GetUsersWithGroupInfo()
        {
            return CommonDal.ToEntities<UsersWithGroupInfo>(DbHelper.ExecuteDataTable(
                "SELECT u.UserID, u.UserName, g.GroupName FROM Users u LEFT JOIN `Groups` g ON g.GroupID = u.GroupID"));
        }

        /// <summary>
        /// Adds an imported user, or updates the one found by name (by full name when byFullName) if
        /// updateExistsUser, and returns its UserID; -1 when it is excluded by the exception keyword
        /// ("Prefix"/"Surfix" of the full name) or has no name. A missing group is created; no group
        /// means the temp group. New users get their group's quota. password and mfpLoginID may be null.
        /// </summary>
        public static int SaveUser_Solvimex(string groupName, string userName, string fullName, string email, string cardID,
            string password, string mfpLoginID, bool byFullName, bool updateExistsUser, bool hasException, string exceptionMode, string exceptionKeyword)
        {
            if (hasException && !string.IsNullOrEmpty(exceptionKeyword) && fullName != null
                && ((exceptionMode == "Prefix" && fullName.StartsWith(exceptionKeyword)) || (exceptionMode == "Surfix" && fullName.EndsWith(exceptionKeyword))))
            {
                return -1;
            }
            if (string.IsNullOrEmpty(byFullName ? fullName : userName))
            {
                return -1;
            }
            UsersEntity user = byFullName ? GetUserByFullName(fullName) : GetUserByName(userName);
            if (user != null && !updateExistsUser)
            {
                return user.UserID;
            }
            GroupsEntity group = string.IsNullOrEmpty(groupName) ? GroupsBLL.GetTempGroup() : GroupsBLL.GetGroupByName(groupName);
            if (group == null)
            {
                GroupsBLL.SaveGroup(groupName);
                group = GroupsBLL.GetGroupByName(groupName);
            }
            if (user == null)
            {
                ConfigQuotaEntity quota = ConfigsBLL.GetConfigQuotaByConfigID(group.ConfigID) ?? new ConfigQuotaEntity();
                DateTime now = DateTime.Now;
                user = new UsersEntity
                {
                    UserName = string.IsNullOrEmpty(userName) ? fullName : userName, UserType = "USER", IsDeleted = "N", IsMonitored = "Y",
                    IsSaveImg = "Y", IsManualAudit = "A", IsClientAudit = "A", IsAudit = "A", IsCardAudit = "A", IsFollowMe = "A",
                    IsReceiveNotify = "Y", IsUniversalDriverUserAudit = "A", ClientLanguage = Constant.ClientlanguageDefault,
                    UserPassword = password ?? string.Empty, MFPLoginID = mfpLoginID ?? string.Empty,
                    CurrentQuota = quota.QuotaValue, CurrentMonoCopyQuota = quota.MonoCopyValue, CurrentMonoPrintQuota = quota.MonoPrintValue,
                    CurrentColorCopyQuota = quota.ColorCopyValue, CurrentColorPrintQuota = quota.ColorPrintValue,
                    QuotaLastUpdate = now, LoginDttm = now, AddDate = now, UpdateDate = now, UpdateDttm = now
                };
            }
            user.GroupID = group.GroupID;
            user.UserFullName = string.IsNullOrEmpty(fullName) ? user.UserName : fullName;
            user.UserEmail = email ?? user.UserEmail ?? string.Empty;
            user.CardID = cardID ?? user.CardID ?? string.Empty;
            user.UpdateDate = DateTime.Now;
            new CommonDal().SaveEntity(user);
            return user.UserID;
        }

        /// <summary>
        /// Writes users (rows UserName, CardID, RoleBase) to the Solvimex device directory at the OpenLDAP
        /// address ("host[:port]/base DN"): entry uid=UserName (inetOrgPerson) with the card ID in
        /// employeeNumber and the role in employeeType, added when missing.
        /// </summary>
        public static void SolvimexSaveUser(DataTable users)
        {
            using (var root = new DirectoryEntry("LDAP://" + OptionBLL.GetOpenLdapAddress()))
            {
                foreach (DataRow row in users.Rows)
                {
                    string name = Convert.ToString(row["UserName"]);
                    if (string.IsNullOrEmpty(name))
                    {
                        continue;
                    }
                    DirectoryEntry entry = root.Children.Cast<DirectoryEntry>().FirstOrDefault(e => e.Name == "uid=" + name);
                    if (entry == null)
                    {
                        entry = root.Children.Add("uid=" + name, "inetOrgPerson");
                        entry.Properties["cn"].Value = name;
                        entry.Properties["sn"].Value = name;
                    }
                    if (!string.IsNullOrEmpty(Convert.ToString(row["CardID"])))
                    {
                        entry.Properties["employeeNumber"].Value = Convert.ToString(row["CardID"]);
                    }
                    if (!string.IsNullOrEmpty(Convert.ToString(row["RoleBase"])))
                    {
                        entry.Properties["employeeType"].Value = Convert.ToString(row["RoleBase"]);
                    }
                    entry.CommitChanges();
                }
            }
        }

        public static void SolvimexSaveUser(UsersEntity user)
        {
            var users = new DataTable("DataSolvimex");
            users.Columns.Add("UserName");
            users.Columns.Add("CardID");
            users.Columns.Add("RoleBase");
            users.Rows.Add(user.UserName, user.CardID, ConfigsBLL.GetUserRoleBase(user));
            SolvimexSaveUser(users);
        }

        private static readonly CommonDal _usersDal = new CommonDal();
        private static readonly ILog _usersLog = LogManager.GetLogger("DataServerLog");

        private static UsersEntity FirstUser(string where, params object[] args)
        {
            return _usersDal.GetEntities<UsersEntity>(where, args).FirstOrDefault();
        }

        public static UsersEntity GetUserByMfpLoginId(string mfpLoginId)
        {
            return string.IsNullOrEmpty(mfpLoginId) ? null : FirstUser("MFPLoginID=?", mfpLoginId);
        }

        /// <summary>
        /// Checks a user's password against the database.
        /// </summary>
        public static bool Validate(string userName, string password)
        {
            UsersEntity user = GetUserByName(userName);
            return user != null && (user.UserPassword ?? "") == (password ?? "");
        }

        /// <summary>
        /// Checks a user's password by binding to the directory (setting DomainServer, an LDAP host): with the
        /// logon name, as a Windows domain takes it, else with the DN of the entry found by the name
        /// (sAMAccountName or uid), as a plain LDAP directory needs. An empty password would bind anonymously.
        /// </summary>
        public static bool ValidateUserByDomain(string userName, string password)
        {
            if (string.IsNullOrEmpty(password))
            {
                return false;
            }
            string server = OptionBLL.GetAutoSyncSetting("DomainServer");
            if (BindToDirectory("LDAP://" + server, userName, password))
            {
                return true;
            }
            try
            {
                string name = userName.Substring(userName.IndexOf('\\') + 1);
                DirectoryEntry root = new VelveTia.UserInfoImportDll.GetUserInfo().GetOuDomainInfoByInputInfo(server, null, null);
                SearchResult found = root == null ? null : new DirectorySearcher(root, "(|(sAMAccountName=" + name + ")(uid=" + name + "))").FindOne();
                // The entry's path is "LDAP://server/<DN>".
                return found != null && BindToDirectory(found.Path, found.Path.Substring(found.Path.IndexOf('/', "LDAP://".Length) + 1), password);
            }
            catch (Exception ex)
            {
                _usersLog.Warn("Domain validate failed for " + userName, ex);
                return false;
            }
        }

        private static bool BindToDirectory(string path, string userName, string password)
        {
            try
            {
                using (var entry = new DirectoryEntry(path, userName, password))
                {
                    entry.RefreshCache();
                    return true;
                }
            }
            catch (Exception ex)
            {
                _usersLog.Warn("Domain validate failed for " + userName, ex);
                return false;
            }
        }

        private static AccountInfo ToAccount(UsersEntity user)
        {
            bool unlimited;
            decimal balance = GetBalance(user.UserID, out unlimited);
            return new AccountInfo
            {
                UserID = user.UserID,
                UserName = user.UserName,
                FullName = user.UserFullName,
                CardID = user.CardID,
                Balance = balance,
                IsUnLimited = unlimited,
                RoleBase = GetUserRoleBase(user.UserName)
            };
        }

        public static AccountInfo GetAccountInfo(string userName, string printerIp)
        {
            UsersEntity user = GetUserByName(userName);
            return user == null ? null : ToAccount(user);
        }

        public static List<AccountInfo> GetAllAccount()
        {
            return GetUsers().Select(ToAccount).ToList();
        }

        /// <summary>
        /// One page (100 users, ordered by name) of the accounts; index counts from 0.
        /// </summary>
        public static List<AccountInfo> GetAccountByIndex(int index)
        {
            return GetUsers().OrderBy(u => u.UserName).Skip(index * 100).Take(100).Select(ToAccount).ToList();
        }

        /// <summary>
        /// The user who last swiped a card at a printer (its IP or its card reader's IP in Uda01).
        /// </summary>
        public static string GetCurrentSweapCardUserName(string printerIp)
        {
            PrintersEntity printer = PrintersBLL.GetPrinterByPrinterIP(printerIp);
            string readerIp = printer == null ? printerIp : printer.CardReaderURI;
            UsersEntity user = _usersDal.GetEntities<UsersEntity>("Uda01=? OR Uda01=? ORDER BY Uda02 DESC", printerIp, readerIp ?? printerIp).FirstOrDefault();
            return user == null ? string.Empty : user.UserName;
        }

        /// <summary>
        /// The copy rights of a user: "CC" colour and mono, "CN" mono only, "NN" none.
        /// </summary>
        public static string GetUserRoleBase(string userName)
        {
            UsersEntity user = GetUserByName(userName);
            ConfigFunctionEntity config = user == null ? null : ConfigsBLL.GetConfigFunctionByUserID(user.UserID);
            if (config == null)
            {
                return "NN";
            }
            if (config.ColorCopy == "Y" && config.MonoCopy == "Y")
            {
                return "CC";
            }
            return config.MonoCopy == "Y" ? "CN" : "NN";
        }

        /// <summary>
        /// Asks an MFP (or its web service) to log the card's user in; failures are only logged.
        /// </summary>
        private static void SendCardLogin(string url, string cardId, string deviceIp)
        {
            try
            {
                UsersEntity user = GetUserByCardId(cardId);
                var http = new HttpHelper
                {
                    HttpUrl = url,
                    Method = "POST",
                    Data = Utility.GetSerializerJson(new { MsgType = "Login", CardId = cardId, DeviceIP = deviceIp, UserName = user == null ? "" : user.UserName })
                };
                _usersLog.Info(string.Format("Card login at {0}: {1}", url, http.Request()));
            }
            catch (Exception ex)
            {
                _usersLog.Error("Card login at " + url + " failed.", ex);
            }
        }

        private static string DeviceUrl(PrintersEntity printer, string portSetting)
        {
            return string.Format("http://{0}:{1}/", printer.PrinterIP, OptionBLL.GetAutoSyncSetting(portSetting));
        }

        /// <summary>
        /// Kyocera MFP card login (device port: setting KyoceraLoginPort).
        /// </summary>
        public static void LoginByCardReader(string cardId, string cardReaderIp)
        {
            PrintersEntity printer = PrintersBLL.GetPrinterByCardReaderIP(cardReaderIp);
            if (printer != null)
            {
                SendCardLogin(DeviceUrl(printer, "KyoceraLoginPort"), cardId, printer.PrinterIP);
            }
        }

        public static void LoginSolvimexByCardReader(string cardId, string cardReaderIp, string url)
        {
            PrintersEntity printer = PrintersBLL.GetPrinterByCardReaderIP(cardReaderIp);
            SendCardLogin(url, cardId, printer == null ? cardReaderIp : printer.PrinterIP);
        }

        public static void LoginSolvimexByIdGate(string cardId, PrintersEntity printer, string url)
        {
            SendCardLogin(url, cardId, printer.PrinterIP);
        }

        /// <summary>
        /// Sharp MFP logins (device port: setting SharpLoginPort).
        /// </summary>
        public static class Sharp
        {
            public static void LoginByTcpIpCardReader(string originalCardId, string cardReaderIp)
            {
                PrintersEntity printer = PrintersBLL.GetPrinterByCardReaderIP(cardReaderIp);
                if (printer != null)
                {
                    SendCardLogin(DeviceUrl(printer, "SharpLoginPort"), CardBLL.GetCard(originalCardId), printer.PrinterIP);
                }
            }
        }
    }
}

using System;
using System.Linq;
using VelveTia.Dal;
using VelveTia.Entity;
using VelveTia.Common;

namespace VelveTia.Business
{
    public static class OptionBLL
    {
        /// <summary>
        /// F1 of the Settings row whose key (F0) is key, "" when there is none.
        /// </summary>
        public static string GetAutoSyncSetting(string key)
        {
            return GetF1(key) ?? "";
        }

        /// <summary>
        /// F1 of the Settings row keyed f0, null when there is no such row.
        /// </summary>
        private static string GetF1(string f0)
        {
            SettingsEntity setting = GetSettingByF0(f0);
            return setting == null ? null : setting.F1;
        }

        /// <summary>
        /// Sets F1 of the Settings row keyed key, adding the row when missing.
        /// </summary>
        public static void SaveAutoSyncSetting(string key, string value)
        {
            if (Convert.ToInt32(DbHelper.ExecuteScalar("SELECT COUNT(*) FROM Settings WHERE F0=?", key)) > 0)
            {
                DbHelper.ExecuteNonQuery("UPDATE Settings SET F1=? WHERE F0=?", value, key);
            }
            else
            {
                DbHelper.ExecuteNonQuery("INSERT INTO Settings(F0,F1) VALUES (?,?)", key, value);
            }
        }

        public static bool GetAutoSyncStatus()
        {
            return IsOn("AutoSyncStatus");
        }

        public static void SaveAutoSyncStatus(bool on)
        {
            SaveAutoSyncSetting("AutoSyncStatus", on ? "Y" : "N");
        }

        /// <summary>
        /// 1: the import keeps users missing from the source, 0: it deletes them.
        /// </summary>
        public static int GetImptMode()
        {
            int mode;
            return int.TryParse(GetAutoSyncSetting("ImptMode"), out mode) ? mode : 1;
        }

        public static void SaveImptMode(int mode)
        {
            SaveAutoSyncSetting("ImptMode", mode.ToString());
        }

        /// <summary>
        /// The directory attribute holding the card ID ("" for none).
        /// </summary>
        public static string GetPropNameOFCardId()
        {
            return GetAutoSyncSetting("PropNameOFCardId");
        }

        public static void SavePropNameOFCardId(string propName)
        {
            SaveAutoSyncSetting("PropNameOFCardId", propName);
        }

        /// <summary>
        /// "USER" or "COMP".
        /// </summary>
        public static string GetAuthMode()
        {
            return GetAutoSyncSetting("AuthMode");
        }

        public static void SaveAuthMode(string authMode)
        {
            SaveAutoSyncSetting("AuthMode", authMode);
        }

        public static bool GetUpdateExistsUser()
        {
            return IsOn("UpdateExistsUser");
        }

        public static void SaveUpdateExistsUser(bool update)
        {
            SaveAutoSyncSetting("UpdateExistsUser", update ? "Y" : "N");
        }

        public static bool GetIsImportSubdomainData()
        {
            return IsOn("IsImportSubdomainData");
        }

        public static void SaveIsImportSubdomainData(bool import)
        {
            SaveAutoSyncSetting("IsImportSubdomainData", import ? "Y" : "N");
        }

        public static string GetImportSubdomainNames()
        {
            return GetAutoSyncSetting("ImportSubdomainNames");
        }

        public static void SaveImportSubdomainNames(string names)
        {
            SaveAutoSyncSetting("ImportSubdomainNames", names);
        }

        public static string GetImportSubdomainUsername()
        {
            return GetAutoSyncSetting("ImportSubdomainUsername");
        }

        public static void SaveImportSubdomainUsername(string userName)
        {
            SaveAutoSyncSetting("ImportSubdomainUsername", userName);
        }

        public static string GetImportSubdomainUserpwd()
        {
            return GetAutoSyncSetting("ImportSubdomainUserpwd");
        }

        public static void SaveImportSubdomainUserpwd(string password)
        {
            SaveAutoSyncSetting("ImportSubdomainUserpwd", password);
        }

        /// <summary>
        /// Whether the directory tree is imported as nested groups.
        /// </summary>
        public static bool EnableMultipleGroup()
        {
            return IsOn("MultipleGroup");
        }

        public static void SaveMultipleGroup(bool enable)
        {
            SaveAutoSyncSetting("MultipleGroup", enable ? "Y" : "N");
        }

        /// <summary>
        /// The registration row (the one the setup wizard writes), an empty one when there is none.
        /// </summary>
        public static RegInfoEntity GetRegInfo()
        {
            return new CommonDal().GetEntities<RegInfoEntity>("1=1 ORDER BY RegID").FirstOrDefault() ?? new RegInfoEntity { RegCode = "" };
        }

        /// <summary>
        /// The settings row with this key (F0), null when there is none.
        /// </summary>
        public static SettingsEntity GetSettingByF0(string f0)
        {
            return new CommonDal().GetEntities<SettingsEntity>("F0=? ORDER BY SettingID", f0).FirstOrDefault();
        }

        /// <summary>
        /// The listen port of a KM plug-in server (settings key = Constant.KonicaMinolta*Port).
        /// </summary>
        public static string GetKonicaMinoltaPort(string portKey)
        {
            return GetF1(portKey);
        }

        public static string GetMasterServerPrimaryIp()
        {
            return GetF1("MasterServerPrimaryIp");
        }

        public static string GetMasterServerSecondaryIp()
        {
            return GetF1("MasterServerSecondaryIp");
        }

        public static bool IsDomainAuth()
        {
            return IsOn("IsDomainAuth");
        }

        /// <summary>
        /// Saves a Settings row (a new one when its SettingID is 0).
        /// </summary>
        public static void SaveSetting(SettingsEntity setting)
        {
            new CommonDal().SaveEntity(setting);
        }

        public static string GetOpenLdapAddress()
        {
            return GetAutoSyncSetting("OpenLdapAddress");
        }

        public static bool NeedChangeCardID()
        {
            return IsOn("ChangeCardID");
        }

        /// <summary>
        /// Seconds a paused job may wait before it is denied.
        /// </summary>
        public static string GetPauseJobOverTime()
        {
            return GetAutoSyncSetting("PauseJobOverTime");
        }

        public static bool EnableChargeOnlyOnProject()
        {
            return IsOn("EnableChargeOnlyOnProject");
        }

        private static bool IsOn(string f0)
        {
            return GetAutoSyncSetting(f0) == "Y";
        }

        public static bool EnableProject() { return IsOn("EnableProject"); }

        public static bool EnableClient() { return IsOn("EnableClient"); }

        public static bool EnableHA() { return IsOn("EnableHA"); }

        public static string GetCustomerCode() { return GetAutoSyncSetting("CustomerCode"); }

        /// <summary>
        /// The Solvimex web site address, "{0}" standing for the master server's IP.
        /// </summary>
        public static string GetRegInfoEWBPath() { return GetAutoSyncSetting("RegInfoEWBPath"); }

        /// <summary>
        /// Registration state as the print servers take it: 0 registered, 1 not registered or expired
        /// (2 no servers and 3 machine code error are the licence service's other answers).
        /// </summary>
        public static int CheckReg()
        {
            return string.IsNullOrEmpty(Utility.GetRegInfo(GetRegInfo().RegCode).CompanyName) ? 1 : 0;
        }

        /// <summary>
        /// The stored registration code, for the print servers.
        /// </summary>
        public static string CheckRegInfo(string machineCode)
        {
            return GetRegInfo().RegCode ?? string.Empty;
        }

        public static void SaveOriginalRefreshCardID(string cardId) { SaveAutoSyncSetting("OriginalRefreshCardID", cardId); }

        public static void SaveRefreshCardID(string cardId) { SaveAutoSyncSetting("RefreshCardID", cardId); }

        public static void SaveOpenLdapAddress(string address, bool changeCard)
        {
            SaveAutoSyncSetting("OpenLdapAddress", address);
            SaveChangeCardID(changeCard);
        }

        public static void SaveChangeCardID(bool changeCard) { SaveAutoSyncSetting("ChangeCardID", changeCard ? "Y" : "N"); }

        public static bool UserNameBaseOnMFP() { return IsOn("UserNameBaseOnMFP"); }

        public static void SaveUserNameBaseOnMFP(bool value) { SaveAutoSyncSetting("UserNameBaseOnMFP", value ? "Y" : "N"); }

        /// <summary>
        /// Whether a paper size is in the comma list LargePaperSizes.
        /// </summary>
        public static bool IsLargePaper(string paperSize)
        {
            return GetAutoSyncSetting("LargePaperSizes").Split(',').Any(p => p.Trim().Equals(paperSize, StringComparison.OrdinalIgnoreCase));
        }
    }
}

using System.Linq;
using VelveTia.Dal;
using VelveTia.Entity;

namespace VelveTia.Business
{
    public static class OptionBLL
    {
        /// <summary>
        /// The settings row with this key (F0), null when there is none.
        /// </summary>
        public static SettingsEntity GetSettingByF0(string f0)
        {
            return new CommonDal().GetEntities<SettingsEntity>("F0=?", f0).FirstOrDefault();
        }

        /// <summary>
        /// The listen port of a KM plug-in server (settings key = Constant.KonicaMinolta*Port).
        /// </summary>
        public static string GetKonicaMinoltaPort(string portKey)
        {
            SettingsEntity setting = GetSettingByF0(portKey);
            return setting == null ? null : setting.F1;
        }

        public static string GetMasterServerPrimaryIp()
        {
            SettingsEntity setting = GetSettingByF0("MasterServerPrimaryIp");
            return setting == null ? null : setting.F1;
        }

        public static string GetMasterServerSecondaryIp()
        {
            SettingsEntity setting = GetSettingByF0("MasterServerSecondaryIp");
            return setting == null ? null : setting.F1;
        }

        public static bool IsDomainAuth()
        {
            SettingsEntity setting = GetSettingByF0("IsDomainAuth");
            return setting != null && setting.F1 == "Y";
        }
    }
}

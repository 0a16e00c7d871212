using System.Linq;
using VelveTia.Dal;
using VelveTia.Entity;
using System;
using System.Collections.Generic;

namespace VelveTia.Business
{
    public static class ConfigsBLL
    {
        /// <summary>
        /// The config of a user ("U"): his own (0 when he has none); the default config of that type comes out.
        /// </summary>
        public static int GetConfigID(string configType, int id, out int defaultConfigID)
        {
            ConfigsEntity defaultConfig = new CommonDal().GetEntities<ConfigsEntity>("ConfigType=? AND IsDefault='Y'", configType).FirstOrDefault();
            defaultConfigID = defaultConfig == null ? 0 : defaultConfig.ConfigID;
            UsersEntity user = configType == "U" ? UsersBLL.GetUserByID(id) : null;
            return user == null ? 0 : user.ConfigID;
        }

        public static ConfigsEntity GetConfigByConfigID(int configId)
        {
            return new CommonDal().GetEntities<ConfigsEntity>("ConfigID=?", configId).FirstOrDefault();
        }

        public static ConfigFunctionEntity GetConfigFunctionByConfigID(int configId)
        {
            return new CommonDal().GetEntities<ConfigFunctionEntity>("ConfigID=?", configId).FirstOrDefault();
        }

        /// <summary>
        /// The function config of the group, else of its nearest parent group that has one.
        /// </summary>
        public static ConfigFunctionEntity GetNotNullFunctionConfigEntity(int groupId)
        {
            for (int depth = 0; groupId != 0 && depth < 100; depth++)
            {
                GroupsEntity group = GroupsBLL.GetGroupByID(groupId);
                if (group == null)
                {
                    break;
                }
                ConfigFunctionEntity function = GetConfigFunctionByConfigID(group.ConfigID);
                if (function != null)
                {
                    return function;
                }
                groupId = group.ParentID;
            }
            return null;
        }

        public static ConfigFeeEntity GetConfigFeeByConfigID(int configId)
        {
            return new CommonDal().GetEntities<ConfigFeeEntity>("ConfigID=?", configId).FirstOrDefault();
        }

        /// <summary>
        /// The unit prices of a fee config for a paper size: a large paper (OptionBLL LargePaperSizes, e.g. A3)
        /// counts as two pages in the page prices. No fee config: everything is free.
        /// </summary>
        public static void GetUnitCost(ConfigFeeEntity fee, string paperType, out decimal normalPurchase, out decimal normal_color_price,
            out decimal color_price, out decimal double_color_price, out decimal gray_price, out decimal ocr_price, out decimal a4_ocr_price,
            out decimal normalOCRPurchase, out decimal black_price, out decimal fullColor_price, out decimal a3_price, out decimal a4_price,
            out decimal a3_ocr_price, out bool isHD)
        {
            fee = fee ?? new ConfigFeeEntity();
            SettingsEntity large = OptionBLL.GetSettingByF0("LargePaperSizes");
            decimal pages = large != null && ("," + large.F1 + ",").Contains("," + paperType + ",") ? 2 : 1;
            normalPurchase = fee.NormalPurchase;
            normal_color_price = fee.NormalColorPrice * pages;
            color_price = fee.ColorPrice * pages;
            double_color_price = fee.DoubleColorPrice * pages;
            gray_price = fee.GrayPrice * pages;
            ocr_price = fee.OcrPrice;
            a4_ocr_price = fee.A4OcrPrice;
            normalOCRPurchase = fee.NormalOCRPurchase;
            black_price = fee.BlackPrice * pages;
            fullColor_price = fee.FullColorPrice * pages;
            a3_price = fee.A3Price;
            a4_price = fee.A4Price;
            a3_ocr_price = fee.A3OcrPrice;
            isHD = fee.IsHD == "Y";
        }

        public static ConfigQuotaEntity GetConfigQuotaByConfigID(int configID)
        {
            return new CommonDal().GetEntities<ConfigQuotaEntity>("ConfigID = ?", configID).FirstOrDefault();
        }

        /// <summary>
        /// The quota of a group's configuration, taken from the nearest parent group when the group's
        /// own configuration has none; null when no group up the tree has one.
        /// </summary>
        public static ConfigQuotaEntity GetNotNullQuotaConfigEntity(int groupID)
        {
            for (int depth = 0; groupID != 0 && depth < 100; depth++)
            {
                GroupsEntity group = GroupsBLL.GetGroupByID(groupID);
                if (group == null)
                {
                    return null;
                }
                ConfigQuotaEntity quota = GetConfigQuotaByConfigID(group.ConfigID);
                if (quota != null)
                {
                    return quota;
                }
                groupID = group.ParentID;
            }
            return null;
        }

        /// <summary>
        /// The Solvimex role of a user: RoleBase of its own configuration, else of its group's; "" for none.
        /// </summary>
        public static string GetUserRoleBase(UsersEntity user)
        {
            if (user == null)
            {
                return string.Empty;
            }
            int configID = user.ConfigID;
            if (configID == 0)
            {
                GroupsEntity group = GroupsBLL.GetGroupByID(user.GroupID);
                configID = group == null ? 0 : group.ConfigID;
            }
            ConfigsEntity config = GetConfigByConfigID(configID);
            return config == null ? string.Empty : config.RoleBase ?? string.Empty;
        }


        /// <summary>
        /// The function rights of a user: his own config's, else his group's (or its parents'), else the default's.
        /// </summary>
        public static ConfigFunctionEntity GetConfigFunctionByUserID(int userId)
        {
            UsersEntity user = UsersBLL.GetUserByID(userId);
            if (user == null)
            {
                return null;
            }
            int defaultConfigId;
            int configId = GetConfigID("U", userId, out defaultConfigId);
            return GetConfigFunctionByConfigID(configId) ?? GetNotNullFunctionConfigEntity(user.GroupID) ?? GetConfigFunctionByConfigID(defaultConfigId);
        }
    }
}

/*
 * Gives the Users row shape for CommonDal's mapping, with UserID first as the key that is filled
 * after an insert. Totals and the five current quota balances are decimals, and every Is... flag
 * is a string that holds the stored text.
 */
using System;

namespace VelveTia.Entity
{
    /// <summary>
    /// A user who prints; quotas and totals are money and pages (table Users).
    /// </summary>
    public class UsersEntity
    {
        public int UserID { get; set; }
        public int GroupID { get; set; }
        public int ConfigID { get; set; }
        public string UserName { get; set; }
        public string UserFullName { get; set; }
        public string UserPassword { get; set; }
        public string UserEmail { get; set; }
        public string UserType { get; set; }
        public string CardID { get; set; }
        public string MFPLoginID { get; set; }
        public string PINCode { get; set; }
        /// <summary>
        /// IDNumber is an int, unlike the string CardID and MFPLoginID, so a NULL cell reads as 0
        /// rather than null.
        /// </summary>
        public int IDNumber { get; set; }
        public string IsDeleted { get; set; }
        public string IsMonitored { get; set; }
        public string IsSaveImg { get; set; }
        public string IsManualAudit { get; set; }
        public string IsClientAudit { get; set; }
        public string IsAudit { get; set; }
        public string IsCardAudit { get; set; }
        public string IsFollowMe { get; set; }
        public string IsReceiveNotify { get; set; }
        public string IsUniversalDriverUserAudit { get; set; }
        public string ClientLanguage { get; set; }
        public string ClientIP { get; set; }
        public string ClientHostName { get; set; }
        public string ClientLoginStatus { get; set; }
        /// <summary>
        /// TotalJobs is a decimal here but an int in GroupsEntity and ProjectInfoEntity.
        /// Convert.ChangeType still maps an integer column into it.
        /// </summary>
        public decimal TotalJobs { get; set; }
        public decimal TotalPages { get; set; }
        public decimal TotalCost { get; set; }
        /// <summary>
        /// CurrentQuota and the four per-function balances line up by name with QuotaValue and the
        /// four ...Value fields of ConfigQuotaEntity.
        /// </summary>
        public decimal CurrentQuota { get; set; }
        public decimal CurrentMonoCopyQuota { get; set; }
        public decimal CurrentMonoPrintQuota { get; set; }
        public decimal CurrentColorCopyQuota { get; set; }
        public decimal CurrentColorPrintQuota { get; set; }
        /// <summary>
        /// QuotaLastUpdate and the other DateTime fields are not nullable, so a NULL cell leaves
        /// DateTime.MinValue.
        /// </summary>
        public DateTime QuotaLastUpdate { get; set; }
        public int LoginTimes { get; set; }
        public string LoginIP { get; set; }
        public DateTime LoginDttm { get; set; }
        public string SiteID { get; set; }
        public DateTime AddDate { get; set; }
        public DateTime UpdateDate { get; set; }
        public string UpdateBy { get; set; }
        public string UpdateIP { get; set; }
        public DateTime UpdateDttm { get; set; }
        public string Uda01 { get; set; }
        public string Uda02 { get; set; }
    }
}

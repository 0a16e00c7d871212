namespace VelveTia.Entity
{
    /// <summary>
    /// The quota a configuration gives; QuotaType D/W/M/Q/Y resets per period, N means no quota (table ConfigQuota).
    /// </summary>
    public class ConfigQuotaEntity
    {
        public int ConfigQuotaID { get; set; }
        public int ConfigID { get; set; }
        public string QuotaType { get; set; }
        public decimal QuotaValue { get; set; }
        public decimal MonoPrintValue { get; set; }
        public decimal ColorPrintValue { get; set; }
        public decimal MonoCopyValue { get; set; }
        public decimal ColorCopyValue { get; set; }
    }
}

namespace VelveTia.Common.DataStructure
{
    /// <summary>
    /// A licence decoded from a registration code (Utility.GetRegInfo); options are "Y" when granted.
    /// </summary>
    public class RegInfo
    {
        public string CompanyName { get; set; }
        public string RegCode { get; set; }
        public string MachineCode { get; set; }
        public string ExpDate { get; set; }
        public string DeadLineDate { get; set; }
        public string IsAutoSync { get; set; }
        public string IsProfessional { get; set; }
        public string EnableMultipleGroup { get; set; }
        // Most printers the licence allows, 0 for no limit.
        public int MaxPrinters { get; set; }
    }
}

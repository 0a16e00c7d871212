namespace VelveTia.Entity
{
    /// <summary>
    /// The functions ("Y"/"N") a configuration allows (table ConfigFunction).
    /// </summary>
    public class ConfigFunctionEntity
    {
        public int ConfigFunctionID { get; set; }
        public int ConfigID { get; set; }
        public string MonoPrint { get; set; }
        public string ColorPrint { get; set; }
        public string MonoCopy { get; set; }
        public string ColorCopy { get; set; }
        public string Scan { get; set; }
        public string Fax { get; set; }
    }
}

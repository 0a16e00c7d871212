namespace VelveTia.Entity
{
    /// <summary>
    /// The registration row the wizard writes: F8 build date, F9 database version (table RegInfo).
    /// </summary>
    public class RegInfoEntity
    {
        public int RegID { get; set; }
        public string CompanyName { get; set; }
        public string RegCode { get; set; }
        public string F8 { get; set; }
        public string F9 { get; set; }
    }
}

namespace VelveTia.Entity
{
    /// <summary>
    /// A rights/charge configuration that users, groups, printers and servers point to (table Configs).
    /// </summary>
    public class ConfigsEntity
    {
        public int ConfigID { get; set; }
        public string ConfigName { get; set; }
        public string ConfigType { get; set; }
        public string IsDefault { get; set; }
        public string RoleBase { get; set; }
    }
}

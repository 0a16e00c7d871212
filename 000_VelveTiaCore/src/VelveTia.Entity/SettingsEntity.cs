namespace VelveTia.Entity
{
    /// <summary>
    /// A settings row: F0 is the key, F1 the value (F2-F10 for settings with more fields) (table Settings).
    /// </summary>
    public class SettingsEntity
    {
        public int SettingID { get; set; }
        public string F0 { get; set; }
        public string F1 { get; set; }
        public string F2 { get; set; }
        public string F3 { get; set; }
        public string F4 { get; set; }
        public string F5 { get; set; }
        public string F6 { get; set; }
        public string F7 { get; set; }
        public string F8 { get; set; }
        public string F9 { get; set; }
        public string F10 { get; set; }
    }
}

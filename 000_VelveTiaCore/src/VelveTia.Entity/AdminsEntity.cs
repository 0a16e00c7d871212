namespace VelveTia.Entity
{
    /// <summary>
    /// An administrator of the web site and export service (table Admins).
    /// </summary>
    public class AdminsEntity
    {
        public int AdminID { get; set; }
        public string AdminName { get; set; }
        public string AdminPWD { get; set; }
    }
}

namespace VelveTia.Entity
{
    /// <summary>
    /// A user allowed to print on a project (table ProjectUsers).
    /// </summary>
    public class ProjectUsersEntity
    {
        public int ProjectUserID { get; set; }
        public int ProjectID { get; set; }
        public int UserID { get; set; }
    }
}

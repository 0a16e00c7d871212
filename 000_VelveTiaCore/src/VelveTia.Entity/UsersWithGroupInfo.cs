namespace VelveTia.Entity
{
    /// <summary>
    /// A user with the name of the group the user belongs to (query result, no table).
    /// </summary>
    public class UsersWithGroupInfo
    {
        public int UserID { get; set; }
        public string UserName { get; set; }
        public string GroupName { get; set; }
    }
}

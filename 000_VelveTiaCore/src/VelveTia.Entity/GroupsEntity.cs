namespace VelveTia.Entity
{
    /// <summary>
    /// A user group; Uda03 holds the level and Uda05 the directory path of an imported group (table Groups).
    /// </summary>
    public class GroupsEntity
    {
        public int GroupID { get; set; }
        public string GroupName { get; set; }
        public int ConfigID { get; set; }
        public int ParentID { get; set; }
        public string IsClientAudit { get; set; }
        public int TotalJobs { get; set; }
        public decimal TotalPages { get; set; }
        public decimal TotalCost { get; set; }
        public string Uda01 { get; set; }
        public string Uda02 { get; set; }
        public string Uda03 { get; set; }
        public string Uda04 { get; set; }
        public string Uda05 { get; set; }
    }
}

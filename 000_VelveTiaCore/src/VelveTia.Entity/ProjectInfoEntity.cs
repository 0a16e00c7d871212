namespace VelveTia.Entity
{
    /// <summary>
    /// A project that print jobs can be charged to (table ProjectInfo).
    /// </summary>
    public class ProjectInfoEntity
    {
        public int ProjectID { get; set; }
        public string ProjectName { get; set; }
        public int TotalJobs { get; set; }
        public decimal TotalPages { get; set; }
        public decimal TotalCost { get; set; }
    }
}

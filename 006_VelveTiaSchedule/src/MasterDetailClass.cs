/*
 * Plain data holder for one keyed, named row of page, cost and job totals; it has no behavior.
 */
namespace VelveTia.Schedule
{
    public class MasterDetailClass
    {
        public string Key { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Nothing here keeps this in step with the mono and color counts; each total is set
        /// separately.
        /// </summary>
        public int TotalPages { get; set; }
        public int TotalMonoPages { get; set; }
        public int TotalColorPages { get; set; }
        public decimal TotalCost { get; set; }
        public int TotalJobs { get; set; }
    }
}

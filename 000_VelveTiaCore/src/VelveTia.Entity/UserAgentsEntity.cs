namespace VelveTia.Entity
{
    /// <summary>
    /// AgentUserID may release the jobs of UserID (table UserAgents).
    /// </summary>
    public class UserAgentsEntity
    {
        public int UserAgentID { get; set; }
        public int UserID { get; set; }
        public int AgentUserID { get; set; }
    }
}

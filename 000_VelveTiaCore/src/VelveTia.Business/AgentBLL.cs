using VelveTia.BO;

namespace VelveTia.Business
{
    /// <summary>
    /// The print-server agent's requests.
    /// </summary>
    public static class AgentBLL
    {
        /// <summary>
        /// Whether the agent's key is the configured one (setting AgentKey; no key configured refuses all).
        /// </summary>
        public static bool ValidateKey(string key)
        {
            string expected = OptionBLL.GetAutoSyncSetting("AgentKey");
            return expected.Length > 0 && expected == key;
        }

        public static string GetAgentVersion()
        {
            return OptionBLL.GetAutoSyncSetting("AgentVersion");
        }

        /// <summary>
        /// The rule check of a job (WP, DEL, PC or NA), as SendJobInfo runs it.
        /// </summary>
        public static string CheckJob(JobDetail job)
        {
            string serverName, ruleMsg, config;
            int normalPort, envelopePort, clientPort;
            return CommonBLL.CheckJobDetail(job, out serverName, out normalPort, out envelopePort, out clientPort, out ruleMsg, out config);
        }
    }
}

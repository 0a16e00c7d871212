/*
 * Request body for an agent's print-usage batch: one AgentPrintUsage holding a validation string,
 * a request type and reported JobDetail rows.
 */
using System.Collections.Generic;

namespace VelveTia.BO
{
    /// <summary>
    /// Request body of AgentService: {"PrintUsage":{"Validate":..,"RequestType":..,"PrintLogs":[..]}}.
    /// </summary>
    public class AgentData
    {
        public AgentPrintUsage PrintUsage { get; set; }
    }

    public class AgentPrintUsage
    {
        public string Validate { get; set; }
        public string RequestType { get; set; }
        public List<JobDetail> PrintLogs { get; set; }
    }
}

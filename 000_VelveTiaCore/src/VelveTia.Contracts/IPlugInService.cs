/*
 * Declares the WCF operations that printer plug-ins call on the data server. They cover finding a
 * user from a name and password, an MFP login ID, a card ID or a printer address, and listing,
 * releasing or deleting held, audit and follow-me jobs. They also cover reading printer names,
 * addresses and groups, and reporting finished jobs with their costs. No operation is marked
 * one-way, so even the void ones such as ReleasePrintJob block the caller until the service
 * returns or faults. Cost lookup and result reporting are separate calls: the two GetTotal...
 * operations return a total and fill three part costs, which match the parameters of
 * SendJobResultWithCost and SendKMJobResultWithCost.
 */
using System.Collections;
using System.Collections.Generic;
using System.ServiceModel;
using VelveTia.BO;

namespace VelveTia.Contracts
{
    /// <summary>
    /// The DataServer's plug-in service (http://host:DataServerPort/PluginSvc): users, held and follow-me jobs,
    /// job results and costs for the printer plug-ins. Implemented by the DataServer's PlugInService.
    /// </summary>
    [ServiceContract]
    public interface IPlugInService
    {
        [OperationContract]
        bool UserValidate(string userName, string password);

        [OperationContract]
        AccountInfo GetAccountInfo(string userName, string printerIp);

        [OperationContract]
        string GetUserNameByMfpLoginId(string mfpLoginId);

        [OperationContract]
        string GetUserNameByCardId(string cardId);

        [OperationContract]
        Dictionary<string, string> GetPrintersByPrinterType(string printerType);

        [OperationContract]
        string GetCurrentSweapCardUserName(string printerIp);

        [OperationContract]
        List<AccountInfo> GetAllAccount();

        [OperationContract]
        List<AccountInfo> GetAccountByIndex(int index);

        [OperationContract]
        int GetAllAccountNumber();

        [OperationContract]
        List<PausedPrintJob> GetPausedPrintJobs(string userName, string printerIp);

        [OperationContract]
        List<PausedPrintJob> GetPausedPrintJobsByUserName(string userName);

        [OperationContract]
        List<PausedPrintJob> GetPausedPrintJobsAll();

        [OperationContract]
        List<PausedPrintJob> GetFollowMePrintJobs(string userName);

        [OperationContract]
        List<PausedPrintJob> GetFollowMeAndCardReleasePrintJobs(string userName);

        [OperationContract]
        List<PausedPrintJob> GetFollowMeAndCardReleaseVPrintJobs(string userName, List<int> vpidlst);

        [OperationContract]
        List<int> GetSameprgPrinterIDsByPrgids(List<string> prglst);

        /// <summary>
        /// Releases a list of job IDs to one printer address in a single round trip, where
        /// ReleaseFollowMeJob takes one job per call.
        /// </summary>
        [OperationContract]
        void ReleaseFollowMeJobs(List<string> jobIds, string printerIp);

        [OperationContract]
        List<PausedPrintJob> GetAuditJobByAduitUser(string userName);

        [OperationContract]
        void ReleaseAuditJob(string jobId, string auditUser);

        [OperationContract]
        void ReleasePrintJob(string jobId);

        [OperationContract]
        void ReleaseFollowMeJob(string jobId, string printerIp);

        [OperationContract]
        void DeletePrintJob(string jobId);

        [OperationContract]
        string GetOpenLdapAddress();

        [OperationContract]
        void SaveOpenLdapAddress(string address, bool changeCard);

        [OperationContract]
        void SendJobResult(JobDetailPlugIn jobDetailPlugIn);

        /// <summary>
        /// monoCost, colorCost and paperCost are ref, so WCF sends their values to the service and
        /// copies the service's values back into the caller's variables along with the returned
        /// total. The jobType default of "P" is a C# default that a WSDL-based client does not get,
        /// so such clients should pass it explicitly.
        /// </summary>
        [OperationContract]
        decimal GetTotalMonoColorPaperCost(string printerIP, PrintInfo printInfo, ref decimal monoCost, ref decimal colorCost, ref decimal paperCost, string jobType = "P");

        /// <summary>
        /// Uses the same output pattern as the print cost call, but the caller supplies paper size,
        /// copies, duplex and the color and mono page counts directly instead of a PrintInfo, and
        /// jobType defaults to "S".
        /// </summary>
        [OperationContract]
        decimal GetTotalScanMonoColorPaperCost(string printerIP, string paperSize, int copies, string duplex, int colorPages, int monoPages, ref decimal monoCost, ref decimal colorCost, ref decimal paperCost, string jobType = "S");

        [OperationContract]
        void SendJobResultWithCost(JobDetailPlugIn jobDetailPlugIn, decimal totalCost, decimal monoCost, decimal colorCost, decimal paperCost);

        [OperationContract]
        void SendKMJobResultWithCost(JobDetailPlugIn jobDetailPlugIn, decimal totalCost, decimal monoCost, decimal colorCost, decimal paperCost);

        [OperationContract]
        void SendCopyScanJobResult(JobDetailPlugIn jobDetailPlugIn);

        [OperationContract]
        bool IsLargePaper(string paperSize);

        [OperationContract]
        string GetRoleBaseByUserid(string userid);

        [OperationContract]
        string GetRoleBaseByUserName(string userName);

        [OperationContract]
        void SaveOpenLdapChangeCard(bool changeCard);

        [OperationContract]
        bool NeedChangeCardID();

        [OperationContract]
        bool UserNameBaseOnMFP();

        [OperationContract]
        void SaveUserNameBaseOnMFP(bool userNameBaseOnMFP);

        [OperationContract]
        string GetPrinterNameByPrinterIP(string printerIP);

        [OperationContract]
        string GetPrinterIPByPrinterName(string printerName);

        [OperationContract]
        string GetPrinterGroupidByPrinterIP(string printerIP);

        [OperationContract]
        List<int> GetVirtualPrinteridsByGrpidlst(List<string> gidlst, string printerIP);

        /// <summary>
        /// A Hashtable leaves the key and value types out of the contract, so clients get untyped
        /// entries and must cast what they read.
        /// </summary>
        [OperationContract]
        Hashtable GetMFPPrinterNameAndIp();

        [OperationContract]
        string GetUserRoleBase(string userName);

        /// <summary>
        /// The balance alone does not say whether the user is limited, so read it together with the
        /// isUnLimited out value.
        /// </summary>
        [OperationContract]
        decimal GetBalance(int userID, out bool isUnLimited);

        [OperationContract]
        bool CardBinding(string printerIpAddress, int userId);

        [OperationContract]
        void DenyPrintQueues(List<string> printQueueIds, string resultDesc);
    }
}

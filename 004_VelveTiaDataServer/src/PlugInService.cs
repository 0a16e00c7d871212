/*
 * Exposes the plug-in service contract by forwarding calls to business-layer classes for users,
 * printers, print queues, options, costs and print logs. Many methods pass straight through; the
 * rest turn lookups into plain values and return an empty string or empty list when the printer or
 * user is not found. Every queue query funnels its entities through GetPausedPrintJobsByQueues,
 * which copies each entry into a PausedPrintJob. Follow-me releases and cost-bearing job results
 * are handed to a new thread with their arguments packed in a List<object>, so those calls return
 * before the work is done and the caller never sees its outcome. The class keeps no fields, so
 * calls share no state here.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using VelveTia.Business;
using VelveTia.Entity;

using VelveTia.Contracts;
using VelveTia.Common;
using VelveTia.BO;
using System.Collections;
using System.Threading;
using VelveTia.KonicaMinolta;

namespace VelveTia.DataServer
{
    /// <summary>
    /// Stateless implementation of IPlugInService; each member delegates to a static business
    /// class, so instances can be created per call without losing anything.
    /// </summary>
    public class PlugInService : IPlugInService
    {
        #region IPlugInService Members

        public bool UserValidate(string userName, string password)
        {
            return VelveTia.Business.UsersBLL.Validate(userName, password);
        }

        public AccountInfo GetAccountInfo(string userName,string printerIp)
        {
            return VelveTia.Business.UsersBLL.GetAccountInfo(userName,printerIp);
        }

        /// <summary>
        /// Maps an MFP login ID to a user name; callers get string.Empty, not null, when no user
        /// matches.
        /// </summary>
        public string GetUserNameByMfpLoginId(string mfpLoginId)
        {
            UsersEntity userEntity = VelveTia.Business.UsersBLL.GetUserByMfpLoginId(mfpLoginId);
            if (userEntity != null)
            {
                return userEntity.UserName;
            }
            return string.Empty;
        }

        /// <summary>
        /// Same lookup pattern as the MFP login variant, keyed by card ID, with string.Empty for no
        /// match.
        /// </summary>
        public string GetUserNameByCardId(string cardId)
        {
            UsersEntity userEntity = VelveTia.Business.UsersBLL.GetUserByCardId(cardId);
            if (userEntity != null)
            {
                return userEntity.UserName;
            }

            return string.Empty;
        }

        /// <summary>
        /// Builds a map from printer IP to printer name for printers whose PrinterType equals the
        /// argument exactly.
        /// </summary>
        public Dictionary<string, string> GetPrintersByPrinterType(string printerType)
        {
            Dictionary<string, string> printers=new Dictionary<string,string>() ;
            // Any exception, including Dictionary.Add throwing on a repeated IP, is swallowed and
            // the dictionary is returned as filled so far; for example, if the second and third
            // matching printers share an IP, only the first two entries are added and later
            // printers are skipped.
            try
            {
                List<PrintersEntity> printersEntity = PrintersBLL.GetPrinters().Where(p => p.PrinterType == printerType).ToList();
                printersEntity.ForEach((p => printers.Add(p.PrinterIP,p.PrinterName)));
            }
            catch (Exception)
            {
            }
           
            return printers;
        }

        public string GetCurrentSweapCardUserName(string printerIp)
        {
            return UsersBLL.GetCurrentSweapCardUserName(printerIp);
        }

        public List<AccountInfo> GetAllAccount()
        {
            return UsersBLL.GetAllAccount();
        }

        public List<AccountInfo> GetAccountByIndex(int index)
        {
            return UsersBLL.GetAccountByIndex(index);
        }

        /// <summary>
        /// Counts accounts by loading the full account list, so its cost grows with the number of
        /// accounts.
        /// </summary>
        public int GetAllAccountNumber()
        {
            List<AccountInfo> list = new List<AccountInfo>();
            // The list created on the line above is replaced here; a null result falls through to
            // a count of 0.
            list = UsersBLL.GetAllAccount();
            if (list != null)
            {
                return list.Count;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns an empty list without querying the queue when the IP matches no printer, because
        /// the card-release query needs the printer's ID.
        /// </summary>
        public List<PausedPrintJob> GetPausedPrintJobs(string userName, string printerIp)
        {
            PrintersEntity printer = PrintersBLL.GetPrinterByPrinterIP(printerIp);
            if (printer == null)
            {
                return new List<PausedPrintJob>();
            }
            // Sorts by SUBMIT_TIME ascending, so the oldest submitted job comes first; the other
            // queue methods keep whatever order the business layer returns.
            IOrderedEnumerable<PrintQueueEntity> printQueues=PrintQueueBLL.GetCardReleaseQueue(userName, printer.PrinterID).OrderBy(p => p.SUBMIT_TIME);

            return GetPausedPrintJobsByQueues(printQueues);
        }

        public List<PausedPrintJob> GetPausedPrintJobsByUserName(string userName)
        {
            List<PrintQueueEntity> printQueues = PrintQueueBLL.GetCardReleaseQueue(userName);
            return GetPausedPrintJobsByQueues(printQueues);
        }

        public List<PausedPrintJob> GetPausedPrintJobsAll()
        {
            List<PrintQueueEntity> printQueues = PrintQueueBLL.GetCardReleaseQueue();
            return GetPausedPrintJobsByQueues(printQueues);
        }

        public List<PausedPrintJob> GetFollowMePrintJobs(string userName)
        {
            List<PrintQueueEntity> printQueues = PrintQueueBLL.GetFollowMeQueue(userName);
            return GetPausedPrintJobsByQueues(printQueues);
        }

        public List<PausedPrintJob> GetFollowMeAndCardReleasePrintJobs(string userName)
        {
            List<PrintQueueEntity> printQueues = PrintQueueBLL.GetFollowMeAndCardReleasePrintJobs(userName);
            return GetPausedPrintJobsByQueues(printQueues);
        }

        /// <summary>
        /// 获取特殊VP的列表
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="vpidlst"></param>
        /// <returns></returns>
        public List<PausedPrintJob> GetFollowMeAndCardReleaseVPrintJobs(string userName, List<int> vpidlst)
        {
            List<PrintQueueEntity> prinqueuelst = new List<PrintQueueEntity>();
            List<PrintQueueEntity> queuelst = PrintQueueBLL.GetFollowMeAndCardReleasePrintJobs(userName);

            foreach (int vpid in vpidlst)
            {
                // Where always yields a list, possibly empty, so only the Count test decides
                // whether anything is added.
                List<PrintQueueEntity> plst= queuelst.Where(p => p.PRINTERID == vpid).ToList();
                if (plst != null && plst.Count > 0)
                {
                    prinqueuelst.AddRange(plst);
                }
            }
            // If vpidlst repeats an ID, the same entries are added twice; Distinct removes repeats
            // using PrintQueueEntity's own equality.
            return GetPausedPrintJobsByQueues(prinqueuelst.Distinct());
        }

        /// <summary>
        /// 获取列表中的所有相同prgid中的打印机
        /// </summary>
        /// <param name="prglst"></param>
        /// <returns></returns>
        public List<int> GetSameprgPrinterIDsByPrgids(List<string> prglst)
        {
            List<int> ids = new List<int>();
            List<PrintersEntity> prgprinters = new List<PrintersEntity>();
            foreach (string str in prglst)
            {
                List<PrintersEntity> plst= PrintersBLL.GetPrintersByPgroupID(int.Parse(str));
                if (plst != null && plst.Count > 0)
                {
                    prgprinters.AddRange(plst);
                }
            }
            // An empty input list, or groups with no printers, end here with an empty ID list.
            if (prgprinters == null || prgprinters.Count == 0)
            {
                return ids;
            }
            ids= prgprinters.Select(p => p.PrinterID).Distinct().ToList();
            return ids;
        }

        /// <summary>
        /// Starts the release on a new thread and returns at once; the thread is a foreground
        /// thread, so the process waits for it before exiting.
        /// </summary>
        public void ReleaseFollowMeJobs(List<string> jobIds, string printerIp)
        {
            try
            {
                List<object> para = new List<object>();
                // Argument order is a contract with ReleaseFmjobsByPara: index 0 is the job ID
                // list, index 1 the printer IP.
                para.Add(jobIds);
                para.Add(printerIp);
                Thread thr = new Thread(new ParameterizedThreadStart(ReleaseFmjobsByPara));
                thr.Start(para);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Thread entry for ReleaseFollowMeJobs; it unpacks the two arguments by position, and any
        /// failure, such as a null printer IP making ToString throw, is caught and discarded.
        /// </summary>
        private void ReleaseFmjobsByPara(object para)
        {
            try
            {
                List<object> partlst = para as List<object>;
                List<string> jobids = partlst[0] as List<string>;
                string printip = partlst[1].ToString();
                PrintQueueBLL.ReleaseFollowMeJob(jobids, printip);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns the mapped audit queue only when GetAuditPrintQueue sets its out flag to true;
        /// when the flag is false, an empty list is returned even if the queue had entries.
        /// </summary>
        public List<PausedPrintJob> GetAuditJobByAduitUser(string userName)
        {
            bool notAuditer;
            List<PrintQueueEntity> printQueues = PrintQueueBLL.GetAuditPrintQueue(userName, out notAuditer);
            if (notAuditer)
            {
                return GetPausedPrintJobsByQueues(printQueues);
            }

            return new List<PausedPrintJob>();
        }

        /// <summary>
        /// Shared projection used by every queue query; QUEUE_ID becomes JobID, which is the ID
        /// later passed to the release, audit and deny methods, and ToList materializes the result
        /// so the source query runs once.
        /// </summary>
        private List<PausedPrintJob> GetPausedPrintJobsByQueues(IEnumerable<PrintQueueEntity> printQueues)
        {
            return printQueues.Select(q => new PausedPrintJob
            {
                JobID = q.QUEUE_ID,
                UserName = q.USER_NAME,
                Color = q.COLOR,
                Copies = q.COPIES,
                DocumentName = q.DOCUMENT_TITLE,
                Duplex = q.DUPLEX,
                SubmitTime = q.SUBMIT_TIME,
                TotalPages = q.TOTAL_PAGES,
                PaperSize = q.PAPER_SIZE,
                ComputerIp = q.IP
            }).ToList();
        }

        /// <summary>
        /// Wraps the single job ID in a list for the batch audit call, passing auditUser in both
        /// user positions.
        /// </summary>
        public void ReleaseAuditJob(string jobId, string auditUser)
        {
            PrintQueueBLL.AuditJobs(new List<string>() { jobId }, auditUser, auditUser, string.Empty, string.Empty, "P", false);
        }

        public void ReleasePrintJob(string jobId)
        {
            PrintQueueBLL.ReleaseCardAuditJob(new List<string>() { jobId });
        }

        public void ReleaseFollowMeJob(string jobId, string printerIp)
        {
            PrintQueueBLL.ReleaseFollowMeJob(jobId, printerIp);
        }

        /// <summary>
        /// Removal goes through the deny path with a fixed result description, so the job is
        /// recorded as denied by the plug-in.
        /// </summary>
        public void DeletePrintJob(string jobId)
        {
            PrintQueueBLL.DenyPrintQueues(new List<string>() { jobId }, "Plug-in Deny Job");
        }

        public string GetOpenLdapAddress()
        {
            return OptionBLL.GetOpenLdapAddress();
        }

        public void SaveOpenLdapAddress(string address, bool changeCard)
        {
            OptionBLL.SaveOpenLdapAddress(address, changeCard);
        }

        /// <summary>
        /// Saves the log synchronously, unlike the WithCost variants that save on a separate
        /// thread.
        /// </summary>
        public void SendJobResult(JobDetailPlugIn jobDetailPlugIn)
        {
            PrintLogsBLL.SavePrintLog(jobDetailPlugIn, "&");
        }


        /// <summary>
        /// 获取黑白页彩色页的费用及纸张费用等
        /// </summary>
        /// <param name="printInfo"></param>
        /// <param name="monoCost"></param>
        /// <param name="colorCost"></param>
        /// <param name="paperCost"></param>
        /// <param name="jobType"></param>
        /// <returns></returns>
        public decimal GetTotalMonoColorPaperCost(string printerIP,PrintInfo printInfo, ref decimal monoCost, ref decimal colorCost, ref decimal paperCost,string jobType="P")
        {
            // Costs come back through the ref parameters as well as the total return value; the
            // caller's initial values are passed in to the cost layer.
            return CostBLL.GetTotalMonoColorPaperCost(printerIP,printInfo, ref monoCost, ref colorCost, ref paperCost, jobType);
        }

        /// <summary>
        /// 获取复印、扫描黑白页、彩色页的费用以及纸张费用
        /// </summary>
        /// <param name="printerIP"></param>
        /// <param name="paperSize"></param>
        /// <param name="copies"></param>
        /// <param name="duplex"></param>
        /// <param name="colorPages"></param>
        /// <param name="monoPages"></param>
        /// <param name="monoCost"></param>
        /// <param name="colorCost"></param>
        /// <param name="paperCost"></param>
        /// <param name="jobType"></param>
        /// <returns></returns>
        public decimal GetTotalScanMonoColorPaperCost(string printerIP, string paperSize, int copies, string duplex, int colorPages, int monoPages, ref decimal monoCost, ref decimal colorCost, ref decimal paperCost, string jobType = "S")
        {
            // Copy and scan costing takes page counts and duplex directly instead of a PrintInfo;
            // jobType defaults to "S".
            return CostBLL.GetTotalScanMonoColorPaperCost(printerIP, paperSize, copies, duplex, colorPages, monoPages, ref monoCost, ref colorCost, ref paperCost, jobType);
        }


        /// <summary>
        /// Returns before the log is written; the five values are packed in the order job, total,
        /// mono, color, paper, which TaskRunByPara reads back by index.
        /// </summary>
        public void SendJobResultWithCost(VelveTia.BO.JobDetailPlugIn jobDetailPlugIn, decimal totalCost, decimal monoCost, decimal colorCost, decimal paperCost)
        {
            try
            {
                List<object> listpara = new List<object>();
                listpara.Add(jobDetailPlugIn);
                listpara.Add(totalCost);
                listpara.Add(monoCost);
                listpara.Add(colorCost);
                listpara.Add(paperCost);
                Thread thr = new Thread(new ParameterizedThreadStart(TaskRunByPara));
                thr.Start(listpara);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Identical packing to SendJobResultWithCost but dispatched to TaskRunByParaForKM, which
        /// uses the KM-specific log save.
        /// </summary>
        public void SendKMJobResultWithCost(JobDetailPlugIn jobDetailPlugIn, decimal totalCost, decimal monoCost, decimal colorCost, decimal paperCost)
        {
            try
            {
                List<object> listpara = new List<object>();
                listpara.Add(jobDetailPlugIn);
                listpara.Add(totalCost);
                listpara.Add(monoCost);
                listpara.Add(colorCost);
                listpara.Add(paperCost);
                Thread thr = new Thread(new ParameterizedThreadStart(TaskRunByParaForKM));
                thr.Start(listpara);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Each decimal is boxed in the list, turned to text and parsed back; both steps use the
        /// current culture, so the value round-trips unchanged, e.g. 1.25 becomes "1.25" and then
        /// 1.25 again.
        /// </summary>
        private void TaskRunByPara(object para)
        {
            try
            {
                List<object> partlst = para as List<object>;
                VelveTia.BO.JobDetailPlugIn jd = partlst[0] as VelveTia.BO.JobDetailPlugIn;

                decimal t = Convert.ToDecimal(partlst[1].ToString()); ;
                decimal m = Convert.ToDecimal(partlst[2].ToString());
                decimal c = Convert.ToDecimal(partlst[3].ToString());
                decimal p = Convert.ToDecimal(partlst[4].ToString());
                // A failure here, including a null job detail or a failed save, is swallowed;
                // nothing reports it to the plug-in.
                PrintLogsBLL.SavePrintLog(jd, t, m, c, p);
            }
            catch (Exception)
            {
            }
        
        }

        /// <summary>
        /// Same unpacking as TaskRunByPara; only the save call differs.
        /// </summary>
        private void TaskRunByParaForKM(object para)
        {
            try
            {
                List<object> partlst = para as List<object>;
                VelveTia.BO.JobDetailPlugIn jd = partlst[0] as VelveTia.BO.JobDetailPlugIn;

                decimal t = Convert.ToDecimal(partlst[1].ToString()); ;
                decimal m = Convert.ToDecimal(partlst[2].ToString());
                decimal c = Convert.ToDecimal(partlst[3].ToString());
                decimal p = Convert.ToDecimal(partlst[4].ToString());
                PrintLogsBLL.SavePrintLogForKM(jd, t, m, c, p);
            }
            catch (Exception)
            { 
            
            }
        }

        /// <summary>
        /// Copy and scan results use the same synchronous log save and separator as SendJobResult.
        /// </summary>
        public void SendCopyScanJobResult(JobDetailPlugIn jobDetailPlugIn)
        {
            PrintLogsBLL.SavePrintLog(jobDetailPlugIn, "&");
        }

        public bool IsLargePaper(string paperSize)
        {
            return OptionBLL.IsLargePaper(paperSize);
        }

        /// <summary>
        /// 获取用户的RoleBase
        /// </summary>
        /// <param name="userid"></param>
        /// <returns></returns>
        public string GetRoleBaseByUserid(string userid)
        {
            VelveTia.Entity.ConfigFunctionEntity config = VelveTia.Business.ConfigsBLL.GetConfigFunctionByUserID(int.Parse(userid));
            string roleBase;
            if (config.ColorCopy == "Y" && config.MonoCopy == "Y")
            {
                roleBase = "CC";
            }
            else if (config.ColorCopy == "N" && config.MonoCopy == "Y")
            {
                roleBase = "CN";
            }
            else
            {
                roleBase = "NN";
            }
            return roleBase;
        }
        /// <summary>
        /// 获取用户的RoleBase
        /// </summary>
        /// <param name="userName"></param>
        /// <returns></returns>
        public string GetRoleBaseByUserName(string userName)
        {
            VelveTia.Entity.UsersEntity user = VelveTia.Business.UsersBLL.GetUserByName(userName);
            return GetRoleBaseByUserid(user.UserID.ToString()); 
            
        }

        public void SaveOpenLdapChangeCard(bool changeCard)
        {
            OptionBLL.SaveChangeCardID(changeCard);
        }

        public bool NeedChangeCardID()
        {
            return OptionBLL.NeedChangeCardID();
        }

        public bool UserNameBaseOnMFP()
        {
            return OptionBLL.UserNameBaseOnMFP();
        }

        public void SaveUserNameBaseOnMFP(bool userNameBaseOnMFP)
        {
            OptionBLL.SaveUserNameBaseOnMFP(userNameBaseOnMFP);
        }

        /// <summary>
        /// Returns "" when no printer has this IP; the two lookups after it follow the same
        /// pattern.
        /// </summary>
        public string GetPrinterNameByPrinterIP(string printerIP)
        {
            PrintersEntity printer = PrintersBLL.GetPrinterByPrinterIP(printerIP);
            if (printer != null)
            { 
                return printer.PrinterName;
            }
            return "";
        }

        public string GetPrinterIPByPrinterName(string printerName)
        {
            PrintersEntity printer = PrintersBLL.GetPrinterByPrinterName(printerName);
            if (printer != null)
            {
                return printer.PrinterIP;
            }
            return "";
        }

        public string GetPrinterGroupidByPrinterIP(string printerIP)
        {
            PrintersEntity printer = PrintersBLL.GetPrinterByPrinterIP(printerIP);
            if (printer != null)
            {
                return printer.PrinterGroupID;
            }
            return "";
        }

        /// <summary>
        /// Resolves the physical printer first so that only virtual printers from the listed groups
        /// on the same ServerID are returned; an unknown IP gives an empty list, and no
        /// de-duplication is applied.
        /// </summary>
        public List<int> GetVirtualPrinteridsByGrpidlst(List<string> gidlst,string printerIP)
        {
            List<int> ids = new List<int>();
            PrintersEntity printer = PrintersBLL.GetPrinterByPrinterIP(printerIP);
            if (printer == null)
            {
                return ids;
            }
            List<PrintersEntity> vlst = PrintersBLL.GetVirtualPrintersByPgroupIDlst(gidlst)
                        .Where(p => p.ServerID ==printer.ServerID)
                        .ToList();
            if (vlst == null || vlst.Count == 0)
            {
                return ids;
            }
            ids = vlst.Select(p => p.PrinterID).ToList();
            return ids;
        }

        /// <summary>
        /// 获取打印机列表(名称和IP)
        /// </summary>
        /// <returns></returns>
        public Hashtable GetMFPPrinterNameAndIp()
        {
            return PrintersBLL.GetMFPPrinterNameAndIp();
        }


        /// <summary>
        /// 获取用户的RoleBase
        /// </summary>
        /// <param name="userName"></param>
        /// <returns></returns>
        public string GetUserRoleBase(string userName)
        {
            return UsersBLL.GetUserRoleBase(userName);
        }

        /// <summary>
        /// 判断用户是否为无限用户
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="isUnLimited"></param>
        /// <returns></returns>
        public decimal GetBalance(int userID, out bool isUnLimited)
        {
            return UsersBLL.GetBalance(userID, out isUnLimited);
        }

        /// <summary>
        /// 绑定用户和刷卡卡号
        /// </summary>
        /// <param name="printerIpAddress"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        public bool CardBinding(string printerIpAddress, int userId)
        {
            bool isBindSucceed = false;
            try
            {
                PrintersEntity printer = VelveTia.Business.PrintersBLL.GetPrinterByPrinterIP(printerIpAddress);
                if (printer == null)
                {
                    // Each failed lookup logs its reason and returns false before any user data
                    // changes.
                    LogHelper.WriteLog(string.Format("Can not fetch printer with IP address of {0}", printerIpAddress));
                    return false;
                }
                UsersEntity user = VelveTia.Business.UsersBLL.GetUserByID(userId);
                if (user == null)
                {
                    LogHelper.WriteLog(string.Format("Can not fetch user with user ID {0}" , userId));
                    return false;
                }
                string cardId = KMCommonHelper.GetCardIdFromHashtable(printer.PrinterID);
                LogHelper.WriteLog(string.Format("DataServer CardBinding, {0}, {1}", printerIpAddress, userId));
                // The card is written to the user only when the hashtable holds a non-empty card
                // ID for this printer.
                if (string.IsNullOrEmpty(cardId))
                {
                    LogHelper.WriteLog("Can not fetch card ID from Hashtable");
                    return false;
                }
                user.CardID = cardId;
                VelveTia.Business.UsersBLL.SaveUser(user);
                // Set only after SaveUser returns without throwing; an exception from any step is
                // logged and leaves the result false.
                isBindSucceed = true;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("CardBinding error.", ex);
            }

            return isBindSucceed;
        }

        /// <summary>
        /// Batch form of DeletePrintJob, with the caller supplying the result description.
        /// </summary>
        public void DenyPrintQueues(List<string> printQueueIds, string resultDesc)
        {
            PrintQueueBLL.DenyPrintQueues(printQueueIds, resultDesc);
        }

        #endregion
    }
}

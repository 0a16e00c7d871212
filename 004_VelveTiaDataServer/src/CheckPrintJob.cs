/*
 * Tracks which client host each user is logged in from, and reconciles print jobs that print
 * servers report. The login table in CommonBLL.HtLoginUserInfo is keyed by user name and holds a
 * three-item list: client IP, host name and "Y"/"N" login status. It is loaded from the user
 * records, then updated under lockobj on each login and logoff, and those changes are also saved
 * to the user record. EnQueue only sends a submission notice. CheckJob reconciles the stored queue
 * record, runs the rule check and posts a release or delete command to the print server on a
 * background thread. The two manual delete methods reverse the charges of a printed job and mark
 * its log deleted.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using log4net;

using VelveTia.BO;
using VelveTia.Business;
using VelveTia.Common;
using VelveTia.Contracts;
using VelveTia.Entity;

namespace VelveTia.DataServer
{
    /// <summary>
    /// 提交打印任务进行页数比较
    /// </summary>
    public class CheckPrintJob
    {
        /// <summary>
        /// The log
        /// </summary> 
        private static readonly ILog log = LogManager.GetLogger("DataServerLog");

        /// <summary>
        /// Guards HtLoginUserInfo in the three login-table methods; code that changes that table
        /// must take the same lock to keep the three-item entries consistent.
        /// </summary>
        public static object lockobj = new Object();

        //DB的锁对象
        public static object lockDbobj = new Object();

        /// <summary>
        /// Rebuilds the login table from the user records. Only users with a non-empty ClientIP are
        /// loaded, and an empty status becomes "N". Errors are logged and swallowed, so a failure
        /// while reading users leaves the table as it was.
        /// </summary>
        public static void LoadHstableFromDB()
        {
            try
            {
                List<UsersEntity> lstResult = UsersBLL.GetUsers();
                if ((lstResult == null) || (lstResult.Count == 0))
                {
                    // An empty or null user list returns before Clear, so the existing table is
                    // kept rather than emptied.
                    return;
                }
                // The table is created here outside the lock; the login method repeats this check
                // inside it.
                if (CommonBLL.HtLoginUserInfo == null)
                {
                    CommonBLL.HtLoginUserInfo = new Hashtable();
                }

                lock (lockobj)
                {
                    // Clearing and refilling under one lock means the login and logoff methods
                    // never see a half-built table.
                    CommonBLL.HtLoginUserInfo.Clear();
                    foreach (UsersEntity user in lstResult.Where(p => !string.IsNullOrEmpty(p.ClientIP)).ToList())
                    {
                        if (!CommonBLL.HtLoginUserInfo.ContainsKey(user.UserName))
                        {
                            // Value layout used by every method here: index 0 is the client IP, 1
                            // the host name, 2 the login status "Y" or "N".
                            List<string> tvalue = new List<string>();
                            tvalue.Add(user.ClientIP);
                            tvalue.Add(user.ClientHostName);
                            tvalue.Add(string.IsNullOrEmpty(user.ClientLoginStatus) ? "N" : user.ClientLoginStatus);
                            CommonBLL.HtLoginUserInfo.Add(user.UserName, tvalue);
                        }
                        else //这里为防止数据库中存在相同的user name
                        {
                            log.Info(string.Format("[LoadHstableFromDB]user {0} exist more than once.",user.UserName));
                            // With duplicate user names the last row read wins, e.g. two rows for
                            // one name with IPs A then B leave B in the table.
                            List<string> tvalue = CommonBLL.HtLoginUserInfo[user.UserName] as List<string>;
                            tvalue[0] = user.ClientIP;
                            tvalue[1] = user.ClientHostName;
                            tvalue[2] = string.IsNullOrEmpty(user.ClientLoginStatus) ? "N" : user.ClientLoginStatus;
                        }
                    }
                }                
            }
            catch (Exception ex)
            {
                log.Error("[LoadHstableFromDB]load hashtable from DB error,", ex);
            }
        }

        /// <summary>
        /// Records a login from userhostinfo for curUser. When the user was already logged in from
        /// a different IP, it first sends a logoff message to the old IP. Every path that changes
        /// the table also sets curUser's client fields and status "Y" and saves it through
        /// UsersBLL.UpdateUser. Exceptions are logged by message only and not rethrown.
        /// </summary>
        public static void CheckClientLoginUserInfo(LoginUserHostInfo userhostinfo, UsersEntity curUser)
        {
            lock (lockobj)
            {
                try
                {
                    if (CommonBLL.HtLoginUserInfo == null)
                    {
                         CommonBLL.HtLoginUserInfo = new Hashtable();
                    }
                    //登录用户在hashtable中已经存在,说明该登录用户的已经被登录,只需要再次初始化后面相应的参数就好
                    if (CommonBLL.HtLoginUserInfo.ContainsKey(curUser.UserName))
                    {
                        List<string> tvalue = CommonBLL.HtLoginUserInfo[curUser.UserName] as List<string>;
                        // Reads all three slots; both places that create entries add exactly three
                        // items.
                        string str_orignal_ip = tvalue[0];
                        string str_orignal_hostname = tvalue[1];
                        string str_orignal_loginStatus = tvalue[2];
                        //如果用户是非登录，那么直接将其置为登录，如果将原来已经登录的用户正常登出则会进入此项
                        if (str_orignal_loginStatus == "N")
                        {
                            tvalue[0] = userhostinfo.HostIP;
                            tvalue[1] = userhostinfo.HostName;
                            tvalue[2] = "Y";
                            curUser.ClientIP = userhostinfo.HostIP;
                            curUser.ClientHostName = userhostinfo.HostName;
                            curUser.ClientLoginStatus = "Y";
                            UsersBLL.UpdateUser(curUser);
                        }
                        //如果Hashtable中存在ip，那么比较hashTable中存储的客户端IP和最新登录的客户端IP,如果不相同,说明此客户端用户的ip已经发生了变化,那么则需要向之前此客户端用户登录过的客户端发送logoff信息.
                        else if ((!string.IsNullOrEmpty(str_orignal_ip)) && (str_orignal_ip != userhostinfo.HostIP))
                        {
                            // The message goes to the previously stored IP, not the new one.
                            CommonBLL.SendToClientLogoffMsg("Logoff", "Logoff", str_orignal_ip, 8083);

                            //这里同样需要将hashtable中记录的ip进行初始化
                            tvalue[0] = userhostinfo.HostIP;
                            tvalue[1] = userhostinfo.HostName;
                            tvalue[2] = "Y";

                            //这里还需要将数据库中存储的ip进行重新初始化
                            curUser.ClientIP = userhostinfo.HostIP;
                            curUser.ClientHostName = userhostinfo.HostName;
                            curUser.ClientLoginStatus = "Y";
                            UsersBLL.UpdateUser(curUser);
                        }
                        else
                        {
                            //当行为一个正常登录的用户时,不作任何处理
                        }

                    }
                    else //原来指定的用户名不存在，若为登录则说明是新登录的用户,将IP地址记录其中
                    {
                        // A user absent from the table is added with status "Y"; the key check and
                        // Add run under the same lock, so Add does not find a duplicate key here.
                        List<string> tvalue = new List<string>();
                        tvalue.Add(userhostinfo.HostIP);
                        tvalue.Add(userhostinfo.HostName);
                        tvalue.Add("Y");
                        CommonBLL.HtLoginUserInfo.Add(curUser.UserName, tvalue);

                        curUser.ClientIP = userhostinfo.HostIP;
                        curUser.ClientHostName = userhostinfo.HostName;
                        curUser.ClientLoginStatus = "Y";
                        UsersBLL.UpdateUser(curUser);
                    }
                }
                catch(Exception ex)
                {
                    log.Error("[CheckClientLoginUserInfo] Exception->" + ex.Message);
                }
            }                    
        }

       /// <summary>
       /// Marks curUser logged off in the table and in the user record. Returns true only when the
       /// user name is a key of the table; a null table, an unknown user or an exception returns
       /// false. The stored IP and host name are kept, and the login method overwrites them anyway
       /// when it sees status "N".
       /// </summary>
       public static bool CheckClientLogoffUserInfo(LoginUserHostInfo userhostinfo, UsersEntity curUser)
        {
            lock (lockobj)
            {
                try
                {
                    if (CommonBLL.HtLoginUserInfo == null)
                    {
                        log.Info(string.Format("[CheckClientLogoffUserInfo] the hashtable is null, cannot logoff this user:{0}.", curUser.UserName));
                        return false;
                    }

                    //需要logoff的用户如果在hashtable中存在的话,需要将其在hashtable中的状态改为"N"(这种情况主要是指在服务端启动之前已经有用户已经登录,当这个用户logoff时,那么此时是无法在之前在Hashtable中取出此用户的loginstatus的信息,所以这里就直接将其在此标志为非登录状态),
                    //而如果非登录用户的不存在在Hashtable中的话,则无需任何处理
                    if (CommonBLL.HtLoginUserInfo.ContainsKey(curUser.UserName))
                    {
                        List<string> tvalue = CommonBLL.HtLoginUserInfo[curUser.UserName] as List<string>;
                        tvalue[2] = "N";

                        curUser.ClientLoginStatus = "N";
                        // Only the status is changed on curUser; its ClientIP and ClientHostName
                        // are saved as passed in.
                        UsersBLL.UpdateUser(curUser);
                        log.Info(string.Format("[CheckClientLogoffUserInfo] logoff user:{0} in hashtable successfully.", curUser.UserName));
                        return true;
                    }

                    log.Info(string.Format("[CheckClientLogoffUserInfo] cannot find this logoff user:{0} in hashtable.", curUser.UserName));
                    return false;
                }
                catch (Exception ex)
                {
                    log.Error("[CheckClientLogoffUserInfo] Exception->" + ex.Message);
                    return false;
                }
            }            
        }

        /// <summary>
        /// 提交的打印任务缓存
        /// </summary>
        /// <param name="jobDetail"></param>
        public static void EnQueue(JobDetail jobDetail)
        {
            // Only sends a type "1" submission notice; nothing is queued or stored here.
            log.Debug(string.Format("Print Job EnQueue,JobID={0}", jobDetail.JobID));

            #region 发送通知

            DateTime submitTime = new DateTime();
            // An unparsable SubmitTime falls back to the server's current time instead of failing.
            if (!DateTime.TryParse(jobDetail.SubmitTime, out submitTime))
            {
                submitTime = DateTime.Now;
            }
            // Mono pages are Pages minus ColorPages, e.g. 10 pages with 3 colour gives 7 and 3.
            // Duplex 0 maps to "S" and any other value to "D".
            NotifyHelper helper = new NotifyHelper("1", jobDetail.PrinterName, jobDetail.HostName, jobDetail.UserName, jobDetail.DocName, submitTime, jobDetail.PageSize, jobDetail.Duplex == 0 ? "S" : "D", jobDetail.Pages - jobDetail.ColorPages, jobDetail.ColorPages, jobDetail.Copies, string.Empty);
            // The notice is sent on its own thread and not awaited, so EnQueue returns at once and
            // errors in Send do not reach the caller.
            Thread thread = new Thread(new ThreadStart(helper.Send));
            thread.Start();
            #endregion
        }

        /// <summary>
        /// 手动删除打印任务
        /// </summary>
        /// <param name="jobDetail"></param>
        public static void ManualDeleteJob(ManualDeleteJobDetail jobDetail)
        {

            //先判断必填数据
            log.Info(string.Format("ManualDeleteJob Start...->JobID={0}", jobDetail.JobID));
            // Reverses the charges of a printed job and marks its log deleted. Errors are logged
            // and rethrown to the caller.
            try
            {
                // An empty ID returns silently, without the end log message.
                if (string.IsNullOrEmpty(jobDetail.JobID))
                {
                    return;
                }

                // The ID is cut to its first 16 characters for the lookup, and the caller's object
                // is changed too; a 20-character ID becomes its first 16.
                jobDetail.JobID = jobDetail.JobID.Length >= 16 ? jobDetail.JobID.Substring(0, 16) : jobDetail.JobID;

                PrintLogsEntity printLogEn = PrintLogsBLL.GetPrintLogByFunctionGUIDPurely(jobDetail.JobID);
                if (printLogEn != null)
                {
                    // Cost and pages are captured before TotalCost is zeroed below, so the
                    // reversal uses the amounts that were charged.
                    decimal orignPrice = printLogEn.TotalCost, orignTotalPage = printLogEn.TotalPages;
                    string orignProjectID = printLogEn.ProjectID;

                    string strorignStatus = printLogEn.Status;
                    //update 配额信息
                    UsersEntity userInfo = UsersBLL.GetUserByID(printLogEn.UserID);
                    // Charges are reversed only for status "P" with a known user. Any other
                    // status, or a missing user, still reaches the "D" update below with no
                    // refund.
                    if ((strorignStatus == "P") && (userInfo != null))
                    {
                        // When charging only on projects is enabled and the log has a project,
                        // group totals were not charged, so they are not reversed either.
                        bool chargeOnProject = (!string.IsNullOrEmpty(orignProjectID)) && OptionBLL.EnableChargeOnlyOnProject();

                        // Example: a log with cost 2.50 and 5 pages lowers the user's TotalCost by
                        // 2.50, TotalPages by 5 and TotalJobs by 1, and raises CurrentQuota by
                        // 2.50.
                        userInfo.TotalCost -= orignPrice;
                        userInfo.TotalJobs--;
                        userInfo.TotalPages -= orignTotalPage;

                        userInfo.CurrentQuota += orignPrice;
                        // A user with ID -1 is adjusted in memory but not saved; the group check
                        // below has the same rule.
                        if (userInfo.UserID != -1)
                        {
                            UsersBLL.UpdateUser(userInfo);
                        }

                        if (!chargeOnProject)
                        {
                            GroupsEntity userGroup = GroupsBLL.GetGroupByID(userInfo.GroupID);
                            if (userGroup != null)
                            {
                                userGroup.TotalJobs--;
                                userGroup.TotalPages -= orignTotalPage;
                                userGroup.TotalCost -= orignPrice;
                                if (userGroup.GroupID != -1)
                                {
                                    GroupsBLL.UpdateGroup(userGroup);
                                }
                            }
                        }

                        // Project totals are reversed whenever the log has a project, whether or
                        // not chargeOnProject is set.
                        if (!string.IsNullOrEmpty(orignProjectID))
                        {
                            // A missing project is skipped, so the user and group updates stand
                            // and the log is still marked deleted.
                            ProjectInfoEntity project = ProjectBLL.GetProjectByID(orignProjectID);
                            if (project != null)
                            {
                                project.TotalJobs--;
                                project.TotalPages -= orignTotalPage;
                                project.TotalCost -= orignPrice;
                                ProjectBLL.SaveProject(project);
                            }
                        }
                    }                 

                    // Runs for any found log. A repeated delete of the same job refunds nothing
                    // more, because its status is no longer "P".
                    printLogEn.Status = "D";
                    printLogEn.ResultDesc = "Manual Delete Job";
                    printLogEn.TotalCost = 0;
                    PrintLogsBLL.UpdatePrintLog(printLogEn);
                }
                log.Info("ManualDeleteJob End...");
            }
            catch (Exception ex)
            {
                log.Error("ManualDeleteJob Error", ex);
                throw;
            }
        }

        /// <summary>
        /// 手动删除共享的打印任务（多文档打印）
        /// </summary>
        /// <param name="jobDetail"></param>
        public static void ManualDeleteJobShared(ManualDeleteJobDetail jobDetail)
        {

            //先判断必填数据
            log.Info(string.Format("ManualDeleteJob Start...->JobID={0}", jobDetail.JobID));
            // Same steps as ManualDeleteJob: the ID is truncated to 16 characters, the user, group
            // and project totals of a "P" log are reversed, and the log is marked "D" with zero
            // cost. Errors are rethrown.
            try
            {
                if (string.IsNullOrEmpty(jobDetail.JobID))
                {
                    return;
                }

                jobDetail.JobID = jobDetail.JobID.Length >= 16 ? jobDetail.JobID.Substring(0, 16) : jobDetail.JobID;

                PrintLogsEntity printLogEn = PrintLogsBLL.GetPrintLogByFunctionGUIDPurely(jobDetail.JobID);
                if (printLogEn != null)
                {
                    decimal orignPrice = printLogEn.TotalCost, orignTotalPage = printLogEn.TotalPages;
                    string orignProjectID = printLogEn.ProjectID;

                    string strorignStatus = printLogEn.Status;
                    //update 配额信息
                    UsersEntity userInfo = UsersBLL.GetUserByID(printLogEn.UserID);
                    // Logs in any status other than "P" skip the refund but are still marked
                    // deleted.
                    if ((strorignStatus == "P") && (userInfo != null))
                    {
                        bool chargeOnProject = (!string.IsNullOrEmpty(orignProjectID)) && OptionBLL.EnableChargeOnlyOnProject();

                        userInfo.TotalCost -= orignPrice;
                        userInfo.TotalJobs--;
                        userInfo.TotalPages -= orignTotalPage;

                        userInfo.CurrentQuota += orignPrice;
                        if (userInfo.UserID != -1)
                        {
                            UsersBLL.UpdateUser(userInfo);
                        }

                        if (!chargeOnProject)
                        {
                            GroupsEntity userGroup = GroupsBLL.GetGroupByID(userInfo.GroupID);
                            if (userGroup != null)
                            {
                                userGroup.TotalJobs--;
                                userGroup.TotalPages -= orignTotalPage;
                                userGroup.TotalCost -= orignPrice;
                                if (userGroup.GroupID != -1)
                                {
                                    GroupsBLL.UpdateGroup(userGroup);
                                }
                            }
                        }

                        if (!string.IsNullOrEmpty(orignProjectID))
                        {
                            ProjectInfoEntity project = ProjectBLL.GetProjectByID(orignProjectID);
                            project.TotalJobs--;
                            project.TotalPages -= orignTotalPage;
                            project.TotalCost -= orignPrice;
                            ProjectBLL.SaveProject(project);
                        }
                    }

                    // Zeroing TotalCost here is why the amounts were copied into locals first.
                    printLogEn.Status = "D";
                    printLogEn.ResultDesc = "Manual Delete Job";
                    printLogEn.TotalCost = 0;
                    PrintLogsBLL.UpdatePrintLog(printLogEn);
                }
                log.Info("ManualDeleteJob End...");
            }
            catch (Exception ex)
            {
                log.Error("ManualDeleteJob Error", ex);
                throw;
            }
        }

        /// <summary>
        /// checkPrintJob
        /// </summary>
        /// <param name="jobDetail"></param>
        public static void CheckJob(JobDetail jobDetail)
        {
            // Reconciles the print server's report against the stored queue record, checks the job
            // against the rules and posts release_job or delete_job to the print server. Returns
            // early for a null job, a moved paused record, a backup message or a result of "NA".
            if (jobDetail == null)
            {
                log.Info("jobDetail is null, cannot check this job.");
                return;
            }
            //如果发现这个Job的打印队列和提交时间均与记录的Job相同,且这个Job已经被打印到暂停队列上,
            //这说明是由于用户的误操作,将本来处于暂停状态的打印任务被手动打印,那么此时需要将数据库中原来存储的这个打印任务所对应的的打印任务相关记录删除(主要是打印任务Job运行总价格大于0的打印任务)

            log.Info(string.Format("Print Job DeQueue:JobID={0}", jobDetail.JobID));

            DateTime submitTime = new DateTime();
            try
            {
                // With the fallback to the current time, the stored submit time will not match
                // unless it was stored at that same moment, so the stored record is treated as a
                // different submission and deleted below.
                if (!DateTime.TryParse(jobDetail.SubmitTime, out submitTime))
                {
                    submitTime = DateTime.Now;
                }

                // The lookup uses the print server name and the Windows job number; the submit
                // time tells the two cases below apart.
                PrintQueueEntity printQueue = PrintQueueBLL.GetPrintQueueByServerNameAndJobID(jobDetail.PrintServerName, jobDetail.JobIDWindows.ToString());
                if (printQueue != null)
                {
                    //第一种情况是(同一个job对应的数据库中存储printQueue的提交总打印时间是和jobDetail中的上一次提交的时间不一样),这说明是新提交的相对应的打印任务
                    if (printQueue.SUBMIT_TIME != submitTime)
                    {
                        log.Warn(string.Format("This PrintJob(JobId={0}) has been manually deleted in the print driver, existed PrintQueueID={1}", jobDetail.JobID, printQueue.QUEUE_ID));
                        //将存储在的老的printqueue删除
                        PrintQueueBLL.DeletePrintQueue(printQueue);
                    }
                    //第二种情况是(同一个job对应的数据中存储printQueue的提交总时间是和jobDetail中的相同),且打印队列不相同(这说明这个Job的打印任务已经被打印到暂停队列上)，则需要将老的打印任务
                    //先删除,然后将相同的打印提交时间的新的打印任务更新其Job的id以及相关的其他信息
                    else if ((printQueue.SUBMIT_TIME == submitTime))
                    {
                        log.Warn(string.Format("This PrintJob(JobId={0}) has been paused for audit, existed PrintQueueID={1}", jobDetail.JobID, printQueue.QUEUE_ID));

                        // Same time and another queue ID: the record is moved to the new ID by a
                        // delete followed by an insert with the new layout, copies and duplex, and
                        // the method returns without a rule check or command. Same time and same
                        // ID falls through to the check.
                        if (printQueue.QUEUE_ID != jobDetail.JobID)
                        {
                            PrintQueueBLL.DeletePrintQueue(printQueue);
                            printQueue.QUEUE_ID = jobDetail.JobID;
                            printQueue.Orientation = jobDetail.Orientation;
                            printQueue.HasNInOne = jobDetail.HasNInOne;
                            printQueue.PaperSource = jobDetail.PaperSource;
                            printQueue.NInOne = jobDetail.NInOne;
                            printQueue.PageHeight = jobDetail.PageHeight;
                            printQueue.PageWidth = jobDetail.PageWidth;
                            printQueue.ActualCopies = jobDetail.Copies;
                            printQueue.ActualDuplex = jobDetail.Duplex;
                            PrintQueueBLL.InsertPrintQueue(printQueue);
                            return;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("GetPrintQueueByServerNameAndJobID Error", ex);
                // Errors in this step are rethrown, so no command is sent for the job.
                throw;
            }

            string ruleMsg = string.Empty;
            string serverName = "localhost";
            string strpcPrintSetingOrignalConfig = string.Empty;
            // These defaults survive only if CheckJobDetail throws before assigning them, since a
            // normal return assigns every out argument.
            int normalPrinterPortSetting = 8082;
            int envelopePrinterPortSetting = 8081;
            int clientPortSetting = 8083;
            
            try
            {
                // Backup messages are only saved to the print log. If saving fails, the error is
                // logged and the job then goes through the normal check.
                if (jobDetail.MsgType == "Job_info_Backup")
                {
                    PrintLogsBLL.SavePrintLog(jobDetail);
                    return;
                }
            }
            catch(Exception ex)
            {
                log.Error(string.Format("Job Info Backup Error:{0}", ex.Message));
            }

            //判断是否合法
            string result = string.Empty;//“DEL”为删除,无权打印； “WP” 为允许打印；”PC"为在客户端弹出，由客户主动点击打印
            try
            {
                // Any exception here turns the result into "DEL", so a failing check leads to a
                // delete command.
                result = CommonBLL.CheckJobDetail(jobDetail, out serverName, out normalPrinterPortSetting, out envelopePrinterPortSetting,
                    out clientPortSetting, out ruleMsg, out strpcPrintSetingOrignalConfig);
                log.Info(string.Format("Check Print Job[{0}],DriverType={1},Result={2},ResultDesc={3}", jobDetail.JobID, jobDetail.DriverType, result, ruleMsg));
                // No command and no notice are sent for "NA".
                if (result == "NA") //当所有的规则中都没有包含详细描述时,不对其进行检查
                {
                    return;
                }

            }
            catch (Exception eex)
            {
                log.Error(string.Format("Check Job Detail Error.", jobDetail.JobID), eex);
                result = "DEL";
            }

            //向PrintServer发送命令放行或删除任务
            #region Release Print Job

            //PQueue
            List<PQueue> queues = new List<PQueue>();
            //对所有的PQueue进行设置
            queues = new List<PQueue>
            {
                new PQueue
                {
                    // The single queue entry uses the job ID as both JobId and FunctionGuid, with
                    // the Windows job number as JobNum.
                    JobId = jobDetail.JobID,
                    FunctionGuid = jobDetail.JobID,
                    QueueName =jobDetail.QueueName,
                    PrinterName = jobDetail.PrinterName,
                    EnableAdv="N",
                    JobNum = jobDetail.JobIDWindows
                }
            };

            // Only "WP" releases the job; "PC", "DEL" and any other result send delete_job.
            PrintJobs job = new PrintJobs
            {
                MsgType = result == "WP" ? "release_job" : "delete_job",
                Queues = queues
            };
            string data = Utility.GetSerializerJson<PrintJobs>(job);

            log.Info(string.Format("Release Print Job,ServerName:{0},MsgType={1}", serverName, job.MsgType));
            log.Debug(string.Format("Release Print Job,Msg:{0}", data));

            // An empty QueueName selects the normal printer port, otherwise the envelope port. The
            // request goes to the job's print server; serverName is only logged.
            HttpHelper http = new HttpHelper
            {
                HttpUrl = string.Format("http://{0}:{1}/", jobDetail.PrintServerName, string.IsNullOrEmpty(jobDetail.QueueName) ? normalPrinterPortSetting : envelopePrinterPortSetting),
                Method = "POST",
                Data = data
            };
            // The POST runs on its own thread and is not awaited, so the client message and notice
            // below can go out before the print server answers.
            RequestUserviceHelper helper = new RequestUserviceHelper(http, jobDetail.JobID, strpcPrintSetingOrignalConfig);
            Thread thread = new Thread(new ThreadStart(helper.Request));
            thread.Start();

            if (job != null && job.MsgType == "release_job")
            {
                String clientLanguage = "ENG";

                string authMode = OptionBLL.GetAuthMode();
                string loginUserName = string.Empty;
                // In "COMP" mode the user is looked up by the job's host name, otherwise by its
                // user name.
                if (authMode == "COMP")
                {
                    loginUserName = jobDetail.HostName;
                }
                else
                {
                    loginUserName = jobDetail.UserName;
                }
                UsersEntity userEn = UsersBLL.GetUserByName(loginUserName);
                if (userEn != null)
                {
                    clientLanguage = userEn.ClientLanguage;
                    // Any IsMonitored value other than "N", including null, shows the release
                    // message in the user's client language.
                    if (userEn.IsMonitored != "N")
                    {
                        CommonBLL.ShowClientsMsgWithClientLanguage("ClientMsg_Message16", jobDetail, clientPortSetting, null, null, clientLanguage);
                    }
                }
                else
                {
                    log.Info(string.Format("[release_job]UsersBLL.GetUserByName(jobDetail.UserName) returns null-->{0}", loginUserName));
                }
            }

            // Notice type "2" marks a release and "3" a delete. It is stamped with the current
            // time rather than the submit time and carries the rule message.
            NotifyHelper notifyHelper = new NotifyHelper((job != null && job.MsgType == "release_job" ? "2" : "3"), jobDetail.PrinterName, jobDetail.HostName, jobDetail.UserName, jobDetail.DocName,
                DateTime.Now, jobDetail.PageSize, jobDetail.Duplex == 0 ? "S" : "D", (jobDetail.Pages - jobDetail.ColorPages), jobDetail.ColorPages,
                jobDetail.Copies, ruleMsg);
            Thread notifyThread = new Thread(new ThreadStart(notifyHelper.Send));
            notifyThread.Start();
            #endregion
        }

    }
}

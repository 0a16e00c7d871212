/*
 * Exposes the data server's HTTP operations to remote callers. Each operation reads its request
 * either from a query string or from a UTF-8 request body holding JSON. It answers with a short
 * status string, an object or a stream. ClientRequest dispatches on a Type parameter to check,
 * release or deny a queued print job. The stream operations deserialize JSON through Utility and
 * hand the result to business classes such as CheckPrintJob, PrintQueueBLL, UsersBLL and AgentBLL.
 * Each call runs on its own instance and shares only the static logger, so the operations need no
 * call order, and many failures are caught and turned into codes such as "DEL", "Error" or "DB
 * Error".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using VelveTia.Business;
using VelveTia.BO;
using VelveTia.Common;
using VelveTia.Contracts;
using VelveTia.Entity;
using System.ServiceModel.Channels;
using System.Net;

namespace VelveTia.DataServer
{
    /// <summary>
    /// PerCall gives every request a fresh instance; the class keeps no instance fields, so the
    /// only thing shared between calls is the static logger.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class DataServerHttp : IDataServerHttp
    {
        /// <summary>
        /// Static, so all per-call instances write to the same log4net logger named
        /// "DataServerLog".
        /// </summary>
        protected static readonly log4net.ILog log = log4net.LogManager.GetLogger("DataServerLog");

        #region Auditor Client


        /// <summary>
        /// Type "C" answers whether a job on a printer needs client auditing, plus any project
        /// list; "V" releases a queued job after optional credential and project checks; "D" denies
        /// a queued job. Any other Type answers "Error".
        /// </summary>
        public string ClientRequest(string queryString)
        {
            string rawQueryString = queryString;
            // The unescaped whole string serves only the log line, and the regex replaces any
            // Password value with *** before it is written.
            queryString = Unescape(queryString);
            log.Info(String.Format("[Client]Client Request String:{0}", Regex.Replace(queryString, "Password=[^&]*", "Password=***")));


            // Parsing uses the raw text because Unescape restores & and =; unescaping first would
            // let an escaped & or = inside a value split the pairs wrongly.
            Hashtable queryParam = GetQueryParam(rawQueryString);
            // Iterates over a copy of the keys, because assigning to a Hashtable entry while
            // enumerating its live Keys collection throws InvalidOperationException.
            foreach (object key in new ArrayList(queryParam.Keys))
                queryParam[key] = Unescape(queryParam[key].ToString());
            // Read once per request: enableProject governs the project list in "C" and the project
            // check in "V", and enableClientFunc governs the credential check in "V".
            bool enableProject = OptionBLL.EnableProject();
            bool enableClientFunc = OptionBLL.EnableClient();



            // A missing ServerName, PrinterName or UserName, or an unknown server or printer, all
            // answer "N".
            if (queryParam["Type"].ToString() == "C")
            {
                if (queryParam["ServerName"] == null) return "N";
                string serverName = queryParam["ServerName"].ToString();
                ServersEntity server = ServersBLL.GetServerByServerName(serverName);

                if (server == null)
                {
                    log.Warn(String.Format("[Client]Can not found Server with ServerName:{0}, make sure the server is being monitored ", serverName));
                    return "N";
                }
                if (queryParam["PrinterName"] == null || queryParam["UserName"] == null) return "N";
                string printerName = queryParam["PrinterName"].ToString();
                string userName = queryParam["UserName"].ToString();
                var printer = PrintersBLL.GetPrinterByPrinterName(printerName);
                if (printer == null)
                {
                    log.Warn(string.Format("[Client]Can not found Printer with PrinterName:{0}", printerName));
                    return "N";
                }
                var user = UsersBLL.GetUserByName(userName);
                // The answer starts as "N" and becomes "C" only when the printer has client
                // auditing set to "Y" and the user or the group asks for it.
                string clientCheck = "N";
                // A user not in the database still gets "C" from an auditing printer, returned at
                // once without any project list.
                if (user == null)
                {
                    if (printer.IsClientAudit == "Y")
                        return "C";
                }
                else
                {
                    GroupsEntity group = GroupsBLL.GetGroupByID(user.GroupID);
                    // The user's own flag wins: "Y" forces auditing, "N" overrides a group "Y",
                    // and any other value defers to the group. Example: user flag empty with group
                    // "Y" gives "C", while user "N" with group "Y" stays "N".
                    if (printer.IsClientAudit == "Y")
                    {
                        if (user.IsClientAudit == "Y") clientCheck = "C";
                        else if (user.IsClientAudit != "N" && group.IsClientAudit == "Y") clientCheck = "C";
                    }
                }

                // Project names are appended after the audit letter. A user in projects Alpha and
                // Beta on an auditing printer gets "CP[Alpha,Beta,]", with a comma after the last
                // name. A user with no projects gets only the letter.
                if (enableProject && user != null)
                {
                    List<string> projectNames = ProjectBLL.GetProjectNamesByUserId(user.UserID);
                    if (projectNames.Count == 0) clientCheck += String.Empty;
                    else
                    {
                        StringBuilder projectList = new StringBuilder();
                        projectList.Append("P[");


                        projectNames.ForEach(q => projectList.Append(q.ToString()).Append(","));

                        projectList.Append("]");

                        clientCheck += projectList.ToString();
                    }

                }

                log.Info(String.Format("[Client]Client Check Result:{0}", clientCheck));

                if (clientCheck != String.Empty)
                    return clientCheck;
                else
                    return "N";
            }
            else if (queryParam["Type"].ToString() == "V")
            {
                // Password and ProjectName are optional and default to an empty string.
                string userName = queryParam["UserName"].ToString();
                string serverName = queryParam["ServerName"].ToString();
                string jobId = queryParam["JobID"].ToString();
                string password = queryParam["Password"] == null ? String.Empty : queryParam["Password"].ToString();
                string projectName = queryParam["ProjectName"] == null ? String.Empty : queryParam["ProjectName"].ToString();

                // The job is matched by print server name plus job GUID. No match answers "NF",
                // distinct from the "Error" of a failed check.
                var q = PrintQueueBLL.GetPrintQueueByServerNameAndGUID(serverName, jobId);
                if (q == null)
                {
                    log.Warn(string.Format("[Client]Can not found the PrintQueue with Print Server={0},JobID={1}", serverName, jobId));
                    log.Info(string.Format("[Client]Return string NF to Client."));
                    return "NF";
                }
                log.Info(String.Format("[Client]PrintQueue found:Print Server={0},JobID={1}", serverName, jobId));

                // User, group and printer start from the queue entry's owner and printer, not from
                // the name the client sent.
                var user = UsersBLL.GetUserByID(q.USERID);
                var group = GroupsBLL.GetGroupByID(user.GroupID);
                var printerS = PrintersBLL.GetPrinterByPrinterID(q.PRINTERID);


                // Credentials are checked only when client functions are enabled and at least one
                // of user, group or printer has client auditing "Y". Otherwise the job is released
                // without a password.
                if (enableClientFunc)
                {
                    if (user.IsClientAudit == "Y" || group.IsClientAudit == "Y" || printerS.IsClientAudit == "Y")
                    {
                        // The domain or database check is chosen by the global option, and either
                        // failure answers "Error" without releasing the job.
                        if (OptionBLL.IsDomainAuth())
                        {
                            if (UsersBLL.ValidateUserByDomain(userName, password) == false)
                            {
                                log.Warn(string.Format("[Client]Domain Validate Error: UserName={0}", userName));
                                return "Error";
                            }
                        }
                        else
                        {
                            // After database validation succeeds, the job is reassigned below to
                            // the account named in the request. After domain validation it stays
                            // with the queue owner.
                            if (UsersBLL.Validate(userName, password) == false)
                            {
                                log.Warn(string.Format("[Client]DB Validate Error: UserName={0}", userName));
                                return "Error";
                            }
                            // if DB user found, use the DB user
                            user = UsersBLL.GetUserByName(userName);
                        }
                    }
                }
                ProjectInfoEntity pro = null;
                // A non-blank ProjectName must name a project whose member list contains the
                // current user; otherwise the answer is "Error" and nothing is released.
                if (enableProject)
                {
                    if (!string.IsNullOrEmpty(projectName) && projectName.Trim() != string.Empty)
                    {
                        pro = ProjectBLL.GetProjectByName(projectName);
                        var projectUsers = ProjectBLL.GetUserByProjectID(pro.ProjectID);
                        if (projectUsers.Count(u => u.UserID == user.UserID) == 0)
                        {
                            log.Warn(string.Format("[Client]Project Validate Error."));
                            return "Error";
                        }
                    }
                }

                // The possibly reassigned user and any validated project are written onto the
                // queue entry before ReleaseClientJob receives it.
                q.USER_NAME = user.UserName;
                q.USERID = user.UserID;

                if (pro != null)
                {
                    q.PROJECT_ID = pro.ProjectID;
                    q.PROJECT_NAME = pro.ProjectName;
                }
                PrintQueueBLL.ReleaseClientJob(q);
                log.Info(string.Format("[Client]PrintQueue Released, DOCUMENT_TITLE={0}", q.DOCUMENT_TITLE));
                return "OK";
            }
            else if (queryParam["Type"].ToString() == "D")
            {
                // Missing parameters or an unknown job answer "Error". A found job is denied
                // alone, through DenyPrintQueues with the reason "Client Deny".
                if (queryParam["ServerName"] == null || queryParam["JobID"] == null) return "Error";
                string serverName = queryParam["ServerName"].ToString();
                string jobId = queryParam["JobID"].ToString();
                var q = PrintQueueBLL.GetPrintQueueByServerNameAndGUID(serverName, jobId);
                if (q == null)
                {
                    log.Error(string.Format("[Client]Can not found the PrintQueue with Print Server={0},JobID={1} when delete the PrintQueue.", serverName, jobId));
                    return "Error";
                }
                PrintQueueBLL.DenyPrintQueues(new List<PrintQueueEntity>() { q }, "Client Deny");
                log.Info(string.Format("[Client]PrintQueue Deleted, DOCUMENT_TITLE={0}", q.DOCUMENT_TITLE));
                return "OK";
            }

            return "Error";
        }

        #endregion

        #region Lexmark Request
        /// <summary>
        /// Reads and logs the body, parses it as a query string and looks up the caller's address,
        /// then answers an empty string.
        /// </summary>
        public string LexmarkRequest(Stream stream)
        {
            string steamValue = GetSteamValue(stream);
            log.Info(String.Format("[Lexmark]Lexmark Request String:{0}", steamValue));
            Hashtable queryParam = GetQueryParam(steamValue);

            string ipaddress = GetRemoteIpAddress();

            return String.Empty;
        }
        #endregion Lexmark Request

        #region send job
        /// <summary>
        /// Handles a Login or Logoff message sent as JSON. Answers "DEL" for an empty body, an
        /// unknown user or a body that cannot be processed; "Error" for a failed password check or
        /// failed logoff; "DB Error" when the exception wraps a SqlException; and "NA" otherwise,
        /// including a MsgType that is neither Login nor Logoff.
        /// </summary>
        public string ClientUserLoginOrLogoff(Stream stream)
        {
            string steamValue = GetSteamValue(stream);
            if (String.IsNullOrEmpty(steamValue))
            {
              log.Warn("[ClientUserLoginOrLogoff]Client user login info is null or empty.");
              return "DEL";
            }
            // The case-insensitive regex keeps the "Password" key and colon through group $1 and
            // replaces only the quoted value, so "password": "x" is logged as "password": "***".
            log.Info(String.Format("[ClientUserLoginOrLogoff]Recieve ClientUserInfo Json is:{0}",
                                   Regex.Replace(steamValue, "(\"Password\"\\s*:\\s*)\"[^\"]*\"", "$1\"***\"", RegexOptions.IgnoreCase)));
            
            try
            {
              LoginUserHostInfo clientUserInfo = Utility.DeSerializerFromJson<LoginUserHostInfo>(steamValue);
              log.Info(String.Format("[ClientUserLoginOrLogoff]Recieve ClientUserInfo:UserName:{0},HostIP:{1},HostName:{2}"
                                     ,clientUserInfo.UserName,clientUserInfo.HostIP,clientUserInfo.HostName));
              
              if (clientUserInfo == null)
              {
                log.Error("[ClientUserLoginOrLogoff]Recieve ClientUserInfo userDetail is null");
                return "Error";
              }

              UsersEntity user = UsersBLL.GetUserByName(clientUserInfo.UserName);
              if (user == null)
              {
                log.Warn(String.Format("[ClientUserLoginOrLogoff]Client user {0} does not exist in DB.", clientUserInfo.UserName));
                return "DEL";
              }

              // Replaces the name from the message with the stored spelling, so validation and
              // CheckPrintJob use the form held in the database.
              clientUserInfo.UserName = user.UserName;
              if (clientUserInfo.MsgType == "Login")
              {
                  if (OptionBLL.IsDomainAuth())
                  {
                      if (UsersBLL.ValidateUserByDomain(clientUserInfo.UserName, clientUserInfo.Password) == false)
                      {
                          log.Warn(string.Format("[ClientUserLoginOrLogoff]Domain Validate Error: UserName={0}", clientUserInfo.UserName));
                          return "Error";
                      }
                  }
                  else
                  {
                      if (UsersBLL.Validate(clientUserInfo.UserName, clientUserInfo.Password) == false)
                      {
                          log.Warn(string.Format("[ClientUserLoginOrLogoff]DB Validate Error: UserName={0}", clientUserInfo.UserName));
                          return "Error";
                      }
                  }
                
                // Only a validated login reaches CheckPrintJob, which receives both the message
                // and the stored user.
                CheckPrintJob.CheckClientLoginUserInfo(clientUserInfo,user);
              }
              else if(clientUserInfo.MsgType == "Logoff")
              {
                if(!CheckPrintJob.CheckClientLogoffUserInfo(clientUserInfo, user))
                {
                  log.Warn(String.Format("[ClientUserLoginOrLogoff]Client user {0} logoff failed.", clientUserInfo.UserName));
                  return "Error";
                }
              }
            }
            catch (Exception e)
            {
              // A SqlException wrapped as the inner exception is reported as an unreachable
              // database with "DB Error". Every other exception is treated as a bad message and
              // answers "DEL".
              if (e.InnerException is System.Data.SqlClient.SqlException)
              {
                log.Error("[ClientUserLoginOrLogoff]SqlException,can not connect DB");
                return "DB Error";
              }
              else
              {
                log.Error("[ClientUserLoginOrLogoff]DeSerializer JobDetail Error.", e);
                return "DEL";
              }
            }
            log.Info("[ClientUserLoginOrLogoff]return NA");
            return "NA";
        }

        /// <summary>
        /// Accepts a print job description as JSON and passes it to CheckPrintJob. Answers "NA"
        /// when accepted, "DEL" for an empty or unprocessable body, and "DB Error" when the
        /// exception wraps a SqlException.
        /// </summary>
        public string SendJobInfo(Stream stream)
        {
            string steamValue = GetSteamValue(stream);
            if (string.IsNullOrEmpty(steamValue))
            {
                log.Warn("JobInfo was null or empty.");
                return "DEL";
            }
            try
            {
                JobDetail jobDetail = Utility.DeSerializerFromJson<JobDetail>(steamValue);

                // Server and printer names may arrive with HTML character references; they are
                // converted to plain characters before any later step uses them.
                jobDetail.PrintServerName = Utility.ConvertHTMLCharacterToRealCharacter(jobDetail.PrintServerName);
                jobDetail.PrinterName = Utility.ConvertHTMLCharacterToRealCharacter(jobDetail.PrinterName);

                log.Info(string.Format("Recieve JobInfo:ServerName:{0},JobDetail:{1}", jobDetail.PrintServerName, steamValue));

                log.Info(String.Format("Recieve JobInfo: PrintServerName={0},PrinterName={1},Username={2},Docname={3},JobID={4},JobNum={5},SubmitTime={6},FindKeyWord={7},FindFilterKeyWord={8},Orientation={9},HasNInOne={10},PaperSource={11}, PageHeight={12},PageWidth={13}",
                                        jobDetail.PrintServerName, jobDetail.PrinterName, jobDetail.UserName, jobDetail.DocName, jobDetail.JobID, jobDetail.JobIDWindows, jobDetail.SubmitTime, jobDetail.FindKeyWord, jobDetail.FindFilterKeyWord, jobDetail.Orientation, jobDetail.HasNInOne, jobDetail.PaperSource, jobDetail.PageHeight, jobDetail.PageWidth));

                // With HA enabled, the reported server name and host address are replaced by the
                // values ServersBLL.GetServerHaVProp returns for that server, and the second log
                // line records the result.
                if (OptionBLL.EnableHA())
                {
                    string batSerer, hostIP;
                    ServersBLL.GetServerHaVProp(jobDetail.PrintServerName, out batSerer, out hostIP);
                    jobDetail.PrintServerName = batSerer;
                    jobDetail.HostIPAddress = hostIP;

                    log.Info(String.Format("Recieve JobInfo Change to HA: PrintServerName={0},PrinterName={1},Username={2},Docname={3},JobID={4},JobNum={5},SubmitTime={6},FindKeyWord={7},FindFilterKeyWord={8},Orientation={9},HasNInOne={10},PaperSource={11}, PageHeight={12},PageWidth={13}",
                                        jobDetail.PrintServerName, jobDetail.PrinterName, jobDetail.UserName, jobDetail.DocName, jobDetail.JobID, jobDetail.JobIDWindows, jobDetail.SubmitTime, jobDetail.FindKeyWord, jobDetail.FindFilterKeyWord, jobDetail.Orientation, jobDetail.HasNInOne, jobDetail.PaperSource, jobDetail.PageHeight, jobDetail.PageWidth));
                }

                
                // A job with neither ClientIP nor HostName is only noted in the log here; it is
                // still queued and checked below.
                if (string.IsNullOrEmpty(jobDetail.ClientIP) && string.IsNullOrEmpty(jobDetail.HostName))
                {
                    log.Info("Recieve info clientip hostname both empty, cannot send info to client.");
                }
                
                // EnQueue runs before CheckJob, and both receive the same JobDetail after the name
                // and HA adjustments.
                CheckPrintJob.EnQueue(jobDetail);
                CheckPrintJob.CheckJob(jobDetail);

            }
            catch (Exception e)
            {
                if (e.InnerException is System.Data.SqlClient.SqlException)
                {
                    log.Error("SqlException,can not connect DB");
                    return "DB Error";
                }
                else
                {
                    log.Error("DeSerializer JobDetail Error.", e);
                    return "DEL";
                }
            }

            return "NA";
        }

        /// <summary>
        /// Returns the stored card ID of the user named in a CardId message, or an empty string for
        /// an unknown user. Answers "ERROR" for an empty body, another MsgType or any exception.
        /// </summary>
        public string GetCardId(Stream stream)
        {
            string steamValue = GetSteamValue(stream);
            if (string.IsNullOrEmpty(steamValue))
            {
                log.Warn("Get Card Id is null or empty.");
                return "ERROR";
            }
            try
            {
                log.Info("Get Card Id is running...");
                var getCardIdDetail = Utility.DeSerializerFromJson<GetCardIdDetail>(steamValue);

                if (getCardIdDetail.MsgType != "CardId")
                {
                    log.Info("Get Card Id .MsgType != CardId");
                    return "ERROR";
                }

                log.Info(String.Format("Recieve Get card id info: UserName={0}", getCardIdDetail.UserName));

                var user = UsersBLL.GetUserByName(getCardIdDetail.UserName);
                return user != null ? user.CardID : string.Empty;
            }
            catch (Exception e)
            {
                if (e.InnerException is System.Data.SqlClient.SqlException)
                {
                    log.Error("SqlException,can not connect DB");
                    return "ERROR";
                }
                else
                {
                    log.Error("DeSerializer GetCardIdDetail Error.", e);
                    return "ERROR";
                }
            }
        }

        /// <summary>
        /// Forwards a Manual_delete message to CheckPrintJob.ManualDeleteJob. A different MsgType
        /// answers "NA" without doing anything, the same answer a processed request gets.
        /// </summary>
        public string ManualDeleteJob(Stream stream)
        {
            string steamValue = GetSteamValue(stream);
            if (string.IsNullOrEmpty(steamValue))
            {
                log.Warn("ManualDeleteJob JobInfo was null or empty.");
                return "DEL";
            }
            try
            {
                log.Info("ManualDeleteJob running...");
                var jobDetail = Utility.DeSerializerFromJson<ManualDeleteJobDetail>(steamValue);

                if (jobDetail.MsgType != "Manual_delete")
                {
                    log.Info("ManualDeleteJob jobDetail.MsgType != Manual_delete");
                    return "NA";
                }

                log.Info(String.Format("Recieve ManualDeleteJob JobInfo: JobID={0}", jobDetail.JobID));

                CheckPrintJob.ManualDeleteJob(jobDetail);
            }
            catch (Exception e)
            {
                if (e.InnerException is System.Data.SqlClient.SqlException)
                {
                    log.Error("SqlException,can not connect DB");
                    return "DB Error";
                }
                else
                {
                    log.Error("DeSerializer ManualDeleteJobDetail Error.", e);
                    return "DEL";
                }
            }

            return "NA";
        }

        /// <summary>
        /// for shared printer ,because need to call VSentinel to delete job
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        public string ManualDeleteJobShared(Stream stream)
        {
            string steamValue = GetSteamValue(stream);
            if (string.IsNullOrEmpty(steamValue))
            {
                log.Warn("ManualDeleteJobShared JobInfo was null or empty.");
                return "DEL";
            }
            try
            {
                log.Info("ManualDeleteJobShared running...");
                var jobDetail = Utility.DeSerializerFromJson<ManualDeleteJobDetail>(steamValue);

                // Only Manual_delete_shared messages are handled; any other type answers "NA" with
                // no action.
                if (jobDetail.MsgType != "Manual_delete_shared")
                {
                    log.Info("ManualDeleteJobShared jobDetail.MsgType != Manual_delete_shared");
                    return "NA";
                }

                log.Info(String.Format("Recieve ManualDeleteJobShared JobInfo: JobID={0}", jobDetail.JobID));

                // The queue entry is looked up by the message's job ID. When it exists, a
                // delete_job message is sent to its print server over HTTP before the local
                // handling below.
                var q = PrintQueueBLL.GetPrintQueueByID(jobDetail.JobID);

                if (q != null)
                {
                    
                    string serverName = q.PRINT_SERVER;
                    var server = ServersBLL.GetServerByServerName(serverName);
                    // The server record's Uda02 field supplies the port used in the request URL.
                    string vsentinelPort = server.Uda02;

                    List<PQueue> queues;
                    {
                        queues = new List<PQueue>();
                        // The single queue item carries the job ID in both JobId and FunctionGuid.
                        queues = new List<PQueue> {
                            new PQueue() { JobId = jobDetail.JobID,
                                           FunctionGuid = jobDetail.JobID
                                          }
                        };
                        PrintJobs printJobs = new PrintJobs() { MsgType = "delete_job", Queues = queues };
                        string requestStr = Utility.GetSerializerJson<PrintJobs>(printJobs);
                        log.Info(String.Format("Release Print Job,ServerName:{0},MsgType={1}", serverName, printJobs.MsgType));
                        log.Debug(String.Format("Release Print Job,Msg:{0}", requestStr));


                        HttpHelper httpHelper = new HttpHelper();
                        httpHelper.HttpUrl = string.Format("http://{0}:{1}/", serverName, vsentinelPort);
                        httpHelper.Method = "POST";
                        httpHelper.Data = requestStr;
                        RequestUserviceHelper requestHelper = new RequestUserviceHelper(httpHelper, jobDetail.JobID, String.Empty);
                        // The POST runs on a separate thread, so this method returns without
                        // waiting for the print server, and that request's outcome does not change
                        // the returned status.
                        Thread newThread = new Thread(requestHelper.Request);
                        newThread.Start();
                    }

                }

                // Runs whether or not the queue entry was found.
                CheckPrintJob.ManualDeleteJobShared(jobDetail);
            }
            catch (Exception e)
            {
                if (e.InnerException is System.Data.SqlClient.SqlException)
                {
                    log.Error("SqlException,can not connect DB");
                    return "DB Error";
                }
                else
                {
                    log.Error("DeSerializer ManualDeleteJobDetail Error.", e);
                    return "DEL";
                }
            }

            return "NA";
        }


        #endregion

        #region 2.0 service

        /// <summary>
        /// Returns the printers of a monitored server, with a status in MsgType. CheckReg values 1,
        /// 2 and 3 map to "RegEx", "NoServersFound" and "MachinecodeError", and any other value
        /// leaves "New". Customer codes D, W or M override all of these with "CustomercodeError".
        /// Example: CheckReg 2 with customer code W gives "CustomercodeError". Any exception
        /// returns null instead of a list.
        /// </summary>
        public PrinterList GetPrinterList(Stream stream)
        {
            try
            {
                string val = "New";
                int checkRegValue = OptionBLL.CheckReg();
                if (checkRegValue == 1)
                {
                    val = "RegEx";
                }
                else if (checkRegValue == 2)
                {
                    val = "NoServersFound";
                }
                else if (checkRegValue == 3)
                {
                    val = "MachinecodeError";
                }

                string customerCode = OptionBLL.GetCustomerCode();
                if (customerCode == "D" || customerCode == "W" || customerCode == "M")
                {
                    val = "CustomercodeError";
                }

                string steamValue = GetSteamValue(stream);
                log.Debug(String.Format("GetPrinterList Request:{0}", steamValue));
                ServerInfo serverInfo = Utility.DeSerializerFromJson<ServerInfo>(steamValue);
                // In HA mode the requested server name is swapped for the one GetServerHaVProp
                // returns; the host address it also returns is not used here.
                if (OptionBLL.EnableHA())
                {
                    string batSerer, hostIP;
                    ServersBLL.GetServerHaVProp(serverInfo.ServerName, out batSerer, out hostIP);
                    serverInfo.ServerName = batSerer;
                }
                ServersEntity server = ServersBLL.GetServerByServerName(serverInfo.ServerName);
                var printers = new List<PrinterObj>();
                // An unknown or unmonitored server still gets a reply, with an empty printer list
                // and the status computed above.
                if (server != null && server.IsMonitored == "Y")
                {
                    printers = PrintersBLL.GetPrinters(serverInfo);
                }

                PrinterList obj = new PrinterList() { MsgType = val, Printers = printers };
                return obj;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        #region Vsentinel to get regisiter info

        /// <summary>
        /// Passes null to CheckRegInfo and returns its text unchanged.
        /// </summary>
        public string GetRegInfo()
        {
            return OptionBLL.CheckRegInfo(null);
        }

        #endregion

        #region avalon plugin test connection
        /// <summary>
        /// Answers "Y" without calling any other component, so success shows only that the service
        /// is reachable.
        /// </summary>
        public string TestConnection()
        {
            return "Y";
        }
        #endregion
        #region avalon plugin print result
        /// <summary>
        /// Writes a reported print result to the print log. Errors are logged and swallowed, and
        /// nothing is returned to the caller either way.
        /// </summary>
        public void PrintResult(Stream stream)
        {
            try
            {
                string steamValue = GetSteamValue(stream);
                log.Debug(String.Format("PrintResult Request:{0}", steamValue));
                PrintResult printResult = Utility.DeSerializerFromJson<PrintResult>(steamValue);
                PrintLogsBLL.UpdatePrintLogResult(printResult);
            }
            catch (Exception ex)
            {
                log.Error("PrintResult Error", ex);
            }
        }
        #endregion
        #region avalon plugin test SetHttpServerPort
        /// <summary>
        /// Stores the port from a ServerInfo message against its server name. Answers "Y" on
        /// success and "N" on any exception.
        /// </summary>
        public string SetHttpServerPort(Stream stream)
        {
            try
            {
                string steamValue = GetSteamValue(stream);
                log.Debug(String.Format("SetHttpServerPort Request:{0}", steamValue));
                ServerInfo serverInfo = Utility.DeSerializerFromJson<ServerInfo>(steamValue);
                ServersBLL.SaveHttpServerPort(serverInfo.ServerName, serverInfo.ServerPort);
                return "Y";
            }
            catch (Exception ex)
            {
                log.Error("SetHttpServerPort Error", ex);
                return "N";
            }
        }
        #endregion
        #region agent

        /// <summary>
        /// A request is examined by RequestType only after AgentBLL.ValidateKey accepts its key.
        /// Answers are UTF-8 streams: "OK", the agent version, the upgrade package text, the
        /// CheckJob result, or an empty stream for an unknown type or a missing package. A
        /// deserialization or processing failure answers "Error".
        /// </summary>
        public Stream AgentService(Stream stream)
        {
          string remoteIP = GetRemoteIpAddress();
            string steamValue = GetSteamValue(stream);

            if (string.IsNullOrEmpty(steamValue))
            {
                log.Error("Agent Data was null or empty.");
                return new MemoryStream(Encoding.UTF8.GetBytes("Error"));
            }
            log.Debug(String.Format("AgentService Request:{0}", steamValue));
            try
            {
                AgentData agentData = Utility.DeSerializerFromJson<AgentData>(steamValue);

                if (!AgentBLL.ValidateKey(agentData.PrintUsage.Validate))
                {
                    log.Error(string.Format("User Validate Failed:key={0}", agentData.PrintUsage.Validate));
                    return GetStream("Validate Error");
                }
                switch (agentData.PrintUsage.RequestType)
                {
                    case "TestSpeed":
                        {
                            return GetStream("OK");
                        }
                    case "Version":
                        {
                            return GetStream(AgentBLL.GetAgentVersion());
                        }
                    case "Upgrade":
                        {
                            // The upgrade package is read as text from Avalon\Upgrade\Pack.up
                            // under the install path. If the file is absent, the switch breaks and
                            // the empty stream at the end is returned.
                            string filename = Path.Combine(Utility.GetInstallPath(), @"Avalon\Upgrade\Pack.up");
                            if (File.Exists(filename))
                            {
                                StreamReader sr = new StreamReader(filename);
                                string upgradeStr = sr.ReadToEnd();
                                sr.Close();
                                return GetStream(upgradeStr);
                            }
                        }
                        break;
                    case "CheckJob":
                        {
                          // Only the first entry of PrintLogs is checked. An empty list makes
                          // First throw, which the catch turns into "Error".
                          var result = AgentBLL.CheckJob(agentData.PrintUsage.PrintLogs.First());
                          
                            return GetStream(result);
                        }
                    case "PrintLogs":
                        {
                            // Each log entry is saved by a separate call, and "OK" follows only
                            // after the loop finishes. An exception part way stops the loop and
                            // answers "Error".
                            agentData.PrintUsage.PrintLogs.ForEach(q => {
                                PrintLogsBLL.SavePrintLog(q);
                            });
                            return GetStream("OK");
                        }
                    default:
                        {
                            return GetStream(String.Empty);
                        }
                }
            }
            catch (Exception e)
            {
                log.Error("Decode Agent Data Error.", e);
                return GetStream("Error");
            }
            return GetStream(String.Empty);
        }

        /// <summary>
        /// Wraps the text as UTF-8 bytes in a MemoryStream positioned at the start, ready to be
        /// read as the response.
        /// </summary>
        public Stream GetStream(string str)
        {
            MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(str));
            return stream;
        }

        #endregion

        #endregion

        #region private

        /// <summary>Decodes the client's escapes for the characters a query string reserves.</summary>
        private static string Unescape(string text)
        {
            // Must run only after the query string has been split on & and =, because it restores
            // those very characters inside values.
            return text.Replace("<*>", "#").Replace("<**>", "%").Replace("<***>", "&").Replace("<****>", "?")
                       .Replace("<*****>", "=").Replace("<******>", "\\").Replace("<*******>", "/");
        }

        /// <summary>
        /// Splits on &amp;, dropping empty pieces, then keeps only pieces with exactly one =. So
        /// "a=1&amp;&amp;b=2" yields a and b, while "c=x=y" or a bare "flag" is dropped. Keys are
        /// case-sensitive, values stay escaped for the caller to unescape, and a repeated key makes
        /// Hashtable.Add throw ArgumentException.
        /// </summary>
        private Hashtable GetQueryParam(string queryString)
        {
            string[] splits = queryString.Split(new string[] { "&" }, StringSplitOptions.RemoveEmptyEntries);
            Hashtable getParams = new Hashtable();

            foreach (string s in splits)
            {
                string[] keyPair = s.Split('=');
                if (keyPair.Length == 2)
                {
                    log.Info(String.Format("[Client]Client Request Param:{0}:{1}", keyPair[0], keyPair[0] == "Password" ? "***" : keyPair[1]));
                    getParams.Add(keyPair[0], keyPair[1]);
                }
            }

            return getParams;
        }

        /// <summary>
        /// Reads the whole body as UTF-8. The using block disposes the reader, which also closes
        /// the request stream. A read failure is logged and yields an empty string, which callers
        /// treat like an empty body.
        /// </summary>
        private string GetSteamValue(Stream stream)
        {
            try
            {
                string returnValue;
                using (StreamReader read = new StreamReader(stream, Encoding.UTF8))
                {
                    returnValue = read.ReadToEnd();
                }
                return returnValue;
            }
            catch (Exception e)
            {
                log.Error("GetSteamValue Error", e);
                return string.Empty;
            }
        }

        /// <summary>
        /// Get remote client ip Address.
        /// If client use ip address to connected server, 
        /// will return not client ip.
        /// </summary>
        /// <returns></returns>
        private string GetRemoteIpAddress()
        {
          try
          {
            MessageProperties messageProperties = OperationContext.Current.IncomingMessageProperties;
            RemoteEndpointMessageProperty point = messageProperties[RemoteEndpointMessageProperty.Name] as RemoteEndpointMessageProperty;
            return point == null ? "127.0.0.1" : point.Address;
          }
          catch(Exception e)
          {
            log.Warn("Get Remode Ip Address Error.",e);
            return Dns.GetHostAddresses(Dns.GetHostName()).First().ToString();
          }
            
        }
        #endregion

    }
}

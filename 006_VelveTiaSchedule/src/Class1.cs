/*
 * Gathers user records from a configured source and defines the import and file-transfer steps
 * that the schedule service runs. Each IGetUsers subclass returns a list of UserInfo. The AD and
 * NT readers load users for the group names GroupsBLL returns through GetUserInfo, and MIX
 * concatenates both. The database readers run one SELECT, built from saved table and column
 * settings, over SQL Server, ODBC or OLE DB. Each IImportUsers class carries one prepared user,
 * table or ID and saves, deletes or ignores it when ImportUsers is called. TransferFiles_Schedule
 * moves print images from image servers into a local folder, gated by a per-day, per-month or
 * per-year check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VelveTia.Business;
using VelveTia.Entity;
using VelveTia.Common;
using VelveTia.Common.DataStructure;
using VelveTia.UserInfoImportDll;
using System.IO;
using System.Data.SqlClient;
using System.Data.Odbc;
using System.Data.OleDb;
using log4net;
using VelveTia.Dal;

namespace VelveTia.Schedule
{
    /// <summary>
    /// Base for every user source; each subclass overrides GetUsers to build a new list of UserInfo
    /// on each call.
    /// </summary>
    public abstract class IGetUsers
    {
        public abstract List<UserInfo> GetUsers();
    }

    /// <summary>
    /// From DB
    /// </summary>
    public class DB_GetUsers : IGetUsers
    {
        /// <summary>
        /// Connection settings read from the auto-sync option store in the constructor; subclasses
        /// combine them into strConn, and the SQL Server subclass does not use sv_port.
        /// </summary>
        public string sv_serverName;
        public string sv_loginName;
        public string sv_password;
        public string sv_port;

        /// <summary>
        /// Table and column names from the same store; each column name is written into the query
        /// text and also used as the key when reading each row, so it must match a column of the
        /// result set.
        /// </summary>
        public string db_dbName;
        public string tb_tbName;
        public string column_userName;
        public string column_fullName;
        public string column_groupName;
        public string column_cardID;
        public string column_emailAddr;

        /// <summary>
        /// strConn is set by each subclass constructor after base() has filled the fields; sql is
        /// built once here and shared by all database readers.
        /// </summary>
        public string strConn;
        public string sql;
        public DB_GetUsers()
        {
            sv_serverName = OptionBLL.GetAutoSyncSetting(Constant.ImptDbInfo[0]);
            sv_loginName = OptionBLL.GetAutoSyncSetting(Constant.ImptDbInfo[1]);
            sv_password = OptionBLL.GetAutoSyncSetting(Constant.ImptDbInfo[2]);
            sv_port = OptionBLL.GetAutoSyncSetting(Constant.ImptDbInfo[4]);
            db_dbName = OptionBLL.GetAutoSyncSetting(Constant.ImptDbInfo[3]);
            tb_tbName = OptionBLL.GetAutoSyncSetting(Constant.ImptTableCol[0]);
            column_userName = OptionBLL.GetAutoSyncSetting(Constant.ImptTableCol[1]);
            column_fullName = OptionBLL.GetAutoSyncSetting(Constant.ImptTableCol[2]);
            column_groupName = OptionBLL.GetAutoSyncSetting(Constant.ImptTableCol[3]);
            column_cardID = OptionBLL.GetAutoSyncSetting(Constant.ImptTableCol[4]);
            column_emailAddr = OptionBLL.GetAutoSyncSetting(Constant.ImptTableCol[5]);

            // The select list always follows the order user, full name, group, card, email; for
            // example, table "staff" with columns "uname", "fname", "grp", "card", "mail" gives
            // "select uname,fname,grp,card,mail from staff".
            sql = "select " + column_userName + "," + column_fullName + "," + column_groupName + "," + column_cardID + "," + column_emailAddr + " from " + tb_tbName;
        }
        /// <summary>
        /// Returns null at this level; the MSSQL, MYSQL and ACCESS subclasses override it to run
        /// sql against strConn.
        /// </summary>
        public override List<UserInfo> GetUsers()
        {
            return null;
        }
    }

    /// <summary>
    /// Loads users of the stored groups through GetUserInfo.LoadUsers, using the card-ID property
    /// name from options, and copies user name, full name, card ID and email into UserInfo;
    /// groupName is not copied.
    /// </summary>
    public class AD_GetUser : IGetUsers
    {
        public override List<UserInfo> GetUsers()
        {
            try
            {
                // Only the group names are collected, since LoadUsers takes a list of names.
                List<string> lstGroupName = new List<string>();
                GroupsBLL.GetGroups().ForEach(q=>lstGroupName.Add(q.GroupName));
                IGetUserInfo obj = new GetUserInfo(OptionBLL.GetPropNameOFCardId());
                List<UserInfoSt> users1 = obj.LoadUsers(lstGroupName);
                List<UserInfo> users = new List<UserInfo>();
                users1.ForEach(q => users.Add(new UserInfo() { userName = q.userName, fullName = q.fullName, cardID = q.cardID, emailAddr = q.emailAddr }));
               
                return users;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
    /// <summary>
    /// Same flow as AD_GetUser but reads members of NT groups with LoadUserInfoFrmNTGroup; the
    /// empty list created first is replaced by that call's result.
    /// </summary>
    public class NT_GetUser : IGetUsers
    {
        public override List<UserInfo> GetUsers()
        {
            try
            {
                List<string> lstGroupName = new List<string>();
                GroupsBLL.GetGroups().ForEach(q => lstGroupName.Add(q.GroupName));
                IGetUserInfo obj = new GetUserInfo(OptionBLL.GetPropNameOFCardId());
                List<UserInfoSt> users1 = new List<UserInfoSt>();
                users1 = obj.LoadUserInfoFrmNTGroup(lstGroupName);
                List<UserInfo> users = new List<UserInfo>();

                users1.ForEach(q => users.Add(new UserInfo() { userName = q.userName, fullName = q.fullName, cardID = q.cardID, emailAddr = q.emailAddr }));
                return users;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }

    /// <summary>
    /// Returns AD users followed by NT users with no duplicate check, so a user found by both
    /// appears twice; an exception from either reader ends the call with no list.
    /// </summary>
    public class MIX_GetUser : IGetUsers
    {
        /// <summary>
        /// Both readers are created with this instance and reused on every call.
        /// </summary>
        private AD_GetUser AD = new AD_GetUser();
        private NT_GetUser NT = new NT_GetUser();
        public override List<UserInfo> GetUsers()
        {
            try
            {
                List<UserInfo> users = new List<UserInfo>();
                users.AddRange(AD.GetUsers());
                users.AddRange(NT.GetUsers());
                return users;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }

    public class MSSQL_GetUsers : DB_GetUsers
    {
        public MSSQL_GetUsers():base()
        {
            // Equals is case-sensitive, so only exactly "Y" selects integrated security; "y" or an
            // empty setting uses the stored login name and password.
            bool IsIntegratedSecurity = OptionBLL.GetAutoSyncSetting(Constant.ImptDbInfo[5]).Equals("Y");
            // Both forms set a 20-second connect timeout and put the server name straight into
            // Data Source.
            strConn = IsIntegratedSecurity ? "Data Source=" + sv_serverName + ";integrated security = sspi; database=" + db_dbName + ";Connect timeout=20" : "Data Source=" + sv_serverName + ";User ID=" + sv_loginName + ";Password=" + sv_password + ";Database=" + db_dbName + ";Connect timeout=20";
        }
        /// <summary>
        /// Opens the connection, runs the shared sql and maps each row by column name into a
        /// UserInfo. It returns from inside the reader block, so reader, command and connection are
        /// all disposed on return. A table with no rows yields an empty list.
        /// </summary>
        public override List<UserInfo> GetUsers()
        {
            List<UserInfo> users = new List<UserInfo>();
            try
            {
                using (SqlConnection conn = new SqlConnection(strConn))
                {
                    conn.Open();
                    using (SqlCommand cmd = new SqlCommand(sql, conn))
                    {
                        using (SqlDataReader reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // ToString on a DBNull column value gives an empty string, so null
                                // columns become empty fields rather than null.
                                users.Add(new UserInfo()
                                {
                                    userName = reader[column_userName].ToString(),
                                    fullName = reader[column_fullName].ToString(),
                                    cardID = reader[column_cardID].ToString(),
                                    emailAddr = reader[column_emailAddr].ToString(),
                                    groupName = reader[column_groupName].ToString(),
                                });
                            }
                            return users;
                        }

                    }

                }
            }
            catch (SqlException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
    /// <summary>
    /// ODBC reader whose connection string names a MySQL ODBC driver, which must be installed;
    /// unlike the SQL Server form, it includes sv_port.
    /// </summary>
    public class MYSQL_GetUsers : DB_GetUsers
    {
        public MYSQL_GetUsers()
            : base()
        {
            strConn = "Driver={MySQL ODBC 5.1 Driver};Server="+sv_serverName+";User="+sv_loginName+"; Password="+sv_password+"; port="+sv_port+"; database="+db_dbName;
        }
        /// <summary>
        /// Same read loop as MSSQL_GetUsers over OdbcConnection, mapping each row by the configured
        /// column names.
        /// </summary>
        public override List<UserInfo> GetUsers()
        {
            List<UserInfo> users = new List<UserInfo>();
            try
            {
                using (OdbcConnection conn = new OdbcConnection(strConn))
                {
                    conn.Open();
                    using (OdbcCommand cmd = new OdbcCommand(sql, conn))
                    {
                        using (OdbcDataReader reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                users.Add(new UserInfo()
                                {
                                    userName = reader[column_userName].ToString(),
                                    fullName = reader[column_fullName].ToString(),
                                    cardID = reader[column_cardID].ToString(),
                                    emailAddr = reader[column_emailAddr].ToString(),
                                    groupName = reader[column_groupName].ToString(),
                                });
                            }
                            return users;
                        }

                    }

                }
            }
            catch (OdbcException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }

    /// <summary>
    /// OLE DB reader for an Access file whose path comes from ImptDbInfo[6]; the server, login and
    /// port settings loaded by the base constructor are not used here.
    /// </summary>
    public class ACCESS_GetUsers : DB_GetUsers
    {
        public ACCESS_GetUsers()
            : base()
        {
            string Path = OptionBLL.GetAutoSyncSetting(Constant.ImptDbInfo[6]);
            // Construction throws when no file path is stored, so an instance never exists without
            // a data source.
            if (string.IsNullOrEmpty(Path)){
                throw new Exception("can not load access file correctly.");            
            }
            strConn = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Path;
        }
        /// <summary>
        /// Same read loop as the other database readers, over OleDbConnection.
        /// </summary>
        public override List<UserInfo> GetUsers()
        {
            List<UserInfo> users = new List<UserInfo>();
            try
            {
                using (OleDbConnection conn = new OleDbConnection(strConn))
                {
                    conn.Open();
                    using (OleDbCommand cmd = new OleDbCommand(sql, conn))
                    {
                        using (OleDbDataReader reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                users.Add(new UserInfo()
                                {
                                    userName = reader[column_userName].ToString(),
                                    fullName = reader[column_fullName].ToString(),
                                    cardID = reader[column_cardID].ToString(),
                                    emailAddr = reader[column_emailAddr].ToString(),
                                    groupName = reader[column_groupName].ToString(),
                                });
                            }
                            return users;
                        }

                    }

                }
            }
            catch (OleDbException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }

    /// <summary>
    /// Creates one new user row from UserInfo. The user goes into the named group, which is created
    /// first if missing, or into the temp group when no group name is given.
    /// </summary>
    public class ImportUsers_NewUser : IImportUsers
    {
        public UserInfo UserInfo { get; set; }
        public void ImportUsers()
        {
            GroupsEntity group;
            if (string.IsNullOrEmpty(this.UserInfo.groupName))
            {
                group = GroupsBLL.GetTempGroup();
            }
            else
            {
                group = GroupsBLL.GetGroupByName(this.UserInfo.groupName);
                // For an unknown group name, the group is saved and read back so its GroupID and
                // ConfigID are available below.
                if (group == null)
                {
                    GroupsBLL.SaveGroup(this.UserInfo.groupName);
                    group = GroupsBLL.GetGroupByName(this.UserInfo.groupName);
                }
            }
            // The group's quota config seeds every current quota on the new user; for example,
            // QuotaValue 100 and MonoPrintValue 50 start the user with CurrentQuota 100 and
            // CurrentMonoPrintQuota 50.
            ConfigQuotaEntity entity2 = ConfigsBLL.GetConfigQuotaByConfigID(group.ConfigID);
            // Counters start at zero and timestamps at the current time. Null email, password,
            // card ID and MFP login become empty strings, and UserFullName falls back to userName
            // when fullName is empty.
            UsersEntity user = new UsersEntity()
            {
                GroupID = group.GroupID,
                UserName = this.UserInfo.userName,
                UserType = "USER",
                UserEmail = this.UserInfo.emailAddr ?? string.Empty,
                AddDate = DateTime.Now,
                UpdateDate = DateTime.Now,
                TotalJobs = decimal.Zero,
                TotalPages = decimal.Zero,
                TotalCost = decimal.Zero,
                CurrentQuota = entity2.QuotaValue,
                QuotaLastUpdate = DateTime.Now,
                IsDeleted = "N",
                IsMonitored = "Y",
                ConfigID = 0,
                UserFullName = string.IsNullOrEmpty(this.UserInfo.fullName) ? this.UserInfo.userName : this.UserInfo.fullName,
                IsSaveImg = "Y",
                IsManualAudit = "A",
                ClientLanguage = Constant.ClientlanguageDefault,
                UserPassword = this.UserInfo.password ?? string.Empty,
                LoginTimes = 0,
                LoginIP = string.Empty,
                LoginDttm = DateTime.Now,
                SiteID = string.Empty,
                UpdateBy = string.Empty,
                UpdateIP = string.Empty,
                UpdateDttm = DateTime.Now,
                CardID = this.UserInfo.cardID ?? string.Empty,
                IDNumber = 0,
                MFPLoginID = this.UserInfo.MFPLoginID ?? string.Empty,
                IsClientAudit = "A",
                IsAudit = "A",
                IsCardAudit = "A",
                IsFollowMe = "A",
                CurrentMonoCopyQuota = entity2.MonoCopyValue,
                CurrentMonoPrintQuota = entity2.MonoPrintValue,
                CurrentColorCopyQuota = entity2.ColorCopyValue,
                CurrentColorPrintQuota = entity2.ColorPrintValue,
                IsReceiveNotify = "Y",
                IsUniversalDriverUserAudit = "A"
            };
            // SaveEntity stores the new entity; this method does not check for an existing user
            // with the same name.
            CommonDal _dal = new CommonDal();
            _dal.SaveEntity<UsersEntity>(user);
        }
    }
    /// <summary>
    /// Saves a UsersEntity the caller has already prepared. ImportUser_UpdateUser_NoUpdateCard has
    /// the same body, so any difference in card handling must be applied before User is set.
    /// </summary>
    public class ImportUser_UpdateUser_UpdateCard : IImportUsers
    {
        public UsersEntity User { get; set; }
        public void ImportUsers()
        {
            CommonDal _dal = new CommonDal();
            _dal.SaveEntity<UsersEntity>(User);
        }
    }
    public class ImportUser_UpdateUser_NoUpdateCard : IImportUsers
    {
        public UsersEntity User { get; set; }
        public void ImportUsers()
        {
            CommonDal _dal = new CommonDal();
            _dal.SaveEntity<UsersEntity>(User);
        }
    }
    /// <summary>
    /// ImportUsers returns at once and leaves stored users unchanged.
    /// </summary>
    public class ImportUser_NoUpdateUser : IImportUsers
    {
        public void ImportUsers()
        {
            return;
        }
    }
    /// <summary>
    /// 根据ID删除用户（不提供修改、新增用户状态的功能）
    /// </summary>
    public class ImportUser_UpdateUser_DeleteUser : IImportUsers
    {
        /// <summary>
        /// Passed to UsersBLL.DeleteUserByID; it must be set before ImportUsers is called.
        /// </summary>
        public int UserID { get; set; }
        public void ImportUsers()
        {
           
            UsersBLL.DeleteUserByID(UserID);
        }
    }

    public class ImportUser_Incremental : IImportUsers
    {
        public List<UserInfo> users = new List<UserInfo>();
        public ImportUser_Incremental()
        {
        }
        public void ImportUsers()
        {
            foreach (UserInfo item in users)
            {
             
            }
        }
    }
    public class ImportUser_Different : IImportUsers
    {
        /// <summary>
        /// Holds its own ImportUser_Incremental, whose users list starts empty, and forwards
        /// ImportUsers to it.
        /// </summary>
        ImportUser_Incremental incremental = new ImportUser_Incremental();
        public void ImportUsers()
        {
            incremental.ImportUsers();
        }
    }
    /// <summary>
    /// Hands one prepared UsersEntity to UsersBLL.SolvimexSaveUser.
    /// </summary>
    public class LDAPImportUser : IImportUsers
    {
        public UsersEntity User { get; set; }

        public void ImportUsers()
        {
            UsersBLL.SolvimexSaveUser(User);
        }
    }
    /// <summary>
    /// Passes a whole DataTable of users to UsersBLL.SolvimexSaveUser in one call.
    /// </summary>
    public class LDAPImportUsers : IImportUsers
    {
        public System.Data.DataTable DataUsers { get; set; }
        public void ImportUsers()
        {
            UsersBLL.SolvimexSaveUser(DataUsers);
        }
    }
    public class TransferFiles_Schedule
    {
        /// <summary>
        /// All transfer and delete errors go to the "ScheduleLog" logger.
        /// </summary>
        private readonly ILog log = log4net.LogManager.GetLogger("ScheduleLog");
        /// <summary>
        /// The obj argument is not read. Setting F1 picks the period (D, M or Y) and F2 holds the
        /// last run date. Work happens only when the current day, month or year is later than F2's,
        /// and F2 is rewritten in finally whether the run did work, failed or was skipped.
        /// </summary>
        public void TaskRun(object obj)
        {
            //通过ImageServer将图片Transfer到Task服务器上。

            //每天、每月、每年仅执行一次
            SettingsEntity settings = OptionBLL.GetSettingByF0(Constant.TransferAndDelete);
            
            try{
                bool check = false;
                // Any F1 other than D, M or Y leaves check false, so nothing transfers; an F2 that
                // Convert.ToDateTime cannot parse throws and goes to the catch.
                switch (settings.F1)
                {
                    case "D":
                        if (DateTime.Now.Date > Convert.ToDateTime(settings.F2).Date)
                        {
                            check = true;
                        }
                        break;
                    case "M":
                        // Both dates are cut to the first of their month before comparing, so with
                        // F1 "M" a last run on the 31st lets the job run again on the 1st of the
                        // next month.
                        if (Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-01")) > Convert.ToDateTime(Convert.ToDateTime(settings.F2).ToString("yyyy-MM-01")))
                        {
                            check = true;
                        }
                        break;
                    case "Y":
                        // Only years are compared, so a run late in one year allows another early
                        // in the next.
                        if (DateTime.Now.Year > Convert.ToDateTime(settings.F2).Year)
                        {
                            check = true;
                        }
                        break;
                    default: break;
                }
                if (check)
                {
                    //执行
                    string imgpath = Utility.GetInstallPath() + "/Avalon/Export/PrintImage";
                    // Servers and printers are loaded once and matched to each print log by ID
                    // below.
                    List<ServersEntity> servers = ServersBLL.GetServers();
                    List<PrintersEntity> printers = PrintersBLL.GetPrinters();

                    //Transfer的图片还没有传送到Task
                    List<Param> ps = new List<Param>();
                    ps.Add(new Param() { Name = "Pu_TransFlag", Value = "" });
                    // Each log handled below gets TransFlag "1" and is saved back through
                    // UpdatePrintLog.
                    List<PrintLogsEntity> lstPrintLog = PrintLogsBLL.GetPrintLogs(ps);
                    foreach (var printlog in lstPrintLog)
                    {
                        ServersEntity server = servers.Where(q => q.ServerID == printlog.ServerID).FirstOrDefault();
                        PrintersEntity printer = printers.Where(q => q.PrinterID == printlog.PrinterID).FirstOrDefault();
                        // A log whose server or printer is not found is skipped and keeps its
                        // flag.
                        if (server != null && printer != null)
                        {
                            // Images are grouped into subfolders named by the first two characters
                            // of the file name. A name shorter than two characters makes Substring
                            // throw, and the catch then ends the whole run, including the
                            // remaining logs.
                            string picpathtosave = imgpath + "/" + printlog.ImgFileName.Substring(0, 2);
                            //传送、删除		
                            if (!Directory.Exists(picpathtosave))
                            {
                                Directory.CreateDirectory(picpathtosave);
                            }

                            //传送
                            string PicFileTo = picpathtosave + "/" + printlog.ImgFileName;
                            
                            ATransfer transfer = new TransferPCLPS();
                            // The file name before its first dot is sent as the file key; a name
                            // with no dot gives IndexOf -1, so Substring throws.
                            if (transfer.TransferFile(printlog.ImgFileName.Substring(0, printlog.ImgFileName.IndexOf(".")), server.ServerName, server.Uda04, PicFileTo, "Content", printer.DPI, "C")) // Hard coding to "C"
                            {
                                //删除imageServer上的图片
                                string result = "";
                                // Only a result of exactly "DONE" marks the log transferred; any
                                // other result logs an error and leaves the flag as it was.
                                HttpSvcBLL.SendControl(server.ServerName, server.Uda04, "Delete", printlog.ImgFileName, out result);
                                if (result == "DONE")
                                {
                                    printlog.TransFlag = "1";
                                    PrintLogsBLL.UpdatePrintLog(printlog);
                                }
                                else
                                {
                                    log.Error(string.Format("Schedule:Delete file error.{0}", printlog.ImgFileName));
                                }
                            }
                            else
                            {
                                // A transfer that returns false also sets TransFlag to "1".
                                printlog.TransFlag = "1";
                                PrintLogsBLL.UpdatePrintLog(printlog);
                            }
                        }
                    }
                }   
            }
            catch(Exception ex){ 
                // Only the message is logged; the exception does not leave TaskRun.
                log.Error(string.Format("TransferAndDelete error:{0}.",ex.Message));
            }
            finally
            {
                //不管执行成功或失败都更新日期
                settings.F2 = DateTime.Now.ToShortDateString();
                // F2 is saved after every call, including when check was false. It is written in
                // the current culture's short date format, which Convert.ToDateTime reads back
                // under the same culture.
                OptionBLL.SaveSetting(settings);
            }
        }
    }
}

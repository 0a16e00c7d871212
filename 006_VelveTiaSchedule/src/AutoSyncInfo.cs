/*
 * Imports users from an external source into the application's user store on a timer. TaskRun
 * calls ImportUserThreadFuncCall, which checks the auto-sync switch, an optional run hour and a
 * period rule against the last sync time. It then saves the new sync time and calls
 * SaveUsrInfoSync, which dispatches on the configured mode. Database modes fill five column lists
 * held in fields, which SaveUserToDB reads by a shared index; directory modes build UserInfoSt
 * records for SaveUserIntoDb. Both savers can send a DataSolvimex batch and, in import mode 0,
 * delete stored users of synced groups who were not imported.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Data.SqlClient;
using log4net;
using VelveTia.Business;
using VelveTia.Common;
using VelveTia.Common.DataStructure;
using VelveTia.Entity;
using System.Linq;
using System.Configuration;
using VelveTia.UserInfoImportDll;

namespace VelveTia.Schedule
{
    public class AutoSyncInfo
    {
        // 引用Scheduling.service中的日志记录类
        private readonly ILog log = LogManager.GetLogger("ScheduleLog");
        /// <summary>
        /// Created in SaveUsrInfoFrmAccess without being opened; LoadDataInfoFrmAcs opens and
        /// closes it around each column query.
        /// </summary>
        private OleDbConnection accessCon;
        /// <summary>
        /// The five string lists are filled one column at a time by GetAllUserInfoFrmDb and read
        /// together by SaveUserToDB with one shared index. Every non-empty list must therefore hold
        /// at least as many entries as the list driving the loop: user names, or full names when
        /// there are none. SaveUsrInfoSync replaces all five with empty lists at the start of each
        /// run.
        /// </summary>
        private List<string> cardList = new List<string>();
        /// <summary>
        /// Built and test-opened in SaveusrInfoFrmMsSqlServer, then reopened and closed by
        /// LoadDataInfoFrmMsSql for each column.
        /// </summary>
        private SqlConnection msSqlCon;

        /// <summary>
        /// Same pattern as msSqlCon, for the ODBC source set up in SaveUserInfoFrmMySql.
        /// </summary>
        private OdbcConnection mySqlCon;
        private List<string> groupList = new List<string>();
        private List<string> mailList = new List<string>();
        private DateTime schedluedTime;
        /// <summary>
        /// Connection string of whichever database source ran last; each source method overwrites
        /// it before creating its connection.
        /// </summary>
        private string strConn;
        /// <summary>
        /// Last sync time, read from settings on each run. If the stored text fails to parse, the
        /// field keeps its earlier value. On a new instance that value is DateTime.MinValue, so
        /// every period rule treats the sync as due.
        /// </summary>
        private DateTime syncedTime;
        private List<string> userFullNameList = new List<string>();
        private List<string> userNameList = new List<string>();
        /// <summary>
        /// Read once per run from the first ImptHasException setting; true only for the exact text
        /// "Y".
        /// </summary>
        private bool hasException;

        /// <summary>
        /// Mode and keyword are read only when hasException is true. All three values are passed
        /// unchanged to every SaveUser_Solvimex call in both savers.
        /// </summary>
        private string exceptionMode = string.Empty;
        private string exceptionKeyword = string.Empty;

        #region Timer
        /// <summary>
        /// 定时自动执行
        /// </summary>
        /// <param name="obj"></param>
        public void TaskRun(object obj)
        {
            try
            {
                // Any exception escaping the import is logged by message only and goes no further
                // than this method.
                ImportUserThreadFuncCall();
            }
            catch (Exception error)
            {
                log.Error(error.Message);
            }
        }
        #endregion

        /// <summary>
        /// Runs the import at most once per configured period. The checks run in order, and each
        /// failing check returns early: auto-sync switch, configured hour, null period setting,
        /// then the period rule. Only after all of them pass is the new sync time saved and
        /// SaveUsrInfoSync called.
        /// </summary>
        public void ImportUserThreadFuncCall()
        {
            // IsSetAutoSyncOn returns false when reading the status throws, so a settings failure
            // skips the run rather than importing.
            if (!IsSetAutoSyncOn()
                )
            {
                return;
            }

            // The three ImptHasException keys hold the flag, the mode and the keyword, in that
            // order.
            var jobEnabled = VelveTia.Business.OptionBLL.GetAutoSyncSetting(Constant.ImptHasException[0]);
            this.hasException = jobEnabled.Equals("Y");
            if (hasException)
            {
                exceptionMode = VelveTia.Business.OptionBLL.GetAutoSyncSetting(Constant.ImptHasException[1]);
                exceptionKeyword = VelveTia.Business.OptionBLL.GetAutoSyncSetting(Constant.ImptHasException[2]);
            }

            // A missing or empty AutoSyncInfo_TimeToRunSchedule setting turns the hour check off,
            // so every timer tick goes on to the period check.
            var autoSyncTimeToSchedule = System.Configuration.ConfigurationManager.AppSettings["AutoSyncInfo_TimeToRunSchedule"] ?? "";
            if (!string.IsNullOrEmpty(autoSyncTimeToSchedule))
            {
                int autoSyncTimeToSchedule2 = 1;
                // A value that does not parse as an integer also turns the hour check off, since
                // TryParse fails and the inner test is skipped.
                if (int.TryParse(autoSyncTimeToSchedule, out autoSyncTimeToSchedule2))
                {

                    // With a value of 3, only ticks whose local hour is 3 (03:00 to 03:59)
                    // continue. A value outside 0 to 23 matches no hour, so the import never runs.
                    // Several ticks may fall within the hour; the period rule stops the repeats
                    // because the sync time is saved before importing.
                    if (autoSyncTimeToSchedule2 != DateTime.Now.Hour)
                    {
                        return;
                    }
                }
            }

            ///// 需要和上次同步时间相比较
            try
            {
                // The stored value is written below with DateTime.Now.ToString(), so it is read
                // back with the same current-culture parsing.
                syncedTime =
                    Convert.ToDateTime(VelveTia.Business.OptionBLL.GetAutoSyncSetting(Constant.AutoSyncTime));
            }
            catch (Exception eTime)
            {
                log.Error(string.Format("Get autosysnc time error: {0}", eTime.Message));
            }

            // F1 picks the frequency: 0 daily, 1 weekly, 2 monthly, 3 quarterly, 4 yearly. Any
            // other value falls through to the final return and never imports. Daily runs once the
            // calendar date of the last sync is before today. Monthly compares the first day of
            // each month, built by formatting as yyyy-MM-01 and parsing back, so a sync on the
            // last day of one month allows a run on the first day of the next. Yearly compares
            // only the year.
            SettingsEntity period = VelveTia.Business.OptionBLL.GetSettingByF0(Constant.Impt_PeriodSet);

            // Weekly needs a new date plus either seven or more elapsed days or a lower weekday
            // number today, with Sunday as 0. Last sync Wednesday (3), now the next Monday (1): 3
            // > 1, so it runs after five days. Last sync Monday (1), now Saturday (6) of the same
            // week: neither condition holds, so it waits. Quarterly needs a new month and either a
            // higher quarter index ((Month - 1) / 3, so January to March is 0) or a later year.
            // May (1) to August (2) runs; April to May does not.
            try
            {
                // A missing period setting means there is no schedule, so nothing is imported.
                if (period == null)
                {
                    return;
                }
                //// freequency = 0,day plan
                if (period.F1 == "0" && syncedTime.Date < DateTime.Now.Date)
                {
                    ////  freequency = 1, week plan
                    ////  SUNDAY = 0
                }
                else if (period.F1 == "1"
                         &&
                         (syncedTime.Date < DateTime.Now.Date &&
                          (syncedTime.AddDays(7).Date <= DateTime.Now.Date || syncedTime.DayOfWeek > DateTime.Now.DayOfWeek)))
                {
                ////  freequency = 2, month plan
                }
                else if (period.F1 == "2" &&
                         Convert.ToDateTime(syncedTime.ToString("yyyy-MM-01")) <
                         Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-01")))
                {
                ////  freequency = 3, season plan
                }
                else if (period.F1 == "3" &&
                         (Convert.ToDateTime(syncedTime.ToString("yyyy-MM-01")) <
                          Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-01"))) &&
                         (((syncedTime.Month - 1) / 3) < ((DateTime.Now.Month - 1) / 3) || syncedTime.Year < DateTime.Now.Year))
                {
                ////  freequency = 4, year plan
                }
                else if (period.F1 == "4" &&
                         (syncedTime.Year < DateTime.Now.Year))
                {
                }
                else
                {
                    // Not due, or an unknown frequency: return without touching the stored sync
                    // time.
                    return;
                }

                // The stamp is written before the import, so later ticks in the same period see
                // the sync as done even when SaveUsrInfoSync then throws. That exception is logged
                // by the handler below.
                VelveTia.Business.OptionBLL.SaveAutoSyncSetting(VelveTia.Common.Constant.AutoSyncTime, DateTime.Now.ToString());
                SaveUsrInfoSync();
            }
            catch (Exception error)
            {
                log.Error(string.Format("ImportUserThreadFuncCall, error: {0}", error.Message));
            }
        }

        /// <summary>
        /// Chooses the source from the Impt_AutoSyncMode setting and runs its import. The setting
        /// is read again for each comparison. A value matching no entry logs that auto sync is off
        /// and returns. Exceptions rethrown from here are caught and logged by
        /// ImportUserThreadFuncCall.
        /// </summary>
        public void SaveUsrInfoSync()
        {
            log.Info(string.Format("SaveUsrInfoSync run at: {0}", DateTime.Now.ToString()));
            try
            {
                // Fresh lists are needed because OU and NT modes append group names to groupList,
                // and database modes leave a list untouched when its column is not configured.
                // Without the reset, values from the previous run would carry over.
                cardList = new List<string>();
                groupList = new List<string>();
                mailList = new List<string>();
                userFullNameList = new List<string>();
                userNameList = new List<string>();
                //// 选择用户数据源

                
                if (VelveTia.Business.OptionBLL.GetAutoSyncSetting(Constant.Impt_AutoSyncMode).Equals(Constant.ImptDbType[0]))
                {
                    // The three ImptDbType values select the OLE DB, SQL Server and ODBC readers;
                    // the three ImptMode values select the directory readers.
                    SaveUsrInfoFrmAccess();

                }
                else if(VelveTia.Business.OptionBLL.GetAutoSyncSetting(Constant.Impt_AutoSyncMode).Equals(Constant.ImptDbType[1]))
                {
                    SaveusrInfoFrmMsSqlServer();
                }
                else if(VelveTia.Business.OptionBLL.GetAutoSyncSetting(Constant.Impt_AutoSyncMode).Equals(Constant.ImptDbType[2]))
                {
                    SaveUserInfoFrmMySql();
                }
                else if(VelveTia.Business.OptionBLL.GetAutoSyncSetting(Constant.Impt_AutoSyncMode).Equals(Constant.ImptMode[0]))
                {
                    SaveUsrInfoFrmOuMode();
                }
                else if(VelveTia.Business.OptionBLL.GetAutoSyncSetting(Constant.Impt_AutoSyncMode).Equals(Constant.ImptMode[1]))
                {
                    SaveUsrInfoFrmNtMode();
                }
                else if (VelveTia.Business.OptionBLL.GetAutoSyncSetting(Constant.Impt_AutoSyncMode).Equals(Constant.ImptMode[2]))
                {
                    SaveUsrInfoFrmMixMode();
                }
                else
                {
                    log.Info("auto sync is off.");
                    return;
                }

            }
            catch (Exception error)
            {
                log.Error("SaveUsrInfoSync error", error);
                throw error;
            }
        }

        ////  property value method
        private bool IsSetAutoSyncOn()
        {
            // Defaults to false so that an error reading the status disables the run.
            bool autoSyncStatus = false;
            try
            {
                autoSyncStatus = VelveTia.Business.OptionBLL.GetAutoSyncStatus();
            }
            catch (Exception error)
            {
                log.Error("IsSetAutoSyncOn error", error);
            }

            return autoSyncStatus;
        }     


        ////  save user informaton from database

        private void SaveUsrInfoFrmAccess()
        {
            // Reads the file path from ImptDbInfo[6]; an empty path logs an error and imports
            // nothing. The connection is only created here, and GetAllUserInfoFrmDb opens it per
            // column. Any exception is logged without detail and not rethrown, so the run ends
            // normally.
            log.Info("SaveUsrInfoFrmAccess");
           
            try
            {
                string accessFile = VelveTia.Business.OptionBLL.GetAutoSyncSetting(Constant.ImptDbInfo[6]);
                if (string.IsNullOrEmpty(accessFile))
                {
                    log.Error("can not load access file correctly.");
                    return;
                }
                // Jet OLE DB provider string, with the stored file path as the data source.
                strConn = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + accessFile;

                accessCon = new OleDbConnection(strConn);
                
                GetAllUserInfoFrmDb();
                SaveUserToDB();
            }
            catch (Exception)
            {
                log.Error("SaveUsrInfoFrmAccess error");
            }
      
        }

        private void SaveusrInfoFrmMsSqlServer()
        {
            log.Info("SaveusrInfoFrmMssqlServer");
            try
            {
                // ImptDbInfo holds server, user, password and database at indices 0 to 3, the port
                // at 4, the Windows authentication flag at 5 and the file path at 6. Each source
                // reads only the entries it needs.
                string server = VelveTia.Business.OptionBLL.GetAutoSyncSetting(Constant.ImptDbInfo[0]);
                string username = VelveTia.Business.OptionBLL.GetAutoSyncSetting(Constant.ImptDbInfo[1]);
                string password = VelveTia.Business.OptionBLL.GetAutoSyncSetting(Constant.ImptDbInfo[2]);
                string database = VelveTia.Business.OptionBLL.GetAutoSyncSetting(Constant.ImptDbInfo[3]);
                // Without Windows authentication, the stored user and password go into the string.
                // With it, integrated security is used and they are ignored. Both forms allow 20
                // seconds to connect.
                if (!IsWindowsAuth())
                {
                    strConn = "Data Source=" + server + ";User ID=" + username + ";Password=" + password + ";Database=" + database + ";Connect timeout=20";
                }
                else
                {
                    strConn = "Data Source=" + server + ";integrated security = sspi; database=" + database + ";Connect timeout=20";
                }
                // The open is only a connection test. Errors are logged, the finally block closes
                // the connection, and the import below goes ahead either way, leaving each column
                // query to fail on its own.
                try
                {
                    msSqlCon = new SqlConnection(strConn);
                    msSqlCon.Open();
                }
                catch (SqlException eSql)
                {
                    log.Error(eSql.Message);
                }
                catch (Exception error)
                {
                    log.Error(error.Message);
                }
                finally
                {
                    if (msSqlCon.State == ConnectionState.Open)
                    {
                        msSqlCon.Close();
                    }
                }

                GetAllUserInfoFrmDb();
                SaveUserToDB();
            }
            catch (Exception)
            {
                log.Error("SaveusrInfoFrmMsSqlServer error");
            }
          
        }

        private void SaveUserInfoFrmMySql()
        {
            log.Info("SaveUserInfoFrmMySql");
            // Also reads the port from ImptDbInfo[4]. Unlike the other two database readers, this
            // method has no outer handler. An exception from the settings or from
            // GetAllUserInfoFrmDb goes to SaveUsrInfoSync, which rethrows it.
            string server = VelveTia.Business.OptionBLL.GetAutoSyncSetting(Constant.ImptDbInfo[0]);
            string username = VelveTia.Business.OptionBLL.GetAutoSyncSetting(Constant.ImptDbInfo[1]);
            string password = VelveTia.Business.OptionBLL.GetAutoSyncSetting(Constant.ImptDbInfo[2]);
            string database = VelveTia.Business.OptionBLL.GetAutoSyncSetting(Constant.ImptDbInfo[3]);
            string port = VelveTia.Business.OptionBLL.GetAutoSyncSetting(Constant.ImptDbInfo[4]);
           
   
            strConn = "Driver={MySQL ODBC 5.1 Driver};Server="
                               + server + ";User="
                               + username + "; Password="
                               + password + "; port="
                               + port + "; database="
                               + database;
            try
            {
                mySqlCon = new OdbcConnection(strConn);
                mySqlCon.Open();
                // Only a test of the connection: each column query opens it again.
                mySqlCon.Close();
            }
            catch (OdbcException eOdbc)
            {
                log.Error(eOdbc.Message);
            }
            catch (Exception error)
            {
                log.Error(error.Message);
            }
            // Runs even when the connection test above failed.
            GetAllUserInfoFrmDb();
            SaveUserToDB();
        }

        // select windows autthenticate
        private bool IsWindowsAuth()
        {
            // True only when ImptDbInfo[5] is exactly "Y".
            return VelveTia.Business.OptionBLL.GetAutoSyncSetting(VelveTia.Common.Constant.ImptDbInfo[5]).Equals("Y");
        }

        //// get user informationed from database 
        private void GetAllUserInfoFrmDb()
        {
            log.Info("GetAllUserInfoFrmDb");
            // ImptTableCol holds the table name at index 0 and the columns for user name, full
            // name, group, card and mail at 1 to 5. An empty table name returns with every list
            // still empty. SaveUserToDB then saves nothing and, with no groups, deletes nothing.
            string tableName = VelveTia.Business.OptionBLL.GetAutoSyncSetting(Constant.ImptTableCol[0]);
            if (string.IsNullOrEmpty(tableName))
            {
               
                return;
            }
            // The mode is read again to call the reader that matches the connection the caller
            // created. A column left blank keeps its list empty; a failed query stores the null
            // its reader returns.
            if (VelveTia.Business.OptionBLL.GetAutoSyncSetting(Constant.Impt_AutoSyncMode).Equals(Constant.ImptDbType[0]))
            {
                if (!string.IsNullOrEmpty(VelveTia.Business.OptionBLL.GetAutoSyncSetting(Constant.ImptTableCol[1])))
                {
                    userNameList = LoadDataInfoFrmAcs(
                        VelveTia.Business.OptionBLL.GetAutoSyncSetting(Constant.ImptTableCol[1]), tableName);
                }
                if (!string.IsNullOrEmpty(VelveTia.Business.OptionBLL.GetAutoSyncSetting(Constant.ImptTableCol[2])))
                {
                    userFullNameList = LoadDataInfoFrmAcs(
                        VelveTia.Business.OptionBLL.GetAutoSyncSetting(Constant.ImptTableCol[2]), tableName);
                }
                if (!string.IsNullOrEmpty(VelveTia.Business.OptionBLL.GetAutoSyncSetting(Constant.ImptTableCol[3])))
                {
                    groupList = LoadDataInfoFrmAcs(
                        VelveTia.Business.OptionBLL.GetAutoSyncSetting(Constant.ImptTableCol[3]), tableName);
                }
                if (!string.IsNullOrEmpty(VelveTia.Business.OptionBLL.GetAutoSyncSetting(Constant.ImptTableCol[4])))
                {
                    cardList = LoadDataInfoFrmAcs(
                        VelveTia.Business.OptionBLL.GetAutoSyncSetting(
                            Constant.ImptTableCol[4]), tableName);

                }
                if (!string.IsNullOrEmpty(VelveTia.Business.OptionBLL.GetAutoSyncSetting(Constant.ImptTableCol[5])))
                {
                    mailList = LoadDataInfoFrmAcs(
                        VelveTia.Business.OptionBLL.GetAutoSyncSetting(Constant.ImptTableCol[5]), tableName);
                }
            }
            else if (VelveTia.Business.OptionBLL.GetAutoSyncSetting(Constant.Impt_AutoSyncMode).Equals(Constant.ImptDbType[1]))
            {
                if (!string.IsNullOrEmpty(VelveTia.Business.OptionBLL.GetAutoSyncSetting(Constant.ImptTableCol[1])))
                {
                    userNameList = LoadDataInfoFrmMsSql(
                        VelveTia.Business.OptionBLL.GetAutoSyncSetting(Constant.ImptTableCol[1]), tableName);
                }
                if (!string.IsNullOrEmpty(VelveTia.Business.OptionBLL.GetAutoSyncSetting(Constant.ImptTableCol[2])))
                {
                    userFullNameList = LoadDataInfoFrmMsSql(
                        VelveTia.Business.OptionBLL.GetAutoSyncSetting(Constant.ImptTableCol[2]), tableName);
                }
                if (!string.IsNullOrEmpty(VelveTia.Business.OptionBLL.GetAutoSyncSetting(Constant.ImptTableCol[3])))
                {
                    groupList = LoadDataInfoFrmMsSql(
                        VelveTia.Business.OptionBLL.GetAutoSyncSetting(Constant.ImptTableCol[3]), tableName);
                }
                if (!string.IsNullOrEmpty(VelveTia.Business.OptionBLL.GetAutoSyncSetting(Constant.ImptTableCol[4])))
                {
                    cardList = LoadDataInfoFrmMsSql(
                        VelveTia.Business.OptionBLL.GetAutoSyncSetting(
                            Constant.ImptTableCol[4]), tableName);
                }
                if (!string.IsNullOrEmpty(VelveTia.Business.OptionBLL.GetAutoSyncSetting(Constant.ImptTableCol[5])))
                {
                    mailList = LoadDataInfoFrmMsSql(
                        VelveTia.Business.OptionBLL.GetAutoSyncSetting(Constant.ImptTableCol[5]), tableName);
                }

            }
            else if (VelveTia.Business.OptionBLL.GetAutoSyncSetting(Constant.Impt_AutoSyncMode).Equals(Constant.ImptDbType[2]))
            {
                if (!string.IsNullOrEmpty(VelveTia.Business.OptionBLL.GetAutoSyncSetting(Constant.ImptTableCol[1])))
                {
                    userNameList = LoadDataInfoFrmMySql(
                        VelveTia.Business.OptionBLL.GetAutoSyncSetting(Constant.ImptTableCol[1]), tableName);
                }
                if (!string.IsNullOrEmpty(
                    VelveTia.Business.OptionBLL.GetAutoSyncSetting(Constant.ImptTableCol[2])))
                {
                    userFullNameList = LoadDataInfoFrmMySql(
                        VelveTia.Business.OptionBLL.GetAutoSyncSetting(Constant.ImptTableCol[2]), tableName);
                }
                if (!string.IsNullOrEmpty(VelveTia.Business.OptionBLL.GetAutoSyncSetting(Constant.ImptTableCol[3])))
                {
                    groupList = LoadDataInfoFrmMySql(
                        VelveTia.Business.OptionBLL.GetAutoSyncSetting(Constant.ImptTableCol[3]), tableName);
                }
                if (!string.IsNullOrEmpty(VelveTia.Business.OptionBLL.GetAutoSyncSetting(Constant.ImptTableCol[4])))
                {
                    cardList = LoadDataInfoFrmMySql(
                        VelveTia.Business.OptionBLL.GetAutoSyncSetting(
                            Constant.ImptTableCol[4]), tableName);
                }
                if (!string.IsNullOrEmpty(VelveTia.Business.OptionBLL.GetAutoSyncSetting(Constant.ImptTableCol[5])))
                {
                    mailList = LoadDataInfoFrmMySql(
                        VelveTia.Business.OptionBLL.GetAutoSyncSetting(Constant.ImptTableCol[5]), tableName);
                }
            }
            else
            {
                log.Error("can not find database to load.");
            }

            // Counts user names only, so a full-name driven import logs 0 here.
            log.Info("GetAllUserInfoFrmDb get users counts are:" + userNameList.Count);
        }

        private List<string> LoadDataInfoFrmMsSql(string colName, string tableName)
        {
            try
            {
                // Returns the first column of every row as text, in the order the server returns
                // rows; DBNull values become empty strings through ToString. On any error it logs
                // and returns null. The finally block closes the connection in both cases.
                string sql = "select " + colName + " from " + tableName;
                List<string> infoList = new List<string>();
                SqlCommand cmd = new SqlCommand(sql, msSqlCon);
                msSqlCon.Open();
                SqlDataReader dr = cmd.ExecuteReader();
                  
                if(dr != null)
                {
                    while(dr.Read())
                    {
                        infoList.Add(dr[0].ToString());
                    }
                }
                dr.Close(); 
                return infoList;
            }
            catch(Exception error)
            {
                log.Error(error.Message);
                return null;
            }
            finally
            {
                msSqlCon.Close();
            }
       
        }

        private List<string> LoadDataInfoFrmMySql(string colName, string tableName)
        {
            try
            {
                // Same contract as LoadDataInfoFrmMsSql, over the ODBC connection.
                string sql = "select " + colName + " from " + tableName;
                List<string> infoList = new List<string>();
                OdbcCommand cmd = new OdbcCommand(sql, mySqlCon);
                mySqlCon.Open();
                OdbcDataReader dr = cmd.ExecuteReader();
                while(dr.Read())
                {
                    infoList.Add(dr[0].ToString());
                }
                dr.Close();
                return infoList;
            }
            catch(Exception error)
            {
                log.Error(error.Message);
                return null;
            }
            finally
            {
                mySqlCon.Close();
            }
     
        }

        private List<string> LoadDataInfoFrmAcs(string colName, string tableName)
        {
            try
            {
                // Same contract as LoadDataInfoFrmMsSql, over the OLE DB connection.
                string sql = "select " + colName + " from " + tableName;
                List<string> infoList = new List<string>();
                OleDbCommand cmd = new OleDbCommand(sql, accessCon);
                accessCon.Open();
                OleDbDataReader dr = cmd.ExecuteReader();
                while (dr.Read())
                {
                    infoList.Add(dr[0].ToString());
                }
                dr.Close(); 
                return infoList;
            }
            catch(Exception error)
            {
                log.Error(error.Message);
                return null;
            }
            finally
            {
                accessCon.Close();
            }
        }


        /// <summary>
        /// 把用户信息保存至数据库
        /// </summary>
        private void SaveUserToDB()
        {
            // Saves rows from the column lists. The loop is driven by userNameList, or by
            // userFullNameList when no user names were read. The other lists are read at the same
            // index, and an empty list passes null. The eighth SaveUser_Solvimex argument is false
            // for the first driver and true for the second. Afterwards the method may send the
            // DataSolvimex batch and remove users who did not come back.
            log.Info("SaveUserToDB start");
            
            // Batch rows are built only when EnableSolvimex is on and GetOpenLdapAddress returns a
            // non-empty value.
            bool isEnableSolvimex =
                    Utility.EnableSolvimex() && !string.IsNullOrEmpty(OptionBLL.GetOpenLdapAddress());
            bool isChangeCardID = OptionBLL.NeedChangeCardID();
            var tableSolvimexAddUser = new DataTable("DataSolvimex");
            // Type.GetType("System.String") is typeof(string); all three columns hold text.
            tableSolvimexAddUser.Columns.Add("UserName", Type.GetType("System.String"));
            tableSolvimexAddUser.Columns.Add("CardID", Type.GetType("System.String"));
            //for solvimex login2
            tableSolvimexAddUser.Columns.Add("RoleBase", Type.GetType("System.String"));

            // IDs of users saved in this run; in import mode 0, a stored user whose ID is not here
            // may be deleted.
            var srcUsersId = new List<int>();

            var groupListInsystem = new List<string>();
            // Names of groups already in the system; rows naming any other group are skipped.
            var userLists = GroupsBLL.GetGroups();
            foreach (var currGroup in userLists)
            {
                groupListInsystem.Add(currGroup.GroupName);
            }
            int iUserID = -1;
            try
            {
                if (userNameList.Count > 0)
                {
                    for (int i = 0; i < userNameList.Count; i++)
                    {
                        // Applied only when a group column was read, and the comparison is
                        // case-sensitive. With groupList ["Sales", "Temp"] and only Sales in the
                        // system, row 1 is neither saved nor added to srcUsersId.
                        if (groupList.Count > 0 && !groupListInsystem.Contains(groupList[i]))
                        {
                            continue;
                        }
                        iUserID =
                           UsersBLL.SaveUser_Solvimex(groupList.Count > 0 ? groupList[i] : null,
                               userNameList[i],
                               userFullNameList.Count > 0 ? userFullNameList[i] : null,
                               mailList.Count > 0 ? mailList[i] : null,
                               cardList.Count > 0 ? cardList[i] : null,
                               null, null,
                               false, VelveTia.Business.OptionBLL.GetUpdateExistsUser(), this.hasException, exceptionMode, exceptionKeyword);
                        // A return of -1 is not recorded as an imported ID.
                        if (iUserID != -1)
                        {
                            srcUsersId.Add(iUserID);
                        }

                        if (isEnableSolvimex)
                        {
                            DataRow udrow = tableSolvimexAddUser.NewRow();
                            udrow["UserName"] = userNameList[i];
                            // The role is looked up after the save, by user name.
                            udrow["RoleBase"] = VelveTia.Business.ConfigsBLL.GetUserRoleBase(VelveTia.Business.UsersBLL.GetUserByName(userNameList[i]));//for login2
                           
                            string cardIdstring = cardList.Count > 0 ? cardList[i] : null;

                            // The card value is converted only when it is non-empty and
                            // NeedChangeCardID is on. DecimalToHex8 takes it by ref, so the batch
                            // row gets whatever value the call leaves. SaveUser_Solvimex above has
                            // already received the value as read.
                            if (!string.IsNullOrEmpty(cardIdstring))
                            {
                                if (isChangeCardID)
                                {
                                    Utility.DecimalToHex8(ref cardIdstring);
                                }

                            }
                            udrow["CardID"] = cardIdstring;

                            tableSolvimexAddUser.Rows.Add(udrow);
                        }
                    }
                }
                else if (userFullNameList.Count > 0)
                {
                    // Reached only when userNameList is empty, so every userNameList lookup in
                    // this loop yields null.
                    for (int i = 0; i < userFullNameList.Count; i++)
                    {
                        if (groupList.Count > 0 && !groupListInsystem.Contains(groupList[i]))
                        {
                            continue;
                        }
                        iUserID =
                            UsersBLL.SaveUser_Solvimex(groupList.Count > 0 ? groupList[i] : null,
                                userNameList.Count > 0 ? userNameList[i] : null,
                                userFullNameList[i],
                                mailList.Count > 0 ? mailList[i] : null,
                                cardList.Count > 0 ? cardList[i] : null,
                                null, null,
                                true, VelveTia.Business.OptionBLL.GetUpdateExistsUser(), this.hasException, exceptionMode, exceptionKeyword);
                        if (iUserID != -1)
                        {
                            srcUsersId.Add(iUserID);
                        }

                        if (isEnableSolvimex)
                        {
                            DataRow udrow = tableSolvimexAddUser.NewRow();
                            udrow["UserName"] = userNameList.Count > 0 ? userNameList[i] : null;
                            udrow["RoleBase"] = VelveTia.Business.ConfigsBLL.GetUserRoleBase(VelveTia.Business.UsersBLL.GetUserByFullName(userFullNameList[i]));

                            string cardIdstring = cardList.Count > 0 ? cardList[i] : null;
                            if (!string.IsNullOrEmpty(cardIdstring))
                            {
                                if (isChangeCardID)
                                {
                                    Utility.DecimalToHex8(ref cardIdstring);
                                }
                            }
                            udrow["CardID"] = cardIdstring;

                            tableSolvimexAddUser.Rows.Add(udrow);
                        }
                    }
                }
                if (isEnableSolvimex)
                {
                    // Sent once after the loop, even when no row was added.
                    UsersBLL.SolvimexSaveUser(tableSolvimexAddUser);
                }
                // Import mode 0 removes stored users of imported groups who did not come back in
                // this run.
                if (VelveTia.Business.OptionBLL.GetImptMode() == 0)
                {

                    srcUsersId.Sort();
                    List<UsersWithGroupInfo> destGroupUsersInfo = UsersBLL.GetUsersWithGroupInfo();
                    List<int> destNeedDeleteUsers = new List<int>();
                    foreach (UsersWithGroupInfo destUserInfo in destGroupUsersInfo)
                    {
                        // Remove both tests membership and drops one matching ID, so each imported
                        // ID covers only one stored row.
                        bool result = srcUsersId.Remove(destUserInfo.UserID);
                        // When no group column was read, groupList is empty, so no stored user is
                        // deleted.
                        if (!result)
                        {
                            //需要的组之外的目的用户不削除
                            if (groupList.Contains(destUserInfo.GroupName))
                            {
                                destNeedDeleteUsers.Add(destUserInfo.UserID);
                            }
                        }
                    }
                    if (destNeedDeleteUsers.Count > 0)
                    {
                        log.Debug(string.Format("Delete User From DB:Count{0}", destNeedDeleteUsers.Count));
                        UsersBLL.DeleteUsers(destNeedDeleteUsers);
                    }
                }
            }
            catch (Exception error)
            {
                log.Error(error.Message);
            }
            log.Info("SaveUserToDB end");
            
        }

        ////OU
        private void SaveUsrInfoFrmOuMode()
        {
            try
            {
                // The card property name comes from settings. groupList starts empty from
                // SaveUsrInfoSync and receives every system group name, which is the set of groups
                // requested from the directory.
                IGetUserInfo getInfo = new GetUserInfo(VelveTia.Business.OptionBLL.GetPropNameOFCardId());
                List<UserInfoSt> usrInfo = new List<UserInfoSt>();
                List<string> lstGroupName = (from p in VelveTia.Business.GroupsBLL.GetGroups() select p.GroupName).ToList();
                groupList.AddRange(lstGroupName);

                // 是否导入子域用户
                bool isImpSubDomain = OptionBLL.GetIsImportSubdomainData();

                // Without subdomain import, all system groups are loaded through the current
                // directory in one call.
                if (!isImpSubDomain)
                {
                    usrInfo = getInfo.LoadUsers(groupList);
                }
                else
                {
                    // 把用户组的子域的组和组名记录下来
                    Dictionary<string, List<string>> groupDictionary = new Dictionary<string, List<string>>();
                    // Subdomain import loads only groups named domain\group. Example: Corp\Sales,
                    // corp\HR and Lab\Dev give the prefixes corp and lab. The dictionary then maps
                    // corp to [Corp\Sales, corp\HR] and lab to [Lab\Dev]. Keys are always
                    // lowercase, and names without a backslash appear in no entry and are not
                    // loaded.
                    List<string> baseGroupList = new List<string>();

                    // 得到子域列表
                    foreach (string groupName in groupList)
                    {
                        if (groupName.IndexOf("\\") != -1)
                        {
                            string subDomain = groupName.Substring(0, groupName.IndexOf("\\"));
                            if (!baseGroupList.Contains(subDomain.ToLower()))
                            {
                                baseGroupList.Add(subDomain.ToLower());
                            }
                        }
                    }

                    // 记录各子域组
                    foreach (string subDomain in baseGroupList)
                    {
                        foreach (string groupName in groupList)
                        {
                            if (groupName.ToLower().StartsWith(subDomain.ToLower() + "\\"))
                            {
                                if (groupDictionary.ContainsKey(subDomain.ToLower()))
                                {
                                    groupDictionary[subDomain.ToLower()].Add(groupName);
                                }
                                else
                                {
                                    groupDictionary.Add(subDomain.ToLower(), new List<string>());
                                    groupDictionary[subDomain.ToLower()].Add(groupName);
                                }
                            }
                        }
                    }

                    // The current domain name keeps only the text after its first '=', lowercased,
                    // so key=corp becomes corp. If the directory returns nothing, the domain of
                    // the account running the process is used.
                    string currDomain = getInfo.GetCurrentOuDomainName();
                    if (!string.IsNullOrEmpty(currDomain))
                    {
                        currDomain = currDomain.Remove(0, currDomain.IndexOf("=") + 1).ToLower();
                    }
                    else
                    {
                        currDomain = System.Environment.UserDomainName.ToLower();
                    }

                    // 当前登录域下面的组
                    if (groupDictionary.ContainsKey(currDomain))
                    {
                        // Users of groups in the current domain replace the empty starting list;
                        // users from configured subdomains below are appended.
                        usrInfo = getInfo.LoadUsers(groupDictionary[currDomain]);
                    }

                    // 取配置的域下面的组
                    string subdomain = VelveTia.Business.OptionBLL.GetImportSubdomainNames();
                    string usernameForSub = VelveTia.Business.OptionBLL.GetImportSubdomainUsername();
                    string passwordForSub = VelveTia.Business.OptionBLL.GetImportSubdomainUserpwd();
                    // Subdomain names come from a ';'-separated setting. Entries are trimmed and
                    // empty ones are skipped, and each is queried with the shared subdomain user
                    // name and password.
                    string[] bzSub = subdomain.Trim().Split(';');
                    foreach (string subdomain2 in bzSub)
                    {
                        if (!string.IsNullOrEmpty(subdomain2))
                        {
                            // 取子域
                            string currSubDomain = getInfo.GetOuSubDomainName(subdomain2.Trim(), usernameForSub.Trim(), passwordForSub.Trim());
                            string currDString = string.Empty;
                            // The text after the first '=' is used only when '=' appears after
                            // position 0; otherwise the whole name is kept, with its case.
                            if (currSubDomain.IndexOf("=") > 0)
                            {
                                currDString = currSubDomain.Substring(currSubDomain.IndexOf("=") + 1, currSubDomain.Length - currSubDomain.IndexOf("=") - 1);
                            }
                            else
                            {
                                currDString = currSubDomain;
                            }

                            // Dictionary keys are lowercase, so a match on either form is read
                            // through the lowercase key.
                            if (groupDictionary.ContainsKey(currDString) || groupDictionary.ContainsKey(currDString.ToLower()))
                            {
                                // 从子域中取用户
                                List<UserInfoSt> subdomainUsers = getInfo.LoadUsersByLoginUserInfo(currDString, groupDictionary[currDString.ToLower()], usernameForSub.Trim(), passwordForSub.Trim());
                                usrInfo.AddRange(subdomainUsers);
                            }
                        }
                    }
                }

                log.Debug(string.Format("userinfo count: {0}", usrInfo.Count));
                // Both branches end here. The deletion scope then comes from the groups seen in
                // usrInfo and the OU list, not from groupList.
                this.SaveUserIntoDb(usrInfo);
            }
            catch(Exception error)
            {
                log.Error(string.Format("SaveUserInfoFrmOuMode error: {0}", error.Message));
                // Rethrown so that SaveUsrInfoSync and then ImportUserThreadFuncCall log it as
                // well.
                throw error;
            }
        }

        ////NT
       private void SaveUsrInfoFrmNtMode()
       {
           try
           {
               // groupList is filled with every system group name and passed whole to the NT group
               // loader.
               GetUserInfo getInfo = new GetUserInfo(VelveTia.Business.OptionBLL.GetPropNameOFCardId());
               List<UserInfoSt> usrInfo = new List<UserInfoSt>();
               var groupLists = GroupsBLL.GetGroups();
               foreach (var currGroup in groupLists)
               {
                   groupList.Add(currGroup.GroupName);
               }
               usrInfo = getInfo.LoadUserInfoFrmNTGroup(groupList);
               log.Debug(string.Format("user count: {0}", usrInfo.Count));
               SaveUserIntoDb(usrInfo);
           }
           catch (Exception error)
           {
               log.Error(string.Format("SaveUsrInfoFrmNtMode error: {0}", error.Message));
               throw error;
           }
       }

       ////mix
       private void SaveUsrInfoFrmMixMode()
       {
           try
           {
               List<UserInfoSt> retUserInfo = new List<UserInfoSt>();
               List<UserInfoSt> NTUserInfo = new List<UserInfoSt>();
               List<UserInfoSt> LdapUserInfo = new List<UserInfoSt>();
               var groupLists = GroupsBLL.GetGroups();
               
               // Unlike OU and NT modes, this method rebuilds groupList itself. A null group list
               // stops the run before any load.
               if (groupLists == null)
               {
                   log.Error(string.Format("SaveUserInfoFrmOuMode error, groups can not be null!"));
                   return;
               }
               groupList = new List<string>();
               groupLists.ForEach(q=>{
                   groupList.Add(q.GroupName);
               });
               IGetUserInfo getInfo = new GetUserInfo(VelveTia.Business.OptionBLL.GetPropNameOFCardId());
               try
               {
                   // A failure in the NT load is logged and ignored, so the LDAP results are still
                   // saved. A failed directory load stops the run, as in OU mode; else the
                   // directory's OUs would join the deletion set with none of their users.
                   NTUserInfo = getInfo.LoadUserInfoFrmNTGroup(groupList);
               }
               catch (Exception error)
               {
                   log.Error(string.Format("SaveUserInfoFrmMixMode error at LoadUserInfoFrmNTGroup:{0}", error.Message));
               }
               // NT results are placed first in the combined list, then directory results, and
               // SaveUserIntoDb saves them in that order.
               retUserInfo.AddRange(NTUserInfo);
               try
               {
                   LdapUserInfo = getInfo.LoadUsers(groupList);
               }
               catch (Exception error)
               {
                   log.Error(string.Format("SaveUserInfoFrmOuMode error at LoadUserInfoFrmOU: {0}", error.Message));
                   // throw; keeps the original stack. The outer handler logs again and rethrows to
                   // SaveUsrInfoSync.
                   throw;
               }
               retUserInfo.AddRange(LdapUserInfo);
               SaveUserIntoDb(retUserInfo);
           }
           catch (Exception error)
           {
               log.Error("SaveUsrInfoFrmMixMode error");
               throw error;
           }
       }

       /// <summary>
       /// save user information 
       /// </summary>
       /// <param name="usrInfo"></param>
       private void SaveUserIntoDb(List<UserInfoSt> usrInfo)
       {

           // srcUsers collects saved user IDs and srcGroups each distinct group name seen;
           // together they define what mode 0 may delete.
           List<int> srcUsers = new List<int>();            // current user info list 
           List<string> srcGroups = new List<string>();
           int iUserID;
         
           // Read once for the whole list, whereas SaveUserToDB reads it for each row.
           bool isUpdateExistsUser = VelveTia.Business.OptionBLL.GetUpdateExistsUser();
       
           bool isEnableSolvimex =
              Utility.EnableSolvimex() && !string.IsNullOrEmpty(OptionBLL.GetOpenLdapAddress());
           bool isChangeCardID = OptionBLL.NeedChangeCardID();
           var tableSolvimexAddUser = new DataTable("DataSolvimex");
           tableSolvimexAddUser.Columns.Add("UserName", Type.GetType("System.String"));
           tableSolvimexAddUser.Columns.Add("CardID", Type.GetType("System.String"));
           //for solvimex login2
           tableSolvimexAddUser.Columns.Add("RoleBase", Type.GetType("System.String"));
           foreach (UserInfoSt user in usrInfo)
           {
               iUserID = -1;
               // Each user has its own handler, so a failure is logged and the loop continues. If
               // SaveUser_Solvimex throws, that user adds neither its ID nor its group. A failure
               // later in the body keeps what was already added and drops that user's batch row.
               try
               {
                   log.Debug("group: " + user.groupName + ", user: " + user.userName + ", fullname: " + user.fullName);
                   iUserID = VelveTia.Business.UsersBLL.SaveUser_Solvimex(user.groupName,
                       user.userName,
                       user.fullName,
                       user.emailAddr,
                       user.cardID,
                       null, null,
                       false, isUpdateExistsUser, this.hasException, exceptionMode, exceptionKeyword);

                   if (iUserID != -1)
                   {
                       srcUsers.Add(iUserID);
                   }
                   if (!srcGroups.Contains(user.groupName))
                   {
                       srcGroups.Add(user.groupName);
                   }
                 
                   if (isEnableSolvimex)
                   {
                       DataRow udrow = tableSolvimexAddUser.NewRow();
                       udrow["UserName"] = user.userName;
                       udrow["RoleBase"] = VelveTia.Business.ConfigsBLL.GetUserRoleBase(VelveTia.Business.UsersBLL.GetUserByName(user.userName));
                       // Same card conversion rule as in SaveUserToDB: only for a non-empty value
                       // with NeedChangeCardID on, and only for the batch row.
                       string cardIdstring = user.cardID;
                       if (!string.IsNullOrEmpty(cardIdstring))
                       {
                           if (isChangeCardID)
                           {
                               Utility.DecimalToHex8(ref cardIdstring);
                           }

                       }
                       udrow["CardID"] = cardIdstring;
                       tableSolvimexAddUser.Rows.Add(udrow);
                   }
               }
               catch (Exception error)
               {
                   log.Error("import " + user.userName + " error: " + error.Message);
               }
           }

           // Sent once after the loop, even when no row was added.
           if (isEnableSolvimex)
           {
               UsersBLL.SolvimexSaveUser(tableSolvimexAddUser);
           }

           // Every non-empty OU name from the directory is added to the deletion scope, even when
           // no imported user belongs to it.
           GetUserInfo userInfo = new GetUserInfo();
           List<string> ouList = userInfo.GetOuList();
           List<string> currGroup = ouList.Where(p => !string.IsNullOrEmpty(p) && !srcGroups.Contains(p)).ToList();
           srcGroups.AddRange(currGroup);

           // As in SaveUserToDB, deletion happens only in import mode 0.
           if (VelveTia.Business.OptionBLL.GetImptMode() == 0)
           {
               List<UsersWithGroupInfo> destGroupUsersInfo = UsersBLL.GetUsersWithGroupInfo();
               List<int> destNeedDeleteUsers = new List<int>();
               // Remove runs for every stored row and, when it succeeds, consumes that ID, so the
               // group test applies only to rows whose ID was not imported. ToList runs the filter
               // once; enumerating the lazy query again would see a changed srcUsers.
               List<int> destNeedDeleteUsers1 = destGroupUsersInfo.Where(
                                                   p => !srcUsers.Remove(p.UserID) && srcGroups.Contains(p.GroupName))
                                                   .Select(p => p.UserID).ToList();

               destNeedDeleteUsers.AddRange(destNeedDeleteUsers1);
               if (destNeedDeleteUsers.Count > 0)
               {
                   log.Debug(string.Format("Delete User From DB:Count{0}", destNeedDeleteUsers.Count));
                   UsersBLL.DeleteUsers(destNeedDeleteUsers);
               }
                  
           }
       }
       

       
    }
}

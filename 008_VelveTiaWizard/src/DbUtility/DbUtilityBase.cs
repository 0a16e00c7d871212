/*
 * Serves as the base class for the database setup helpers. Derived classes create, upgrade and
 * probe a database and store registration rows, while this class reads SQL script files, runs
 * lists of statements and decides which upgrade sections to run. The constructor copies the
 * install path and build date from a Utility instance, and the connection string, into static
 * fields, so every instance shares them and the latest construction wins. CheckAndUpdateDatabase
 * reads a script split by "--[key]" header lines and compares each key with the version and build
 * date that the derived class reads back from the database.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Text;

namespace VelveTia.Wizard.DbUtility
{
    public abstract class DbUtilityBase
    {
        /// <summary>
        /// Derived classes store this constant with BuildDate in the registration row, and
        /// GetDbVersion later strips the leading "V" from it.
        /// </summary>
        protected const string DbVersion = "V5.0";
        /// <summary>
        /// Static fields are shared by all instances and are overwritten by each constructor call.
        /// </summary>
        protected static string BuildDate;
        protected static string InstallPath;
        protected static string ConnString;        
        private readonly Utility _utility = new Utility();

        protected DbUtilityBase(string connString)
        {
            InstallPath = _utility.InstallPath;
            BuildDate = _utility.BuildDate;
            ConnString = connString;
        }

        /// <summary>
        /// 创建数据库
        /// </summary>
        public abstract void CreateDataBase();

        /// <summary>
        /// 更新数据库
        /// </summary>
        public abstract void UpdateDataBase();

        /// <summary>
        /// 判断数据库是否存在
        /// </summary>
        /// <returns>True or False</returns>
        public abstract bool DbExist();

        /// <summary>
        /// 初始化注册码
        /// </summary>
        /// <param name="regCode">注册码</param>
        /// <param name="companyName">公司名称</param>
        public abstract void InitRegCode(String regCode, String companyName);

        public abstract void SaveRegType(LisenseMode lisenseMode);

        /// <summary>
        /// 取得当前版本
        /// </summary>
        protected abstract decimal GetDbVersion();

        /// <summary>
        /// 取得当前日期码
        /// </summary>
        protected abstract decimal GetBuildDate();

        /// <summary>
        /// 读取Sql文件
        /// </summary>
        /// <param name="path">Sql文件路径</param>
        /// <returns>命令</returns>
        protected string GetCommand(string path)
        {
            // Reads the whole file as one UTF-8 string; callers split it into statements at each
            // ';'.
            using (var reader = new StreamReader(path, Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// 执行命令
        /// </summary>
        /// <param name="cmd">命令Wrapper</param>
        /// <param name="cmdStr">命令集合</param>
        protected void ExecuteCommand(DbCommand cmd,params string[] cmdStr)
        {
            // Each statement runs on its own with a 600-second timeout, and a failing statement is
            // swallowed so the ones after it still run.
            foreach (var s in cmdStr)
            {
                try
                {                    
                    cmd.CommandTimeout = 600;
                    cmd.CommandText = s;
                    cmd.ExecuteNonQuery();
                }
                catch (Exception )
                {                    
                }
            }
        }

        /// <summary>
        /// With buildDate 0 a section runs when its key exceeds the version alone, so a stored
        /// version of 5.0 runs a section keyed 5.1 and skips one keyed 5.0. Otherwise the version
        /// and build date strings are joined and parsed, so version 5.0 and build date 7 give 5.07,
        /// and only keys above that run.
        /// </summary>
        protected void CheckAndUpdateDatabase(DbCommand cmd, String sqlPath)
        {
            var alterSqlDict = ReadUpdateCmd(sqlPath);
            decimal dbVersion = GetDbVersion();
            decimal buildDate = GetBuildDate();

            if (buildDate == 0)
            {
                foreach (KeyValuePair<string, string> cmdPair in alterSqlDict)
                {
                    if (decimal.Parse(cmdPair.Key) > dbVersion)
                    {
                        ExecuteCommand(cmd, cmdPair.Value.Split(new String[] { ";" }, StringSplitOptions.RemoveEmptyEntries));
                    }
                }
            }
            else
            {
                foreach (KeyValuePair<string, string> cmdPair in alterSqlDict)
                {
                    if (Math.Round(decimal.Parse(cmdPair.Key), 10) > Math.Round(decimal.Parse(dbVersion + buildDate.ToString()), 10))
                    {
                        ExecuteCommand(cmd, cmdPair.Value.Split(new String[] { ";" }, StringSplitOptions.RemoveEmptyEntries));
                    }
                }
            }

        }

        /// <summary>
        /// Lines starting with "--[" open a new section whose key is the line without "--[" and
        /// "]". Other lines are appended with no newline, so a statement spread over several lines
        /// is joined directly. Dictionary.Add throws on a repeated key.
        /// </summary>
        private Dictionary<String, String> ReadUpdateCmd(String sqlPath)
        {
            var dict = new Dictionary<string, string>();
            var key = String.Empty;
            var builder = new StringBuilder();

            var reader = new StreamReader(sqlPath, Encoding.UTF8);
            String line = reader.ReadLine();
            while (line != null)
            {
                if (line.StartsWith("--["))
                {
                    // Text before the first header collects under the empty key and is dropped
                    // when the first header arrives.
                    if(key!=String.Empty)
                    {
                        dict.Add(key, builder.ToString());                        
                    }

                    key = line.Replace("--[", "").Replace("]", "");
                    builder.Clear();
                }
                else
                {
                    builder.Append(line);
                }
                line = reader.ReadLine();
            }

            // The last section has no following header to flush it, so it is added here; a file
            // with no header yields a single entry under the empty key.
            dict.Add(key, builder.ToString());            

            reader.Close();
            return dict;
        }
    }
}

/*
 * Reads a user-information file chosen by the caller and returns either its header fields or the
 * values of one column. The file is either comma-separated text (.csv, .txt) or an Excel workbook
 * read through the ACE OLEDB provider. The public entry points first check that the file exists
 * and has a supported extension, and return null otherwise. Reading a header stores the field
 * count in columnCount; every column read re-reads the header first, then keeps only rows whose
 * field count equals it. For Excel, only the first table listed in the workbook schema is read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data.OleDb;
using System.Data;
using System.Collections;
using System.Text;

namespace VelveTia.UserInfoImport
{
    class UserInfoLoad
    {
        /// <summary>
        /// Replaced by each GetOleDbReader call; callers close it after use.
        /// </summary>
        private OleDbConnection Con;

        /// <summary>
        /// Holds -1 until a header has been read; column reads refresh it before filtering rows.
        /// </summary>
        private int columnCount = -1;

        public int ColumnCount
        {
            get { return columnCount; }
            set { columnCount = value; }
        }

        private string filePath;

        public string FilePath
        {
            get { return filePath; }
            set { filePath = value; }
        }

        public UserInfoLoad(string filePath_)
        {
            filePath = filePath_;
        }

        private enum FileType
        {
            EXCEL,
            CSV,
            NA
        };

        /// <summary>
        /// 获取excel查询的所有内容
        /// </summary>
        /// <returns>excel内的所有内容</returns>
        private OleDbDataReader GetOleDbReader()
        {
            try
            {
                ArrayList UserOleDBTableList = new ArrayList();
                List<string> tableIgnoreKey = new List<string>();
                // HDR=YES makes the provider treat the first sheet row as column names. Data rows
                // therefore start at the second row, and GetName returns the header text.
                string connStr = @"Provider=Microsoft.ACE.OLEDB.12.0;;Data Source=" + filePath + @";Extended Properties=""Excel 12.0;HDR=YES;""";
                Con = new OleDbConnection(connStr);
                Con.Open();

                DataTable schemaTable = Con.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
                foreach (DataRow tbl in schemaTable.Rows)
                {
                    // Column 2 of the schema rows is TABLE_NAME, and the restriction array limits
                    // the list to entries of type TABLE.
                    UserOleDBTableList.Add(tbl[2]);
                }

                if (UserOleDBTableList.Count < 0)
                {
                    return null;
                }

                // The bracketed name is the first table in schema order. The reader stays open on
                // Con, so the caller must close both.
                string sql = "SELECT * FROM [" + UserOleDBTableList[0] + "]";
                OleDbCommand oleDbCommind = new OleDbCommand(sql, Con);
                OleDbDataReader oleReader = oleDbCommind.ExecuteReader();
                return oleReader;
            }
            catch (Exception e)
            {
                throw new Exception("GetOleDbReader error", e);
            }
        }

        /// <summary>
        /// 获得文件类型
        /// </summary>
        private FileType GetFileType()
        {
            FileInfo info = new FileInfo(filePath);
            string extension = info.Extension.ToLower();
            // These checks use Contains on the lower-cased extension, so .TXT counts as CSV, and
            // .xlsx, .XLS or .xlsm count as Excel.
            if (extension.Contains("csv") || extension.Contains("txt"))
            {
                return FileType.CSV;
            }
            else if (extension.Contains("xls") || extension.Contains("xlsx"))
            {
                return FileType.EXCEL;
            }
            else
            {
                return FileType.NA;
            }
        }

        /// <summary>
        /// 判断文件是否合法
        /// </summary>
        /// <param name="dataFile"></param>
        private bool IsFileValid(string dataFile)
        {
            FileInfo info = new FileInfo(dataFile);
            string filePath_ = info.Extension;
            if (!info.Exists)
            {
                return false;
            }
            else if (!filePath_.ToLower().Contains("txt")
                && !filePath_.ToLower().Contains("xls")
                && !filePath_.ToLower().Contains("csv")
                && !filePath_.ToLower().Contains("xlsx"))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 获得文件第一行
        /// </summary>
        public List<string> ReadFileColumnHead()
        {
            if (!IsFileValid(filePath))
            {
                return null;
            }

            if (GetFileType() == FileType.NA)
            {
                return null;
            }
            else if (GetFileType() == FileType.CSV)//csv
            {
                return GetCsvColumnHead();
            }
            else if (GetFileType() == FileType.EXCEL)
            {
                return GetXlsColumnHead();
            }
            return null;
        }

        /// <summary>
        /// The index is zero-based in the header's field order. A negative index gives null, and an
        /// index at or beyond the field count throws from the private readers once any row is read.
        /// </summary>
        public List<string> ReadFileColumn(int index)
        {
            if (!IsFileValid(filePath))
            {
                return null;
            }

            if (GetFileType() == FileType.NA)
            {
                return null;
            }
            else if (GetFileType() == FileType.CSV)//csv
            {
                return GetCsvColumn(index);
            }
            else if (GetFileType() == FileType.EXCEL)//xls
            {
                return GetXlsColumn(index);
            }

            return null;
        }

        /// <summary>
        /// 获得文件指定列
        /// </summary>
        /// <param name="index">列索引</param>
        private List<string> GetXlsColumn(int index)
        {
            if (index < 0)
            {
                return null;
            }

            OleDbDataReader rdr = GetOleDbReader();
            // Keeps the first connection in a local. GetXlsColumnHead below opens a second reader,
            // replaces Con with its own connection and closes that one, so only this copy can
            // close the connection behind rdr.
            OleDbConnection con = Con;
            List<string> columnList = new List<string>();
            try
            {
                // Called only to set columnCount; the names it returns are not used.
                GetXlsColumnHead();
                if (rdr == null)
                {
                    return null;
                }

                while (rdr.Read())
                {
                    // An OLEDB reader reports the same FieldCount for every row, so this test
                    // compares against the header read from a second open of the same sheet.
                    if (rdr.FieldCount == columnCount)
                    {
                        columnList.Add(rdr[index].ToString());
                    }
                }
                return columnList;
            }
            catch (Exception e)
            {
                throw new Exception("GetXlsColumn", e);
            }
            finally
            {
                rdr.Close();
                if (con != null)
                {
                    con.Close();
                }
            }

        }

        /// <summary>
        /// 获得文件指定列
        /// </summary>
        /// <param name="index">列索引</param>
        private List<string> GetCsvColumn(int index)
        {
            if (index < 0)
            {
                return null;
            }

            List<string> columnList = new List<string>();
            StreamReader reader = new StreamReader(filePath, Encoding.Default);

            try
            {
                // Sets columnCount from the first line with at least two fields. The reader below
                // starts again at the top, so that header line is itself added when its field
                // count matches.
                GetCsvColumnHead();
                while (!reader.EndOfStream)
                {
                    // Every comma splits, with no quote handling. With columnCount 3, the line
                    // a,b,c is kept while a,b or a,b,c,d is skipped, and a quoted field that
                    // contains a comma is split too.
                    string[] strColumn = reader.ReadLine().Split(new char[] { ',' });
                    if (strColumn.Length == columnCount)
                    {
                        columnList.Add(strColumn[index]);
                    }
                }
                return columnList;
            }
            catch (Exception e)
            {
                throw new Exception("ReadFileColumnHead", e);
            }
            finally
            {
                reader.Close();
            }
        }

        /// <summary>
        /// 获得文件第一行
        /// </summary>
        private List<string> GetCsvColumnHead()
        {
            List<string> columnList = new List<string>();
            StreamReader reader = new StreamReader(filePath, Encoding.Default);

            try
            {
                while (!reader.EndOfStream)
                {
                    string[] strColumn = reader.ReadLine().Split(new char[] { ',' });
                    // Lines with fewer than two fields, such as blank lines or a single name, are
                    // passed over. If no line qualifies, the list is empty and columnCount is left
                    // unchanged.
                    if (strColumn.Length >= 2)
                    {
                        columnCount = strColumn.Length;
                        columnList.AddRange(strColumn);
                        break;
                    }
                }
                return columnList;
            }
            catch (Exception e)
            {
                throw new Exception("ReadFileColumnHead", e);
            }
            finally
            {
                reader.Close();
            }
        }

        /// <summary>
        /// 获得文件第一行
        /// </summary>
        private List<string> GetXlsColumnHead()
        {
            List<String> columnList = new List<string>();
            OleDbDataReader rdr = GetOleDbReader();
            try
            {
                // Sets the shared columnCount that GetXlsColumn later filters on.
                columnCount = rdr.FieldCount;
                for (int i = 0; i < rdr.FieldCount; i++)
                {
                    columnList.Add(rdr.GetName(i).Trim());//读取列的头
                }
                return columnList;
            }
            catch (Exception e)
            {
                throw new Exception("GetXlsColumnHead", e);
            }
            finally
            {
                rdr.Close();
                if (Con != null)
                {
                    Con.Close();
                }
            }
        }
    }
}

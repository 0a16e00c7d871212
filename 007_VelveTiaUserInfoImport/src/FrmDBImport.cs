/*
 * Imports users into the application's user store from a Microsoft Access file, a SQL Server
 * database or a MySQL database. The user picks a source type, then connects to a server or browses
 * to a file, picks a table and maps its columns to user name, full name, email, group and card ID.
 * The table and column lists are read from each source's schema. On import, a BackgroundWorker
 * saves the auto-sync settings, reads every row of the mapped columns into usersInfost and passes
 * each row that has a user name to UsersBLL.SaveUser. On load, saved settings are read back to
 * preselect the source, login fields, table and columns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using VelveTia.Business;
using VelveTia.Common;
using VelveTia.Entity;
using VelveTia.UserInfoImport.Properties;
using VelveTia.UserInfoImportDll;

namespace VelveTia.UserInfoImport
{
    /// <summary>
    /// Wizard form that keeps the chosen source type, the connection objects built while browsing
    /// and the rows read for import as instance state, so the browse, load and import steps depend
    /// on one another's leftovers.
    /// </summary>
    public class FrmDBImport : Form
    {

        /// <summary>
        /// Source kinds. The first three values follow the CmBxDBSel item indices handled in
        /// DataBaseSelChange. NA means no source has been chosen, and every dispatch switch does
        /// nothing for it.
        /// </summary>
        enum DBType
        {
            MSACCESS = 0,
            MSSQL = 1,
            MYSQL = 2,
            NA = 3
        };


        /// <summary>
        /// Set only by DataBaseSelChange. It stays NA until a source is picked, so until then the
        /// table loader, the column loader and the import dispatch all fall through to their empty
        /// default.
        /// </summary>
        private DBType dataBaseType = DBType.NA;

        /// <summary>
        /// Full path of the chosen .mdb file, set by the browse button. GetUserInfoFrmAcs builds
        /// its own connection from it, and SaveAutoSyncInfo stores it for Access sources.
        /// </summary>
        private string filePath;
        /// <summary>
        /// Created in LoadAccessTable for the chosen file. LoadAccessTableData and
        /// LoadDataInfoFrmAcs reuse it, opening and closing it around each read.
        /// </summary>
        private OleDbConnection accessCon;
        /// <summary>
        /// Shared between sources: LoadAccessTable writes the Jet string here and LoadMsSqlTable
        /// writes the SQL Server string. GetUserInfoFrmMsSql connects with whatever value the last
        /// Connect left, not with the current text boxes.
        /// </summary>
        private string strConn;

        /// <summary>
        /// Built by LoadMsSqlTable and kept closed between uses. The column loader and
        /// LoadDataInfoFrmMsSql open and close it each time.
        /// </summary>
        private SqlConnection msSqlConn;
        /// <summary>
        /// Built by LoadMySqlTable from the login panel. The MySQL column loader and
        /// LoadDataInfoFrmMySql open and close it around each query.
        /// </summary>
        private OdbcConnection mySqlCon;

        /// <summary>
        /// Read from the saved auto-sync options in BindDBSettings and refreshed from the text
        /// boxes by GetConnectionInfo just before an import. SaveAutoSyncInfo writes them back.
        /// WindowsAuthCon also follows the checkbox through CheckedWindowAuth.
        /// </summary>
        string ServerNameCon;
        string UserNameCon;
        string PasswordCon;
        string DatabaseCon;
        string PortCon;
        bool WindowsAuthCon;

        /// <summary>
        /// Row counters for the progress label, written on the worker thread by SaveUserToDB.
        /// </summary>
        int numOfTotalImport;
        int numOfCurrentImport;

        /// <summary>
        /// Scratch slot that GetCmBoxText fills so that GetCmBoxString can return a combo's text
        /// when called from the worker thread.
        /// </summary>
        string columString = "";

        /// <summary>
        /// Rows read from the source during import. The GetUserInfoFrm methods fill it and
        /// SaveUserToDB then walks it, both on the worker thread.
        /// </summary>
        List<UserInfoSt> usersInfost = new List<UserInfoSt>();

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox TxtFilePath;
        private System.Windows.Forms.Label LblFilePath;
        private System.Windows.Forms.Button BtnDBImport;
        private System.Windows.Forms.Label frm;
        private System.Windows.Forms.Button BtnFileBrower;
        private System.Windows.Forms.Button BtnExit;
        private System.Windows.Forms.GroupBox GBxAccessFile;
        private System.Windows.Forms.Button BtnDBImportPrevious;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox CmBxEmailCol;
        private System.Windows.Forms.ComboBox CmBxCardIDCol;
        private System.Windows.Forms.ComboBox CmBxUserNameCol;
        private System.Windows.Forms.Label LblCardID;
        private System.Windows.Forms.Label LblUserName;
        private System.Windows.Forms.ComboBox CmBxFullNameCol;
        private System.Windows.Forms.ComboBox CmBxGroupCol;
        private System.Windows.Forms.Label LblEmailAddr;
        private System.Windows.Forms.Label LblGroupName;
        private System.Windows.Forms.ComboBox CmBxDBSel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label LblSrvName;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox CmBxTableSel;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtBoxpwd;
        private System.Windows.Forms.Label LblPwd;
        private System.Windows.Forms.TextBox txtBoxUsrName;
        private System.Windows.Forms.Label LblUsrName;
        private System.Windows.Forms.TextBox txtBoxSrvName;
        private System.Windows.Forms.TextBox txtBoxPort;
        private System.Windows.Forms.Label LblPort;
        private System.Windows.Forms.Button BtnConnect;
        private System.Windows.Forms.Label LblDBName;
        private System.Windows.Forms.TextBox txtBoxDBName;
        private System.Windows.Forms.CheckBox ChkBxAuth;
        /// <summary>
        /// Styled as Marquee in InitializeComponent, so it animates continuously rather than
        /// drawing the Value set by the progress handlers.
        /// </summary>
        private System.Windows.Forms.ProgressBar pgImport;
        private System.Windows.Forms.Label lblShow;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Red label shown by BtnDBImport_Click when no user name column is chosen.
        /// </summary>
        private System.Windows.Forms.Label lblErrorMsg;
        /// <summary>
        /// Holds the table combo as well as the login fields. When the Access branch hides this
        /// panel, the table cannot be changed by hand, and the first table selected by
        /// LoadAccessTable is the one used.
        /// </summary>
        private System.Windows.Forms.Panel PanelDBLogin;
        private System.Windows.Forms.Label lblNumOfCurrent;

        /// <summary>
        /// Only builds the controls; saved settings are bound later, in the Load handler.
        /// </summary>
        public FrmDBImport()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs once when the form is shown. The Access box and the progress controls are hidden
        /// first, so the selection made inside BindDBSettings, which raises DataBaseSelChange,
        /// decides which panel ends up visible. The window icon comes from a bitmap resource chosen
        /// by the configured product name, with a default for any unlisted name.
        /// </summary>
        private void FrmDBImport_Load(object sender, EventArgs e)
        {
            this.Location = FrmModeSel.FrmLocation_;
            FrmModeSel.ImportMode_ = ImportModes.DbMode;
            GBxAccessFile.Visible = false;
            SetVisible(false);

            SysConfig sysConfig = new SysConfig();
            sysConfig.BindImage(pictureBox1);
            Bitmap bitmap;
            switch (sysConfig.ProductName)
            {
                case "PrintUsage": bitmap = Resources.PrintUsage; break;
                case "PrintSabay": bitmap = Resources.PrintSabay; break;
                case "Solvimex": bitmap = Resources.Solvimex; break;
                case "e-Bridge Print Manager": bitmap = Resources.Solvimex; break;
                case "PrintUsagePro": bitmap = Resources.PrintUsage; break;
                case "FORMULA 1": bitmap = Resources.UDS; break;
                case "SafePrint": bitmap = Resources.SafePrint; break;
                default: bitmap = Resources.PrintUsage; break;
            }
            // GetHicon turns the bitmap into an icon handle, which Icon.FromHandle wraps as the
            // form icon.
            Icon = Icon.FromHandle(bitmap.GetHicon());

            // Must come last: it changes CmBxDBSel and the text boxes, and their handlers rely on
            // the visibility set above.
            BindDBSettings();
        }


        /// <summary>
        ///     Exit Button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Shows or hides the progress bar and the counter label together. BtnDBImport_Click shows
        /// them before validating and hides them again if validation fails.
        /// </summary>
        private void SetVisible(Boolean visible)
        {
            pgImport.Visible = visible;
            lblNumOfCurrent.Visible = visible;
            lblNumOfCurrent.Visible = visible;
        }

        /// <summary>
        /// Restores the last saved import source, and the order of steps matters. Setting
        /// CmBxDBSel.SelectedIndex raises DataBaseSelChange, which sets dataBaseType and, for
        /// MySQL, writes 3306 into the port box, so the saved port written afterwards replaces that
        /// default. The text boxes must be filled before LoadSqlTables, because the table loaders
        /// build their connection strings from them.
        /// </summary>
        private void BindDBSettings()
        {
            ServerNameCon = OptionBLL.GetAutoSyncSetting(Constant.ImptDbInfo[0]);
            UserNameCon = OptionBLL.GetAutoSyncSetting(Constant.ImptDbInfo[1]);
            PasswordCon = OptionBLL.GetAutoSyncSetting(Constant.ImptDbInfo[2]);
            DatabaseCon = OptionBLL.GetAutoSyncSetting(Constant.ImptDbInfo[3]);
            PortCon = OptionBLL.GetAutoSyncSetting(Constant.ImptDbInfo[4]);
            // Only the exact string Y turns on Windows authentication; any other stored value
            // means off.
            WindowsAuthCon = (OptionBLL.GetAutoSyncSetting(Constant.ImptDbInfo[5]) == "Y") ? true : false;

            // The saved value is compared with the three ImptDbType entries. Any other value
            // leaves the combo unselected, dataBaseType stays NA and no tables are loaded.
            String dBSelValue = OptionBLL.GetAutoSyncSetting(Constant.Impt_AutoSyncMode);
            if(dBSelValue.Equals(Constant.ImptDbType[0]))
            {
                CmBxDBSel.SelectedIndex = 0;
            }
            else if(dBSelValue.Equals(Constant.ImptDbType[1]))
            {
                CmBxDBSel.SelectedIndex = 1;
            }
            else if(dBSelValue.Equals(Constant.ImptDbType[2]))
            {
                CmBxDBSel.SelectedIndex = 2;
            }

            txtBoxSrvName.Text = ServerNameCon;
            txtBoxPort.Text = PortCon;
            txtBoxUsrName.Text = UserNameCon;
            txtBoxpwd.Text = PasswordCon;
            txtBoxDBName.Text = DatabaseCon;
            ChkBxAuth.Checked = WindowsAuthCon;

            String tableSel = OptionBLL.GetAutoSyncSetting(Constant.ImptTableCol[0]);
            String userNameSel = OptionBLL.GetAutoSyncSetting(Constant.ImptTableCol[1]);
            String fullNameSel = OptionBLL.GetAutoSyncSetting(Constant.ImptTableCol[2]);
            String groupSel = OptionBLL.GetAutoSyncSetting(Constant.ImptTableCol[3]);
            String cardIDSel = OptionBLL.GetAutoSyncSetting(Constant.ImptTableCol[4]);
            String emailSel = OptionBLL.GetAutoSyncSetting(Constant.ImptTableCol[5]);

            // Any failure while restoring the table or columns is swallowed so the form still
            // opens; the user can reconnect by hand.
            try
            {
                // Does nothing for Access, so an Access source gets no table or column
                // preselection here.
                LoadSqlTables(this.dataBaseType);
                // Selecting the table raises TableSelChange, which refills the five column combos;
                // only then can the saved column names be found in their item lists. A saved name
                // that the source no longer has is left unselected.
                if(CmBxTableSel.Items.Contains(tableSel))
                {
                    CmBxTableSel.SelectedItem = tableSel;
                }
                if(CmBxUserNameCol.Items.Contains(userNameSel))
                {
                    CmBxUserNameCol.SelectedItem = userNameSel;
                }
                if(CmBxFullNameCol.Items.Contains(fullNameSel))
                {
                    CmBxFullNameCol.SelectedItem = fullNameSel;
                }
                if(CmBxGroupCol.Items.Contains(groupSel))
                {
                    CmBxGroupCol.SelectedItem = groupSel;
                }
                if(CmBxCardIDCol.Items.Contains(cardIDSel))
                {
                    CmBxCardIDCol.SelectedItem = cardIDSel;
                }
                if(CmBxEmailCol.Items.Contains(emailSel))
                {
                    CmBxEmailCol.SelectedItem = emailSel;
                }
            }
            catch(Exception){}
        }

        /// <summary>
        /// Handles a new source choice: it records the type, swaps the Access file box for the
        /// server login panel or back, and empties the column combos. For the server sources it
        /// also clears the table list, so Connect must be pressed again. The Access branch keeps
        /// the table list until a new file is loaded.
        /// </summary>
        private void DataBaseSelChange(object sender, EventArgs e)
        {
            
            ClearItemsToAllCol();

            if (CmBxDBSel.SelectedIndex == 0)    // Access
            {
                dataBaseType = DBType.MSACCESS;
                this.PanelDBLogin.Visible = false;
                this.GBxAccessFile.Visible = true;

            }
            else if (CmBxDBSel.SelectedIndex == 1)  //SQL
            {
                dataBaseType = DBType.MSSQL;

                this.PanelDBLogin.Visible = true;
                this.GBxAccessFile.Visible = false;

                // The SQL Server connection strings built in LoadMsSqlTable never include a port,
                // so the box is disabled.
                this.txtBoxPort.Enabled = false;
                this.ChkBxAuth.Visible = true;
                CmBxTableSel.Items.Clear();
                
                
            }
            else if(CmBxDBSel.SelectedIndex == 2)   // MySQL
            {
                dataBaseType = DBType.MYSQL;
                this.PanelDBLogin.Visible = true;
                this.GBxAccessFile.Visible = false;

                // The Windows authentication checkbox is hidden for MySQL, and the MySQL loaders
                // never read its state.
                this.ChkBxAuth.Visible = false;
                this.txtBoxPort.Enabled = true;
                // Each time MySQL is chosen, this replaces any port typed earlier with the MySQL
                // default.
                this.txtBoxPort.Text = "3306";
                CmBxTableSel.Items.Clear();
            }
            

        }


        /// <summary>
        /// Goes back to the previous wizard step: this form is hidden while FrmImportSet runs
        /// modally and is closed once that dialog returns.
        /// </summary>
        private void BtnDBImportPrevious_Click(object sender, EventArgs e)
        {
            this.Hide();
            FrmImportSet dbImportSet = new FrmImportSet();
            dbImportSet.ShowDialog();
            this.Close();
        }

        /// <summary>
        ///     File Browser Button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnFileBrower_Click(object sender, EventArgs e)
        {
            // Null means the dialog was cancelled, and nothing on the form changes.
            filePath = openFile();

            if (filePath == null)
            {
                return;
            }

            FileInfo fileInfo = new FileInfo(filePath);
            string extension = fileInfo.Extension;

            // Only the extension is tested, lower-cased. For example, Staff.MDB gives .MDB, which
            // becomes .mdb and is accepted. Any other extension shows a message and leaves the
            // current table list in place.
            if (!extension.ToLower().Contains(".mdb"))
            {
                MessageBox.Show("Sorry, We can not support this type of file currently.");
            }
            else
            {
                TxtFilePath.Text = filePath;
                // Opens the file and lists its tables, then selects the first one, which fills the
                // column combos.
                LoadAccessTable();
            }
        }



        /// <summary>
        /// Appends one column name to all five mapping combos, so every mapping offers the same
        /// choices in the same order.
        /// </summary>
        private void AddItemsToAllCol(string columnName)
        {

            CmBxUserNameCol.Items.Add(columnName);
            CmBxCardIDCol.Items.Add(columnName);
            CmBxEmailCol.Items.Add(columnName);
            CmBxGroupCol.Items.Add(columnName);
            CmBxFullNameCol.Items.Add(columnName);

        }

        /// <summary>
        /// Empties all five mapping combos. TableSelChange and BtnConnect_Click then add a blank
        /// entry first, so a mapping can be left unset.
        /// </summary>
        private void ClearItemsToAllCol()
        {

            CmBxUserNameCol.Items.Clear();
            CmBxCardIDCol.Items.Clear();
            CmBxEmailCol.Items.Clear();
            CmBxGroupCol.Items.Clear();
            CmBxFullNameCol.Items.Clear();
        }

        /// <summary>
        /// Shows a single-select dialog filtered to .mdb files and returns the chosen path, or null
        /// when the user cancels.
        /// </summary>
        private String openFile()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Title = "Select MS Access file to load the data";
            openFileDialog.CheckFileExists = true;
            openFileDialog.CheckPathExists = true;
            openFileDialog.AddExtension = true;
            openFileDialog.Multiselect = false;
            openFileDialog.Filter = "Microsoft Access 2003 (*.mdb)|*.mdb";

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                return openFileDialog.FileName;
            }
            return null;
        }

        /// <summary>
        /// Reloads the column choices whenever a table is selected, including selections made in
        /// code by LoadAccessTable and BindDBSettings. The blank first entry is what the import
        /// treats as not mapped: any optional column whose trimmed text is empty is left out of the
        /// query.
        /// </summary>
        private void TableSelChange(object sender, EventArgs e)
        {
            this.ClearItemsToAllCol();
            this.AddItemsToAllCol("");
            switch(dataBaseType)
            {
                case FrmDBImport.DBType.MSACCESS:
                    // The combo's text is the name of the item just selected, and it is passed as
                    // the table name.
                    this.LoadAccessTableData(this.CmBxTableSel.Text);
                    break;
                case FrmDBImport.DBType.MSSQL:
                    this.LoadSqlTableData(this.CmBxTableSel.Text);
                    break;
                case FrmDBImport.DBType.MYSQL:
                    this.LoadMySqlTableData(this.CmBxTableSel.Text);
                    break;
                default:
                    break;
            }
        }

        #region Load Access file batter


        /// <summary>
        /// Adds the column names of one Access table to the mapping combos, using the provider's
        /// column schema. It needs the accessCon created by LoadAccessTable. The connection is
        /// closed first so that Open cannot meet an already-open connection, and it is closed again
        /// in finally.
        /// </summary>
        private void LoadAccessTableData(string tableName)
        {

            try
            {
                this.accessCon.Close();
                // Open connection
                this.accessCon.Open();

                // Retrieves the columns of the selected table
                DataTable dataTable = this.accessCon.GetOleDbSchemaTable(OleDbSchemaGuid.Columns,
                                            new object[] { null, null, tableName, null });

                // The restriction array is catalog, schema, table, column, so only rows for
                // tableName come back; each row's Column_Name becomes a choice.
                foreach (DataRow row in dataTable.Rows)
                {
                    var columnName = row["Column_Name"].ToString();
                    this.AddItemsToAllCol(columnName);
                }

            }
            catch (OleDbException e)
            {
                // Only OleDbException is caught here; any other exception reaches the
                // SelectedIndexChanged handler that called this method.
                MessageBox.Show(e.Message, this.Text);
            }
            finally
            {
                this.accessCon.Close();
            }

        }

        /// <summary>
        ///     Loads database table names
        /// </summary>
        private void LoadAccessTable()
        {
            // Clearing first means a failed open leaves an empty table list rather than the
            // previous file's tables.
            this.CmBxTableSel.Items.Clear();
            try
            {
                // Jet 4.0 provider string built from filePath. It is kept in strConn, and the
                // connection in accessCon, for the later column and data reads.
                this.strConn = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + this.filePath;
                accessCon = new OleDbConnection(this.strConn);
                // Open connection
                this.accessCon.Open();
                // With no restrictions, every row the provider returns for the Tables schema is
                // listed, whatever its table type.
                DataTable dataTable = this.accessCon.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);

                foreach (DataRow row in dataTable.Rows)
                {
                    var tableNames = row["Table_Name"].ToString();
                    this.CmBxTableSel.Items.Add(tableNames);
                }
                // Selecting index 0 raises TableSelChange, which loads the first table's columns.
                // If there are no tables this throws, and the catch below shows the message.
                this.CmBxTableSel.SelectedIndex = 0;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, this.Text);
            }
            finally
            {
                // Closes the connection on every path; accessCon itself stays assigned, and the
                // column loader reopens it.
                this.accessCon.Close();
            }
        }

        #endregion


        #region Load MySql file batter

        /// <summary>
        /// Lists the columns of a MySQL table through mySqlCon, which LoadMySqlTable must have
        /// created. SHOW COLUMNS returns one row per column with the field name first, which is
        /// what reader[0] takes. The table name goes through QuoteMySqlName; for example, my`tab
        /// becomes `my``tab`.
        /// </summary>
        private void LoadMySqlTableData(string tableName)
        {

            try
            {
                this.mySqlCon.Open();
                string mysqlShow = "show columns from " + QuoteMySqlName(tableName);
                OdbcCommand mySqlCommands = new OdbcCommand(mysqlShow, this.mySqlCon);
                OdbcDataReader reader = mySqlCommands.ExecuteReader();

                while (reader.Read())
                {
                    var columnName = reader[0].ToString();
                    this.AddItemsToAllCol(columnName);
                }

                reader.Close();

            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, this.Text);
            }
            finally
            {
                this.mySqlCon.Close();
            }

        }
        #endregion

        #region Load MSSQL file batter

        private void LoadSqlTableData(string tableName)
        {

            try
            {
                this.msSqlConn.Open();
                string allColumns = "select name from syscolumns where object_name(id)=@tableName";
                SqlCommand sqlCommands = new SqlCommand(allColumns, this.msSqlConn); 
                sqlCommands.Parameters.AddWithValue("@tableName", tableName);
                SqlDataReader reader = sqlCommands.ExecuteReader();

                while (reader.Read())
                {
                    var columnName = reader[0].ToString();
                    this.AddItemsToAllCol(columnName);
                }

                reader.Close();

            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, this.Text);
            }
            finally
            {
                this.msSqlConn.Close();
            }

        }



        #endregion

        /// <summary>
        /// Resets the table list and the column combos, keeping a blank column choice, then asks
        /// the current server type for its tables. For Access, or with no source chosen,
        /// LoadSqlTables does nothing, so the lists stay empty.
        /// </summary>
        private void BtnConnect_Click(object sender, EventArgs e)
        {

            this.CmBxTableSel.Items.Clear();
            this.ClearItemsToAllCol();
            this.AddItemsToAllCol("");

            LoadSqlTables(this.dataBaseType);
 
        }

        #region Table information data

        /// <summary>
        /// Dispatches to the server table loader. Access tables come from LoadAccessTable instead,
        /// so MSACCESS and NA fall to the empty default.
        /// </summary>
        private void LoadSqlTables(DBType dbType)
        {
            switch (dbType)
            {
                case FrmDBImport.DBType.MSSQL:
                    LoadMsSqlTable();
                    break;
                case FrmDBImport.DBType.MYSQL:
                    LoadMySqlTable();
                    break;
                default:
                    break;
            }

        } 


        #region Load MySql Table

        /// <summary>
        /// Connects to MySQL through the ODBC driver named in the string, taking server, user,
        /// password, port and database from the text boxes, and lists the tables that SHOW TABLES
        /// returns. The form is disabled while the blocking query runs and re-enabled in finally on
        /// every path. The new connection replaces mySqlCon, so later column loads and data reads
        /// use these settings.
        /// </summary>
        private void LoadMySqlTable()
        {


            string odbcCondition = "Driver={MySQL ODBC 5.1 Driver};Server=";
            odbcCondition += txtBoxSrvName.Text;
            odbcCondition += ";User=" + txtBoxUsrName.Text;
            odbcCondition += "; Password=" + txtBoxpwd.Text;
            odbcCondition += "; port=" + txtBoxPort.Text;
            odbcCondition += "; database=" + txtBoxDBName.Text;

            this.Enabled = false;
            this.CmBxTableSel.Items.Clear();
            

            try
            {
                mySqlCon = new OdbcConnection(odbcCondition);
                string mySqlCommand = "show tables";
                OdbcCommand commands = new OdbcCommand(mySqlCommand, mySqlCon);
                mySqlCon.Open();
                OdbcDataReader reader = commands.ExecuteReader();

                while (reader.Read())
                {

                    // Each row's first field is a table name.
                    CmBxTableSel.Items.Add(reader[0].ToString());
                }

                reader.Close();
                this.Enabled = true;
                
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, this.Text);
            }
            finally
            {
                mySqlCon.Close();
                this.Enabled = true;
            }
        }

        #endregion

        #region Load MsSql Table

        /// <summary>
        /// Builds a SQL Server connection string from the login panel, keeps it in strConn and
        /// msSqlConn, and fills the table list with user tables and views. With a database name and
        /// the checkbox off, it uses User ID, Password and Database. With a database name and the
        /// checkbox on, it uses integrated security. With no database name, it uses Uid and Pwd and
        /// no database, even if the checkbox is ticked, so the login's default database is queried.
        /// Every form sets a connect timeout of 10 seconds.
        /// </summary>
        private void LoadMsSqlTable()
        {

            this.Enabled = false;
            try
            {

                if (this.txtBoxDBName.Text.Trim().Length > 0 && this.ChkBxAuth.Checked == false)
                {

                    this.strConn = "Data Source=" + this.txtBoxSrvName.Text
                        + ";User ID=" + this.txtBoxUsrName.Text
                        + ";Password=" + this.txtBoxpwd.Text
                        + ";Database=" + this.txtBoxDBName.Text + ";Connect timeout=10";
                }
                else if (this.txtBoxDBName.Text.Trim().Length > 0 && this.ChkBxAuth.Checked == true)
                {
                    this.strConn = "Data Source=" + this.txtBoxSrvName.Text
                        + ";integrated security = sspi; database=" + this.txtBoxDBName.Text + ";Connect timeout=10";
                }
                else
                {
                    this.strConn = "Data Source=" + this.txtBoxSrvName.Text + ";Uid=" + this.txtBoxUsrName.Text + ";Pwd="
                                   + this.txtBoxpwd.Text + ";Connect timeout=10";
                }

                this.msSqlConn = new SqlConnection(this.strConn);

                // xtype u and v select user tables and views; dtproperties is excluded by name,
                // and the list is sorted by name.
                string allTables = "select name from dbo.sysobjects where xtype in('u','v') and " +
                                      "(not name LIKE 'dtproperties') order by name asc";
                SqlCommand commands = new SqlCommand(allTables, this.msSqlConn);

                this.msSqlConn.Open();
                SqlDataReader reader = commands.ExecuteReader();
                while (reader.Read())
                {

                    // Adds the raw name values from the reader as items.
                    CmBxTableSel.Items.Add(reader["name"]);
                }
                reader.Close();
                this.Enabled = true;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, this.Text);
                // The form is re-enabled here and on success; the finally only closes the
                // connection.
                this.Enabled = true;
            }
            finally
            {
                // Guards against msSqlConn never having been assigned.
                if (this.msSqlConn != null)
                {
                    this.msSqlConn.Close();
                }
            }
        }

        #endregion


        #endregion

        #region Load all user data


        /// <summary>
        /// Reads every value of one column through msSqlConn, converted to strings, in reader
        /// order. On any failure it logs the message and returns null rather than an empty list, so
        /// a caller must tell the two apart. Names are bracket-quoted; for example, table a]b
        /// becomes [a]]b].
        /// </summary>
        private List<String> LoadDataInfoFrmMsSql(string colName, string tableName)
        {
            try
            {

                string selectInfo = "select " + QuoteSqlName(colName) + " from " + QuoteSqlName(tableName);
                List<String> infoList = new List<string>();
                SqlCommand commands = new SqlCommand(selectInfo, this.msSqlConn);
                this.msSqlConn.Open();
                SqlDataReader reader = commands.ExecuteReader();

                if (reader != null)
                {
                    while (reader.Read())
                    {
                        infoList.Add(reader[0].ToString());
                    }

                }
                reader.Close();

                return infoList;

            }
            catch (Exception e)
            {
                FrmModeSel.log.Error(e.Message);
                return null;
            }
            finally
            {
                this.msSqlConn.Close();
            }

        }

        /// <summary>
        /// Same single-column read for MySQL over mySqlCon, with backtick quoting. A failure is
        /// shown in a message box as well as logged, and yields null.
        /// </summary>
        private List<string> LoadDataInfoFrmMySql(string colName, string tableName)
        {
            try
            {

                string selectInfo = "select " + QuoteMySqlName(colName) + " from " + QuoteMySqlName(tableName);
                List<String> infoList = new List<string>();
                OdbcCommand commands = new OdbcCommand(selectInfo, this.mySqlCon);
                this.mySqlCon.Open();
                OdbcDataReader reader = commands.ExecuteReader();
                while (reader.Read())
                {
                    infoList.Add(reader[0].ToString());
                }

                reader.Close();

                return infoList;

            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, this.Text);
                FrmModeSel.log.Error(e.Message);
                return null;
            }
            finally
            {
                this.mySqlCon.Close();
            }

        }

        /// <summary>
        /// Same single-column read for Access over accessCon, with bracket quoting. Failures are
        /// logged and yield null.
        /// </summary>
        private List<String> LoadDataInfoFrmAcs(string colName, string tableName)
        {
            try
            {

                string selectInfo = "select " + QuoteSqlName(colName) + " from " + QuoteSqlName(tableName);
                List<String> infoList = new List<String>();
                OleDbCommand commands = new OleDbCommand(selectInfo, this.accessCon);
                this.accessCon.Open();
                OleDbDataReader reader = commands.ExecuteReader();
                while (reader.Read())
                {
                    infoList.Add(reader[0].ToString());
                }
                reader.Close();

                return infoList;

            }
            catch (Exception e)
            {
                FrmModeSel.log.Error(e.Message);
                return null;
            }
            finally
            {
                this.accessCon.Close();
            }

        }

        /// <summary>
        /// Runs on the worker thread and does nothing unless a user name column is mapped. Builds
        /// one SELECT of the mapped columns in the fixed order user name, full name, email, group,
        /// card ID. For example, user name Login and email Mail on table Staff give select
        /// [Login],[Mail] from [Staff]. Each row becomes a UserInfoSt, read by column name, with
        /// unmapped fields as empty strings, and is appended to usersInfost.
        /// </summary>
        private void GetUserInfoFrmAcs()
        {
            if (GetCmBoxString(CmBxUserNameCol).Trim().Length > 0)
            {

                // A fresh connection built from filePath is used instead of accessCon; the using
                // blocks dispose it after the read.
                String conn = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + filePath;

                string tableName = GetCmBoxString(CmBxTableSel);

                string userNameCol = "";
                string fullNameCol = "";
                string emailCol = "";
                string cardCol = "";
                string groupCol = "";
                StringBuilder sqlInfoBuilder = new StringBuilder("select ");

                // Combo texts come through GetCmBoxString, which reads them on the UI thread
                // because this code runs on the worker.
                userNameCol = GetCmBoxString(CmBxUserNameCol);
                sqlInfoBuilder.Append(QuoteSqlName(userNameCol));
                // An optional column is added only when its trimmed text is non-empty. Otherwise
                // its name variable stays empty, and the row mapping below uses that to skip the
                // reader lookup.
                if (GetCmBoxString(CmBxFullNameCol).Trim().Length > 0)
                {
                    sqlInfoBuilder.Append(",");
                    fullNameCol = GetCmBoxString(CmBxFullNameCol);
                    sqlInfoBuilder.Append(QuoteSqlName(fullNameCol));
                }
                if (GetCmBoxString(CmBxEmailCol).Trim().Length > 0)
                {
                    sqlInfoBuilder.Append(",");
                    emailCol = GetCmBoxString(CmBxEmailCol);
                    sqlInfoBuilder.Append(QuoteSqlName(emailCol));
                }
                if (GetCmBoxString(CmBxGroupCol).Trim().Length > 0)
                {
                    sqlInfoBuilder.Append(",");
                    groupCol = GetCmBoxString(CmBxGroupCol);
                    sqlInfoBuilder.Append(QuoteSqlName(groupCol));
                }

                if (GetCmBoxString(CmBxCardIDCol).Trim().Length > 0)
                {
                    sqlInfoBuilder.Append(",");
                    cardCol = GetCmBoxString(CmBxCardIDCol);
                    sqlInfoBuilder.Append(QuoteSqlName(cardCol));
                }

                sqlInfoBuilder.Append(" from "+ QuoteSqlName(tableName));

                string mysqlCommand = sqlInfoBuilder.ToString();

                try
                {
                    using (OleDbConnection mysqlCon = new OleDbConnection(conn))
                    {
                        mysqlCon.Open();
                        using (OleDbCommand commands = new OleDbCommand(mysqlCommand, mysqlCon))
                        {

                            using (OleDbDataReader reader = commands.ExecuteReader())
                            {
                                while (reader.Read())
                                {
                                    usersInfost.Add(
                                        new UserInfoSt
                                        {
                                            userName = reader[userNameCol].ToString(),
                                            fullName = string.IsNullOrEmpty(fullNameCol)
                                                           ? ""
                                                           : reader[fullNameCol].ToString(),
                                            cardID = string.IsNullOrEmpty(cardCol)
                                                         ? ""
                                                         : reader[cardCol].ToString(),
                                            emailAddr = string.IsNullOrEmpty(emailCol)
                                                            ? ""
                                                            : reader[emailCol].ToString(),
                                            groupName = string.IsNullOrEmpty(groupCol)
                                                            ? ""
                                                            : reader[groupCol].ToString()
                                        });
                                }
                            }

                        }
                    }


                }
                catch (OleDbException exception)
                {
                    // Both handlers rethrow, so the read stops at the first failure and the
                    // BackgroundWorker reports the error in RunWorkerCompleted.
                    throw exception;
                }
                catch (Exception exception)
                {
                    throw exception;
                }
            }
        }


        /// <summary>
        /// MySQL counterpart of GetUserInfoFrmAcs. It rebuilds the ODBC connection string from the
        /// current text boxes instead of reusing mySqlCon, quotes names with backticks and appends
        /// each row to usersInfost, with unmapped fields as empty strings. Nothing is read unless a
        /// user name column is mapped, and failures propagate to the worker.
        /// </summary>
        private void GetUserInfoFrmMySql()
        {
            if (GetCmBoxString(CmBxUserNameCol).Trim().Length > 0)
            {

                // Same connection string format as LoadMySqlTable, so the tables listed and the
                // rows imported come from the same kind of connection only while the two strings
                // stay alike.
                string odbcCondition = "Driver={MySQL ODBC 5.1 Driver};Server=";
                odbcCondition += txtBoxSrvName.Text;
                odbcCondition += ";User=" + txtBoxUsrName.Text;
                odbcCondition += "; Password=" + txtBoxpwd.Text;
                odbcCondition += "; port=" + txtBoxPort.Text;
                odbcCondition += "; database=" + txtBoxDBName.Text;

                string tableName = GetCmBoxString(CmBxTableSel);

                string userNameCol = "";
                string fullNameCol = "";
                string emailCol = "";
                string cardCol = "";
                string groupCol = "";
                StringBuilder mysqlBuilder = new StringBuilder("select ");

                userNameCol = GetCmBoxString(CmBxUserNameCol);
                mysqlBuilder.Append(QuoteMySqlName(userNameCol));
                if (GetCmBoxString(CmBxFullNameCol).Trim().Length > 0)
                {
                    mysqlBuilder.Append(",");
                    fullNameCol = GetCmBoxString(CmBxFullNameCol);
                    mysqlBuilder.Append(QuoteMySqlName(fullNameCol));
                }
                if (GetCmBoxString(CmBxEmailCol).Trim().Length > 0)
                {
                    mysqlBuilder.Append(",");
                    emailCol = GetCmBoxString(CmBxEmailCol);
                    mysqlBuilder.Append(QuoteMySqlName(emailCol));
                }
                if (GetCmBoxString(CmBxGroupCol).Trim().Length > 0)
                {
                    mysqlBuilder.Append(",");
                    groupCol = GetCmBoxString(CmBxGroupCol);
                    mysqlBuilder.Append(QuoteMySqlName(groupCol));
                }

                if (GetCmBoxString(CmBxCardIDCol).Trim().Length > 0)
                {
                    mysqlBuilder.Append(",");
                    cardCol = GetCmBoxString(CmBxCardIDCol);
                    mysqlBuilder.Append(QuoteMySqlName(cardCol));
                }

                // For example, user name uid and group dept on table people give select
                // `uid`,`dept` from `people`.
                mysqlBuilder.Append(" from "+QuoteMySqlName(tableName));

                string mysqlCommand = mysqlBuilder.ToString();

                try
                {
                    using (OdbcConnection mysqlCon = new OdbcConnection(odbcCondition))
                    {
                        mysqlCon.Open();
                        using (OdbcCommand commands = new OdbcCommand(mysqlCommand, mysqlCon))
                        {
                            using (OdbcDataReader reader = commands.ExecuteReader())
                            {
                                while (reader.Read())
                                {
                                    usersInfost.Add(
                                        new UserInfoSt
                                        {
                                            userName = reader[userNameCol].ToString(),
                                            fullName = string.IsNullOrEmpty(fullNameCol)
                                                           ? ""
                                                           : reader[fullNameCol].ToString(),
                                            cardID = string.IsNullOrEmpty(cardCol)
                                                         ? ""
                                                         : reader[cardCol].ToString(),
                                            emailAddr = string.IsNullOrEmpty(emailCol)
                                                            ? ""
                                                            : reader[emailCol].ToString(),
                                            groupName = string.IsNullOrEmpty(groupCol)
                                                            ? ""
                                                            : reader[groupCol].ToString()
                                        });
                                }
                            }
                        }
                    }

                }
                catch (OdbcException exception)
                {
                    throw exception;
                }
                catch (Exception exception)
                {
                    throw exception;
                }
            }
        }

        /// <summary>
        /// SQL Server counterpart. It connects with strConn as last built by LoadMsSqlTable, so
        /// changes to the login panel after Connect do not change which server is read. Columns are
        /// bracket-quoted and selected in the same fixed order, and each row goes to usersInfost
        /// with unmapped fields empty.
        /// </summary>
        private void GetUserInfoFrmMsSql()
        {
            if (GetCmBoxString(CmBxUserNameCol).Trim().Length > 0)
            {

                string tableName = GetCmBoxString(CmBxTableSel);

                string userNameCol = "";
                string fullNameCol = "";
                string emailCol = "";
                string cardCol = "";
                string groupCol = "";
                StringBuilder mysqlBuilder = new StringBuilder("select ");

                userNameCol = GetCmBoxString(CmBxUserNameCol);
                mysqlBuilder.Append(QuoteSqlName(userNameCol));
                if (GetCmBoxString(CmBxFullNameCol).Trim().Length > 0)
                {
                    mysqlBuilder.Append(",");
                    fullNameCol = GetCmBoxString(CmBxFullNameCol);
                    mysqlBuilder.Append(QuoteSqlName(fullNameCol));
                }
                if (GetCmBoxString(CmBxEmailCol).Trim().Length > 0)
                {
                    mysqlBuilder.Append(",");
                    emailCol = GetCmBoxString(CmBxEmailCol);
                    mysqlBuilder.Append(QuoteSqlName(emailCol));
                }
                if (GetCmBoxString(CmBxGroupCol).Trim().Length > 0)
                {
                    mysqlBuilder.Append(",");
                    groupCol = GetCmBoxString(CmBxGroupCol);
                    mysqlBuilder.Append(QuoteSqlName(groupCol));
                }

                if (GetCmBoxString(CmBxCardIDCol).Trim().Length > 0)
                {
                    mysqlBuilder.Append(",");
                    cardCol = GetCmBoxString(CmBxCardIDCol);
                    mysqlBuilder.Append(QuoteSqlName(cardCol));
                }

                mysqlBuilder.Append(" from " + QuoteSqlName(tableName));

                string mysqlCommand = mysqlBuilder.ToString();


                try
                {
                    // Uses its own connection, disposed by using; msSqlConn is left untouched.
                    using (var mysqlCon = new SqlConnection())
                    {
                        mysqlCon.ConnectionString = strConn;
                        mysqlCon.Open();
                        using (SqlCommand commands = new SqlCommand(mysqlCommand, mysqlCon))
                        {
                            using (SqlDataReader reader = commands.ExecuteReader())
                            {
                                while (reader.Read())
                                {
                                    usersInfost.Add(
                                        new UserInfoSt
                                        {
                                            userName = reader[userNameCol].ToString(),
                                            fullName = string.IsNullOrEmpty(fullNameCol)
                                                           ? ""
                                                           : reader[fullNameCol].ToString(),
                                            cardID = string.IsNullOrEmpty(cardCol)
                                                         ? ""
                                                         : reader[cardCol].ToString(),
                                            emailAddr = string.IsNullOrEmpty(emailCol)
                                                            ? ""
                                                            : reader[emailCol].ToString(),
                                            groupName = string.IsNullOrEmpty(groupCol)
                                                            ? ""
                                                            : reader[groupCol].ToString()
                                        });
                                }
                            }
                        }
                    }
                }
                catch (SqlException exception)
                {
                    throw exception;
                }
                catch (Exception exception)
                {
                    throw exception;
                }
            }
        }


        /// <summary>
        ///     Retrieves the user information from the selected database
        /// </summary>
        private void GetUserInfoList()
        {
            // NA reads nothing, so usersInfost keeps whatever it already holds and SaveUserToDB
            // saves that.
            switch(this.dataBaseType)
            {
                case FrmDBImport.DBType.MSACCESS: GetUserInfoFrmAcs();
                    break;
                case FrmDBImport.DBType.MSSQL: GetUserInfoFrmMsSql();
                    break;
                case FrmDBImport.DBType.MYSQL: GetUserInfoFrmMySql();
                    break;
                default:
                    break;
            }

        }

        #endregion

        /// <summary>
        /// Starts the import. A user name column is required: without one, the red error label is
        /// shown, the progress controls are hidden again and nothing runs. Otherwise it saves the
        /// import mode, copies the login fields into the connection fields and starts a
        /// BackgroundWorker. The worker's DoWork saves settings, reads the rows and saves the
        /// users, and its RunWorkerCompleted reports the result and closes the form.
        /// </summary>
        private void BtnDBImport_Click(object sender, EventArgs e)
        {

            lblShow.Visible = true;
            lblShow.Enabled = true;
            SetVisible(true);
            if (CmBxUserNameCol.Text.Trim().Length < 1)
            {
                lblErrorMsg.Visible = true;
                lblShow.Visible = false;
                lblShow.Enabled = false;
                SetVisible(false);
                return;
            }
            // Stores FrmModeSel.BoolBaseDB as an int: true becomes 1 and false becomes 0.
            OptionBLL.SaveImptMode(Convert.ToInt32(FrmModeSel.BoolBaseDB));
            // Must run before the worker starts, because SaveAutoSyncInfo reads these fields on
            // the worker thread.
            GetConnectionInfo();
            if (CmBxUserNameCol.Text.Trim().Length < 1 && CmBxFullNameCol.Text.Trim().Length < 1)
            {
                return;
            }
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += LoadInfoWorkerDoWork;
            worker.RunWorkerCompleted += LoadInfoWorkerRunWorkerCompleted;
            worker.WorkerReportsProgress = true;
            worker.ProgressChanged += LoadInfoWorkerProgressChanged;
            // Returns at once; the work continues on a thread-pool thread while the form stays
            // responsive.
            worker.RunWorkerAsync();
            lblErrorMsg.Visible = false;
        }

        /// <summary>
        /// Copies the text boxes into the connection fields. The Windows authentication flag is not
        /// copied here, because CheckedWindowAuth keeps it current.
        /// </summary>
        private void GetConnectionInfo()
        {
            ServerNameCon = txtBoxSrvName.Text;
            UserNameCon = txtBoxUsrName.Text;
            PasswordCon = txtBoxpwd.Text;
            DatabaseCon = txtBoxDBName.Text;
            PortCon = txtBoxPort.Text;
        }

        /// <summary>
        /// Runs on the UI thread for each reported progress value, setting the bar value and the
        /// counter label.
        /// </summary>
        private void LoadInfoWorkerProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            pgImport.Value = e.ProgressPercentage;
            lblNumOfCurrent.Text = numOfCurrentImport.ToString();
            lblNumOfCurrent.Text = numOfTotalImport.ToString();
        }

        /// <summary>
        /// Runs on the UI thread after DoWork ends. An exception from DoWork arrives as e.Error;
        /// its message is shown and the form closes without the success message. Otherwise
        /// Program.cultureCode picks the finished message: 1028 selects the LangCht resource, 2052
        /// the LangChs resource and any other code the LangEng one. Then the form closes.
        /// </summary>
        private void LoadInfoWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Enabled = true;
            pgImport.Value = 100;
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message, Text);
                Close();
                return;
            }
            switch (Program.cultureCode)
            {
                case 1028:
                    MessageBox.Show(Resources.ImportFinishedLangCht);
                    break;
                case 2052:
                    MessageBox.Show(Resources.ImportFinishedLangChs);
                    break;
                default:
                    MessageBox.Show(Resources.ImportFinishedLangEng);
                    break;
            }
            Close();
        }

        private void SaveUserToDB()
        {
            // Any exception ends the loop, is logged and passed on to RunWorkerCompleted, so users
            // after the failing row are not saved.
            try
            {
                // Counters restart at zero. With three rows the label reads 0/3, then 1/3, 2/3 and
                // 3/3 as each row is reached.
                numOfCurrentImport = 0;
                numOfTotalImport = usersInfost.Count;
                SetLableText(lblNumOfCurrent, string.Format("{0}/{1}", numOfCurrentImport, numOfTotalImport));
                foreach (UserInfoSt b in usersInfost)
                {
                    numOfCurrentImport++;
                    SetLableText(lblNumOfCurrent, string.Format("{0}/{1}", numOfCurrentImport, numOfTotalImport));
                    // Rows with an empty user name are skipped but still counted, so the label can
                    // reach 3/3 with fewer users saved.
                    if (!string.IsNullOrEmpty(b.userName))
                    {
                        // Empty optional fields are sent as null; for example, a row with no email
                        // column mapped sends null for the email. The two nulls and false are
                        // fixed arguments, and the update, exception and keyword options come from
                        // FrmModeSel.
                        UsersBLL.SaveUser(string.IsNullOrEmpty(b.groupName) ? null : b.groupName, b.userName,
                                          string.IsNullOrEmpty(b.fullName) ? null : b.fullName,
                                          string.IsNullOrEmpty(b.emailAddr) ? null : b.emailAddr,
                                          string.IsNullOrEmpty(b.cardID) ? null : b.cardID, null, null, false,
                                          FrmModeSel.UpdateExistUser, FrmModeSel.hasException, FrmModeSel.exceptionMode,
                                          FrmModeSel.exceptionKeyword);
                    }
                }
            }
            catch (Exception exception)
            {
                FrmModeSel.log.Error(Text, exception);
                // The bare throw keeps the original exception, which the BackgroundWorker stores
                // in e.Error.
                throw;
            }
        }


        /// <summary>
        /// Sets a label's text from any thread. On the worker thread, Invoke runs this same method
        /// on the UI thread, where InvokeRequired is false, and waits until it finishes.
        /// </summary>
        private void SetLableText(Label label, string value)
        {
            // InvokeRequired required compares the thread ID of the
            // calling thread to the thread ID of the creating thread.
            // If these threads are different, it returns true.
            if(label.InvokeRequired)
            {
                SetLabelTextCallback dele = SetLableText;
                Invoke(dele, label, value);
            }
            else
            {
                label.Text = value;
            }
        }

        /// <summary>
        /// This order is required: settings are saved first, then usersInfost is filled, then it is
        /// saved. An exception in any step skips the rest and reaches RunWorkerCompleted as
        /// e.Error.
        /// </summary>
        private void LoadInfoWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            SaveAutoSyncInfo();
            GetUserInfoList();
            SaveUserToDB();

        }


        /// <summary>
        /// When auto sync is on, it records the status, the current time as text, the period
        /// setting, the source type and that source's connection details, then the table and column
        /// mapping. When auto sync is off, only the status is saved. For SQL Server with Windows
        /// authentication, the user name and password keys are not written, and the port is never
        /// written for SQL Server. Access stores only the file path, under ImptDbInfo[6].
        /// </summary>
        private void SaveAutoSyncInfo()
        {
            if (FrmModeSel.AutoSyncOn)
            {
                OptionBLL.SaveAutoSyncStatus(true);
                OptionBLL.SaveAutoSyncSetting(Constant.AutoSyncTime, DateTime.Now.ToString());
                // The period enum is stored as its integer value in text form.
                OptionBLL.SaveAutoSyncSetting(Constant.Impt_PeriodSet, ((int) FrmModeSel.ImprtPeridSet).ToString());
                if (this.dataBaseType == DBType.MSACCESS)
                {
                    OptionBLL.SaveAutoSyncSetting(Constant.Impt_AutoSyncMode, Constant.ImptDbType[0]);
                    OptionBLL.SaveAutoSyncSetting(Constant.ImptDbInfo[6], filePath);
                }
                else if (this.dataBaseType == DBType.MSSQL)
                {
                    OptionBLL.SaveAutoSyncSetting(Constant.Impt_AutoSyncMode, Constant.ImptDbType[1]);
                    OptionBLL.SaveAutoSyncSetting(Constant.ImptDbInfo[0], ServerNameCon);
                    if (!WindowsAuthCon)
                    {
                        OptionBLL.SaveAutoSyncSetting(Constant.ImptDbInfo[1], UserNameCon);
                        OptionBLL.SaveAutoSyncSetting(Constant.ImptDbInfo[2], PasswordCon);
                        OptionBLL.SaveAutoSyncSetting(Constant.ImptDbInfo[5], "N");
                    }
                    else
                    {
                        OptionBLL.SaveAutoSyncSetting(Constant.ImptDbInfo[5], "Y");
                    }
                    OptionBLL.SaveAutoSyncSetting(Constant.ImptDbInfo[3], DatabaseCon);
                }
                else if (this.dataBaseType == DBType.MYSQL)
                {
                    OptionBLL.SaveAutoSyncSetting(Constant.Impt_AutoSyncMode, Constant.ImptDbType[2]);
                    OptionBLL.SaveAutoSyncSetting(Constant.ImptDbInfo[0], ServerNameCon);
                    OptionBLL.SaveAutoSyncSetting(Constant.ImptDbInfo[1], UserNameCon);
                    OptionBLL.SaveAutoSyncSetting(Constant.ImptDbInfo[2], PasswordCon);
                    OptionBLL.SaveAutoSyncSetting(Constant.ImptDbInfo[3], DatabaseCon);
                    OptionBLL.SaveAutoSyncSetting(Constant.ImptDbInfo[4], PortCon);
 
                }
                // The table and column mapping is saved for every source type, Access included.
                this.SaveTableInfo();
            }
            else
            {
                OptionBLL.SaveAutoSyncStatus(false);
            }
        }

        /// <summary>
        /// The key order must match BindDBSettings: index 0 table, 1 user name, 2 full name, 3
        /// group, 4 card ID, 5 email. Each value is read through GetCmBoxString, because this runs
        /// on the worker thread.
        /// </summary>
        private void SaveTableInfo()
        {
            OptionBLL.SaveAutoSyncSetting(Constant.ImptTableCol[0], GetCmBoxString( this.CmBxTableSel));
            OptionBLL.SaveAutoSyncSetting(Constant.ImptTableCol[1], GetCmBoxString(this.CmBxUserNameCol));
            OptionBLL.SaveAutoSyncSetting(Constant.ImptTableCol[2], GetCmBoxString(this.CmBxFullNameCol));
            OptionBLL.SaveAutoSyncSetting(Constant.ImptTableCol[3], GetCmBoxString(this.CmBxGroupCol));
            OptionBLL.SaveAutoSyncSetting(Constant.ImptTableCol[4], GetCmBoxString(this.CmBxCardIDCol));
            OptionBLL.SaveAutoSyncSetting(Constant.ImptTableCol[5], GetCmBoxString(this.CmBxEmailCol));
        }

        /// <summary>
        /// Returns a combo's text from any thread. The shared field is reset to empty, filled by
        /// GetCmBoxText and read back. When called off the UI thread, the fill goes through a
        /// blocking Invoke, so the field already holds the value when it is returned.
        /// </summary>
        private string GetCmBoxString(ComboBox cmBox)
        {
            columString = "";
            GetCmBoxText(cmBox);
            return columString;
        }

        /// <summary>
        /// Wraps a name in square brackets and doubles any closing bracket inside it; for example,
        /// Emp]Id becomes [Emp]]Id]. Used for SQL Server and Access.
        /// </summary>
        private static string QuoteSqlName(string name)
        {
            return "[" + name.Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Wraps a name in backticks and doubles any backtick inside it; for example, a`b becomes
        /// `a``b`. Used for MySQL.
        /// </summary>
        private static string QuoteMySqlName(string name)
        {
            return "`" + name.Replace("`", "``") + "`";
        }

        /// <summary>
        /// Copies the combo text into columString. When called from another thread, it re-enters
        /// itself on the UI thread through Invoke.
        /// </summary>
        private void GetCmBoxText(ComboBox cmBox)
        {
            if (cmBox.InvokeRequired)
            {
                GetComBoxTextDele dele = GetCmBoxText;
                Invoke(dele, cmBox);
            }
            else
            {
                columString = cmBox.Text;
            }
        }

        /// <summary>
        /// Keeps WindowsAuthCon in step with the checkbox and disables the user name and password
        /// boxes while Windows authentication is on. Their text is kept and is still copied by
        /// GetConnectionInfo.
        /// </summary>
        private void CheckedWindowAuth(object sender, EventArgs e)
        {
            if (ChkBxAuth.Checked)
            {
                txtBoxpwd.Enabled = false;
                txtBoxUsrName.Enabled = false;
                WindowsAuthCon = true;
            }
            else
            {
                txtBoxpwd.Enabled = true;
                txtBoxUsrName.Enabled = true;
                WindowsAuthCon = false;
            }
        }

        #region Set show text

        /// <summary>
        /// Updates the import status text
        /// </summary>
        /// <param name="textTitle"></param>
        private void SetLblText(string textTitle)
        {
            // Prefixes the text with the importing message for the current culture code (1028
            // LangCht, 2052 LangChs, otherwise LangEng) and shows it in lblShow, moving to the UI
            // thread first when needed.
            if (lblShow.InvokeRequired)
            {
                setTextCallBack d = SetLblText;
                Invoke(d, textTitle);
            }
            else
            {
                if (Program.cultureCode == 1028)
                {
                    textTitle = Resources.ImportingUserLangCht + textTitle;
                }
                else if (Program.cultureCode == 2052)
                {
                    textTitle = Resources.ImportingUserLangChs + textTitle;
                }
                else
                {
                    textTitle = Resources.ImportingUserLangEng + textTitle;
                }

                lblShow.Text = textTitle;
            }
        }

        #endregion

        /// <summary>
        /// Releases the designer's components container when disposing, then disposes the base
        /// form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: creates the controls, applies localized text and positions from the
        /// form's resources, and wires the Click, CheckedChanged, SelectedIndexChanged and Load
        /// handlers used above. The three CmBxDBSel items must stay in the order that
        /// DataBaseSelChange assumes by index. The table and mapping combos are DropDownList, so
        /// only listed names, including the blank entry, can be chosen.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmDBImport));
            this.TxtFilePath = new System.Windows.Forms.TextBox();
            this.LblFilePath = new System.Windows.Forms.Label();
            this.BtnDBImport = new System.Windows.Forms.Button();
            this.frm = new System.Windows.Forms.Label();
            this.BtnFileBrower = new System.Windows.Forms.Button();
            this.BtnExit = new System.Windows.Forms.Button();
            this.ChkBxAuth = new System.Windows.Forms.CheckBox();
            this.LblDBName = new System.Windows.Forms.Label();
            this.BtnConnect = new System.Windows.Forms.Button();
            this.txtBoxPort = new System.Windows.Forms.TextBox();
            this.LblPort = new System.Windows.Forms.Label();
            this.txtBoxpwd = new System.Windows.Forms.TextBox();
            this.LblPwd = new System.Windows.Forms.Label();
            this.txtBoxDBName = new System.Windows.Forms.TextBox();
            this.txtBoxUsrName = new System.Windows.Forms.TextBox();
            this.LblUsrName = new System.Windows.Forms.Label();
            this.txtBoxSrvName = new System.Windows.Forms.TextBox();
            this.LblSrvName = new System.Windows.Forms.Label();
            this.lblShow = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.CmBxDBSel = new System.Windows.Forms.ComboBox();
            this.CmBxTableSel = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.lblErrorMsg = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.CmBxEmailCol = new System.Windows.Forms.ComboBox();
            this.CmBxCardIDCol = new System.Windows.Forms.ComboBox();
            this.CmBxUserNameCol = new System.Windows.Forms.ComboBox();
            this.LblCardID = new System.Windows.Forms.Label();
            this.LblUserName = new System.Windows.Forms.Label();
            this.CmBxFullNameCol = new System.Windows.Forms.ComboBox();
            this.CmBxGroupCol = new System.Windows.Forms.ComboBox();
            this.LblEmailAddr = new System.Windows.Forms.Label();
            this.LblGroupName = new System.Windows.Forms.Label();
            this.GBxAccessFile = new System.Windows.Forms.GroupBox();
            this.BtnDBImportPrevious = new System.Windows.Forms.Button();
            this.pgImport = new System.Windows.Forms.ProgressBar();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label3 = new System.Windows.Forms.Label();
            this.PanelDBLogin = new System.Windows.Forms.Panel();
            this.lblNumOfCurrent = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.GBxAccessFile.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.PanelDBLogin.SuspendLayout();
            this.SuspendLayout();
            // 
            // TxtFilePath
            // 
            resources.ApplyResources(this.TxtFilePath, "TxtFilePath");
            this.TxtFilePath.Name = "TxtFilePath";
            // 
            // LblFilePath
            // 
            resources.ApplyResources(this.LblFilePath, "LblFilePath");
            this.LblFilePath.Name = "LblFilePath";
            // 
            // BtnDBImport
            // 
            resources.ApplyResources(this.BtnDBImport, "BtnDBImport");
            this.BtnDBImport.Name = "BtnDBImport";
            this.BtnDBImport.UseVisualStyleBackColor = true;
            this.BtnDBImport.Click += new System.EventHandler(this.BtnDBImport_Click);
            // 
            // frm
            // 
            resources.ApplyResources(this.frm, "frm");
            this.frm.BackColor = System.Drawing.Color.Transparent;
            this.frm.Name = "frm";
            // 
            // BtnFileBrower
            // 
            resources.ApplyResources(this.BtnFileBrower, "BtnFileBrower");
            this.BtnFileBrower.Name = "BtnFileBrower";
            this.BtnFileBrower.UseVisualStyleBackColor = true;
            this.BtnFileBrower.Click += new System.EventHandler(this.BtnFileBrower_Click);
            // 
            // BtnExit
            // 
            resources.ApplyResources(this.BtnExit, "BtnExit");
            this.BtnExit.Name = "BtnExit";
            this.BtnExit.UseVisualStyleBackColor = true;
            this.BtnExit.Click += new System.EventHandler(this.BtnExit_Click);
            // 
            // ChkBxAuth
            // 
            resources.ApplyResources(this.ChkBxAuth, "ChkBxAuth");
            this.ChkBxAuth.Name = "ChkBxAuth";
            this.ChkBxAuth.UseVisualStyleBackColor = true;
            this.ChkBxAuth.CheckedChanged += new System.EventHandler(this.CheckedWindowAuth);
            // 
            // LblDBName
            // 
            resources.ApplyResources(this.LblDBName, "LblDBName");
            this.LblDBName.Name = "LblDBName";
            // 
            // BtnConnect
            // 
            resources.ApplyResources(this.BtnConnect, "BtnConnect");
            this.BtnConnect.Name = "BtnConnect";
            this.BtnConnect.UseVisualStyleBackColor = true;
            this.BtnConnect.Click += new System.EventHandler(this.BtnConnect_Click);
            // 
            // txtBoxPort
            // 
            resources.ApplyResources(this.txtBoxPort, "txtBoxPort");
            this.txtBoxPort.Name = "txtBoxPort";
            // 
            // LblPort
            // 
            resources.ApplyResources(this.LblPort, "LblPort");
            this.LblPort.Name = "LblPort";
            // 
            // txtBoxpwd
            // 
            resources.ApplyResources(this.txtBoxpwd, "txtBoxpwd");
            this.txtBoxpwd.Name = "txtBoxpwd";
            this.txtBoxpwd.UseSystemPasswordChar = true;
            // 
            // LblPwd
            // 
            resources.ApplyResources(this.LblPwd, "LblPwd");
            this.LblPwd.Name = "LblPwd";
            // 
            // txtBoxDBName
            // 
            resources.ApplyResources(this.txtBoxDBName, "txtBoxDBName");
            this.txtBoxDBName.Name = "txtBoxDBName";
            // 
            // txtBoxUsrName
            // 
            resources.ApplyResources(this.txtBoxUsrName, "txtBoxUsrName");
            this.txtBoxUsrName.Name = "txtBoxUsrName";
            // 
            // LblUsrName
            // 
            resources.ApplyResources(this.LblUsrName, "LblUsrName");
            this.LblUsrName.Name = "LblUsrName";
            // 
            // txtBoxSrvName
            // 
            resources.ApplyResources(this.txtBoxSrvName, "txtBoxSrvName");
            this.txtBoxSrvName.Name = "txtBoxSrvName";
            // 
            // LblSrvName
            // 
            resources.ApplyResources(this.LblSrvName, "LblSrvName");
            this.LblSrvName.Name = "LblSrvName";
            // 
            // lblShow
            // 
            resources.ApplyResources(this.lblShow, "lblShow");
            this.lblShow.Name = "lblShow";
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.Transparent;
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.CmBxDBSel);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // CmBxDBSel
            // 
            this.CmBxDBSel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmBxDBSel.FormattingEnabled = true;
            this.CmBxDBSel.Items.AddRange(new object[] {
            resources.GetString("CmBxDBSel.Items"),
            resources.GetString("CmBxDBSel.Items1"),
            resources.GetString("CmBxDBSel.Items2")});
            resources.ApplyResources(this.CmBxDBSel, "CmBxDBSel");
            this.CmBxDBSel.Name = "CmBxDBSel";
            this.CmBxDBSel.SelectedIndexChanged += new System.EventHandler(this.DataBaseSelChange);
            // 
            // CmBxTableSel
            // 
            this.CmBxTableSel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmBxTableSel.FormattingEnabled = true;
            resources.ApplyResources(this.CmBxTableSel, "CmBxTableSel");
            this.CmBxTableSel.Name = "CmBxTableSel";
            this.CmBxTableSel.SelectedIndexChanged += new System.EventHandler(this.TableSelChange);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // groupBox4
            // 
            this.groupBox4.BackColor = System.Drawing.Color.Transparent;
            this.groupBox4.Controls.Add(this.lblErrorMsg);
            this.groupBox4.Controls.Add(this.label1);
            this.groupBox4.Controls.Add(this.lblShow);
            this.groupBox4.Controls.Add(this.CmBxEmailCol);
            this.groupBox4.Controls.Add(this.CmBxCardIDCol);
            this.groupBox4.Controls.Add(this.CmBxUserNameCol);
            this.groupBox4.Controls.Add(this.LblCardID);
            this.groupBox4.Controls.Add(this.LblUserName);
            this.groupBox4.Controls.Add(this.CmBxFullNameCol);
            this.groupBox4.Controls.Add(this.CmBxGroupCol);
            this.groupBox4.Controls.Add(this.LblEmailAddr);
            this.groupBox4.Controls.Add(this.LblGroupName);
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // lblErrorMsg
            // 
            resources.ApplyResources(this.lblErrorMsg, "lblErrorMsg");
            this.lblErrorMsg.BackColor = System.Drawing.Color.Transparent;
            this.lblErrorMsg.ForeColor = System.Drawing.Color.Red;
            this.lblErrorMsg.Name = "lblErrorMsg";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // CmBxEmailCol
            // 
            this.CmBxEmailCol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmBxEmailCol.FormattingEnabled = true;
            resources.ApplyResources(this.CmBxEmailCol, "CmBxEmailCol");
            this.CmBxEmailCol.Name = "CmBxEmailCol";
            // 
            // CmBxCardIDCol
            // 
            this.CmBxCardIDCol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmBxCardIDCol.FormattingEnabled = true;
            resources.ApplyResources(this.CmBxCardIDCol, "CmBxCardIDCol");
            this.CmBxCardIDCol.Name = "CmBxCardIDCol";
            // 
            // CmBxUserNameCol
            // 
            this.CmBxUserNameCol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmBxUserNameCol.FormattingEnabled = true;
            resources.ApplyResources(this.CmBxUserNameCol, "CmBxUserNameCol");
            this.CmBxUserNameCol.Name = "CmBxUserNameCol";
            // 
            // LblCardID
            // 
            resources.ApplyResources(this.LblCardID, "LblCardID");
            this.LblCardID.Name = "LblCardID";
            // 
            // LblUserName
            // 
            resources.ApplyResources(this.LblUserName, "LblUserName");
            this.LblUserName.Name = "LblUserName";
            // 
            // CmBxFullNameCol
            // 
            this.CmBxFullNameCol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmBxFullNameCol.FormattingEnabled = true;
            resources.ApplyResources(this.CmBxFullNameCol, "CmBxFullNameCol");
            this.CmBxFullNameCol.Name = "CmBxFullNameCol";
            // 
            // CmBxGroupCol
            // 
            this.CmBxGroupCol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmBxGroupCol.FormattingEnabled = true;
            resources.ApplyResources(this.CmBxGroupCol, "CmBxGroupCol");
            this.CmBxGroupCol.Name = "CmBxGroupCol";
            // 
            // LblEmailAddr
            // 
            resources.ApplyResources(this.LblEmailAddr, "LblEmailAddr");
            this.LblEmailAddr.Name = "LblEmailAddr";
            // 
            // LblGroupName
            // 
            resources.ApplyResources(this.LblGroupName, "LblGroupName");
            this.LblGroupName.Name = "LblGroupName";
            // 
            // GBxAccessFile
            // 
            this.GBxAccessFile.BackColor = System.Drawing.Color.Transparent;
            this.GBxAccessFile.Controls.Add(this.TxtFilePath);
            this.GBxAccessFile.Controls.Add(this.LblFilePath);
            this.GBxAccessFile.Controls.Add(this.BtnFileBrower);
            resources.ApplyResources(this.GBxAccessFile, "GBxAccessFile");
            this.GBxAccessFile.Name = "GBxAccessFile";
            this.GBxAccessFile.TabStop = false;
            // 
            // BtnDBImportPrevious
            // 
            resources.ApplyResources(this.BtnDBImportPrevious, "BtnDBImportPrevious");
            this.BtnDBImportPrevious.Name = "BtnDBImportPrevious";
            this.BtnDBImportPrevious.UseVisualStyleBackColor = true;
            this.BtnDBImportPrevious.Click += new System.EventHandler(this.BtnDBImportPrevious_Click);
            // 
            // pgImport
            // 
            resources.ApplyResources(this.pgImport, "pgImport");
            this.pgImport.Name = "pgImport";
            this.pgImport.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = Resources.PrintUsage;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Name = "label3";
            // 
            // PanelDBLogin
            // 
            this.PanelDBLogin.BackColor = System.Drawing.Color.Transparent;
            this.PanelDBLogin.Controls.Add(this.CmBxTableSel);
            this.PanelDBLogin.Controls.Add(this.ChkBxAuth);
            this.PanelDBLogin.Controls.Add(this.LblDBName);
            this.PanelDBLogin.Controls.Add(this.label4);
            this.PanelDBLogin.Controls.Add(this.BtnConnect);
            this.PanelDBLogin.Controls.Add(this.txtBoxPort);
            this.PanelDBLogin.Controls.Add(this.LblPort);
            this.PanelDBLogin.Controls.Add(this.txtBoxpwd);
            this.PanelDBLogin.Controls.Add(this.LblPwd);
            this.PanelDBLogin.Controls.Add(this.txtBoxDBName);
            this.PanelDBLogin.Controls.Add(this.txtBoxUsrName);
            this.PanelDBLogin.Controls.Add(this.LblUsrName);
            this.PanelDBLogin.Controls.Add(this.txtBoxSrvName);
            this.PanelDBLogin.Controls.Add(this.LblSrvName);
            resources.ApplyResources(this.PanelDBLogin, "PanelDBLogin");
            this.PanelDBLogin.Name = "PanelDBLogin";
            // 
            // lblNumOfCurrent
            // 
            resources.ApplyResources(this.lblNumOfCurrent, "lblNumOfCurrent");
            this.lblNumOfCurrent.BackColor = System.Drawing.Color.Transparent;
            this.lblNumOfCurrent.Name = "lblNumOfCurrent";
            // 
            // FrmDBImport
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = Resources.Module_r2_c1;
            this.Controls.Add(this.lblNumOfCurrent);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.PanelDBLogin);
            this.Controls.Add(this.frm);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.pgImport);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.BtnDBImport);
            this.Controls.Add(this.BtnExit);
            this.Controls.Add(this.BtnDBImportPrevious);
            this.Controls.Add(this.GBxAccessFile);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmDBImport";
            this.Load += new System.EventHandler(this.FrmDBImport_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.GBxAccessFile.ResumeLayout(false);
            this.GBxAccessFile.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.PanelDBLogin.ResumeLayout(false);
            this.PanelDBLogin.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

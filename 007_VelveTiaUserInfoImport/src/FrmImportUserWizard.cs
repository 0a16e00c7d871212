/*
 * A wizard form that collects user and group information from a domain or computer directory, a
 * text, CSV or Excel file, or a database, and passes it to the business layer. The current step is
 * the single tab page left in tabctrl: btnNext_Click and BtnPrevious_Click detect which page is
 * present, clear all pages and add the neighbouring one. Directory groups and users load on
 * BackgroundWorkers, which add list-view rows through Invoke-based helpers while a separate
 * background thread animates lblMsg. Navigation buttons stay disabled until each load finishes.
 * GetUserData fills fields that bgWorker_DoWork reads; for directory and file modes that worker
 * saves through GroupsBLL and UsersBLL, reports progress to pgBar, and the form closes when it
 * completes.
 */
using System;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Threading;
using System.IO;
using System.ComponentModel;
using System.Collections.Generic;

using VelveTia.Business;
using VelveTia.UserInfoImportDll;


namespace VelveTia.UserInfoImport
{
    public partial class FrmImportUserWizard : Form
    {
        /// <summary>
        /// Null when no animation is running: StartShowLabelMsg creates a thread only while this is
        /// null, and StopShowLabelMsg sets it back to null so the next step can start a fresh one.
        /// </summary>
        private Thread thShowMsg;  //刷新状态栏消息线程
        /// <summary>
        /// Users found by bgWorkerUserLoad_DoWork, with OU users first and NT-group users appended
        /// after them; bgWorker_DoWork saves each entry whose user name is not in userUnSel.
        /// </summary>
        private List<UserInfoSt> userInfoListUnLoad = new List<UserInfoSt>();
        private String MsgStr = String.Empty;
        /// <summary>
        /// Copied from lvGrpUnsel when the user step loads. The worker uses it to filter both the
        /// users listed and the groups saved.
        /// </summary>
        private List<String> groupUnsel = new List<String>();// 未选中的组
        /// <summary>
        /// Filled in GetUserData from the first column of LvUsrUnsel. Nothing in this form clears
        /// it.
        /// </summary>
        private List<String> userUnSel = new List<String>();// 未选中的用户

        /// <summary>
        /// Set by both browse handlers, so it holds whichever file was picked last: the Access file
        /// on the database page or the import file on the file page.
        /// </summary>
        String filePath;  //文件路径
        /// <summary>
        /// Built on Connect by InitMsSqlData or InitMySqlData and reused by the column loaders when
        /// a table is chosen, so columns always come from the last connection made.
        /// </summary>
        String conString = "";

        /// <summary>
        /// Set by cmbDBType_SelectedIndexChanged. It decides which column loader runs on table
        /// selection and whether Connect does anything.
        /// </summary>
        DBType dataBaseType = DBType.NA;
        /// <summary>
        /// Per-column lists read from an import file; entry i of each list describes data row i.
        /// groupList is also reused for the directory groups in domain mode.
        /// </summary>
        List<String> userNameList = new List<string>();
        List<String> userFullNameList = new List<string>();
        List<String> groupList = new List<string>();
        List<String> pwdList = new List<string>();
        List<String> emailList = new List<string>();
        List<String> cardIdList = new List<string>();

        /// <summary>
        /// Recreated by every GetUserData call; bgWorker_DoWork reports progress through this field
        /// rather than through its sender.
        /// </summary>
        BackgroundWorker bgWorker;

        #region 构造函数
        public FrmImportUserWizard()
        {
            InitializeComponent();
        }
        #endregion

        #region 鼠标按住事 件

        /// <summary>
        /// Resets all six column lists so that a column left unmapped on a later file import keeps
        /// nothing from an earlier one; mapped columns are then replaced with freshly read lists.
        /// </summary>
        private void ClearAllList()
        {
            userNameList.Clear();
            groupList.Clear();
            emailList.Clear();
            cardIdList.Clear();
            pwdList.Clear();
            userFullNameList.Clear();
        }

        /// <summary>
        /// 退出程序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnExit_Click(object sender, EventArgs e)
        {
            // Application.Exit ends the whole application's message loops, not just this wizard.
            System.Windows.Forms.Application.Exit();
        }

        #endregion

        #region 列表控件处理相关

        /// <summary>
        /// Adds a user row to LvUsrSel from any thread. bgWorkerUserLoad_DoWork calls it on a
        /// worker thread, so it re-invokes itself on the UI thread through the AddItemToUserSelList
        /// delegate; Invoke blocks the worker until the row is added.
        /// </summary>
        private void UsrSelLvCtrl(string userName, string fullName, string groupName)
        {
            if (LvUsrSel.InvokeRequired)
            {
                AddItemToUserSelList d = new AddItemToUserSelList(UsrSelLvCtrl);
                this.Invoke(d, new object[] { userName, fullName, groupName });
            }
            else
            {
                this.AddItemToListView(this.LvUsrSel, userName, fullName, groupName);
            }
        }

        /// <summary>
        /// Counterpart of UsrSelLvCtrl that adds the row to LvUsrUnsel, using the
        /// AddItemToUserUnSelList delegate for the cross-thread call.
        /// </summary>
        private void UsrUnSelLvCtrl(string userName, string fullName, string groupName)
        {
            if (LvUsrSel.InvokeRequired)
            {
                AddItemToUserUnSelList d = new AddItemToUserUnSelList(UsrUnSelLvCtrl);
                this.Invoke(d, new object[] { userName, fullName, groupName });
            }
            else
            {
                this.AddItemToListView(this.LvUsrUnsel, userName, fullName, groupName);
            }
        }

        #endregion

        #region 界面初始化

        /// <summary>
        /// 初始界面的显示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmImportUserWizard_Load(object sender, EventArgs e)
        {
            lblMsg.Text = "";
            // Removes every designer page except the mode page, so the wizard opens on step one
            // and each later step is added only on demand.
            this.tabctrl.TabPages.Clear();
            this.tabctrl.TabPages.Add(tbModeSel);
            RdoBaseDB.Checked = true;
            RdoCmpMode.Checked = true;
            RdoOuMode.Checked = true;
            // Setting SelectedIndex raises cmbDBType_SelectedIndexChanged, so dataBaseType becomes
            // MSSQL and the login panel is shown before the user touches the page.
            cmbDBType.SelectedIndex = 1;

            // Index 0 makes GetUserData read the mapped user column as user names; index 1 reads
            // it as full names.
            cmbUsrNameF.SelectedIndex = 0;
        }

        /// <summary>
        /// Opens the wizard on its file page, as the file step of the main wizard (FrmFileImport).
        /// </summary>
        protected void ShowFilePage()
        {
            // GetUserData and BtnPrevious_Click choose the file branch from this radio button, not
            // from the visible page, so it must be checked as well as showing the page.
            RdoFileMode.Checked = true;
            tabctrl.TabPages.Clear();
            tabctrl.TabPages.Add(tbFileImport);
        }

        #endregion

        #region 数据源选择

        /// <summary>
        /// Builds one ListViewItem from three strings, which become the first three subitems and
        /// match the user, full-name and group columns of the user lists. Returns false when
        /// listView is null or the add throws, and true otherwise.
        /// </summary>
        private bool AddItemToListView(ListView listView, string userName_, string fullname_, string groupName_)
        {
            if (userName_.Length < 0 || listView == null)
            {
                return false;
            }
            try
            {
                ListViewItem[] itemtemp = new ListViewItem[1];
                itemtemp[0] = new ListViewItem(new String[] { userName_, fullname_, groupName_ });
                listView.Items.AddRange(itemtemp);
                return true;
            }
            catch (Exception)
            {

                return false;
            }
        }

        #region 域用户选择

        /// <summary>
        /// 域组加载
        /// </summary>
        private void LoadDomainGroupList()
        {
            // Both group lists are emptied and navigation is locked before the worker starts;
            // bgWorkerLv_RunWorkerCompleted unlocks it. Groups load off the UI thread so the form
            // keeps repainting and the lblMsg animation keeps running.
            lvGrpSel.Items.Clear();
            lvGrpUnsel.Items.Clear();
            EnableButton(false);
            BackgroundWorker bgWorkerLv = new BackgroundWorker();
            bgWorkerLv.DoWork += new DoWorkEventHandler(ThreadFuncAddItemToList);
            bgWorkerLv.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(bgWorkerLv_RunWorkerCompleted);
            bgWorkerLv.RunWorkerAsync();
        }

        /// <summary>
        /// Runs on the UI thread after the group load ends, including when it threw. It restores
        /// navigation and stops the animation started by btnNext_Click.
        /// </summary>
        private void bgWorkerLv_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            EnableButton(true);
            StopShowLabelMsg();
            SetLblText(lblMsg, "");
        }

        /// <summary>
        /// Runs on the worker thread and replaces groupList with the groups for the chosen mode.
        /// Mixed mode joins the OU list and the NT group list and tolerates a null from either
        /// lookup. Each name reaches lvGrpSel through SetLvItem, so every group starts out
        /// selected, and groupList later decides which groups bgWorker_DoWork saves.
        /// </summary>
        private void ThreadFuncAddItemToList(object sender, DoWorkEventArgs args)
        {
            IGetUserInfo userInfo;
            userInfo = new GetUserInfo();

            if (RdoOuMode.Checked)
            {
                groupList = userInfo.GetOuList();
            }
            else if (RdoNtMode.Checked)
            {
                groupList = userInfo.GetNtGroupList();
            }
            else if (RdoMixMode.Checked)
            {
                groupList = userInfo.GetOuList();
                if (groupList == null)
                {
                    groupList = new List<string>();
                }
                List<string> list = userInfo.GetNtGroupList();
                if (list != null)
                {
                    groupList.AddRange(list);
                }
            }

            foreach (String groupName in groupList)
            {
                SetLvItem(this.lvGrpSel, groupName);
            }
        }

        /// <summary>
        /// Copies the deselected group names into groupUnsel on the UI thread before the worker
        /// starts, because the worker only reads that list. Every user the worker lists lands in
        /// LvUsrSel, so all users start out selected.
        /// </summary>
        private void LoadDomainUserList()
        {
            LvUsrSel.Items.Clear();
            LvUsrUnsel.Items.Clear();
            EnableButton(false);
            groupUnsel.Clear();
            foreach (ListViewItem itemlv in lvGrpUnsel.Items)
            {
                groupUnsel.Add(itemlv.Text);
            }
            BackgroundWorker bgWorkerUser = new BackgroundWorker();
            bgWorkerUser.DoWork += new DoWorkEventHandler(bgWorkerUserLoad_DoWork);
            bgWorkerUser.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgWorkerUserLoad_RunWorkerCompleted);
            bgWorkerUser.RunWorkerAsync();
        }

        /// <summary>
        /// Same clean-up as the group load: re-enables navigation, stops the animation and clears
        /// lblMsg on the UI thread.
        /// </summary>
        private void bgWorkerUserLoad_RunWorkerCompleted(object sender,
                                                         RunWorkerCompletedEventArgs e)
        {
            EnableButton(true);
            StopShowLabelMsg();
            SetLblText(lblMsg, "");
        }

        /// <summary>
        /// Runs on the worker thread. The OU pass loads users from every OU and lists those whose
        /// group was not deselected. The NT pass drops deselected groups from the NT list and notes
        /// the names already loaded as userAdd. It then appends the NT users and lists only names
        /// missing from userAdd. Example: OU yields alice and bob and NT yields bob and carol; only
        /// carol is listed in the second pass, so bob appears once.
        /// </summary>
        void bgWorkerUserLoad_DoWork(object sender, DoWorkEventArgs e)
        {
            IGetUserInfo UInfo = new GetUserInfo();
            userInfoListUnLoad.Clear();
            if (RdoOuMode.Checked || RdoMixMode.Checked)
            {
                List<UserInfoSt> userInfoOuList = UInfo.LoadUsers(UInfo.GetOuList());
                if (userInfoOuList != null)
                {
                    userInfoListUnLoad.AddRange(userInfoOuList);
                }
                foreach (UserInfoSt userInfo in userInfoListUnLoad)
                {
                    if (!groupUnsel.Contains(userInfo.groupName))
                    {
                        UsrSelLvCtrl(userInfo.userName, userInfo.fullName, userInfo.groupName);
                    }
                }
            }
            if (RdoNtMode.Checked || RdoMixMode.Checked)
            {
                List<String> ntList;
                ntList = new List<string>();
                ntList = UInfo.GetNtGroupList();
                List<String> userAdd;
                userAdd = new List<string>();
                foreach (String strGrpName in groupUnsel)
                {
                    ntList.Remove(strGrpName);
                }
                foreach (UserInfoSt userIfTemp in userInfoListUnLoad)
                {
                    userAdd.Add(userIfTemp.userName);
                }
                // Appending to the same list the loop below walks means OU users are checked
                // again. They are all in userAdd, so they are skipped and only NT-only names are
                // listed.
                userInfoListUnLoad.AddRange(UInfo.LoadUserInfoFrmNTGroup(ntList));
                foreach (UserInfoSt usItem in userInfoListUnLoad)
                {
                    if (!userAdd.Contains(usItem.userName))
                    {
                        UsrSelLvCtrl(usItem.userName, usItem.fullName, usItem.groupName);
                    }
                }
            }
        }

        #endregion

        #region 文件导入处理

        private void btnBrowseF_Click(object sender, EventArgs e)
        {
            // Only these three extensions are offered in the dialog. The extension check below
            // also lets .xlsx through, because the checks use Contains.
            string filter = "Text File(*.txt)|*.txt|CSV File(*.csv) |*.csv|Excel(*.xls)|*.xls";

            filePath = OpenFile(filter);
            // Cleared before the path is checked, so cancelling the dialog (OpenFile returns
            // String.Empty, which fails the length test) leaves the column combos empty.
            ClearFileCmbox();
            if (filePath == null || filePath.Length < 4)
            {
                return;
            }
            FileInfo info = new FileInfo(filePath);
            string extenstion = info.Extension;
            if (!extenstion.ToLower().Contains(".txt") &&
                !extenstion.ToLower().Contains(".xlsx") &&
                !extenstion.ToLower().Contains(".xls") &&
                !extenstion.ToLower().Contains(".csv"))
            {
                txtFilePath.Text = String.Empty;
                return;
            }
            txtFilePath.Text = filePath;
            UserInfoLoad userLoad = new UserInfoLoad(filePath);
            List<String> readHeads = userLoad.ReadFileColumnHead();

            // The leading empty entry makes index 0 mean "not mapped" and places header n at index
            // n+1. Example: headers Name and Group give items "", Name, Group; choosing Group is
            // SelectedIndex 2, and GetUserData reads file column 1.
            this.AddItemsToFileCmbox("");
            foreach (String str in readHeads)
            {
                AddItemsToFileCmbox(str);
            }
        }
        /// <summary>
        /// Only the five column-mapping combos are cleared; cmbUsrNameF holds fixed designer items
        /// that don't depend on the file.
        /// </summary>
        private void ClearFileCmbox()
        {
            cmbPwdColF.Items.Clear();
            cmbMailColF.Items.Clear();
            cmbUsrColF.Items.Clear();
            cmbGrpColF.Items.Clear();
            cmbCrdIDColF.Items.Clear();
        }

        private void ClearDbCmbox()
        {
            cmbGrpCol.Items.Clear();
            cmbMailCol.Items.Clear();
            cmbCrdIDCol.Items.Clear();
            cmbUsrNameCol.Items.Clear();
            cmbFullNameCol.Items.Clear();
        }
        /// <summary>
        /// Adds the same entry to all five database combos so that one index means the same column
        /// in each of them.
        /// </summary>
        private void AddItemsToDbCmbox(String str)
        {
            this.cmbFullNameCol.Items.Add(str);
            this.cmbUsrNameCol.Items.Add(str);
            this.cmbGrpCol.Items.Add(str);
            this.cmbMailCol.Items.Add(str);
            this.cmbCrdIDCol.Items.Add(str);
        }


        /// <summary>
        /// File-page counterpart of AddItemsToDbCmbox, which keeps the index of each header
        /// identical across the five combos.
        /// </summary>
        private void AddItemsToFileCmbox(String str)
        {
            this.cmbPwdColF.Items.Add(str);
            this.cmbMailColF.Items.Add(str);
            this.cmbUsrColF.Items.Add(str);
            this.cmbGrpColF.Items.Add(str);
            this.cmbCrdIDColF.Items.Add(str);
        }

        /// <summary>
        /// Returns the chosen path, or String.Empty when the dialog is cancelled. CheckFileExists
        /// means a returned path names an existing file.
        /// </summary>
        private String OpenFile(String filter)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Title = "Open file to load the information";
            openFileDialog.CheckFileExists = true;
            openFileDialog.CheckPathExists = true;
            openFileDialog.AddExtension = true;
            openFileDialog.Multiselect = false;
            openFileDialog.Filter = filter;

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                return openFileDialog.FileName;
            }
            return String.Empty;
        }

        #region 数据库导入

        private void cmbDBType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Access needs no login. The login panel lies over the Access file group box, so
            // hiding the panel leaves the .mdb picker visible.
            if (cmbDBType.SelectedIndex == 0)
            {
                PanelDBLogin.Visible = false;
                dataBaseType = DBType.MSACCESS;
            }
            else if (cmbDBType.SelectedIndex == 1)
            {
                // The SQL Server connection string built in InitMsSqlData has no port, so the port
                // box is cleared and disabled.
                txtPort.Text = "";
                txtPort.Enabled = false;
                dataBaseType = DBType.MSSQL;
                chkWinAuth.Visible = true;
                PanelDBLogin.Visible = true;
            }
            else
            {
                // MySQL's usual default port is prefilled, and the user can still edit it.
                txtPort.Text = "3306";
                txtPort.Enabled = true;
                dataBaseType = DBType.MYSQL;
                chkWinAuth.Visible = false;
                PanelDBLogin.Visible = true;
            }
        }
        /// <summary>
        /// A cancelled dialog returns String.Empty, which fails the ".mdb" test and returns early
        /// with the table list already cleared. Selecting index 0 at the end raises
        /// cmbTableSel_SelectedIndexChanged, which fills the column combos for the first table.
        /// </summary>
        private void btnMdbBrower_Click(object sender, EventArgs e)
        {
            cmbTableSel.Items.Clear();
            string filter = "Microsoft Access File(*.mdb)|*.mdb";
            filePath = OpenFile(filter);
            if (!filePath.ToLower().Contains(".mdb"))
            {
                return;
            }
            FileInfo info = new FileInfo(filePath);
            string extenstion = info.Extension;
            if (!extenstion.ToLower().Contains(".mdb"))
            {
                txtMdbFilePath.Text = String.Empty;
                return;
            }
            txtMdbFilePath.Text = filePath;

            DataBaseImport database = new DataBaseImport();
            database.AccessFilePath = filePath;
            List<String> tblString = database.GetAccessTable();
            if (tblString != null && tblString.Count > 0)
            {
                cmbTableSel.Items.AddRange(tblString.ToArray());
            }
            if (cmbTableSel.Items.Count > 0)
            {
                cmbTableSel.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Reads the columns of the table named in cmbTableSel from the Access file in filePath. It
        /// adds the leading empty entry, as the file page does, so index 0 means "not mapped".
        /// </summary>
        private void GetAccessColumn()
        {
            DataBaseImport database = new DataBaseImport();
            database.AccessFilePath = filePath;
            List<String> columnStr = database.GetAccessTableColumn(cmbTableSel.Text);
            this.AddItemsToDbCmbox("");
            foreach (String str in columnStr)
            {
                AddItemsToDbCmbox(str);
            }
        }
        /// <summary>
        /// Uses the SQL Server connection string from the last Connect click; the column combos get
        /// the same leading empty entry.
        /// </summary>
        private void GetMsSqLColumn()
        {
            DataBaseImport database = new DataBaseImport();
            database.ConnectionString = conString;
            List<String> columnStr = database.GetMsSqlTableColumn(cmbTableSel.Text);
            this.AddItemsToDbCmbox("");
            foreach (String str in columnStr)
            {
                AddItemsToDbCmbox(str);
            }
        }
        /// <summary>
        /// MySQL counterpart of GetMsSqLColumn, using the ODBC connection string built by
        /// InitMySqlData.
        /// </summary>
        private void GetMySqlColumn()
        {
            DataBaseImport database = new DataBaseImport();
            database.ConnectionString = conString;
            List<String> columnStr = database.GetMySqlTableColumn(cmbTableSel.Text);
            this.AddItemsToDbCmbox("");
            foreach (String str in columnStr)
            {
                AddItemsToDbCmbox(str);
            }
        }

        private void cmbTableSel_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The combos are cleared first so that changing tables replaces the column list
            // instead of adding to it. DBType.NA matches no loader and leaves the combos empty.
            ClearDbCmbox();
            switch (dataBaseType)
            {
                case DBType.MSACCESS:
                    GetAccessColumn();
                    break;
                case DBType.MSSQL:
                    GetMsSqLColumn();
                    break;
                case DBType.MYSQL:
                    GetMySqlColumn();
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Only the server types connect here; for Access the table list comes from
        /// btnMdbBrower_Click, so Connect just empties it.
        /// </summary>
        private void btnDbConnect_Click(object sender, EventArgs e)
        {
            cmbTableSel.Items.Clear();
            if (dataBaseType == DBType.MSSQL)
            {
                InitMsSqlData();
            }
            else if (dataBaseType == DBType.MYSQL)
            {
                InitMySqlData();
            }
        }
        /// <summary>
        /// Picks one of three connection string forms: SQL login with a database, integrated
        /// security with a database, or, when the database name is blank, Uid/Pwd with no database.
        /// A blank database name takes the last form whatever chkWinAuth says. Connect timeout=10
        /// caps the login wait at ten seconds.
        /// </summary>
        private void InitMsSqlData()
        {
            if (txtDBName.Text.Trim().Length > 0 && !chkWinAuth.Checked)
            {
                conString = "Data Source=" + txtSrvName.Text + ";User ID=" + txtUsrName.Text + ";Password=" + txtPwd.Text + ";Database=" + txtDBName.Text + ";Connect timeout=10";
            }
            else if (txtDBName.Text.Trim().Length > 0 && chkWinAuth.Checked)
            {
                conString = "Data Source=" + txtSrvName.Text + ";integrated security = sspi; database=" + txtDBName.Text + ";Connect timeout=10";
            }
            else
            {
                conString = "Data Source=" + txtSrvName.Text + ";Uid=" + txtUsrName.Text + ";Pwd=" + txtPwd.Text + ";Connect timeout=10";
            }
            DataBaseImport database = new DataBaseImport();
            database.ConnectionString = conString;
            List<String> tblString = database.GetMsSqlTable();
            if (tblString != null && tblString.Count > 0)
            {
                cmbTableSel.Items.AddRange(tblString.ToArray());
            }
            // Selecting the first table raises cmbTableSel_SelectedIndexChanged, which fills the
            // column combos right after connecting.
            if (cmbTableSel.Items.Count > 0)
            {
                cmbTableSel.SelectedIndex = 0;
            }
        }
        private void InitMySqlData()
        {
            // Uses an ODBC-style string that names the driver and passes the port from txtPort,
            // which cmbDBType_SelectedIndexChanged prefilled.
            conString = "Driver={MySQL ODBC 5.1 Driver};Server=" +
                txtSrvName.Text + ";User=" + txtUsrName.Text +
                "; Password=" + txtPwd.Text + "; port=" + txtPort.Text
                + "; database=" + txtDBName.Text;
            DataBaseImport database = new DataBaseImport();
            List<String> tblString = new List<String>();
            database.ConnectionString = conString;
            // A failed table lookup is shown in a message box, and tblString stays the empty list
            // created above, so the table combo stays empty.
            try
            {
                tblString = database.GetMySqlTable();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            if (tblString != null && tblString.Count > 0)
            {
                cmbTableSel.Items.AddRange(tblString.ToArray());
            }
            if (cmbTableSel.Items.Count > 0)
            {
                cmbTableSel.SelectedIndex = 0;
            }
        }

        #endregion

        #region 导入确认相关

        /// <summary>
        /// Drops entry 0 from every non-empty column list so a header row is not imported. Unmapped
        /// lists are empty and skipped, which keeps the mapped lists aligned. Example: names [Name,
        /// alice, bob] and groups [Group, g1, g2] become [alice, bob] and [g1, g2].
        /// </summary>
        private void RemoveFirstRow()
        {
            if (userNameList != null && userNameList.Count > 0)
            {
                userNameList.RemoveAt(0);
            }
            if (userFullNameList != null && userFullNameList.Count > 0)
            {
                userFullNameList.RemoveAt(0);
            }
            if (groupList != null && groupList.Count > 0)
            {
                groupList.RemoveAt(0);
            }
            if (pwdList != null && pwdList.Count > 0)
            {
                pwdList.RemoveAt(0);
            }
            if (emailList != null && emailList.Count > 0)
            {
                emailList.RemoveAt(0);
            }
            if (cardIdList != null && cardIdList.Count > 0)
            {
                cardIdList.RemoveAt(0);
            }
        }
        #endregion

        #endregion

        #endregion

        #region 多线程消息刷新

        /// <summary>
        /// 多线程状态刷新相关
        /// </summary>
        /// <param name="ctrl_"></param>
        /// <param name="txtTitle_"></param>
        private delegate void SetTextCallBack(Control ctrl_, String txtTitle_);
        private delegate void AddListViewItem(ListView lv, String itemText);

        /// <summary>
        /// 启动刷新状态栏线程
        /// </summary>
        private void StartShowLabelMsg()
        {
            // Starts a thread only when none is running, so repeated Next clicks don't stack
            // animations. IsBackground keeps the thread from holding the process open at exit.
            if (thShowMsg == null)
            {
                thShowMsg = new Thread(new ParameterizedThreadStart(ShowLblTextTimer));
                thShowMsg.IsBackground = true;
                thShowMsg.Start();
            }
        }

        /// <summary>
        /// 停止刷新状态栏线程
        /// </summary>
        private void StopShowLabelMsg()
        {
            // Abort raises a ThreadAbortException inside ShowLblTextTimer's loop; any exception
            // from the call is swallowed. Resetting the field lets StartShowLabelMsg create a new
            // thread next time.
            if (thShowMsg != null)
            {
                try
                {
                    thShowMsg.Abort();
                    thShowMsg = null;

                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Sets a control's text from any thread: off the UI thread it re-invokes itself through
        /// SetTextCallBack, and the second call, now on the UI thread, sets Text. Invoke blocks the
        /// caller until that is done.
        /// </summary>
        private void SetLblText(Control ctrl, String text)
        {
            if (ctrl.InvokeRequired)
            {
                this.Invoke(new SetTextCallBack(SetLblText), new object[] { ctrl, text });
                return;
            }
            ctrl.Text = text;
        }

        delegate void AddItemToUserSelList(string userName, string fullName, string groupName);
        delegate void AddItemToUserUnSelList(string userName, string fullName, string groupName);

        /// <summary>
        /// Same marshalling pattern as SetLblText; ThreadFuncAddItemToList uses it to add each
        /// group name to a list view from its worker thread.
        /// </summary>
        private void SetLvItem(ListView lv, String text)
        {
            if (lv.InvokeRequired)
            {
                this.Invoke(new AddListViewItem(SetLvItem), new object[] { lv, text });
                return;
            }
            lv.Items.Add(text);
        }
        /// <summary>
        /// 刷新状态栏线程方法
        /// </summary>
        /// <param name="obj"></param>
        private void ShowLblTextTimer(object obj)
        {
            while (thShowMsg.ThreadState != ThreadState.Stopped)
            {
                MsgStr = "...      ---";
                this.SetLblText(this.lblMsg, MsgStr);
                System.Threading.Thread.Sleep(300);
                MsgStr = @"...      \";
                this.SetLblText(this.lblMsg, @"...      \");
                System.Threading.Thread.Sleep(300);
                this.SetLblText(this.lblMsg, "...      |");
                System.Threading.Thread.Sleep(300);
                this.SetLblText(this.lblMsg, "...      /");
                System.Threading.Thread.Sleep(300);
            }
        }

        #endregion
        /// <summary>
        /// Enables or disables Next, Previous and Exit together so no step can be left while a
        /// loader is running.
        /// </summary>
        private void EnableButton(bool enable)
        {
            if (enable == false)
            {
                this.btnNext.Enabled = false;
                this.BtnPrevious.Enabled = false;
                this.BtnExit.Enabled = false;
            }
            else
            {
                this.btnNext.Enabled = true;
                this.BtnPrevious.Enabled = true;
                this.BtnExit.Enabled = true;
            }
        }

        #region 界面切换


        private void btnNext_Click(object sender, EventArgs e)
        {
            // Ends any animation from the previous step before the new step possibly starts its
            // own.
            StopShowLabelMsg();
            // Each branch tests for one page; only one page is ever present, so the first match
            // identifies the current step.
            if (tabctrl.TabPages.Contains(tbModeSel))
            {
                tabctrl.TabPages.Clear();
                tabctrl.TabPages.Add(tbSetting);
            }
            else if (tabctrl.TabPages.Contains(tbSetting))
            {
                tabctrl.TabPages.Clear();
                if (RdoCmpMode.Checked)
                {
                    tabctrl.TabPages.Add(tbCmpSel);
                }
                else if (RdoDbMode.Checked)
                {
                    tabctrl.TabPages.Add(tbDbImport);
                }
                else if (RdoFileMode.Checked)
                {
                    tabctrl.TabPages.Add(tbFileImport);
                }
            }
            else if (tabctrl.Contains(tbCmpSel))
            {
                tabctrl.TabPages.Clear();
                tabctrl.TabPages.Add(tbGroupSel);
                StartShowLabelMsg();
                LoadDomainGroupList();
            }
            else if (tabctrl.Contains(tbGroupSel))
            {
                tabctrl.TabPages.Clear();
                tabctrl.TabPages.Add(tbUserSel);
                StartShowLabelMsg();
                LoadDomainUserList();
            }
            else if (tabctrl.Contains(tbUserSel) || tabctrl.Contains(tbFileImport) || tabctrl.Contains(tbDbImport))
            {
                tabctrl.TabPages.Clear();
                tabctrl.TabPages.Add(tbImport);
                StartShowLabelMsg();
                GetUserData();
                // Next is disabled on the final page; BtnPrevious_Click re-enables it when the
                // user steps back.
                btnNext.Enabled = false;
            }
        }

        private void BtnPrevious_Click(object sender, EventArgs e)
        {
            StopShowLabelMsg();
            btnNext.Enabled = true;
            // Reverses btnNext_Click: each page returns to its predecessor. From the import page,
            // the mode radios choose between the user, database and file pages.
            if (tabctrl.TabPages.Contains(tbSetting))
            {
                this.tabctrl.TabPages.Clear();
                this.tabctrl.TabPages.Add(tbModeSel);
            }
            else if (tabctrl.TabPages.Contains(tbDbImport) || tabctrl.TabPages.Contains(tbFileImport) || tabctrl.TabPages.Contains(tbCmpSel))
            {
                this.tabctrl.TabPages.Clear();
                this.tabctrl.TabPages.Add(tbSetting);
            }
            else if (tabctrl.TabPages.Contains(tbGroupSel))
            {
                this.tabctrl.TabPages.Clear();
                this.tabctrl.TabPages.Add(tbCmpSel);
            }
            else if (tabctrl.TabPages.Contains(tbUserSel))
            {
                this.tabctrl.TabPages.Clear();
                this.tabctrl.TabPages.Add(tbGroupSel);
            }
            else if (tabctrl.TabPages.Contains(tbImport))
            {
                this.tabctrl.TabPages.Clear();
                if (RdoCmpMode.Checked)
                {
                    this.tabctrl.TabPages.Add(tbUserSel);
                }
                else if (RdoDbMode.Checked)
                {
                    this.tabctrl.TabPages.Add(tbDbImport);
                }
                else if (RdoFileMode.Checked)
                {
                    this.tabctrl.TabPages.Add(tbFileImport);
                }
            }
            this.SetLblText(lblMsg, String.Empty);
        }
        #endregion

        #region 域部门选择

        /// <summary>
        /// Items are removed before being added because a ListViewItem can belong to only one
        /// ListView, and adding one that is still owned by another list throws.
        /// </summary>
        private void btnUsrMvToRight_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem LvItem in LvUsrUnsel.SelectedItems)
            {
                LvUsrUnsel.Items.Remove(LvItem);
                LvUsrSel.Items.Add(LvItem);
            }
        }

        /// <summary>
        /// Moves every user to the selected list using the same remove-then-add order as the single
        /// move.
        /// </summary>
        private void btnUsrMvAllToRight_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem LvItem in LvUsrUnsel.Items)
            {
                LvUsrUnsel.Items.Remove(LvItem);
                LvUsrSel.Items.Add(LvItem);
            }
        }

        private void btnUsrMvToLeft_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem LvItem in LvUsrSel.SelectedItems)
            {
                LvUsrSel.Items.Remove(LvItem);
                LvUsrUnsel.Items.Add(LvItem);
            }
        }

        private void btnUsrMvAllToLeft_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem LvItem in LvUsrSel.Items)
            {
                LvUsrSel.Items.Remove(LvItem);
                LvUsrUnsel.Items.Add(LvItem);
            }

        }

        /// <summary>
        /// Clearing both selections afterwards stops moved groups from staying selected in their
        /// new list, where a later click would move them back.
        /// </summary>
        private void btnGrpMvRight_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem itemLV in lvGrpUnsel.SelectedItems)
            {
                lvGrpUnsel.Items.Remove(itemLV);
                lvGrpSel.Items.Add(itemLV);
            }
            lvGrpSel.SelectedItems.Clear();
            lvGrpUnsel.SelectedItems.Clear();
        }

        private void btnGrpMvAllRight_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem LvItem in lvGrpUnsel.Items)
            {
                lvGrpUnsel.Items.Remove(LvItem);
                lvGrpSel.Items.Add(LvItem);
            }
        }

        private void btnGrpMvLeft_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem LvItem in lvGrpSel.SelectedItems)
            {
                lvGrpSel.Items.Remove(LvItem);
                lvGrpUnsel.Items.Add(LvItem);
            }
            lvGrpUnsel.SelectedItems.Clear();
            lvGrpSel.SelectedItems.Clear();
        }

        private void btnGrpMvAllLeft_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem LvItem in lvGrpSel.Items)
            {
                lvGrpSel.Items.Remove(LvItem);
                lvGrpUnsel.Items.Add(LvItem);
            }
        }
        #endregion

        #region 导入信息确认、获取，及界面状态保存相关
        /// <summary>
        /// 获取界面导入数据
        /// </summary>
        private void GetUserData()
        {
            // dataSrc is 0 for directory, 1 for file and 2 for database, and is passed to
            // bgWorker_DoWork. In directory mode, the first column (user name) of each deselected
            // user goes into userUnSel.
            int dataSrc = 0;
            if (RdoCmpMode.Checked)
            {
                dataSrc = 0;

                foreach (ListViewItem userLvItem in LvUsrUnsel.Items)
                {
                    userUnSel.Add(userLvItem.SubItems[0].Text);
                }
            }
            else if (RdoFileMode.Checked)
            {
                dataSrc = 1;
                ClearAllList();
                if (cmbUsrColF.SelectedIndex < 1)
                {
                    MessageBox.Show("error Message", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                UserInfoLoad userLoad = new UserInfoLoad(filePath);
                // A combo whose text is empty after trimming is on its leading blank entry, which
                // means not mapped, so that column is skipped. SelectedIndex - 1 undoes the
                // one-place shift from that blank entry.
                if (cmbUsrColF.Text.Trim().Length > 0)
                {
                    // This choice decides which list gets the user column; bgWorker_DoWork later
                    // infers full-name mode from userNameList being empty.
                    if (cmbUsrNameF.SelectedIndex == 0)
                    {
                        userNameList = userLoad.ReadFileColumn(cmbUsrColF.SelectedIndex - 1);
                    }
                    else
                    {
                        userFullNameList = userLoad.ReadFileColumn(cmbUsrColF.SelectedIndex - 1);
                    }
                }
                if (cmbGrpColF.Text.Trim().Length > 0)
                {
                    groupList.Clear();
                    groupList = userLoad.ReadFileColumn(cmbGrpColF.SelectedIndex - 1);
                }
                if (cmbPwdColF.Text.Trim().Length > 0)
                {
                    pwdList.Clear();
                    pwdList = userLoad.ReadFileColumn(cmbPwdColF.SelectedIndex - 1);
                }
                if (cmbMailColF.Text.Trim().Length > 0)
                {
                    emailList.Clear();
                    emailList = userLoad.ReadFileColumn(cmbMailColF.SelectedIndex - 1);
                }
                if (cmbCrdIDColF.Text.Trim().Length > 0)
                {
                    cardIdList.Clear();
                    cardIdList = userLoad.ReadFileColumn(cmbCrdIDColF.SelectedIndex - 1);
                }
                if (ChkIgFirst.Checked)
                {
                    RemoveFirstRow();
                }
            }
            else if (RdoDbMode.Checked)
            {
                dataSrc = 2;
            }

            // Stops the spinner started by btnNext_Click; on this page progress is shown through
            // pgBar and lblShImport instead.
            StopShowLabelMsg();
            bgWorker = new BackgroundWorker();

            bgWorker.WorkerReportsProgress = true;
            bgWorker.DoWork += new DoWorkEventHandler(bgWorker_DoWork);
            bgWorker.ProgressChanged += new ProgressChangedEventHandler(bgWorker_ProgressChanged);
            bgWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgWorker_RunWorkerCompleted);

            // The int argument is boxed; bgWorker_DoWork compares e.Argument.ToString() with "0"
            // and "1", and database mode ("2") matches neither branch.
            bgWorker.RunWorkerAsync(dataSrc);
        }

        private void bgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread; SetLblText marshals the label update onto the UI thread.
            this.SetLblText(lblMsg, "");
            if (e.Argument.ToString().Equals("0"))
            {
                // Saves every loaded group except those moved to the unselected list.
                foreach (String str in groupList)
                {
                    if (!groupUnsel.Contains(str))
                    {
                        VelveTia.Business.GroupsBLL.SaveGroup(str);
                    }
                }
                int i = 0;
                foreach (UserInfoSt uinfo in userInfoListUnLoad)
                {
                    i++;
                    // Progress is reported before the selection check, so skipped users still move
                    // the bar. Example: with 4 users, i*100/4 gives 25, 50, 75, 100.
                    bgWorker.ReportProgress(i * 100 / userInfoListUnLoad.Count, uinfo.userName);
                    if (!userUnSel.Contains(uinfo.userName))
                    {
                        VelveTia.Business.UsersBLL.SaveUser(uinfo.groupName, uinfo.userName
                            , uinfo.fullName, uinfo.emailAddr, String.Empty, String.Empty, String.Empty
                            , false, true, FrmModeSel.hasException, FrmModeSel.exceptionMode, FrmModeSel.exceptionKeyword);
                    }
                }
            }
            else if (e.Argument.ToString().Equals("1"))
            {
                // File rows: one user per row of the mapped column, keyed by full name when that
                // column holds full names.
                bool byFullName = userNameList.Count == 0;
                // Each of the other columns is read with ItemAt at the same index, so a short or
                // unmapped column gives null instead of throwing. In full-name mode, names and the
                // full-name argument are the same list.
                List<String> names = byFullName ? userFullNameList : userNameList;
                for (int i = 0; i < names.Count; i++)
                {
                    // (i + 1) * 100 / Count stays within 0 to 100. Example: 3 rows report 33, 66,
                    // 100.
                    bgWorker.ReportProgress((i + 1) * 100 / names.Count, names[i]);
                    VelveTia.Business.UsersBLL.SaveUser(ItemAt(groupList, i), names[i], ItemAt(userFullNameList, i)
                        , ItemAt(emailList, i), ItemAt(cardIdList, i), ItemAt(pwdList, i), null
                        , byFullName, FrmModeSel.UpdateExistUser, FrmModeSel.hasException, FrmModeSel.exceptionMode, FrmModeSel.exceptionKeyword);
                }
            }

        }

        /// <summary>
        /// Returns null past the end of the list. Example: a two-entry list gives list[1] at index
        /// 1 and null at index 2.
        /// </summary>
        private static String ItemAt(List<String> list, int index)
        {
            return index < list.Count ? list[index] : null;
        }

        private void bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // An exception thrown in bgWorker_DoWork arrives here as e.Error; it is shown, and the
            // form then closes whether the import succeeded or not.
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            Close();
        }
        private void bgWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Runs on the UI thread. The percentage stays within the ProgressBar's default 0 to
            // 100 range, and UserState is the name passed to ReportProgress.
            pgBar.Value = e.ProgressPercentage;
            lblShImport.Text = e.UserState.ToString();
        }


        #endregion

    }

}

/*
 * Runs the user-selection step of an import wizard, then writes the chosen groups and users to the
 * local store through the business layer. On load it shows one of two views, chosen by
 * FrmGroupSel.blnIsOuModeOrNot. One is a checkbox tree built from the group nodes passed in by the
 * group step. The other is a pair of list views where users are moved between unselected and
 * selected. On first idle, two background threads start: one loads users from the directory or the
 * local machine into the visible view through Invoke-marshalled setters, and the other animates
 * the status label until the loader stops. Next prunes the loaded lists against the user's choices
 * and starts a BackgroundWorker that saves groups before users, while Previous reattaches detached
 * tree nodes and reopens an earlier wizard form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.DirectoryServices;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using VelveTia.Common;
using VelveTia.Entity;
using VelveTia.Business;
using VelveTia.UserInfoImportDll;
using System.IO;

namespace VelveTia.UserInfoImport
{
    /// <summary>
    /// Wizard state is read from static members of FrmModeSel, FrmGroupSel and FrmGroupSelSecond
    /// rather than passed in, so those must be set before this form loads.
    /// </summary>
    public class FrmUserSel : Form
    {
        /// <summary>
        /// Static logger shared by the UI thread, the two loader threads and the import worker.
        /// </summary>
        public static log4net.ILog log = log4net.LogManager.GetLogger("ApplicationInfoLog");

        /// <summary>
        /// Thread running LoadInformation; LoadingUserInfo polls its ThreadState to learn when
        /// loading has finished.
        /// </summary>
        Thread ThShowLabel;
        /// <summary>
        /// OU users loaded for the tree or the list; in tree mode, MakeSureSelectedUsers removes
        /// the unticked ones before import.
        /// </summary>
        private List<UserInfoSt> OuUserInfo = new List<UserInfoSt>();
        /// <summary>
        /// NT group users; GetNtUser replaces the whole list rather than appending to it.
        /// </summary>
        private List<UserInfoSt> NTUserInfo = new List<UserInfoSt>();

        /// <summary>
        /// OU users to import. OuUserFilter appends to it in list mode; in tree mode
        /// UserSelNext_Click points it at the same list object as OuUserInfo.
        /// </summary>
        private List<UserInfoSt> OuUserInfoLoad = new List<UserInfoSt>();
        /// <summary>
        /// NT users to import, appended by NTUserFilter and imported last by ImportDataToDb.
        /// </summary>
        private List<UserInfoSt> NTUserInfoLoad = new List<UserInfoSt>();

        /// <summary>
        /// Machine list in Computer mode, filled by LoadInformation and trimmed in place by
        /// ComputerFilter; stays null in the other modes.
        /// </summary>
        private List<UserInfoSt> userSelected;
        /// <summary>
        /// Full group path to the ID returned by GroupsBLL.SaveMultipleGroup; a path already
        /// present is not saved again by this form instance.
        /// </summary>
        private Dictionary<string, int> userInfoDic = new Dictionary<string, int>();
        /// <summary>
        /// Users already in the local store, read once at load in tree mode; a loaded user found
        /// here starts ticked.
        /// </summary>
        private List<Entity.UsersEntity> LocalSavedUsers = new List<Entity.UsersEntity>();

        /// <summary>
        /// Unchecked nodes detached from the tree at load, kept so UserSelPrevious_Click can put
        /// them back.
        /// </summary>
        private List<TreeNode> DelNodesFromTviewLst = new List<TreeNode>();
        /// <summary>
        /// User leaf nodes created while loading; handed to FrmGroupSelSecond as DelUserTvnodes
        /// when going back.
        /// </summary>
        public List<TreeNode> LoadedUserNodeLst = new List<TreeNode>();
        /// <summary>
        /// Tags of group nodes that were ticked when Next was pressed; ImportDataToDb imports
        /// groups from this list.
        /// </summary>
        private List<string> LocalCheckedUserGroupLst = new List<string>();

        private System.ComponentModel.IContainer components;
        private Label LoadLabel;
        private Button BtnUserSelPrevious;
        private Button BtnUserSelNext;
        private Button BtnExit;
        private ProgressBar ProBarImport;
        private BackgroundWorker UserImportWorker;
        private ImageList imageList1;
        private Panel panel1;
        private PictureBox pictureBox1;
        private Label label1;
        private Panel panel5;
        private Panel panel2;
        private Label label2;
        private Panel panel3;
        private Panel panel6;
        private Panel panel4;
        private GroupBox groupBox1;
        private Label frm;
        private Panel panel7;
        private Panel pnlBody;
        private Panel pnlNotOuMode;
        private SplitContainer splitContainer1;
        private ListView LvUnselected;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader7;
        private SplitContainer splitContainer2;
        private Button BtnMvToRight;
        private Button BtnMvAllToLeft;
        private Button BtnMvAllToRight;
        private Button BtnMvToLeft;
        private ListView LvSelected;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader5;
        private ColumnHeader columnHeader6;
        private ColumnHeader columnHeader8;
        private MyTreeView tvSelectedUsers;

        public FrmUserSel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets up the list view or the tree view, prunes the tree to the ticked groups, and
        /// schedules loading for the first idle moment.
        /// </summary>
        private void FrmUserSel_Load(object sender, EventArgs e)
        {
            if (!FrmGroupSel.blnIsOuModeOrNot)
            {
                // List mode only: Users gets the names of every locally stored user, and
                // AddItemToListView picks an icon from it; in tree mode Users stays empty.
                Users = VelveTia.Business.UsersBLL.GetUsers().Select(q => q.UserName).ToList();
                pnlNotOuMode.Visible = true;
                pnlNotOuMode.Dock = DockStyle.Fill;
                tvSelectedUsers.Visible = false;
            }
            else
            {
                pnlNotOuMode.Visible = false;
                tvSelectedUsers.Visible = true;
                tvSelectedUsers.Dock = DockStyle.Fill;

                // Per-load tree state is reset, and the saved users are read once so that each
                // loaded user is checked against memory.
                LocalCheckedUserGroupLst.Clear();
                LoadedUserNodeLst.Clear();

                LocalSavedUsers.Clear();
                LocalSavedUsers = UsersBLL.GetUsers();
            }
            ProBarImport.Visible = false;

            // FrmModeSel.FrmLocation_ is shared by the wizard forms; UserSelPrevious_Click writes
            // this form's position back into it.
            this.Location = FrmModeSel.FrmLocation_;
            // Both buttons stay disabled while loading: LoadInformation enables Next when it
            // returns, and LoadingUserInfo enables Previous once the loader thread has stopped.
            BtnUserSelNext.Enabled = false;
            BtnUserSelPrevious.Enabled = false;

            if (FrmGroupSel.blnIsOuModeOrNot)
            {
                // The group nodes chosen in the earlier step become the roots of this tree.
                foreach (TreeNode tn in FrmGroupSel.SelectedGroupNodes)
                {
                    this.tvSelectedUsers.Nodes.Add(tn);
                }

                // Unchecked nodes are collected first and removed in a separate loop, because
                // removing them inside the walk would change the collection being enumerated.
                DelNodesFromTviewLst.Clear();

                foreach (TreeNode node in this.tvSelectedUsers.Nodes)
                {
                    GetUncheckedNodesOfTreeview(node);
                }

                foreach (TreeNode node in DelNodesFromTviewLst)
                {
                    this.tvSelectedUsers.Nodes.Remove(node);
                }
            }

            // Loading is deferred to the first Application.Idle, so the form is painted before the
            // threads start; the handler unsubscribes itself so it runs once.
            Application.Idle += new EventHandler(App_Idle);

            /*************************dynamic loading icon **************************************************/
            SysConfig config = new SysConfig();

            // SysConfig supplies the banner image here and the product name used for the icon
            // below.
            config.BindImage(pictureBox1);

            System.Drawing.Bitmap bp = null;

            // Each known product name maps to a resource bitmap; an unlisted name gets the same
            // bitmap as the first case.
            switch (config.ProductName)
            {
                case "PrintUsage":
                    bp = VelveTia.UserInfoImport.Properties.Resources.PrintUsage;
                    break;
                case "PrintSabay":
                    bp = VelveTia.UserInfoImport.Properties.Resources.PrintSabay;
                    break;
                case "Solvimex":
                    bp = VelveTia.UserInfoImport.Properties.Resources.Solvimex;
                    break;
                case "e-Bridge Print Manager":
                    bp = VelveTia.UserInfoImport.Properties.Resources.Solvimex;
                    break;
                case "PrintUsagePro":
                    bp = VelveTia.UserInfoImport.Properties.Resources.PrintUsage;
                    break;
                case "FORMULA 1":
                    bp = VelveTia.UserInfoImport.Properties.Resources.UDS;
                    break;
                case "SafePrint":
                    bp = VelveTia.UserInfoImport.Properties.Resources.SafePrint;
                    break;
                default:
                    bp = VelveTia.UserInfoImport.Properties.Resources.PrintUsage;
                    break;
            }

            // GetHicon turns the chosen bitmap into an icon handle, which Icon.FromHandle wraps
            // for the title bar.
            this.Icon = System.Drawing.Icon.FromHandle((bp).GetHicon());

            /*************************dynamic loading icon **************************************************/
        }

        /// <summary>
        /// Post-order walk of the whole subtree: every unchecked node is listed after its unchecked
        /// descendants. Checked descendants of an unchecked node are not listed, but they leave the
        /// tree with it when it is removed.
        /// </summary>
        private void GetUncheckedNodesOfTreeview(TreeNode node)
        {
            if (node.Checked)
            {
                if (node.Nodes.Count > 0)
                {
                    foreach (TreeNode tnode in node.Nodes)
                    {
                        GetUncheckedNodesOfTreeview(tnode);
                    }

                }
            }
            else
            {            
                if (node.Nodes.Count > 0)
                {
                    foreach (TreeNode tnode in node.Nodes)
                    {
                        GetUncheckedNodesOfTreeview(tnode);
                    }
                } 
                DelNodesFromTviewLst.Add(node);
            }
        }

        /// <summary>
        /// Runs on the UI thread via SelTreeviewCtrl. It decides the user's initial tick from the
        /// local store, then searches every root of tvSelectedUsers for the user's group node; it
        /// returns false only if an exception occurs.
        /// </summary>
        private bool AddItemToTreeView(TreeView treeViewSelect, UserInfoSt UserInfos)
        {
            if (UserInfos.userName.Length < 0 || treeViewSelect == null)
            {
                return false;
            }

            bool bRes;
            try
            {
                bool blnIschecked = false;
                // With an empty local store nothing is looked up and the leaf starts unticked,
                // although CheckLocalSavedTreeNodesFunction may still tick it from its group.
                if (LocalSavedUsers.Count > 0)
                {
                    if (this.HasBeenSavedToLocalDBOrNot(UserInfos))
                    { blnIschecked = true; }
                }

                // Each root is searched in turn, so the user gets a leaf under every node whose
                // Tag matches its group.
                foreach (TreeNode node in this.tvSelectedUsers.Nodes)
                {
                    this.CheckLocalSavedTreeNodesFunction(node, UserInfos, blnIschecked);
                }
                bRes = true;
            }
            catch
            {
                bRes = false;
            }
            return bRes;
        }

        /// <summary>
        /// Depth-first search for nodes whose Tag equals the user's group, ignoring case. Example:
        /// user "bob", full name "Bob Ray", group "corp\IT" gives a leaf with text "bob (Bob Ray)"
        /// and Tag "corp\IT\bob"; with an empty full name the text is just "bob".
        /// </summary>
        private void CheckLocalSavedTreeNodesFunction(TreeNode checknode, UserInfoSt UserInfos, bool blnIschecked)
        {
            if (checknode.Tag.ToString().ToLower() == UserInfos.groupName.ToLower())
            {
                string by = string.IsNullOrEmpty(UserInfos.fullName)
                    ? UserInfos.userName : UserInfos.userName + " (" + UserInfos.fullName + ")";

                TreeNode nd = new TreeNode(by) { Tag = UserInfos.groupName + "\\" + UserInfos.userName };
                nd.Checked = blnIschecked;
                checknode.Nodes.Add(nd);
                //record the loadednodes.
                LoadedUserNodeLst.Add(nd);
                // Expands every ancestor so the new leaf is visible; the group node itself is
                // expanded just below.
                ExpandParentnodeByItsChildnode(checknode);

                if (checknode.Nodes.Count > 0)
                {
                    checknode.Expand();
                    // When nothing is stored locally, the new leaf and its siblings take the group
                    // node's tick through CheckAllChildNodes. Otherwise each leaf keeps the state
                    // taken from the store.
                    if (LocalSavedUsers.Count < 1)
                    {
                        CheckAllChildNodes(checknode);
                    }
                }
                // A matching node's own children are not searched further.
                return;
            }
            else
            {
                foreach (TreeNode node in checknode.Nodes)
                {
                    CheckLocalSavedTreeNodesFunction(node, UserInfos, blnIschecked);
                }
            }
        }

        /// <summary>
        /// Resolves the group's ID by name and returns false if the group is absent or its ID is
        /// below 1. Otherwise it looks for a saved user with that GroupID and exactly the same,
        /// case-sensitive, user name.
        /// </summary>
        private bool HasBeenSavedToLocalDBOrNot(UserInfoSt UserInfos)
        {
            bool blnHasbeenSaved = false;
            GroupsEntity grpinfo = GroupsBLL.GetGroupByName(UserInfos.groupName);

            if (grpinfo == null || grpinfo.GroupID < 1)
                return false;

            foreach (Entity.UsersEntity user in LocalSavedUsers)
            {
                if (user.GroupID == grpinfo.GroupID && user.UserName == UserInfos.userName)
                {
                    blnHasbeenSaved = true;
                    break;
                }
            }

            return blnHasbeenSaved;
        }

        /// <summary>
        /// Walks up the tree, expanding each ancestor in turn. The node passed in is expanded here
        /// only when it is itself a root.
        /// </summary>
        private void ExpandParentnodeByItsChildnode(TreeNode node)
        {
            if (node.Parent != null)
            {
                node.Parent.Expand();
                this.ExpandParentnodeByItsChildnode(node.Parent);
            }
            else
            {
                node.Expand();
            }
        }

        private void tvSelectedUsers_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Check changes made in code raise AfterCheck with Action Unknown. Ignoring them keeps
            // the cascades in CheckAllChildNodes and UpdateAllParentNodes from re-entering this
            // handler for every node they touch.
            if (e.Action != TreeViewAction.Unknown)
            {
                UpdateCheckStatus(e);
            }
        }

        private void UpdateCheckStatus(TreeViewEventArgs e)
        {
            // Descendants follow the clicked node, and ancestors are then ticked if it was ticked.
            CheckAllChildNodes(e.Node);
            UpdateAllParentNodes(e.Node);
        }

        /// <summary>
        /// Only ticks ancestors and never unticks them; climbing stops at the first ancestor that
        /// is already ticked. Example: ticking a leaf under unticked "IT" under unticked "corp"
        /// ticks "IT", then "corp"; unticking that leaf leaves both ticked.
        /// </summary>
        private void UpdateAllParentNodes(TreeNode treeNode)
        {
            TreeNode parentNode = treeNode.Parent;
            if (parentNode != null)
            {
                if (parentNode.Checked == false)
                {
                    if (treeNode.Checked == true)
                    {
                        parentNode.Checked = true;
                    }
                    this.UpdateAllParentNodes(parentNode);
                }
            }
        }

        /// <summary>
        /// Copies the node's Checked value to every descendant, depth-first. These are changes made
        /// in code, so tvSelectedUsers_AfterCheck ignores them.
        /// </summary>
        private void CheckAllChildNodes(TreeNode treeNode)
        {
            foreach (TreeNode node in treeNode.Nodes)
            {
                node.Checked = treeNode.Checked;
                if (node.Nodes.Count > 0)
                {
                    this.CheckAllChildNodes(node);
                }
            }
        }

        /// <summary>
        /// Called from a loader thread, it marshals itself onto the UI thread with a synchronous
        /// Invoke, so the caller waits until Previous is updated.
        /// </summary>
        private void EnableBtnPreCtrl(bool bEnable)
        {
            if (this.BtnUserSelNext.InvokeRequired)
            {
                enableBtnNext EnableButtonDelegate = new enableBtnNext(EnableBtnPreCtrl);
                this.Invoke(EnableButtonDelegate, new object[] { bEnable });
            }
            else
            {
                this.BtnUserSelPrevious.Enabled = bEnable;
            }
        }

        /// <summary>
        /// Same marshalling pattern as EnableBtnPreCtrl, applied to Next; LoadInformation calls it
        /// from its worker thread.
        /// </summary>
        private void EnableButton(bool bEnable)
        {
            if (this.BtnUserSelNext.InvokeRequired)
            {
                enableBtnNext EnableButtonDelegate = new enableBtnNext(EnableButton);
                this.Invoke(EnableButtonDelegate, new object[] { bEnable });
            }
            else
            {
                this.BtnUserSelNext.Enabled = bEnable;
            }
        }

        /// <summary>
        /// Used from the loader, spinner and import threads. Any failure of the update or of Invoke
        /// is logged with the text and swallowed, so it never reaches the calling thread.
        /// </summary>
        private void SetLblText(string textTitle)
        {
            try
            {
                if (this.LoadLabel.InvokeRequired)
                {
                    setTextCallBack setLblTextDelegate = new setTextCallBack(SetLblText);
                    this.Invoke(setLblTextDelegate, new object[] { textTitle });
                }
                else
                {
                    this.LoadLabel.Text = textTitle;
                }
            }
            catch (Exception ex)
            {
                log.Error("ERROR String: " + textTitle);
                log.Error(ex);
            }

        }

        private void SetLstviewSelColCardIDText(string textTitle)
        {
            if (this.LvSelected.InvokeRequired)
            {
                setTextCallBack setLblTextDelegate = new setTextCallBack(SetLstviewSelColCardIDText);
                this.Invoke(setLblTextDelegate, new object[] { textTitle });
            }
            else
            {
                // Index 3 is the fourth header, the card ID column, whose localized caption is set
                // by LoadInformation.
                this.LvSelected.Columns[3].Text = textTitle;
            }
        }

        private void SetLstviewUnselColCardIDText(string textTitle)
        {
            if (this.LvUnselected.InvokeRequired)
            {
                setTextCallBack setLblTextDelegate = new setTextCallBack(SetLstviewUnselColCardIDText);
                this.Invoke(setLblTextDelegate, new object[] { textTitle });
            }
            else
            {
                this.LvUnselected.Columns[3].Text = textTitle;
            }
        }

        /// <summary>
        /// Tree nodes may only be changed on the UI thread, so a call from a loader thread is
        /// re-dispatched through Invoke and waits for AddItemToTreeView to finish.
        /// </summary>
        private void SelTreeviewCtrl(UserInfoSt UserInfos)
        {
            if (this.tvSelectedUsers.InvokeRequired)
            {
                AddItemToUserSelList addTreeItemDelegate = new AddItemToUserSelList(SelTreeviewCtrl);
                this.Invoke(addTreeItemDelegate, new object[] { UserInfos });
            }
            else
            {
                AddItemToTreeView(tvSelectedUsers, UserInfos);
            }
        }

        private void App_Idle(object sender, EventArgs e)
        {
            Application.Idle -= this.App_Idle;
            ThShowLabel = new Thread(new ThreadStart(LoadInformation));
            // Background threads do not keep the process alive if the form closes while users are
            // still loading.
            ThShowLabel.IsBackground = true;
            ThShowLabel.Start();

            Thread t = new Thread(new ThreadStart(LoadingUserInfo));
            t.IsBackground = true;
            t.Start();
        }

        /// <summary>
        /// Every 500 ms it toggles the label between two spinner strings until the loader thread
        /// reports Stopped. It then shows the done text and enables Previous.
        /// </summary>
        private void LoadingUserInfo()
        {
            while (ThShowLabel.ThreadState != ThreadState.Stopped)
            {
                Thread.Sleep(500);
                if (LoadLabel.Text == "......\\")
                {
                    SetLblText("....../");
                }
                else
                {
                    SetLblText("......\\");
                }
            }
            SetLblText("Loading User Info Done.");
            log.Info("Loading User Info Done.");
            EnableBtnPreCtrl(true);
        }

        private void LoadInformation()
        {
            // Program.cultureCode selects the Cht resources for 0x0404, the Chs resources for
            // 0x0804 and the Eng resources for any other value. The same three-way choice recurs
            // wherever this form shows text.
            if (Program.cultureCode == 0x0404)
            {
                SetLstviewSelColCardIDText(Properties.Resources.LstViewCollumnCardIDCht);
                SetLstviewUnselColCardIDText(Properties.Resources.LstViewCollumnCardIDCht);
                SetLblText(Properties.Resources.LoadingInfoLangCht);
            }
            else if (Program.cultureCode == 0x0804)
            {
                SetLstviewSelColCardIDText(Properties.Resources.LstViewCollumnCardIDChs);
                SetLstviewUnselColCardIDText(Properties.Resources.LstViewCollumnCardIDChs);
                SetLblText(Properties.Resources.LoadingInfoLangChs);
            }
            else
            {
                SetLstviewSelColCardIDText(Properties.Resources.LstViewCollumnCardIDEng);
                SetLstviewUnselColCardIDText(Properties.Resources.LstViewCollumnCardIDEng);
                SetLblText(Properties.Resources.LoadingInfoLangEng);
            }

            this.EnableButton(false);
            GetUserInfo UserInfo = new GetUserInfo();

            if (FrmModeSel.AuthMode_ == AuthMode.Computer)
            {
                // In Computer mode every machine is placed straight in the selected list;
                // userSelected keeps the full list so ComputerFilter can later drop the ones moved
                // back out.
                this.userSelected = UserInfo.GetAllLocalMachines();
                foreach (UserInfoSt user in this.userSelected)
                {
                    SelListviewCtrl(user);
                }
            }
            else
            {
                // OuMode fills the tree; NtGroupMode and MixMode fill the selected list view.
                switch (FrmModeSel.ImportMode_)
                {
                    case ImportModes.OuMode:
                        log.Info("ImportMode is OuMode");
                        log.Info("ImportMode Get Ou User start......");
                        GetOuUser();
                        log.Info("ImportMode Get Ou User end.");
                        break;

                    case ImportModes.NtGroupMode:
                        GetNtUser();
                        break;

                    case ImportModes.MixMode:
                        GetMixUser();
                        break;
                }
            }
            // Next is enabled when loading returns, whatever the number of users loaded.
            this.EnableButton(true);
        }

        private void GetComputers()
        {
        }

        /// <summary>
        /// Without subdomain import, users for all selected groups come from one LoadUsers call.
        /// With it, groups are bucketed by their first path segment: the current domain's bucket is
        /// loaded with the default connection, and each listed subdomain's bucket with the typed
        /// credentials.
        /// </summary>
        private void GetOuUser()
        {
            try
            {
                // Cleared again because the leaves created below are recorded in it.
                LoadedUserNodeLst.Clear();
                List<UserInfoSt> filterOuUserInfoSt = new List<UserInfoSt>();
                GetUserInfo UserInfo = new GetUserInfo(VelveTia.Business.OptionBLL.GetPropNameOFCardId());
                if (!FrmModeSel.IsImportSubdomainData)
                {
                    filterOuUserInfoSt = UserInfo.LoadUsers(FrmGroupSelSecond.AllGroupsSelected);
                }
                else
                {
                    //find the diffrential groups or subgroups from OU group selected.
                    Dictionary<string, List<string>> leveledGroupSubgroup = new Dictionary<string, List<string>>();
                    // Example: selected "Corp\Sales", "corp\HR" and "Sub\IT" give the roots "corp"
                    // and "sub". The buckets then become "corp" holding [Corp\Sales, corp\HR] and
                    // "sub" holding [Sub\IT]. A group with no backslash has no root and joins no
                    // bucket.
                    List<string> rootGroupsTobeCompared = new List<string>();
                    foreach (string group in FrmGroupSelSecond.AllGroupsSelected)
                    {
                        if (group.IndexOf("\\") != -1)
                        {
                            string rootGroupStr = group.Substring(0, group.IndexOf("\\"));
                            if (!rootGroupsTobeCompared.Contains(rootGroupStr.ToLower()))
                            {
                                rootGroupsTobeCompared.Add(rootGroupStr.ToLower());
                            }
                        }
                    }

                    foreach (string str in rootGroupsTobeCompared)
                    {
                        foreach (string group in FrmGroupSelSecond.AllGroupsSelected)
                        {
                            // Prefix matching is case-insensitive, while bucket entries keep their
                            // original case for LoadUsers.
                            if (group.ToLower().StartsWith(str.ToLower() + "\\"))
                            {
                                if (leveledGroupSubgroup.ContainsKey(str.ToLower()))
                                {
                                    leveledGroupSubgroup[str.ToLower()].Add(group);
                                }
                                else
                                {
                                    leveledGroupSubgroup.Add(str.ToLower(), new List<string>());
                                    leveledGroupSubgroup[str.ToLower()].Add(group);
                                }
                            }
                        }
                    }

                    {
                        string CurDomainName = string.Empty;
                        DirectoryEntry ouDomain = UserInfo.GetOuDomainInfo();
                        if (ouDomain != null)
                        {
                            // The entry name has the form "DC=corp"; the text after the first '=',
                            // in lowercase, is used as the bucket key.
                            CurDomainName = ouDomain.Name.Remove(0, ouDomain.Name.IndexOf("=") + 1).ToLower();
                        }
                        else
                        { CurDomainName = System.Environment.UserDomainName.ToLower(); }

                        // If the current domain has no bucket, filterOuUserInfoSt stays empty and
                        // only subdomain users are added to it.
                        if (leveledGroupSubgroup.ContainsKey(CurDomainName))
                        {
                            filterOuUserInfoSt = UserInfo.LoadUsers(leveledGroupSubgroup[CurDomainName]);
                        }

                        GetUserInfo getUserInfo = new GetUserInfo();

                        // Example: " sub1; sub2;" is trimmed and split into "sub1", " sub2" and an
                        // empty entry. The empty entry is skipped and " sub2" is trimmed to "sub2"
                        // before connecting.
                        string[] subdomainNameList = FrmModeSel.SubdomainName.Trim().Split(new char[] { ';' });
                        foreach (string item in subdomainNameList)
                        {
                            if (!string.IsNullOrEmpty(item))
                            {
                                DirectoryEntry domainEntry = getUserInfo.GetOuDomainInfoByInputInfo(item.Trim(), FrmModeSel.DomainUsrname.Trim(), FrmModeSel.DomainUsrpwd.Trim());
                                if (domainEntry != null)
                                {
                                    string rootGroupName = "";
                                    // The root name is the text after the first '=', such as "sub"
                                    // from "DC=sub". If there is no '=', or it is the first
                                    // character, the whole entry name is used.
                                    if (domainEntry.Name.IndexOf("=") > 0)
                                    {
                                        rootGroupName = domainEntry.Name.Substring(domainEntry.Name.IndexOf("=") + 1, domainEntry.Name.Length - domainEntry.Name.IndexOf("=") - 1);
                                    }
                                    else
                                    {
                                        rootGroupName = domainEntry.Name;
                                    }
                                    if (leveledGroupSubgroup.ContainsKey(rootGroupName) || leveledGroupSubgroup.ContainsKey(rootGroupName.ToLower()))
                                    {
                                        // Bucket keys are lowercase, so the lookup lowercases the
                                        // name; the subdomain's users are appended to those of the
                                        // current domain.
                                        List<UserInfoSt> filterUser = UserInfo.LoadUsersByLoginUserInfo(rootGroupName, leveledGroupSubgroup[rootGroupName.ToLower()], FrmModeSel.DomainUsrname.Trim(), FrmModeSel.DomainUsrpwd.Trim());
                                        filterOuUserInfoSt.AddRange(filterUser);
                                    }
                                }
                            }
                        }
                    }
                }

                log.Info("GetOuUser, users count:" + filterOuUserInfoSt.Count);

                // Each user is kept in OuUserInfo for the later filter and placed in the tree one
                // at a time through a blocking Invoke.
                foreach (UserInfoSt user in filterOuUserInfoSt)
                {
                    OuUserInfo.Add(user);
                    SelTreeviewCtrl(user);
                }
            }
            catch (Exception XEx)
            {
                // Only the message is logged; users added before the failure stay in OuUserInfo
                // and in the tree.
                log.Error(XEx.Message);
            }
        }

        /// <summary>
        /// Loads users of the groups in FrmGroupSel.GroupSelected using the configured card ID
        /// property name and adds each one to the selected list view.
        /// </summary>
        private void GetNtUser()
        {
            GetUserInfo UserInfo = new GetUserInfo(VelveTia.Business.OptionBLL.GetPropNameOFCardId());

            this.NTUserInfo = UserInfo.LoadUserInfoFrmNTGroup(FrmGroupSel.GroupSelected);

            foreach (UserInfoSt user in this.NTUserInfo)
            {
                SelListviewCtrl(user);
            }
        }

        /// <summary>
        /// OU users are added first and NT users after them, both into the same selected list view.
        /// </summary>
        private void GetMixUser()
        {
            GetMixUserOfOUInfo();
            GetNtUser();
        }

        /// <summary>
        /// Unlike GetOuUser, this reads FrmGroupSel.GroupSelected and fills the list view instead
        /// of the tree; an empty or null result returns before anything is added.
        /// </summary>
        private void GetMixUserOfOUInfo()
        {
            try
            {
                List<UserInfoSt> filterOuUserInfoSt = new List<UserInfoSt>();
                GetUserInfo UserInfo = new GetUserInfo(VelveTia.Business.OptionBLL.GetPropNameOFCardId());

                filterOuUserInfoSt = UserInfo.LoadUsers(FrmGroupSel.GroupSelected);

                if (filterOuUserInfoSt == null || filterOuUserInfoSt.Count < 1)
                {
                    return;
                }

                foreach (UserInfoSt user in filterOuUserInfoSt)
                {
                    OuUserInfo.Add(user);
                    OUUserList.Add(user.userName);
                    SelListviewCtrl(user);
                }
            }
            catch (Exception XEx)
            {
                log.Error(XEx.Message);
            }
        }

        private void SelListviewCtrl(UserInfoSt UserInfos)
        {
            if (this.LvSelected.InvokeRequired)
            {
                AddItemToUserSelList setLvItemDelegate = new AddItemToUserSelList(SelListviewCtrl);
                this.Invoke(setLvItemDelegate, new object[] { UserInfos });
            }
            else
            {
                AddItemToListView(this.LvSelected, UserInfos);
            }
        }

        /// <summary>
        /// Columns are user name, full name, group and card ID, matching the four headers; subitem
        /// 0 is the name the filters read back later. Returns false only if building or adding the
        /// item throws.
        /// </summary>
        private bool AddItemToListView(ListView listView, UserInfoSt UserInfos)
        {
            if (UserInfos.userName.Length < 0 || listView == null)
            {
                return false;
            }

            try
            {
                System.Windows.Forms.ListViewItem[] li = new ListViewItem[1];

                li[0] = new ListViewItem(new string[] {UserInfos.userName, UserInfos.fullName,
                    UserInfos.groupName,UserInfos.cardID});

                // Image 3 marks a name already present in Users, that is, stored locally; other
                // names get image 2.
                li[0].ImageIndex = Users.Contains(UserInfos.userName) ? 3 : 2;

                listView.Items.AddRange(li);

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Keeps the OU users whose name appears in the first column of LvSelected. Matching is by
        /// name alone, so same-named users in different groups are kept or dropped together.
        /// Results are appended to OuUserInfoLoad without clearing it first.
        /// </summary>
        private void OuUserFilter()
        {
            try
            {
                List<string> userListSelected = new List<string>();
                log.Info("OuUserFilter, LvSelected.Items count: " + LvSelected.Items.Count);
                foreach (ListViewItem item in this.LvSelected.Items)
                {
                    userListSelected.Add(item.SubItems[0].Text);
                }

                foreach (UserInfoSt userInfo in this.OuUserInfo)
                {
                    if (userListSelected.Contains(userInfo.userName))
                    {
                        this.OuUserInfoLoad.Add(userInfo);
                    }
                }

                log.Info("OuUserFilter, OuUserInfoLoad count: " + OuUserInfoLoad.Count);
                log.Info("OuUserFilter, OuUserInfo count: " + OuUserInfo.Count);
                log.Info("OuUserFilter, userListSelected count: " + userListSelected.Count);
            }
            catch (Exception XEx)
            {
                log.Error(XEx.Message);
            }
        }

        /// <summary>
        /// Same name-based filter as OuUserFilter, applied to NT users and appended to
        /// NTUserInfoLoad.
        /// </summary>
        private void NTUserFilter()
        {
            try
            {
                List<string> userListSelected = new List<string>();
                foreach (ListViewItem item in this.LvSelected.Items)
                {

                    userListSelected.Add(item.SubItems[0].Text);
                }

                foreach (UserInfoSt userInfo in this.NTUserInfo)
                {
                    if (userListSelected.Contains(userInfo.userName))
                    {
                        this.NTUserInfoLoad.Add(userInfo);
                    }
                }
            }
            catch (Exception XEx)
            {
                log.Error(XEx.Message);
            }
        }

        private void ComputerFilter()
        {
            List<string> userListSelected = new List<string>();
            foreach (ListViewItem item in this.LvSelected.Items)
            {

                userListSelected.Add(item.SubItems[0].Text);
            }

            // Loops over a copy made by ToList, so removing from userSelected inside the loop does
            // not disturb the enumeration.
            foreach (UserInfoSt userInfo in this.userSelected.ToList())
            {
                if (!userListSelected.Contains(userInfo.userName))
                {
                    this.userSelected.Remove(userInfo);
                }
            }
        }

        /// <summary>
        /// Computer mode filters the machine list here. OU mode returns unfiltered; the OU
        /// selection is taken from the tree in UserSelNext_Click instead.
        /// </summary>
        private void UserFilter()
        {
            if (FrmModeSel.AuthMode_ == AuthMode.Computer)
            {
                ComputerFilter();
                return;
            }

            if (FrmModeSel.ImportMode_ == ImportModes.OuMode)
            {
                return;
            }

            if (FrmModeSel.ImportMode_ == ImportModes.NtGroupMode)
            {
                NTUserFilter();
            }

            // In MixMode both OU and NT users are filtered against the same set of selected names.
            if (FrmModeSel.ImportMode_ == ImportModes.MixMode)
            {
                OuUserFilter();
                NTUserFilter();
            }
        }

        private void BtnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Before going back, the unchecked nodes detached at load are reattached under their
        /// parents. Parent tag is the tag minus its last segment, for example "corp\Sales\East"
        /// gives "corp\Sales". The pass repeats while more nodes are being placed, because a node's
        /// parent may itself be a detached node that is not yet back in the tree.
        /// </summary>
        private void UserSelPrevious_Click(object sender, EventArgs e)
        {
            if (FrmGroupSel.blnIsOuModeOrNot)
            {
                int iCount = DelNodesFromTviewLst.Count;
                while (iCount > 0)
                {
                    int iBefore = iCount;
                    foreach (TreeNode node in DelNodesFromTviewLst)
                    {
                        // A reattached node goes back unticked, so it is not treated as selected
                        // when the group step reopens.
                        node.Checked = false;
                        string ptag = node.Tag.ToString();

                        // A tag without a backslash has no parent tag, so that node is skipped and
                        // iCount is not reduced.
                        if (ptag.LastIndexOf("\\") < 0)
                            continue;
                        ptag = ptag.Substring(0, ptag.LastIndexOf("\\"));
                        InsertIntoTreeviewByItsTag(ptag, node, tvSelectedUsers.Nodes, ref iCount);

                    }
                    // Ends the retry once a full pass places nothing, so nodes whose parent is
                    // never found cannot loop forever; iCount reaching zero also ends it.
                    if (iCount == iBefore)
                        break;
                }

                // The form hides while the previous step runs as a modal dialog, and closes only
                // after that dialog returns.
                this.Hide();

                FrmModeSel.FrmLocation_ = Location;


                if (FrmModeSel.AuthMode_ == AuthMode.Computer)
                {
                    FrmModeSel setMode = new FrmModeSel();
                    setMode.ShowDialog();
                }
                else
                {
                    FrmGroupSelSecond frmGrpsel = new FrmGroupSelSecond();
                    // The leaves created here are handed over before the tree is cleared below.
                    frmGrpsel.DelUserTvnodes = LoadedUserNodeLst;
                    //Clear out loaded user treenodes.
                    this.tvSelectedUsers.Nodes.Clear();
                    frmGrpsel.ShowDialog();
                }

                this.Close();
            }
            else
            {
                this.Hide();

                FrmModeSel.FrmLocation_ = Location;


                // Computer mode returns to the mode selection; other list-mode imports return to
                // FrmGroupSel.
                if (FrmModeSel.AuthMode_ == AuthMode.Computer)
                {
                    FrmModeSel setMode = new FrmModeSel();
                    setMode.ShowDialog();
                }
                else
                {
                    FrmGroupSel frmGrpsel = new FrmGroupSel();
                    frmGrpsel.ShowDialog();

                }

                this.Close();
            }
        }

        /// <summary>
        /// Depth-first search using an exact, case-sensitive tag comparison. At the first matching
        /// node of a level it adds the node if it is not already a child, lowers icount, and stops
        /// scanning that level; non-matching nodes are searched recursively.
        /// </summary>
        private void InsertIntoTreeviewByItsTag(string srcTag, TreeNode node, TreeNodeCollection tnodesLst, ref int icount)
        {
            foreach (TreeNode tnode in tnodesLst)
            {
                if (tnode.Tag.ToString() == srcTag)
                {
                    if (!tnode.Nodes.Contains(node))
                    {
                        tnode.Nodes.Add(node);
                        icount -= 1;
                    }
                    break;
                }
                else
                {
                    InsertIntoTreeviewByItsTag(srcTag, node, tnode.Nodes, ref icount);
                }
            }
        }

        private void WriteToFile(List<UserInfoSt> infoList)
        {
            StreamWriter writer;
            // Appends to userList.csv in the working directory; the header line is written again
            // on each call, followed by one comma-joined line per user in the header's column
            // order.
            writer = new StreamWriter("userList.csv", true);
            writer.WriteLine("username, fullname, groupname, email address,cardid");

            foreach (UserInfoSt usr in infoList)
            {
                writer.WriteLine(usr.userName + "," + usr.fullName + "," + usr.groupName + "," + usr.emailAddr + "," + usr.cardID);
            }
            writer.Close();
        }

        private void UserSelNext_Click(object sender, EventArgs e)
        {

            //OU groups import
            if (FrmGroupSel.blnIsOuModeOrNot)
            {
                // Unticked user leaves are removed from OuUserInfo first; the assignment below
                // then makes OuUserInfoLoad the same, already pruned list.
                foreach (TreeNode node in this.tvSelectedUsers.Nodes)
                {
                    this.MakeSureSelectedUsers(node);
                }

                OuUserInfoLoad = OuUserInfo;

                // Collects the ticked group tags into LocalCheckedUserGroupLst, which
                // ImportDataToDb reads on the worker thread.
                foreach (TreeNode node in this.tvSelectedUsers.Nodes)
                {
                    this.MakeSureCheckedGroups(node);
                }
            }

            // Every navigation and move button is disabled so the lists cannot change while the
            // worker imports; the form closes when it completes.
            this.BtnExit.Enabled = false;
            this.BtnMvAllToLeft.Enabled = false;
            this.BtnMvAllToRight.Enabled = false;
            this.BtnMvToLeft.Enabled = false;
            this.BtnMvToRight.Enabled = false;
            this.BtnUserSelPrevious.Enabled = false;
            this.ProBarImport.Visible = true;
            this.BtnUserSelNext.Enabled = false;

            try
            {
                // List mode filters on the UI thread before the worker starts, because the filters
                // read LvSelected.
                if (!FrmGroupSel.blnIsOuModeOrNot)
                {
                    UserFilter();
                }

                // A new worker is created on each click and wired to DoWork and RunWorkerCompleted
                // before being started.
                UserImportWorker = new BackgroundWorker();
                this.UserImportWorker.DoWork += new DoWorkEventHandler(UserImportWorker_DoWork);
                this.UserImportWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(UserImportWorker_RunWorkerCompleted);
                this.UserImportWorker.RunWorkerAsync();
            }
            catch (Exception XEx)
            {
                log.Error(XEx.Message);
                this.Close();
            }
        }

        private void MakeSureCheckedGroups(TreeNode node)
        {
            if (FrmGroupSelSecond.AllGroupsSelected.Contains(node.Tag.ToString()))
            {
                if (node.Checked)
                {
                    LocalCheckedUserGroupLst.Add(node.Tag.ToString());
                }
                if (node.Nodes.Count > 0)
                {
                    foreach (TreeNode subnode in node.Nodes)
                    {
                        MakeSureCheckedGroups(subnode);
                    }
                }
            }
        }

        /// <summary>
        /// Group nodes are only walked through. An unticked user leaf removes the first OuUserInfo
        /// entry whose group and name form the leaf's Tag; for example, Tag "corp\Sales\ann"
        /// matches user "ann" in group "corp\Sales". Only one entry is removed per leaf.
        /// </summary>
        private void MakeSureSelectedUsers(TreeNode node)
        {
            if (FrmGroupSelSecond.AllGroupsSelected.Contains(node.Tag.ToString()))
            {
                if (node.Nodes.Count > 0)
                {
                    foreach (TreeNode subnode in node.Nodes)
                    {
                        MakeSureSelectedUsers(subnode);
                    }
                }
                {
                    return; //group selected(subnodes traveled) shouldn't be removed.
                }
            }
            else if (!node.Checked && node.Parent != null)
            {
                // The group and name are taken from the leaf's own Tag, which holds the exact
                // path the leaf was built from.
                List<UserInfoSt> entity = OuUserInfo.Where(p => node.Tag.ToString() == p.groupName + "\\" + p.userName).ToList();
                // The list holds the leaf's matches, and only its first entry is removed.
                if (entity != null && entity.Count > 0)
                {
                    OuUserInfo.Remove(entity[0]);
                    return;
                }
            }
            else if (!node.Checked)
            {
                // A root-level node that is not a listed group has no parent, so it is matched
                // loosely: the first user whose name starts the node's text and appears anywhere
                // in its Tag is removed.
                List<UserInfoSt> entity = OuUserInfo.Where(p => node.Text.StartsWith(p.userName) && node.Tag.ToString().Contains(p.userName)).ToList();
                if (entity != null && entity.Count > 0)
                {
                    OuUserInfo.Remove(entity[0]);
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread. An exception rethrown by ImportDataToDb arrives as e.Error and
        /// its message is shown; otherwise the localized success text is shown, and the form closes
        /// in both cases.
        /// </summary>
        private void UserImportWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.ProBarImport.Visible = false;
            if (e.Error != null)
            { MessageBox.Show(e.Error.Message, this.Text); }
            else if (Program.cultureCode == 0x0404)
            { MessageBox.Show(Properties.Resources.ImportSucessLangCht, this.Text); }
            else if (Program.cultureCode == 0x0804)
            { MessageBox.Show(Properties.Resources.ImportSucessLangChs, this.Text); }
            else
            { MessageBox.Show(Properties.Resources.ImportSucessLangEng, this.Text); }
            this.Close();
        }

        /// <summary>
        /// Runs on the worker thread. If ImportDataToDb throws, SaveAutoSyncSetting is skipped and
        /// the error goes to RunWorkerCompleted.
        /// </summary>
        private void UserImportWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            log.Info("UserImportWorker_DoWork begin");
            ImportDataToDb();
            SaveAutoSyncSetting();
            log.Info("UserImportWorker_DoWork end");
        }

        /// <summary>
        /// With auto-sync on, it stores the current time as DateTime.Now.ToString(), the period as
        /// its integer text, and the mode as Constant.ImptMode entry 0, 1 or 2 for OU, NT and
        /// mixed. With auto-sync off, only the status flag is saved.
        /// </summary>
        private void SaveAutoSyncSetting()
        {
            if (FrmModeSel.AutoSyncOn)
            {
                OptionBLL.SaveAutoSyncStatus(true);
                OptionBLL.SaveAutoSyncSetting(Constant.AutoSyncTime, DateTime.Now.ToString());
                OptionBLL.SaveAutoSyncSetting(Constant.Impt_PeriodSet, ((int)FrmModeSel.ImprtPeridSet).ToString());
                switch (FrmModeSel.ImportMode_)
                {
                    case ImportModes.OuMode:
                        OptionBLL.SaveAutoSyncSetting(Constant.Impt_AutoSyncMode, Constant.ImptMode[0]);
                        break;
                    case ImportModes.NtGroupMode:
                        OptionBLL.SaveAutoSyncSetting(Constant.Impt_AutoSyncMode, Constant.ImptMode[1]);
                        break;
                    case ImportModes.MixMode:
                        OptionBLL.SaveAutoSyncSetting(Constant.Impt_AutoSyncMode, Constant.ImptMode[2]);
                        break;
                }
            }
            else
            {
                OptionBLL.SaveAutoSyncStatus(false);
            }
        }

        /// <summary>
        /// Computer mode imports only the machine list. Otherwise groups are saved first, then OU
        /// users, then NT users. Errors from the tree-mode group save and from the OU user save are
        /// logged and the import carries on; any other error is logged and rethrown to the worker.
        /// </summary>
        private void ImportDataToDb()
        {
            try
            {
                if (FrmModeSel.AuthMode_ == AuthMode.Computer)
                {
                    log.Info("ImportDataToDb, AuthMode.Computer, userSelected count : " + userSelected.Count);
                    this.ImportUserInfo(this.userSelected);
                }
                else
                {
                    if (FrmGroupSel.blnIsOuModeOrNot)
                    {
                        log.Info("ImportDataToDb, OuMode, FrmGroupSel.GroupSelected count : " + FrmGroupSel.GroupSelected.Count);
                        // Tree mode stores the subdomain options and the typed domain username and
                        // password through OptionBLL together with the multiple-group flag.
                        OptionBLL.SaveIsImportSubdomainData(FrmModeSel.IsImportSubdomainData);
                        OptionBLL.SaveImportSubdomainNames(FrmModeSel.SubdomainName);
                        OptionBLL.SaveImportSubdomainUsername(FrmModeSel.DomainUsrname);
                        OptionBLL.SaveImportSubdomainUserpwd(FrmModeSel.DomainUsrpwd);

                        OptionBLL.SaveMultipleGroup(FrmGroupSel.BlnIsEnableMultiGroup);

                        List<string> importRootGroupLst = new List<string>();

                        // Root groups are the entries of FrmGroupSel.GroupSelected that were also
                        // ticked, kept in GroupSelected's order.
                        foreach (string group in FrmGroupSel.GroupSelected)
                        {
                            if (LocalCheckedUserGroupLst.Contains(group))
                            {
                                importRootGroupLst.Add(group);
                            }
                        }

                        log.Info("ImportDataToDb, OuMode, importRootGroupLst count : " + importRootGroupLst.Count);

                        try
                        {
                            this.ImportGroupInfo(importRootGroupLst, LocalCheckedUserGroupLst);
                        }
                        catch(Exception ex)
                        {
                            log.Error("ImportDataToDb, OuMode, ImportGroupInfo Error");
                            log.Error(ex);
                        }
                    }
                    else
                    {
                        log.Info("ImportDataToDb, NotOuMode, FrmGroupSel.GroupSelected count : " + FrmGroupSel.GroupSelected.Count);
                        ImportGroupInfoNotOUMode(FrmGroupSel.GroupSelected);
                    }

                    log.Info("ImportDataToDb, OuMode, OuUserInfoLoad count : " + OuUserInfoLoad.Count);
                    try
                    {
                        this.ImportUserInfo(this.OuUserInfoLoad);
                    }
                    catch(Exception ex) {
                        log.Error("ImportDataToDb, ImportUserInfo Error");
                        log.Error(ex);
                    }
                    log.Info("ImportDataToDb, OuMode, NTUserInfoLoad count : " + NTUserInfoLoad.Count);
                    this.ImportUserInfo(this.NTUserInfoLoad);
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// Nulls are removed from the caller's own list. Each path is saved one prefix at a time:
        /// "corp\IT\Ops" saves "corp" at level 1 with parent 0, then "corp\IT" and "corp\IT\Ops".
        /// Each later prefix's parent ID and level come from the stored parent, its Uda03 value
        /// plus one.
        /// </summary>
        private void ImportGroupInfoNotOUMode(List<string> groupList)
        {
            if (groupList == null || groupList.Count < 1)
                return;

            while (groupList.Contains(null))
            {
                groupList.Remove(null);
            }

            foreach (string group in groupList)
            {
                string groupName = string.Empty;
                string strgrpName = string.Empty;
                int pID = 0;
                int gLevel = 1;
                int grpDepartment = 0;

                string[] groupNames = group.Split(new char[] { '\\' });
                for (int i = 0; i < groupNames.Length; i++)
                {
                    strgrpName = groupNames[i];

                    if (i == 0)
                    {
                        groupName = strgrpName;
                    }
                    else
                    {
                        GroupsEntity grpinfo = GroupsBLL.GetGroupByName(groupName);
                        groupName = groupName + "\\" + strgrpName;
                        pID = grpinfo.GroupID;
                        gLevel = int.Parse(grpinfo.Uda03) + 1;
                    }

                    if (!userInfoDic.ContainsKey(groupName))
                    {
                        if (Program.cultureCode == 0x404)
                        {
                            SetLblText(Properties.Resources.ImportingGroupCht + groupName);
                        }
                        else if (Program.cultureCode == 0x804)
                        {
                            SetLblText(Properties.Resources.ImportingGroupChs + groupName);
                        }
                        else
                        {
                            SetLblText(Properties.Resources.ImportingGroupEng + groupName);
                        }
                        // The assignment inside Add records the returned ID and also leaves it in
                        // pID.
                        userInfoDic.Add(groupName, pID = GroupsBLL.SaveMultipleGroup(groupName, strgrpName, pID, gLevel, grpDepartment, groupName));
                    }
                }
            }
        }

        /// <summary>
        /// Saves the groups in allGroupLst, treating those equal to an entry of rootGroupLst as
        /// roots at level 1. Every other group's parent is read back from the store by name, so a
        /// parent must be saved before its children and allGroupLst must list parents first.
        /// </summary>
        public void ImportGroupInfo(List<string> rootGroupLst, List<string> allGroupLst)
        {
            if (allGroupLst == null)
            {
                log.Info("ImportGroupInfo allGroupLst is null.");
                return;
            }

            if (rootGroupLst == null)
            {
                log.Info("ImportGroupInfo rootGroupLst is null.");
                return;
            }

            if (allGroupLst == null || allGroupLst.Count < 1)
            {
                log.Info("ImportGroupInfo allGroupLst is null or count < 1.");
                return;
            }

            // Nulls are removed from the caller's list itself, which in tree mode is
            // LocalCheckedUserGroupLst.
            while (allGroupLst.Contains(null))
            {
                allGroupLst.Remove(null);
            }

            log.Info("ImportGroupInfo allGroupLst count: " + allGroupLst.Count);
            log.Info("ImportGroupInfo rootGroupLst count:" + rootGroupLst.Count);

            foreach (string group in allGroupLst)
            {
                string groupName = string.Empty;
                string strgrpName = string.Empty;
                int pID = 0;
                int gLevel = 1;
                int grpDepartment = 0;

                // Root detection is exact and case-sensitive; a root's short name is the text
                // after its last backslash, or the whole name.
                if (rootGroupLst.Where(p => group.Equals(p)).ToList().Count > 0)
                {
                    gLevel = 1;
                    groupName = group;
                    if (group.Contains(@"\"))
                    {
                        strgrpName = group.Substring(group.LastIndexOf(@"\") + 1, group.Length - group.LastIndexOf("\\") - 1);
                    }
                    else
                    {
                        strgrpName = group;
                    }
                }
                else
                {
                    // Example: root "corp\IT" and group "corp\IT\Ops\Web". Removing the root
                    // leaves "\Ops\Web", which splits into ["", "Ops", "Web"]. The short name is
                    // "Web", the parent path is "corp\IT\Ops", and the level is that parent's
                    // Uda03 plus one.
                    string rootGroup = rootGroupLst.Where(p => group.Contains(p) && group.Contains(p + "\\")).ToList()[0];
                    string[] arrayName = group.Replace(rootGroup, "").Split(new char[] { '\\' });

                    groupName = group;
                    strgrpName = arrayName[arrayName.Length - 1];
                    gLevel = arrayName.Length + 1 - 1;
                    string PGroup = rootGroup;
                    for (int i = 0; i < arrayName.Length - 1; i++)
                    {
                        if (!string.IsNullOrEmpty(arrayName[i]))
                        { PGroup = PGroup + "\\" + arrayName[i]; }
                    }
                    GroupsEntity grpinfo = GroupsBLL.GetGroupByName(PGroup);
                    pID = grpinfo.GroupID;
                    gLevel = int.Parse(grpinfo.Uda03) + 1;
                }

                log.Debug("ImportGroupInfo GroupName:" + groupName);

                // A path already in userInfoDic is only logged, so each group is saved at most
                // once by this form.
                if (!userInfoDic.ContainsKey(groupName))
                {
                    log.Debug("ImportGroupInfo userInfoDic do not contains key groupName :" + groupName);

                    if (Program.cultureCode == 0x404)
                    {
                        SetLblText(Properties.Resources.ImportingGroupCht + groupName);
                    }
                    else if (Program.cultureCode == 0x804)
                    {
                        SetLblText(Properties.Resources.ImportingGroupChs + groupName);
                    }
                    else
                    {
                        SetLblText(Properties.Resources.ImportingGroupEng + groupName);
                    }

                    pID = GroupsBLL.SaveMultipleGroup(groupName, strgrpName, pID, gLevel, grpDepartment, groupName);

                    log.Debug("ImportGroupInfo SaveMultipleGroup groupName pid: " + pID);
                    userInfoDic.Add(groupName, pID);
                }
                else
                { log.Debug("ImportGroupInfo userInfoDic contains key groupName :" + groupName); }
            }
        }

        /// <summary>
        /// For each user it shows the localized progress text, then calls UsersBLL.SaveUser with
        /// the user's group, name, full name, email and card ID. The update-existing and
        /// exception-filter settings come from FrmModeSel; an empty list returns without saving.
        /// </summary>
        public void ImportUserInfo(List<UserInfoSt> usrInfoStList)
        {
            log.Info("ImportUserInfo, usrInfoStList count:" + usrInfoStList.Count);
            if (usrInfoStList == null || usrInfoStList.Count < 1)
            {
                return;
            }

            foreach (UserInfoSt usrInfoSt in usrInfoStList)
            {
                SetLblText(usrInfoSt.userName);

                if (Program.cultureCode == 0x404)
                {
                    SetLblText(Properties.Resources.ImportingUserLangCht + usrInfoSt.userName);
                }
                else if (Program.cultureCode == 0x804)
                {
                    SetLblText(Properties.Resources.ImportingUserLangChs + usrInfoSt.userName);
                }
                else
                {
                    SetLblText(Properties.Resources.ImportingUserLangEng + usrInfoSt.userName);
                }
               
                UsersBLL.SaveUser(usrInfoSt.groupName, usrInfoSt.userName, usrInfoSt.fullName, usrInfoSt.emailAddr, 
                    usrInfoSt.cardID, null, null, false, FrmModeSel.UpdateExistUser,FrmModeSel.hasException, FrmModeSel.exceptionMode, FrmModeSel.exceptionKeyword);      
            }
        }

        /// <summary>
        /// Returns the input unchanged when exceptions are off or the mode or keyword is empty.
        /// "Prefix" drops users whose full name starts with the keyword, and "Surfix" drops those
        /// whose full name ends with it. Mode names are compared case-sensitively, and any other
        /// mode yields an empty list.
        /// </summary>
        private List<UserInfoSt> CheckExceptionUsers(List<UserInfoSt> usrInfoStList)
        {
            List<UserInfoSt> userSelectedInfo = new List<UserInfoSt>();
            bool hasException = FrmModeSel.hasException;
            string exceptionMode = FrmModeSel.exceptionMode;
            string exceptionKeyword = FrmModeSel.exceptionKeyword;

            if (!hasException) return usrInfoStList;
            if (string.IsNullOrEmpty(exceptionMode) || string.IsNullOrEmpty(exceptionKeyword)) return usrInfoStList;

            if (exceptionMode.Equals("Prefix"))
            {
                foreach (UserInfoSt u in usrInfoStList)
                {
                    if (!u.fullName.StartsWith(exceptionKeyword))
                        userSelectedInfo.Add(u);
                }
            }
            if (exceptionMode.Equals("Surfix"))
            {
                foreach (UserInfoSt u in usrInfoStList)
                {
                    if (!u.fullName.EndsWith(exceptionKeyword))
                        userSelectedInfo.Add(u);
                }
            }
            return userSelectedInfo;
        }

        private void BtnMvToRight_Click(object sender, EventArgs e)
        {
            // Each highlighted item is removed from its list before being added to the other,
            // because a ListViewItem can belong to only one ListView at a time.
            foreach (ListViewItem li in this.LvUnselected.SelectedItems)
            {
                this.LvUnselected.Items.Remove(li);
                this.LvSelected.Items.Add(li);
            }
            LvUnselected.SelectedItems.Clear();
            LvSelected.SelectedItems.Clear();
        }

        private void BtnMvAllToRight_Click(object sender, EventArgs e)
        {
            // Moves items from the unselected list to the selected list; only LvSelected is read
            // by the filters at Next.
            foreach (ListViewItem li in this.LvUnselected.Items)
            {
                this.LvUnselected.Items.Remove(li);
                this.LvSelected.Items.Add(li);
            }
        }

        private void BtnMvAllToLeft_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem li in this.LvSelected.Items)
            {
                this.LvSelected.Items.Remove(li);
                this.LvUnselected.Items.Add(li);
            }
        }

        private void BtnMvToLeft_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem li in this.LvSelected.SelectedItems)
            {
                this.LvSelected.Items.Remove(li);
                this.LvUnselected.Items.Add(li);
            }
            LvSelected.SelectedItems.Clear();
            LvUnselected.SelectedItems.Clear();
        }
        #region

        private void LVSelectColumnClick(object sender, ColumnClickEventArgs e)
        {
            try
            {
                // Clicking any column flips the sort order; ListView.Sorting orders items by their
                // text, which here is the user name column.
                if (LvSelected.Sorting == SortOrder.Ascending)
                { LvSelected.Sorting = SortOrder.Descending; }
                else
                { LvSelected.Sorting = SortOrder.Ascending; }
            }
            catch (Exception ex)
            {
                log.Error(ex.Message);
            }
        }
        private void SortColumnclick(object sender, ColumnClickEventArgs e)
        {
            try
            {
                // Same toggle for the unselected list.
                LvUnselected.Sorting = (LvUnselected.Sorting == SortOrder.Ascending) ? SortOrder.Descending : SortOrder.Ascending;
            }
            catch (Exception ex)
            {
                log.Error(ex.Message);
            }
        }

        /// <summary>
        /// Names of users already stored locally, filled at load in list mode; AddItemToListView
        /// uses it to choose each item's icon.
        /// </summary>
        private List<string> Users = new List<string>();
        private List<string> OUUserList = new List<string>();//store the users loaded from OU.

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the control tree and wires every handler the form uses: Load, the button clicks,
        /// the tree's AfterCheck and both lists' ColumnClick. Text, sizes and positions come from
        /// the form's resources through ApplyResources.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmUserSel));
            this.LoadLabel = new System.Windows.Forms.Label();
            this.BtnUserSelPrevious = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.ProBarImport = new System.Windows.Forms.ProgressBar();
            this.BtnUserSelNext = new System.Windows.Forms.Button();
            this.BtnExit = new System.Windows.Forms.Button();
            this.UserImportWorker = new System.ComponentModel.BackgroundWorker();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panel5 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.pnlBody = new System.Windows.Forms.Panel();
            this.pnlNotOuMode = new System.Windows.Forms.Panel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.LvUnselected = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.BtnMvToRight = new System.Windows.Forms.Button();
            this.BtnMvAllToLeft = new System.Windows.Forms.Button();
            this.BtnMvAllToRight = new System.Windows.Forms.Button();
            this.BtnMvToLeft = new System.Windows.Forms.Button();
            this.LvSelected = new System.Windows.Forms.ListView();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.tvSelectedUsers = new MyTreeView();
            this.panel7 = new System.Windows.Forms.Panel();
            this.frm = new System.Windows.Forms.Label();
            this.panel6 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel5.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.pnlBody.SuspendLayout();
            this.pnlNotOuMode.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.panel7.SuspendLayout();
            this.SuspendLayout();
            // 
            // LoadLabel
            // 
            this.LoadLabel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.LoadLabel, "LoadLabel");
            this.LoadLabel.Name = "LoadLabel";
            // 
            // BtnUserSelPrevious
            // 
            resources.ApplyResources(this.BtnUserSelPrevious, "BtnUserSelPrevious");
            this.BtnUserSelPrevious.Name = "BtnUserSelPrevious";
            this.BtnUserSelPrevious.UseVisualStyleBackColor = true;
            this.BtnUserSelPrevious.Click += new System.EventHandler(this.UserSelPrevious_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "0.ico");
            this.imageList1.Images.SetKeyName(1, "1.ico");
            this.imageList1.Images.SetKeyName(2, "2.ico");
            this.imageList1.Images.SetKeyName(3, "3.ico");
            // 
            // ProBarImport
            // 
            resources.ApplyResources(this.ProBarImport, "ProBarImport");
            this.ProBarImport.Name = "ProBarImport";
            this.ProBarImport.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            // 
            // BtnUserSelNext
            // 
            resources.ApplyResources(this.BtnUserSelNext, "BtnUserSelNext");
            this.BtnUserSelNext.Name = "BtnUserSelNext";
            this.BtnUserSelNext.UseVisualStyleBackColor = true;
            this.BtnUserSelNext.Click += new System.EventHandler(this.UserSelNext_Click);
            // 
            // BtnExit
            // 
            resources.ApplyResources(this.BtnExit, "BtnExit");
            this.BtnExit.Name = "BtnExit";
            this.BtnExit.UseVisualStyleBackColor = true;
            this.BtnExit.Click += new System.EventHandler(this.BtnExit_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(240, 248, 251);
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Controls.Add(this.label1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = VelveTia.UserInfoImport.Properties.Resources.PrintUsage;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Name = "label1";
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.Color.Transparent;
            this.panel5.Controls.Add(this.panel2);
            this.panel5.Controls.Add(this.label2);
            this.panel5.Controls.Add(this.ProBarImport);
            this.panel5.Controls.Add(this.LoadLabel);
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.Name = "panel5";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.BtnUserSelPrevious);
            this.panel2.Controls.Add(this.BtnExit);
            this.panel2.Controls.Add(this.BtnUserSelNext);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Name = "label2";
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.Transparent;
            this.panel3.Controls.Add(this.groupBox1);
            this.panel3.Controls.Add(this.panel6);
            this.panel3.Controls.Add(this.panel4);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.pnlBody);
            this.groupBox1.Controls.Add(this.panel7);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // pnlBody
            // 
            this.pnlBody.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlBody.Controls.Add(this.pnlNotOuMode);
            this.pnlBody.Controls.Add(this.tvSelectedUsers);
            resources.ApplyResources(this.pnlBody, "pnlBody");
            this.pnlBody.Name = "pnlBody";
            // 
            // pnlNotOuMode
            // 
            this.pnlNotOuMode.BackColor = System.Drawing.Color.Transparent;
            this.pnlNotOuMode.Controls.Add(this.splitContainer1);
            resources.ApplyResources(this.pnlNotOuMode, "pnlNotOuMode");
            this.pnlNotOuMode.Name = "pnlNotOuMode";
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.LvUnselected);
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            // 
            // LvUnselected
            // 
            this.LvUnselected.AllowDrop = true;
            this.LvUnselected.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.LvUnselected.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader7});
            resources.ApplyResources(this.LvUnselected, "LvUnselected");
            this.LvUnselected.FullRowSelect = true;
            this.LvUnselected.GridLines = true;
            this.LvUnselected.Name = "LvUnselected";
            this.LvUnselected.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.LvUnselected.UseCompatibleStateImageBehavior = false;
            this.LvUnselected.View = System.Windows.Forms.View.Details;
            this.LvUnselected.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.SortColumnclick);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // columnHeader3
            // 
            resources.ApplyResources(this.columnHeader3, "columnHeader3");
            // 
            // columnHeader7
            // 
            resources.ApplyResources(this.columnHeader7, "columnHeader7");
            // 
            // splitContainer2
            // 
            resources.ApplyResources(this.splitContainer2, "splitContainer2");
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Panel1.Controls.Add(this.BtnMvToRight);
            this.splitContainer2.Panel1.Controls.Add(this.BtnMvAllToLeft);
            this.splitContainer2.Panel1.Controls.Add(this.BtnMvAllToRight);
            this.splitContainer2.Panel1.Controls.Add(this.BtnMvToLeft);
            this.splitContainer2.Panel2.Controls.Add(this.LvSelected);
            // 
            // BtnMvToRight
            // 
            resources.ApplyResources(this.BtnMvToRight, "BtnMvToRight");
            this.BtnMvToRight.Name = "BtnMvToRight";
            this.BtnMvToRight.UseVisualStyleBackColor = true;
            this.BtnMvToRight.Click += new System.EventHandler(this.BtnMvToRight_Click);
            // 
            // BtnMvAllToLeft
            // 
            resources.ApplyResources(this.BtnMvAllToLeft, "BtnMvAllToLeft");
            this.BtnMvAllToLeft.Name = "BtnMvAllToLeft";
            this.BtnMvAllToLeft.UseVisualStyleBackColor = true;
            this.BtnMvAllToLeft.Click += new System.EventHandler(this.BtnMvAllToLeft_Click);
            // 
            // BtnMvAllToRight
            // 
            resources.ApplyResources(this.BtnMvAllToRight, "BtnMvAllToRight");
            this.BtnMvAllToRight.Name = "BtnMvAllToRight";
            this.BtnMvAllToRight.UseVisualStyleBackColor = true;
            this.BtnMvAllToRight.Click += new System.EventHandler(this.BtnMvAllToRight_Click);
            // 
            // BtnMvToLeft
            // 
            resources.ApplyResources(this.BtnMvToLeft, "BtnMvToLeft");
            this.BtnMvToLeft.Name = "BtnMvToLeft";
            this.BtnMvToLeft.UseVisualStyleBackColor = true;
            this.BtnMvToLeft.Click += new System.EventHandler(this.BtnMvToLeft_Click);
            // 
            // LvSelected
            // 
            this.LvSelected.AllowDrop = true;
            this.LvSelected.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.LvSelected.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6,
            this.columnHeader8});
            resources.ApplyResources(this.LvSelected, "LvSelected");
            this.LvSelected.FullRowSelect = true;
            this.LvSelected.GridLines = true;
            this.LvSelected.Name = "LvSelected";
            this.LvSelected.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.LvSelected.UseCompatibleStateImageBehavior = false;
            this.LvSelected.View = System.Windows.Forms.View.Details;
            this.LvSelected.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.LVSelectColumnClick);
            // 
            // columnHeader4
            // 
            resources.ApplyResources(this.columnHeader4, "columnHeader4");
            // 
            // columnHeader5
            // 
            resources.ApplyResources(this.columnHeader5, "columnHeader5");
            // 
            // columnHeader6
            // 
            resources.ApplyResources(this.columnHeader6, "columnHeader6");
            // 
            // columnHeader8
            // 
            resources.ApplyResources(this.columnHeader8, "columnHeader8");
            // 
            // tvSelectedUsers
            // 
            this.tvSelectedUsers.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tvSelectedUsers.CheckBoxes = true;
            this.tvSelectedUsers.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.tvSelectedUsers.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.tvSelectedUsers, "tvSelectedUsers");
            this.tvSelectedUsers.Name = "tvSelectedUsers";
            this.tvSelectedUsers.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.tvSelectedUsers_AfterCheck);
            // 
            // panel7
            // 
            this.panel7.BackColor = System.Drawing.Color.FromArgb(173, 224, 254);
            this.panel7.Controls.Add(this.frm);
            resources.ApplyResources(this.panel7, "panel7");
            this.panel7.Name = "panel7";
            // 
            // frm
            // 
            resources.ApplyResources(this.frm, "frm");
            this.frm.BackColor = System.Drawing.Color.Transparent;
            this.frm.Name = "frm";
            // 
            // panel6
            // 
            resources.ApplyResources(this.panel6, "panel6");
            this.panel6.Name = "panel6";
            // 
            // panel4
            // 
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Name = "panel4";
            // 
            // FrmUserSel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(207, 231, 243);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel5);
            this.Controls.Add(this.panel1);
            this.Name = "FrmUserSel";
            this.Load += new System.EventHandler(this.FrmUserSel_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.pnlBody.ResumeLayout(false);
            this.pnlNotOuMode.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            this.panel7.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}

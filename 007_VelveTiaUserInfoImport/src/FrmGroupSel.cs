/*
 * Wizard page where the user picks which directory groups to import. It shows either a checkable
 * OU tree (OU mode) or a pair of unselected/selected list views (NT-group and mixed modes). On
 * load, LoadSpecifiedUI picks the layout and sets blnIsOuModeOrNot, and the saved Groups names
 * decide which entries start selected. On a first visit, LoadInformation runs on a worker thread
 * started from Application.Idle and reaches the controls only through Invoke-aware helpers. When
 * the static selection lists already hold names, the page is rebuilt from them instead. Next
 * rebuilds GroupSelected from the tree checks or list contents and opens the following page
 * modally; Previous clears the selections and opens FrmImportSet.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using VelveTia.Business;
using VelveTia.Common;
using VelveTia.Common.DataStructure;
using VelveTia.Entity;
using VelveTia.UserInfoImport.Properties;
using log4net;
using VelveTia.UserInfoImportDll;

namespace VelveTia.UserInfoImport
{
    public partial class FrmGroupSel : Form
    {
        #region Fields (7)

        /// <summary>
        /// Static, so the chosen names outlive this form instance; a non-empty list at load time
        /// marks a return visit. In OU mode it holds tree node tags such as Group1\BJ, and in the
        /// other modes it holds list item texts.
        /// </summary>
        public static List<string> GroupSelected = new List<string>();
        /// <summary>
        /// Names left on the unselected side when Next was pressed in a non-OU mode; used with
        /// GroupSelected to rebuild both list views on a return visit.
        /// </summary>
        private static List<string> GroupUnSelected = new List<string>();
        /// <summary>
        /// Filled next to GroupSelected by CollectSelectedGroupNodes with the checked tree nodes
        /// themselves, so it stays in the same order as the tag list.
        /// </summary>
        public static List<TreeNode> SelectedGroupNodes = new List<TreeNode>();
        /// <summary>
        /// On an OU-mode return visit, the node in the tree whose Tag matches each node's Tag here
        /// is checked again.
        /// </summary>
        public List<TreeNode> CheckedGroupNodesLst = new List<TreeNode>();
        private static readonly ILog log = LogManager.GetLogger("ApplicationInfoLog");
        /// <summary>
        /// True until Next is pressed in OU mode; while true, the multiple-group checkbox starts
        /// from the stored option instead of the user's last choice.
        /// </summary>
        public static bool blnIsLoadFromModeSel = true;
        /// <summary>
        /// The checkbox state captured when Next is pressed in OU mode, restored on the next load
        /// once blnIsLoadFromModeSel is false.
        /// </summary>
        public static bool BlnIsEnableMultiGroup = true;
        /// <summary>
        /// Set by LoadSpecifiedUI from the import mode; every later branch between tree handling
        /// and list handling reads it.
        /// </summary>
        public static bool blnIsOuModeOrNot = true;
        /// <summary>
        /// Raw group or OU names loaded from the directory; in mixed mode the OU names come first
        /// and the NT names are appended after them.
        /// </summary>
        private List<string> GroupInfoLoad = new List<string>();
        /// <summary>
        /// Previously stored group names from GroupsBLL with empty strings removed. An entry whose
        /// name or tag appears here starts selected or checked and gets image index 1.
        /// </summary>
        private List<string> Groups = new List<string>();
        /// <summary>
        /// Collects the key of each domain root and OU visited while the tree is built.
        /// </summary>
        private readonly List<string> LoadOuRootGroups = new List<string>();
        /// <summary>
        /// Worker thread running LoadInformation on a first visit; Exit, Next and form closing call
        /// Abort on it if it was created.
        /// </summary>
        private Thread ThShowLabel;

        #endregion Fields

        #region Constructors (1)

        public FrmGroupSel()
        {
            // User painting, all painting in WM_PAINT and double buffering are enabled before the
            // controls are created, which reduces flicker while the lists and tree fill.
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            InitializeComponent();
        }

        #endregion Constructors

        #region Methods (31)

        // Private Methods (31) 

        private void FrmGroupSel_Load(object sender, EventArgs e)
        {
            // Must run first: it sets blnIsOuModeOrNot, which the branch below reads to choose
            // between Uda05 and GroupName.
            LoadSpecifiedUI();
            List<GroupsEntity> gent = GroupsBLL.GetGroups();
            if (blnIsOuModeOrNot)
            {
                // In OU mode the stored identifier is Uda05, compared against tree tags built by
                // SaveNodeTagAsGroupName.
                Groups = gent.Select(q => q.Uda05).ToList();
                // List.Remove drops only the first match, so the loop repeats until no empty
                // string is left; ["a","","b",""] takes two passes to become ["a","b"].
                while (Groups.Contains(""))
                {
                    Groups.Remove("");
                }
                // The stored option is always read in OU mode but only applied on the first entry
                // from the mode page.
                bool isOneEnableMultipleGroup = OptionBLL.EnableMultipleGroup();
                if (blnIsLoadFromModeSel)
                {
                    chkMultipleGroup.Checked = isOneEnableMultipleGroup;
                }
                else
                {
                    chkMultipleGroup.Checked = BlnIsEnableMultiGroup;
                }
            }
            else
            {
                Groups = gent.Select(q => q.GroupName).ToList();
                while (Groups.Contains(""))
                {
                    Groups.Remove("");
                }
            }

            // Each wizard page writes its position into FrmModeSel.FrmLocation_ before opening the
            // next one, so the pages appear at the same place.
            Location = FrmModeSel.FrmLocation_;
            SetBackgroupColorOfForm();
            // Saved selections mean the user came back from a later page, so the page is rebuilt
            // from them instead of starting the background load.
            if (GroupSelected.Count > 0 || GroupUnSelected.Count > 0)
            {
                if (blnIsOuModeOrNot)
                {
                    // Runs synchronously on the UI thread here, so the Invoke-aware setters take
                    // their direct branches; the tree is filled before the saved nodes are
                    // re-checked.
                    LoadInformation();
                    foreach (TreeNode ent in CheckedGroupNodesLst)
                    {
                        SetSelectedUsergroupTreenodeStatus(treeViewSelectedGroups, ent);
                    }
                }
                else
                {
                    // Non-OU return visits rebuild both lists from the saved names alone, without
                    // querying the directory again.
                    foreach (string group in GroupSelected)
                    {
                        AddItemToListView(LvSelected, group);
                    }
                    foreach (string group in GroupUnSelected)
                    {
                        AddItemToListView(LvUnselected, group);
                    }
                }
            }
            else
            {
                // Deferred to the first idle moment so the form is shown before the slow directory
                // load starts.
                Application.Idle += app_Idle;
            }
        }

        /// <summary>
        /// Add item to list view control.
        /// </summary>
        /// <param name="listView"></param>
        /// <param name="itemName"></param>
        /// <returns>When listView is null or adding fails, return false; other returns true.</returns>
        private bool AddItemToListView(ListView listView, string itemName)
        {
            // A null list view yields false; the name itself is not validated here.
            if (itemName.Length < 0 || listView == null) return false;
            try
            {
                // Image index 1 marks a name already present in the stored Groups, and 0 marks any
                // other name.
                listView.Items.AddRange(new[] { new ListViewItem(itemName) { ImageIndex = (Groups.Contains(itemName)) ? 1 : 0 } });
                return true;
            }
            catch (Exception ex)
            {
                // Failures are logged through FrmModeSel's logger and reported as false instead of
                // being rethrown.
                FrmModeSel.log.Error(ex.Message);
                return false;
            }
        }

        private void LoadSpecifiedUI()
        {
            // OU mode fills the body with the checkable tree and hides the two-list panel; every
            // other mode does the reverse and hides the multiple-group checkbox.
            switch (FrmModeSel.ImportMode_)
            {
                case ImportModes.OuMode:
                    treeViewSelectedGroups.Dock = DockStyle.Fill;
                    pnlNotOuMode.Visible = false;
                    // The checkbox visibility comes from the decoded registration. A professional
                    // registration hides it; otherwise it shows only when EnableMultipleGroup is
                    // "Y". With no registration info it keeps its designer default.
                    string regCode = OptionBLL.GetRegInfo().RegCode;
                    RegInfo reginfo = Utility.GetRegInfo(regCode);
                    if (reginfo != null)
                    {
                        if (reginfo.IsProfessional == "Y")
                        {
                            chkMultipleGroup.Visible = false;
                        }
                        else
                        {
                            chkMultipleGroup.Visible = reginfo.EnableMultipleGroup == "Y";
                        }
                    }
                    blnIsOuModeOrNot = true;
                    break;

                // NT-group and mixed modes share the list layout with the default case.
                case ImportModes.NtGroupMode:
                case ImportModes.MixMode:
                    pnlNotOuMode.Dock = DockStyle.Fill;
                    treeViewSelectedGroups.Visible = false;
                    blnIsOuModeOrNot = false;
                    chkMultipleGroup.Visible = false;
                    break;

                default:
                    pnlNotOuMode.Dock = DockStyle.Fill;
                    treeViewSelectedGroups.Visible = false;
                    blnIsOuModeOrNot = false;
                    chkMultipleGroup.Visible = false;
                    break;
            }

            // Any culture code other than 1028 or 2052 falls back to the English strings.
            switch (Program.cultureCode)
            {
                //1028:chinese hant
                case 1028:
                    label1.Text = Resources.FrmTitleTxtCht;
                    Text = Resources.FrmTitleTxtCht;
                    BtnExit.Text = Resources.BtnExitWizardCht;
                    this.GroupSelPrevious.Text = Resources.BtnLastStepCht;
                    this.GroupSelNext.Text = Resources.BtnNextStepCht;
                    LvUnselected.Columns[0].Text = Resources.LstViewCollumnNameCht;
                    LvSelected.Columns[0].Text = Resources.LstViewCollumnNameCht;
                    break;

                //2052:chinese hans
                case 2052:
                    label1.Text = Resources.FrmTitleTxtChs;
                    Text = Resources.FrmTitleTxtChs;
                    BtnExit.Text = Resources.BtnExitWizardChs;
                    GroupSelPrevious.Text = Resources.BtnLastStepChs;
                    GroupSelNext.Text = Resources.BtnNextStepChs;
                    LvUnselected.Columns[0].Text = Resources.LstViewCollumnNameChs;
                    LvSelected.Columns[0].Text = Resources.LstViewCollumnNameChs;
                    break;

                //1033:english
                default:
                    label1.Text = Resources.FrmTitleTxtEng;
                    Text = Resources.FrmTitleTxtEng;
                    BtnExit.Text = Resources.BtnExitWizardEng;
                    GroupSelPrevious.Text = Resources.BtnLastStepEng;
                    GroupSelNext.Text = Resources.BtnNextStepEng;
                    LvUnselected.Columns[0].Text = Resources.LstViewCollumnNameEng;
                    LvSelected.Columns[0].Text = Resources.LstViewCollumnNameEng;
                    break;
            }
        }

        /// <summary>
        /// Sets the window icon, not a background color: SysConfig binds the header picture, and
        /// its product name selects one of the embedded bitmaps.
        /// </summary>
        private void SetBackgroupColorOfForm()
        {
            SysConfig sys = new SysConfig();
            sys.BindImage(this.pictureBox1);
            Bitmap bImg = null;
            string ProName = sys.ProductName;
            // Unknown product names fall back to the same bitmap as the first case.
            switch (ProName)
            {
                case "PrintUsage":
                    bImg = Properties.Resources.PrintUsage;
                    break;

                case "BelveDor":
                    bImg = Properties.Resources.BelveDor;
                    break;

                case "Solvimex":
                    bImg = Properties.Resources.Solvimex;
                    break;

                case "e-Bridge Print Manager":
                    bImg = Properties.Resources.Solvimex;
                    break;

                case "PrintUsagePro":
                    bImg = Properties.Resources.PrintUsage;
                    break;

                case "FORMULA 1":
                    bImg = Properties.Resources.UDS;
                    break;

                case "SafePrint":
                    bImg = Properties.Resources.SafePrint;
                    break;

                default:
                    bImg = Properties.Resources.PrintUsage;
                    break;
            }
            // GetHicon creates a native icon handle from the bitmap, and Icon.FromHandle wraps it
            // as the form icon.
            Icon = Icon.FromHandle((bImg).GetHicon());
        }

        /// <summary>
        /// 设置树状控件中的已经选中的复值checkbox项
        /// </summary>
        /// <param name="treeView">树状控件</param>
        /// <param name="tnode">要选需要选中的节点</param>
        /// <returns>如果参数为null，返回false；正常返回true</returns>
        private bool SetSelectedUsergroupTreenodeStatus(TreeView treeView, TreeNode tnode)
        {
            // The treeView argument is only checked for null; the search itself always runs over
            // treeViewSelectedGroups. A node with a null Tag throws inside the try and ends up as
            // a logged false.
            if (tnode == null || treeView == null) return false;
            try
            {
                foreach (TreeNode node in treeViewSelectedGroups.Nodes)
                {
                    CheckLocalSavedTreeNodesFunction(node, tnode.Tag.ToString());
                }
                return true;
            }
            catch (Exception ex)
            {
                FrmModeSel.log.Error(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Sets every node whose tag equals the given tag to checked.
        /// </summary>
        /// <param name="strNodetag">node tag, e.g. Group1\\BJ</param>
        private void SetLocalSavedTreeNodesCheckedStatus(string strNodetag)
        {
            // Null or empty tags are ignored, so an empty stored name never checks anything.
            if (string.IsNullOrEmpty(strNodetag)) return;
            foreach (TreeNode node in treeViewSelectedGroups.Nodes)
            {
                CheckLocalSavedTreeNodesFunction(node, strNodetag);
            }
        }

        //When Ou and subdomain or domain node tag is equation all nodes tag sets to checked
        private void CheckLocalSavedTreeNodesFunction(TreeNode checknode, string strNodetag)
        {
            // Depth-first search; once a node matches, its own subtree is not searched further,
            // but other branches are, so every separate node with the same tag is checked.
            if (checknode.Tag.ToString() == strNodetag)
            {
                // A programmatic check raises AfterCheck with TreeViewAction.Unknown. The handler
                // then rebuilds GroupSelected without cascading the check down to the children.
                checknode.Checked = true;
                ExpandParentnodeByItsChildnode(checknode);
                if (checknode.Nodes.Count > 0)
                {
                    // A matched node with children is expanded as well, so its sub-OUs are visible
                    // under it.
                    checknode.Expand();
                }
                return;
            }
            else
            {
                // Visit each node recursively.
                foreach (TreeNode childnode in checknode.Nodes)
                {
                    CheckLocalSavedTreeNodesFunction(childnode, strNodetag);
                }
            }
        }

        /// <summary>
        /// 往上回溯父节点直到根节点 设置树状控件中的已经展开
        /// </summary>
        /// <param name="node"></param>
        private void ExpandParentnodeByItsChildnode(TreeNode node)
        {
            // Walks up to the root, expanding each ancestor. For C under B under A it expands B,
            // then A, then expands A once more when it finds A has no parent.
            if (node.Parent != null)
            {
                node.Parent.Expand();
                ExpandParentnodeByItsChildnode(node.Parent);
            }
            else
            {
                node.Expand();
                return;
            }
        }

        private void app_Idle(object sender, EventArgs e)
        {
            // Idle fires repeatedly, so the handler unsubscribes first to start the worker only
            // once.
            Application.Idle -= app_Idle;
            ThShowLabel = new Thread(LoadInformation);
            ThShowLabel.Start();
        }

        private void LoadInformation()
        {
            // May run on the worker thread; every control access below goes through a helper that
            // marshals to the UI thread when needed.
            switch (Program.cultureCode)
            {
                //1028:chinese hant
                case 1028:
                    SetText(Resources.LoadingGroupLangCht);
                    SetLblDescripstion0Text(Resources.LblDescriptionCommentCht);
                    SetCheckboxText(Resources.InvokeMultipleGroupCht);
                    break;

                //2052:chinese hans
                case 2052:
                    SetText(Resources.LoadingGroupLangChs);
                    SetLblDescripstion0Text(Resources.LblDescriptionCommentChs);
                    SetCheckboxText(Resources.InvokeMultipleGroupChs);
                    break;

                //1033:english
                default:
                    SetText(Resources.LoadingGroupLangEng);
                    SetLblDescripstion0Text(Resources.LblDescriptionCommentEng);
                    SetCheckboxText(Resources.InvokeMultipleGroupEng);
                    break;
            }

            // Next stays disabled while loading, so the user cannot move on with a half-filled
            // tree or list.
            this.EnableButton(false);

            // Modes outside these three load nothing, and the page is left with empty controls.
            switch (FrmModeSel.ImportMode_)
            {
                case ImportModes.OuMode:
                    GetOuInfo();
                    break;

                case ImportModes.NtGroupMode:
                    GetNtGroupInfo();
                    break;

                case ImportModes.MixMode:
                    GetMixGroupInfo();
                    break;
            }
            if (blnIsOuModeOrNot)
            {
                // In OU mode, GroupSelected has already been rebuilt by the AfterCheck events
                // raised when SelTreeviewCtrl re-checked the saved nodes, so its count tells
                // whether anything is selected.
                if (GroupSelected.Count < 1)
                {
                    this.EnableButton(false);
                    return;
                }
                this.EnableButton(true);
            }
            else
            {
                CheckNotOUModeBtnNextStatus();
            }
        }

        private void CheckNotOUModeBtnNextStatus()
        {
            // Non-OU modes enable Next only while at least one item sits in the selected list; the
            // move buttons call this after every transfer.
            if (LvSelected.Items.Count < 1)
            {
                this.EnableButton(false);
                return;
            }
            this.EnableButton(true);
        }

        private bool GetMixGroupInfo()
        {
            // OU names are loaded first. GetNtGroupInfo keeps them in mixed mode and pushes only
            // its own new names to the lists; the result of this call is not checked.
            GetMixGroupInfoOUInfo();
            GetNtGroupInfo();
            return true;
        }

        private bool GetMixGroupInfoOUInfo()
        {
            GetUserInfo glu = new GetUserInfo();
            // The flat OU list is used here rather than a tree: each name goes to one of the two
            // list views, and the label shows each name as it is loaded.
            GroupInfoLoad = glu.GetOuList();
            if (GroupInfoLoad == null || GroupInfoLoad.Count < 1)
            {
                // With no OU names the method stops before the success text, but GetMixGroupInfo
                // still goes on to load the NT groups.
                return false;
            }

            foreach (string s in GroupInfoLoad)
            {
                SetText(s);
                SelListviewCtrl(s);
            }
            if (Program.cultureCode == 1028)
            {
                SetText(Resources.LoadOuSucessLangCht);
            }
            else if (Program.cultureCode == 2052)
            {
                SetText(Resources.LoadOuSucessLangChs);
            }
            else
            {
                SetText(Resources.LoadOuSucessLangEng);
            }
            return true;
        }

        //for multiple thread
        private void EnableButton(bool bEnable)
        {
            // Invoke is synchronous, so a worker thread waits until the button state has been
            // applied on the UI thread.
            if (GroupSelNext.InvokeRequired)
            {
                enableBtnNext enaleBtnNextDele = EnableButton;
                Invoke(enaleBtnNextDele, new object[] { bEnable });
            }
            else
            {
                GroupSelNext.Enabled = bEnable;
            }
        }

        private void SelTreeviewCtrl(List<TreeNode> tnodeLst)
        {
            if (treeViewSelectedGroups.InvokeRequired)
            {
                // The node list is handed to the UI thread as a whole, because nodes may only be
                // added to the TreeView on the thread that created it.
                AddItemToSelList stpdel = SelTreeviewCtrl;
                Invoke(stpdel, new object[] { tnodeLst });
            }
            else
            {
                foreach (TreeNode tnode in tnodeLst)
                {
                    treeViewSelectedGroups.Nodes.Add(tnode);
                }
                // Checking saved names after the nodes are in place raises AfterCheck for each
                // match. That fills GroupSelected before LoadInformation tests its count.
                foreach (string str in Groups)
                {
                    SetLocalSavedTreeNodesCheckedStatus(str);
                }
            }
        }

        private void treeViewUnselected_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Only user clicks or key presses cascade. Changes made by code arrive as Unknown, so
            // the cascade's own Checked assignments do not cascade again.
            if (e.Action != TreeViewAction.Unknown)
            {
                UpdateCheckStatus(e);
            }

            // The selection is rebuilt from scratch on every check change, so GroupSelected always
            // mirrors the tree's current checks.
            SelectedGroupNodes.Clear();
            GroupSelected.Clear();
            foreach (TreeNode node in treeViewSelectedGroups.Nodes)
            {
                CollectSelectedGroupNodes(node);
            }
            if (GroupSelected.Count < 1)
            {
                EnableButton(false);
                return;
            }
            EnableButton(true);
        }

        private void UpdateCheckStatus(TreeViewEventArgs e)
        {
            // Children are updated first so that the parent check below sees the subtree's new
            // state.
            CheckAllChildNodes(e.Node);
            UpdateAllParentNodes(e.Node);
        }

        /// <summary>
        /// Updates all parent tree nodes when all of the child tree nodes have the same check box state.
        /// </summary>
        /// <param name="treeNode"></param>
        private void UpdateAllParentNodes(TreeNode treeNode)
        {
            TreeNode parentNode = treeNode.Parent;
            if (parentNode != null)
            {
                // Unchecking a child clears a checked parent and continues upward. Checking a
                // child checks the parent only when all of its children are checked: with children
                // A and B, checking A alone leaves the parent clear, and then checking B checks
                // it.
                if (parentNode.Checked == true && treeNode.Checked == false)
                {
                    parentNode.Checked = false;
                    //Recursive for all parent nodes.
                    UpdateAllParentNodes(parentNode);
                }
                else if (parentNode.Checked == false && treeNode.Checked == true)
                {
                    bool bIfAllChildNode = true;
                    foreach (TreeNode node in parentNode.Nodes)
                    {
                        if (node.Checked == false)
                        {
                            bIfAllChildNode = false;
                            break;
                        }
                    }
                    if (bIfAllChildNode == true)
                    {
                        // This programmatic change raises AfterCheck as Unknown, so it does not
                        // push the parent's state back down to its other children.
                        parentNode.Checked = true;
                        //Recursive for all parent nodes.
                        UpdateAllParentNodes(parentNode);
                    }
                }
            }
        }

        /// <summary>
        /// Updates all child tree nodes recursively.
        /// </summary>
        /// <param name="treeNode"></param>
        private void CheckAllChildNodes(TreeNode treeNode)
        {
            foreach (TreeNode node in treeNode.Nodes)
            {
                // The whole subtree copies the clicked node's state, whether it was checked or
                // unchecked.
                node.Checked = treeNode.Checked;
                // If the current node has child nodes, call the CheckAllChildsNodes method recursively.
                if (node.Nodes.Count > 0)
                {
                    CheckAllChildNodes(node);
                }
            }
        }

        private void SetText(string text)
        {
            // InvokeRequired required compares the thread ID of the
            // calling thread to the thread ID of the creating thread.
            // If these threads are different, it returns true.
            if (this.LoadLabel.InvokeRequired)
            {
                // Invoke blocks the worker until the UI thread has set the text, so status
                // messages appear in order.
                setTextCallBack stcb = SetText;
                this.Invoke(stcb, new object[] { text });
            }
            else
            {
                this.LoadLabel.Text = text;
            }
        }

        private void SetCheckboxText(string text)
        {
            // InvokeRequired required compares the thread ID of the
            // calling thread to the thread ID of the creating thread.
            // If these threads are different, it returns true.
            if (this.chkMultipleGroup.InvokeRequired)
            {
                setTextCallBack stcb = SetCheckboxText;
                this.Invoke(stcb, new object[] { text });
            }
            else
            {
                this.chkMultipleGroup.Text = text;
            }
        }

        private void SetLblDescripstion0Text(string text)
        {
            // InvokeRequired required compares the thread ID of the
            // calling thread to the thread ID of the creating thread.
            // If these threads are different, it returns true.
            if (this.lblDescripstion0.InvokeRequired)
            {
                setTextCallBack stcb = SetLblDescripstion0Text;
                this.Invoke(stcb, new object[] { text });
            }
            else
            {
                this.lblDescripstion0.Text = text;
            }
        }

        /// <summary>
        /// 加载组织、或子组织用户
        /// </summary>
        private bool GetOuInfo()
        {
            // The list is reset on every OU load, then replaced by the OU list from the current
            // domain, which may be null.
            if (GroupInfoLoad == null) GroupInfoLoad = new List<string>();
            GroupInfoLoad.Clear();

            GetUserInfo glu = new GetUserInfo();

            GroupInfoLoad = glu.GetOuList();

            string[] strSubDomianLst;
            DirectoryEntry root;
            // Subdomain names are separated by semicolons, and blank entries are skipped, so
            // "x;;y;" yields two lookups. Each subdomain that binds has its OUs appended to
            // GroupInfoLoad.
            if (FrmModeSel.IsImportSubdomainData)
            {
                strSubDomianLst = FrmModeSel.SubdomainName.Trim().Split(new char[] { ';' });
                foreach (string sebdomainname in strSubDomianLst)
                {
                    if (!string.IsNullOrEmpty(sebdomainname) &&
                        IsConnected(sebdomainname.Trim(), FrmModeSel.DomainUsrname.Trim(), FrmModeSel.DomainUsrpwd.Trim(), out root))
                    {
                        if (GroupInfoLoad == null)
                        {
                            GroupInfoLoad = new List<string>();
                            // Keeps the text after the first '=' in the root name, so "DC=x"
                            // becomes "x". A name without '=' is kept whole, because IndexOf
                            // returns -1.
                            string pDominName = root.Name.Substring(root.Name.IndexOf("=") + 1, root.Name.Length - root.Name.IndexOf("=") - 1);
                            glu.LoadOu(root, "", ref GroupInfoLoad, pDominName);
                        }
                        else
                        {
                            string pDominName = root.Name.Substring(root.Name.IndexOf("=") + 1, root.Name.Length - root.Name.IndexOf("=") - 1);
                            List<string> gil = new List<string>();
                            glu.LoadOu(root, "", ref gil, pDominName);
                            GroupInfoLoad.AddRange(gil);
                        }
                    }
                }
            }

            // With no OU names from any domain, the tree is not built at all and the method
            // reports false.
            if (GroupInfoLoad == null || GroupInfoLoad.Count < 1)
            {
                return false;
            }

            List<TreeNode> ouTnodesLst = new List<TreeNode>();
            //加入域组织
            DirectoryEntry root1;
            // The domain becomes a root node labelled without its "XX=" prefix, and its OUs are
            // nested beneath it.
            DirectoryEntry domainRoor = glu.GetOuDomainInfo();
            if (domainRoor != null)
            {
                var domainNode = new TreeNode();
                domainNode.Text = domainRoor.Name.Remove(0, domainRoor.Name.IndexOf("=") + 1);
                domainNode.Tag = SaveNodeTagAsGroupName(domainRoor.Name);
                LoadOuRootGroups.Add(domainRoor.Name);
                ouTnodesLst.Add(domainNode);
                LoadOuToBuildTreeView(domainRoor, domainRoor.Name, domainNode, ref ouTnodesLst);
            }
            else
            {
                // With no domain entry, the call receives null; the child enumeration then fails
                // inside LoadOuToBuildTreeView's try, which logs it, and no nodes are added.
                LoadOuToBuildTreeView(domainRoor, "", null, ref ouTnodesLst);
            }

            // A second pass over the subdomains adds one root node per reachable subdomain, in the
            // same way as the main domain, for the tree display.
            if (FrmModeSel.IsImportSubdomainData)
            {
                strSubDomianLst = FrmModeSel.SubdomainName.Trim().Split(new char[] { ';' });
                foreach (string sebdomainname in strSubDomianLst)
                {
                    if (!string.IsNullOrEmpty(sebdomainname))
                    {
                        root1 = glu.GetOuDomainInfoByInputInfo(sebdomainname.Trim(), FrmModeSel.DomainUsrname.Trim(), FrmModeSel.DomainUsrpwd.Trim());
                        if (root1 != null)
                        {
                            var subDomainNode = new TreeNode();
                            subDomainNode.Text = root1.Name.Remove(0, root1.Name.IndexOf("=") + 1);
                            subDomainNode.Tag = SaveNodeTagAsGroupName(root1.Name);
                            LoadOuRootGroups.Add(root1.Name);
                            ouTnodesLst.Add(subDomainNode);
                            LoadOuToBuildTreeView(root1, root1.Name, subDomainNode, ref ouTnodesLst);
                        }
                    }
                }
            }

            // All nodes are built off-screen on this thread and only added to the TreeView in one
            // marshalled call.
            SelTreeviewCtrl(ouTnodesLst);
            if (Program.cultureCode == 1028)
            {
                SetText(Resources.LoadOuSucessLangCht);
            }
            else if (Program.cultureCode == 2052)
            {
                SetText(Resources.LoadOuSucessLangChs);
            }
            else
            {
                SetText(Resources.LoadOuSucessLangEng);
            }
            return true;
        }

        /// <summary>
        /// 判断域名是否存在
        /// </summary>
        /// <param name="domainName">域名称</param>
        /// <param name="userName">该域登录用户名</param>
        /// <param name="userPwd">该域登录用户密码</param>
        /// <param name="domain">返回域内信息，即root</param>
        /// <returns>返回true表示该域存在，否则该域不存在</returns>
        private bool IsConnected(string domainName, string userName, string userPwd, out DirectoryEntry domain)
        {
            // The out entry is created before the try, so callers receive a non-null object even
            // when the bind fails.
            domain = new DirectoryEntry();
            try
            {
                domain.Path = string.Format(@"LDAP://{0}", domainName);
                domain.Username = userName;
                domain.Password = userPwd;
                domain.AuthenticationType = AuthenticationTypes.Secure;
                // RefreshCache forces the bind with the given credentials, so an unreachable
                // domain or a bad login throws here and is caught.
                domain.RefreshCache();
                return true;
            }
            catch (Exception ex)
            {
                // A failure is shown to the user as a warning and reported as false, and that
                // subdomain is skipped.
                MessageBox.Show(string.Format("DomainName:{0}, [IsConnected Method]Error Msg：" + ex.Message, domainName), Text, MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
            }
            return false;
        }

        /// <summary>
        /// 加载OU组织用户
        /// </summary>
        /// <param name="entry"></param>
        /// <param name="parentName"></param>
        /// <param name="parentNode"></param>
        /// <param name="ouTnodesLst"></param>
        private void LoadOuToBuildTreeView(DirectoryEntry entry, string parentName, TreeNode parentNode, ref List<TreeNode> ouTnodesLst)
        {
            try
            {
                foreach (DirectoryEntry child in entry.Children)
                {
                    // Only organizational units become nodes; other child objects such as users or
                    // groups are not added.
                    if (child.SchemaClassName == "organizationalUnit")
                    {
                        // The key is built as a path from the OU up to the root: child "OU=BJ"
                        // under parent "OU=Group1" gives "OU=BJ,OU=Group1". A top-level OU without
                        // a parent uses only its own name.
                        string key = string.IsNullOrEmpty(parentName) ? child.Name : String.Format("{0},{1}", child.Name, parentName);
                        LoadOuRootGroups.Add(key);
                        var node = new TreeNode(child.Name.Remove(0, child.Name.IndexOf("=") + 1)) { Tag = SaveNodeTagAsGroupName(key) };
                        if (parentNode == null)
                        {
                            // Without a parent node, the OU is added to the returned list as a
                            // tree root.
                            ouTnodesLst.Add(node);
                        }
                        else
                        {
                            parentNode.Nodes.Add(node);
                        }

                        LoadOuToBuildTreeView(child, key, node, ref ouTnodesLst);
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception ends the walk over the remaining siblings at this level and is
                // logged with the entry and parent names.
                log.ErrorFormat(ex.Message + @"LoadOuToBuildTreeView method throw exception, its parametes:{0},{1}.", entry == null ? "" : entry.Name, parentName);
            }
        }

        /// <summary> 把节点路径中各级名称用\\连接后作为TreeNode的Tag保存，方便备份还原终端用户组数据 </summary>
        /// <param name="strTagtxt">OU=BJ,OU=Group1 形式的路径</param>
        /// <returns>Group1\\BJ 形式的组名</returns>
        private string SaveNodeTagAsGroupName(string strTagtxt)
        {
            string strResult = "";
            // Trace for "OU=BJ,OU=Group1": the split gives ["OU","BJ,OU","Group1"], the loop
            // builds "\BJ\\" by keeping each part up to its comma, and the last part is prepended
            // below. Trimming then gives "Group1\BJ".
            string[] parentlst = strTagtxt.Split(new char[] { '=' });
            foreach (string part in parentlst)
            {
                // A part with no comma, or with a comma at index 0, contributes an empty name,
                // which leaves only a separator.
                strResult = part.Remove(part.IndexOf(',') > 0 ? part.IndexOf(',') : 0) + "\\" + strResult;
            }
            if (parentlst.Length >= 1)
            {
                // The last split part is the top-level name and has no trailing ",XX", so it is
                // added whole at the front.
                strResult = parentlst[parentlst.Length - 1] + strResult;
            }
            // Trimming removes the separators left by the empty segments; "DC=corp" alone ends up
            // as "corp".
            strResult = strResult.TrimEnd(new[] { '\\' });
            strResult = strResult.TrimStart(new[] { '\\' });
            return strResult;
        }

        /// <summary>
        /// 加载本地域用户组列表
        /// </summary>
        private bool GetNtGroupInfo()
        {
            if (GroupInfoLoad == null) GroupInfoLoad = new List<string>();
            // Mixed mode keeps the OU names loaded just before; the other modes start from an
            // empty list.
            if (FrmModeSel.ImportMode_ != ImportModes.MixMode)
            {
                GroupInfoLoad.Clear();
            }
            // Only names appended after this index are pushed to the lists: after 3 OU names and 5
            // NT groups, the loop skips 3 and shows 5.
            int firstNew = GroupInfoLoad.Count;
            GetUserInfo glu = new GetUserInfo();
            List<string> localUserGroupLst = glu.GetNtGroupList();
            if (localUserGroupLst != null && localUserGroupLst.Count > 0)
            {
                GroupInfoLoad.AddRange(localUserGroupLst);
            }

            // False only when neither the OU names nor the local groups produced anything.
            if (GroupInfoLoad == null || GroupInfoLoad.Count < 1)
            {
                return false;
            }

            foreach (string s in GroupInfoLoad.Skip(firstNew))
            {
                SetText(s);
                SelListviewCtrl(s);
            }
            if (Program.cultureCode == 1028)
            {
                SetText(Resources.LoadNtSucessLangCht);
            }
            else if (Program.cultureCode == 2052)
            {
                SetText(Resources.LoadNtSucessLangChs);
            }
            else
            {
                SetText(Resources.LoadNtSucessLangEng);
            }
            return true;
        }

        //for multiple thread.
        private void SelListviewCtrl(string str)
        {
            if (LvSelected.InvokeRequired)
            {
                AddItemToSelListView stpdel = SelListviewCtrl;
                Invoke(stpdel, new object[] { str });
            }
            else
            {
                // A name already stored in Groups starts on the selected side; every other name
                // starts on the unselected side.
                if (Groups.Contains(str))
                {
                    AddItemToListView(LvSelected, str);
                }
                else
                {
                    AddItemToListView(LvUnselected, str);
                }
            }
        }

        private void BtnExit_Click(object sender, EventArgs e)
        {
            // FormCloseHandle also routes here, so the worker is aborted however the form closes.
            if (this.ThShowLabel != null)
            {
                ThShowLabel.Abort();
            }
            Close();
        }

        private void GroupSelPrevious_Click(object sender, EventArgs e)
        {
            // Going back discards this page's selections, so the next forward visit starts a fresh
            // background load instead of a restore.
            if (blnIsOuModeOrNot)
            {
                SelectedGroupNodes.Clear();
                GroupSelected.Clear();
            }
            else
            {
                GroupUnSelected.Clear();
                GroupSelected.Clear();
            }
            this.Hide();
            FrmModeSel.FrmLocation_ = Location;
            FrmImportSet FrmImportSet = new FrmImportSet();
            // The previous page is shown modally; this form closes only after that dialog returns.
            FrmImportSet.ShowDialog();
            Close();
        }

        private void GroupSelNext_Click(object sender, EventArgs e)
        {
            if (blnIsOuModeOrNot)
            {
                // The selection is rebuilt from the tree's current checks rather than trusted from
                // the AfterCheck updates.
                SelectedGroupNodes.Clear();
                GroupSelected.Clear();
                try
                {
                    if (this.ThShowLabel != null)
                    {
                        ThShowLabel.Abort();
                    }
                    foreach (TreeNode node in treeViewSelectedGroups.Nodes)
                    {
                        CollectSelectedGroupNodes(node);
                    }
                    if (GroupSelected.Count < 0)
                    {
                        return;
                    }
                    BlnIsEnableMultiGroup = chkMultipleGroup.Checked;
                    // From now on, a return to this page restores the checkbox from
                    // BlnIsEnableMultiGroup instead of the stored option.
                    blnIsLoadFromModeSel = false;
                    this.Hide();

                    // "Domain Users", if selected, is moved to the end of the list.
                    if (GroupSelected.Contains("Domain Users"))
                    {
                        GroupSelected.Remove("Domain Users");
                        GroupSelected.Add("Domain Users");
                    }
                    FrmModeSel.FrmLocation_ = Location;
                    FrmGroupSelSecond FrmGroupSelSecond = new FrmGroupSelSecond();
                    // Clearing detaches the nodes held in SelectedGroupNodes from this tree; a
                    // TreeNode can belong to only one TreeView at a time.
                    treeViewSelectedGroups.Nodes.Clear();
                    FrmGroupSelSecond.ShowDialog();
                    Close();
                }
                catch (Exception ex)
                {
                    FrmModeSel.log.Error(ex.Message);
                }
            }
            else
            {
                GroupSelected.Clear();
                GroupUnSelected.Clear();
                try
                {
                    if (this.ThShowLabel != null)
                    {
                        ThShowLabel.Abort();
                    }
                    foreach (ListViewItem item in LvSelected.Items)
                    {
                        // Duplicate selected names are kept once; unselected names are copied as
                        // they are.
                        if (!GroupSelected.Contains(item.SubItems[0].Text))
                        {
                            GroupSelected.Add(item.SubItems[0].Text);
                        }
                    }
                    foreach (ListViewItem item in LvUnselected.Items)
                    {
                        GroupUnSelected.Add(item.SubItems[0].Text);
                    }
                    this.Hide();
                    // Both lists are sorted, and "Domain Users" is moved to the end after the
                    // sort, so it stays last.
                    GroupSelected.Sort();
                    if (GroupSelected.Contains("Domain Users"))
                    {
                        GroupSelected.Remove("Domain Users");
                        GroupSelected.Add("Domain Users");
                    }
                    GroupUnSelected.Sort();
                    FrmModeSel.FrmLocation_ = Location;
                    FrmUserSel FrmUserSel = new FrmUserSel();
                    FrmUserSel.ShowDialog();
                    Close();
                }
                catch (Exception ex)
                {
                    FrmModeSel.log.Error(ex.Message);
                }
            }
        }

        private void CollectSelectedGroupNodes(TreeNode node)
        {
            // A checked node is taken as a whole and its descendants are not visited, so with A
            // checked over checked B and C only A's tag is recorded.
            if (node.Checked == true)
            {
                SelectedGroupNodes.Add(node);
                GroupSelected.Add(node.Tag.ToString());
            }
            else
            {
                // Visit each node recursively.
                foreach (TreeNode node1 in node.Nodes)
                {
                    CollectSelectedGroupNodes(node1);
                }
            }
        }

        private void FormCloseHandle(object sender, FormClosedEventArgs e)
        {
            BtnExit_Click(sender, e);
        }

        private void BtnMvToRight_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in LvUnselected.SelectedItems)
            {
                LvUnselected.Items.Remove(item);
                LvSelected.Items.Add(item);
            }
            // Both selections are cleared after the move, so moved items do not stay highlighted
            // in the other list.
            LvUnselected.SelectedItems.Clear();
            LvSelected.SelectedItems.Clear();
            CheckNotOUModeBtnNextStatus();
        }

        private void BtnMvAllToRight_Click(object sender, EventArgs e)
        {
            // Moves every unselected item to the right; the Next state is then refreshed from the
            // new count.
            foreach (ListViewItem item in LvUnselected.Items)
            {
                LvUnselected.Items.Remove(item);
                LvSelected.Items.Add(item);
            }
            CheckNotOUModeBtnNextStatus();
        }

        private void BtnMvAllToLeft_Click(object sender, EventArgs e)
        {
            // Returns every selected item to the left list, which leaves Next disabled.
            foreach (ListViewItem item in LvSelected.Items)
            {
                LvSelected.Items.Remove(item);
                LvUnselected.Items.Add(item);
            }
            CheckNotOUModeBtnNextStatus();
        }

        private void BtnMvToLeft_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in LvSelected.SelectedItems)
            {
                LvSelected.Items.Remove(item);
                LvUnselected.Items.Add(item);
            }
            LvSelected.SelectedItems.Clear();
            LvUnselected.SelectedItems.Clear();
            CheckNotOUModeBtnNextStatus();
        }

        private void SortColumnclick(object sender, ColumnClickEventArgs e)
        {
            try
            {
                // Any state other than Ascending, including the initial None, switches to
                // Ascending, so the first click sorts A to Z.
                if (LvUnselected.Sorting == SortOrder.Ascending)
                {
                    LvUnselected.Sorting = SortOrder.Descending;
                }
                else
                {
                    LvUnselected.Sorting = SortOrder.Ascending;
                }
            }
            catch (Exception ex)
            {
                FrmModeSel.log.Error(ex.Message);
            }
        }

        private void LvSelectColumnClick(object sender, ColumnClickEventArgs e)
        {
            try
            {
                // Same toggle for the selected list, written as a single conditional.
                LvSelected.Sorting = LvSelected.Sorting == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
            }
            catch (Exception ex)
            {
                FrmModeSel.log.Error(ex.Message);
            }
        }
    }

    #endregion Methods
}

/*
 * Shows the OU nodes picked on the previous step in a check-box tree, lets the operator untick
 * units together with their sub-units, and gathers the tags of the ticked ones into the static
 * AllGroupsSelected before opening FrmUserSel. The TreeNode objects themselves are shared with the
 * neighbouring steps. On load, listed user nodes are removed from them and they are attached to
 * this tree. They are detached again with Nodes.Clear before another step opens. The window
 * position travels between steps through FrmModeSel.FrmLocation_.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using VelveTia.UserInfoImport.Properties;

namespace VelveTia.UserInfoImport
{
    /// <summary>
    /// OU-mode step between FrmGroupSel and FrmUserSel: shows the chosen OU branches
    /// (FrmGroupSel.SelectedGroupNodes) so sub-units can still be unticked, and hands the tags of all
    /// ticked units on in AllGroupsSelected.
    /// </summary>
    public class FrmGroupSelSecond : Form
    {
        /// <summary>
        /// Tags ("domain\OU\SubOU") of every ticked unit, parents before children.
        /// </summary>
        public static List<string> AllGroupsSelected = new List<string>();

        /// <summary>
        /// User leaves FrmUserSel added to the shared group nodes; removed again on load.
        /// </summary>
        public List<TreeNode> DelUserTvnodes = new List<TreeNode>();

        private readonly MyTreeView tvGroups = new MyTreeView();
        private readonly Button BtnPrevious = new Button();
        private readonly Button BtnNext = new Button();
        private readonly Button BtnExit = new Button();

        public FrmGroupSelSecond()
        {
            ClientSize = new Size(560, 435);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            tvGroups.SetBounds(12, 12, 536, 370);
            tvGroups.CheckBoxes = true;
            tvGroups.DrawMode = TreeViewDrawMode.OwnerDrawText;
            BtnPrevious.SetBounds(270, 395, 85, 28);
            BtnNext.SetBounds(365, 395, 85, 28);
            BtnExit.SetBounds(460, 395, 85, 28);
            BtnPrevious.Click += BtnPrevious_Click;
            BtnNext.Click += BtnNext_Click;
            BtnExit.Click += (sender, e) => Close();
            tvGroups.AfterCheck += (sender, e) =>
            {
                // A unit ticked or unticked by the operator takes its sub-units with it.
                if (e.Action != TreeViewAction.Unknown)
                {
                    // CheckAll already walks the whole subtree, and its own Checked assignments
                    // raise AfterCheck with Action Unknown, which the guard above ignores so each
                    // node is not walked again.
                    CheckAll(e.Node.Nodes, e.Node.Checked);
                }
            };
            Controls.AddRange(new Control[] { tvGroups, BtnPrevious, BtnNext, BtnExit });
            Load += FrmGroupSelSecond_Load;
        }

        private void FrmGroupSelSecond_Load(object sender, EventArgs e)
        {
            // Takes the position the previous step stored, so consecutive wizard windows open in
            // the same place.
            Location = FrmModeSel.FrmLocation_;
            // Any culture code other than the two Chinese ones gets the English texts.
            switch (Program.cultureCode)
            {
                case 1028:
                    Text = Resources.FrmTitleTxtCht;
                    BtnPrevious.Text = Resources.BtnLastStepCht;
                    BtnNext.Text = Resources.BtnNextStepCht;
                    BtnExit.Text = Resources.BtnExitWizardCht;
                    break;
                case 2052:
                    Text = Resources.FrmTitleTxtChs;
                    BtnPrevious.Text = Resources.BtnLastStepChs;
                    BtnNext.Text = Resources.BtnNextStepChs;
                    BtnExit.Text = Resources.BtnExitWizardChs;
                    break;
                default:
                    Text = Resources.FrmTitleTxtEng;
                    BtnPrevious.Text = Resources.BtnLastStepEng;
                    BtnNext.Text = Resources.BtnNextStepEng;
                    BtnExit.Text = Resources.BtnExitWizardEng;
                    break;
            }
            // On a fresh instance this list is empty, so nothing is removed unless the caller
            // fills it before the form loads; Remove detaches each node from its parent group
            // node.
            foreach (TreeNode userNode in DelUserTvnodes)
            {
                userNode.Remove();
            }
            // The node objects themselves are attached, not copies, so their check states and Tag
            // values come along unchanged.
            foreach (TreeNode node in FrmGroupSel.SelectedGroupNodes)
            {
                tvGroups.Nodes.Add(node);
            }
            // Expanding shows every sub-unit so it can be unticked.
            tvGroups.ExpandAll();
        }

        private void BtnNext_Click(object sender, EventArgs e)
        {
            // Emptied first because the static list survives between visits, so returning through
            // Previous and Next again does not add tags twice.
            AllGroupsSelected.Clear();
            foreach (TreeNode node in tvGroups.Nodes)
            {
                // A pre-order walk, so parents come before children: with domain\A and domain\A\B
                // ticked and domain\C not, the list becomes domain\A, domain\A\B.
                CollectCheckedNodes(node);
            }
            FrmModeSel.FrmLocation_ = Location;
            Hide();
            // The nodes move on to FrmUserSel's tree, so they leave this one first.
            tvGroups.Nodes.Clear();
            // ShowDialog blocks until FrmUserSel closes, and only then is this hidden form closed.
            new FrmUserSel().ShowDialog();
            Close();
        }

        private void BtnPrevious_Click(object sender, EventArgs e)
        {
            FrmModeSel.FrmLocation_ = Location;
            Hide();
            // As on the Next path, the shared nodes leave this tree before the earlier step opens.
            tvGroups.Nodes.Clear();
            new FrmGroupSel().ShowDialog();
            Close();
        }

        private static void CheckAll(TreeNodeCollection nodes, bool isChecked)
        {
            foreach (TreeNode node in nodes)
            {
                node.Checked = isChecked;
                CheckAll(node.Nodes, isChecked);
            }
        }

        /// <summary>
        /// Children are visited even under an unticked parent, so a ticked sub-unit is still
        /// collected; every ticked node must carry a Tag.
        /// </summary>
        private static void CollectCheckedNodes(TreeNode node)
        {
            if (node.Checked)
            {
                AllGroupsSelected.Add(node.Tag.ToString());
            }
            foreach (TreeNode child in node.Nodes)
            {
                CollectCheckedNodes(child);
            }
        }
    }
}

/*
 * Runs one step of an import wizard where the user picks how accounts are imported (by
 * organisational unit, by NT group, or mixed) and, in organisational-unit mode only, may name one
 * or more sub-domains with credentials. State passes between wizard steps through static members
 * of FrmModeSel. On load the form reads its start position, last mode, sub-domain flag and saved
 * sub-domain fields from there, and it writes them back before moving on. Next validates the
 * sub-domain fields, binds to each listed sub-domain over LDAP, stores the results, then hides
 * this form and shows FrmImportSet modally, closing itself when that dialog returns. Previous does
 * the same with a new FrmModeSel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using VelveTia.Common;
using VelveTia.Entity;
using VelveTia.UserInfoImport.Properties;
using System.DirectoryServices;

namespace VelveTia.UserInfoImport
{
	/// <summary>
	/// Summary description for FrmComputerModeCel.
	/// </summary>
	public class FrmComputerModeCel : System.Windows.Forms.Form
	{
		/// <summary>
		/// Variables
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox groupBoxModeSel;
		private System.Windows.Forms.RadioButton RadioBtnMixMode;
		private System.Windows.Forms.RadioButton RadioBtnNTMode;
		private System.Windows.Forms.RadioButton RadioBtnOUMode;
		private System.Windows.Forms.Button BtnExit;
		private System.Windows.Forms.Label frm;
		private System.Windows.Forms.Button BtnCmpSelNext;
		private System.Windows.Forms.Button BtnCmpSelPrevious;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Enabled only while the organisational-unit button is checked; toggling it shows or hides
		/// the sub-domain panel through its CheckedChanged handler.
		/// </summary>
		private System.Windows.Forms.CheckBox ChkBxIputSubdomainn;
        /// <summary>
        /// Next reads this panel's Visible state, not the check box, to decide whether sub-domain
        /// data is imported, so any path that hides the panel turns sub-domain import off.
        /// </summary>
        private System.Windows.Forms.Panel pnlSubdomain;
        private System.Windows.Forms.TextBox txtSubdomainName;
        private System.Windows.Forms.Label lblUsrpwd;
        private System.Windows.Forms.Label lblSubdomainUsrname;
        private System.Windows.Forms.Label lblSubdomainName;
        private System.Windows.Forms.Panel pnlModeselect;
        private System.Windows.Forms.Label lblSubdomainTxt;
        private System.Windows.Forms.Button btnTestSubdomain;
        /// <summary>
        /// Masked with the system password character; its trimmed text is kept in
        /// FrmModeSel.DomainUsrpwd after a successful Next.
        /// </summary>
        private System.Windows.Forms.TextBox txtDomainUsrpwd;
        private System.Windows.Forms.TextBox txtDomainUsrname;

		public FrmComputerModeCel()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// 退出
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void BtnExit_Click(object sender, System.EventArgs e)
		{
			// Closes without writing anything back to FrmModeSel, so choices made on this screen
			// are dropped.
			Close();
		}

		/// <summary>
		/// 窗体load 时
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ComputerModeCel_Load(object sender, System.EventArgs e)
		{
			//设置 窗体 位置
			this.Location = FrmModeSel.FrmLocation_;
			// Checking the organisational-unit button here raises RadioBtnOUMode_CheckedChanged
			// with Checked true. When another mode is picked that button does not change, so the
			// handler is called directly with Checked false. That handler then
			// restores or hides the sub-domain panel, so the panel state always follows the
			// restored mode.
			SetModeSel_pre();
			if (!RadioBtnOUMode.Checked)
			{
				RadioBtnOUMode_CheckedChanged(RadioBtnOUMode, EventArgs.Empty);
			}

            //设置窗体图标
            SysConfig sysCfg = new SysConfig();
            sysCfg.BindImage(this.pictureBox1);
            Bitmap bitmapIcon = null;
            // Picks the window icon by the configured product name; several names share one
            // bitmap, and any unlisted name falls to the default case.
            switch (sysCfg.ProductName)
            {
                case "PrintUsage":
                    bitmapIcon = Resources.PrintUsage;
                    break;
                case "PrintSabay":
                    bitmapIcon = Resources.PrintSabay;
                    break;
                case "Solvimex":
                    bitmapIcon = Resources.Solvimex;
                    break;
                case "e-Bridge Print Manager":
                    bitmapIcon = Resources.Solvimex;
                    break;
                case "PrintUsagePro":
                    bitmapIcon = Resources.PrintUsage;
                    break;
                case "FORMULA 1":
                    bitmapIcon = Resources.UDS;
                    break;
                case "SafePrint":
                    bitmapIcon = Resources.SafePrint;
                    break;
                default:
                    bitmapIcon = Resources.PrintUsage;
                    break;
            }
            // GetHicon creates a native icon handle from the bitmap, and Icon.FromHandle wraps it
            // for the title bar.
            this.Icon = Icon.FromHandle(bitmapIcon.GetHicon());
		}

		/// <summary>
		/// 设置上一次选中状态
		/// </summary>
		private void SetModeSel_pre()
		{
			// Restores the radio button for the mode stored by an earlier visit; a value outside
			// the three listed modes falls back to organisational-unit mode, so one button is
			// checked after this runs.
			switch (FrmModeSel.ImportMode_)
			{
				case ImportModes.NtGroupMode:
					RadioBtnNTMode.Checked  = true;
					break;
				case ImportModes.OuMode:
					RadioBtnOUMode.Checked  = true;
					break;
				case ImportModes.MixMode:
					RadioBtnMixMode.Checked  = true;
					break;
				default:
					RadioBtnOUMode.Checked  = true;
					break;
			}
		}

		/// <summary>
		/// 导入方式选择 确定
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ModeSelNext_Click(object sender, System.EventArgs e)
		{
            #region 子域部分的数据导入
            // Sub-domain import follows panel visibility, which stays on only in
            // organisational-unit mode with the check box ticked.
            if (this.pnlSubdomain.Visible)
            {
                bool flag = true;
                if (ValidationInput())
                {
                    // Entries are separated by semicolons and empty ones are skipped, so
                    // "a.local;;b.local;" binds to a.local and then b.local, each with the same
                    // user name and password.
                    string[] domainNameArray = txtSubdomainName.Text.Trim().Split(new char[] { ';' });
                    DirectoryEntry domain;
                    foreach (string domainName in domainNameArray)
                    {
                        if (!string.IsNullOrEmpty(domainName))
                        {
                            // The loop stops at the first sub-domain that fails; IsConnected has
                            // already shown the error, so nothing is saved and the form stays
                            // open.
                            if (!IsConnected(domainName.Trim(), txtDomainUsrname.Text.Trim(), txtDomainUsrpwd.Text.Trim(), out domain))
                            {
                                flag = false;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    flag = false;
                }
                if (!flag)
                {
                    return;
                }

                // Saved only after every listed sub-domain bound, so a stored name list has passed
                // the connection test with these credentials.
                FrmModeSel.IsImportSubdomainData = true;

                //创建子域，用于存储下次进入界面时的状态，临时方案
                FrmModeSel.SubdomainName = txtSubdomainName.Text.Trim();
                FrmModeSel.DomainUsrname = txtDomainUsrname.Text.Trim();
                FrmModeSel.DomainUsrpwd = txtDomainUsrpwd.Text.Trim();

            }
            else
            {
                // Clearing the saved fields here means that returning to this screen later shows
                // empty sub-domain boxes.
                FrmModeSel.IsImportSubdomainData = false;

                //创建子域，用于存储下次进入界面时的状态，临时方案
                FrmModeSel.SubdomainName = string.Empty;
                FrmModeSel.DomainUsrname = string.Empty;
                FrmModeSel.DomainUsrpwd = string.Empty;
            }
            #endregion

            // Created before the mode check; if no button were checked, none of the branches would
            // run and it would never be shown.
            FrmImportSet frm1 = new FrmImportSet();
            
            if (RadioBtnOUMode.Checked)
            {
                // The form hides first and sets ImportMode_ before ShowDialog, so FrmImportSet can
                // read the chosen mode; Close runs only after that dialog returns.
                this.Hide();
                FrmModeSel.ImportMode_ = ImportModes.OuMode;
                frm1.ShowDialog();
                Close();
            }
            else if (RadioBtnNTMode.Checked)
            {
                this.Hide();
                FrmModeSel.ImportMode_ = ImportModes.NtGroupMode;
                frm1.ShowDialog();
                Close();
            }   
            else if (RadioBtnMixMode.Checked)
            {
                this.Hide();
                FrmModeSel.ImportMode_ = ImportModes.MixMode;
                frm1.ShowDialog();
                Close();
            }
		}

		/// <summary>
		/// 导入方式选择 返回
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void GroupSelPrevious_Click(object sender, System.EventArgs e)
		{
			// ShowDialog blocks until the new FrmModeSel closes, so this hidden form stays alive
			// underneath and closes afterwards.
			this.Hide();
			FrmModeSel frm1 = new FrmModeSel();
			frm1.ShowDialog();
			Close();
		}

        /// <summary>
        /// Only the organisational-unit button has this handler wired, so it runs when that button
        /// gains or loses its check; the other modes reach the else branch through that loss or
        /// through the direct call on load.
        /// </summary>
        private void RadioBtnOUMode_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton radiobtn = sender as RadioButton;  
            if (radiobtn.Checked)
            {
                this.ChkBxIputSubdomainn.Enabled = true;
                // Setting Checked from the saved flag raises the check box handler, and the panel
                // is set again below; any tick made since the last successful Next is replaced by
                // the saved flag.
                this.ChkBxIputSubdomainn.Checked = FrmModeSel.IsImportSubdomainData;
                if (this.ChkBxIputSubdomainn.Checked)
                {
                    this.pnlSubdomain.Visible = true;
                    // Saved values overwrite the boxes only when non-empty, so text typed during
                    // this visit survives a switch to another mode and back.
                    if (!string.IsNullOrEmpty(FrmModeSel.SubdomainName))
                    {
                        this.txtSubdomainName.Text = FrmModeSel.SubdomainName;
                    }
                    if (!string.IsNullOrEmpty(FrmModeSel.DomainUsrname))
                    {
                        this.txtDomainUsrname.Text = FrmModeSel.DomainUsrname;
                    }
                    if (!string.IsNullOrEmpty(FrmModeSel.DomainUsrpwd))
                    {
                        this.txtDomainUsrpwd.Text = FrmModeSel.DomainUsrpwd;
                    }
                }
                else
                {
                    this.pnlSubdomain.Visible = false;
                }
            }
            else
            {
                // Disabling leaves the check box's Checked state as it is; the panel is hidden
                // directly because the check box handler does not fire here.
                this.ChkBxIputSubdomainn.Enabled = false;
                this.pnlSubdomain.Visible = false;
            }
        }

        private void ChkBxIputSubdomainn_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox chkBox = sender as CheckBox;  
            if (chkBox.Checked)
            {
                this.pnlSubdomain.Visible = true;
            }
            else
            {
                this.pnlSubdomain.Visible = false;
            }
        }


        private void btnTestSubdomain_Click(object sender, EventArgs e)
        {
            bool flag = true;
            if (ValidationInput())
            {
                // Uses the same parsing and loop as Next but saves nothing; "OK!" appears only
                // when every listed sub-domain bound.
                string[] domainNameArray = txtSubdomainName.Text.Trim().Split(new char[]{';'});
                DirectoryEntry domain;
                foreach (string domainName in domainNameArray)
                {
                    if (!string.IsNullOrEmpty(domainName))
                    {
                        if (!IsConnected(domainName.Trim(), txtDomainUsrname.Text.Trim(), txtDomainUsrpwd.Text.Trim(), out domain))
                        {
                            flag = false;
                            break;
                        }
                    }
                }
                if (flag)
                {
                    MessageBox.Show("OK!", this.Text, MessageBoxButtons.OK,
                                    MessageBoxIcon.Information);
                }
            }
        }

        private bool IsConnected(string domainName, string userName, string userPwd, out DirectoryEntry domain)
        {
            // The out entry is assigned before the try, so callers get an object even when binding
            // fails; both callers discard it.
            domain = new DirectoryEntry();

            try
            {
                domain.Path = String.Format("LDAP://{0}", domainName);//域名  

                domain.Username = userName;    //域账户。有的域需要进行身份验证才可以。一般格式为“域名/用户名”，例如：“mt/Administrators”  

                domain.Password = userPwd;      //域账户的密码  

                domain.AuthenticationType = AuthenticationTypes.Secure;//域验证方式  

                // Setting Path and credentials does not contact the server; RefreshCache forces
                // the bind and property load, so an unreachable domain or rejected credentials
                // throw here and land in the catch.
                domain.RefreshCache();

                return true;
            }
            catch (Exception ex)
            {
                // The message shows the domain name and the exception text, and the method returns
                // false instead of rethrowing.
                MessageBox.Show(string.Format("DomainName:{0}, [IsConnected Method]Error Msg：" + ex.Message, domainName),
                                    this.Text, MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);

                return false;
            }
        }

        /// <summary>
        /// Checks the fields in order (domain names, user name, password); on the first failure it
        /// shows a message in the current language, focuses that box and returns false.
        /// </summary>
        private bool ValidationInput()
        {

            string validationMsg = "";
            // 1028 and 2052 are the Windows locale IDs for Traditional Chinese (Taiwan) and
            // Simplified Chinese (PRC); any other code gets the English text.
            if (Program.cultureCode == 1028)
            {
                validationMsg = Resources.ValidationInputTxt1Cht;
            }
            else if (Program.cultureCode == 2052)
            {
                validationMsg = Resources.ValidationInputTxt1Chs;
            }
            else
            {
                validationMsg = Resources.ValidationInputTxt1Eng;
            }

            if (txtSubdomainName.Text.Trim().Length == 0)
            {

                MessageBox.Show(validationMsg, this.Text, MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                txtSubdomainName.Focus();
                return false;
            }
            else
            {
                // Text made only of separators is rejected: ";;" trims to two characters, splits
                // into three empty strings and counts 0.
                string[] domainNameArray = txtSubdomainName.Text.Trim().Split(new char[] { ';' });
                int count = 0;
                foreach (string domainName in domainNameArray)
                {
                    if (!string.IsNullOrEmpty(domainName))
                    {
                        count++;
                    }
                }
                if (count == 0)
                {
                    MessageBox.Show(validationMsg, this.Text, MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    txtSubdomainName.Focus();
                    return false;
                }
            }

           

            // Because of the trim, a user name or password made only of spaces counts as empty.
            if (txtDomainUsrname.Text.Trim().Length == 0)
            {
                if (Program.cultureCode == 1028)
                {
                    validationMsg = Resources.ValidationInputTxt2Cht;
                }
                else if (Program.cultureCode == 2052)
                {
                    validationMsg = Resources.ValidationInputTxt2Chs;
                }
                else
                {
                    validationMsg = Resources.ValidationInputTxt2Eng;
                }

                MessageBox.Show(validationMsg, this.Text, MessageBoxButtons.OK,
                                        MessageBoxIcon.Warning);
                txtDomainUsrname.Focus();
                return false;
            }

            if (txtDomainUsrpwd.Text.Trim().Length == 0)
            {
                if (Program.cultureCode == 1028)
                {
                    validationMsg = Resources.ValidationInputTxt3Cht;
                }
                else if (Program.cultureCode == 2052)
                {
                    validationMsg = Resources.ValidationInputTxt3Chs;
                }
                else
                {
                    validationMsg = Resources.ValidationInputTxt3Eng;
                }

                MessageBox.Show(validationMsg, this.Text, MessageBoxButtons.OK,
                                        MessageBoxIcon.Warning);
                txtDomainUsrpwd.Focus();
                return false;
            }
            return true;
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed disposal releases the designer container; the base call runs in both
			// cases.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmComputerModeCel));
            this.groupBoxModeSel = new System.Windows.Forms.GroupBox();
            this.pnlSubdomain = new System.Windows.Forms.Panel();
            this.btnTestSubdomain = new System.Windows.Forms.Button();
            this.txtDomainUsrpwd = new System.Windows.Forms.TextBox();
            this.txtDomainUsrname = new System.Windows.Forms.TextBox();
            this.lblSubdomainTxt = new System.Windows.Forms.Label();
            this.txtSubdomainName = new System.Windows.Forms.TextBox();
            this.lblUsrpwd = new System.Windows.Forms.Label();
            this.lblSubdomainUsrname = new System.Windows.Forms.Label();
            this.lblSubdomainName = new System.Windows.Forms.Label();
            this.pnlModeselect = new System.Windows.Forms.Panel();
            this.RadioBtnOUMode = new System.Windows.Forms.RadioButton();
            this.ChkBxIputSubdomainn = new System.Windows.Forms.CheckBox();
            this.RadioBtnNTMode = new System.Windows.Forms.RadioButton();
            this.RadioBtnMixMode = new System.Windows.Forms.RadioButton();
            this.BtnExit = new System.Windows.Forms.Button();
            this.frm = new System.Windows.Forms.Label();
            this.BtnCmpSelNext = new System.Windows.Forms.Button();
            this.BtnCmpSelPrevious = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBoxModeSel.SuspendLayout();
            this.pnlSubdomain.SuspendLayout();
            this.pnlModeselect.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxModeSel
            // 
            this.groupBoxModeSel.BackColor = System.Drawing.Color.Transparent;
            this.groupBoxModeSel.Controls.Add(this.pnlSubdomain);
            this.groupBoxModeSel.Controls.Add(this.pnlModeselect);
            resources.ApplyResources(this.groupBoxModeSel, "groupBoxModeSel");
            this.groupBoxModeSel.Name = "groupBoxModeSel";
            this.groupBoxModeSel.TabStop = false;
            // 
            // pnlSubdomain
            // 
            this.pnlSubdomain.Controls.Add(this.btnTestSubdomain);
            this.pnlSubdomain.Controls.Add(this.txtDomainUsrpwd);
            this.pnlSubdomain.Controls.Add(this.txtDomainUsrname);
            this.pnlSubdomain.Controls.Add(this.lblSubdomainTxt);
            this.pnlSubdomain.Controls.Add(this.txtSubdomainName);
            this.pnlSubdomain.Controls.Add(this.lblUsrpwd);
            this.pnlSubdomain.Controls.Add(this.lblSubdomainUsrname);
            this.pnlSubdomain.Controls.Add(this.lblSubdomainName);
            resources.ApplyResources(this.pnlSubdomain, "pnlSubdomain");
            this.pnlSubdomain.Name = "pnlSubdomain";
            // 
            // btnTestSubdomain
            // 
            resources.ApplyResources(this.btnTestSubdomain, "btnTestSubdomain");
            this.btnTestSubdomain.Name = "btnTestSubdomain";
            this.btnTestSubdomain.UseVisualStyleBackColor = true;
            this.btnTestSubdomain.Click += new System.EventHandler(this.btnTestSubdomain_Click);
            // 
            // txtDomainUsrpwd
            // 
            resources.ApplyResources(this.txtDomainUsrpwd, "txtDomainUsrpwd");
            this.txtDomainUsrpwd.Name = "txtDomainUsrpwd";
            this.txtDomainUsrpwd.UseSystemPasswordChar = true;
            // 
            // txtDomainUsrname
            // 
            resources.ApplyResources(this.txtDomainUsrname, "txtDomainUsrname");
            this.txtDomainUsrname.Name = "txtDomainUsrname";
            // 
            // lblSubdomainTxt
            // 
            resources.ApplyResources(this.lblSubdomainTxt, "lblSubdomainTxt");
            this.lblSubdomainTxt.Name = "lblSubdomainTxt";
            // 
            // txtSubdomainName
            // 
            resources.ApplyResources(this.txtSubdomainName, "txtSubdomainName");
            this.txtSubdomainName.Name = "txtSubdomainName";
            // 
            // lblUsrpwd
            // 
            resources.ApplyResources(this.lblUsrpwd, "lblUsrpwd");
            this.lblUsrpwd.Name = "lblUsrpwd";
            // 
            // lblSubdomainUsrname
            // 
            resources.ApplyResources(this.lblSubdomainUsrname, "lblSubdomainUsrname");
            this.lblSubdomainUsrname.Name = "lblSubdomainUsrname";
            // 
            // lblSubdomainName
            // 
            resources.ApplyResources(this.lblSubdomainName, "lblSubdomainName");
            this.lblSubdomainName.Name = "lblSubdomainName";
            // 
            // pnlModeselect
            // 
            this.pnlModeselect.Controls.Add(this.RadioBtnOUMode);
            this.pnlModeselect.Controls.Add(this.ChkBxIputSubdomainn);
            this.pnlModeselect.Controls.Add(this.RadioBtnNTMode);
            this.pnlModeselect.Controls.Add(this.RadioBtnMixMode);
            resources.ApplyResources(this.pnlModeselect, "pnlModeselect");
            this.pnlModeselect.Name = "pnlModeselect";
            // 
            // RadioBtnOUMode
            // 
            resources.ApplyResources(this.RadioBtnOUMode, "RadioBtnOUMode");
            this.RadioBtnOUMode.Name = "RadioBtnOUMode";
            this.RadioBtnOUMode.TabStop = true;
            this.RadioBtnOUMode.UseVisualStyleBackColor = true;
            this.RadioBtnOUMode.CheckedChanged += new System.EventHandler(this.RadioBtnOUMode_CheckedChanged);
            // 
            // ChkBxIputSubdomainn
            // 
            resources.ApplyResources(this.ChkBxIputSubdomainn, "ChkBxIputSubdomainn");
            this.ChkBxIputSubdomainn.Name = "ChkBxIputSubdomainn";
            this.ChkBxIputSubdomainn.UseVisualStyleBackColor = true;
            this.ChkBxIputSubdomainn.CheckedChanged += new System.EventHandler(this.ChkBxIputSubdomainn_CheckedChanged);
            // 
            // RadioBtnNTMode
            // 
            resources.ApplyResources(this.RadioBtnNTMode, "RadioBtnNTMode");
            this.RadioBtnNTMode.Name = "RadioBtnNTMode";
            this.RadioBtnNTMode.TabStop = true;
            this.RadioBtnNTMode.UseVisualStyleBackColor = true;
            // 
            // RadioBtnMixMode
            // 
            resources.ApplyResources(this.RadioBtnMixMode, "RadioBtnMixMode");
            this.RadioBtnMixMode.Name = "RadioBtnMixMode";
            this.RadioBtnMixMode.TabStop = true;
            this.RadioBtnMixMode.UseVisualStyleBackColor = true;
            // 
            // BtnExit
            // 
            resources.ApplyResources(this.BtnExit, "BtnExit");
            this.BtnExit.Name = "BtnExit";
            this.BtnExit.UseVisualStyleBackColor = true;
            this.BtnExit.Click += new System.EventHandler(this.BtnExit_Click);
            // 
            // frm
            // 
            resources.ApplyResources(this.frm, "frm");
            this.frm.BackColor = System.Drawing.Color.Transparent;
            this.frm.Name = "frm";
            // 
            // BtnCmpSelNext
            // 
            resources.ApplyResources(this.BtnCmpSelNext, "BtnCmpSelNext");
            this.BtnCmpSelNext.Name = "BtnCmpSelNext";
            this.BtnCmpSelNext.UseVisualStyleBackColor = true;
            this.BtnCmpSelNext.Click += new System.EventHandler(this.ModeSelNext_Click);
            // 
            // BtnCmpSelPrevious
            // 
            resources.ApplyResources(this.BtnCmpSelPrevious, "BtnCmpSelPrevious");
            this.BtnCmpSelPrevious.Name = "BtnCmpSelPrevious";
            this.BtnCmpSelPrevious.UseVisualStyleBackColor = true;
            this.BtnCmpSelPrevious.Click += new System.EventHandler(this.GroupSelPrevious_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::VelveTia.UserInfoImport.Properties.Resources.PrintUsage;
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
            // FrmComputerModeCel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::VelveTia.UserInfoImport.Properties.Resources.Module_r2_c1;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.frm);
            this.Controls.Add(this.groupBoxModeSel);
            this.Controls.Add(this.BtnCmpSelPrevious);
            this.Controls.Add(this.BtnExit);
            this.Controls.Add(this.BtnCmpSelNext);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "FrmComputerModeCel";
            this.Load += new System.EventHandler(this.ComputerModeCel_Load);
            this.groupBoxModeSel.ResumeLayout(false);
            this.pnlSubdomain.ResumeLayout(false);
            this.pnlSubdomain.PerformLayout();
            this.pnlModeselect.ResumeLayout(false);
            this.pnlModeselect.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}

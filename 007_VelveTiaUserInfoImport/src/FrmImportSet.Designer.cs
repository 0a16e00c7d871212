namespace VelveTia.UserInfoImport
{
    partial class FrmImportSet
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmImportSet));
            this.groupBoxModeSel = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lblAsterisk1 = new System.Windows.Forms.Label();
            this.lblAsterisk2 = new System.Windows.Forms.Label();
            this.chkHasException = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.combxExceptionMode = new System.Windows.Forms.ComboBox();
            this.txtExceptionKeyword = new System.Windows.Forms.TextBox();
            this.gbAutoSync = new System.Windows.Forms.GroupBox();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.ChkBxAutoSync = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.RadioBtnBaseSrc = new System.Windows.Forms.RadioButton();
            this.RadioBtnBaseDB = new System.Windows.Forms.RadioButton();
            this.BtnExit = new System.Windows.Forms.Button();
            this.frm = new System.Windows.Forms.Label();
            this.BtnSetNext = new System.Windows.Forms.Button();
            this.BtnSetPrevious = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBoxModeSel.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.gbAutoSync.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxModeSel
            // 
            this.groupBoxModeSel.BackColor = System.Drawing.Color.Transparent;
            this.groupBoxModeSel.Controls.Add(this.groupBox2);
            this.groupBoxModeSel.Controls.Add(this.gbAutoSync);
            this.groupBoxModeSel.Controls.Add(this.groupBox1);
            resources.ApplyResources(this.groupBoxModeSel, "groupBoxModeSel");
            this.groupBoxModeSel.Name = "groupBoxModeSel";
            this.groupBoxModeSel.TabStop = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lblAsterisk1);
            this.groupBox2.Controls.Add(this.lblAsterisk2);
            this.groupBox2.Controls.Add(this.chkHasException);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.combxExceptionMode);
            this.groupBox2.Controls.Add(this.txtExceptionKeyword);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // lblAsterisk1
            // 
            resources.ApplyResources(this.lblAsterisk1, "lblAsterisk1");
            this.lblAsterisk1.ForeColor = System.Drawing.Color.Red;
            this.lblAsterisk1.Name = "lblAsterisk1";
            // 
            // lblAsterisk2
            // 
            resources.ApplyResources(this.lblAsterisk2, "lblAsterisk2");
            this.lblAsterisk2.ForeColor = System.Drawing.Color.Red;
            this.lblAsterisk2.Name = "lblAsterisk2";
            // 
            // chkHasException
            // 
            resources.ApplyResources(this.chkHasException, "chkHasException");
            this.chkHasException.Name = "chkHasException";
            this.chkHasException.UseVisualStyleBackColor = true;
            this.chkHasException.CheckedChanged += new System.EventHandler(this.chkHasException_CheckedChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // combxExceptionMode
            // 
            this.combxExceptionMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combxExceptionMode.FormattingEnabled = true;
            this.combxExceptionMode.Items.AddRange(new object[] {
            resources.GetString("combxExceptionMode.Items"),
            resources.GetString("combxExceptionMode.Items1")});
            resources.ApplyResources(this.combxExceptionMode, "combxExceptionMode");
            this.combxExceptionMode.Name = "combxExceptionMode";
            // 
            // txtExceptionKeyword
            // 
            resources.ApplyResources(this.txtExceptionKeyword, "txtExceptionKeyword");
            this.txtExceptionKeyword.Name = "txtExceptionKeyword";
            // 
            // gbAutoSync
            // 
            this.gbAutoSync.Controls.Add(this.comboBox1);
            this.gbAutoSync.Controls.Add(this.label1);
            this.gbAutoSync.Controls.Add(this.ChkBxAutoSync);
            resources.ApplyResources(this.gbAutoSync, "gbAutoSync");
            this.gbAutoSync.Name = "gbAutoSync";
            this.gbAutoSync.TabStop = false;
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Items.AddRange(new object[] {
            resources.GetString("comboBox1.Items"),
            resources.GetString("comboBox1.Items1"),
            resources.GetString("comboBox1.Items2"),
            resources.GetString("comboBox1.Items3"),
            resources.GetString("comboBox1.Items4")});
            resources.ApplyResources(this.comboBox1, "comboBox1");
            this.comboBox1.Name = "comboBox1";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // ChkBxAutoSync
            // 
            resources.ApplyResources(this.ChkBxAutoSync, "ChkBxAutoSync");
            this.ChkBxAutoSync.Name = "ChkBxAutoSync";
            this.ChkBxAutoSync.UseVisualStyleBackColor = true;
            this.ChkBxAutoSync.CheckedChanged += new System.EventHandler(this.AutoSyncOn);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.RadioBtnBaseSrc);
            this.groupBox1.Controls.Add(this.RadioBtnBaseDB);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // RadioBtnBaseSrc
            // 
            resources.ApplyResources(this.RadioBtnBaseSrc, "RadioBtnBaseSrc");
            this.RadioBtnBaseSrc.Name = "RadioBtnBaseSrc";
            this.RadioBtnBaseSrc.TabStop = true;
            this.RadioBtnBaseSrc.UseVisualStyleBackColor = true;
            // 
            // RadioBtnBaseDB
            // 
            resources.ApplyResources(this.RadioBtnBaseDB, "RadioBtnBaseDB");
            this.RadioBtnBaseDB.Name = "RadioBtnBaseDB";
            this.RadioBtnBaseDB.TabStop = true;
            this.RadioBtnBaseDB.UseVisualStyleBackColor = true;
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
            // BtnSetNext
            // 
            resources.ApplyResources(this.BtnSetNext, "BtnSetNext");
            this.BtnSetNext.Name = "BtnSetNext";
            this.BtnSetNext.UseVisualStyleBackColor = true;
            this.BtnSetNext.Click += new System.EventHandler(this.BtnSetNext_Click);
            // 
            // BtnSetPrevious
            // 
            resources.ApplyResources(this.BtnSetPrevious, "BtnSetPrevious");
            this.BtnSetPrevious.Name = "BtnSetPrevious";
            this.BtnSetPrevious.UseVisualStyleBackColor = true;
            this.BtnSetPrevious.Click += new System.EventHandler(this.BtnSetPrevious_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::VelveTia.UserInfoImport.Properties.Resources.PrintUsage;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Name = "label2";
            // 
            // FrmImportSet
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::VelveTia.UserInfoImport.Properties.Resources.Module_r2_c1;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.groupBoxModeSel);
            this.Controls.Add(this.frm);
            this.Controls.Add(this.BtnSetPrevious);
            this.Controls.Add(this.BtnExit);
            this.Controls.Add(this.BtnSetNext);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "FrmImportSet";
            this.Load += new System.EventHandler(this.FrmImportSet_Load);
            this.groupBoxModeSel.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.gbAutoSync.ResumeLayout(false);
            this.gbAutoSync.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.GroupBox groupBoxModeSel;
        private System.Windows.Forms.Button BtnExit;
        private System.Windows.Forms.Label frm;
        private System.Windows.Forms.Button BtnSetNext;
        private System.Windows.Forms.Button BtnSetPrevious;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton RadioBtnBaseSrc;
        private System.Windows.Forms.RadioButton RadioBtnBaseDB;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox gbAutoSync;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox ChkBxAutoSync;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ComboBox combxExceptionMode;
        private System.Windows.Forms.TextBox txtExceptionKeyword;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox chkHasException;
        private System.Windows.Forms.Label lblAsterisk2;
        private System.Windows.Forms.Label lblAsterisk1;
    }
}

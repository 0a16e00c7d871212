namespace VelveTia.UserInfoImport
{
    partial class FrmModeSel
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmModeSel));
            this.groupBoxModeSel = new System.Windows.Forms.GroupBox();
            this.gbUpdateExistUser = new System.Windows.Forms.GroupBox();
            this.rbNotUpdateExitsUser = new System.Windows.Forms.RadioButton();
            this.rbUpdateExitsUser = new System.Windows.Forms.RadioButton();
            this.gbAuthMode = new System.Windows.Forms.GroupBox();
            this.rbComputer = new System.Windows.Forms.RadioButton();
            this.rbUser = new System.Windows.Forms.RadioButton();
            this.gbImportCardID = new System.Windows.Forms.GroupBox();
            this.tbPropNameOfCardID = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cbImportCardID = new System.Windows.Forms.CheckBox();
            this.RadioCmpterMode = new System.Windows.Forms.RadioButton();
            this.RadioBtnDatabase = new System.Windows.Forms.RadioButton();
            this.RadioBtnFileMode = new System.Windows.Forms.RadioButton();
            this.frm = new System.Windows.Forms.Label();
            this.BtnExit = new System.Windows.Forms.Button();
            this.ModeSelNext = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBoxModeSel.SuspendLayout();
            this.gbUpdateExistUser.SuspendLayout();
            this.gbAuthMode.SuspendLayout();
            this.gbImportCardID.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxModeSel
            // 
            this.groupBoxModeSel.BackColor = System.Drawing.Color.Transparent;
            this.groupBoxModeSel.Controls.Add(this.gbUpdateExistUser);
            this.groupBoxModeSel.Controls.Add(this.gbAuthMode);
            this.groupBoxModeSel.Controls.Add(this.gbImportCardID);
            this.groupBoxModeSel.Controls.Add(this.RadioCmpterMode);
            this.groupBoxModeSel.Controls.Add(this.RadioBtnDatabase);
            this.groupBoxModeSel.Controls.Add(this.RadioBtnFileMode);
            resources.ApplyResources(this.groupBoxModeSel, "groupBoxModeSel");
            this.groupBoxModeSel.Name = "groupBoxModeSel";
            this.groupBoxModeSel.TabStop = false;
            // 
            // gbUpdateExistUser
            // 
            this.gbUpdateExistUser.Controls.Add(this.rbNotUpdateExitsUser);
            this.gbUpdateExistUser.Controls.Add(this.rbUpdateExitsUser);
            resources.ApplyResources(this.gbUpdateExistUser, "gbUpdateExistUser");
            this.gbUpdateExistUser.Name = "gbUpdateExistUser";
            this.gbUpdateExistUser.TabStop = false;
            // 
            // rbNotUpdateExitsUser
            // 
            resources.ApplyResources(this.rbNotUpdateExitsUser, "rbNotUpdateExitsUser");
            this.rbNotUpdateExitsUser.Name = "rbNotUpdateExitsUser";
            this.rbNotUpdateExitsUser.UseVisualStyleBackColor = true;
            // 
            // rbUpdateExitsUser
            // 
            resources.ApplyResources(this.rbUpdateExitsUser, "rbUpdateExitsUser");
            this.rbUpdateExitsUser.Checked = true;
            this.rbUpdateExitsUser.Name = "rbUpdateExitsUser";
            this.rbUpdateExitsUser.TabStop = true;
            this.rbUpdateExitsUser.UseVisualStyleBackColor = true;
            // 
            // gbAuthMode
            // 
            this.gbAuthMode.Controls.Add(this.rbComputer);
            this.gbAuthMode.Controls.Add(this.rbUser);
            resources.ApplyResources(this.gbAuthMode, "gbAuthMode");
            this.gbAuthMode.Name = "gbAuthMode";
            this.gbAuthMode.TabStop = false;
            // 
            // rbComputer
            // 
            resources.ApplyResources(this.rbComputer, "rbComputer");
            this.rbComputer.Name = "rbComputer";
            this.rbComputer.UseVisualStyleBackColor = true;
            // 
            // rbUser
            // 
            resources.ApplyResources(this.rbUser, "rbUser");
            this.rbUser.Name = "rbUser";
            this.rbUser.UseVisualStyleBackColor = true;
            // 
            // gbImportCardID
            // 
            this.gbImportCardID.Controls.Add(this.tbPropNameOfCardID);
            this.gbImportCardID.Controls.Add(this.label2);
            this.gbImportCardID.Controls.Add(this.cbImportCardID);
            resources.ApplyResources(this.gbImportCardID, "gbImportCardID");
            this.gbImportCardID.Name = "gbImportCardID";
            this.gbImportCardID.TabStop = false;
            // 
            // tbPropNameOfCardID
            // 
            resources.ApplyResources(this.tbPropNameOfCardID, "tbPropNameOfCardID");
            this.tbPropNameOfCardID.Name = "tbPropNameOfCardID";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // cbImportCardID
            // 
            resources.ApplyResources(this.cbImportCardID, "cbImportCardID");
            this.cbImportCardID.Name = "cbImportCardID";
            this.cbImportCardID.UseVisualStyleBackColor = true;
            this.cbImportCardID.CheckedChanged += new System.EventHandler(this.cbImportCardID_CheckedChanged);
            // 
            // RadioCmpterMode
            // 
            resources.ApplyResources(this.RadioCmpterMode, "RadioCmpterMode");
            this.RadioCmpterMode.Name = "RadioCmpterMode";
            this.RadioCmpterMode.TabStop = true;
            this.RadioCmpterMode.UseVisualStyleBackColor = true;
            this.RadioCmpterMode.CheckedChanged += new System.EventHandler(this.RadioCmpterMode_CheckedChanged);
            // 
            // RadioBtnDatabase
            // 
            resources.ApplyResources(this.RadioBtnDatabase, "RadioBtnDatabase");
            this.RadioBtnDatabase.Name = "RadioBtnDatabase";
            this.RadioBtnDatabase.TabStop = true;
            this.RadioBtnDatabase.UseVisualStyleBackColor = true;
            // 
            // RadioBtnFileMode
            // 
            resources.ApplyResources(this.RadioBtnFileMode, "RadioBtnFileMode");
            this.RadioBtnFileMode.Name = "RadioBtnFileMode";
            this.RadioBtnFileMode.TabStop = true;
            this.RadioBtnFileMode.UseVisualStyleBackColor = true;
            // 
            // frm
            // 
            resources.ApplyResources(this.frm, "frm");
            this.frm.BackColor = System.Drawing.Color.Transparent;
            this.frm.Name = "frm";
            // 
            // BtnExit
            // 
            resources.ApplyResources(this.BtnExit, "BtnExit");
            this.BtnExit.Name = "BtnExit";
            this.BtnExit.UseVisualStyleBackColor = true;
            this.BtnExit.Click += new System.EventHandler(this.BtnExit_Click);
            // 
            // ModeSelNext
            // 
            resources.ApplyResources(this.ModeSelNext, "ModeSelNext");
            this.ModeSelNext.Name = "ModeSelNext";
            this.ModeSelNext.UseVisualStyleBackColor = true;
            this.ModeSelNext.Click += new System.EventHandler(this.ModeSelNext_Click);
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
            // FrmModeSel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.BackgroundImage = global::VelveTia.UserInfoImport.Properties.Resources.Module_r2_c1;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.frm);
            this.Controls.Add(this.groupBoxModeSel);
            this.Controls.Add(this.ModeSelNext);
            this.Controls.Add(this.BtnExit);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "FrmModeSel";
            this.Load += new System.EventHandler(this.FrmSelMode_Load);
            this.groupBoxModeSel.ResumeLayout(false);
            this.groupBoxModeSel.PerformLayout();
            this.gbUpdateExistUser.ResumeLayout(false);
            this.gbUpdateExistUser.PerformLayout();
            this.gbAuthMode.ResumeLayout(false);
            this.gbAuthMode.PerformLayout();
            this.gbImportCardID.ResumeLayout(false);
            this.gbImportCardID.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBoxModeSel;
        private System.Windows.Forms.Label frm;
        private System.Windows.Forms.Button BtnExit;
        private System.Windows.Forms.Button ModeSelNext;
        private System.Windows.Forms.RadioButton RadioBtnFileMode;
        private System.Windows.Forms.RadioButton RadioBtnDatabase;
        private System.Windows.Forms.RadioButton RadioCmpterMode;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox gbImportCardID;
        private System.Windows.Forms.TextBox tbPropNameOfCardID;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox cbImportCardID;
        private System.Windows.Forms.GroupBox gbAuthMode;
        private System.Windows.Forms.RadioButton rbComputer;
        private System.Windows.Forms.RadioButton rbUser;
        private System.Windows.Forms.GroupBox gbUpdateExistUser;
        private System.Windows.Forms.RadioButton rbNotUpdateExitsUser;
        private System.Windows.Forms.RadioButton rbUpdateExitsUser;
    }
}

namespace VelveTia.UserInfoImport
{
    partial class FrmImportUserWizard
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabctrl = new System.Windows.Forms.TabControl();
            this.tbModeSel = new System.Windows.Forms.TabPage();
            this.frm = new System.Windows.Forms.Label();
            this.groupBoxModeSel = new System.Windows.Forms.GroupBox();
            this.RdoCmpMode = new System.Windows.Forms.RadioButton();
            this.RdoDbMode = new System.Windows.Forms.RadioButton();
            this.RdoFileMode = new System.Windows.Forms.RadioButton();
            this.tbSetting = new System.Windows.Forms.TabPage();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.SyncGroupbx = new System.Windows.Forms.GroupBox();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.ChkBxAutoSync = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.RdoBaseSrc = new System.Windows.Forms.RadioButton();
            this.RdoBaseDB = new System.Windows.Forms.RadioButton();
            this.tbCmpSel = new System.Windows.Forms.TabPage();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.RdoMixMode = new System.Windows.Forms.RadioButton();
            this.RdoNtMode = new System.Windows.Forms.RadioButton();
            this.RdoOuMode = new System.Windows.Forms.RadioButton();
            this.tbGroupSel = new System.Windows.Forms.TabPage();
            this.label13 = new System.Windows.Forms.Label();
            this.btnGrpMvAllLeft = new System.Windows.Forms.Button();
            this.btnGrpMvLeft = new System.Windows.Forms.Button();
            this.btnGrpMvAllRight = new System.Windows.Forms.Button();
            this.btnGrpMvRight = new System.Windows.Forms.Button();
            this.lvGrpSel = new System.Windows.Forms.ListView();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.lvGrpUnsel = new System.Windows.Forms.ListView();
            this.clGroup = new System.Windows.Forms.ColumnHeader();
            this.tbUserSel = new System.Windows.Forms.TabPage();
            this.label14 = new System.Windows.Forms.Label();
            this.btnUsrMvAllToLeft = new System.Windows.Forms.Button();
            this.btnUsrMvToLeft = new System.Windows.Forms.Button();
            this.btnUsrMvAllToRight = new System.Windows.Forms.Button();
            this.btnUsrMvToRight = new System.Windows.Forms.Button();
            this.LvUsrSel = new System.Windows.Forms.ListView();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.LvUsrUnsel = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.tbDbImport = new System.Windows.Forms.TabPage();
            this.PanelDBLogin = new System.Windows.Forms.Panel();
            this.chkWinAuth = new System.Windows.Forms.CheckBox();
            this.LblDBName = new System.Windows.Forms.Label();
            this.btnDbConnect = new System.Windows.Forms.Button();
            this.txtPort = new System.Windows.Forms.TextBox();
            this.LblPort = new System.Windows.Forms.Label();
            this.txtPwd = new System.Windows.Forms.TextBox();
            this.LblPwd = new System.Windows.Forms.Label();
            this.txtDBName = new System.Windows.Forms.TextBox();
            this.txtUsrName = new System.Windows.Forms.TextBox();
            this.LblUsrName = new System.Windows.Forms.Label();
            this.txtSrvName = new System.Windows.Forms.TextBox();
            this.LblSrvName = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.cmbTableSel = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cmbDBType = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.GBxAccessFile = new System.Windows.Forms.GroupBox();
            this.txtMdbFilePath = new System.Windows.Forms.TextBox();
            this.LblFilePath = new System.Windows.Forms.Label();
            this.btnMdbBrower = new System.Windows.Forms.Button();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.lblShow = new System.Windows.Forms.Label();
            this.cmbMailCol = new System.Windows.Forms.ComboBox();
            this.cmbCrdIDCol = new System.Windows.Forms.ComboBox();
            this.cmbUsrNameCol = new System.Windows.Forms.ComboBox();
            this.LblCardID = new System.Windows.Forms.Label();
            this.LblUserName = new System.Windows.Forms.Label();
            this.cmbFullNameCol = new System.Windows.Forms.ComboBox();
            this.cmbGrpCol = new System.Windows.Forms.ComboBox();
            this.LblEmailAddr = new System.Windows.Forms.Label();
            this.LblGroupName = new System.Windows.Forms.Label();
            this.tbFileImport = new System.Windows.Forms.TabPage();
            this.ChkIgFirst = new System.Windows.Forms.CheckBox();
            this.label12 = new System.Windows.Forms.Label();
            this.cmbPwdColF = new System.Windows.Forms.ComboBox();
            this.LblPassword = new System.Windows.Forms.Label();
            this.cmbCrdIDColF = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.txtFilePath = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.btnBrowseF = new System.Windows.Forms.Button();
            this.cmbUsrColF = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.cmbMailColF = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.cmbUsrNameF = new System.Windows.Forms.ComboBox();
            this.cmbGrpColF = new System.Windows.Forms.ComboBox();
            this.tbImport = new System.Windows.Forms.TabPage();
            this.lblShImport = new System.Windows.Forms.Label();
            this.pgBar = new System.Windows.Forms.ProgressBar();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.lblShAutoSyncOn = new System.Windows.Forms.Label();
            this.lblShAutoSync = new System.Windows.Forms.Label();
            this.lblShBaseOn = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.lblImportMode = new System.Windows.Forms.Label();
            this.lblShMode = new System.Windows.Forms.Label();
            this.btnNext = new System.Windows.Forms.Button();
            this.BtnExit = new System.Windows.Forms.Button();
            this.BtnPrevious = new System.Windows.Forms.Button();
            this.lblMsg = new System.Windows.Forms.Label();
            this.tabctrl.SuspendLayout();
            this.tbModeSel.SuspendLayout();
            this.groupBoxModeSel.SuspendLayout();
            this.tbSetting.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SyncGroupbx.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tbCmpSel.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.tbGroupSel.SuspendLayout();
            this.tbUserSel.SuspendLayout();
            this.tbDbImport.SuspendLayout();
            this.PanelDBLogin.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.GBxAccessFile.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.tbFileImport.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.tbImport.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabctrl
            // 
            this.tabctrl.Controls.Add(this.tbModeSel);
            this.tabctrl.Controls.Add(this.tbSetting);
            this.tabctrl.Controls.Add(this.tbCmpSel);
            this.tabctrl.Controls.Add(this.tbGroupSel);
            this.tabctrl.Controls.Add(this.tbUserSel);
            this.tabctrl.Controls.Add(this.tbDbImport);
            this.tabctrl.Controls.Add(this.tbFileImport);
            this.tabctrl.Controls.Add(this.tbImport);
            this.tabctrl.Location = new System.Drawing.Point(5, 1);
            this.tabctrl.Name = "tabctrl";
            this.tabctrl.SelectedIndex = 0;
            this.tabctrl.Size = new System.Drawing.Size(613, 397);
            this.tabctrl.TabIndex = 0;
            // 
            // tbModeSel
            // 
            this.tbModeSel.Controls.Add(this.frm);
            this.tbModeSel.Controls.Add(this.groupBoxModeSel);
            this.tbModeSel.Location = new System.Drawing.Point(4, 24);
            this.tbModeSel.Name = "tbModeSel";
            this.tbModeSel.Padding = new System.Windows.Forms.Padding(3);
            this.tbModeSel.Size = new System.Drawing.Size(605, 369);
            this.tbModeSel.TabIndex = 0;
            this.tbModeSel.Text = "ModeSel";
            this.tbModeSel.UseVisualStyleBackColor = true;
            // 
            // frm
            // 
            this.frm.AutoSize = true;
            this.frm.BackColor = System.Drawing.Color.Transparent;
            this.frm.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.frm.Location = new System.Drawing.Point(34, 37);
            this.frm.Name = "frm";
            this.frm.Size = new System.Drawing.Size(146, 15);
            this.frm.TabIndex = 5;
            this.frm.Text = "Select User Import Mode ";
            // 
            // groupBoxModeSel
            // 
            this.groupBoxModeSel.BackColor = System.Drawing.Color.Transparent;
            this.groupBoxModeSel.Controls.Add(this.RdoCmpMode);
            this.groupBoxModeSel.Controls.Add(this.RdoDbMode);
            this.groupBoxModeSel.Controls.Add(this.RdoFileMode);
            this.groupBoxModeSel.Location = new System.Drawing.Point(37, 80);
            this.groupBoxModeSel.Name = "groupBoxModeSel";
            this.groupBoxModeSel.Size = new System.Drawing.Size(518, 259);
            this.groupBoxModeSel.TabIndex = 4;
            this.groupBoxModeSel.TabStop = false;
            this.groupBoxModeSel.Text = "Select Import Mode";
            // 
            // RdoCmpMode
            // 
            this.RdoCmpMode.AutoSize = true;
            this.RdoCmpMode.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.RdoCmpMode.Location = new System.Drawing.Point(46, 49);
            this.RdoCmpMode.Name = "RdoCmpMode";
            this.RdoCmpMode.Size = new System.Drawing.Size(150, 17);
            this.RdoCmpMode.TabIndex = 5;
            this.RdoCmpMode.TabStop = true;
            this.RdoCmpMode.Text = "Domain or Computer mode";
            this.RdoCmpMode.UseVisualStyleBackColor = true;
            // 
            // RdoDbMode
            // 
            this.RdoDbMode.AutoSize = true;
            this.RdoDbMode.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.RdoDbMode.Location = new System.Drawing.Point(46, 187);
            this.RdoDbMode.Name = "RdoDbMode";
            this.RdoDbMode.Size = new System.Drawing.Size(209, 17);
            this.RdoDbMode.TabIndex = 4;
            this.RdoDbMode.TabStop = true;
            this.RdoDbMode.Text = "Import User Information From Database";
            this.RdoDbMode.UseVisualStyleBackColor = true;
            // 
            // RdoFileMode
            // 
            this.RdoFileMode.AutoSize = true;
            this.RdoFileMode.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.RdoFileMode.Location = new System.Drawing.Point(46, 118);
            this.RdoFileMode.Name = "RdoFileMode";
            this.RdoFileMode.Size = new System.Drawing.Size(182, 17);
            this.RdoFileMode.TabIndex = 3;
            this.RdoFileMode.TabStop = true;
            this.RdoFileMode.Text = "Import User Information From File ";
            this.RdoFileMode.UseVisualStyleBackColor = true;
            // 
            // tbSetting
            // 
            this.tbSetting.Controls.Add(this.label2);
            this.tbSetting.Controls.Add(this.groupBox1);
            this.tbSetting.Location = new System.Drawing.Point(4, 24);
            this.tbSetting.Name = "tbSetting";
            this.tbSetting.Padding = new System.Windows.Forms.Padding(3);
            this.tbSetting.Size = new System.Drawing.Size(605, 369);
            this.tbSetting.TabIndex = 1;
            this.tbSetting.Text = "Setting";
            this.tbSetting.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label2.Location = new System.Drawing.Point(55, 34);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(134, 15);
            this.label2.TabIndex = 5;
            this.label2.Text = "Set the Base on  Mode ";
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.Transparent;
            this.groupBox1.Controls.Add(this.SyncGroupbx);
            this.groupBox1.Controls.Add(this.groupBox2);
            this.groupBox1.Location = new System.Drawing.Point(58, 65);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(488, 240);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Import Mode";
            // 
            // SyncGroupbx
            // 
            this.SyncGroupbx.Controls.Add(this.comboBox1);
            this.SyncGroupbx.Controls.Add(this.label1);
            this.SyncGroupbx.Controls.Add(this.ChkBxAutoSync);
            this.SyncGroupbx.Location = new System.Drawing.Point(23, 104);
            this.SyncGroupbx.Name = "SyncGroupbx";
            this.SyncGroupbx.Size = new System.Drawing.Size(403, 130);
            this.SyncGroupbx.TabIndex = 3;
            this.SyncGroupbx.TabStop = false;
            this.SyncGroupbx.Text = "Auto Synchronize  ";
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Items.AddRange(new object[] {
            "Daily",
            "Weekly",
            "Monthly",
            "Quarterly",
            "Yearly"});
            this.comboBox1.Location = new System.Drawing.Point(216, 70);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(121, 23);
            this.comboBox1.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label1.Location = new System.Drawing.Point(31, 70);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(179, 15);
            this.label1.TabIndex = 1;
            this.label1.Text = "Auto synchronize period setting:";
            // 
            // ChkBxAutoSync
            // 
            this.ChkBxAutoSync.AutoSize = true;
            this.ChkBxAutoSync.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ChkBxAutoSync.Location = new System.Drawing.Point(34, 28);
            this.ChkBxAutoSync.Name = "ChkBxAutoSync";
            this.ChkBxAutoSync.Size = new System.Drawing.Size(122, 17);
            this.ChkBxAutoSync.TabIndex = 0;
            this.ChkBxAutoSync.Text = "Auto synchronize on";
            this.ChkBxAutoSync.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.RdoBaseSrc);
            this.groupBox2.Controls.Add(this.RdoBaseDB);
            this.groupBox2.Location = new System.Drawing.Point(23, 33);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(403, 56);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Base On";
            // 
            // RdoBaseSrc
            // 
            this.RdoBaseSrc.AutoSize = true;
            this.RdoBaseSrc.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.RdoBaseSrc.Location = new System.Drawing.Point(232, 20);
            this.RdoBaseSrc.Name = "RdoBaseSrc";
            this.RdoBaseSrc.Size = new System.Drawing.Size(91, 17);
            this.RdoBaseSrc.TabIndex = 1;
            this.RdoBaseSrc.TabStop = true;
            this.RdoBaseSrc.Text = "Import Source";
            this.RdoBaseSrc.UseVisualStyleBackColor = true;
            // 
            // RdoBaseDB
            // 
            this.RdoBaseDB.AutoSize = true;
            this.RdoBaseDB.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.RdoBaseDB.Location = new System.Drawing.Point(34, 20);
            this.RdoBaseDB.Name = "RdoBaseDB";
            this.RdoBaseDB.Size = new System.Drawing.Size(72, 17);
            this.RdoBaseDB.TabIndex = 0;
            this.RdoBaseDB.TabStop = true;
            this.RdoBaseDB.Text = "DataBase";
            this.RdoBaseDB.UseVisualStyleBackColor = true;
            // 
            // tbCmpSel
            // 
            this.tbCmpSel.Controls.Add(this.groupBox3);
            this.tbCmpSel.Location = new System.Drawing.Point(4, 24);
            this.tbCmpSel.Name = "tbCmpSel";
            this.tbCmpSel.Padding = new System.Windows.Forms.Padding(3);
            this.tbCmpSel.Size = new System.Drawing.Size(605, 369);
            this.tbCmpSel.TabIndex = 2;
            this.tbCmpSel.Text = "CmpSel";
            this.tbCmpSel.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.BackColor = System.Drawing.Color.Transparent;
            this.groupBox3.Controls.Add(this.RdoMixMode);
            this.groupBox3.Controls.Add(this.RdoNtMode);
            this.groupBox3.Controls.Add(this.RdoOuMode);
            this.groupBox3.Location = new System.Drawing.Point(56, 87);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(488, 240);
            this.groupBox3.TabIndex = 4;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Mode Selection";
            // 
            // RdoMixMode
            // 
            this.RdoMixMode.AutoSize = true;
            this.RdoMixMode.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.RdoMixMode.Location = new System.Drawing.Point(46, 165);
            this.RdoMixMode.Name = "RdoMixMode";
            this.RdoMixMode.Size = new System.Drawing.Size(212, 17);
            this.RdoMixMode.TabIndex = 2;
            this.RdoMixMode.TabStop = true;
            this.RdoMixMode.Text = "Mixed Mode ( Domain OU &&  NT Group)";
            this.RdoMixMode.UseVisualStyleBackColor = true;
            // 
            // RdoNtMode
            // 
            this.RdoNtMode.AutoSize = true;
            this.RdoNtMode.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.RdoNtMode.Location = new System.Drawing.Point(46, 103);
            this.RdoNtMode.Name = "RdoNtMode";
            this.RdoNtMode.Size = new System.Drawing.Size(233, 17);
            this.RdoNtMode.TabIndex = 1;
            this.RdoNtMode.TabStop = true;
            this.RdoNtMode.Text = "NT Group Mode (From Domain or Computer)";
            this.RdoNtMode.UseVisualStyleBackColor = true;
            // 
            // RdoOuMode
            // 
            this.RdoOuMode.AutoSize = true;
            this.RdoOuMode.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.RdoOuMode.Location = new System.Drawing.Point(46, 41);
            this.RdoOuMode.Name = "RdoOuMode";
            this.RdoOuMode.Size = new System.Drawing.Size(142, 17);
            this.RdoOuMode.TabIndex = 0;
            this.RdoOuMode.TabStop = true;
            this.RdoOuMode.Text = "OU Mode (From Domain)";
            this.RdoOuMode.UseVisualStyleBackColor = true;
            // 
            // tbGroupSel
            // 
            this.tbGroupSel.Controls.Add(this.label13);
            this.tbGroupSel.Controls.Add(this.btnGrpMvAllLeft);
            this.tbGroupSel.Controls.Add(this.btnGrpMvLeft);
            this.tbGroupSel.Controls.Add(this.btnGrpMvAllRight);
            this.tbGroupSel.Controls.Add(this.btnGrpMvRight);
            this.tbGroupSel.Controls.Add(this.lvGrpSel);
            this.tbGroupSel.Controls.Add(this.lvGrpUnsel);
            this.tbGroupSel.Location = new System.Drawing.Point(4, 24);
            this.tbGroupSel.Name = "tbGroupSel";
            this.tbGroupSel.Padding = new System.Windows.Forms.Padding(3);
            this.tbGroupSel.Size = new System.Drawing.Size(605, 369);
            this.tbGroupSel.TabIndex = 3;
            this.tbGroupSel.Text = "Group";
            this.tbGroupSel.UseVisualStyleBackColor = true;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.BackColor = System.Drawing.Color.Transparent;
            this.label13.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label13.Location = new System.Drawing.Point(35, 26);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(181, 15);
            this.label13.TabIndex = 17;
            this.label13.Text = "Select the group to  be imported";
            // 
            // btnGrpMvAllLeft
            // 
            this.btnGrpMvAllLeft.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnGrpMvAllLeft.Location = new System.Drawing.Point(267, 239);
            this.btnGrpMvAllLeft.Name = "btnGrpMvAllLeft";
            this.btnGrpMvAllLeft.Size = new System.Drawing.Size(75, 23);
            this.btnGrpMvAllLeft.TabIndex = 16;
            this.btnGrpMvAllLeft.Text = "<<-";
            this.btnGrpMvAllLeft.UseVisualStyleBackColor = true;
            this.btnGrpMvAllLeft.Click += new System.EventHandler(this.btnGrpMvAllLeft_Click);
            // 
            // btnGrpMvLeft
            // 
            this.btnGrpMvLeft.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnGrpMvLeft.Location = new System.Drawing.Point(267, 192);
            this.btnGrpMvLeft.Name = "btnGrpMvLeft";
            this.btnGrpMvLeft.Size = new System.Drawing.Size(75, 23);
            this.btnGrpMvLeft.TabIndex = 15;
            this.btnGrpMvLeft.Text = "<-";
            this.btnGrpMvLeft.UseVisualStyleBackColor = true;
            this.btnGrpMvLeft.Click += new System.EventHandler(this.btnGrpMvLeft_Click);
            // 
            // btnGrpMvAllRight
            // 
            this.btnGrpMvAllRight.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnGrpMvAllRight.Location = new System.Drawing.Point(267, 145);
            this.btnGrpMvAllRight.Name = "btnGrpMvAllRight";
            this.btnGrpMvAllRight.Size = new System.Drawing.Size(75, 23);
            this.btnGrpMvAllRight.TabIndex = 14;
            this.btnGrpMvAllRight.Text = "->>";
            this.btnGrpMvAllRight.UseVisualStyleBackColor = true;
            this.btnGrpMvAllRight.Click += new System.EventHandler(this.btnGrpMvAllRight_Click);
            // 
            // btnGrpMvRight
            // 
            this.btnGrpMvRight.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnGrpMvRight.Location = new System.Drawing.Point(267, 98);
            this.btnGrpMvRight.Name = "btnGrpMvRight";
            this.btnGrpMvRight.Size = new System.Drawing.Size(75, 23);
            this.btnGrpMvRight.TabIndex = 13;
            this.btnGrpMvRight.Text = "->";
            this.btnGrpMvRight.UseVisualStyleBackColor = true;
            this.btnGrpMvRight.Click += new System.EventHandler(this.btnGrpMvRight_Click);
            // 
            // lvGrpSel
            // 
            this.lvGrpSel.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader7});
            this.lvGrpSel.GridLines = true;
            this.lvGrpSel.Location = new System.Drawing.Point(361, 72);
            this.lvGrpSel.Name = "lvGrpSel";
            this.lvGrpSel.Size = new System.Drawing.Size(206, 226);
            this.lvGrpSel.TabIndex = 12;
            this.lvGrpSel.UseCompatibleStateImageBehavior = false;
            this.lvGrpSel.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "Group";
            this.columnHeader7.Width = 200;
            // 
            // lvGrpUnsel
            // 
            this.lvGrpUnsel.AllowDrop = true;
            this.lvGrpUnsel.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.clGroup});
            this.lvGrpUnsel.GridLines = true;
            this.lvGrpUnsel.Location = new System.Drawing.Point(38, 72);
            this.lvGrpUnsel.Name = "lvGrpUnsel";
            this.lvGrpUnsel.Size = new System.Drawing.Size(206, 226);
            this.lvGrpUnsel.TabIndex = 11;
            this.lvGrpUnsel.UseCompatibleStateImageBehavior = false;
            this.lvGrpUnsel.View = System.Windows.Forms.View.Details;
            // 
            // clGroup
            // 
            this.clGroup.Text = "Group";
            this.clGroup.Width = 200;
            // 
            // tbUserSel
            // 
            this.tbUserSel.Controls.Add(this.label14);
            this.tbUserSel.Controls.Add(this.btnUsrMvAllToLeft);
            this.tbUserSel.Controls.Add(this.btnUsrMvToLeft);
            this.tbUserSel.Controls.Add(this.btnUsrMvAllToRight);
            this.tbUserSel.Controls.Add(this.btnUsrMvToRight);
            this.tbUserSel.Controls.Add(this.LvUsrSel);
            this.tbUserSel.Controls.Add(this.LvUsrUnsel);
            this.tbUserSel.Location = new System.Drawing.Point(4, 24);
            this.tbUserSel.Name = "tbUserSel";
            this.tbUserSel.Padding = new System.Windows.Forms.Padding(3);
            this.tbUserSel.Size = new System.Drawing.Size(605, 369);
            this.tbUserSel.TabIndex = 4;
            this.tbUserSel.Text = "User";
            this.tbUserSel.UseVisualStyleBackColor = true;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.BackColor = System.Drawing.Color.Transparent;
            this.label14.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label14.Location = new System.Drawing.Point(45, 31);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(175, 15);
            this.label14.TabIndex = 23;
            this.label14.Text = "Select the User to  be imported";
            // 
            // btnUsrMvAllToLeft
            // 
            this.btnUsrMvAllToLeft.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnUsrMvAllToLeft.Location = new System.Drawing.Point(268, 242);
            this.btnUsrMvAllToLeft.Name = "btnUsrMvAllToLeft";
            this.btnUsrMvAllToLeft.Size = new System.Drawing.Size(75, 23);
            this.btnUsrMvAllToLeft.TabIndex = 22;
            this.btnUsrMvAllToLeft.Text = "<<-";
            this.btnUsrMvAllToLeft.UseVisualStyleBackColor = true;
            this.btnUsrMvAllToLeft.Click += new System.EventHandler(this.btnUsrMvAllToLeft_Click);
            // 
            // btnUsrMvToLeft
            // 
            this.btnUsrMvToLeft.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnUsrMvToLeft.Location = new System.Drawing.Point(268, 198);
            this.btnUsrMvToLeft.Name = "btnUsrMvToLeft";
            this.btnUsrMvToLeft.Size = new System.Drawing.Size(75, 23);
            this.btnUsrMvToLeft.TabIndex = 21;
            this.btnUsrMvToLeft.Text = "<-";
            this.btnUsrMvToLeft.UseVisualStyleBackColor = true;
            this.btnUsrMvToLeft.Click += new System.EventHandler(this.btnUsrMvToLeft_Click);
            // 
            // btnUsrMvAllToRight
            // 
            this.btnUsrMvAllToRight.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnUsrMvAllToRight.Location = new System.Drawing.Point(268, 154);
            this.btnUsrMvAllToRight.Name = "btnUsrMvAllToRight";
            this.btnUsrMvAllToRight.Size = new System.Drawing.Size(75, 23);
            this.btnUsrMvAllToRight.TabIndex = 20;
            this.btnUsrMvAllToRight.Text = "->>";
            this.btnUsrMvAllToRight.UseVisualStyleBackColor = true;
            this.btnUsrMvAllToRight.Click += new System.EventHandler(this.btnUsrMvAllToRight_Click);
            // 
            // btnUsrMvToRight
            // 
            this.btnUsrMvToRight.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnUsrMvToRight.Location = new System.Drawing.Point(268, 111);
            this.btnUsrMvToRight.Name = "btnUsrMvToRight";
            this.btnUsrMvToRight.Size = new System.Drawing.Size(75, 23);
            this.btnUsrMvToRight.TabIndex = 19;
            this.btnUsrMvToRight.Text = "->";
            this.btnUsrMvToRight.UseVisualStyleBackColor = true;
            this.btnUsrMvToRight.Click += new System.EventHandler(this.btnUsrMvToRight_Click);
            // 
            // LvUsrSel
            // 
            this.LvUsrSel.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6});
            this.LvUsrSel.FullRowSelect = true;
            this.LvUsrSel.GridLines = true;
            this.LvUsrSel.Location = new System.Drawing.Point(350, 72);
            this.LvUsrSel.Name = "LvUsrSel";
            this.LvUsrSel.Size = new System.Drawing.Size(206, 226);
            this.LvUsrSel.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.LvUsrSel.TabIndex = 18;
            this.LvUsrSel.UseCompatibleStateImageBehavior = false;
            this.LvUsrSel.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "User Name";
            this.columnHeader4.Width = 80;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Full Name";
            this.columnHeader5.Width = 80;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Group";
            this.columnHeader6.Width = 80;
            // 
            // LvUsrUnsel
            // 
            this.LvUsrUnsel.AllowDrop = true;
            this.LvUsrUnsel.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.LvUsrUnsel.FullRowSelect = true;
            this.LvUsrUnsel.GridLines = true;
            this.LvUsrUnsel.Location = new System.Drawing.Point(48, 72);
            this.LvUsrUnsel.Name = "LvUsrUnsel";
            this.LvUsrUnsel.Size = new System.Drawing.Size(206, 226);
            this.LvUsrUnsel.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.LvUsrUnsel.TabIndex = 17;
            this.LvUsrUnsel.UseCompatibleStateImageBehavior = false;
            this.LvUsrUnsel.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "UserName";
            this.columnHeader1.Width = 80;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Full Name";
            this.columnHeader2.Width = 80;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Group";
            this.columnHeader3.Width = 80;
            // 
            // tbDbImport
            // 
            this.tbDbImport.Controls.Add(this.PanelDBLogin);
            this.tbDbImport.Controls.Add(this.label7);
            this.tbDbImport.Controls.Add(this.groupBox4);
            this.tbDbImport.Controls.Add(this.GBxAccessFile);
            this.tbDbImport.Controls.Add(this.groupBox5);
            this.tbDbImport.Location = new System.Drawing.Point(4, 24);
            this.tbDbImport.Name = "tbDbImport";
            this.tbDbImport.Padding = new System.Windows.Forms.Padding(3);
            this.tbDbImport.Size = new System.Drawing.Size(605, 369);
            this.tbDbImport.TabIndex = 5;
            this.tbDbImport.Text = "DB";
            this.tbDbImport.UseVisualStyleBackColor = true;
            // 
            // PanelDBLogin
            // 
            this.PanelDBLogin.BackColor = System.Drawing.Color.Transparent;
            this.PanelDBLogin.Controls.Add(this.chkWinAuth);
            this.PanelDBLogin.Controls.Add(this.LblDBName);
            this.PanelDBLogin.Controls.Add(this.btnDbConnect);
            this.PanelDBLogin.Controls.Add(this.txtPort);
            this.PanelDBLogin.Controls.Add(this.LblPort);
            this.PanelDBLogin.Controls.Add(this.txtPwd);
            this.PanelDBLogin.Controls.Add(this.LblPwd);
            this.PanelDBLogin.Controls.Add(this.txtDBName);
            this.PanelDBLogin.Controls.Add(this.txtUsrName);
            this.PanelDBLogin.Controls.Add(this.LblUsrName);
            this.PanelDBLogin.Controls.Add(this.txtSrvName);
            this.PanelDBLogin.Controls.Add(this.LblSrvName);
            this.PanelDBLogin.Location = new System.Drawing.Point(29, 238);
            this.PanelDBLogin.Name = "PanelDBLogin";
            this.PanelDBLogin.Size = new System.Drawing.Size(536, 90);
            this.PanelDBLogin.TabIndex = 29;
            // 
            // chkWinAuth
            // 
            this.chkWinAuth.AutoSize = true;
            this.chkWinAuth.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkWinAuth.Location = new System.Drawing.Point(265, 60);
            this.chkWinAuth.Name = "chkWinAuth";
            this.chkWinAuth.Size = new System.Drawing.Size(156, 19);
            this.chkWinAuth.TabIndex = 7;
            this.chkWinAuth.Text = "Windows Authentication";
            this.chkWinAuth.UseVisualStyleBackColor = true;
            // 
            // LblDBName
            // 
            this.LblDBName.AutoSize = true;
            this.LblDBName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.LblDBName.Location = new System.Drawing.Point(26, 61);
            this.LblDBName.Name = "LblDBName";
            this.LblDBName.Size = new System.Drawing.Size(60, 15);
            this.LblDBName.TabIndex = 3;
            this.LblDBName.Text = "Database";
            // 
            // btnDbConnect
            // 
            this.btnDbConnect.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnDbConnect.Location = new System.Drawing.Point(412, 59);
            this.btnDbConnect.Name = "btnDbConnect";
            this.btnDbConnect.Size = new System.Drawing.Size(82, 22);
            this.btnDbConnect.TabIndex = 6;
            this.btnDbConnect.Text = "Connect";
            this.btnDbConnect.UseVisualStyleBackColor = true;
            this.btnDbConnect.Click += new System.EventHandler(this.btnDbConnect_Click);
            // 
            // txtPort
            // 
            this.txtPort.Location = new System.Drawing.Point(353, 4);
            this.txtPort.Name = "txtPort";
            this.txtPort.Size = new System.Drawing.Size(135, 21);
            this.txtPort.TabIndex = 3;
            // 
            // LblPort
            // 
            this.LblPort.AutoSize = true;
            this.LblPort.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.LblPort.Location = new System.Drawing.Point(262, 7);
            this.LblPort.Name = "LblPort";
            this.LblPort.Size = new System.Drawing.Size(85, 15);
            this.LblPort.TabIndex = 0;
            this.LblPort.Text = "Database Port";
            // 
            // txtPwd
            // 
            this.txtPwd.Location = new System.Drawing.Point(353, 33);
            this.txtPwd.Name = "txtPwd";
            this.txtPwd.Size = new System.Drawing.Size(135, 21);
            this.txtPwd.TabIndex = 4;
            this.txtPwd.UseSystemPasswordChar = true;
            // 
            // LblPwd
            // 
            this.LblPwd.AutoSize = true;
            this.LblPwd.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.LblPwd.Location = new System.Drawing.Point(262, 38);
            this.LblPwd.Name = "LblPwd";
            this.LblPwd.Size = new System.Drawing.Size(61, 15);
            this.LblPwd.TabIndex = 0;
            this.LblPwd.Text = "Password";
            // 
            // txtDBName
            // 
            this.txtDBName.Location = new System.Drawing.Point(115, 56);
            this.txtDBName.Name = "txtDBName";
            this.txtDBName.Size = new System.Drawing.Size(135, 21);
            this.txtDBName.TabIndex = 5;
            // 
            // txtUsrName
            // 
            this.txtUsrName.Location = new System.Drawing.Point(115, 30);
            this.txtUsrName.Name = "txtUsrName";
            this.txtUsrName.Size = new System.Drawing.Size(135, 21);
            this.txtUsrName.TabIndex = 2;
            // 
            // LblUsrName
            // 
            this.LblUsrName.AutoSize = true;
            this.LblUsrName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.LblUsrName.Location = new System.Drawing.Point(26, 33);
            this.LblUsrName.Name = "LblUsrName";
            this.LblUsrName.Size = new System.Drawing.Size(70, 15);
            this.LblUsrName.TabIndex = 0;
            this.LblUsrName.Text = "User Name";
            // 
            // txtSrvName
            // 
            this.txtSrvName.Location = new System.Drawing.Point(115, 4);
            this.txtSrvName.Name = "txtSrvName";
            this.txtSrvName.Size = new System.Drawing.Size(135, 21);
            this.txtSrvName.TabIndex = 1;
            // 
            // LblSrvName
            // 
            this.LblSrvName.AutoSize = true;
            this.LblSrvName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.LblSrvName.Location = new System.Drawing.Point(26, 7);
            this.LblSrvName.Name = "LblSrvName";
            this.LblSrvName.Size = new System.Drawing.Size(77, 15);
            this.LblSrvName.TabIndex = 0;
            this.LblSrvName.Text = "Server name";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label7.Location = new System.Drawing.Point(34, 22);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(216, 15);
            this.label7.TabIndex = 25;
            this.label7.Text = "Import user information from database";
            // 
            // groupBox4
            // 
            this.groupBox4.BackColor = System.Drawing.Color.Transparent;
            this.groupBox4.Controls.Add(this.cmbTableSel);
            this.groupBox4.Controls.Add(this.label5);
            this.groupBox4.Controls.Add(this.cmbDBType);
            this.groupBox4.Controls.Add(this.label6);
            this.groupBox4.Location = new System.Drawing.Point(27, 181);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(539, 44);
            this.groupBox4.TabIndex = 26;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Data Source";
            // 
            // cmbTableSel
            // 
            this.cmbTableSel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTableSel.FormattingEnabled = true;
            this.cmbTableSel.Location = new System.Drawing.Point(346, 14);
            this.cmbTableSel.Name = "cmbTableSel";
            this.cmbTableSel.Size = new System.Drawing.Size(151, 23);
            this.cmbTableSel.TabIndex = 23;
            this.cmbTableSel.SelectedIndexChanged += new System.EventHandler(this.cmbTableSel_SelectedIndexChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label5.Location = new System.Drawing.Point(21, 20);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(92, 15);
            this.label5.TabIndex = 20;
            this.label5.Text = "Database Type:";
            // 
            // cmbDBType
            // 
            this.cmbDBType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDBType.FormattingEnabled = true;
            this.cmbDBType.Items.AddRange(new object[] {
            "Microsoft Access 2003",
            "Microsoft SQL Server",
            "My SQL 5.0"});
            this.cmbDBType.Location = new System.Drawing.Point(110, 16);
            this.cmbDBType.Name = "cmbDBType";
            this.cmbDBType.Size = new System.Drawing.Size(151, 23);
            this.cmbDBType.TabIndex = 21;
            this.cmbDBType.SelectedIndexChanged += new System.EventHandler(this.cmbDBType_SelectedIndexChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label6.Location = new System.Drawing.Point(303, 20);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(41, 15);
            this.label6.TabIndex = 20;
            this.label6.Text = "Table:";
            // 
            // GBxAccessFile
            // 
            this.GBxAccessFile.BackColor = System.Drawing.Color.Transparent;
            this.GBxAccessFile.Controls.Add(this.txtMdbFilePath);
            this.GBxAccessFile.Controls.Add(this.LblFilePath);
            this.GBxAccessFile.Controls.Add(this.btnMdbBrower);
            this.GBxAccessFile.Location = new System.Drawing.Point(42, 240);
            this.GBxAccessFile.Name = "GBxAccessFile";
            this.GBxAccessFile.Size = new System.Drawing.Size(482, 54);
            this.GBxAccessFile.TabIndex = 27;
            this.GBxAccessFile.TabStop = false;
            this.GBxAccessFile.Text = "Select *.mdb file to import";
            // 
            // txtMdbFilePath
            // 
            this.txtMdbFilePath.Location = new System.Drawing.Point(73, 23);
            this.txtMdbFilePath.Name = "txtMdbFilePath";
            this.txtMdbFilePath.Size = new System.Drawing.Size(310, 21);
            this.txtMdbFilePath.TabIndex = 10;
            // 
            // LblFilePath
            // 
            this.LblFilePath.AutoSize = true;
            this.LblFilePath.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.LblFilePath.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.LblFilePath.Location = new System.Drawing.Point(10, 26);
            this.LblFilePath.Name = "LblFilePath";
            this.LblFilePath.Size = new System.Drawing.Size(61, 13);
            this.LblFilePath.TabIndex = 9;
            this.LblFilePath.Text = "File Path:";
            // 
            // btnMdbBrower
            // 
            this.btnMdbBrower.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnMdbBrower.Location = new System.Drawing.Point(389, 20);
            this.btnMdbBrower.Name = "btnMdbBrower";
            this.btnMdbBrower.Size = new System.Drawing.Size(75, 25);
            this.btnMdbBrower.TabIndex = 8;
            this.btnMdbBrower.Text = "Browse..";
            this.btnMdbBrower.UseVisualStyleBackColor = true;
            this.btnMdbBrower.Click += new System.EventHandler(this.btnMdbBrower_Click);
            // 
            // groupBox5
            // 
            this.groupBox5.BackColor = System.Drawing.Color.Transparent;
            this.groupBox5.Controls.Add(this.label3);
            this.groupBox5.Controls.Add(this.lblShow);
            this.groupBox5.Controls.Add(this.cmbMailCol);
            this.groupBox5.Controls.Add(this.cmbCrdIDCol);
            this.groupBox5.Controls.Add(this.cmbUsrNameCol);
            this.groupBox5.Controls.Add(this.LblCardID);
            this.groupBox5.Controls.Add(this.LblUserName);
            this.groupBox5.Controls.Add(this.cmbFullNameCol);
            this.groupBox5.Controls.Add(this.cmbGrpCol);
            this.groupBox5.Controls.Add(this.LblEmailAddr);
            this.groupBox5.Controls.Add(this.LblGroupName);
            this.groupBox5.Location = new System.Drawing.Point(27, 49);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(539, 132);
            this.groupBox5.TabIndex = 28;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "User Information";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.label3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label3.Location = new System.Drawing.Point(252, 20);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(57, 13);
            this.label3.TabIndex = 29;
            this.label3.Text = "Full Name:";
            // 
            // lblShow
            // 
            this.lblShow.AutoSize = true;
            this.lblShow.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblShow.Location = new System.Drawing.Point(20, 112);
            this.lblShow.Name = "lblShow";
            this.lblShow.Size = new System.Drawing.Size(0, 15);
            this.lblShow.TabIndex = 23;
            // 
            // cmbMailCol
            // 
            this.cmbMailCol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMailCol.FormattingEnabled = true;
            this.cmbMailCol.Location = new System.Drawing.Point(105, 81);
            this.cmbMailCol.Name = "cmbMailCol";
            this.cmbMailCol.Size = new System.Drawing.Size(220, 23);
            this.cmbMailCol.TabIndex = 21;
            // 
            // cmbCrdIDCol
            // 
            this.cmbCrdIDCol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCrdIDCol.FormattingEnabled = true;
            this.cmbCrdIDCol.Location = new System.Drawing.Point(317, 44);
            this.cmbCrdIDCol.Name = "cmbCrdIDCol";
            this.cmbCrdIDCol.Size = new System.Drawing.Size(219, 23);
            this.cmbCrdIDCol.TabIndex = 28;
            // 
            // cmbUsrNameCol
            // 
            this.cmbUsrNameCol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbUsrNameCol.FormattingEnabled = true;
            this.cmbUsrNameCol.Location = new System.Drawing.Point(105, 17);
            this.cmbUsrNameCol.Name = "cmbUsrNameCol";
            this.cmbUsrNameCol.Size = new System.Drawing.Size(121, 23);
            this.cmbUsrNameCol.TabIndex = 22;
            // 
            // LblCardID
            // 
            this.LblCardID.AutoSize = true;
            this.LblCardID.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.LblCardID.Location = new System.Drawing.Point(252, 49);
            this.LblCardID.Name = "LblCardID";
            this.LblCardID.Size = new System.Drawing.Size(51, 15);
            this.LblCardID.TabIndex = 27;
            this.LblCardID.Text = "Card ID:";
            // 
            // LblUserName
            // 
            this.LblUserName.AutoSize = true;
            this.LblUserName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.LblUserName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.LblUserName.Location = new System.Drawing.Point(14, 25);
            this.LblUserName.Name = "LblUserName";
            this.LblUserName.Size = new System.Drawing.Size(60, 13);
            this.LblUserName.TabIndex = 23;
            this.LblUserName.Text = "UserName:";
            // 
            // cmbFullNameCol
            // 
            this.cmbFullNameCol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFullNameCol.FormattingEnabled = true;
            this.cmbFullNameCol.Location = new System.Drawing.Point(317, 17);
            this.cmbFullNameCol.Name = "cmbFullNameCol";
            this.cmbFullNameCol.Size = new System.Drawing.Size(219, 23);
            this.cmbFullNameCol.TabIndex = 26;
            // 
            // cmbGrpCol
            // 
            this.cmbGrpCol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbGrpCol.FormattingEnabled = true;
            this.cmbGrpCol.Location = new System.Drawing.Point(105, 49);
            this.cmbGrpCol.Name = "cmbGrpCol";
            this.cmbGrpCol.Size = new System.Drawing.Size(121, 23);
            this.cmbGrpCol.TabIndex = 20;
            // 
            // LblEmailAddr
            // 
            this.LblEmailAddr.AutoSize = true;
            this.LblEmailAddr.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.LblEmailAddr.Location = new System.Drawing.Point(14, 91);
            this.LblEmailAddr.Name = "LblEmailAddr";
            this.LblEmailAddr.Size = new System.Drawing.Size(89, 15);
            this.LblEmailAddr.TabIndex = 25;
            this.LblEmailAddr.Text = "Email Address:";
            // 
            // LblGroupName
            // 
            this.LblGroupName.AutoSize = true;
            this.LblGroupName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.LblGroupName.Location = new System.Drawing.Point(14, 57);
            this.LblGroupName.Name = "LblGroupName";
            this.LblGroupName.Size = new System.Drawing.Size(78, 15);
            this.LblGroupName.TabIndex = 24;
            this.LblGroupName.Text = "GroupName:";
            // 
            // tbFileImport
            // 
            this.tbFileImport.Controls.Add(this.ChkIgFirst);
            this.tbFileImport.Controls.Add(this.label12);
            this.tbFileImport.Controls.Add(this.cmbPwdColF);
            this.tbFileImport.Controls.Add(this.LblPassword);
            this.tbFileImport.Controls.Add(this.cmbCrdIDColF);
            this.tbFileImport.Controls.Add(this.label4);
            this.tbFileImport.Controls.Add(this.groupBox6);
            this.tbFileImport.Controls.Add(this.cmbUsrColF);
            this.tbFileImport.Controls.Add(this.label9);
            this.tbFileImport.Controls.Add(this.cmbMailColF);
            this.tbFileImport.Controls.Add(this.label10);
            this.tbFileImport.Controls.Add(this.label11);
            this.tbFileImport.Controls.Add(this.cmbUsrNameF);
            this.tbFileImport.Controls.Add(this.cmbGrpColF);
            this.tbFileImport.Location = new System.Drawing.Point(4, 24);
            this.tbFileImport.Name = "tbFileImport";
            this.tbFileImport.Padding = new System.Windows.Forms.Padding(3);
            this.tbFileImport.Size = new System.Drawing.Size(605, 369);
            this.tbFileImport.TabIndex = 6;
            this.tbFileImport.Text = "File";
            this.tbFileImport.UseVisualStyleBackColor = true;
            // 
            // ChkIgFirst
            // 
            this.ChkIgFirst.AutoSize = true;
            this.ChkIgFirst.Location = new System.Drawing.Point(391, 319);
            this.ChkIgFirst.Name = "ChkIgFirst";
            this.ChkIgFirst.Size = new System.Drawing.Size(106, 19);
            this.ChkIgFirst.TabIndex = 31;
            this.ChkIgFirst.Text = "Ignore first row";
            this.ChkIgFirst.UseVisualStyleBackColor = true;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.BackColor = System.Drawing.Color.Transparent;
            this.label12.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label12.Location = new System.Drawing.Point(52, 25);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(181, 15);
            this.label12.TabIndex = 30;
            this.label12.Text = "Import user information from file";
            // 
            // cmbPwdColF
            // 
            this.cmbPwdColF.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPwdColF.FormattingEnabled = true;
            this.cmbPwdColF.Location = new System.Drawing.Point(143, 200);
            this.cmbPwdColF.Name = "cmbPwdColF";
            this.cmbPwdColF.Size = new System.Drawing.Size(219, 23);
            this.cmbPwdColF.TabIndex = 29;
            // 
            // LblPassword
            // 
            this.LblPassword.AutoSize = true;
            this.LblPassword.BackColor = System.Drawing.Color.Transparent;
            this.LblPassword.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.LblPassword.Location = new System.Drawing.Point(52, 208);
            this.LblPassword.Name = "LblPassword";
            this.LblPassword.Size = new System.Drawing.Size(64, 15);
            this.LblPassword.TabIndex = 28;
            this.LblPassword.Text = "Password:";
            // 
            // cmbCrdIDColF
            // 
            this.cmbCrdIDColF.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCrdIDColF.FormattingEnabled = true;
            this.cmbCrdIDColF.Location = new System.Drawing.Point(143, 163);
            this.cmbCrdIDColF.Name = "cmbCrdIDColF";
            this.cmbCrdIDColF.Size = new System.Drawing.Size(219, 23);
            this.cmbCrdIDColF.TabIndex = 27;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label4.Location = new System.Drawing.Point(52, 171);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(51, 15);
            this.label4.TabIndex = 26;
            this.label4.Text = "Card ID:";
            // 
            // groupBox6
            // 
            this.groupBox6.BackColor = System.Drawing.Color.Transparent;
            this.groupBox6.Controls.Add(this.txtFilePath);
            this.groupBox6.Controls.Add(this.label8);
            this.groupBox6.Controls.Add(this.btnBrowseF);
            this.groupBox6.Location = new System.Drawing.Point(71, 242);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(482, 61);
            this.groupBox6.TabIndex = 25;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Select file to import";
            // 
            // txtFilePath
            // 
            this.txtFilePath.Location = new System.Drawing.Point(73, 23);
            this.txtFilePath.Name = "txtFilePath";
            this.txtFilePath.Size = new System.Drawing.Size(310, 21);
            this.txtFilePath.TabIndex = 10;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.label8.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label8.Location = new System.Drawing.Point(10, 26);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(61, 13);
            this.label8.TabIndex = 9;
            this.label8.Text = "File Path:";
            // 
            // btnBrowseF
            // 
            this.btnBrowseF.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnBrowseF.Location = new System.Drawing.Point(389, 20);
            this.btnBrowseF.Name = "btnBrowseF";
            this.btnBrowseF.Size = new System.Drawing.Size(75, 25);
            this.btnBrowseF.TabIndex = 8;
            this.btnBrowseF.Text = "Browse..";
            this.btnBrowseF.UseVisualStyleBackColor = true;
            this.btnBrowseF.Click += new System.EventHandler(this.btnBrowseF_Click);
            // 
            // cmbUsrColF
            // 
            this.cmbUsrColF.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbUsrColF.FormattingEnabled = true;
            this.cmbUsrColF.Location = new System.Drawing.Point(333, 67);
            this.cmbUsrColF.Name = "cmbUsrColF";
            this.cmbUsrColF.Size = new System.Drawing.Size(121, 23);
            this.cmbUsrColF.TabIndex = 24;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.BackColor = System.Drawing.Color.Transparent;
            this.label9.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label9.Location = new System.Drawing.Point(52, 141);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(89, 15);
            this.label9.TabIndex = 21;
            this.label9.Text = "Email Address:";
            // 
            // cmbMailColF
            // 
            this.cmbMailColF.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMailColF.FormattingEnabled = true;
            this.cmbMailColF.Location = new System.Drawing.Point(143, 131);
            this.cmbMailColF.Name = "cmbMailColF";
            this.cmbMailColF.Size = new System.Drawing.Size(220, 23);
            this.cmbMailColF.TabIndex = 18;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.BackColor = System.Drawing.Color.Transparent;
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.label10.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label10.Location = new System.Drawing.Point(52, 75);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(60, 13);
            this.label10.TabIndex = 23;
            this.label10.Text = "UserName:";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.BackColor = System.Drawing.Color.Transparent;
            this.label11.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label11.Location = new System.Drawing.Point(52, 107);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(78, 15);
            this.label11.TabIndex = 22;
            this.label11.Text = "GroupName:";
            // 
            // cmbUsrNameF
            // 
            this.cmbUsrNameF.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbUsrNameF.FormattingEnabled = true;
            this.cmbUsrNameF.Items.AddRange(new object[] {
            "User Name",
            "User Full Name"});
            this.cmbUsrNameF.Location = new System.Drawing.Point(143, 67);
            this.cmbUsrNameF.Name = "cmbUsrNameF";
            this.cmbUsrNameF.Size = new System.Drawing.Size(121, 23);
            this.cmbUsrNameF.TabIndex = 19;
            // 
            // cmbGrpColF
            // 
            this.cmbGrpColF.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbGrpColF.FormattingEnabled = true;
            this.cmbGrpColF.Location = new System.Drawing.Point(143, 99);
            this.cmbGrpColF.Name = "cmbGrpColF";
            this.cmbGrpColF.Size = new System.Drawing.Size(219, 23);
            this.cmbGrpColF.TabIndex = 20;
            // 
            // tbImport
            // 
            this.tbImport.Controls.Add(this.lblShImport);
            this.tbImport.Controls.Add(this.pgBar);
            this.tbImport.Controls.Add(this.groupBox7);
            this.tbImport.Location = new System.Drawing.Point(4, 24);
            this.tbImport.Name = "tbImport";
            this.tbImport.Padding = new System.Windows.Forms.Padding(3);
            this.tbImport.Size = new System.Drawing.Size(605, 369);
            this.tbImport.TabIndex = 7;
            this.tbImport.Text = "Import";
            this.tbImport.UseVisualStyleBackColor = true;
            // 
            // lblShImport
            // 
            this.lblShImport.AutoSize = true;
            this.lblShImport.Location = new System.Drawing.Point(89, 323);
            this.lblShImport.Name = "lblShImport";
            this.lblShImport.Size = new System.Drawing.Size(38, 15);
            this.lblShImport.TabIndex = 4;
            this.lblShImport.Text = "Show";
            // 
            // pgBar
            // 
            this.pgBar.Location = new System.Drawing.Point(87, 284);
            this.pgBar.Name = "pgBar";
            this.pgBar.Size = new System.Drawing.Size(442, 23);
            this.pgBar.TabIndex = 3;
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.lblShAutoSyncOn);
            this.groupBox7.Controls.Add(this.lblShAutoSync);
            this.groupBox7.Controls.Add(this.lblShBaseOn);
            this.groupBox7.Controls.Add(this.label15);
            this.groupBox7.Controls.Add(this.lblImportMode);
            this.groupBox7.Controls.Add(this.lblShMode);
            this.groupBox7.Location = new System.Drawing.Point(87, 74);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(442, 178);
            this.groupBox7.TabIndex = 2;
            this.groupBox7.TabStop = false;
            // 
            // lblShAutoSyncOn
            // 
            this.lblShAutoSyncOn.AutoSize = true;
            this.lblShAutoSyncOn.Location = new System.Drawing.Point(166, 127);
            this.lblShAutoSyncOn.Name = "lblShAutoSyncOn";
            this.lblShAutoSyncOn.Size = new System.Drawing.Size(23, 15);
            this.lblShAutoSyncOn.TabIndex = 5;
            this.lblShAutoSyncOn.Text = "On";
            // 
            // lblShAutoSync
            // 
            this.lblShAutoSync.AutoSize = true;
            this.lblShAutoSync.Location = new System.Drawing.Point(26, 127);
            this.lblShAutoSync.Name = "lblShAutoSync";
            this.lblShAutoSync.Size = new System.Drawing.Size(100, 15);
            this.lblShAutoSync.TabIndex = 4;
            this.lblShAutoSync.Text = "Auto Sync Status:";
            // 
            // lblShBaseOn
            // 
            this.lblShBaseOn.AutoSize = true;
            this.lblShBaseOn.Location = new System.Drawing.Point(114, 72);
            this.lblShBaseOn.Name = "lblShBaseOn";
            this.lblShBaseOn.Size = new System.Drawing.Size(61, 15);
            this.lblShBaseOn.TabIndex = 3;
            this.lblShBaseOn.Text = "DataBase";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(26, 72);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(57, 15);
            this.label15.TabIndex = 2;
            this.label15.Text = "Base On:";
            // 
            // lblImportMode
            // 
            this.lblImportMode.AutoSize = true;
            this.lblImportMode.Location = new System.Drawing.Point(23, 30);
            this.lblImportMode.Name = "lblImportMode";
            this.lblImportMode.Size = new System.Drawing.Size(77, 15);
            this.lblImportMode.TabIndex = 0;
            this.lblImportMode.Text = "ImportMode:";
            // 
            // lblShMode
            // 
            this.lblShMode.AutoSize = true;
            this.lblShMode.Location = new System.Drawing.Point(111, 30);
            this.lblShMode.Name = "lblShMode";
            this.lblShMode.Size = new System.Drawing.Size(157, 15);
            this.lblShMode.TabIndex = 1;
            this.lblShMode.Text = "Domain or Computer Mode";
            // 
            // btnNext
            // 
            this.btnNext.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnNext.Location = new System.Drawing.Point(509, 411);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(75, 23);
            this.btnNext.TabIndex = 9;
            this.btnNext.Text = "&Next";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // BtnExit
            // 
            this.BtnExit.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.BtnExit.Location = new System.Drawing.Point(334, 411);
            this.BtnExit.Name = "BtnExit";
            this.BtnExit.Size = new System.Drawing.Size(75, 23);
            this.BtnExit.TabIndex = 8;
            this.BtnExit.Text = "&Exit";
            this.BtnExit.UseVisualStyleBackColor = true;
            this.BtnExit.Click += new System.EventHandler(this.BtnExit_Click);
            // 
            // BtnPrevious
            // 
            this.BtnPrevious.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.BtnPrevious.Location = new System.Drawing.Point(425, 411);
            this.BtnPrevious.Name = "BtnPrevious";
            this.BtnPrevious.Size = new System.Drawing.Size(75, 23);
            this.BtnPrevious.TabIndex = 10;
            this.BtnPrevious.Text = "&Previous";
            this.BtnPrevious.UseVisualStyleBackColor = true;
            this.BtnPrevious.Click += new System.EventHandler(this.BtnPrevious_Click);
            // 
            // lblMsg
            // 
            this.lblMsg.AutoSize = true;
            this.lblMsg.Location = new System.Drawing.Point(13, 416);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(58, 15);
            this.lblMsg.TabIndex = 11;
            this.lblMsg.Text = "message";
            // 
            // FrmImportUserWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(620, 438);
            this.Controls.Add(this.lblMsg);
            this.Controls.Add(this.BtnPrevious);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.BtnExit);
            this.Controls.Add(this.tabctrl);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmImportUserWizard";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ImportUserWizard";
            this.Load += new System.EventHandler(this.FrmImportUserWizard_Load);
            this.tabctrl.ResumeLayout(false);
            this.tbModeSel.ResumeLayout(false);
            this.tbModeSel.PerformLayout();
            this.groupBoxModeSel.ResumeLayout(false);
            this.groupBoxModeSel.PerformLayout();
            this.tbSetting.ResumeLayout(false);
            this.tbSetting.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.SyncGroupbx.ResumeLayout(false);
            this.SyncGroupbx.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.tbCmpSel.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.tbGroupSel.ResumeLayout(false);
            this.tbGroupSel.PerformLayout();
            this.tbUserSel.ResumeLayout(false);
            this.tbUserSel.PerformLayout();
            this.tbDbImport.ResumeLayout(false);
            this.tbDbImport.PerformLayout();
            this.PanelDBLogin.ResumeLayout(false);
            this.PanelDBLogin.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.GBxAccessFile.ResumeLayout(false);
            this.GBxAccessFile.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.tbFileImport.ResumeLayout(false);
            this.tbFileImport.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.tbImport.ResumeLayout(false);
            this.tbImport.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TabControl tabctrl;
        private System.Windows.Forms.TabPage tbModeSel;
        private System.Windows.Forms.TabPage tbSetting;
        private System.Windows.Forms.TabPage tbCmpSel;
        private System.Windows.Forms.TabPage tbGroupSel;
        private System.Windows.Forms.TabPage tbUserSel;
        private System.Windows.Forms.TabPage tbDbImport;
        private System.Windows.Forms.TabPage tbFileImport;
        private System.Windows.Forms.GroupBox groupBoxModeSel;
        private System.Windows.Forms.RadioButton RdoCmpMode;
        private System.Windows.Forms.RadioButton RdoDbMode;
        private System.Windows.Forms.RadioButton RdoFileMode;
        private System.Windows.Forms.Label frm;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Button BtnExit;
        private System.Windows.Forms.Button BtnPrevious;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox SyncGroupbx;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox ChkBxAutoSync;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RadioButton RdoBaseSrc;
        private System.Windows.Forms.RadioButton RdoBaseDB;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.RadioButton RdoMixMode;
        private System.Windows.Forms.RadioButton RdoNtMode;
        private System.Windows.Forms.RadioButton RdoOuMode;
        private System.Windows.Forms.Button btnUsrMvAllToLeft;
        private System.Windows.Forms.Button btnUsrMvToLeft;
        private System.Windows.Forms.Button btnUsrMvAllToRight;
        private System.Windows.Forms.Button btnUsrMvToRight;
        private System.Windows.Forms.ListView LvUsrSel;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ListView LvUsrUnsel;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.Button btnGrpMvAllLeft;
        private System.Windows.Forms.Button btnGrpMvLeft;
        private System.Windows.Forms.Button btnGrpMvAllRight;
        private System.Windows.Forms.Button btnGrpMvRight;
        private System.Windows.Forms.ListView lvGrpSel;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.ListView lvGrpUnsel;
        private System.Windows.Forms.ColumnHeader clGroup;
        private System.Windows.Forms.Panel PanelDBLogin;
        private System.Windows.Forms.CheckBox chkWinAuth;
        private System.Windows.Forms.Label LblDBName;
        private System.Windows.Forms.Button btnDbConnect;
        private System.Windows.Forms.TextBox txtPort;
        private System.Windows.Forms.Label LblPort;
        private System.Windows.Forms.TextBox txtPwd;
        private System.Windows.Forms.Label LblPwd;
        private System.Windows.Forms.TextBox txtDBName;
        private System.Windows.Forms.TextBox txtUsrName;
        private System.Windows.Forms.Label LblUsrName;
        private System.Windows.Forms.TextBox txtSrvName;
        private System.Windows.Forms.Label LblSrvName;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.ComboBox cmbTableSel;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox cmbDBType;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.GroupBox GBxAccessFile;
        private System.Windows.Forms.TextBox txtMdbFilePath;
        private System.Windows.Forms.Label LblFilePath;
        private System.Windows.Forms.Button btnMdbBrower;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblShow;
        private System.Windows.Forms.ComboBox cmbMailCol;
        private System.Windows.Forms.ComboBox cmbCrdIDCol;
        private System.Windows.Forms.ComboBox cmbUsrNameCol;
        private System.Windows.Forms.Label LblCardID;
        private System.Windows.Forms.Label LblUserName;
        private System.Windows.Forms.ComboBox cmbFullNameCol;
        private System.Windows.Forms.ComboBox cmbGrpCol;
        private System.Windows.Forms.Label LblEmailAddr;
        private System.Windows.Forms.Label LblGroupName;
        private System.Windows.Forms.ComboBox cmbPwdColF;
        private System.Windows.Forms.Label LblPassword;
        private System.Windows.Forms.ComboBox cmbCrdIDColF;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.TextBox txtFilePath;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button btnBrowseF;
        private System.Windows.Forms.ComboBox cmbUsrColF;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox cmbMailColF;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.ComboBox cmbUsrNameF;
        private System.Windows.Forms.ComboBox cmbGrpColF;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label lblMsg;
        private System.Windows.Forms.TabPage tbImport;
        private System.Windows.Forms.Label lblImportMode;
        private System.Windows.Forms.Label lblShMode;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label lblShBaseOn;
        private System.Windows.Forms.Label lblShAutoSync;
        private System.Windows.Forms.Label lblShAutoSyncOn;
        private System.Windows.Forms.Label lblShImport;
        private System.Windows.Forms.ProgressBar pgBar;
        private System.Windows.Forms.CheckBox ChkIgFirst;
    }
}

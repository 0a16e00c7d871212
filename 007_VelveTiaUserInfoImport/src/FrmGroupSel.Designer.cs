namespace VelveTia.UserInfoImport
{
    partial class FrmGroupSel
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmGroupSel));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.LoadLabel = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.GroupSelNext = new System.Windows.Forms.Button();
            this.BtnExit = new System.Windows.Forms.Button();
            this.GroupSelPrevious = new System.Windows.Forms.Button();
            this.pnlBody = new System.Windows.Forms.Panel();
            this.panel7 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.pnlNotOuMode = new System.Windows.Forms.Panel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.LvUnselected = new System.Windows.Forms.ListView();
            this.columnHeader1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.BtnMvToRight = new System.Windows.Forms.Button();
            this.BtnMvAllToLeft = new System.Windows.Forms.Button();
            this.BtnMvAllToRight = new System.Windows.Forms.Button();
            this.BtnMvToLeft = new System.Windows.Forms.Button();
            this.LvSelected = new System.Windows.Forms.ListView();
            this.columnHeader2 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.panel3 = new System.Windows.Forms.Panel();
            this.chkMultipleGroup = new System.Windows.Forms.CheckBox();
            this.lblDescripstion0 = new System.Windows.Forms.Label();
            this.panel6 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.treeViewSelectedGroups = new VelveTia.UserInfoImport.MyTreeView();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel1.SuspendLayout();
            this.pnlBottom.SuspendLayout();
            this.panel2.SuspendLayout();
            this.pnlBody.SuspendLayout();
            this.panel7.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel4.SuspendLayout();
            this.pnlNotOuMode.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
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
            // LoadLabel
            // 
            this.LoadLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.LoadLabel.AutoSize = true;
            this.LoadLabel.BackColor = System.Drawing.Color.Transparent;
            this.LoadLabel.Location = new System.Drawing.Point(21, 6);
            this.LoadLabel.Name = "LoadLabel";
            this.LoadLabel.Size = new System.Drawing.Size(0, 15);
            this.LoadLabel.TabIndex = 11;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::VelveTia.UserInfoImport.Properties.Resources.PrintUsage;
            this.pictureBox1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pictureBox1.Location = new System.Drawing.Point(14, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(49, 48);
            this.pictureBox1.TabIndex = 17;
            this.pictureBox1.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
            this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label1.Location = new System.Drawing.Point(103, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(318, 31);
            this.label1.TabIndex = 18;
            this.label1.Text = "User information import";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(248)))), ((int)(((byte)(251)))));
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(584, 67);
            this.panel1.TabIndex = 19;
            // 
            // pnlBottom
            // 
            this.pnlBottom.BackColor = System.Drawing.Color.Transparent;
            this.pnlBottom.Controls.Add(this.panel2);
            this.pnlBottom.Controls.Add(this.LoadLabel);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(0, 375);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(584, 42);
            this.pnlBottom.TabIndex = 23;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Transparent;
            this.panel2.Controls.Add(this.GroupSelNext);
            this.panel2.Controls.Add(this.BtnExit);
            this.panel2.Controls.Add(this.GroupSelPrevious);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel2.Location = new System.Drawing.Point(277, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(307, 42);
            this.panel2.TabIndex = 22;
            // 
            // GroupSelNext
            // 
            this.GroupSelNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.GroupSelNext.Location = new System.Drawing.Point(198, 10);
            this.GroupSelNext.Name = "GroupSelNext";
            this.GroupSelNext.Size = new System.Drawing.Size(75, 23);
            this.GroupSelNext.TabIndex = 9;
            this.GroupSelNext.Text = "Next(&N)";
            this.GroupSelNext.UseVisualStyleBackColor = true;
            this.GroupSelNext.Click += new System.EventHandler(this.GroupSelNext_Click);
            // 
            // BtnExit
            // 
            this.BtnExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnExit.Location = new System.Drawing.Point(2, 10);
            this.BtnExit.Name = "BtnExit";
            this.BtnExit.Size = new System.Drawing.Size(75, 23);
            this.BtnExit.TabIndex = 8;
            this.BtnExit.Text = "&Exit(&E)";
            this.BtnExit.UseVisualStyleBackColor = true;
            this.BtnExit.Click += new System.EventHandler(this.BtnExit_Click);
            // 
            // GroupSelPrevious
            // 
            this.GroupSelPrevious.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.GroupSelPrevious.Location = new System.Drawing.Point(90, 10);
            this.GroupSelPrevious.Name = "GroupSelPrevious";
            this.GroupSelPrevious.Size = new System.Drawing.Size(95, 23);
            this.GroupSelPrevious.TabIndex = 10;
            this.GroupSelPrevious.Text = "Previoius(&P)";
            this.GroupSelPrevious.UseVisualStyleBackColor = true;
            this.GroupSelPrevious.Click += new System.EventHandler(this.GroupSelPrevious_Click);
            // 
            // pnlBody
            // 
            this.pnlBody.BackColor = System.Drawing.Color.Transparent;
            this.pnlBody.Controls.Add(this.panel7);
            this.pnlBody.Controls.Add(this.panel6);
            this.pnlBody.Controls.Add(this.panel5);
            this.pnlBody.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBody.Location = new System.Drawing.Point(0, 67);
            this.pnlBody.Name = "pnlBody";
            this.pnlBody.Size = new System.Drawing.Size(584, 308);
            this.pnlBody.TabIndex = 24;
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.groupBox1);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel7.Location = new System.Drawing.Point(15, 0);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(554, 308);
            this.panel7.TabIndex = 30;
            // 
            // groupBox1
            // 
            this.groupBox1.AutoSize = true;
            this.groupBox1.Controls.Add(this.panel4);
            this.groupBox1.Controls.Add(this.panel3);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(554, 308);
            this.groupBox1.TabIndex = 23;
            this.groupBox1.TabStop = false;
            // 
            // panel4
            // 
            this.panel4.AutoSize = true;
            this.panel4.BackColor = System.Drawing.Color.Transparent;
            this.panel4.Controls.Add(this.pnlNotOuMode);
            this.panel4.Controls.Add(this.treeViewSelectedGroups);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(3, 45);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(548, 260);
            this.panel4.TabIndex = 6;
            // 
            // pnlNotOuMode
            // 
            this.pnlNotOuMode.BackColor = System.Drawing.Color.Transparent;
            this.pnlNotOuMode.Controls.Add(this.splitContainer1);
            this.pnlNotOuMode.Location = new System.Drawing.Point(59, 6);
            this.pnlNotOuMode.Name = "pnlNotOuMode";
            this.pnlNotOuMode.Size = new System.Drawing.Size(520, 258);
            this.pnlNotOuMode.TabIndex = 26;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.LvUnselected);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(520, 258);
            this.splitContainer1.SplitterDistance = 196;
            this.splitContainer1.TabIndex = 25;
            // 
            // LvUnselected
            // 
            this.LvUnselected.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.LvUnselected.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LvUnselected.GridLines = true;
            this.LvUnselected.Location = new System.Drawing.Point(0, 0);
            this.LvUnselected.Name = "LvUnselected";
            this.LvUnselected.Size = new System.Drawing.Size(196, 258);
            this.LvUnselected.TabIndex = 25;
            this.LvUnselected.UseCompatibleStateImageBehavior = false;
            this.LvUnselected.View = System.Windows.Forms.View.Details;
            this.LvUnselected.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.SortColumnclick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Group";
            this.columnHeader1.Width = 400;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.BtnMvToRight);
            this.splitContainer2.Panel1.Controls.Add(this.BtnMvAllToLeft);
            this.splitContainer2.Panel1.Controls.Add(this.BtnMvAllToRight);
            this.splitContainer2.Panel1.Controls.Add(this.BtnMvToLeft);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.LvSelected);
            this.splitContainer2.Size = new System.Drawing.Size(320, 258);
            this.splitContainer2.SplitterDistance = 124;
            this.splitContainer2.TabIndex = 0;
            // 
            // BtnMvToRight
            // 
            this.BtnMvToRight.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnMvToRight.Location = new System.Drawing.Point(33, 42);
            this.BtnMvToRight.Name = "BtnMvToRight";
            this.BtnMvToRight.Size = new System.Drawing.Size(66, 23);
            this.BtnMvToRight.TabIndex = 27;
            this.BtnMvToRight.Text = "->";
            this.BtnMvToRight.UseVisualStyleBackColor = true;
            this.BtnMvToRight.Click += new System.EventHandler(this.BtnMvToRight_Click);
            // 
            // BtnMvAllToLeft
            // 
            this.BtnMvAllToLeft.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnMvAllToLeft.Location = new System.Drawing.Point(33, 183);
            this.BtnMvAllToLeft.Name = "BtnMvAllToLeft";
            this.BtnMvAllToLeft.Size = new System.Drawing.Size(66, 23);
            this.BtnMvAllToLeft.TabIndex = 30;
            this.BtnMvAllToLeft.Text = "<<-";
            this.BtnMvAllToLeft.UseVisualStyleBackColor = true;
            this.BtnMvAllToLeft.Click += new System.EventHandler(this.BtnMvAllToLeft_Click);
            // 
            // BtnMvAllToRight
            // 
            this.BtnMvAllToRight.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnMvAllToRight.Location = new System.Drawing.Point(33, 89);
            this.BtnMvAllToRight.Name = "BtnMvAllToRight";
            this.BtnMvAllToRight.Size = new System.Drawing.Size(66, 23);
            this.BtnMvAllToRight.TabIndex = 28;
            this.BtnMvAllToRight.Text = "->>";
            this.BtnMvAllToRight.UseVisualStyleBackColor = true;
            this.BtnMvAllToRight.Click += new System.EventHandler(this.BtnMvAllToRight_Click);
            // 
            // BtnMvToLeft
            // 
            this.BtnMvToLeft.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnMvToLeft.Location = new System.Drawing.Point(33, 136);
            this.BtnMvToLeft.Name = "BtnMvToLeft";
            this.BtnMvToLeft.Size = new System.Drawing.Size(66, 23);
            this.BtnMvToLeft.TabIndex = 29;
            this.BtnMvToLeft.Text = "<-";
            this.BtnMvToLeft.UseVisualStyleBackColor = true;
            this.BtnMvToLeft.Click += new System.EventHandler(this.BtnMvToLeft_Click);
            // 
            // LvSelected
            // 
            this.LvSelected.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2});
            this.LvSelected.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LvSelected.GridLines = true;
            this.LvSelected.Location = new System.Drawing.Point(0, 0);
            this.LvSelected.Name = "LvSelected";
            this.LvSelected.Size = new System.Drawing.Size(192, 258);
            this.LvSelected.TabIndex = 26;
            this.LvSelected.UseCompatibleStateImageBehavior = false;
            this.LvSelected.View = System.Windows.Forms.View.Details;
            this.LvSelected.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.LvSelectColumnClick);
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Group";
            this.columnHeader2.Width = 400;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(173)))), ((int)(((byte)(224)))), ((int)(((byte)(254)))));
            this.panel3.Controls.Add(this.chkMultipleGroup);
            this.panel3.Controls.Add(this.lblDescripstion0);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(3, 17);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(548, 28);
            this.panel3.TabIndex = 0;
            // 
            // chkMultipleGroup
            // 
            this.chkMultipleGroup.AutoSize = true;
            this.chkMultipleGroup.BackColor = System.Drawing.Color.Transparent;
            this.chkMultipleGroup.Location = new System.Drawing.Point(350, 6);
            this.chkMultipleGroup.Name = "chkMultipleGroup";
            this.chkMultipleGroup.Size = new System.Drawing.Size(195, 19);
            this.chkMultipleGroup.TabIndex = 1;
            this.chkMultipleGroup.Text = "Invoke Multiple Group Function";
            this.chkMultipleGroup.UseVisualStyleBackColor = false;
            // 
            // lblDescripstion0
            // 
            this.lblDescripstion0.AutoSize = true;
            this.lblDescripstion0.BackColor = System.Drawing.Color.Transparent;
            this.lblDescripstion0.Location = new System.Drawing.Point(3, 7);
            this.lblDescripstion0.Name = "lblDescripstion0";
            this.lblDescripstion0.Size = new System.Drawing.Size(178, 15);
            this.lblDescripstion0.TabIndex = 0;
            this.lblDescripstion0.Text = "Select the group to be imported";
            // 
            // panel6
            // 
            this.panel6.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel6.Location = new System.Drawing.Point(569, 0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(15, 308);
            this.panel6.TabIndex = 29;
            // 
            // panel5
            // 
            this.panel5.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel5.Location = new System.Drawing.Point(0, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(15, 308);
            this.panel5.TabIndex = 28;
            // 
            // treeViewSelectedGroups
            // 
            this.treeViewSelectedGroups.CheckBoxes = true;
            this.treeViewSelectedGroups.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.treeViewSelectedGroups.ForeColor = System.Drawing.Color.Black;
            this.treeViewSelectedGroups.Location = new System.Drawing.Point(0, 0);
            this.treeViewSelectedGroups.Name = "treeViewSelectedGroups";
            this.treeViewSelectedGroups.Size = new System.Drawing.Size(229, 276);
            this.treeViewSelectedGroups.TabIndex = 12;
            this.treeViewSelectedGroups.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeViewUnselected_AfterCheck);
            // 
            // FrmGroupSel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(207)))), ((int)(((byte)(231)))), ((int)(((byte)(243)))));
            this.ClientSize = new System.Drawing.Size(584, 417);
            this.Controls.Add(this.pnlBody);
            this.Controls.Add(this.pnlBottom);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.Name = "FrmGroupSel";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "UserInfoImport";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormCloseHandle);
            this.Load += new System.EventHandler(this.FrmGroupSel_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.pnlBottom.ResumeLayout(false);
            this.pnlBottom.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.pnlBody.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            this.panel7.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.pnlNotOuMode.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label LoadLabel;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel pnlBottom;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button GroupSelNext;
        private System.Windows.Forms.Button BtnExit;
        private System.Windows.Forms.Button GroupSelPrevious;
        private System.Windows.Forms.Panel pnlBody;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label lblDescripstion0;
        private System.Windows.Forms.CheckBox chkMultipleGroup;
        private System.Windows.Forms.Panel panel4;
        private MyTreeView treeViewSelectedGroups;
        private System.Windows.Forms.Panel pnlNotOuMode;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.ListView LvUnselected;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.Button BtnMvToRight;
        private System.Windows.Forms.Button BtnMvAllToLeft;
        private System.Windows.Forms.Button BtnMvAllToRight;
        private System.Windows.Forms.Button BtnMvToLeft;
        private System.Windows.Forms.ListView LvSelected;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Panel panel7;
    }
}

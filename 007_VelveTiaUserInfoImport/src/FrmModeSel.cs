/*
 * Drives the first step of the import wizard. On load it refuses to open unless a database
 * connection is configured. It then reads the saved options through OptionBLL into public static
 * fields and shows them on the radio buttons and card ID controls. The Next button writes the auth
 * mode and update-existing choice back through OptionBLL, hides this form, opens the next form
 * modally, and closes itself when that dialog returns. The static fields keep the chosen modes,
 * the window position and the loaded options after this form instance is gone, so they hold saved
 * values only once Load has run.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VelveTia.Business;

namespace VelveTia.UserInfoImport
{
    public partial class FrmModeSel : Form
    {
        #region "Class Level Variable"
        public static log4net.ILog log = log4net.LogManager.GetLogger("ApplicationInfoLog");
        /// <summary>
        /// Starts as NoMode, which SetModeChecked treats like the AD/computer choice through its
        /// default branch. In this form only the file and database branches of ModeSelNext_Click
        /// assign it.
        /// </summary>
        public static ImportModes ImportMode_ = ImportModes.NoMode;
        public static AuthMode AuthMode_ = AuthMode.User;
        public static ImportPeriod ImprtPeridSet = ImportPeriod.NA;

        /// <summary>
        /// Stays 0 unless auto sync is on and a period setting is stored. Convert.ToInt32 throws
        /// FormatException if that stored text is not an integer.
        /// </summary>
        public static int ImprtPeriodIndex = 0;
        public static string SubdomainName = string.Empty;
        public static string DomainUsrname = string.Empty;
        public static string DomainUsrpwd = string.Empty;
        public static bool hasException = false;

        /// <summary>
        /// A default Point is (0,0), which IsEmpty reports as empty, so Load keeps the designer's
        /// position until ModeSelNext_Click has stored a location.
        /// </summary>
        public static Point FrmLocation_;
        public static bool AutoSyncOn;
        public static bool BoolBaseDB;
        /// <summary>
        /// Empty or null means no card ID property is imported. Load and the computer-mode handler
        /// both tick the card ID box exactly when this is non-empty.
        /// </summary>
        public static string strPropCardIDName;
        public static bool UpdateExistUser;
        public static bool IsImportSubdomainData;
        public static string exceptionMode;
        public static string exceptionKeyword;
        #endregion

        public FrmModeSel()
        {
            InitializeComponent();
        }

        private void BtnExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// This procedure is to Set the Import Modes
        /// </summary>
        private void SetModeChecked()
        {
            // Set the auth mode
            switch (AuthMode_)
            {
                // Any AuthMode value other than Computer selects the user button, so one of the
                // pair always ends up checked.
                case AuthMode.User:
                    rbUser.Checked = true;
                    break;
                case AuthMode.Computer:
                    rbComputer.Checked = true;
                    break;
                default:
                    rbUser.Checked = true;
                    break;
            }

            // Set the import mode
            switch (ImportMode_)
            {
                // OU, NT group and mixed modes all map to the single AD/computer button. Checking
                // it raises RadioCmpterMode_CheckedChanged if it was unchecked, which enables the
                // card ID and auth groups and reloads the card ID name.
                case ImportModes.OuMode:
                    RadioCmpterMode.Checked = true;
                    break;
                case ImportModes.NtGroupMode:
                    RadioCmpterMode.Checked = true;
                    break;
                case ImportModes.MixMode:
                    RadioCmpterMode.Checked = true;
                    break;
                case ImportModes.FileMode:
                    RadioBtnFileMode.Checked = true;
                    break;
                case ImportModes.DbMode:
                    RadioBtnDatabase.Checked = true;
                    break;
                default:
                    RadioCmpterMode.Checked = true;
                    break;

            }

            // Both branches tick a button explicitly because the designer checks the update button
            // by default, so a false flag must move the selection.
            if (UpdateExistUser)
            {
                rbUpdateExitsUser.Checked = true;
            }
            else
            {
                rbNotUpdateExitsUser.Checked = true;
            }
        }

        private void FrmSelMode_Load(object sender, EventArgs e)
        {
            // Check DataBase
            SysConfig sc = new SysConfig();

            string dbConn = sc.DataBaseConnStr;

            // Without a connection string the form warns and closes inside Load, before any option
            // is read, so none of the static fields below is refreshed.
            if (string.IsNullOrEmpty(dbConn))
            {
                string strMsg = "";
                // The culture code picks a resource text, and any code other than the two listed
                // falls back to the English message.
                switch (Program.cultureCode)
                {
                    case 1028:
                        strMsg = Properties.Resources.DBWarningMstTxtCht;
                        break;
                    case 2052:
                        strMsg = Properties.Resources.DBWarningMstTxtChs;
                        break;
                    default:
                        strMsg = Properties.Resources.DBWarningMstTxtEng;
                        break;
                }

                MessageBox.Show(strMsg);
                Close();
                return;
            }

            if (!FrmLocation_.IsEmpty)
            {
                Location = FrmLocation_;
            }

            AutoSyncOn = OptionBLL.GetAutoSyncStatus();

            if (AutoSyncOn)
            {
                string impt_periodSet = OptionBLL.GetAutoSyncSetting(VelveTia.Common.Constant.Impt_PeriodSet);

                if (!string.IsNullOrEmpty(impt_periodSet))
                {
                    ImprtPeriodIndex = Convert.ToInt32(impt_periodSet);
                }
            }

            BoolBaseDB = Convert.ToBoolean(OptionBLL.GetImptMode());
            strPropCardIDName = OptionBLL.GetPropNameOFCardId();
            // Any stored value other than exactly "USER", including the "COMP" that
            // ModeSelNext_Click saves, maps to computer auth.
            AuthMode_ = (OptionBLL.GetAuthMode() == "USER") ? AuthMode.User : AuthMode.Computer;

            // Update existing AD user to the file/DB
            UpdateExistUser = OptionBLL.GetUpdateExistsUser();

            // Runs after all options are loaded so the buttons reflect them. The card ID block
            // below then sets the box and text again from the name already loaded.
            SetModeChecked();

            if (!string.IsNullOrEmpty(strPropCardIDName))
            {
                cbImportCardID.Checked = true;
                tbPropNameOfCardID.Text = strPropCardIDName;
            }
            else
            {
                cbImportCardID.Checked = false;
            }

            IsImportSubdomainData = OptionBLL.GetIsImportSubdomainData();


            // Any unmatched product name falls back to the same bitmap the designer puts in
            // pictureBox1. The chosen bitmap becomes the window icon through a GDI icon handle.
            SysConfig sysConfig = new SysConfig();
            sysConfig.BindImage(pictureBox1);
            System.Drawing.Bitmap icon = null;
            switch (sysConfig.ProductName)
            {
                case "PrintUsage":
                    icon = Properties.Resources.PrintUsage;
                    break;
                case "PrintSabay":
                    icon = Properties.Resources.PrintSabay;
                    break;
                case "Solvimex":
                    icon = Properties.Resources.Solvimex;
                    break;
                case "e-Bridge Print Manager":
                    icon = Properties.Resources.Solvimex;
                    break;
                case "PrintUsagePro":
                    icon = Properties.Resources.PrintUsage;
                    break;
                case "FORMULA 1":
                    icon = Properties.Resources.UDS;
                    break;
                case "SafePrint":
                    icon = Properties.Resources.SafePrint;
                    break;
                default:
                    icon = Properties.Resources.PrintUsage;
                    break;
            }
            this.Icon = System.Drawing.Icon.FromHandle(icon.GetHicon()); ;
        }

        private void StartGroupSel()
        {
            FrmGroupSel fgs = new FrmGroupSel();
            // Application.Run starts a message loop for the new form on the calling thread and
            // returns only when that form closes.
            Application.Run(fgs);
        }

        private void ModeSelNext_Click(object sender, EventArgs e)
        {
            FrmImportSet fgs = new FrmImportSet();

            // Saved before hiding so that a later FrmModeSel can restore this position in Load.
            FrmLocation_ = Location;
            // 設置用戶認證模式為 用戶認證 或 計算機認證。

            AuthMode_ = rbUser.Checked ? AuthMode.User : AuthMode.Computer;
            // Persists the choice as "USER" or "COMP", the format FrmSelMode_Load reads back.
            OptionBLL.SaveAuthMode(rbUser.Checked ? "USER" : "COMP");

            OptionBLL.SaveUpdateExistsUser(rbUpdateExitsUser.Checked);
            UpdateExistUser = rbUpdateExitsUser.Checked;

            // Import from AD or Computer
            if (RadioCmpterMode.Checked == true)
            {
                // Hide, then a modal ShowDialog, then Close: this form stays alive but invisible
                // while the next step runs, and it closes only once that dialog returns.
                Hide();
                
                // Only the user-auth branch below saves the card ID name, so with computer auth
                // the stored name is left as it was.
                if (AuthMode_ == AuthMode.Computer)
                {
                    FrmGroupSel.blnIsOuModeOrNot = false;
                    
                    FrmUserSel fus = new FrmUserSel();
                    fus.ShowDialog();
                }
                else
                {
                    // The card ID property name is saved only for user authentication. Unticking
                    // the box clears the stored name.
                    if (cbImportCardID.Checked)
                    {
                        strPropCardIDName = tbPropNameOfCardID.Text.ToString();
                        OptionBLL.SavePropNameOFCardId(strPropCardIDName);
                    }
                    else
                    {
                        strPropCardIDName = string.Empty;
                        OptionBLL.SavePropNameOFCardId(strPropCardIDName);
                    }

                    FrmComputerModeCel fcm = new FrmComputerModeCel();
                    fcm.ShowDialog();
                }

                Close();
            }
            else if (RadioBtnFileMode.Checked == true)
            {
                Hide();
                // Set before the dialog opens, so the value is already in place for the whole time
                // FrmImportSet is shown.
                ImportMode_ = ImportModes.FileMode;
                fgs.ShowDialog();
                Close();
            }
            else if (RadioBtnDatabase.Checked == true)
            {
                Hide();
                ImportMode_ = ImportModes.DbMode;
                fgs.ShowDialog();
                Close();
            }
        }

        /// <summary>
        /// Fires on both check and uncheck, because the three mode buttons share groupBoxModeSel
        /// and selecting one clears the others. Re-selecting AD/computer reloads the stored card ID
        /// name and discards any unsaved edit in the text box.
        /// </summary>
        private void RadioCmpterMode_CheckedChanged(object sender, EventArgs e)
        {
            if (RadioCmpterMode.Checked)
            {
                gbImportCardID.Enabled = true;
                gbAuthMode.Enabled = true;

                strPropCardIDName = OptionBLL.GetPropNameOFCardId();
                if (!string.IsNullOrEmpty(strPropCardIDName))
                {
                    cbImportCardID.Checked = true;
                    tbPropNameOfCardID.Text = strPropCardIDName;
                }
                else
                {
                    cbImportCardID.Checked = false;
                    tbPropNameOfCardID.Text = "";
                }
            }
            else
            {
                // File and database modes only disable the card ID and auth groups and keep their
                // checked state. ModeSelNext_Click still saves the auth and update choices in
                // those modes.
                gbImportCardID.Enabled = false;
                gbAuthMode.Enabled = false;
            }
        }

        private void cbImportCardID_CheckedChanged(object sender, EventArgs e)
        {
            // Keeps the text box editable only while the box is ticked. The event fires only when
            // Checked actually changes value.
            if (cbImportCardID.Checked)
            {
                tbPropNameOfCardID.Enabled = true;
            }
            else
            {
                tbPropNameOfCardID.Enabled = false;
            }
        }
    }
}

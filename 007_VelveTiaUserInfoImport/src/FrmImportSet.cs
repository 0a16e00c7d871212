/*
 * Wizard step where the user confirms import settings. On load it restores earlier choices from
 * the static fields on FrmModeSel and the settings stored through OptionBLL. On Next it validates
 * the exception-keyword inputs, writes the choices back to those same fields and settings, and
 * opens the form that matches ImportMode_. The form stays hidden behind each modal step it opens
 * and closes when that step returns, so FrmModeSel's static fields carry all state between steps.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using VelveTia.Common;
using VelveTia.Common.DataStructure;
using VelveTia.Business;
using VelveTia.UserInfoImport.Properties;

namespace VelveTia.UserInfoImport
{
    /// <summary>
    /// ユーザ情報取得確認画面
    /// </summary>
    public partial class FrmImportSet : Form
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public FrmImportSet()
        {
            InitializeComponent();
        }

        /// <summary>
        /// FormInit runs before the icon is chosen, so control state is restored even if BindImage
        /// or the icon lookup throws afterwards.
        /// </summary>
        private void FrmImportSet_Load(object sender, EventArgs e)
        {
            FormInit();

            SysConfig sysConfig = new SysConfig();
            sysConfig.BindImage(pictureBox1);

            Bitmap icon = null;

            // Unknown product names fall back to the PrintUsage icon. Two names share the Solvimex
            // icon.
            switch (sysConfig.ProductName)
            {
            case "PrintUsage":
                icon = Resources.PrintUsage;
                break;
            case "PrintQuatelin":
                icon = Resources.PrintQuatelin;
                break;
            case "Solvimex":
            case "midaTra Print Manager":
                icon = Resources.Solvimex;
                break;
            case "PrintUsagePro":
                // PrintUsagePro has no icon of its own and reuses the PrintUsage one.
                icon = Resources.PrintUsage;
                break;
            case "FORMULA 1":
                icon = Resources.MELSAVEL;
                break;
            case "SafePrint":
                icon = Resources.SafePrint;
                break;

            default :
                icon = Resources.PrintUsage;
                break;
            }

            // icon is set in every branch, including default, so it is never null here.
            this.Icon = Icon.FromHandle(icon.GetHicon());
        }

        /// <summary>
        /// 画面の初期化処理
        /// </summary>
        private void FormInit()
        {
            //過去の位置に戻す
            this.Location = FrmModeSel.FrmLocation_;

            //取込先設定
            if (FrmModeSel.BoolBaseDB == true)
            {
                // Only one of the two radio buttons is set, and the group makes the other one
                // unchecked.
                this.RadioBtnBaseDB.Checked = true;
            }
            else
            {
                this.RadioBtnBaseSrc.Checked = true;
            }


            //モードが直接インポートモード時この部分が無効
            if (FrmModeSel.ImportMode_ == ImportModes.FileMode)
            {
                // groupBoxModeSel holds the destination radios, the auto-sync box and the
                // exception-keyword box, so all three are disabled together in file mode.
                this.groupBoxModeSel.Enabled = false;
            }
            else
            {
                //データベースモードまたはミックスモードの場合、インポート情報設定部分は有効となる
                string regCode = OptionBLL.GetRegInfo().RegCode;
                RegInfo regInfo = Utility.GetRegInfo(regCode);

                // Only the exact value "Y" enables the settings group; any other value disables
                // all of it.
                if (regInfo.IsAutoSync == "Y")
                {
                    this.groupBoxModeSel.Enabled = true;
                    if (FrmModeSel.AutoSyncOn == true)
                    {
                        // Checking the box raises AutoSyncOn, which sets index 0. The saved index
                        // is applied on the next line so it overrides that default; swapping the
                        // two lines would always show Daily.
                        this.ChkBxAutoSync.Checked = true;
                        this.comboBox1.SelectedIndex = FrmModeSel.ImprtPeriodIndex;
                    }
                    else
                    {
                        // Setting Checked to false when it is already false raises no event, so
                        // the index is cleared explicitly.
                        this.ChkBxAutoSync.Checked = false;
                        this.comboBox1.SelectedIndex = -1;
                    }
                }
                else
                {
                    this.groupBoxModeSel.Enabled = false;
                }
            }

            // Loading the exception settings may raise chkHasException_CheckedChanged only if the
            // value changes. The explicit call covers the case where it stays unchecked.
            this.GetImportExceptionMode();
            SetExceptionEnabled(chkHasException.Checked);
        }

        /// <summary>
        /// 戻るボタンクリック時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnSetPrevious_Click(object sender, EventArgs e)
        {
            // Mixed, NT group and OU modes return to the computer selection step. Every other
            // mode returns to mode selection.
            if (FrmModeSel.ImportMode_ == ImportModes.MixMode
                || FrmModeSel.ImportMode_ == ImportModes.NtGroupMode
                || FrmModeSel.ImportMode_ == ImportModes.OuMode)
            {
                // ShowDialog blocks until the earlier step closes, then this hidden form closes
                // too.
                this.Hide();

                FrmComputerModeCel frmComputerModeCel = new FrmComputerModeCel();
                frmComputerModeCel.ShowDialog();
                this.Close();
            }
            else
            {
                this.Hide();

                FrmModeSel frmZeroGroupMode = new FrmModeSel();
                frmZeroGroupMode.ShowDialog();
                this.Close();
            }
        }

        /// <summary>
        /// Closes without writing any setting or FrmModeSel field.
        /// </summary>
        private void BtnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 次へボタンクリック時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnSetNext_Click(object sender, EventArgs e)
        {
            //現在位置記憶
            FrmModeSel.FrmLocation_ = this.Location;
            //取込先
            if (this.RadioBtnBaseSrc.Checked == true)
            {
                FrmModeSel.BoolBaseDB = false;
            }
            else
            {
                FrmModeSel.BoolBaseDB = true;
            }
            // The destination is stored as 0 for source or 1 for database. It is saved before
            // validation, so it persists even if the checks below return early.
            OptionBLL.SaveImptMode(Convert.ToInt32(FrmModeSel.BoolBaseDB));
            // Each attempt clears both markers, and at most one is shown, with the mode selection
            // checked before the keyword.
            this.lblAsterisk1.Visible = false;
            this.lblAsterisk2.Visible = false;
            if (this.chkHasException.Checked)
            {
                if (this.combxExceptionMode.SelectedItem == null)
                {
                    this.lblAsterisk1.Visible = true;
                    // Returning keeps the user on this form; exception and auto-sync settings are
                    // not saved and no next step opens.
                    return;
                }
                else if (string.IsNullOrEmpty(this.txtExceptionKeyword.Text))
                {
                    this.lblAsterisk2.Visible = true;
                    return;
                }
            }
            // Reached only when exceptions are off or both mode and keyword are filled, so
            // SelectedItem is non-null inside SetImportExceptionMode.
            this.SetImportExceptionMode();
            //自動同期起動
            if (this.ChkBxAutoSync.Checked == true)
            {
                FrmModeSel.ImprtPeriodIndex = this.comboBox1.SelectedIndex;
                FrmModeSel.AutoSyncOn = true;

                // comboBox1 has five items, with index 0 to 4 giving Daily to Yearly; for example,
                // index 2 sets Monthly. Any other index matches no case and leaves ImprtPeridSet
                // unchanged.
                switch (FrmModeSel.ImprtPeriodIndex)
                {
                    case 0:
                        FrmModeSel.ImprtPeridSet = ImportPeriod.Daily;
                        break;
                    case 1:
                        FrmModeSel.ImprtPeridSet = ImportPeriod.Weekly;
                        break;
                    case 2:
                        FrmModeSel.ImprtPeridSet = ImportPeriod.Monthly;
                        break;
                    case 3:
                        FrmModeSel.ImprtPeridSet = ImportPeriod.Quarterly;
                        break;
                    case 4:
                        FrmModeSel.ImprtPeridSet = ImportPeriod.Yearly;
                        break;
                }
            }

            // 次の画面へ
            if (FrmModeSel.ImportMode_ == ImportModes.OuMode
                || FrmModeSel.ImportMode_ == ImportModes.NtGroupMode
                || FrmModeSel.ImportMode_ == ImportModes.MixMode)
            {
                // A mode that is none of the five listed opens nothing and leaves this form
                // visible.
                this.Hide();

                FrmGroupSel frmGroupSel = new FrmGroupSel();
                frmGroupSel.ShowDialog();
                this.Close();
            }
            else if (FrmModeSel.ImportMode_ == ImportModes.FileMode)
            {
                this.Hide();

                FrmFileImport frmFileImport = new FrmFileImport();
                frmFileImport.ShowDialog();
                this.Close();
            }
            else if (FrmModeSel.ImportMode_ == ImportModes.DbMode)
            {
                this.Hide();

                FrmDBImport frmDBImport = new FrmDBImport();
                frmDBImport.ShowDialog();
                this.Close();
            }
        }

        /// <summary>
        /// 自動同期ボックスオンクリック時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AutoSyncOn(object sender, EventArgs e)
        {
            // The flag is written as soon as the box changes, before Next is pressed; checking it
            // selects index 0, which becomes Daily on Next.
            if (this.ChkBxAutoSync.Checked == true)
            {
                FrmModeSel.AutoSyncOn = true;
                this.comboBox1.SelectedIndex = 0;
            }
            else
            {
                FrmModeSel.AutoSyncOn = false;
                this.comboBox1.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Writes the checkbox state to FrmModeSel. Key 0 of ImptHasException holds the "Y"/"N"
        /// flag, key 1 the mode text and key 2 the keyword.
        /// </summary>
        private void SetImportExceptionMode()
        {
            FrmModeSel.hasException = this.chkHasException.Checked;
            if (this.chkHasException.Checked)
            {
                FrmModeSel.exceptionMode = this.combxExceptionMode.SelectedItem.ToString();
                FrmModeSel.exceptionKeyword = this.txtExceptionKeyword.Text;
                OptionBLL.SaveAutoSyncSetting(Constant.ImptHasException[0], "Y");
                OptionBLL.SaveAutoSyncSetting(Constant.ImptHasException[1], this.combxExceptionMode.SelectedItem.ToString());
                OptionBLL.SaveAutoSyncSetting(Constant.ImptHasException[2], this.txtExceptionKeyword.Text);                
            }
            else
            {
                // When unchecked, only the flag is saved; the stored mode and keyword, and the
                // FrmModeSel copies, keep their earlier values.
                OptionBLL.SaveAutoSyncSetting(Constant.ImptHasException[0], "N");                                
            }
        }

        /// <summary>
        /// Reads back what SetImportExceptionMode stored. The mode and keyword are restored only
        /// when the flag is exactly "Y".
        /// </summary>
        private void GetImportExceptionMode()
        {
            string result = OptionBLL.GetAutoSyncSetting(Constant.ImptHasException[0]);
            this.chkHasException.Checked = result.Equals("Y") ? true : false;
            if (this.chkHasException.Checked)
            {
                // Selection matches by item equality, so the stored text must equal one of the two
                // combobox item strings.
                this.combxExceptionMode.SelectedItem = OptionBLL.GetAutoSyncSetting(Constant.ImptHasException[1]);
                this.txtExceptionKeyword.Text = OptionBLL.GetAutoSyncSetting(Constant.ImptHasException[2]);
            }
        }

        /// <summary>
        /// Enables or disables the mode and keyword inputs together; the checkbox itself stays
        /// usable.
        /// </summary>
        private void SetExceptionEnabled(bool isEnable)
        {
            this.combxExceptionMode.Enabled = isEnable;
            this.txtExceptionKeyword.Enabled = isEnable;
        }

        private void chkHasException_CheckedChanged(object sender, EventArgs e)
        {
            this.SetExceptionEnabled(this.chkHasException.Checked);
        }
    }
}

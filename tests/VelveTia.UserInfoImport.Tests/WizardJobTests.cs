/*
 * Drives the user-import wizard's forms end to end in xUnit tests against the test database and
 * directory. Each test sets the static options on FrmModeSel, registers callbacks on a
 * WizardDriver for the forms it expects, and opens one form modally with Run. It then checks the
 * messages the driver recorded, the forms it saw shown, and the rows and Settings the wizard
 * wrote. Clicks go through the forms' own handler methods by name, and most are handed to Later so
 * they run after the callback returns. xUnit builds a new instance for each test, so the
 * constructor resets the shared static state every time.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using VelveTia.Tests;
using Xunit;
using static VelveTia.UserInfoImport.Tests.WizardDriver;

namespace VelveTia.UserInfoImport.Tests
{
    /// <summary>
    /// The wizard's jobs, each driven through the forms' own handlers against the test database and
    /// the test directory (scripts/slapd.sh, domain "localhost" = dc=velvetia,dc=test).
    /// </summary>
    public class WizardJobTests
    {
        /// <summary>
        /// The shared test installation: the tests query its database, and its folder holds the
        /// SysConfig.ini the wizard reads.
        /// </summary>
        private readonly TestInstall _db;

        public WizardJobTests()
        {
            _db = TestInstall.Current;
            // Runs the directory script before every test. The path is quoted so a repository root
            // containing spaces stays one argument to bash.
            TestInstall.Run("bash", "\"" + Path.Combine(_db.RepoRoot, "scripts", "slapd.sh") + "\"");
            // Code that reads the DNS domain from the environment gets "localhost", which the
            // class summary maps to dc=velvetia,dc=test.
            Environment.SetEnvironmentVariable("USERDNSDOMAIN", "localhost");
            // These options are static and outlive a test, so each one is reset to a known default
            // before the next test changes it.
            FrmModeSel.ImportMode_ = ImportModes.NoMode;
            FrmModeSel.AuthMode_ = AuthMode.User;
            FrmModeSel.AutoSyncOn = false;
            FrmModeSel.IsImportSubdomainData = false;
            FrmModeSel.UpdateExistUser = true;
            FrmModeSel.hasException = false;
        }

        /// <summary>
        /// Returns F1 for the key, or null when no row exists. Only the first row is read, which
        /// SetSetting keeps to a single row.
        /// </summary>
        private string Setting(string key)
        {
            DataTable t = _db.Query("SELECT F1 FROM Settings WHERE F0=?", key);
            return t.Rows.Count == 0 ? null : Convert.ToString(t.Rows[0][0]);
        }

        /// <summary>
        /// Deleting before inserting leaves exactly one row for the key, whether or not it existed
        /// before.
        /// </summary>
        private void SetSetting(string key, string value)
        {
            _db.Sql("DELETE FROM Settings WHERE F0=?", key);
            _db.Sql("INSERT INTO Settings(F0,F1) VALUES (?,?)", key, value);
        }

        private DataTable Users()
        {
            // The LEFT JOIN keeps users whose GroupID matches no group, with GroupName as DBNull.
            // Ordering by name lets tests compare the names as a sequence.
            return _db.Query("SELECT u.UserName, u.UserFullName, u.UserEmail, u.CardID, g.GroupName FROM Users u LEFT JOIN Groups g ON g.GroupID=u.GroupID ORDER BY u.UserName");
        }

        private DataRow User(string name)
        {
            // Single fails the test when the name is missing or appears twice.
            return Users().Rows.Cast<DataRow>().Single(r => (string)r["UserName"] == name);
        }

        private void ClearUsers()
        {
            _db.Sql("DELETE FROM Users");
            // TempGroup is kept because the computer-authentication test expects its imported
            // computer to land in it.
            _db.Sql("DELETE FROM Groups WHERE GroupName<>'TempGroup'");
        }

        [Fact]
        public void StartLoadsTheStoredOptionsAndSavesThemOnNext()
        {
            // Stores values the form must load and then show, so the test can see them read on
            // open and overwritten on Next.
            SetSetting("AuthMode", "COMP");
            SetSetting("UpdateExistsUser", "Y");
            bool storedComputerMode = false;
            var driver = new WizardDriver().On<FrmModeSel>(form =>
            {
                // The radio button is captured before being changed, so the assertion proves the
                // stored "COMP" was loaded.
                storedComputerMode = Get<RadioButton>(form, "rbComputer").Checked;
                Get<RadioButton>(form, "rbUser").Checked = true;
                Get<RadioButton>(form, "rbNotUpdateExitsUser").Checked = true;
                Get<CheckBox>(form, "cbImportCardID").Checked = true;
                Get<TextBox>(form, "tbPropNameOfCardID").Text = "employeeNumber";
                // Next both saves the options and opens the computer-mode page, which the
                // assertions check.
                Later(form, () => Click(form, "ModeSelNext_Click"));
                return true;
            });
            driver.Run(() => new FrmModeSel().ShowDialog());

            Assert.True(storedComputerMode);
            Assert.Contains("FrmComputerModeCel", driver.Shown);
            // rbUser saves "USER", rbNotUpdateExitsUser saves "N", and the card-ID property name
            // is saved under PropNameOFCardId.
            Assert.Equal("USER", Setting("AuthMode"));
            Assert.Equal("N", Setting("UpdateExistsUser"));
            Assert.Equal("employeeNumber", Setting("PropNameOFCardId"));
        }

        [Fact]
        public void StartWithoutDatabaseWarnsAndCloses()
        {
            string ini = _db.InFolder("bin", "SysConfig.ini");
            string saved = File.ReadAllText(ini);
            // ".*" stops at the end of the line, so only the ConnectString value is blanked and
            // the rest of the INI stays.
            File.WriteAllText(ini, Regex.Replace(saved, "ConnectString=.*", "ConnectString="));
            // SysConfig reads the INI once per application domain: a fresh domain sees the empty value.
            var setup = new AppDomainSetup { ApplicationBase = Path.GetDirectoryName(typeof(WizardJobTests).Assembly.Location) };
            // The new domain loads from the test assembly's folder so it finds the same
            // assemblies.
            AppDomain domain = AppDomain.CreateDomain("no-database", null, setup);
            try
            {
                // DoCallBack needs a static method with no arguments. The driver lives in the
                // other domain, so results come back as strings through SetData and GetData.
                domain.DoCallBack(StartWithoutDatabase);
                Assert.Equal("Duplicate user id is detected, Repeated import may lose original data!", domain.GetData("messages"));
                Assert.Equal("FrmModeSel", domain.GetData("shown"));
            }
            finally
            {
                // The finally block restores the INI and unloads the domain even when an assertion
                // fails, so later tests still get a connection string.
                File.WriteAllText(ini, saved);
                AppDomain.Unload(domain);
            }
        }

        private static void StartWithoutDatabase()
        {
            var driver = new WizardDriver();
            driver.Run(() => new FrmModeSel().ShowDialog());
            // Messages are joined with "|", so more than one message would break the exact string
            // match.
            AppDomain.CurrentDomain.SetData("messages", string.Join("|", driver.Messages));
            // Message boxes are filtered out of the shown forms, so "FrmModeSel" alone means no
            // later page opened.
            AppDomain.CurrentDomain.SetData("shown", string.Join("|", driver.Shown.Where(s => s != "MessageBoxForm")));
        }

        [Fact]
        public void DirectoryModeTestsTheSubDomainsAndGoesOnInOuMode()
        {
            // Set before the form opens, so the last assertion shows the page kept OU mode.
            FrmModeSel.ImportMode_ = ImportModes.OuMode;
            int step = 0;
            var driver = new WizardDriver().On<FrmComputerModeCel>(form =>
            {
                // The step counter makes the callback act only on its first call and decline every
                // later one.
                if (step++ > 0)
                {
                    return false;
                }
                Get<CheckBox>(form, "ChkBxIputSubdomainn").Checked = true;
                Get<TextBox>(form, "txtSubdomainName").Text = "localhost";
                Get<TextBox>(form, "txtDomainUsrname").Text = "cn=admin,dc=velvetia,dc=test";
                Get<TextBox>(form, "txtDomainUsrpwd").Text = "wrong";
                // A wrong password is tested first, then the right one. The two expected messages
                // are the error naming "localhost" with "Invalid Credentials", then "OK!".
                Later(form, () =>
                {
                    Click(form, "btnTestSubdomain_Click");
                    Get<TextBox>(form, "txtDomainUsrpwd").Text = "admin";
                    Click(form, "btnTestSubdomain_Click");
                    Click(form, "ModeSelNext_Click");
                });
                return true;
            });
            driver.Run(() => new FrmComputerModeCel().ShowDialog());

            Assert.Equal(2, driver.Messages.Count);
            Assert.Contains("localhost", driver.Messages[0]);
            Assert.Contains("Invalid Credentials", driver.Messages[0]);
            Assert.Equal("OK!", driver.Messages[1]);
            Assert.Contains("FrmImportSet", driver.Shown);
            Assert.Equal(ImportModes.OuMode, FrmModeSel.ImportMode_);
            Assert.True(FrmModeSel.IsImportSubdomainData);
            Assert.Equal("localhost", FrmModeSel.SubdomainName);
        }

        [Fact]
        public void ImportSettingsStoreBaseAndExclusionRuleAndAutoSyncNeedsTheLicence()
        {
            // Auto sync is switched on in the static state, but the form is expected to turn it
            // off.
            FrmModeSel.ImportMode_ = ImportModes.DbMode;
            FrmModeSel.AutoSyncOn = true;
            FrmModeSel.BoolBaseDB = true;
            bool autoSyncOffered = true, autoSyncTicked = true, modeMarked = false;
            int step = 0;
            var driver = new WizardDriver().On<FrmImportSet>(form =>
            {
                if (step++ > 0)
                {
                    return false;
                }
                // Captured on open: the asserts expect both to be false even though AutoSyncOn was
                // true.
                autoSyncOffered = Get<GroupBox>(form, "groupBoxModeSel").Enabled;
                autoSyncTicked = Get<CheckBox>(form, "ChkBxAutoSync").Checked;
                Get<RadioButton>(form, "RadioBtnBaseSrc").Checked = true;
                Get<CheckBox>(form, "chkHasException").Checked = true;
                Later(form, () =>
                {
                    // The rule without a mode stops on this step.
                    Click(form, "BtnSetNext_Click");
                    // The asterisk showing while the form stays open means Next refused to go on
                    // because the exception mode was missing.
                    modeMarked = Get<Label>(form, "lblAsterisk1").Visible && form.Visible;
                    Get<ComboBox>(form, "combxExceptionMode").SelectedItem = "Prefix";
                    Get<TextBox>(form, "txtExceptionKeyword").Text = "Test";
                    Click(form, "BtnSetNext_Click");
                });
                return true;
            });
            driver.Run(() => new FrmImportSet().ShowDialog());

            // No registration code grants auto sync here, so the stored auto sync is not offered.
            Assert.False(autoSyncOffered);
            Assert.False(autoSyncTicked);
            Assert.True(modeMarked);
            Assert.Contains("FrmDBImport", driver.Shown);
            Assert.Equal("0", Setting("ImptMode"));
            // The exception rule is stored across three keys: a "Y" flag, the mode and the
            // keyword. It is also copied to the static fields checked below.
            Assert.Equal("Y", Setting("ImptHasException0"));
            Assert.Equal("Prefix", Setting("ImptHasException1"));
            Assert.Equal("Test", Setting("ImptHasException2"));
            Assert.True(FrmModeSel.hasException);
            Assert.Equal("Test", FrmModeSel.exceptionKeyword);
        }

        [Fact]
        public void OuGroupsAndUsersAreImportedWithHierarchyCardIdsAndSyncSettings()
        {
            ClearUsers();
            // The card ID is read from the employeeNumber attribute, which gives carol "10003".
            SetSetting("PropNameOFCardId", "employeeNumber");
            FrmModeSel.ImportMode_ = ImportModes.OuMode;
            FrmModeSel.AutoSyncOn = true;
            FrmModeSel.ImprtPeridSet = ImportPeriod.Weekly;
            // The group selections are static lists, so they are cleared to stop earlier picks
            // leaking in.
            FrmGroupSel.GroupSelected.Clear();
            FrmGroupSel.SelectedGroupNodes.Clear();
            string[] tree = null;
            var driver = new WizardDriver()
                .On<FrmGroupSel>(form =>
                {
                    // Waits until the loader thread exists and has finished. Until then the tree
                    // may be empty or half built.
                    var loader = Get<Thread>(form, "ThShowLabel");
                    if (loader == null || loader.IsAlive)
                    {
                        return false;
                    }
                    TreeView view = Get<TreeView>(form, "treeViewSelectedGroups");
                    // Tags of every node at every depth, compared without regard to order.
                    tree = Flatten(view.Nodes).Select(n => n.Tag.ToString()).ToArray();
                    TreeNode sales = Flatten(view.Nodes).Single(n => n.Tag.ToString() == "velvetia\\Sales");
                    sales.Checked = true;
                    // Setting Checked from code, then calling the AfterCheck handler with a
                    // ByMouse action, behaves as if the user ticked the node.
                    Click(form, "treeViewUnselected_AfterCheck", new TreeViewEventArgs(sales, TreeViewAction.ByMouse));
                    Later(form, () => Click(form, "GroupSelNext_Click"));
                    return true;
                })
                .On<FrmGroupSelSecond>(form =>
                {
                    // The second group page is passed through unchanged.
                    Later(form, () => Click(form, "BtnNext_Click"));
                    return true;
                })
                .On<FrmUserSel>(form =>
                {
                    // Loaded: the loader enabled Next and its spinner thread enabled Previous.
                    if (!Get<Button>(form, "BtnUserSelNext").Enabled || !Get<Button>(form, "BtnUserSelPrevious").Enabled)
                    {
                        return false;
                    }
                    Later(form, () => Click(form, "UserSelNext_Click"));
                    return true;
                });
            driver.Run(() => new FrmGroupSel().ShowDialog());

            Assert.Equal(new[] { "velvetia", "velvetia\\IT", "velvetia\\Sales", "velvetia\\Sales\\Beijing", "velvetia\\Computers" }.OrderBy(s => s), tree.OrderBy(s => s));
            // Ticking Sales also selected its child Beijing, in that order.
            Assert.Equal(new[] { "velvetia\\Sales", "velvetia\\Sales\\Beijing" }, FrmGroupSelSecond.AllGroupsSelected);
            Assert.Equal("Congratulations, the import of users informtion has been completed!", driver.Messages.Single());
            // Ordered by name, Sales comes before Sales\Beijing, so row 0 is the parent and row 1
            // the child.
            DataTable groups = _db.Query("SELECT GroupID, GroupName, ParentID, Uda03, Uda05 FROM Groups WHERE GroupName LIKE 'velvetia%' ORDER BY GroupName");
            Assert.Equal(2, groups.Rows.Count);
            Assert.Equal("velvetia\\Sales", groups.Rows[0]["Uda05"]);
            // Uda03 holds the depth, 1 for Sales and 2 for Beijing, and Uda05 holds the full path.
            // The child's ParentID is the parent's GroupID.
            Assert.Equal("1", groups.Rows[0]["Uda03"]);
            Assert.Equal(groups.Rows[0]["GroupID"], groups.Rows[1]["ParentID"]);
            Assert.Equal("2", groups.Rows[1]["Uda03"]);
            // dave, whom the directory also lists, is not in the chosen groups, so only three
            // users are imported.
            Assert.Equal(new[] { "alice", "bob", "carol" }, Users().Rows.Cast<DataRow>().Select(r => (string)r["UserName"]));
            DataRow carol = User("carol");
            Assert.Equal("velvetia\\Sales\\Beijing", carol["GroupName"]);
            Assert.Equal("10003", carol["CardID"]);
            Assert.Equal("Carol Wang", carol["UserFullName"]);
            Assert.Equal("carol@velvetia.test", carol["UserEmail"]);
            // With AutoSyncOn and a weekly period, the sync flag, period and mode are saved as
            // Settings.
            Assert.Equal("Y", Setting("AutoSyncStatus"));
            Assert.Equal("1", Setting("Impt_PeriodSet"));
            Assert.Equal("AD", Setting("Impt_AutoSyncMode"));
        }

        [Fact]
        public void DirectoryPagesOfTheImportWizardListTheOuUsers()
        {
            string[] listed = null;
            int step = 0;
            var driver = new WizardDriver().On<FrmFileImport>(form =>
            {
                // A small state machine: step 0 navigates, step 1 waits and advances, step 2 reads
                // the list.
                if (step == 0)
                {
                    // Back from the file page to the source choice: the directory, in OU mode.
                    Click(form, "BtnPrevious_Click");
                    Get<RadioButton>(form, "RdoCmpMode").Checked = true;
                    // Two Next clicks move from the source choice to the directory pages.
                    Click(form, "btnNext_Click");
                    Click(form, "btnNext_Click");
                    step = 1;
                    return false;
                }
                // Each call waits until Next is enabled again, which happens once the page has
                // finished loading.
                if (!Get<Button>(form, "btnNext").Enabled)
                {
                    return false;
                }
                if (step == 1)
                {
                    Click(form, "btnNext_Click");
                    step = 2;
                    return false;
                }
                // Item texts are sorted so the comparison does not depend on directory order.
                listed = Get<ListView>(form, "LvUsrSel").Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(n => n).ToArray();
                form.Close();
                return true;
            });
            driver.Run(() => new FrmFileImport().ShowDialog());

            Assert.Equal(new[] { "alice", "bob", "carol", "dave" }, listed);
        }

        [Fact]
        public void ComputerAuthenticationImportsTheDirectorysComputers()
        {
            ClearUsers();
            FrmModeSel.AuthMode_ = AuthMode.Computer;
            // Computer authentication is tested outside OU mode.
            FrmGroupSel.blnIsOuModeOrNot = false;
            var driver = new WizardDriver().On<FrmUserSel>(form =>
            {
                // Waits for both buttons to be enabled, which means the computer list has loaded.
                if (!Get<Button>(form, "BtnUserSelNext").Enabled || !Get<Button>(form, "BtnUserSelPrevious").Enabled)
                {
                    return false;
                }
                Later(form, () =>
                {
                    // PC02 is moved back to the unselected list and is not imported.
                    Get<ListView>(form, "LvSelected").Items.Cast<ListViewItem>().Single(i => i.Text == "PC02").Selected = true;
                    Click(form, "BtnMvToLeft_Click");
                    Click(form, "UserSelNext_Click");
                });
                return true;
            });
            driver.Run(() => new FrmUserSel().ShowDialog());

            // Only PC01 remains selected and is imported, into the kept TempGroup.
            Assert.Equal(new[] { "PC01" }, Users().Rows.Cast<DataRow>().Select(r => (string)r["UserName"]));
            Assert.Equal("TempGroup", User("PC01")["GroupName"]);
            // "N" because the constructor turned auto sync off.
            Assert.Equal("N", Setting("AutoSyncStatus"));
        }

        [Fact]
        public void MySqlTableColumnsMapToSavedUsersAndTheSettingsComeBack()
        {
            ClearUsers();
            // The source table is rebuilt on each run so its rows are known.
            _db.Sql("DROP TABLE IF EXISTS SrcUsers");
            _db.Sql("CREATE TABLE SrcUsers (Login VARCHAR(50), FullName VARCHAR(100), Dept VARCHAR(50), Card VARCHAR(20), Mail VARCHAR(100))");
            // The third row has an empty login. The assertions show it is skipped, while frank,
            // with a NULL email, is still imported.
            _db.Sql("INSERT INTO SrcUsers VALUES ('erin','Erin Park','Finance','20001','erin@velvetia.test'), ('frank','Frank Lee','Finance','20002',NULL), ('','No Name','Finance','0',NULL)");
            FrmModeSel.AutoSyncOn = true;
            FrmModeSel.ImprtPeridSet = ImportPeriod.Daily;
            var driver = new WizardDriver().On<FrmDBImport>(form =>
            {
                // Index 2 chooses the database type, and the second run expects the same index to
                // come back.
                Get<ComboBox>(form, "CmBxDBSel").SelectedIndex = 2;
                Get<TextBox>(form, "txtBoxSrvName").Text = "localhost";
                Get<TextBox>(form, "txtBoxUsrName").Text = "velvetia";
                Get<TextBox>(form, "txtBoxpwd").Text = "velvetia";
                Get<TextBox>(form, "txtBoxDBName").Text = _db.DbName;
                // Connect comes first; the table and column choices below are made after it.
                Click(form, "BtnConnect_Click");
                Get<ComboBox>(form, "CmBxTableSel").SelectedItem = "SrcUsers";
                Get<ComboBox>(form, "CmBxUserNameCol").SelectedItem = "Login";
                Get<ComboBox>(form, "CmBxFullNameCol").SelectedItem = "FullName";
                Get<ComboBox>(form, "CmBxGroupCol").SelectedItem = "Dept";
                Get<ComboBox>(form, "CmBxCardIDCol").SelectedItem = "Card";
                Get<ComboBox>(form, "CmBxEmailCol").SelectedItem = "Mail";
                Later(form, () => Click(form, "BtnDBImport_Click"));
                return true;
            });
            driver.Run(() => new FrmDBImport().ShowDialog());

            Assert.Equal("Congratulations, the import of user information has been completed!", driver.Messages.Single());
            Assert.Equal(new[] { "erin", "frank" }, Users().Rows.Cast<DataRow>().Select(r => (string)r["UserName"]));
            DataRow erin = User("erin");
            Assert.Equal("Finance", erin["GroupName"]);
            Assert.Equal("20001", erin["CardID"]);
            Assert.Equal("Erin Park", erin["UserFullName"]);

            string restored = null;
            // A second run of the same form reads what it restored from the saved settings and
            // closes it without importing.
            var again = new WizardDriver().On<FrmDBImport>(form =>
            {
                restored = string.Join("|", Get<ComboBox>(form, "CmBxDBSel").SelectedIndex, Get<TextBox>(form, "txtBoxDBName").Text,
                    Get<ComboBox>(form, "CmBxTableSel").SelectedItem, Get<ComboBox>(form, "CmBxUserNameCol").SelectedItem,
                    Get<ComboBox>(form, "CmBxCardIDCol").SelectedItem);
                form.Close();
                return true;
            });
            again.Run(() => new FrmDBImport().ShowDialog());
            // Database type, database name, table, user column and card column are all restored.
            Assert.Equal("2|" + _db.DbName + "|SrcUsers|Login|Card", restored);
        }

        [Fact]
        public void CsvColumnsMapToSavedUsers()
        {
            ClearUsers();
            // The file name carries the database name, so separate installs do not share a file.
            string csv = Path.Combine(Path.GetTempPath(), _db.DbName + "-users.csv");
            // The first line is a header. ChkIgFirst below makes the import skip it.
            File.WriteAllText(csv, "Login,Group,Mail,Card\ngina,Support,gina@velvetia.test,30001\nhank,Support,hank@velvetia.test,30002\n");
            int step = 0;
            var driver = new WizardDriver()
                .On<FrmFileImport>(form =>
                {
                    // The first call only queues Browse. Later calls wait for the columns the file
                    // fills in.
                    if (step == 0)
                    {
                        step = 1;
                        Later(form, () => Click(form, "btnBrowseF_Click"));
                        return false;
                    }
                    // Five entries are needed: an entry at index 0 and the four CSV columns at
                    // indexes 1 to 4.
                    if (Get<ComboBox>(form, "cmbUsrColF").Items.Count < 5)
                    {
                        return false;
                    }
                    // Indexes 1 to 4 map to Login, Group, Mail and Card in the file's order.
                    Get<ComboBox>(form, "cmbUsrColF").SelectedIndex = 1;
                    Get<ComboBox>(form, "cmbGrpColF").SelectedIndex = 2;
                    Get<ComboBox>(form, "cmbMailColF").SelectedIndex = 3;
                    Get<ComboBox>(form, "cmbCrdIDColF").SelectedIndex = 4;
                    Get<CheckBox>(form, "ChkIgFirst").Checked = true;
                    Later(form, () => Click(form, "btnNext_Click"));
                    return true;
                })
                .On("DialogForm", dialog =>
                {
                    // The file dialog: type the path and open it.
                    Flatten(dialog).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = csv;
                    Flatten(dialog).OfType<Button>().First(b => b.Text.Replace("&", "") == "Open").PerformClick();
                    return true;
                });
            driver.Run(() => new FrmFileImport().ShowDialog());

            Assert.Equal(new[] { "gina", "hank" }, Users().Rows.Cast<DataRow>().Select(r => (string)r["UserName"]));
            DataRow gina = User("gina");
            Assert.Equal("Support", gina["GroupName"]);
            Assert.Equal("30001", gina["CardID"]);
            Assert.Equal("gina@velvetia.test", gina["UserEmail"]);
        }

        /// <summary>
        /// Yields every node in pre-order, each parent before its children, at any depth.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<TreeNode> Flatten(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                yield return node;
                foreach (TreeNode child in Flatten(node.Nodes))
                {
                    yield return child;
                }
            }
        }

        /// <summary>
        /// Yields every control under the parent in pre-order, without the parent itself, so
        /// controls nested in panels are found.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<Control> Flatten(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in Flatten(child))
                {
                    yield return grandChild;
                }
            }
        }
    }
}

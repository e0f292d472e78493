/*
 * Drives the configurator form through the Gui helper: it clicks buttons by tab and caption, fills
 * panel controls found by name, then checks the database through the core classes. Gui collects
 * the captions of the prompts the form raises and supplies the answer and file path those prompts
 * ask for. So each test sets Answer or FilePath before the click that raises a dialog and reads
 * Captions.Last() after it. Each test opens its own form with Gui.Open under a user name and
 * password, and seeds rows through Vts on the shared pool field. Exports are checked both as CSV
 * lines and as SpreadsheetML.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Brivotix.General.Core.PoolManager;
using Brivotix.VTSuite.AppConfig;
using Brivotix.VTSuite.Core;
using Xunit;

namespace Brivotix.Tests
{
    // The configurator under Xvfb, on rows of the private MariaDB.
    public class ConfiguratorTests
    {
        /// <summary>
        /// xUnit makes a new class instance for every test, so each test gets a pool of its own.
        /// </summary>
        private readonly PoolManager pool = Vts.Pool();

        /// <summary>
        /// Joins the temp directory with a name from Vts.Unique and a .csv extension; Excel exports
        /// append .xls to the result.
        /// </summary>
        private static string Csv(string name)
        {
            return Path.Combine(Path.GetTempPath(), Vts.Unique(name) + ".csv");
        }

        // An Excel export: a SpreadsheetML workbook whose first row holds the grid's headers.
        internal static void AssertSpreadsheet(string file, string firstHeader, string cell)
        {
            System.Xml.XmlDocument book = new System.Xml.XmlDocument();
            book.Load(file);
            System.Xml.XmlNamespaceManager ns = new System.Xml.XmlNamespaceManager(book.NameTable);
            ns.AddNamespace("ss", "urn:schemas-microsoft-com:office:spreadsheet");
            // The first header cell must match exactly, while the expected value may sit in any
            // cell of the sheet.
            Assert.Equal(firstHeader, book.SelectSingleNode("//ss:Worksheet/ss:Table/ss:Row[1]/ss:Cell[1]/ss:Data", ns).InnerText);
            Assert.NotNull(book.SelectSingleNode("//ss:Row/ss:Cell/ss:Data[text()='" + cell + "']", ns));
        }

        [Fact]
        public void SigningInShowsTheTabsOfTheUsersRights()
        {
            using (Gui gui = new Gui { Answer = "OK" })
            {
                // The entry point is invoked directly with user and password arguments. A wrong
                // password for admin raises one prompt captioned VTSuite.
                Assembly.GetAssembly(typeof(frmConfigurator)).EntryPoint.Invoke(null, new object[] { new[] { "admin", "wrong" } });
                Assert.Equal(new[] { "VTSuite" }, gui.Captions);
                // A network user that needs a password is refused through the same VTSuite prompt,
                // so Captions grows to two entries.
                User network = new User(-1, pool, Vts.Logger) { UserName = "BRIVOTIX\\" + Vts.Unique("n"), GroupId = 1, UserType = UserType.NETWORK_USER, FlagNeedPassword = true };
                network.Create();
                Assembly.GetAssembly(typeof(frmConfigurator)).EntryPoint.Invoke(null, new object[] { new[] { network.UserName, "pw" } });
                Assert.Equal(new[] { "VTSuite", "VTSuite" }, gui.Captions);

                // Admin gets all six tabs, while a user made by Vts.NewUser and signed in with an
                // empty password only gets Reports and Exit.
                using (frmConfigurator form = Gui.Open("admin", "admin"))
                    Assert.Equal(new[] { "Groups", "Users", "Printers", "Parameters", "Reports", "Exit" }, Gui.Tabs(form));

                User clerk = Vts.NewUser(pool, 1, 1, false);
                using (frmConfigurator form = Gui.Open(clerk.UserName, ""))
                    Assert.Equal(new[] { "Reports", "Exit" }, Gui.Tabs(form));
            }
        }

        [Fact]
        public void UsersAreListedCreatedEditedCheckedDeletedLoadedAndExported()
        {
            using (Gui gui = new Gui())
            using (frmConfigurator form = Gui.Open("admin", "admin"))
            {
                // New followed by Save, with the Users group chosen, creates the user. A print
                // quota of 100 is asserted even though no quota is typed on this panel.
                Gui.Click(form, "Users", "New");
                pnlParameterUsers panel = Gui.All<pnlParameterUsers>(form).First();
                string name = Vts.Unique("gui");
                Gui.Find<TextBox>(panel, "txtName").Text = "Gui";
                Gui.Find<TextBox>(panel, "txtSurname").Text = "Tester";
                Gui.Find<TextBox>(panel, "txtUserName").Text = name;
                Gui.Find<TextBox>(panel, "txtPassword").Text = "pw";
                Gui.Find<TextBox>(panel, "txtConfirmation").Text = "pw";
                ComboBox group = Gui.Find<ComboBox>(panel, "cbGroup");
                group.SelectedIndex = group.FindStringExact("Users");
                Gui.Find<ComboBox>(panel, "cbUserType").SelectedIndex = 0;
                Gui.Click(form, "Users", "Save");
                User saved = new User(name, "", pool, Vts.Logger);
                Assert.True(saved.Load());
                Assert.Equal("Users", saved.GroupDescription);
                Assert.Equal(100, saved.CurrentQuotaPrint);
                ListBox list = Gui.Find<ListBox>(panel, "lstRecords");
                // After the save the list holds one record, the new user.
                Assert.Equal(1, list.Items.Count);

                list.SelectedIndex = 0;
                Gui.Find<TextBox>(panel, "txtSurname").Text = "Edited";
                Gui.Click(form, "Users", "Save");
                Assert.True(saved.Load());
                Assert.Equal("Edited", saved.Surname);

                // Cancel drops the typed name, puts the saved user back in the fields and creates
                // nothing.
                Gui.Click(form, "Users", "New");
                Gui.Find<TextBox>(panel, "txtUserName").Text = name + "typed";
                Gui.Click(form, "Users", "Cancel");
                Assert.Equal(name, Gui.Find<TextBox>(panel, "txtUserName").Text);
                Assert.False(new User(name + "typed", "", pool, Vts.Logger).Load());

                // A second user holding a card and a PIN makes the next saves collide. Reusing its
                // PIN, card or user name raises a prompt captioned PIN, Card or User name, and the
                // stored user stays unchanged, as its empty CardID shows.
                User other = Vts.NewUser(pool, 1, 1, false);
                other.CardID = other.UserName + "card";
                other.SetPinID("9911" + other.UserName);
                other.Update();
                list.SelectedIndex = 0;
                Gui.Find<CheckBox>(panel, "chkFlagAuthenticationPin").Checked = true;
                Gui.Find<TextBox>(panel, "txtPinID").Text = "9911" + other.UserName;
                Gui.Click(form, "Users", "Save");
                Assert.Equal("PIN", gui.Captions.Last());
                Gui.Find<TextBox>(panel, "txtPinID").Text = "";
                Gui.Find<CheckBox>(panel, "chkFlagAuthenticationCard").Checked = true;
                Gui.Find<TextBox>(panel, "txtCardID").Text = other.UserName + "card";
                Gui.Click(form, "Users", "Save");
                Assert.Equal("Card", gui.Captions.Last());
                Assert.True(saved.Load());
                Assert.Equal("", saved.CardID);
                Gui.Find<TextBox>(panel, "txtUserName").Text = other.UserName;
                Gui.Click(form, "Users", "Save");
                Assert.Equal("User name", gui.Captions.Last());
                // Putting the original name back keeps the export and delete steps below working
                // on the saved user.
                Gui.Find<TextBox>(panel, "txtUserName").Text = name;

                // With chkCsv unticked the export writes SpreadsheetML. Ticking it switches to
                // CSV, whose header line starts with #.
                string excel = Csv("users") + ".xls";
                gui.FilePath = excel;
                Gui.Click(form, "Users", "Export");
                AssertSpreadsheet(excel, "UserId", name);
                string export = Csv("users");
                gui.FilePath = export;
                Gui.Find<CheckBox>(panel, "chkCsv").Checked = true;
                Gui.Click(form, "Users", "Export");
                // A second export to the same file replaces it.
                panel.exportToCSV(export, Gui.Find<DataGridView>(panel, "dataGridView"));
                string[] lines = File.ReadAllLines(export);
                Assert.Single(lines, line => line.StartsWith("#"));
                Assert.StartsWith("#UserId,GroupId,Name,Surname,Email,UserName,", lines[0]);
                Assert.Contains(lines, line => line.Contains("," + name + ","));

                // Delete asks first: answering No keeps the row, and Yes removes it.
                gui.Answer = "No";
                Gui.Click(form, "Users", "Delete");
                Assert.True(saved.Load());
                gui.Answer = "Yes";
                Gui.Click(form, "Users", "Delete");
                Assert.False(new User(name, "", pool, Vts.Logger).Load());

                string load = Csv("load");
                string loaded = Vts.Unique("csv");
                // The load file is the exported header plus the user's row with the user name
                // swapped, so Massive load creates a user from data shaped like an export.
                File.WriteAllLines(load, new[] { lines[0], lines.First(line => line.Contains("," + name + ",")).Replace("," + name + ",", "," + loaded + ",") });
                gui.FilePath = load;
                Gui.Click(form, "Users", "Massive load");
                Assert.True(new User(loaded, "", pool, Vts.Logger).Load());

                Gui.Find<TextBox>(panel, "txtFilterUserName").Text = "admin";
                Gui.Click(form, "Users", "Refresh");
                // UserId 1 is the administrator. DoEvents lets the selection handlers run before
                // the state of the visible Delete button is read.
                list.SelectedIndex = list.Items.Cast<User>().ToList().FindIndex(user => user.UserId == 1);
                Application.DoEvents();
                Button delete = Gui.All<Button>(form).First(b => b.Text == "Delete" && b.Visible);
                Assert.False(delete.Enabled);
                // Filtering as one types, down to the administrator, keeps it undeletable.
                Gui.Find<CheckBox>(panel, "chkAutomatic").Checked = true;
                // dmin still matches admin, so filtering as one types leaves that user selected.
                Gui.Find<TextBox>(panel, "txtFilterUserName").Text = "dmin";
                Application.DoEvents();
                Assert.Equal(1, ((User)list.SelectedItem).UserId);
                Assert.False(delete.Enabled);
            }
        }

        [Fact]
        public void PrintersAreListedCreatedEditedDeletedLoadedAndExported()
        {
            using (Gui gui = new Gui())
            using (frmConfigurator form = Gui.Open("admin", "admin"))
            {
                // F3 finds nothing before the reports tab was shown; filtering before any refresh
                // narrows nothing.
                form.GetType().GetMethod("frmConfigurator_KeyUp", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(form, new object[] { form, new KeyEventArgs(Keys.F3) });
                Gui.Click(form, "Printers", null);
                pnlParameterMFP panel = Gui.All<pnlParameterMFP>(form).First();
                Gui.Find<Button>(panel, "btnFilter").PerformClick();
                Gui.Click(form, "Printers", "New");
                string mac = Vts.Unique("g");
                Gui.Find<TextBox>(panel, "txtDescription").Text = "Printer " + mac;
                Gui.Find<TextBox>(panel, "txtMacAddress").Text = mac;
                Gui.Find<TextBox>(panel, "txtSerial").Text = "SN" + mac;
                // Index 2 of cbFramework is saved as FrameworkVersion.V1_2.
                Gui.Find<ComboBox>(panel, "cbFramework").SelectedIndex = 2;
                Gui.Click(form, "Printers", "Save");
                MFP saved = new MFP(mac, "", "", "", pool);
                Assert.True(saved.Load());
                Assert.Equal(FrameworkVersion.V1_2, saved.FrameworkVersion);

                // The stats are separated by semicolons and end with an IP address. Once the
                // printer is selected, the third value, 3, appears in txtPrintMono.
                new MFPStats(saved.MFPId, "1;2;3;4;5;6;7;8;9;10;10.0.0.9", pool, Vts.Logger).Update();
                Gui.Find<TextBox>(panel, "txtFilterMfp").Text = mac;
                Gui.Click(form, "Printers", "Refresh");
                ListBox list = Gui.Find<ListBox>(panel, "lstRecords");
                Assert.Equal(1, list.Items.Count);
                list.SelectedIndex = 0;
                Assert.Equal("3", Gui.Find<TextBox>(panel, "txtPrintMono").Text);
                Gui.Find<TextBox>(panel, "txtDescription").Text = "Edited " + mac;
                Gui.Click(form, "Printers", "Save");
                Assert.True(saved.Load());
                Assert.Equal("Edited " + mac, saved.Description);

                string excel = Csv("printers") + ".xls";
                gui.FilePath = excel;
                Gui.Click(form, "Printers", "Export");
                AssertSpreadsheet(excel, "MFPId", "Edited " + mac);
                string export = Csv("printers");
                gui.FilePath = export;
                Gui.Find<CheckBox>(panel, "chkCsv").Checked = true;
                Gui.Click(form, "Printers", "Export");
                Assert.Contains(File.ReadAllLines(export), l => l.Contains("Edited " + mac));

                // Massive load takes the export's columns, all of them filled in.
                string load = Csv("load");
                string loaded = Vts.Unique("l");
                // A data row with MFPId 0 creates a printer. The second file carries the existing
                // MFPId, and with chkUpdate ticked it updates that printer's description,
                // framework and settings.
                File.WriteAllLines(load, new[] { "#MFPId,Description,MacAddress,...", "0,Loaded " + loaded + "," + loaded + ",SN1,False,True,V1_2,Active,1,admin,,1,admin,,M,True,40," + DateTime.Now + ",,10.0.0.1" });
                gui.FilePath = load;
                Gui.Click(form, "Printers", "Massive load");
                MFP created = new MFP(loaded, "", "", "", pool);
                Assert.True(created.Load());
                Assert.Equal(FrameworkVersion.V1_2, created.FrameworkVersion);
                Assert.True(created.FlagAuthenticationPin);
                File.WriteAllLines(load, new[] { created.MFPId + ",Updated " + loaded + "," + loaded + ",SN1,False,False,V1_3,Active,1,admin,,1,admin,,M,True,40," + DateTime.Now + ",,10.0.0.1" });
                Gui.Find<CheckBox>(panel, "chkUpdate").Checked = true;
                Gui.Click(form, "Printers", "Massive load");
                Assert.True(created.Load());
                Assert.Equal("Updated " + loaded, created.Description);
                Assert.Equal(FrameworkVersion.V1_3, created.FrameworkVersion);

                // The filter still holds mac, so after Refresh index 0 is the edited printer that
                // Delete removes.
                Gui.Click(form, "Printers", "Refresh");
                list.SelectedIndex = 0;
                Gui.Click(form, "Printers", "Delete");
                Assert.False(new MFP(mac, "", "", "", pool).Load());
            }
        }

        [Fact]
        public void QuitAsksFirstAndExitCloses()
        {
            using (Gui gui = new Gui { Answer = "No" })
            using (frmConfigurator form = Gui.Open("admin", "admin"))
            {
                // rbQuit first raises a Quit prompt. Answering No keeps the form visible, and Yes
                // hides it.
                Gui.Click(form, "Exit", "rbQuit");
                Assert.True(form.Visible);
                Assert.Equal("Quit", gui.Captions.Last());
                gui.Answer = "Yes";
                Gui.Click(form, "Exit", "rbQuit");
                Assert.False(form.Visible);
            }
        }

        [Fact]
        public void GroupsAreCreatedEditedDeletedLoadedAndExported()
        {
            using (Gui gui = new Gui())
            using (frmConfigurator form = Gui.Open("admin", "admin"))
            {
                Gui.Click(form, "Groups", "New");
                pnlParameterGroup panel = Gui.All<pnlParameterGroup>(form).First();
                string name = Vts.Unique("grp");
                Gui.Find<TextBox>(panel, "txtDescription").Text = name;
                Gui.Find<TextBox>(panel, "txtTotalQuotaPrint").Text = "70";
                Gui.Find<CheckBox>(panel, "chkPrint").Checked = true;
                Gui.Click(form, "Groups", "Save");
                Groups groups = new Groups(pool);
                Assert.Equal(1, groups.LoadAll(name));
                Group saved = (Group)groups[0];
                Assert.Equal(70, saved.TotalQuotaPrint);
                Assert.True(saved.FlagQuotaPrint);

                // A non-numeric quota is refused with a prompt captioned Groups; only the later
                // value of 90 is stored.
                Gui.Find<TextBox>(panel, "txtTotalQuotaPrint").Text = "x";
                Gui.Click(form, "Groups", "Save");
                Assert.Equal("Groups", gui.Captions.Last());
                Gui.Find<TextBox>(panel, "txtTotalQuotaPrint").Text = "90";
                Gui.Click(form, "Groups", "Save");
                groups.LoadAll(name);
                Assert.Equal(90, ((Group)groups[0]).TotalQuotaPrint);

                // This export is read as CSV lines without ticking chkCsv here; unticking it below
                // switches the same button to SpreadsheetML.
                string export = Csv("groups");
                gui.FilePath = export;
                Gui.Click(form, "Groups", "Export");
                string line = File.ReadAllLines(export).First(l => l.Contains("," + name + ","));
                Gui.Find<CheckBox>(panel, "chkCsv").Checked = false;
                gui.FilePath = export + ".xls";
                Gui.Click(form, "Groups", "Export");
                AssertSpreadsheet(export + ".xls", "GroupId", name);

                Gui.Click(form, "Groups", "Delete");
                Assert.Equal(0, groups.LoadAll(name));

                // The reload file holds only the exported data row, with no header line, and
                // Massive load recreates the deleted group with its quota of 90.
                File.WriteAllLines(export, new[] { line });
                gui.FilePath = export;
                Gui.Click(form, "Groups", "Massive load");
                Assert.Equal(1, groups.LoadAll(name));
                Assert.Equal(90, ((Group)groups[0]).TotalQuotaPrint);
            }
        }

        [Fact]
        public void AGeneralParameterIsChangedAndSaved()
        {
            using (Gui gui = new Gui())
            using (frmConfigurator form = Gui.Open("admin", "admin"))
            {
                Gui.Click(form, "Parameters", null);
                pnlParameterGeneral panel = Gui.All<pnlParameterGeneral>(form).First();
                ListBox list = Gui.Find<ListBox>(panel, "lstRecords");
                // The parameter is picked by its ParameterId, M011, and not by its position in the
                // list.
                list.SelectedIndex = list.Items.Cast<Parameter>().ToList().FindIndex(parameter => parameter.ParameterId == "M011");
                Gui.Find<TextBox>(panel, "txtValue").Text = "Scan of $USER";
                Gui.Click(form, "Parameters", "Save");
                Parameter saved = new Parameter("M011", pool);
                Assert.True(saved.loadData());
                Assert.Equal("Scan of $USER", saved.Value);
                saved.Value = "Scan from $MACHINE";
                saved.Update();
            }
        }

        [Fact]
        public void EachReportIsFoundForTheDatesAndExported()
        {
            User user = Vts.NewUser(pool, 100, 100, false);
            MFP mfp = Vts.NewMfp(pool);
            // A 3-page copy charged before the form opens gives each report at least one row for
            // this user.
            new Quota(pool, user.UserId, user.GroupId) { MfpId = mfp.MFPId }.decCurrentQuota(Commands.DEC_QUOTA_COPY, "3", false, "copy");
            using (Gui gui = new Gui())
            using (frmConfigurator form = Gui.Open("admin", "admin"))
            {
                Gui.Click(form, "Reports", null);
                pnlReportTransaction panel = Gui.All<pnlReportTransaction>(form).First();
                ComboBox users = Gui.Find<ComboBox>(panel, "cboUser");
                users.SelectedIndex = users.FindStringExact(user.UserName);
                DataGridView grid = Gui.Find<DataGridView>(panel, "dataGridView");
                string[] firstColumns = { "Device", "ID", "Description", "UserName" };
                // cboReport indices 0 to 3 give grids whose first columns are Device, ID,
                // Description and UserName, in that order.
                for (int report = 0; report < 4; report++)
                {
                    Gui.Find<ComboBox>(panel, "cboReport").SelectedIndex = report;
                    Gui.Click(form, "Reports", "Find");
                    Assert.Equal(firstColumns[report], grid.Columns[0].HeaderText);
                    Assert.True(grid.Rows.Count >= 1);
                }
                Gui.Find<ComboBox>(panel, "cboReport").SelectedIndex = 3;
                // F3 goes through the private key handler and runs the find again for report 3,
                // whose Copy cell shows the 3 copied pages.
                form.GetType().GetMethod("frmConfigurator_KeyUp", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(form, new object[] { form, new KeyEventArgs(Keys.F3) });
                Assert.Equal("3", grid.Rows[0].Cells["Copy"].Value.ToString());

                string export = Csv("report");
                gui.FilePath = export;
                Gui.Click(form, "Reports", "Export");
                // A CSV row of this report starts with the user name followed by the copy count.
                Assert.Contains(File.ReadAllLines(export), line => line.StartsWith(user.UserName + ",3,"));
                Gui.Find<CheckBox>(panel, "chkCsv").Checked = false;
                gui.FilePath = export + ".xls";
                Gui.Click(form, "Reports", "Export");
                AssertSpreadsheet(export + ".xls", "UserName", user.UserName);
            }
        }

        [Fact]
        public void UpdatePermissionAsksAndAboutShows()
        {
            using (Gui gui = new Gui { Answer = "No" })
            using (frmConfigurator form = Gui.Open("admin", "admin"))
            {
                // CanFax is turned off first. Answering No to Update permission leaves it off, and
                // Yes turns it on and ends with a prompt whose caption is empty.
                User user = Vts.NewUser(pool, 1, 1, false);
                user.CanFax = false;
                user.Update();
                Gui.Click(form, "Groups", "Update permission");
                Assert.Equal("Update permission", gui.Captions.Last());
                Assert.False(new User(user.UserId, pool, Vts.Logger).CanFax);
                gui.Answer = "Yes";
                Gui.Click(form, "Groups", "Update permission");
                Assert.True(new User(user.UserId, pool, Vts.Logger).CanFax);
                Assert.Equal("", gui.Captions.Last());

                // ribbonButton1 to 3 on the Groups, Users and Printers tabs each raise an About
                // prompt. Captions is cleared first, so the two About entries come only from the
                // later clicks.
                Gui.Click(form, "Groups", "ribbonButton1");
                Assert.Equal("About", gui.Captions.Last());
                gui.Captions.Clear();
                Gui.Click(form, "Users", "ribbonButton2");
                Assert.Equal(new[] { "About" }, gui.Captions);
                Gui.Click(form, "Parameters", null);
                Gui.Click(form, "Printers", "ribbonButton3");
                Assert.Equal(new[] { "About", "About" }, gui.Captions);
            }
        }
    }
}

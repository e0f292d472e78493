/*
 * Shows a borderless ribbon window with one detail panel at a time inside gbDetail. Each panel is
 * built the first time its tab or orb menu item is activated, cached in a field, and brought to
 * the front on later visits. Ribbon buttons call methods on the cached panel of their tab, so a
 * panel must exist before its buttons are used. On load, users without the administrator flag lose
 * the first four tabs and start on the report panel. The window is dragged by moving the mouse
 * with the left button held over the form, ribbon or title. A double-click toggles between
 * maximized and normal, and Resize restores the size recorded when the form was first shown.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using Brivotix.General.Core.PoolManager;
using System.Resources;
using Brivotix.General.Core;

namespace Brivotix.VTSuite.AppConfig {
    public partial class frmConfigurator : Form {
        /// <summary>
        /// Passed, together with logger, into every panel constructor and into Core.Groups for the
        /// permission update.
        /// </summary>
        private  PoolManager connections;
        private Logger logger;
        /// <summary>
        /// Supplies the text for the quit and permission-update prompts. It is loaded from a named
        /// resource in this form's assembly.
        /// </summary>
        private ResourceManager rm;
        /// <summary>
        /// These cached panels stay null until first shown and are reused after that. InitPanel
        /// clears gbDetail's controls but does not reset these fields.
        /// </summary>
        private pnlParameterGroup pnlParametersGroups;
        private pnlParameterUsers pnlParametersUsers;
        private pnlParameterMFP pnlParametersMFP;
        private pnlParameterGeneral pnlParametersGeneral;
        private pnlReportTransaction pnlParametersReports;
        private pnlBlank pnlBlank;
        /// <summary>
        /// Averages R, G and B with integer division and returns an opaque grey. For example,
        /// #CADEF7 gives (202+222+247)/3 = 671/3 = 223, so the result is (223,223,223).
        /// </summary>
        internal static Color ToGray(Color c) {
            var i = (c.R + c.G + c.B) / 3;
            return Color.FromArgb(i, i, i);
        }

        #region Drag Form

        /// <summary>
        /// ReleaseCapture drops the mouse capture that the pressed button holds. The following
        /// system command can then take over the drag.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.DLL", EntryPoint = "ReleaseCapture")]
        private extern static void ReleaseCapture();
        [System.Runtime.InteropServices.DllImport("user32.DLL", EntryPoint = "SendMessage")]
        private extern static void SendMessage(System.IntPtr hWnd, int wMsg, int wParam, int lParam);
        /// <summary>
        /// Sent with MOUSE_MOVE as wParam through SendMessage to start the window system's move of
        /// this form.
        /// </summary>
        const int WM_SYSCOMMAND = 0x0112;
        const int MOUSE_MOVE = 0xF012;
        /// <summary>
        /// Strips one leading '#', requires exactly six characters, and parses them in pairs as
        /// red, green and blue. For example, "#E4EFFD" gives (228,239,253). Any other length throws
        /// Exception, and non-hex digits make Int32.Parse throw.
        /// </summary>
        protected static Color FromHex(string hex) {
            if (hex.StartsWith("#")) hex = hex.Substring(1);
            if (hex.Length != 6) throw new Exception("Color not valid");
            return Color.FromArgb(Int32.Parse(hex.Substring(0, 2),
                NumberStyles.HexNumber),
                Int32.Parse(hex.Substring(2, 2),
                NumberStyles.HexNumber),
                Int32.Parse(hex.Substring(4, 2),
                NumberStyles.HexNumber));
        }
        #endregion
        /// <summary>
        /// The order matters: capture has to be released before the syscommand is sent, so the
        /// system can run the move as if the caption were dragged.
        /// </summary>
        private void moveForm() {
            ReleaseCapture();
            SendMessage(this.Handle, WM_SYSCOMMAND, MOUSE_MOVE, 0);
        }

        /// <summary>
        /// These greyed values are the gradient end colours used in Paint. #E4EFFD becomes
        /// (228+239+253)/3 = 240.
        /// </summary>
        public Color Caption5 = ToGray(FromHex("#CADEF7"));
        public Color Caption6 = ToGray(FromHex("#E4EFFD"));

        /// <summary>
        /// InitializeComponent must run first, because it creates rMain and lblTitle, which the
        /// next lines subscribe to.
        /// </summary>
        public frmConfigurator(PoolManager connections,Logger logger) {
            InitializeComponent();
            MouseMove += frmConfigurator_MouseMove;
            rMain.MouseMove += frmConfigurator_MouseMove;
            lblTitle.MouseMove += frmConfigurator_MouseMove;
            rm = new ResourceManager("Brivotix.VTSuite.Manager.Resources.Files.frmParametersStrings", typeof(frmConfigurator).Assembly);
            this.connections = connections;
            this.logger = logger;
        }
        /// <summary>
        /// Removes every panel from gbDetail. The cached panel fields keep their references.
        /// </summary>
        public void InitPanel() {
            gbDetail.Controls.Clear();
        }
        private void frmConfigurator_Load(object sender, EventArgs e) {
            // The title is built from the current user, which is fetched again for each field
            // through Core.UUser.GetUser().
            lblTitle.Text = "ViewTrac Manager " + Application.ProductVersion + " - " + Core.UUser.GetUser().UserName + "[" + Core.UUser.GetUser().Name + " " + Core.UUser.GetUser().Surname + "]";
            Text = lblTitle.Text;
            mnuGroup.Enabled = Core.UUser.GetUser().FlagAdministratorMFP;
            mnuUser.Enabled = Core.UUser.GetUser().FlagAdministratorMFP;
            mnuMFP.Enabled = Core.UUser.GetUser().FlagAdministratorMFP;
            MnuParameters.Enabled = Core.UUser.GetUser().FlagAdministratorMFP;
            // For non-administrators, RemoveRange(0, 4) drops the groups, users, MFP and general
            // parameters tabs. Reports and the exit tab remain, so Tabs[0] below becomes the
            // reports tab. Administrators keep all tabs, and Tabs[0] is the groups tab.
            if (!Core.UUser.GetUser().FlagAdministratorMFP) {
                rMain.Tabs.RemoveRange(0, 4);
                doShowReportPanel();
            } else {
                doShowGroupPanel();
            }
            // The panel that matches this tab was already created above, so any later activation
            // of the tab reuses it.
            rMain.ActiveTab = rMain.Tabs[0];
        }
        /// <summary>
        /// Creates the panel lazily and docks it to fill gbDetail. It hands the panel the ribbon
        /// panel pnlGroups. Show and BringToFront run on every call, so switching back puts this
        /// panel on top of the others that are still in gbDetail.
        /// </summary>
        private void doShowGroupPanel() {
            if (pnlParametersGroups == null) {
                pnlParametersGroups = new pnlParameterGroup(connections, logger,pnlGroups);
                pnlParametersGroups.Dock = DockStyle.Fill;
                gbDetail.Controls.Add(pnlParametersGroups);
            }
            pnlParametersGroups.Show();
            pnlParametersGroups.BringToFront();
        }
        /// <summary>
        /// The sender is cast to RibbonButton, and its image becomes the orb image. Only items of
        /// that type can use this handler.
        /// </summary>
        private void mnuGroup_Click(object sender, EventArgs e) {
            rMain.OrbImage = ((RibbonButton)sender).Image;
                doShowGroupPanel();
        }

        private void doShowUserPanel() {
            if (pnlParametersUsers == null) {
                pnlParametersUsers = new pnlParameterUsers(connections, logger,pnlUsers);
                pnlParametersUsers.Dock = DockStyle.Fill;
                gbDetail.Controls.Add(pnlParametersUsers);
            }
            pnlParametersUsers.Show();
            pnlParametersUsers.BringToFront();
        }

        private void mnuUser_Click(object sender, EventArgs e) {
            rMain.OrbImage = ((RibbonButton)sender).Image;
                doShowUserPanel();
        }
        
        private void doShowMFPPanel() {
            if (pnlParametersMFP == null) {
                pnlParametersMFP = new pnlParameterMFP(connections, logger,pnlMfp);
                pnlParametersMFP.Dock = DockStyle.Fill;
                gbDetail.Controls.Add(pnlParametersMFP);
            }
            pnlParametersMFP.Show();
            pnlParametersMFP.BringToFront();
        }

        private void mnuMFP_Click(object sender, EventArgs e) {
            rMain.OrbImage = ((RibbonButton)sender).Image;
            doShowMFPPanel();
        }
        private void doShowParametersPanel() {
            if (pnlParametersGeneral == null) {
                pnlParametersGeneral = new pnlParameterGeneral(connections, logger,pnlGeneralParameters);
                pnlParametersGeneral.Dock = DockStyle.Fill;
                gbDetail.Controls.Add(pnlParametersGeneral);
            }
            pnlParametersGeneral.Show();
            pnlParametersGeneral.BringToFront();
        }
        private void MnuParameters_Click(object sender, EventArgs e) {
            rMain.OrbImage = ((RibbonButton)sender).Image;
            doShowParametersPanel();
        }

        /// <summary>
        /// Unlike the other panels, every call also opens the drop-down list of the combo box
        /// returned by selectCombo. That includes each activation of the reports tab.
        /// </summary>
        private void doShowReportPanel() {
            if (pnlParametersReports == null) {
                pnlParametersReports = new pnlReportTransaction(connections, logger, pnlReports);
                pnlParametersReports.Dock = DockStyle.Fill;
                gbDetail.Controls.Add(pnlParametersReports);
            }
            pnlParametersReports.Show();
            pnlParametersReports.BringToFront();
            IntPtr h = pnlParametersReports.selectCombo();
            SendMessage(h, 0x014F, 1, 0);//CB_SHOWDROPDOWN
            
        }
        private void mnuReports_Click(object sender, EventArgs e) {
            rMain.OrbImage = ((RibbonButton)sender).Image;
            doShowReportPanel();
        }
        private void mnuAbout_Click(object sender, EventArgs e) {
            DoAboutMethod();
        }
        /// <summary>
        /// Only this handler changes rbDeleteGroup.Enabled in this class, so it stays disabled
        /// after the first New.
        /// </summary>
        private void rbNewGroup_Click(object sender, EventArgs e) {
            rbDeleteGroup.Enabled = false;
            pnlParametersGroups.NewMethod();
        }

        /// <summary>
        /// Each of these button handlers calls its panel field directly. They rely on the button's
        /// tab having been activated, which creates the panel first.
        /// </summary>
        private void rbRefreshGroup_Click(object sender, EventArgs e) {
            pnlParametersGroups.RefreshMethod();
        }

        private void rbDeleteGroup_Click(object sender, EventArgs e) {
            pnlParametersGroups.DeleteMethod();
        }

        private void rbSaveGroup_Click(object sender, EventArgs e) {
            pnlParametersGroups.SaveMethod();
        }

        private void rbCancelGroup_Click(object sender, EventArgs e) {
            pnlParametersGroups.CancelMethod();
        }

        private void rbMassiveLoadGroup_Click(object sender, EventArgs e) {
            pnlParametersGroups.MassiveLoadMethod();
        }

        private void rbExportGroup_Click(object sender, EventArgs e) {
            pnlParametersGroups.ExportMethod();
        }

        private void rbNewUser_Click(object sender, EventArgs e) {
            pnlParametersUsers.NewMethod();
        }

        private void rbRefreshUser_Click(object sender, EventArgs e) {
            pnlParametersUsers.RefreshMethod();
        }

        private void rbDeleteUser_Click(object sender, EventArgs e) {
            pnlParametersUsers.DeleteMethod();
        }

        private void rbSaveUser_Click(object sender, EventArgs e) {
            pnlParametersUsers.SaveMethod();
        }

        private void rbCancelUser_Click(object sender, EventArgs e) {
            pnlParametersUsers.CancelMethod();
        }

        private void rbMassiveLoadUser_Click(object sender, EventArgs e) {
            pnlParametersUsers.MassiveLoadMethod();
        }

        private void rbExportUser_Click(object sender, EventArgs e) {
            pnlParametersUsers.ExportMethod();
        }

        private void rbNewMfp_Click(object sender, EventArgs e) {
            pnlParametersMFP.NewMethod();
        }

        private void rbRefreshMfp_Click(object sender, EventArgs e) {
            pnlParametersMFP.RefreshMethod();
        }

        private void rbDeleteMfp_Click(object sender, EventArgs e) {
            pnlParametersMFP.DeleteMethod();
        }

        private void rbSaveMfp_Click(object sender, EventArgs e) {
            pnlParametersMFP.SaveMethod();
        }

        private void rbCancelMfp_Click(object sender, EventArgs e) {
            pnlParametersMFP.CancelMethod();
        }

        private void rbMassiveLoadMfp_Click(object sender, EventArgs e) {
            pnlParametersMFP.MassiveLoadMethod();
        }

        private void rbExportMfp_Click(object sender, EventArgs e) {
            pnlParametersMFP.ExportMethod();
        }

        private void rbRefreshParameters_Click(object sender, EventArgs e) {
            pnlParametersGeneral.RefreshMethod();
        }

        private void rbSaveParameters_Click(object sender, EventArgs e) {
            pnlParametersGeneral.SaveMethod();
        }

        /// <summary>
        /// F3 in frmConfigurator_KeyUp calls the same FindMethod.
        /// </summary>
        private void rbSearch_Click(object sender, EventArgs e) {
            pnlParametersReports.FindMethod();
        }

        private void rbExport_Click(object sender, EventArgs e) {
            pnlParametersReports.ExportMethod();
        }

        private void rMain_Click(object sender, EventArgs e) {
        }
        /// <summary>
        /// Asks for confirmation through doQuit. rbExit closes the form directly without asking.
        /// </summary>
        private void btnExit_Click(object sender, EventArgs e) {
            doQuit();
        }

        private void rbExit_Click(object sender, EventArgs e) {
            Close();
        }

        private void ribbonButton1_Click(object sender, EventArgs e) {
            DoAboutMethod();
        }
        /// <summary>
        /// Opens the about dialog modally. The using block disposes it once the dialog closes.
        /// </summary>
        private void DoAboutMethod() {
            using (frmAbout about = new frmAbout())
                about.ShowDialog();
        }
        private void ribbonPanel1_Click(object sender, EventArgs e) {
            DoAboutMethod();
        }

        private void ribbonButton3_Click(object sender, EventArgs e) {
            DoAboutMethod();
        }

        private void ribbonButton4_Click(object sender, EventArgs e) {
            DoAboutMethod();
        }

        /// <summary>
        /// Both ribbonButton5 and ribbonButtonExit are wired to this handler, so each of them opens
        /// the about dialog.
        /// </summary>
        private void ribbonButton5_Click(object sender, EventArgs e) {
            DoAboutMethod();
        }

        /// <summary>
        /// Drags the window only while the left button is held. Moves with no button or another
        /// button are ignored.
        /// </summary>
        private void frmConfigurator_MouseMove(object sender, MouseEventArgs e) {

            if (e.Button == MouseButtons.Left) moveForm();
        }

        private void ribbonButton6_Click(object sender, EventArgs e) {
            DoAboutMethod();
        }

        /// <summary>
        /// Also wired to the title label's DoubleClick. A minimized state matches neither branch
        /// and is left unchanged.
        /// </summary>
        private void rMain_DoubleClick(object sender, EventArgs e) {
            if (this.WindowState == FormWindowState.Normal) this.WindowState = FormWindowState.Maximized;
            else if (this.WindowState == FormWindowState.Maximized) this.WindowState = FormWindowState.Normal;
        }

        /// <summary>
        /// Keeps the exit button 24 pixels from the right edge at y = 1; for example, a width of
        /// 1280 puts it at x = 1256. The saved size is restored only after Shown has stored
        /// non-zero values.
        /// </summary>
        private void frmConfigurator_Resize(object sender, EventArgs e) {
            btnExit.Location = new System.Drawing.Point(Size.Width -24, 1);
            if (this.WindowState == FormWindowState.Normal) {
                FormBorderStyle = FormBorderStyle.None;
                if (currentWidth != 0 && currentHeight != 0) {
                    this.Width = currentWidth;
                    this.Height = currentHeight;
                }
            }
            else if (this.WindowState == FormWindowState.Maximized) {
                // A maximized window gets a 3D border, and a normal one is borderless.
                FormBorderStyle = FormBorderStyle.Fixed3D;
            }
        }

        /// <summary>
        /// Fills the title label's bounds with a vertical (90 degree) gradient from Caption5 to
        /// Caption6.
        /// </summary>
        private void frmConfigurator_Paint(object sender, PaintEventArgs e) {
            System.Drawing.Rectangle rect = new System.Drawing.Rectangle(lblTitle.Location, lblTitle.Size); 
            using (System.Drawing.Drawing2D.LinearGradientBrush lGrBrush =
                     new System.Drawing.Drawing2D.LinearGradientBrush
                             (rect, Caption5, Caption6, 90f))
            { 
                e.Graphics.FillRectangle(lGrBrush, rect);
            }
          
        }
        private int currentHeight;
        private int currentWidth;
        /// <summary>
        /// The designer starts the form maximized, so the size recorded here is the size at first
        /// display. It is what Resize restores when the state returns to normal.
        /// </summary>
        private void frmConfigurator_Shown(object sender, EventArgs e) {
            currentHeight = this.Height;
            currentWidth = this.Width;
          
        }

        /// <summary>
        /// Passes the button's current Checked state, which CheckOnClick toggles. The designer
        /// hides this button.
        /// </summary>
        private void rbReport_Click(object sender, EventArgs e) {
            pnlParametersReports.ShowReport(rbReport.Checked);
        }

        /// <summary>
        /// ActiveChanged fires when a tab becomes active or inactive. These handlers act only when
        /// the tab becomes active.
        /// </summary>
        private void tabGroups_ActiveChanged(object sender, EventArgs e) {
            var tab = ((RibbonTab)sender);
               if (tab.Active) doShowGroupPanel();
        }

        private void tabUsers_ActiveChanged(object sender, EventArgs e) {
            var tab = ((RibbonTab)sender);
            if (tab.Active) doShowUserPanel();
        }

        private void tabMultifunctional_ActiveChanged(object sender, EventArgs e) {
            var tab = ((RibbonTab)sender);
            if (tab.Active) doShowMFPPanel();
        }

        private void tabGeneralParameters_ActiveChanged(object sender, EventArgs e) {
            var tab = ((RibbonTab)sender);
            if (tab.Active) doShowParametersPanel();
        }

        private void tabReports_ActiveChanged(object sender, EventArgs e) {
            var tab = ((RibbonTab)sender);
            if (tab.Active) doShowReportPanel();
        }

        #region Exit Panel Management
        /// <summary>
        /// Follows the same lazy pattern for the exit tab. The panel gets pnlExit.
        /// </summary>
        private void doShowQuitPanel() {
            if (pnlBlank == null) {
                pnlBlank = new pnlBlank(connections, logger, pnlExit);
                pnlBlank.Dock = DockStyle.Fill;
                gbDetail.Controls.Add(pnlBlank);
            }
            pnlBlank.Show();
            pnlBlank.BringToFront();
        }

        private void ribbonTab1_ActiveChanged(object sender, EventArgs e) {
            var tab = ((RibbonTab)sender);
            if (tab.Active) doShowQuitPanel();
        }

        private void rbQuit_Click(object sender, EventArgs e) {
            doQuit();
        }
        #endregion
        /// <summary>
        /// The default button is Button2 (No), so pressing Enter on the prompt does not close the
        /// window. Closing happens only on Yes.
        /// </summary>
        private void doQuit() {
          
            DialogResult result = MessageBox.Show(rm.GetString("Quit.Message"), rm.GetString("Quit.Message.Title"),
                              MessageBoxButtons.YesNo, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button2);
            if (result == DialogResult.Yes) {
                Close();
            }
            
        }

        /// <summary>
        /// KeyPreview is set on the form, so F3 reaches this handler even when a child control has
        /// focus.
        /// </summary>
        private void frmConfigurator_KeyUp(object sender, KeyEventArgs e) {
            // The reports panel exists once the reports tab has been shown.
            if (e.KeyCode == Keys.F3 && pnlParametersReports != null) pnlParametersReports.FindMethod();
        }

        /// <summary>
        /// After a Yes answer, builds Core.Groups on the shared connections. The boolean from
        /// UpdatePermission chooses between the success box and the error box.
        /// </summary>
        private void rbUpdatePermission_Click(object sender, EventArgs e) {
            if (MessageBox.Show(rm.GetString("Button.PermissionUpdate.Message"), rm.GetString("Button.PermissionUpdate.Title"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
                Core.Groups groups = new Core.Groups(connections);
                if (groups.UpdatePermission()) MessageBox.Show("OK"); else MessageBox.Show("Error, See log.", "Error");
            }
        }
    }
}

/*
 * A WinForms panel for listing, creating, editing, deleting, bulk-importing and exporting users,
 * backed by the User, Users, Groups and Parameter classes over a pooled connection.
 * UpdateData(string) fills the list, and findfilter then narrows it in memory. Choosing an entry
 * makes it currentUser; ShowData copies currentUser onto the two tab pages, and UpdateData(User)
 * copies the form back before Create or Update. flagNew is set by NewMethod and cleared by
 * SaveMethod or CancelMethod. It switches the panel between editing an existing user and typing a
 * new one, and MakeModeInit, MakeModeNew and modeNone enable the ribbon buttons and tabs from it
 * and from the list selection. The ribbon buttons are taken by position from the RibbonPanel given
 * to the constructor, and the public Method members hold the actions that the private click
 * handlers forward to.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Brivotix.VTSuite.Core;
using System.IO;
using Brivotix.General.Core;
using Brivotix.General.Core.PoolManager;
using System.Resources;
using Brivotix.General.ExcelXmlWriter;

namespace Brivotix.VTSuite.AppConfig
{
    #region Class pnlParameterUsers
    /// <summary>
    /// Interface to manage the users.
    /// </summary>
    public class pnlParameterUsers : System.Windows.Forms.UserControl
    {
        #region Attributes
        /// <summary>
        /// User that is used to manage all the options. 
        /// </summary>
        private User currentUser;
        /// <summary>
        /// List of users that are loaded.
        /// </summary>
        private Users users;
        /// <summary>
        /// Indicates if the new user mode is enabled.
        /// </summary>
        private bool flagNew;
        /// <summary>
        /// Pool of database connections.
        /// </summary>
        private PoolManager connections;
        /// <summary>
        /// Indicates the logger to be used by the component.
        /// </summary>
        private Logger logger;
        /// <summary>
        /// Rm resource variable to get the strings.
        /// </summary>
        private ResourceManager rm;

        /// <summary>
        /// Ribbon panel supplied by the caller; the constructor picks the action buttons below out
        /// of its Items by position, and the mode methods switch them on and off through these
        /// fields.
        /// </summary>
        private RibbonPanel panelButtons;
        private RibbonButton btnNewButton;
        private RibbonButton btnRefreshButton;
        private RibbonButton btnDeleteButton;
        private RibbonButton btnSaveButton;
        private RibbonButton btnCancelButton;
        /// <summary>
        /// No method in this panel changes Enabled on the massive-load or export button, so both
        /// keep whatever state the host gives them.
        /// </summary>
        private RibbonButton btnMassiveButton;
        private RibbonButton btnExportButton;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private System.Windows.Forms.Panel panel2;
        /// <summary>
        /// List of loaded users. Its SelectedIndex drives modeNone and ShowData, and it is disabled
        /// while a new user is typed so the selection cannot change under the form.
        /// </summary>
        private System.Windows.Forms.ListBox lstRecords;
        /// <summary>
        /// File picker used only by MassiveLoadMethod to choose the import file.
        /// </summary>
        private System.Windows.Forms.OpenFileDialog dlFile;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label6;
        /// <summary>
        /// Substring filter on user names; its text is also passed to UpdateData(string) as the
        /// load filter on refresh, delete, save and import.
        /// </summary>
        private System.Windows.Forms.TextBox txtFilterUserName;
        /// <summary>
        /// When checked, each change to txtFilterUserName re-filters the list and btnFilter is
        /// disabled.
        /// </summary>
        private System.Windows.Forms.CheckBox chkAutomatic;
        private System.Windows.Forms.Button btnFilter;
        private GroupBox groupBox2;
        /// <summary>
        /// Chooses the export format: CSV when checked, otherwise an Excel workbook.
        /// </summary>
        private CheckBox chkCsv;
        #endregion

        #region Constructors
        /// <summary>
        /// Create the <see cref="pnlParameterUsers"/>.
        /// </summary>
        public pnlParameterUsers(PoolManager connections, Logger logger, RibbonPanel panelButtons)
        {
            // Initialize the visual component.
            InitializeComponent();

            // Message texts are looked up by key from this resource set; ResourceManager.GetString
            // returns null for a key the set lacks.
            rm = new ResourceManager("Brivotix.VTSuite.Manager.Resources.Files.pnlParameterUsersStrings", typeof(pnlParameterUsers).Assembly);
            
            this.logger = logger;
            this.connections = connections;
            this.panelButtons = panelButtons;

            // The buttons sit at even positions 0 to 12 of the ribbon panel. Each cast throws
            // InvalidCastException if the item there is not a RibbonButton, and a shorter Items
            // list throws on the index.
            btnNewButton = (RibbonButton)panelButtons.Items[0];
            btnRefreshButton = (RibbonButton)panelButtons.Items[2];
            btnDeleteButton = (RibbonButton)panelButtons.Items[4];
            btnSaveButton = (RibbonButton)panelButtons.Items[6];
            btnCancelButton = (RibbonButton)panelButtons.Items[8];
            btnMassiveButton = (RibbonButton)panelButtons.Items[10];
            btnExportButton = (RibbonButton)panelButtons.Items[12];
            // Runs while currentUser is still null, so the delete button starts disabled; it has
            // to follow the assignments above because it uses every one of those buttons.
            MakeModeInit();


            // Setup and initial mode for the autentication Type combo box.
            flagNew = false;
            // Items go in this fixed order because ShowData and UpdateData(User) convert between
            // SelectedIndex and the enums by position: user type is stored as index + 1, quota
            // type as the index itself.
            cbUserType.Items.Add(UserType.DATABASE_USER.ToString());
            cbUserType.Items.Add(UserType.NETWORK_USER.ToString());
            cboQuotaType.Items.Add(QuotaType.UNIQUE.ToString());
            cboQuotaType.Items.Add(QuotaType.EACH.ToString());

            //Groups list
            Groups groups = new Groups(connections);
            // Groups are loaded with a null argument and bound with GroupId as the value member,
            // so ShowData can pick a group by setting SelectedValue to the user's GroupId.
            String consulta = null;
            groups.LoadAll(consulta);
            cbGroup.DataSource = groups;
            cbGroup.ValueMember = "GroupId";
            cbGroup.DisplayMember = "Description";

            //
            // Give the user object a default value and clean it from properties.
            //
            currentUser = new User(-1, this.connections, logger);

            // Initial setup for the buttons visible/enabled property.
            tbControl.Enabled = false;
            // The tabs and the delete and save buttons start disabled; modeNone turns them back on
            // once a row is selected or a new user is started.
            btnDeleteButton.Enabled = false;
            btnSaveButton.Enabled = false;
            
            // Make the initial search.
            users = new Users(this.connections, this.logger);
        }
        #endregion

        #region Make Mode
        /// <summary>
        /// This method update the controls state for initial mode.
        /// </summary>
        protected void MakeModeInit()
        {
            // Browse mode: new, refresh and save on, cancel off. User ids 1 and 2 can never be
            // deleted, and with no current user there is nothing to delete.
            btnNewButton.Enabled = true;
            btnRefreshButton.Enabled = true;
            btnSaveButton.Enabled = true;
            btnCancelButton.Enabled = false;

            // Check the current user to identify if it is a valid object.
            if (currentUser != null)
                btnDeleteButton.Enabled = !(currentUser.UserId == 1 || currentUser.UserId == 2);
            // If there is not a current user, then disable the delete button.
            else
                btnDeleteButton.Enabled = false;
        }

        /// <summary>
        /// This method update the controls state for new user mode.
        /// </summary>
        protected void MakeModeNew()
        {
            // New-user mode leaves only save and cancel usable and locks the list; SaveMethod and
            // CancelMethod are the paths that unlock it.
            btnNewButton.Enabled = false;
            btnRefreshButton.Enabled = false;
            btnDeleteButton.Enabled = false;
            btnSaveButton.Enabled = true;
            btnCancelButton.Enabled = true;
            lstRecords.Enabled = false;
        }

        /// <summary>
        /// Recomputes editability from the selection and flagNew. Example: row 3 selected with
        /// flagNew false enables tabs, delete and save; no selection with flagNew true enables tabs
        /// and save but not delete. Delete is switched off again for currentUser ids 1 and 2.
        /// </summary>
        private void modeNone()
        {
            tbControl.Enabled = (lstRecords.SelectedIndex >= 0 || flagNew);
            btnDeleteButton.Enabled = (lstRecords.SelectedIndex >= 0 && !flagNew);
            btnSaveButton.Enabled = (lstRecords.SelectedIndex >= 0 || flagNew);
            if ((currentUser != null) && btnDeleteButton.Enabled)
                if (currentUser.UserId == 1 || currentUser.UserId == 2)
                    btnDeleteButton.Enabled = false;
        }
	#endregion
	
        #region Update Methods
        /// <summary>
        /// This methods update the visible information with the data parameter.
        /// </summary> 
        /// <param name="ls_filter">Filter used to load the users.</param>
        public void UpdateData(String ls_filter)
        {
            // Get the current selected index.
            int index = lstRecords.SelectedIndex;
            // Refills the users list.
            users = new Users(connections, logger);
            // The users field is replaced before the size check. Even when the list is not rebound
            // below, findfilter and ExportMethod work on this fresh load.
            users.LoadAll(ls_filter);

            // The row limit comes from the parameter keyed MAX0. If its value is missing or not an
            // integer, int.Parse throws, the error is only logged and the limit stays 100.
            Parameter parameter = new Parameter("MAX0", connections);
            parameter.loadData();
            int maxRecord = 100;
            try
            {
                maxRecord = int.Parse(parameter.Value);
            }
            catch (Exception er)
            {
                logger.Write("Error reading parameter:" + er);
            }
            


            // Example with a limit of 100: a load of 150 users shows the warning and returns, and
            // the list keeps what it showed before. A load of 0 unbinds the list and refreshes the
            // modes.
            if (users.Count > maxRecord)
            {
                MessageBox.Show(rm.GetString("Records.Many"), 
                    rm.GetString("Records.Many.title"), 
                    MessageBoxButtons.OK);
                return;
            }
            else
            {
                if (users.Count == 0)
                {
                    lstRecords.DataSource = null;
                    modeNone();
                    return;
                }
            }
            // Rebinding can reset the selection, so the index taken on entry is restored next.
            // With row 5 selected and 3 users loaded it becomes 2; an entry index of -1 stays -1.
            lstRecords.DataSource = users;

            // Restore the current selected index.
            lstRecords.SelectedIndex = users.Count > index ? index : users.Count - 1;
            // Runs after the selection is restored so the tabs and buttons match it.
            modeNone();
        }
        #endregion

        #region Form Buttons Events
        /// <summary>
        /// This method makes the  new action.
        /// </summary>
        public void NewMethod()
        {
                        // The quota boxes are disabled first, but ShowData below sets each one's
                        // Enabled from its Can flag, all true for a new user.
                        txtCurrentQuotaCopy.Enabled = false;
                        txtCurrentQuotaEmail.Enabled = false;
                        txtCurrentQuotaFtp.Enabled = false;
                        txtCurrentQuotaFax.Enabled = false;
                        txtCurrentQuotaPrint.Enabled = false;
                        txtCurrentQuotaEco.Enabled = false; 
            // flagNew is set before ShowData so that, if ShowData's group selection changes
            // cbGroup's index, cbGroup_SelectedIndexChanged copies that group's quotas and flags
            // into the form.
            flagNew = true;
            MakeModeNew();

            // A fresh object with id -1 that reaches the database only through Create in
            // SaveMethod. Defaults: all services allowed, none unlimited, password required, card
            // and PIN login off.
            currentUser = new User(-1, connections, logger);
            currentUser.CanCopy = true;
            currentUser.CanEmail = true;
            currentUser.CanFtp = true;
            currentUser.CanFax = true;
            currentUser.CanPrint = true;
            currentUser.CanEco = true;
            currentUser.FlagColorCopy = false;
            currentUser.FlagNeedPassword = true;
            // Flags for unlimited quota
            currentUser.FlagIlimitedCopy = false;
            currentUser.FlagIlimitedEmail = false;
            currentUser.FlagIlimitedFtp = false;
            currentUser.FlagIlimitedFax = false;
            currentUser.FlagIlimitedPrint = false;
            currentUser.FlagIlimitedEco = false;
            currentUser.FlagCardID = false;
            currentUser.FlagPinID = false;
            //---
            currentUser.QuotaType = QuotaType.EACH;
            currentUser.Status = Status.ACTIVE;

            // ShowData shows id -1 and empty password fields. modeNone then enables tabs and save
            // because flagNew is true, and keeps delete off.
            ShowData(currentUser);
			modeNone();
        }

        /// <summary>
        /// This method makes the new user action.
        /// </summary>
        private void btnNew_Click(object sender, System.EventArgs e)
        {
            NewMethod();
        }

        /// <summary>
        /// This method makes the  refresh action.
        /// </summary>
        public void RefreshMethod()
        {
            // Returns the ribbon to browse mode before reloading. A non-blank filter is trimmed; a
            // blank one, empty or only spaces, is passed on unchanged.
            MakeModeInit();

            if (txtFilterUserName.Text != null && txtFilterUserName.Text.Trim() != "")
            {
                UpdateData(txtFilterUserName.Text.Trim());
            }
            else
            {
                UpdateData(txtFilterUserName.Text);
            }
        }

        /// <summary>
        /// This method makes the update data grid action.
        /// </summary>
        private void btnUpdateGrid_Click(object sender, System.EventArgs e)
        {
            RefreshMethod();
        }

        /// <summary>
        /// This method shows all the data in the visible controls.
        /// </summary>
        /// <param name="user">Data filled.</param>
        private void ShowData(User user)
        {
            // Reads currentUser rather than the parameter; every caller passes currentUser, so
            // both are the same object. The read-only fields (id, used quotas, month, year, audit
            // users and dates) are disabled on each call.
            txtUserId.Text = currentUser.UserId.ToString();
            txtUserId.Enabled = false;
            txtName.Text = currentUser.Name;
            txtSurname.Text = currentUser.Surname;
            txtEmail.Text = currentUser.Email;
            txtUserName.Text = currentUser.UserName;
            // Password, PIN and confirmation are never shown. They start empty so that SaveMethod
            // can treat empty as leaving them unchanged.
            txtPassword.Text = "";
            txtPinID.Text = "";
            txtConfirmation.Text = "";
            // Inverse of UpdateData(User): user type index = enum - 1, quota type index = enum. A
            // value outside the combo's item range makes the SelectedIndex setter throw
            // ArgumentOutOfRangeException.
            cbUserType.SelectedIndex = (int)currentUser.UserType - 1;
            cbGroup.SelectedValue = currentUser.GroupId;
            // Only ACTIVE shows as checked; any other status is shown unchecked and is saved back
            // as INACTIVE.
            chkStatus.Checked = currentUser.Status == Status.ACTIVE;
            chkOperator.Checked = currentUser.FlagAdministratorMFP;
            cboQuotaType.SelectedIndex = (int)currentUser.QuotaType;
            //
            //Cards
            //
            chkFlagAuthenticationCard.Checked = currentUser.FlagCardID;
            txtCardID.Text = currentUser.CardID;
            chkFlagAuthenticationPin.Checked = currentUser.FlagPinID;
            //
            //Copy
            //
            chkCopy.Checked = currentUser.CanCopy;
            // Setting a service's Checked raises its CheckedChanged handler only when the value
            // changes, so each quota box's Enabled is also set directly; the same pattern repeats
            // for every service.
            txtCurrentQuotaCopy.Text = currentUser.CurrentQuotaCopy.ToString();
            txtCurrentQuotaCopy.Enabled = currentUser.CanCopy;
            //
            //Email
            //
            chkEmail.Checked = currentUser.CanEmail;
            txtCurrentQuotaEmail.Text = currentUser.CurrentQuotaEmail.ToString();
            txtCurrentQuotaEmail.Enabled = currentUser.CanEmail;
            //
            //FTP
            //
            chkFTP.Checked = currentUser.CanFtp;
            txtCurrentQuotaFtp.Text = currentUser.CurrentQuotaFtp.ToString();
            txtCurrentQuotaFtp.Enabled = currentUser.CanFtp;
            //
            //FAX
            //
            chkFax.Checked = currentUser.CanFax;
            txtCurrentQuotaFax.Text = currentUser.CurrentQuotaFax.ToString();
            txtCurrentQuotaFax.Enabled = currentUser.CanFax;
            //
            //Print
            //
            chkPrint.Checked = currentUser.CanPrint;
            txtCurrentQuotaPrint.Text = currentUser.CurrentQuotaPrint.ToString();
            txtCurrentQuotaPrint.Enabled = currentUser.CanPrint;
            //
            //Economy
            //
            chkEco.Checked = currentUser.CanEco;
            txtCurrentQuotaEco.Text = currentUser.CurrentQuotaEco.ToString();
            txtCurrentQuotaEco.Enabled = currentUser.CanEco;
            //
            //Used Copy
            //
            txtUsedQuotaCopy.Text = currentUser.UsedQuotaCopy.ToString();
            // Used quotas are display-only and are never copied back by UpdateData(User).
            txtUsedQuotaCopy.Enabled = false;
            //
            //Used Email
            //
            txtUsedQuotaEmail.Text = currentUser.UsedQuotaEmail.ToString();
            txtUsedQuotaEmail.Enabled = false;
            //
            //Used FTP
            //
            txtUsedQuotaFtp.Text = currentUser.UsedQuotaFtp.ToString();
            txtUsedQuotaFtp.Enabled = false;
            //
            //Used FAX
            //
            txtUsedQuotaFax.Text = currentUser.UsedQuotaFax.ToString();
            txtUsedQuotaFax.Enabled = false;
            //
            //Used Print
            //
            txtUsedQuotaPrint.Text = currentUser.UsedQuotaPrint.ToString();
            txtUsedQuotaPrint.Enabled = false;
            //
            //Used Economy
            //
            txtUsedQuotaEco.Text = currentUser.UsedQuotaEco.ToString();
            txtUsedQuotaEco.Enabled = false;

            //
            //Date
            //
            txtMonth.Text = currentUser.QuotaMonth.ToString();
            txtMonth.Enabled = false;
            txtYear.Text = currentUser.QuotaYear.ToString();
            txtYear.Enabled = false;

            chkColorCopy.Checked = currentUser.FlagColorCopy;
            chkColorPrint.Checked = currentUser.FlagColorPrint;
            chkNeedPassword.Checked = currentUser.FlagNeedPassword;
            //
            //Unlimited flags
            //
            chkIlimitedCopy.Checked = currentUser.FlagIlimitedCopy;
            // The unlimited boxes are set after the quota boxes were enabled. When a value
            // changes, the handler sets that quota box's Enabled to the opposite of its unlimited
            // flag.
            chkIlimitedEmail.Checked = currentUser.FlagIlimitedEmail;
            chkIlimitedFtp.Checked = currentUser.FlagIlimitedFtp;
            chkIlimitedFax.Checked = currentUser.FlagIlimitedFax;
            chkIlimitedPrint.Checked = currentUser.FlagIlimitedPrint;
            chkIlimitedEco.Checked = currentUser.FlagIlimitedEco;
            //
            //Update
            //
            txtCreateUser.Text = currentUser.CreateUser;
            txtCreateUser.Enabled = false;
            txtCreateDate.Text = currentUser.CreateDate.ToString();
            txtCreateDate.Enabled = false;
            txtUpdateUser.Text = currentUser.UpdateUser;
            txtUpdateUser.Enabled = false;
            txtUpdateDate.Text = currentUser.UpdateDate.ToString();
            txtUpdateDate.Enabled = false;

            // Delete here requires an existing user with a list selection, no new-user mode, and
            // an id other than 1.
            btnDeleteButton.Enabled = (currentUser.UserId != 1 && !flagNew && lstRecords.SelectedIndex != -1);
        }

        /// <summary>
        /// This methods updates the user object with the data from visible controls.
        /// </summary>
        /// <param name="user">User object that will be update.</param>
        private void UpdateData(User user)
        {
            // Copies the form back into currentUser; the parameter is not read. It runs from
            // SaveMethod after validar, whose numeric check precedes the Int32.Parse calls below;
            // a value that still fails to parse throws out of SaveMethod.
            currentUser.Name = txtName.Text;
            currentUser.Surname = txtSurname.Text;
            currentUser.Email = txtEmail.Text;
            currentUser.UserName = txtUserName.Text;
            //
            //Cards
            //
            currentUser.CardID = txtCardID.Text;
            currentUser.FlagCardID = this.chkFlagAuthenticationCard.Checked;
            currentUser.FlagPinID = this.chkFlagAuthenticationPin.Checked;
            //
            //Copy
            //
            currentUser.CanCopy = chkCopy.Checked;
            currentUser.CurrentQuotaCopy = Int32.Parse(txtCurrentQuotaCopy.Text);
            //
            //Email
            //
            currentUser.CanEmail = chkEmail.Checked;
            currentUser.CurrentQuotaEmail = Int32.Parse(txtCurrentQuotaEmail.Text);
            //
            //FTP
            //
            currentUser.CanFtp = chkFTP.Checked;
            currentUser.CurrentQuotaFtp = Int32.Parse(txtCurrentQuotaFtp.Text);
            //
            //FAX
            //
            currentUser.CanFax = chkFax.Checked;
            currentUser.CurrentQuotaFax = Int32.Parse(txtCurrentQuotaFax.Text);
            //
            //Print
            //
            currentUser.CanPrint = chkPrint.Checked;
            currentUser.CurrentQuotaPrint = Int32.Parse(txtCurrentQuotaPrint.Text);
            //
            //Eco
            //
            currentUser.CanEco = chkEco.Checked;
            currentUser.CurrentQuotaEco = Int32.Parse(txtCurrentQuotaEco.Text);
            //
            //Misc
            //
            currentUser.FlagAdministratorMFP = chkOperator.Checked;
            currentUser.FlagColorCopy = chkColorCopy.Checked;
            currentUser.FlagColorPrint = chkColorPrint.Checked;
            currentUser.FlagNeedPassword = chkNeedPassword.Checked;
            //
            //Unlimited
            //
            currentUser.FlagIlimitedCopy = chkIlimitedCopy.Checked;
            currentUser.FlagIlimitedEmail = chkIlimitedEmail.Checked;
            currentUser.FlagIlimitedFtp = chkIlimitedFtp.Checked;
            currentUser.FlagIlimitedFax = chkIlimitedFax.Checked;
            currentUser.FlagIlimitedPrint = chkIlimitedPrint.Checked;
            currentUser.FlagIlimitedEco = chkIlimitedEco.Checked;
            //
            //Combo Box
            //

            currentUser.GroupId = ((Group)cbGroup.SelectedItem).GroupId;
            // The selected item is cast to Group, which relies on validar's non-empty group check.
            // User type index 0 becomes enum value 1; the quota index maps straight to the enum.
            currentUser.UserType = (UserType)(cbUserType.SelectedIndex + 1);
            currentUser.QuotaType = (QuotaType)cboQuotaType.SelectedIndex;

            // Two outcomes only: checked means ACTIVE, unchecked INACTIVE.
            currentUser.Status = (chkStatus.Checked) ? Status.ACTIVE : Status.INACTIVE;
        }

        /// <summary>
        /// This method makes the delete action.
        /// </summary>
        public void DeleteMethod()
        {
            // Delete runs only after two Yes answers, and each dialog defaults to No (Button2).
            // The list is then reloaded with the filter text as typed, without the trim
            // RefreshMethod applies.
            DialogResult dr = MessageBox.Show(
                                rm.GetString("Delete.Message"),
                                rm.GetString("Delete.Message.Title"),
                                  MessageBoxButtons.YesNo,
                                  MessageBoxIcon.Hand,
                                  MessageBoxDefaultButton.Button2);
            if (dr == DialogResult.Yes)
            {
               dr = MessageBox.Show(
                    rm.GetString("Delete.Message.Confirm"), 
                    rm.GetString("Delete.Message.Title"),
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Hand,
                        MessageBoxDefaultButton.Button2);
                if(dr == DialogResult.Yes)
                {
                    currentUser.Delete();
                    UpdateData(txtFilterUserName.Text);
                }
            }

        }

        /// <summary>
        /// This method makes the delete action.
        /// </summary>
        private void btnDelete_Click(object sender, System.EventArgs e)
        {
            DeleteMethod();
        }

        /// <summary>
        /// This method makes the save action.
        /// </summary>
        public void SaveMethod()
        {
            // Order: required fields, then the password pair, then PIN, then user-name and card
            // uniqueness; only then is the form copied into currentUser and written. A validar
            // failure returns before the list is unlocked, and passing it unlocks the list even if
            // a later check refuses the save.
            if (!validar()) return;
            lstRecords.Enabled = true;
            //
            //Validaciones
            //
            if (!txtPassword.Text.Equals("") || !txtConfirmation.Text.Equals(""))
            {
                // Filling either field forces a comparison, so a password without its confirmation
                // is refused. Leaving both empty keeps the stored password.
                if (!txtPassword.Text.Equals(txtConfirmation.Text))
                {
                    MessageBox.Show(
                        rm.GetString("Save.PasswordError"),
                        rm.GetString("Save.PasswordError.Title"),
                        MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
            }
            // Runs only when both fields match and are non-empty. SetPassword acts on currentUser
            // here, before the uniqueness checks below, so a save refused later leaves it set on
            // the object.
            if (txtPassword.Text.Equals(txtConfirmation.Text) && !txtPassword.Text.Equals(""))
                currentUser.SetPassword(txtPassword.Text);

            ////Pin
            if (!txtPinID.Text.Equals(""))
            {
                // A duplicate PIN is refused only while PIN login is checked; with the box
                // unchecked, a typed PIN is stored without that check.
                if (chkFlagAuthenticationPin.Checked && currentUser.existPinID(txtPinID.Text))
                {
                    MessageBox.Show(
                        rm.GetString("Validate.Pin"),
                        rm.GetString("Validate.Pin.Title"),
                        MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                currentUser.SetPinID(txtPinID.Text);
            }

            //Card
            txtCardID.Text = (chkFlagAuthenticationCard.Checked) ? txtCardID.Text : "";

            // The card text was blanked just above when card login is off, so UpdateData(User)
            // stores an empty CardID. A duplicate user name or card id shows a message and saves
            // nothing.
            if (currentUser.existUserName(txtUserName.Text))
            {
                MessageBox.Show(
                    rm.GetString("Validate.UserName"),
                    rm.GetString("Validate.UserName.Title"),
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else if (chkFlagAuthenticationCard.Checked && !txtCardID.Text.Equals("") && currentUser.existCardID(txtCardID.Text))
            {
                MessageBox.Show(
                   rm.GetString("Validate.CardID"),
                   rm.GetString("Validate.CardID.Title"),
                   MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else
            {
                // Updating the data.
                UpdateData(currentUser);
                // Denpending if a new user, creating or updating.
                if (flagNew)
                {
                    // After Create, the filter is set to the new user name so the reload below
                    // brings it up. If automatic filtering is on, that assignment first runs
                    // findfilter against the previous load.
                    currentUser.Create();
                    //force search
                    txtFilterUserName.Text = currentUser.UserName;
                    flagNew = false;
                }
                else
                    currentUser.Update();
                // Both the create and update branches end by reloading with the filter and
                // returning the ribbon to browse mode.
                UpdateData(txtFilterUserName.Text);
                MakeModeInit();
                
            }
        }

        /// <summary>
        /// This method makes the save action.
        /// </summary>
        private void btnSave_Click(object sender, System.EventArgs e)
        {
            SaveMethod();
        }

        /// <summary>
        /// This method makes the cancel action.
        /// </summary>
        public void CancelMethod()
        {
            // Leaves new-user mode and redisplays the selected list item as currentUser, replacing
            // the form's edits. With no selection the tabs are disabled and the form keeps what it
            // showed.
            flagNew = false;
            tbControl.Enabled = lstRecords.SelectedIndex >= 0;
            lstRecords.Enabled = true;
            MakeModeInit();
            if (lstRecords.SelectedIndex == -1)
                return;
            currentUser = (User)lstRecords.SelectedItem;
            ShowData(currentUser);
        }

        /// <summary>
        /// This method makes the cancel action.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            CancelMethod();
        }

        /// <summary>
        /// This method makes the load action.
        /// </summary>
        private void pnlParameterDiskGroup_Load(object sender, System.EventArgs e)
        {
            // Wired to the control's Load event; fills the form from the placeholder user made in
            // the constructor.
            ShowData(currentUser);
        }
        #endregion

        #region List Events
        /// <summary>
        /// Event associated with the selection of a different rows in the table.
        /// </summary>
        private void lstDiskGroups_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Wired to lstRecords. The chosen item becomes currentUser and Load refreshes it
            // before display. A cleared selection (index -1) keeps the previous currentUser and
            // only updates the modes.
            if (lstRecords.SelectedIndex >= 0)
            {
                currentUser = (User)lstRecords.SelectedItem;
                currentUser.Load();
                ShowData(currentUser);
            }
            modeNone();
        }
        #endregion

        #region Changes Events
        private void cbGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only in new-user mode does a group choice copy that group's totals, service flags,
            // colour and password flags, unlimited flags and quota type into the form, overwriting
            // what was typed. Existing users keep their own values. SelectedItem is null while the
            // combo is empty or being rebound.
            if (flagNew)
            {
                Group selGroup = (Group)cbGroup.SelectedItem;
                if (selGroup == null)
                    return;
                txtCurrentQuotaCopy.Text = selGroup.TotalQuotaCopy.ToString();
                txtCurrentQuotaEmail.Text = selGroup.TotalQuotaEmail.ToString();
                txtCurrentQuotaFtp.Text = selGroup.TotalQuotaFtp.ToString();
                txtCurrentQuotaFax.Text = selGroup.TotalQuotaFax.ToString();
                txtCurrentQuotaPrint.Text = selGroup.TotalQuotaPrint.ToString();
                txtCurrentQuotaEco.Text = selGroup.TotalQuotaEco.ToString();

                chkCopy.Checked = selGroup.FlagQuotaCopy;
                chkEmail.Checked = selGroup.FlagQuotaEmail;
                chkFTP.Checked = selGroup.FlagQuotaFtp;
                chkFax.Checked = selGroup.FlagQuotaFax;
                chkPrint.Checked = selGroup.FlagQuotaPrint;
                chkEco.Checked = selGroup.FlagQuotaEco;

                chkColorCopy.Checked = selGroup.FlagColorCopy;
                chkColorPrint.Checked = selGroup.FlagColorPrint;
                chkNeedPassword.Checked = selGroup.FlagNeedPassword;
                
                //
                //Unlimited flags
                //
                chkIlimitedCopy.Checked = selGroup.FlagIlimitedCopy;
                chkIlimitedEmail.Checked = selGroup.FlagIlimitedEmail;
                chkIlimitedFtp.Checked = selGroup.FlagIlimitedFtp;
                chkIlimitedFax.Checked = selGroup.FlagIlimitedFax;
                chkIlimitedPrint.Checked = selGroup.FlagIlimitedPrint;
                chkIlimitedEco.Checked = selGroup.FlagIlimitedEco;

                // current quota type
                cboQuotaType.SelectedIndex = (int)selGroup.QuotaType;
            }
        }


        /// <summary>
        /// Turning copy off clears and disables its unlimited box and disables its quota box;
        /// turning it on re-enables the unlimited box. Clearing chkIlimitedCopy, when it was
        /// checked, raises chkIlimitedCopy_CheckedChanged partway through this handler.
        /// </summary>
        private void chkCopy_CheckedChanged(object sender, EventArgs e)
        {
            txtCurrentQuotaCopy.Enabled = chkCopy.Checked;
            if (!chkCopy.Checked)
            {
                chkIlimitedCopy.Checked = chkCopy.Checked;
                chkIlimitedCopy.Enabled = chkCopy.Checked;
            }
            else
                chkIlimitedCopy.Enabled = chkCopy.Checked;
        }

        /// <summary>
        /// Same rule as the copy handler, applied to the e-mail controls; its body matches
        /// chkEmail_CheckedChanged.
        /// </summary>
        private void chkCorreo_CheckedChanged(object sender, EventArgs e)
        {
            txtCurrentQuotaEmail.Enabled = chkEmail.Checked;
            if (!chkEmail.Checked)
            {
                chkIlimitedEmail.Checked = chkEmail.Checked;
                chkIlimitedEmail.Enabled = chkEmail.Checked;
            }
            else
                chkIlimitedEmail.Enabled = chkEmail.Checked;
        }

        /// <summary>
        /// Same rule as the copy handler, for the FTP controls.
        /// </summary>
        private void chkFTP_CheckedChanged(object sender, EventArgs e)
        {
            txtCurrentQuotaFtp.Enabled = chkFTP.Checked;
            if (!chkFTP.Checked)
            {
                chkIlimitedFtp.Checked = chkFTP.Checked;
                chkIlimitedFtp.Enabled = chkFTP.Checked;
            }
            else
                chkIlimitedFtp.Enabled = chkFTP.Checked;
        }

        /// <summary>
        /// Same rule as the copy handler, for the fax controls.
        /// </summary>
        private void chkFax_CheckedChanged(object sender, EventArgs e)
        {
            txtCurrentQuotaFax.Enabled = chkFax.Checked;
            if (!chkFax.Checked)
            {
                chkIlimitedFax.Checked = chkFax.Checked;
                chkIlimitedFax.Enabled = chkFax.Checked;
            }
            else
                chkIlimitedFax.Enabled = chkFax.Checked;
        }

        #endregion
        #region Validacion
        /// <summary>
        /// Each check focuses the offending control and throws with a localized message. The catch
        /// shows that one message with the Validate.Obligatory title and returns false, so a save
        /// reports only the first problem. Passwords are required only in new-user mode.
        /// </summary>
        private bool validar()
        {
            bool band = true;
            try
            {
                if (txtName.Text == "")
                {
                    txtName.Focus();
                    throw new Exception(rm.GetString("Validate.Name"));
                }
                if (txtSurname.Text == "")
                {
                    txtSurname.Focus();
                    throw new Exception(rm.GetString("Validate.Surname"));
                }
                if (txtUserName.Text == "")
                {
                    txtUserName.Focus();
                    throw new Exception(rm.GetString("Validate.User"));
                }
                if (flagNew)
                {
                    if (txtPassword.Text == "")
                    {
                        txtPassword.Focus();
                        throw new Exception(rm.GetString("Validate.Password"));
                    }
                    if (txtConfirmation.Text == "")
                    {
                        txtConfirmation.Focus();
                        throw new Exception(rm.GetString("ValidatePassword.Confirmation"));
                    }
                }
                if (cbGroup.Text == "")
                {
                    cbGroup.Focus();
                    throw new Exception(rm.GetString("Validate.Group"));
                }
                if (cbUserType.Text == "")
                {
                    cbUserType.Focus();
                    throw new Exception(rm.GetString("Validate.Authentication"));
                }
                // All six current-quota boxes must pass Validator.isNumeric, even disabled or
                // unlimited ones, because UpdateData(User) parses every one.
                if (!(Validator.isNumeric(txtCurrentQuotaCopy.Text) &&
                    Validator.isNumeric(txtCurrentQuotaEmail.Text) &&
                    Validator.isNumeric(txtCurrentQuotaFtp.Text) &&
                    Validator.isNumeric(txtCurrentQuotaFax.Text) &&
                    Validator.isNumeric(txtCurrentQuotaPrint.Text) &&
                    Validator.isNumeric(txtCurrentQuotaEco.Text)))
                {
                    throw new Exception(rm.GetString("Validate.Numeric"));
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message.ToString(),
                    rm.GetString("Validate.Obligatory"), MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                band = false;
            }
            return band;
        }
        #endregion

        /// <summary>
        /// Wired to chkEmail; same rule as the copy handler.
        /// </summary>
        private void chkEmail_CheckedChanged(object sender, EventArgs e)
        {
            txtCurrentQuotaEmail.Enabled = chkEmail.Checked;
            if (!chkEmail.Checked)
            {
                chkIlimitedEmail.Checked = chkEmail.Checked;
                chkIlimitedEmail.Enabled = chkEmail.Checked;
            }
            else
                chkIlimitedEmail.Enabled = chkEmail.Checked;
        }

        /// <summary>
        /// Wired to chkPrint; same rule as the copy handler.
        /// </summary>
        private void chkPrint_CheckedChanged(object sender, EventArgs e)
        {
            txtCurrentQuotaPrint.Enabled = chkPrint.Checked;
            if (!chkPrint.Checked)
            {
                chkIlimitedPrint.Checked = chkPrint.Checked;
                chkIlimitedPrint.Enabled = chkPrint.Checked;
            }
            else
                chkIlimitedPrint.Enabled = chkPrint.Checked;
        }
        #region Massive Load
        /// <summary>
        /// This methods makes the Massive load of the users into the application database.
        /// </summary>
        public void MassiveLoadMethod()
        {
            // chkUpdate picks the mode: checked updates users, unchecked creates them. Each mode
            // asks its own Yes/No question, defaulting to No. Answering No, or cancelling the file
            // picker, ends the import with nothing read.
            if (chkUpdate.Checked)
            {
                if (MessageBox.Show(
                    rm.GetString("Massive.Description1"),
                    rm.GetString("Massive.Title"),
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button2) == DialogResult.No)
                    return;
            }
            else
            {
                if (MessageBox.Show(
                     rm.GetString("Massive.Description"),
                        rm.GetString("Massive.Title"),
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question,
                        MessageBoxDefaultButton.Button2) == DialogResult.No)
                    return;
            }
            
            if (dlFile.ShowDialog() != DialogResult.OK)
            { 
                //Canceled
            }
            
            else
            {
                // The whole file is read into memory as lines and handed to LoadUpdate with
                // makeNew set opposite to chkUpdate.
                string[] lineaArchivo = File.ReadAllLines(dlFile.FileName);
                
                if (chkUpdate.Checked)
                {
                    LoadUpdate(lineaArchivo, false);
                }
                else
                {
                    LoadUpdate(lineaArchivo, true);
                }
            }
        }

        private void btnMassiveLoad_Click(object sender, System.EventArgs e)
        {
            MassiveLoadMethod();
        }


        /// <summary>
        /// Process a String of Users and Update or Create depend of the user's desition
        /// </summary>
        /// <param name="ls_ChainFile">String with the lines of the file</param>
        /// <param name="makeNew">Create new users = True | Update = False</param>
        private void LoadUpdate(String[] ls_ChainFile, Boolean makeNew)
        {
            // Failed lines are collected with their raw text and reported once at the end, so a
            // bad row does not stop the remaining rows.
            string failedLines = "";
            foreach (string line in ls_ChainFile)
            {
                // Lines starting with '#' are skipped, which drops the header line that
                // exportToCSV writes.
                if (line.StartsWith("#"))
                    continue;
                try
                {
                    // A plain comma split with no quoting, so a comma inside a value shifts every
                    // later column. Columns 0 to 41, 48 and 50 are read and the rest ignored; a
                    // line with fewer than 51 fields throws IndexOutOfRangeException and is listed
                    // as failed.
                    String[] dato = line.Split(',');

                    // currentUser is reused for every row. Each property set below is overwritten
                    // per line, and after the loop currentUser holds the last row read.
                    currentUser.UserId = Int32.Parse(dato[0].ToString());
                    currentUser.GroupId = Int32.Parse(dato[1].ToString());

                    currentUser.Name = dato[2].Trim();
                    currentUser.Surname = dato[3].Trim();
                    currentUser.Email = dato[4].Trim();
                    currentUser.UserName = dato[5].Trim();
                    // Columns 6, 8 and 12 count as true only for the exact text True. The
                    // Boolean.Parse columns accept true in any letter case and throw on anything
                    // else, failing the line.
                    currentUser.FlagCardID = dato[6].Trim().Equals("True");
                    currentUser.CardID = dato[7].Trim();
                    currentUser.FlagPinID = dato[8].Trim().Equals("True");
                    // The PIN is taken untrimmed, unlike the other text columns. Int32.Parse
                    // allows surrounding spaces, so the numeric columns need no trim.
                    currentUser.PinID = dato[9];
                    currentUser.Password = dato[10].Trim();


                    // Any value other than DATABASE_USER, blank included, becomes NETWORK_USER.
                    // Likewise status is ACTIVE only for Active, and quota type is UNIQUE only for
                    // UNIQUE.
                    currentUser.UserType = dato[11].Trim().Equals("DATABASE_USER") ? UserType.DATABASE_USER : UserType.NETWORK_USER;

                    currentUser.FlagAdministratorMFP = dato[12].Trim().Equals("True");
                    currentUser.CanCopy = Boolean.Parse(dato[13].ToString().Trim());
                    currentUser.CurrentQuotaCopy = Int32.Parse(dato[14].ToString());
                    currentUser.CanEmail = Boolean.Parse(dato[15].ToString().Trim());
                    currentUser.CurrentQuotaEmail = Int32.Parse(dato[16].ToString());
                    currentUser.CanFtp = Boolean.Parse(dato[17].ToString().Trim());
                    currentUser.CurrentQuotaFtp = int.Parse(dato[18].ToString());
                    currentUser.CanFax = Boolean.Parse(dato[19].ToString().Trim());
                    currentUser.CurrentQuotaFax = Int32.Parse(dato[20].ToString());
                    currentUser.CanPrint = Boolean.Parse(dato[21].ToString().Trim());
                    currentUser.CurrentQuotaPrint = Int32.Parse(dato[22].ToString());
                    currentUser.CanEco = Boolean.Parse(dato[23].ToString().Trim());
                    currentUser.CurrentQuotaEco = Int32.Parse(dato[24].ToString());
                    currentUser.UsedQuotaCopy = Int32.Parse(dato[25].ToString());
                    currentUser.UsedQuotaEmail = Int32.Parse(dato[26].ToString());
                    currentUser.UsedQuotaFtp = Int32.Parse(dato[27].ToString());
                    currentUser.UsedQuotaFax = Int32.Parse(dato[28].ToString());
                    currentUser.UsedQuotaPrint = Int32.Parse(dato[29].ToString());
                    currentUser.UsedQuotaEco = Int32.Parse(dato[30].ToString());
                    currentUser.QuotaMonth = Int32.Parse(dato[31].ToString());
                    currentUser.QuotaYear = Int32.Parse(dato[32].ToString());
                    currentUser.FlagColorCopy = Boolean.Parse(dato[33].ToString().Trim());
                    currentUser.FlagColorPrint = Boolean.Parse(dato[34].ToString().Trim());
                    currentUser.FlagNeedPassword = Boolean.Parse(dato[35].ToString().Trim());
                    currentUser.FlagIlimitedCopy = Boolean.Parse(dato[36].ToString().Trim());
                    currentUser.FlagIlimitedEmail = Boolean.Parse(dato[37].ToString().Trim());
                    currentUser.FlagIlimitedFtp = Boolean.Parse(dato[38].ToString().Trim());
                    currentUser.FlagIlimitedFax = Boolean.Parse(dato[39].ToString().Trim());
                    currentUser.FlagIlimitedPrint = Boolean.Parse(dato[40].ToString().Trim());
                    currentUser.FlagIlimitedEco = Boolean.Parse(dato[41].ToString().Trim());


                    currentUser.Status = (dato[48].ToString().Trim().Equals("Active") ? Status.ACTIVE : Status.INACTIVE);
                    currentUser.QuotaType = dato[50].ToString().Trim().Equals("UNIQUE") ? QuotaType.UNIQUE : QuotaType.EACH;
                }
                catch (Exception)
                {
                    failedLines += line + "\n";
                    continue;
                }
                // Create or Update returning false also lists the line as failed.
                if (makeNew)
                {
                    if (!currentUser.Create())
                        failedLines += line + "\n";
                }
                else
                {
                    if (!currentUser.Update())
                        failedLines += line + "\n";
                }
            }
            // The list is reloaded once after all lines; failures then appear in one message
            // naming the create or update mode.
            UpdateData(txtFilterUserName.Text);
            if (!(failedLines.Equals("")))
                MessageBox.Show("Error on "
                + ((makeNew) ? "create" : "update") + " Users:" + "\n" + failedLines,
                    "Error loading Users",
                     MessageBoxButtons.OK,
                     MessageBoxIcon.Error);
        }
        #endregion

        #region Filtro

        private void btnFilter_Click(object sender, EventArgs e)
        {
            findfilter();
        }

        /// <summary>
        /// Manual filtering through the button is offered only while automatic filtering is off.
        /// </summary>
        private void chkAutomatic_CheckedChanged(object sender, EventArgs e)
        {
            btnFilter.Enabled = !chkAutomatic.Checked;
        }

        /// <summary>
        /// Filters the loaded users in memory without a database call. Matching is a
        /// case-insensitive substring test on UserName via ToUpper: filter ad becomes AD and keeps
        /// Admin and gladys but not Bob. A blank filter rebinds the full list.
        /// </summary>
        private void findfilter()
        {
            if (users.Count == 0)
                return;
            if (txtFilterUserName.Text.Trim().Equals(""))
            {
                lstRecords.DataSource = users;
            }
            else
            {
                string find = txtFilterUserName.Text.ToUpper().Trim();
                // The cast needs users.Clone() to return an ArrayList. Matches go into a new Users
                // object, so the users field itself is never reduced.
                System.Collections.ArrayList temp = (System.Collections.ArrayList)users.Clone();
                Users newUsers = new Users(this.connections, this.logger);
                foreach (User user in temp)
                {
                    if (user.UserName.ToUpper().IndexOf(find) >= 0)
                    {
                        newUsers.Add(user);
                    }
                }

                lstRecords.DataSource = newUsers;

                // The same rules as any selection: no delete in new mode nor for users 1 and 2.
                modeNone();
            }
        }

        /// <summary>
        /// Filtering on every text change happens only with the automatic box checked.
        /// </summary>
        private void txtFilterUserName_TextChanged(object sender, EventArgs e)
        {
            if (!chkAutomatic.Checked)
                return;
            findfilter();
        }


        /// <summary>
        /// With copy off, the unlimited box is forced off and disabled. The last line then makes
        /// the quota box editable exactly when unlimited is unchecked. Clearing Checked here
        /// re-enters this handler once when it was checked.
        /// </summary>
        private void chkIlimitedCopy_CheckedChanged(object sender, EventArgs e)
        {
            //
            //Enable the current quota if the unlimited was not check
            //
            if (!chkCopy.Checked)
            {
                chkIlimitedCopy.Checked = chkCopy.Checked;
                chkIlimitedCopy.Enabled = chkCopy.Checked;
                txtCurrentQuotaCopy.Enabled = chkCopy.Checked;
            }
            txtCurrentQuotaCopy.Enabled = !chkIlimitedCopy.Checked;
        }

        /// <summary>
        /// Same rule as the copy unlimited handler, for e-mail.
        /// </summary>
        private void chkIlimitedEmail_CheckedChanged(object sender, EventArgs e)
        {
            //
            //Enable the current quota if the unlimited was not check
            //
            if (!chkEmail.Checked)
            {
                chkIlimitedEmail.Checked = chkEmail.Checked;
                chkIlimitedEmail.Enabled = chkEmail.Checked;
                txtCurrentQuotaEmail.Enabled = chkEmail.Checked;
            }
            txtCurrentQuotaEmail.Enabled = !chkIlimitedEmail.Checked;
        }

        /// <summary>
        /// Same rule as the copy unlimited handler, for FTP.
        /// </summary>
        private void chkIlimitedFtp_CheckedChanged(object sender, EventArgs e)
        {
            //
            //Enable the current quota if the unlimited was not check
            //
            if (!chkFTP.Checked)
            {
                chkIlimitedFtp.Checked = chkFTP.Checked;
                chkIlimitedFtp.Enabled = chkFTP.Checked;
                txtCurrentQuotaFtp.Enabled = chkFTP.Checked;
            }
            txtCurrentQuotaFtp.Enabled = !chkIlimitedFtp.Checked;
        }

        /// <summary>
        /// Same rule as the copy unlimited handler, for fax.
        /// </summary>
        private void chkIlimitedFax_CheckedChanged(object sender, EventArgs e)
        {
            //
            //Enable the current quota if the unlimited was not check
            //
            if (!chkFax.Checked)
            {
                chkIlimitedFax.Checked = chkFax.Checked;
                chkIlimitedFax.Enabled = chkFax.Checked;
                txtCurrentQuotaFax.Enabled = chkFax.Checked;
            }
            txtCurrentQuotaFax.Enabled = !chkIlimitedFax.Checked;
        }

        /// <summary>
        /// Same rule as the copy unlimited handler, for print.
        /// </summary>
        private void chkIlimitedPrint_CheckedChanged(object sender, EventArgs e)
        {
            //
            //Enable the current quota if the unlimited was not check
            //
            if (!chkPrint.Checked)
            {
                chkIlimitedPrint.Checked = chkPrint.Checked;
                chkIlimitedPrint.Enabled = chkPrint.Checked;
                txtCurrentQuotaPrint.Enabled = chkPrint.Checked;
            }
            txtCurrentQuotaPrint.Enabled = !chkIlimitedPrint.Checked;
        }
        #endregion

        #region Export
        /// <summary>
        /// Binds the last full load (the users field, not the filtered list) to dataGridView and
        /// writes it as CSV or Excel. Nothing is written when the grid has no rows or the save
        /// dialog is cancelled.
        /// </summary>
        public void ExportMethod()
        {
            dataGridView.DataSource = users;
            if (chkCsv.Checked)
            {
                if (dataGridView.Rows.Count > 0)
                {
                    using (var sd = GetSaveFileDialog(".csv", "Comma Separated Values(*.csv)|*.csv"))
                    {
                        if (sd.ShowDialog(this) == DialogResult.OK)
                        {
                            string path = sd.FileName;

                            try
                            {
                                // A false return and an exception both show the same localized CSV
                                // error.
                                if (!exportToCSV(path, this.dataGridView))
                                {
                                    MessageBox.Show(rm.GetString("Error.Export.CSV"), "Error", MessageBoxButtons.OK);
                                }
                            }
                            catch (Exception)
                            {
                                MessageBox.Show(rm.GetString("Error.Export.CSV"), "Error", MessageBoxButtons.OK);
                            }
                        }
                    }
                }
            }
            else
            {
                if (dataGridView.Rows.Count > 0)
                {
                    using (var sd = GetSaveFileDialog(".xls", "Microsoft Excel Workbook (*.xls)|*.xls"))
                    {

                        if (sd.ShowDialog(this) == DialogResult.OK)
                        {
                            string path = sd.FileName;

                            try
                            {
                                // Builds the workbook from the grid, saves it, then Process.Start
                                // opens the saved file with the program the system associates with
                                // .xls. A failure in any of the three shows the Excel error.
                                Workbook book = ExcelGenerator.Generate(dataGridView);
                                book.Save(path);
                                System.Diagnostics.Process.Start(path);

                            }
                            catch (Exception)
                            {
                                MessageBox.Show(rm.GetString("Error.Export.Excel"), "Error", MessageBoxButtons.OK);
                            }

                        }
                    }
                }

            }
        }

        private void btnExcel_Click(object sender, EventArgs e)
        {
            ExportMethod();
        }
        #region Helper methods
        /// <summary>
        /// Returns a new dialog opening on the desktop that adds the given extension to names typed
        /// without one. The caller owns it and disposes it through using.
        /// </summary>
        private SaveFileDialog GetSaveFileDialog(string extension, string filter)
        {
            SaveFileDialog sd = new SaveFileDialog();
            sd.CheckPathExists = true;
            sd.AddExtension = true;
            sd.ValidateNames = true;
            sd.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
            sd.DefaultExt = extension;
            sd.Filter = filter;
            return sd;
        }

        /// <summary>
        /// Writes a header line, then one line per grid row of each cell's FormattedValue. Every
        /// field, the last included, is followed by a comma and nothing is quoted, so headers Id
        /// and Name give #Id,Name, on the first line. Returns true when it finishes; errors surface
        /// as exceptions.
        /// </summary>
        public bool exportToCSV(string filename, DataGridView dataGridView)
        {
            // The writer replaces an existing file's content.
            TextWriter tw = new StreamWriter(filename, false);
            // The '#' prefix marks the header so that LoadUpdate skips it when the file is
            // imported.
            String s = "#";

            foreach (DataGridViewColumn dgvc in dataGridView.Columns)
            {
                s += dgvc.HeaderText + ",";
            }

            tw.WriteLine(s);

            for (int rows = 0; rows < dataGridView.RowCount; rows++)
            {

                s = "";
                for (int cols = 0; cols < dataGridView.ColumnCount; cols++)
                {
                    DataGridViewCell cell = dataGridView[cols, rows];
                    s += cell.FormattedValue.ToString() + ",";
                }
                tw.WriteLine(s);
            }

            tw.Close();

            return true;
        }
        #endregion

        #endregion

        /// <summary>
        /// Same rule as the copy handler, for the Eco controls.
        /// </summary>
        private void chkEco_CheckedChanged(object sender, EventArgs e)
        {
            txtCurrentQuotaEco.Enabled = chkEco.Checked;
            if (!chkEco.Checked)
            {
                chkIlimitedEco.Checked = chkEco.Checked;
                chkIlimitedEco.Enabled = chkEco.Checked;
            }
            else
                chkIlimitedEco.Enabled = chkEco.Checked;
        }

        /// <summary>
        /// Same rule as the copy unlimited handler, for Eco.
        /// </summary>
        private void chkIlimitedEco_CheckedChanged(object sender, EventArgs e)
        {
            //
            //Enable the current quota if the unlimited was not check
            //
            if (!chkEco.Checked)
            {
                chkIlimitedEco.Checked = chkEco.Checked;
                chkIlimitedEco.Enabled = chkEco.Checked;
                txtCurrentQuotaEco.Enabled = chkEco.Checked;
            }
            txtCurrentQuotaEco.Enabled = !chkIlimitedEco.Checked;
        }

        /// <summary>
        /// The card number is editable only while card login is checked; SaveMethod also blanks the
        /// text when it is not.
        /// </summary>
        private void chkFlagAuthenticationCard_CheckedChanged(object sender, EventArgs e)
        {
            txtCardID.Enabled = chkFlagAuthenticationCard.Checked;
        }

        /// <summary>
        /// The PIN box is editable only while PIN login is checked.
        /// </summary>
        private void chkFlagAuthenticationPin_CheckedChanged(object sender, EventArgs e)
        {
            txtPinID.Enabled = chkFlagAuthenticationPin.Checked;
        }
        /// <summary>
        /// Paints each tab header, since tbControl uses owner drawing: a GhostWhite fill with the
        /// tab text centred in DimGray. The brushes and StringFormat are made per call and disposed
        /// at the end.
        /// </summary>
        private void tbControl_DrawItem(object sender, DrawItemEventArgs e)
        {
            Graphics grp = e.Graphics;

            Rectangle rec = tbControl.GetTabRect(e.Index);

            SolidBrush sB = new SolidBrush(Color.GhostWhite);
            grp.FillRectangle(sB, rec);

            StringFormat sF = new StringFormat();
            sF.Alignment = StringAlignment.Center;
            sF.LineAlignment = StringAlignment.Center;

            TabPage tabP = tbControl.TabPages[e.Index];
            SolidBrush textColor = new SolidBrush(Color.DimGray);

            e.Graphics.DrawString(tabP.Text, e.Font, textColor, rec, sF);
            sB.Dispose();
            textColor.Dispose();
            sF.Dispose();
        }

        /// <summary>
        /// Reloads groups each time the panel gets focus, so groups changed elsewhere appear.
        /// Rebinding can change cbGroup's selection, and in new-user mode its handler would then
        /// copy group defaults over the form. A selected existing user is redisplayed; a new user
        /// being typed keeps its form.
        /// </summary>
        private void pnlParameterUsers_Enter(object sender, EventArgs e)
        {
            //Update Groups list
            Groups groups = new Groups(connections);
            String consulta = null;
            groups.LoadAll(consulta);
            cbGroup.DataSource = groups;
            cbGroup.ValueMember = "GroupId";
            cbGroup.DisplayMember = "Description";

            // A new user being typed keeps its form.
            if (lstRecords.SelectedIndex >= 0 && !flagNew)
            {
                currentUser = (User)lstRecords.SelectedItem;
                ShowData(currentUser);
            }
            modeNone();

        }

        #region Form Designer
        /// <summary>
        /// Dispose of the resources (other than memory) used by the current instance of the <see cref="pnlParameterUsers"/> class 
        /// </summary>
        /// <param name="disposing">A <see cref="Boolean"/> value indicating whether the method has been called directly or indirectly by a user's code. Managed and unmanaged resources can be disposed when <paramref name="disposing"/> is true. 
        /// Only unmanaged resources can be disposed when false</param>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit dispose, before the base
            // class releases the control.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        /// <summary>
        /// Holds both tab pages; the mode methods enable or disable it as a whole to make the form
        /// editable or read-only.
        /// </summary>
        private System.Windows.Forms.TabControl tbControl;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        public System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.CheckBox chkFlagAuthenticationPin;
        private System.Windows.Forms.TextBox txtPinID;
        private System.Windows.Forms.CheckBox chkFlagAuthenticationCard;
        private System.Windows.Forms.TextBox txtCardID;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.ComboBox cboQuotaType;
        /// <summary>
        /// Grid on the first tab that ExportMethod uses as the source for both export formats; it
        /// is bound to users only at export time.
        /// </summary>
        private System.Windows.Forms.DataGridView dataGridView;
        private System.Windows.Forms.CheckBox chkNeedPassword;
        private System.Windows.Forms.CheckBox chkColorCopy;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.ComboBox cbGroup;
        private System.Windows.Forms.CheckBox chkOperator;
        private System.Windows.Forms.TextBox txtEmail;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.CheckBox chkStatus;
        private System.Windows.Forms.ComboBox cbUserType;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtConfirmation;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.TextBox txtSurname;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txtUpdateDate;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox txtCreateDate;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox txtUpdateUser;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txtCreateUser;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txtUserName;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtUserId;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.TextBox txtUsedQuotaEco;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox txtUsedQuotaPrint;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox txtUsedQuotaFax;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox txtUsedQuotaFtp;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox txtUsedQuotaEmail;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.TextBox txtUsedQuotaCopy;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.TextBox txtCurrentQuotaEco;
        private System.Windows.Forms.CheckBox chkIlimitedEco;
        private System.Windows.Forms.CheckBox chkEco;
        private System.Windows.Forms.TextBox txtCurrentQuotaPrint;
        private System.Windows.Forms.TextBox txtCurrentQuotaFax;
        private System.Windows.Forms.TextBox txtCurrentQuotaFtp;
        private System.Windows.Forms.TextBox txtCurrentQuotaEmail;
        private System.Windows.Forms.TextBox txtCurrentQuotaCopy;
        private System.Windows.Forms.CheckBox chkIlimitedFax;
        private System.Windows.Forms.CheckBox chkIlimitedFtp;
        private System.Windows.Forms.CheckBox chkIlimitedEmail;
        private System.Windows.Forms.CheckBox chkIlimitedCopy;
        private System.Windows.Forms.CheckBox chkIlimitedPrint;
        private System.Windows.Forms.CheckBox chkCopy;
        private System.Windows.Forms.CheckBox chkEmail;
        private System.Windows.Forms.CheckBox chkFTP;
        private System.Windows.Forms.CheckBox chkFax;
        private System.Windows.Forms.CheckBox chkPrint;
        private System.Windows.Forms.TextBox txtYear;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.TextBox txtMonth;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.CheckBox chkColorPrint;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.FolderBrowserDialog dlFolder;
        /// <summary>
        /// Decides between update and create when MassiveLoadMethod runs.
        /// </summary>
        private System.Windows.Forms.CheckBox chkUpdate;



        /// <summary>
        /// Designer-built layout. It creates and nests the controls, applies per-culture sizes and
        /// texts from the resource file, sets owner-drawn tabs, and wires the check box, list,
        /// filter and panel Load and Enter events to the handlers above. The constructor calls it
        /// first because every other member uses these controls.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(pnlParameterUsers));
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.tbControl = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.panel3 = new System.Windows.Forms.Panel();
            this.chkColorPrint = new System.Windows.Forms.CheckBox();
            this.chkFlagAuthenticationPin = new System.Windows.Forms.CheckBox();
            this.txtPinID = new System.Windows.Forms.TextBox();
            this.chkFlagAuthenticationCard = new System.Windows.Forms.CheckBox();
            this.txtCardID = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.cboQuotaType = new System.Windows.Forms.ComboBox();
            this.dataGridView = new System.Windows.Forms.DataGridView();
            this.chkNeedPassword = new System.Windows.Forms.CheckBox();
            this.chkColorCopy = new System.Windows.Forms.CheckBox();
            this.label21 = new System.Windows.Forms.Label();
            this.cbGroup = new System.Windows.Forms.ComboBox();
            this.chkOperator = new System.Windows.Forms.CheckBox();
            this.txtEmail = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.chkStatus = new System.Windows.Forms.CheckBox();
            this.cbUserType = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtConfirmation = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.txtSurname = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.txtUpdateDate = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.txtCreateDate = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.txtUpdateUser = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.txtCreateUser = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtUserId = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.txtYear = new System.Windows.Forms.TextBox();
            this.label23 = new System.Windows.Forms.Label();
            this.txtMonth = new System.Windows.Forms.TextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.txtUsedQuotaEco = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.txtUsedQuotaPrint = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.txtUsedQuotaFax = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.txtUsedQuotaFtp = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.txtUsedQuotaEmail = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.txtUsedQuotaCopy = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.txtCurrentQuotaEco = new System.Windows.Forms.TextBox();
            this.chkIlimitedEco = new System.Windows.Forms.CheckBox();
            this.chkEco = new System.Windows.Forms.CheckBox();
            this.txtCurrentQuotaPrint = new System.Windows.Forms.TextBox();
            this.txtCurrentQuotaFax = new System.Windows.Forms.TextBox();
            this.txtCurrentQuotaFtp = new System.Windows.Forms.TextBox();
            this.txtCurrentQuotaEmail = new System.Windows.Forms.TextBox();
            this.txtCurrentQuotaCopy = new System.Windows.Forms.TextBox();
            this.chkIlimitedFax = new System.Windows.Forms.CheckBox();
            this.chkIlimitedFtp = new System.Windows.Forms.CheckBox();
            this.chkIlimitedEmail = new System.Windows.Forms.CheckBox();
            this.chkIlimitedCopy = new System.Windows.Forms.CheckBox();
            this.chkIlimitedPrint = new System.Windows.Forms.CheckBox();
            this.chkCopy = new System.Windows.Forms.CheckBox();
            this.chkEmail = new System.Windows.Forms.CheckBox();
            this.chkFTP = new System.Windows.Forms.CheckBox();
            this.chkFax = new System.Windows.Forms.CheckBox();
            this.chkPrint = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lstRecords = new System.Windows.Forms.ListBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnFilter = new System.Windows.Forms.Button();
            this.chkAutomatic = new System.Windows.Forms.CheckBox();
            this.txtFilterUserName = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.chkUpdate = new System.Windows.Forms.CheckBox();
            this.chkCsv = new System.Windows.Forms.CheckBox();
            this.dlFile = new System.Windows.Forms.OpenFileDialog();
            this.dlFolder = new System.Windows.Forms.FolderBrowserDialog();
            this.tableLayoutPanel5.SuspendLayout();
            this.tbControl.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            this.tabPage2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel5
            // 
            resources.ApplyResources(this.tableLayoutPanel5, "tableLayoutPanel5");
            this.tableLayoutPanel5.Controls.Add(this.tbControl, 0, 2);
            this.tableLayoutPanel5.Controls.Add(this.panel2, 0, 1);
            this.tableLayoutPanel5.Controls.Add(this.tableLayoutPanel2, 0, 0);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            // 
            // tbControl
            // 
            this.tbControl.Controls.Add(this.tabPage1);
            this.tbControl.Controls.Add(this.tabPage2);
            resources.ApplyResources(this.tbControl, "tbControl");
            this.tbControl.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.tbControl.Name = "tbControl";
            this.tbControl.SelectedIndex = 0;
            this.tbControl.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.tbControl_DrawItem);
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.Color.GhostWhite;
            this.tabPage1.Controls.Add(this.panel3);
            this.tabPage1.ForeColor = System.Drawing.Color.DimGray;
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.GhostWhite;
            this.panel3.Controls.Add(this.chkColorPrint);
            this.panel3.Controls.Add(this.chkFlagAuthenticationPin);
            this.panel3.Controls.Add(this.txtPinID);
            this.panel3.Controls.Add(this.chkFlagAuthenticationCard);
            this.panel3.Controls.Add(this.txtCardID);
            this.panel3.Controls.Add(this.label15);
            this.panel3.Controls.Add(this.cboQuotaType);
            this.panel3.Controls.Add(this.dataGridView);
            this.panel3.Controls.Add(this.chkNeedPassword);
            this.panel3.Controls.Add(this.chkColorCopy);
            this.panel3.Controls.Add(this.label21);
            this.panel3.Controls.Add(this.cbGroup);
            this.panel3.Controls.Add(this.chkOperator);
            this.panel3.Controls.Add(this.txtEmail);
            this.panel3.Controls.Add(this.label5);
            this.panel3.Controls.Add(this.chkStatus);
            this.panel3.Controls.Add(this.cbUserType);
            this.panel3.Controls.Add(this.label4);
            this.panel3.Controls.Add(this.txtConfirmation);
            this.panel3.Controls.Add(this.label13);
            this.panel3.Controls.Add(this.label12);
            this.panel3.Controls.Add(this.txtPassword);
            this.panel3.Controls.Add(this.txtSurname);
            this.panel3.Controls.Add(this.label8);
            this.panel3.Controls.Add(this.txtUpdateDate);
            this.panel3.Controls.Add(this.label11);
            this.panel3.Controls.Add(this.txtCreateDate);
            this.panel3.Controls.Add(this.label10);
            this.panel3.Controls.Add(this.txtUpdateUser);
            this.panel3.Controls.Add(this.label9);
            this.panel3.Controls.Add(this.txtCreateUser);
            this.panel3.Controls.Add(this.label7);
            this.panel3.Controls.Add(this.txtUserName);
            this.panel3.Controls.Add(this.label3);
            this.panel3.Controls.Add(this.txtName);
            this.panel3.Controls.Add(this.label2);
            this.panel3.Controls.Add(this.txtUserId);
            this.panel3.Controls.Add(this.label1);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.ForeColor = System.Drawing.Color.DimGray;
            this.panel3.Name = "panel3";
            // 
            // chkColorPrint
            // 
            resources.ApplyResources(this.chkColorPrint, "chkColorPrint");
            this.chkColorPrint.BackColor = System.Drawing.Color.Transparent;
            this.chkColorPrint.ForeColor = System.Drawing.Color.DimGray;
            this.chkColorPrint.Name = "chkColorPrint";
            this.chkColorPrint.UseVisualStyleBackColor = false;
            // 
            // chkFlagAuthenticationPin
            // 
            resources.ApplyResources(this.chkFlagAuthenticationPin, "chkFlagAuthenticationPin");
            this.chkFlagAuthenticationPin.BackColor = System.Drawing.Color.Transparent;
            this.chkFlagAuthenticationPin.ForeColor = System.Drawing.Color.DimGray;
            this.chkFlagAuthenticationPin.Name = "chkFlagAuthenticationPin";
            this.chkFlagAuthenticationPin.UseVisualStyleBackColor = false;
            this.chkFlagAuthenticationPin.CheckedChanged += new System.EventHandler(this.chkFlagAuthenticationPin_CheckedChanged);
            // 
            // txtPinID
            // 
            resources.ApplyResources(this.txtPinID, "txtPinID");
            this.txtPinID.ForeColor = System.Drawing.Color.LightSlateGray;
            this.txtPinID.Name = "txtPinID";
            // 
            // chkFlagAuthenticationCard
            // 
            resources.ApplyResources(this.chkFlagAuthenticationCard, "chkFlagAuthenticationCard");
            this.chkFlagAuthenticationCard.BackColor = System.Drawing.Color.Transparent;
            this.chkFlagAuthenticationCard.ForeColor = System.Drawing.Color.DimGray;
            this.chkFlagAuthenticationCard.Name = "chkFlagAuthenticationCard";
            this.chkFlagAuthenticationCard.UseVisualStyleBackColor = false;
            this.chkFlagAuthenticationCard.CheckedChanged += new System.EventHandler(this.chkFlagAuthenticationCard_CheckedChanged);
            // 
            // txtCardID
            // 
            resources.ApplyResources(this.txtCardID, "txtCardID");
            this.txtCardID.ForeColor = System.Drawing.Color.LightSlateGray;
            this.txtCardID.Name = "txtCardID";
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.BackColor = System.Drawing.Color.Transparent;
            this.label15.ForeColor = System.Drawing.Color.DimGray;
            this.label15.Name = "label15";
            // 
            // cboQuotaType
            // 
            this.cboQuotaType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cboQuotaType, "cboQuotaType");
            this.cboQuotaType.ForeColor = System.Drawing.Color.LightSlateGray;
            this.cboQuotaType.FormattingEnabled = true;
            this.cboQuotaType.Name = "cboQuotaType";
            // 
            // dataGridView
            // 
            this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            resources.ApplyResources(this.dataGridView, "dataGridView");
            this.dataGridView.Name = "dataGridView";
            // 
            // chkNeedPassword
            // 
            resources.ApplyResources(this.chkNeedPassword, "chkNeedPassword");
            this.chkNeedPassword.BackColor = System.Drawing.Color.Transparent;
            this.chkNeedPassword.ForeColor = System.Drawing.Color.DimGray;
            this.chkNeedPassword.Name = "chkNeedPassword";
            this.chkNeedPassword.UseVisualStyleBackColor = false;
            // 
            // chkColorCopy
            // 
            resources.ApplyResources(this.chkColorCopy, "chkColorCopy");
            this.chkColorCopy.BackColor = System.Drawing.Color.Transparent;
            this.chkColorCopy.ForeColor = System.Drawing.Color.DimGray;
            this.chkColorCopy.Name = "chkColorCopy";
            this.chkColorCopy.UseVisualStyleBackColor = false;
            // 
            // label21
            // 
            resources.ApplyResources(this.label21, "label21");
            this.label21.BackColor = System.Drawing.Color.Transparent;
            this.label21.ForeColor = System.Drawing.Color.DimGray;
            this.label21.Name = "label21";
            // 
            // cbGroup
            // 
            this.cbGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cbGroup, "cbGroup");
            this.cbGroup.ForeColor = System.Drawing.Color.LightSlateGray;
            this.cbGroup.FormattingEnabled = true;
            this.cbGroup.Name = "cbGroup";
            this.cbGroup.SelectedIndexChanged += new System.EventHandler(this.cbGroup_SelectedIndexChanged);
            // 
            // chkOperator
            // 
            resources.ApplyResources(this.chkOperator, "chkOperator");
            this.chkOperator.BackColor = System.Drawing.Color.Transparent;
            this.chkOperator.ForeColor = System.Drawing.Color.DimGray;
            this.chkOperator.Name = "chkOperator";
            this.chkOperator.UseVisualStyleBackColor = false;
            // 
            // txtEmail
            // 
            this.txtEmail.ForeColor = System.Drawing.Color.LightSlateGray;
            resources.ApplyResources(this.txtEmail, "txtEmail");
            this.txtEmail.Name = "txtEmail";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.ForeColor = System.Drawing.Color.DimGray;
            this.label5.Name = "label5";
            // 
            // chkStatus
            // 
            resources.ApplyResources(this.chkStatus, "chkStatus");
            this.chkStatus.BackColor = System.Drawing.Color.Transparent;
            this.chkStatus.ForeColor = System.Drawing.Color.DimGray;
            this.chkStatus.Name = "chkStatus";
            this.chkStatus.UseVisualStyleBackColor = false;
            // 
            // cbUserType
            // 
            this.cbUserType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cbUserType, "cbUserType");
            this.cbUserType.ForeColor = System.Drawing.Color.LightSlateGray;
            this.cbUserType.FormattingEnabled = true;
            this.cbUserType.Name = "cbUserType";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.ForeColor = System.Drawing.Color.DimGray;
            this.label4.Name = "label4";
            // 
            // txtConfirmation
            // 
            this.txtConfirmation.ForeColor = System.Drawing.Color.LightSlateGray;
            resources.ApplyResources(this.txtConfirmation, "txtConfirmation");
            this.txtConfirmation.Name = "txtConfirmation";
            this.txtConfirmation.UseSystemPasswordChar = true;
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.BackColor = System.Drawing.Color.Transparent;
            this.label13.ForeColor = System.Drawing.Color.DimGray;
            this.label13.Name = "label13";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.BackColor = System.Drawing.Color.Transparent;
            this.label12.ForeColor = System.Drawing.Color.DimGray;
            this.label12.Name = "label12";
            // 
            // txtPassword
            // 
            this.txtPassword.ForeColor = System.Drawing.Color.LightSlateGray;
            resources.ApplyResources(this.txtPassword, "txtPassword");
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.UseSystemPasswordChar = true;
            // 
            // txtSurname
            // 
            this.txtSurname.ForeColor = System.Drawing.Color.LightSlateGray;
            resources.ApplyResources(this.txtSurname, "txtSurname");
            this.txtSurname.Name = "txtSurname";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.BackColor = System.Drawing.Color.Transparent;
            this.label8.ForeColor = System.Drawing.Color.DimGray;
            this.label8.Name = "label8";
            // 
            // txtUpdateDate
            // 
            this.txtUpdateDate.ForeColor = System.Drawing.Color.LightSlateGray;
            resources.ApplyResources(this.txtUpdateDate, "txtUpdateDate");
            this.txtUpdateDate.Name = "txtUpdateDate";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.ForeColor = System.Drawing.Color.DimGray;
            this.label11.Name = "label11";
            // 
            // txtCreateDate
            // 
            this.txtCreateDate.ForeColor = System.Drawing.Color.LightSlateGray;
            resources.ApplyResources(this.txtCreateDate, "txtCreateDate");
            this.txtCreateDate.Name = "txtCreateDate";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.ForeColor = System.Drawing.Color.DimGray;
            this.label10.Name = "label10";
            // 
            // txtUpdateUser
            // 
            this.txtUpdateUser.ForeColor = System.Drawing.Color.LightSlateGray;
            resources.ApplyResources(this.txtUpdateUser, "txtUpdateUser");
            this.txtUpdateUser.Name = "txtUpdateUser";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.ForeColor = System.Drawing.Color.DimGray;
            this.label9.Name = "label9";
            // 
            // txtCreateUser
            // 
            this.txtCreateUser.ForeColor = System.Drawing.Color.LightSlateGray;
            resources.ApplyResources(this.txtCreateUser, "txtCreateUser");
            this.txtCreateUser.Name = "txtCreateUser";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.ForeColor = System.Drawing.Color.DimGray;
            this.label7.Name = "label7";
            // 
            // txtUserName
            // 
            this.txtUserName.ForeColor = System.Drawing.Color.LightSlateGray;
            resources.ApplyResources(this.txtUserName, "txtUserName");
            this.txtUserName.Name = "txtUserName";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.ForeColor = System.Drawing.Color.DimGray;
            this.label3.Name = "label3";
            // 
            // txtName
            // 
            this.txtName.ForeColor = System.Drawing.Color.LightSlateGray;
            resources.ApplyResources(this.txtName, "txtName");
            this.txtName.Name = "txtName";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.ForeColor = System.Drawing.Color.DimGray;
            this.label2.Name = "label2";
            // 
            // txtUserId
            // 
            this.txtUserId.ForeColor = System.Drawing.Color.LightSlateGray;
            resources.ApplyResources(this.txtUserId, "txtUserId");
            this.txtUserId.Name = "txtUserId";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.ForeColor = System.Drawing.Color.DimGray;
            this.label1.Name = "label1";
            // 
            // tabPage2
            // 
            this.tabPage2.BackColor = System.Drawing.Color.GhostWhite;
            this.tabPage2.Controls.Add(this.panel1);
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.txtYear);
            this.panel1.Controls.Add(this.label23);
            this.panel1.Controls.Add(this.txtMonth);
            this.panel1.Controls.Add(this.label22);
            this.panel1.Controls.Add(this.groupBox5);
            this.panel1.Controls.Add(this.groupBox4);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // txtYear
            // 
            this.txtYear.ForeColor = System.Drawing.Color.LightSlateGray;
            resources.ApplyResources(this.txtYear, "txtYear");
            this.txtYear.Name = "txtYear";
            // 
            // label23
            // 
            resources.ApplyResources(this.label23, "label23");
            this.label23.ForeColor = System.Drawing.Color.DimGray;
            this.label23.Name = "label23";
            // 
            // txtMonth
            // 
            this.txtMonth.ForeColor = System.Drawing.Color.LightSlateGray;
            resources.ApplyResources(this.txtMonth, "txtMonth");
            this.txtMonth.Name = "txtMonth";
            // 
            // label22
            // 
            resources.ApplyResources(this.label22, "label22");
            this.label22.ForeColor = System.Drawing.Color.DimGray;
            this.label22.Name = "label22";
            // 
            // groupBox5
            // 
            this.groupBox5.BackColor = System.Drawing.Color.GhostWhite;
            this.groupBox5.Controls.Add(this.txtUsedQuotaEco);
            this.groupBox5.Controls.Add(this.label16);
            this.groupBox5.Controls.Add(this.txtUsedQuotaPrint);
            this.groupBox5.Controls.Add(this.label14);
            this.groupBox5.Controls.Add(this.txtUsedQuotaFax);
            this.groupBox5.Controls.Add(this.label17);
            this.groupBox5.Controls.Add(this.txtUsedQuotaFtp);
            this.groupBox5.Controls.Add(this.label18);
            this.groupBox5.Controls.Add(this.txtUsedQuotaEmail);
            this.groupBox5.Controls.Add(this.label19);
            this.groupBox5.Controls.Add(this.txtUsedQuotaCopy);
            this.groupBox5.Controls.Add(this.label20);
            this.groupBox5.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            resources.ApplyResources(this.groupBox5, "groupBox5");
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.TabStop = false;
            // 
            // txtUsedQuotaEco
            // 
            this.txtUsedQuotaEco.ForeColor = System.Drawing.Color.LightSlateGray;
            resources.ApplyResources(this.txtUsedQuotaEco, "txtUsedQuotaEco");
            this.txtUsedQuotaEco.Name = "txtUsedQuotaEco";
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.BackColor = System.Drawing.Color.Transparent;
            this.label16.ForeColor = System.Drawing.Color.DimGray;
            this.label16.Name = "label16";
            // 
            // txtUsedQuotaPrint
            // 
            this.txtUsedQuotaPrint.ForeColor = System.Drawing.Color.LightSlateGray;
            resources.ApplyResources(this.txtUsedQuotaPrint, "txtUsedQuotaPrint");
            this.txtUsedQuotaPrint.Name = "txtUsedQuotaPrint";
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.BackColor = System.Drawing.Color.Transparent;
            this.label14.ForeColor = System.Drawing.Color.DimGray;
            this.label14.Name = "label14";
            // 
            // txtUsedQuotaFax
            // 
            this.txtUsedQuotaFax.ForeColor = System.Drawing.Color.LightSlateGray;
            resources.ApplyResources(this.txtUsedQuotaFax, "txtUsedQuotaFax");
            this.txtUsedQuotaFax.Name = "txtUsedQuotaFax";
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.BackColor = System.Drawing.Color.Transparent;
            this.label17.ForeColor = System.Drawing.Color.DimGray;
            this.label17.Name = "label17";
            // 
            // txtUsedQuotaFtp
            // 
            this.txtUsedQuotaFtp.ForeColor = System.Drawing.Color.LightSlateGray;
            resources.ApplyResources(this.txtUsedQuotaFtp, "txtUsedQuotaFtp");
            this.txtUsedQuotaFtp.Name = "txtUsedQuotaFtp";
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.BackColor = System.Drawing.Color.Transparent;
            this.label18.ForeColor = System.Drawing.Color.DimGray;
            this.label18.Name = "label18";
            // 
            // txtUsedQuotaEmail
            // 
            this.txtUsedQuotaEmail.ForeColor = System.Drawing.Color.LightSlateGray;
            resources.ApplyResources(this.txtUsedQuotaEmail, "txtUsedQuotaEmail");
            this.txtUsedQuotaEmail.Name = "txtUsedQuotaEmail";
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.BackColor = System.Drawing.Color.Transparent;
            this.label19.ForeColor = System.Drawing.Color.DimGray;
            this.label19.Name = "label19";
            // 
            // txtUsedQuotaCopy
            // 
            this.txtUsedQuotaCopy.ForeColor = System.Drawing.Color.LightSlateGray;
            resources.ApplyResources(this.txtUsedQuotaCopy, "txtUsedQuotaCopy");
            this.txtUsedQuotaCopy.Name = "txtUsedQuotaCopy";
            // 
            // label20
            // 
            resources.ApplyResources(this.label20, "label20");
            this.label20.BackColor = System.Drawing.Color.Transparent;
            this.label20.ForeColor = System.Drawing.Color.DimGray;
            this.label20.Name = "label20";
            // 
            // groupBox4
            // 
            this.groupBox4.BackColor = System.Drawing.Color.GhostWhite;
            this.groupBox4.Controls.Add(this.txtCurrentQuotaEco);
            this.groupBox4.Controls.Add(this.chkIlimitedEco);
            this.groupBox4.Controls.Add(this.chkEco);
            this.groupBox4.Controls.Add(this.txtCurrentQuotaPrint);
            this.groupBox4.Controls.Add(this.txtCurrentQuotaFax);
            this.groupBox4.Controls.Add(this.txtCurrentQuotaFtp);
            this.groupBox4.Controls.Add(this.txtCurrentQuotaEmail);
            this.groupBox4.Controls.Add(this.txtCurrentQuotaCopy);
            this.groupBox4.Controls.Add(this.chkIlimitedFax);
            this.groupBox4.Controls.Add(this.chkIlimitedFtp);
            this.groupBox4.Controls.Add(this.chkIlimitedEmail);
            this.groupBox4.Controls.Add(this.chkIlimitedCopy);
            this.groupBox4.Controls.Add(this.chkIlimitedPrint);
            this.groupBox4.Controls.Add(this.chkCopy);
            this.groupBox4.Controls.Add(this.chkEmail);
            this.groupBox4.Controls.Add(this.chkFTP);
            this.groupBox4.Controls.Add(this.chkFax);
            this.groupBox4.Controls.Add(this.chkPrint);
            this.groupBox4.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // txtCurrentQuotaEco
            // 
            this.txtCurrentQuotaEco.ForeColor = System.Drawing.Color.LightSlateGray;
            resources.ApplyResources(this.txtCurrentQuotaEco, "txtCurrentQuotaEco");
            this.txtCurrentQuotaEco.Name = "txtCurrentQuotaEco";
            // 
            // chkIlimitedEco
            // 
            resources.ApplyResources(this.chkIlimitedEco, "chkIlimitedEco");
            this.chkIlimitedEco.BackColor = System.Drawing.Color.Transparent;
            this.chkIlimitedEco.ForeColor = System.Drawing.Color.DimGray;
            this.chkIlimitedEco.Name = "chkIlimitedEco";
            this.chkIlimitedEco.UseVisualStyleBackColor = false;
            this.chkIlimitedEco.CheckedChanged += new System.EventHandler(this.chkIlimitedEco_CheckedChanged);
            // 
            // chkEco
            // 
            resources.ApplyResources(this.chkEco, "chkEco");
            this.chkEco.BackColor = System.Drawing.Color.Transparent;
            this.chkEco.ForeColor = System.Drawing.Color.DimGray;
            this.chkEco.Name = "chkEco";
            this.chkEco.UseVisualStyleBackColor = false;
            this.chkEco.CheckedChanged += new System.EventHandler(this.chkEco_CheckedChanged);
            // 
            // txtCurrentQuotaPrint
            // 
            this.txtCurrentQuotaPrint.ForeColor = System.Drawing.Color.LightSlateGray;
            resources.ApplyResources(this.txtCurrentQuotaPrint, "txtCurrentQuotaPrint");
            this.txtCurrentQuotaPrint.Name = "txtCurrentQuotaPrint";
            // 
            // txtCurrentQuotaFax
            // 
            this.txtCurrentQuotaFax.ForeColor = System.Drawing.Color.LightSlateGray;
            resources.ApplyResources(this.txtCurrentQuotaFax, "txtCurrentQuotaFax");
            this.txtCurrentQuotaFax.Name = "txtCurrentQuotaFax";
            // 
            // txtCurrentQuotaFtp
            // 
            this.txtCurrentQuotaFtp.ForeColor = System.Drawing.Color.LightSlateGray;
            resources.ApplyResources(this.txtCurrentQuotaFtp, "txtCurrentQuotaFtp");
            this.txtCurrentQuotaFtp.Name = "txtCurrentQuotaFtp";
            // 
            // txtCurrentQuotaEmail
            // 
            this.txtCurrentQuotaEmail.ForeColor = System.Drawing.Color.LightSlateGray;
            resources.ApplyResources(this.txtCurrentQuotaEmail, "txtCurrentQuotaEmail");
            this.txtCurrentQuotaEmail.Name = "txtCurrentQuotaEmail";
            // 
            // txtCurrentQuotaCopy
            // 
            this.txtCurrentQuotaCopy.ForeColor = System.Drawing.Color.LightSlateGray;
            resources.ApplyResources(this.txtCurrentQuotaCopy, "txtCurrentQuotaCopy");
            this.txtCurrentQuotaCopy.Name = "txtCurrentQuotaCopy";
            // 
            // chkIlimitedFax
            // 
            resources.ApplyResources(this.chkIlimitedFax, "chkIlimitedFax");
            this.chkIlimitedFax.BackColor = System.Drawing.Color.Transparent;
            this.chkIlimitedFax.ForeColor = System.Drawing.Color.DimGray;
            this.chkIlimitedFax.Name = "chkIlimitedFax";
            this.chkIlimitedFax.UseVisualStyleBackColor = false;
            this.chkIlimitedFax.CheckedChanged += new System.EventHandler(this.chkIlimitedFax_CheckedChanged);
            // 
            // chkIlimitedFtp
            // 
            resources.ApplyResources(this.chkIlimitedFtp, "chkIlimitedFtp");
            this.chkIlimitedFtp.BackColor = System.Drawing.Color.Transparent;
            this.chkIlimitedFtp.ForeColor = System.Drawing.Color.DimGray;
            this.chkIlimitedFtp.Name = "chkIlimitedFtp";
            this.chkIlimitedFtp.UseVisualStyleBackColor = false;
            this.chkIlimitedFtp.CheckedChanged += new System.EventHandler(this.chkIlimitedFtp_CheckedChanged);
            // 
            // chkIlimitedEmail
            // 
            resources.ApplyResources(this.chkIlimitedEmail, "chkIlimitedEmail");
            this.chkIlimitedEmail.BackColor = System.Drawing.Color.Transparent;
            this.chkIlimitedEmail.ForeColor = System.Drawing.Color.DimGray;
            this.chkIlimitedEmail.Name = "chkIlimitedEmail";
            this.chkIlimitedEmail.UseVisualStyleBackColor = false;
            this.chkIlimitedEmail.CheckedChanged += new System.EventHandler(this.chkIlimitedEmail_CheckedChanged);
            // 
            // chkIlimitedCopy
            // 
            resources.ApplyResources(this.chkIlimitedCopy, "chkIlimitedCopy");
            this.chkIlimitedCopy.BackColor = System.Drawing.Color.Transparent;
            this.chkIlimitedCopy.ForeColor = System.Drawing.Color.DimGray;
            this.chkIlimitedCopy.Name = "chkIlimitedCopy";
            this.chkIlimitedCopy.UseVisualStyleBackColor = false;
            this.chkIlimitedCopy.CheckedChanged += new System.EventHandler(this.chkIlimitedCopy_CheckedChanged);
            // 
            // chkIlimitedPrint
            // 
            resources.ApplyResources(this.chkIlimitedPrint, "chkIlimitedPrint");
            this.chkIlimitedPrint.BackColor = System.Drawing.Color.Transparent;
            this.chkIlimitedPrint.ForeColor = System.Drawing.Color.DimGray;
            this.chkIlimitedPrint.Name = "chkIlimitedPrint";
            this.chkIlimitedPrint.UseVisualStyleBackColor = false;
            this.chkIlimitedPrint.CheckedChanged += new System.EventHandler(this.chkIlimitedPrint_CheckedChanged);
            // 
            // chkCopy
            // 
            resources.ApplyResources(this.chkCopy, "chkCopy");
            this.chkCopy.BackColor = System.Drawing.Color.Transparent;
            this.chkCopy.ForeColor = System.Drawing.Color.DimGray;
            this.chkCopy.Name = "chkCopy";
            this.chkCopy.UseVisualStyleBackColor = false;
            this.chkCopy.CheckedChanged += new System.EventHandler(this.chkCopy_CheckedChanged);
            // 
            // chkEmail
            // 
            resources.ApplyResources(this.chkEmail, "chkEmail");
            this.chkEmail.BackColor = System.Drawing.Color.Transparent;
            this.chkEmail.ForeColor = System.Drawing.Color.DimGray;
            this.chkEmail.Name = "chkEmail";
            this.chkEmail.UseVisualStyleBackColor = false;
            this.chkEmail.CheckedChanged += new System.EventHandler(this.chkEmail_CheckedChanged);
            // 
            // chkFTP
            // 
            resources.ApplyResources(this.chkFTP, "chkFTP");
            this.chkFTP.BackColor = System.Drawing.Color.Transparent;
            this.chkFTP.ForeColor = System.Drawing.Color.DimGray;
            this.chkFTP.Name = "chkFTP";
            this.chkFTP.UseVisualStyleBackColor = false;
            this.chkFTP.CheckedChanged += new System.EventHandler(this.chkFTP_CheckedChanged);
            // 
            // chkFax
            // 
            resources.ApplyResources(this.chkFax, "chkFax");
            this.chkFax.BackColor = System.Drawing.Color.Transparent;
            this.chkFax.ForeColor = System.Drawing.Color.DimGray;
            this.chkFax.Name = "chkFax";
            this.chkFax.UseVisualStyleBackColor = false;
            this.chkFax.CheckedChanged += new System.EventHandler(this.chkFax_CheckedChanged);
            // 
            // chkPrint
            // 
            resources.ApplyResources(this.chkPrint, "chkPrint");
            this.chkPrint.BackColor = System.Drawing.Color.Transparent;
            this.chkPrint.ForeColor = System.Drawing.Color.DimGray;
            this.chkPrint.Name = "chkPrint";
            this.chkPrint.UseVisualStyleBackColor = false;
            this.chkPrint.CheckedChanged += new System.EventHandler(this.chkPrint_CheckedChanged);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.lstRecords);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // lstRecords
            // 
            resources.ApplyResources(this.lstRecords, "lstRecords");
            this.lstRecords.ForeColor = System.Drawing.Color.LightSlateGray;
            this.lstRecords.FormattingEnabled = true;
            this.lstRecords.Name = "lstRecords";
            this.lstRecords.SelectedIndexChanged += new System.EventHandler(this.lstDiskGroups_SelectedIndexChanged);
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.groupBox1, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.groupBox2, 1, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.btnFilter);
            this.groupBox1.Controls.Add(this.chkAutomatic);
            this.groupBox1.Controls.Add(this.txtFilterUserName);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // btnFilter
            // 
            resources.ApplyResources(this.btnFilter, "btnFilter");
            this.btnFilter.Name = "btnFilter";
            this.btnFilter.UseVisualStyleBackColor = true;
            this.btnFilter.Click += new System.EventHandler(this.btnFilter_Click);
            // 
            // chkAutomatic
            // 
            resources.ApplyResources(this.chkAutomatic, "chkAutomatic");
            this.chkAutomatic.ForeColor = System.Drawing.Color.DimGray;
            this.chkAutomatic.Name = "chkAutomatic";
            this.chkAutomatic.UseVisualStyleBackColor = true;
            this.chkAutomatic.CheckedChanged += new System.EventHandler(this.chkAutomatic_CheckedChanged);
            // 
            // txtFilterUserName
            // 
            this.txtFilterUserName.ForeColor = System.Drawing.Color.LightSlateGray;
            resources.ApplyResources(this.txtFilterUserName, "txtFilterUserName");
            this.txtFilterUserName.Name = "txtFilterUserName";
            this.txtFilterUserName.TextChanged += new System.EventHandler(this.txtFilterUserName_TextChanged);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.ForeColor = System.Drawing.Color.DimGray;
            this.label6.Name = "label6";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.chkUpdate);
            this.groupBox2.Controls.Add(this.chkCsv);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // chkUpdate
            // 
            resources.ApplyResources(this.chkUpdate, "chkUpdate");
            this.chkUpdate.ForeColor = System.Drawing.Color.DimGray;
            this.chkUpdate.Name = "chkUpdate";
            this.chkUpdate.UseVisualStyleBackColor = true;
            // 
            // chkCsv
            // 
            resources.ApplyResources(this.chkCsv, "chkCsv");
            this.chkCsv.ForeColor = System.Drawing.Color.DimGray;
            this.chkCsv.Name = "chkCsv";
            this.chkCsv.UseVisualStyleBackColor = true;
            // 
            // pnlParameterUsers
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tableLayoutPanel5);
            this.Name = "pnlParameterUsers";
            this.Load += new System.EventHandler(this.pnlParameterDiskGroup_Load);
            this.Enter += new System.EventHandler(this.pnlParameterUsers_Enter);
            this.tableLayoutPanel5.ResumeLayout(false);
            this.tbControl.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            this.tabPage2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
    #endregion
}

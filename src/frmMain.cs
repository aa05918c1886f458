/*
 * Runs the main vault window. The constructor reads settings, checks the database for updates,
 * starts the idle and backup timers, asks the user to log in and fills the list with passwords the
 * user owns or shares through a group. Selecting a list entry loads that record into the detail
 * fields through GetPasswordInfo. Add and Edit unlock the fields and set _IsAdding or _IsEditing,
 * Save writes SQL rows and reloads the list, and Cancel reloads from the database. The mode flags,
 * _SelectedPasswordID and GlobalVariables.UserID/IsAdmin decide which buttons are enabled, and the
 * idle timer logs the user out when no handler has reset it in time.
 */
using PasswordVault.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace PasswordVault
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Item type for the group combo box. ToString returns the name so the ComboBox shows it.
        /// Because it is a struct, each Items.Add boxes a copy and each cast back from Items
        /// unboxes a copy.
        /// </summary>
        private struct _Group
        {
            /// <summary>
            /// Zero marks the PRIVATE entry that PopulateGroups always puts first; any other value
            /// comes from PVGroups.GroupID and is saved in PVPasswords.GroupID.
            /// </summary>
            public int  groupID;
            public string groupName;
            public override string ToString()
            {
                return groupName;
            }
        }
        

        /// <summary>
        /// Logs the user out through idleTimer_Tick when it fires; ResetIdleTimer restarts it on
        /// user activity.
        /// </summary>
        Timer idleTimer = new System.Windows.Forms.Timer();
        Timer backupTimer = new System.Windows.Forms.Timer();
        /// <summary>
        /// Expiration date as the integer written to PasswordExpires; 0 means the password never
        /// expires. It is set when a record loads, when Add starts, and when a date is chosen.
        /// </summary>
        private int _ExpirationDateAsInt = 0;
        /// <summary>
        /// PasswordID of the record shown in the fields, taken from the list item's Tag; 0 means
        /// none is selected. After an insert it is set to the new row's ID so the URL and note rows
        /// and the reselection use it.
        /// </summary>
        private int _SelectedPasswordID = 0;
        /// <summary>
        /// Combo index the record had when loaded; cbxGroup_SelectedIndexChanged puts it back when
        /// a user who may not change the group tries to.
        /// </summary>
        private int _OriginalGroupIndex = 0;
        private string _ExpirationDateAsString = "NEVER";
        /// <summary>
        /// Save uses only _IsEditing to choose between UPDATE and INSERT, so any save outside edit
        /// mode inserts a new row.
        /// </summary>
        private bool _IsAdding = false;
        private bool _IsEditing = false; 
        /// <summary>
        /// False means the matching text box is masked with '*'; each toggle handler flips its
        /// flag.
        /// </summary>
        private bool _IsShowingUserName = false;
        private bool _IsShowingPassword = false;
        private bool _IsShowingAcctNumber = false;
        public frmMain()
        {
            // Masking runs after InitializeComponent so it overrides the designer's unmasked boxes
            // and HIDE captions; all three fields start hidden with SHOW buttons.
            InitializeComponent();
            _IsAdding = _IsEditing = false;
            _IsShowingAcctNumber = false;
            txtAccountNumber.PasswordChar = '*';
            btnHideShowAcctNumber.Text = "SHOW";
            _IsShowingPassword = false;
            txtPassword.PasswordChar = '*';
            btnHideShowPWD.Text = "SHOW";
            _IsShowingUserName = false;
            txtUserName.PasswordChar = '*';
            btnHideShowUserName.Text = "SHOW";
          
            idleTimer.Tick += new EventHandler(idleTimer_Tick);
            backupTimer.Tick += new EventHandler(backupTimer_Tick);
            // Settings are read before the timers are configured because both intervals come from
            // GlobalVariables values filled here.
            ReadIniFile ini = new ReadIniFile();
            ini.GetIniFileSettings();
            SettingsData sd = new SettingsData();
            sd.GetSettingsData();
            UpdateDatabase updateDatabase = new UpdateDatabase();
            updateDatabase.CheckForUpdates();
            if (GlobalVariables.IdleTimeout > 0)
            {
                // IdleTimeout is in minutes and Interval in milliseconds, e.g. 5 gives 5 * 60 *
                // 1000 = 300000. A value of 0 or less leaves the timer stopped.
                idleTimer.Interval = GlobalVariables.IdleTimeout * 60 * 1000;
                idleTimer.Start();
            }
            // One shared balloon tooltip covers all the detail controls; it stays up 10 seconds
            // and appears after half a second.
            ToolTip toolTip = new ToolTip();
            toolTip.IsBalloon = true;
            toolTip.AutoPopDelay = 10000;
            toolTip.InitialDelay = 500;
            toolTip.ReshowDelay = 500;
            toolTip.ShowAlways = true;
            
            toolTip.SetToolTip(lblCurrentUser,"This is the current user that is logged in");
            toolTip.SetToolTip(txtCurrentUser, "This is the current user that is logged in");
            toolTip.SetToolTip(lblDescription, "Give a meaningful description for this password. ex: Master Card");
            toolTip.SetToolTip(txtDescription, "This is a self defined field to define what this password is for");
            toolTip.SetToolTip(lblUserName, "This is the user id to use for this password");
            toolTip.SetToolTip(txtUserName, "Enter the user id to use for this password");
            toolTip.SetToolTip(lblPassword, "This is the password used for this account");
            toolTip.SetToolTip(txtPassword, "Enter the password used for this account");
            toolTip.SetToolTip(lblAccountNumber, "Enter your account number here. Credit card, checking, etc...");
            toolTip.SetToolTip(txtAccountNumber, "Enter your account number here. Credit card, checking, etc...");
            toolTip.SetToolTip(lblURL, "This can be used for the web site address if this password is for a web site");
            toolTip.SetToolTip(txtURL, "Enter the internet address if this is a web site");
            toolTip.SetToolTip(btnOpenURL, "Click to open web site in your browser");
            toolTip.SetToolTip(txtNotes, "Add any notes that you might need to reference this password");
            toolTip.SetToolTip(lblGroup, "Assign a group to a password so multiple users can share the same passwords. Assign groups in the settings screen");
            toolTip.SetToolTip(cbxGroup, "Select a group so multiple users can share the same passwords. Assign groups in the settings screen");
            if (GlobalVariables.BackupInterval > 0)
            {
                // The timer ticks every BackupInterval minutes, while backupTimer_Tick compares
                // elapsed hours with the same value; e.g. 24 checks every 24 minutes and backs up
                // once 24 hours have passed.
                backupTimer.Interval = GlobalVariables.BackupInterval * 60 * 1000;
                backupTimer.Start();
            }
            
            // Login can fail or be cancelled; then PopulateControls is skipped and the window
            // stays in the PLEASE LOG IN state.
            if (Login())
            {
                PopulateControls();
            }
            // Whatever the login outcome, the fields start locked and the record buttons stay off
            // until a list entry is selected.
            EnablePasswordControls(false);
            PopulateGroups();
            btnCancel.Enabled = false;
            btnSaveChanges.Enabled = false;
            btnSetExpirationDate.Enabled = false;
            btnEdit.Enabled = false;
            btnDeletePassword.Enabled = false;
            Text = "Secure Password Storage Version: " + ConstantVariables.VersionNumber;
        }

        /// <summary>
        /// Rebuilds the group combo: PRIVATE with ID 0 always at index 0, then every PVGroups row
        /// sorted by name. Reusing the local g is harmless because each Add stores a boxed copy.
        /// The selection and _OriginalGroupIndex are reset to PRIVATE.
        /// </summary>
        private void PopulateGroups()
        {
            cbxGroup.Items.Clear();
            _Group g;
            g.groupID = 0;
            g.groupName = "PRIVATE";
            cbxGroup.Items.Add(g);
            DataSet ds = PVDatabase.GetDataSet("groups", "Select * from PVGroups ORDER BY GroupName");
            // A null DataSet or an empty table leaves PRIVATE as the only choice.
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                for(int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    g.groupID = (int)ds.Tables[0].Rows[i]["GroupID"];
                    g.groupName = ds.Tables[0].Rows[i]["GroupName"].ToString();
                    cbxGroup.Items.Add(g);
                }
            }
            cbxGroup.SelectedIndex = 0;
            _OriginalGroupIndex = 0;
        }

        /// <summary>
        /// Runs a backup once the last recorded backup is at least BackupInterval hours old.
        /// LastBackupDate holds year*10000 + month*100 + day and LastBackupTime holds hour*10000 +
        /// minute*100 + second.
        /// </summary>
        private void backupTimer_Tick(object sender, EventArgs e)
        {
            if (GlobalVariables.BackupInterval == 0)
                return;
            DateTime dtNow = DateTime.Now;
            int iBackupDateHold = GlobalVariables.LastBackupDate;
            int iBackupTimeHold = GlobalVariables.LastBackupTime;
            // A stored date of 0 means no backup has been recorded, so one runs at once without
            // building a DateTime.
            if (iBackupDateHold == 0)
            {
                RunBackup backup = new RunBackup();
                backup.DoBackup();
                return;
            }
            int iHold = iBackupDateHold;
            int iYear = iBackupDateHold / 10000;
            iHold = iBackupDateHold % 10000;
            int iMonth = iHold / 100;
            int iDay = iHold % 100;
            iHold = iBackupTimeHold;
            // e.g. a time of 143005 gives hour 143005 / 10000 = 14, minute 143005 / 100 % 100 = 30
            // and second 143005 % 100 = 5.
            int iHour = iHold / 10000;
            int iMinute = iHold / 100 % 100;
            int iSecond = iHold % 100;
            // Parts outside the valid ranges, such as a month of 0, make this DateTime constructor
            // throw.
            DateTime dtLastBackup = new DateTime(iYear, iMonth, iDay, iHour, iMinute, iSecond);
            if ((dtNow -dtLastBackup).TotalHours >= GlobalVariables.BackupInterval)
            {
                RunBackup backup = new RunBackup();
                backup.DoBackup();
            }

        }

        /// <summary>
        /// Stops the timer first because the modal message and login dialogs keep the message loop
        /// running, and the timer would otherwise tick again while they are open. The window is
        /// then cleared, the session in GlobalVariables is reset and a new login is offered.
        /// </summary>
        void idleTimer_Tick(object sender, EventArgs e)
        {
            idleTimer.Stop();
            // The timeout may have been set to 0 in Settings after the timer started; then the
            // tick only stops the timer.
            if (GlobalVariables.IdleTimeout > 0)
            {
                ClearPasswordInfo();
                EnablePasswordControls(false);
                _IsAdding = false;
                _IsEditing = false;
                btnAddNewPassword.Enabled = false;
                btnCancel.Enabled = false;
                btnDeletePassword.Enabled = false;
                btnDeleteUser.Enabled = false;
                btnEdit.Enabled = false;
                btnEditUser.Enabled = false;
                btnOpenURL.Enabled = false;
                btnSaveChanges.Enabled = false;
                btnSetExpirationDate.Enabled = false;
                // Emptying the list and setting UserID to 0 leaves nothing from the previous user
                // on screen or in the session before the next login prompt.
                lstPasswords.Items.Clear();
                GlobalVariables.UserID = 0;
                GlobalVariables.IsAdmin = false;
                frmMessage msg = new frmMessage("TO PROTECT YOUR PASSWORDS, THE USER HAS BEEN LOGGED OFF DUE TO INACTIVITY", (int)DIALOGBUTTONS.OK);
                msg.ShowDialog();
                if (Login())
                {
                    PopulateControls();
                    // Login has already restarted the timer through ResetIdleTimer, so this Start
                    // is an extra restart of the same countdown.
                    idleTimer.Start();
                }
            }
        }

        /// <summary>
        /// Shows the logged-in user's name and loads the list if UserID matches a PVUsers row.
        /// Otherwise, including UserID 0, it shows PLEASE LOG IN and disables the record and user
        /// buttons, leaving Add User, Settings, Backup, Log In/Out and Exit unchanged.
        /// </summary>
        private void PopulateControls()
        {
            StringBuilder sql = new StringBuilder("Select * from PVUsers Where UserID = ");
            sql.Append(GlobalVariables.UserID);
            DataSet ds = PVDatabase.GetDataSet("user info", sql.ToString());
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                txtCurrentUser.Text = ds.Tables[0].Rows[0]["FirstName"].ToString() + " " + ds.Tables[0].Rows[0]["LastName"].ToString();
                PopulatePasswords();
            }
            else
            {
                txtCurrentUser.Text = "PLEASE LOG IN";
                btnAddNewPassword.Enabled = false;
                btnCancel.Enabled = false;
                btnDeletePassword.Enabled = false;
                btnDeleteUser.Enabled = false;
                btnEdit.Enabled = false;
                btnEditUser.Enabled = false;
                btnOpenURL.Enabled = false;
                btnSaveChanges.Enabled = false;
                btnSetExpirationDate.Enabled = false;
            }
            
        }

        /// <summary>
        /// Empties every detail field. Moving the combo back to PRIVATE raises
        /// cbxGroup_SelectedIndexChanged if the index was not already 0.
        /// </summary>
        private void ClearPasswordInfo()
        {
            txtDescription.Text = "";
            txtPassword.Text = "";
            txtURL.Text = "";
            txtUserName.Text = "";
            txtAccountNumber.Text = "";
            txtNotes.Text = "";
            txtPasswordExpires.Text = "";
            cbxGroup.SelectedIndex = 0;
        }

        /// <summary>
        /// Locks or unlocks the editable fields and tints them AntiqueWhite when locked.
        /// txtPasswordExpires is only recoloured because it is read-only and filled through the
        /// date chooser. btnSetExpirationDate is left to the callers.
        /// </summary>
        private void EnablePasswordControls(bool enable)
        {
            Color newColor = Color.White;
            if (!enable)
                newColor = Color.AntiqueWhite;
            txtDescription.Enabled = enable;
            txtDescription.BackColor = newColor;
            txtPassword.Enabled = enable;
            txtPassword.BackColor = newColor;
            txtURL.Enabled = enable;
            txtURL.BackColor = newColor;
            txtUserName.Enabled = enable;
            txtUserName.BackColor = newColor;
            txtAccountNumber.Enabled = enable;
            txtAccountNumber.BackColor = newColor;
            txtNotes.Enabled = enable;
            txtNotes.BackColor = newColor;
            txtPasswordExpires.BackColor = newColor;
            cbxGroup.Enabled = enable;
            cbxGroup.BackColor = newColor;
            btnOpenURL.Enabled = enable;
        }

        /// <summary>
        /// Fills the list with every password the user owns plus those in any group the user
        /// belongs to. e.g. user 7 in groups 2 and 5 gives "Select * from PVPasswords Where UserID
        /// = 7 OR GroupID IN (2,5) ORDER BY Description".
        /// </summary>
        private void PopulatePasswords()
        {
            lstPasswords.Items.Clear();

            // Build filter criteria
            StringBuilder sql = new StringBuilder("Select * from PVPasswords Where UserID = ");
            sql.Append(GlobalVariables.UserID);
            
            StringBuilder sql2 = new StringBuilder("Select * from UserGroupIDS Where UserID = ");
            sql2.Append(GlobalVariables.UserID);
            DataSet ds2 = PVDatabase.GetDataSet("user groups", sql2.ToString());
            // With no UserGroupIDS rows the IN clause is left out entirely, so an empty list never
            // reaches the SQL.
            if (ds2 != null && ds2.Tables[0].Rows.Count > 0)
            {
                sql.Append(" OR GroupID IN (");
                for(int i = 0; i < ds2.Tables[0].Rows.Count; i++)
                {
                    sql.Append(ds2.Tables[0].Rows[i]["GroupID"].ToString());
                    // A comma goes between IDs but not after the last one.
                    if (i + 1 < ds2.Tables[0].Rows.Count)
                        sql.Append(",");
                }
                sql.Append(")");
            }
            sql.Append(" ORDER BY Description");

            DataSet ds = PVDatabase.GetDataSet("passwords", sql.ToString());
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    ListViewItem item = new ListViewItem(ds.Tables[0].Rows[i]["Description"].ToString());
                    // The Tag holds the PasswordID as a boxed int;
                    // lstPasswords_SelectedIndexChanged and SetCurrentSelection unbox it.
                    item.Tag = (int)ds.Tables[0].Rows[i]["PasswordID"];
                    lstPasswords.Items.Add(item);
                }
            }
            else
            {
                // An empty result turns off the buttons that need a record, but
                // _SelectedPasswordID keeps its value.
                btnDeletePassword.Enabled = false;
                btnEdit.Enabled = false;
                btnOpenURL.Enabled = false;
                btnSetExpirationDate.Enabled = false;
            }

            
        }

        /// <summary>
        /// Hovering over the list during add or edit warns the user and disables the list so no
        /// other record can replace the unsaved fields. Only Save and Cancel enable it again.
        /// </summary>
        private void lstPasswords_ItemMouseHover(object sender, ListViewItemMouseHoverEventArgs e)
        {
            if (_IsAdding || _IsEditing)
            {
                frmMessage frm = new frmMessage("YOU MUST EITHER SAVE OR CANCEL YOUR CHANGES BEFORE SWITCHING PASSWORDS", (int)DIALOGBUTTONS.OK);
                frm.ShowDialog();
                lstPasswords.Enabled = false;
            }
        }

        /// <summary>
        /// Loads the chosen record into the fields. Moving the selection can also raise this event
        /// with nothing selected, which takes the else branch and only disables Edit and Delete.
        /// </summary>
        private void lstPasswords_SelectedIndexChanged(object sender, EventArgs e)
        {
            ResetIdleTimer();
            ListView.SelectedListViewItemCollection selectedItems = lstPasswords.SelectedItems;
            if (selectedItems.Count > 0)
            {
                ListViewItem item = selectedItems[0];
                _SelectedPasswordID = (int)item.Tag;
                PopulatePasswordControls();
            }
            else
            {
                btnEdit.Enabled = false;
                btnDeletePassword.Enabled = false;
            }
        }

        /// <summary>
        /// Locks and clears the fields before loading so nothing from the previous record is left
        /// if GetInfo fails. On success it fills the fields, matches the group ID to a combo entry
        /// and sets the buttons for viewing rather than editing.
        /// </summary>
        private void PopulatePasswordControls()
        {
            EnablePasswordControls(false);
            ClearPasswordInfo();
            GetPasswordInfo info = new GetPasswordInfo(_SelectedPasswordID);
            if (info.GetInfo())
            {
                txtDescription.Text = info.Description;
                txtUserName.Text = info.UserName;
                txtPassword.Text = info.Password;
                txtAccountNumber.Text = info.AccountNumber;
                txtURL.Text = info.URL;
                // A stored PasswordExpires of 0 is shown as NEVER; any other value is formatted by
                // CommonUtilities.FormatDate.
                if (info.PasswordExpires == 0)
                    txtPasswordExpires.Text = "NEVER";
                else
                    txtPasswordExpires.Text = CommonUtilities.FormatDate(info.PasswordExpires.ToString());
                _ExpirationDateAsInt = info.PasswordExpires;
                
                txtNotes.Text = info.Notes;
                if (info.GroupID == 0)
                {
                    cbxGroup.SelectedIndex = 0;
                    _OriginalGroupIndex = 0;
                }
                else
                {
                    // Searches the combo for the record's group. If no entry matches, the combo
                    // stays on PRIVATE from ClearPasswordInfo and _OriginalGroupIndex keeps its
                    // previous value.
                    for(int i = 0; i < cbxGroup.Items.Count; i++)
                    {
                        _Group g = (_Group)cbxGroup.Items[i];
                        if (g.groupID == info.GroupID)
                        {
                            cbxGroup.SelectedIndex = i;
                            _OriginalGroupIndex = i;
                            break;
                        }
                    }
                }
                btnDeletePassword.Enabled = true;
                btnEdit.Enabled = true;
                btnAddNewPassword.Enabled = true;
                btnCancel.Enabled = false;
                btnDeleteUser.Enabled = true;
                btnEditUser.Enabled = true;
                btnOpenURL.Enabled = true;
                btnSaveChanges.Enabled = false;
            }
            else
            {
                // If the record cannot be read, every record and user button is disabled,
                // including Add New Password.
                btnDeletePassword.Enabled = false;
                btnEdit.Enabled = false;
                btnAddNewPassword.Enabled = false;
                btnCancel.Enabled = false;
                btnDeleteUser.Enabled = false;
                btnEditUser.Enabled = false;
                btnOpenURL.Enabled = false;
                btnSaveChanges.Enabled = false;
                btnSetExpirationDate.Enabled = false;
            }
            
        }

        /// <summary>
        /// Shows the same login dialog up to three times. OK means success, Cancel stops at once,
        /// and any other result counts as a failed attempt and shows the dialog again. Callers must
        /// call PopulateControls after a true result, because this method only sets the session
        /// buttons.
        /// </summary>
        private bool Login()
        {
            bool loggedIn = false;
            // Restarting the timer here means a successful login always begins a fresh idle
            // countdown; a failed one stops it again below.
            ResetIdleTimer();
            frmLogin lg = new frmLogin();
            int iAttempts = 0;
            DialogResult dr = DialogResult.Cancel;
            while (iAttempts < 3)
            {
                dr = lg.ShowDialog();
                if (dr == DialogResult.OK)
                {
                    loggedIn = true;
                    break;
                }
                else if (dr == DialogResult.Cancel)
                {
                    loggedIn = false;
                    break;
                }
                iAttempts++;
            }
            // The failed path does not change GlobalVariables.UserID; it only changes the window
            // state and stops the idle timer.
            if (!loggedIn)
            {
                txtCurrentUser.Text = "PLEASE LOG IN";
                _SelectedPasswordID = 0;
                idleTimer.Stop();
            }
            else
            {
                // Expiring passwords are checked on every successful login, including the ones
                // after an idle logout or a user change.
                CheckExpirations expirations = new CheckExpirations();
                expirations.CheckForExpiringPasswords();
                btnAddUser.Enabled = true;
                btnSettings.Enabled = true;
                btnBackup.Enabled = true;
                btnAddNewPassword.Enabled = true;
                btnEditUser.Enabled = true;
                btnDeleteUser.Enabled = true;
            }
            return loggedIn;
        }

        /// <summary>
        /// Updates the expiration date only when the chooser returns OK. A chosen value of 0 or
        /// less becomes NEVER. The value is saved only when Save is pressed.
        /// </summary>
        private void btnSetExpirationDate_Click(object sender, EventArgs e)
        {
            ResetIdleTimer();
            frmChooseDate dates = new frmChooseDate();
            DialogResult dr = dates.ShowDialog();
            if (dr == DialogResult.OK)
            {
                _ExpirationDateAsInt = dates.DateChosen;
                if (_ExpirationDateAsInt > 0)
                    _ExpirationDateAsString = CommonUtilities.FormatDate(_ExpirationDateAsInt.ToString());
                else
                {
                    _ExpirationDateAsString = "NEVER";
                }
                this.txtPasswordExpires.Text = _ExpirationDateAsString;
            }
        }

        /// <summary>
        /// Starts a new record: it requires a login, enforces the unregistered limit, then clears
        /// and unlocks the fields and leaves only Save, Cancel and Set Expiration Date on.
        /// </summary>
        private void btnAddNewPassword_Click(object sender, EventArgs e)
        {
            if (GlobalVariables.UserID == 0)
            {
                frmMessage msg = new frmMessage("PLEASE LOG IN TO ADD A PASSWORD", (int)DIALOGBUTTONS.OK);
                msg.ShowDialog();
            }
            else
            {
                if (!GlobalVariables.IsRegistered)
                {
                    // This count has no WHERE clause, so it covers the rows of all users; with 5
                    // or more rows in PVPasswords an unregistered copy blocks the add.
                    DataSet ds = PVDatabase.GetDataSet("how many", "Select * from PVPasswords");
                    if (ds != null && ds.Tables[0].Rows.Count >= 5)
                    {
                        frmMessage msg = new frmMessage("YOU MUST REGISTER THE SOFTWARE TO ADD MORE THAN 5 PASSWORDS", (int)DIALOGBUTTONS.OK);
                        msg.ShowDialog();
                        return;
                    }
                }
                ResetIdleTimer();
                ClearPasswordInfo();
                EnablePasswordControls(true);
                _IsAdding = true;
                _IsEditing = false;
                btnSaveChanges.Enabled = true;
                btnEditUser.Enabled = false;
                btnEdit.Enabled = false;
                btnDeletePassword.Enabled = false;
                btnSettings.Enabled = false;
                btnDeleteUser.Enabled = false;
                btnSetExpirationDate.Enabled = true;
                btnCancel.Enabled = true;
                btnAddUser.Enabled = false;
                btnAddNewPassword.Enabled = false;
                btnBackup.Enabled = false;
                // A new record defaults to never expiring until a date is chosen.
                _ExpirationDateAsInt = 0;
                txtPasswordExpires.Text = "NEVER";
                txtDescription.Focus();
            }
        }

        

        /// <summary>
        /// Writes the fields to PVPasswords and then rewrites the URL and note chunk rows for
        /// _SelectedPasswordID. User name, password and account number are stored as
        /// Security.EncryptTripleDES output, while the description is stored as typed with
        /// apostrophes doubled for the SQL literal.
        /// </summary>
        private void btnSaveChanges_Click(object sender, EventArgs e)
        {
            ResetIdleTimer();
            int groupID = 0;
            // If the selected item cannot be unboxed as _Group, for example when nothing is
            // selected, the exception is swallowed and the record is saved as PRIVATE (0).
            try
            {
                _Group g = (_Group)cbxGroup.SelectedItem;
                groupID = g.groupID;
            }
            catch (Exception)
            {
            }
            Security sec = new Security();
            StringBuilder sql = new StringBuilder();
            if (_IsEditing)
            {
                sql.Append("Update PVPasswords Set Description = '");
                sql.Append(txtDescription.Text.Replace("'", "''"));
                sql.Append("',UserName = '");
                sql.Append(sec.EncryptTripleDES(txtUserName.Text));
                sql.Append("',UserPWD = '");
                sql.Append(sec.EncryptTripleDES(txtPassword.Text));
                sql.Append("',AccountNumber = '");
                sql.Append(sec.EncryptTripleDES(txtAccountNumber.Text));
                sql.Append("',GroupID = ");
                sql.Append(groupID);
                sql.Append(",PasswordExpires = ");
                sql.Append(_ExpirationDateAsInt);
                sql.Append(" Where PasswordID = ");
                sql.Append(_SelectedPasswordID);
                PVDatabase.IssueNonQuery(sql.ToString());
                // The old URL and note rows are deleted because InsertURL and InsertNote below
                // always insert and never update.
                sql.Remove(0, sql.Length);
                sql.Append("Delete From PVURLS Where PasswordID = ");
                sql.Append(_SelectedPasswordID);
                PVDatabase.IssueNonQuery(sql.ToString());
                sql.Remove(0, sql.Length);
                sql.Append("Delete From PVNotes Where PasswordID = ");
                sql.Append(_SelectedPasswordID);
                PVDatabase.IssueNonQuery(sql.ToString());
            }
            else
            {
                sql.Append("Insert Into PVPasswords (UserID,Description,UserName,UserPWD,AccountNumber,GroupID,PasswordExpires) VALUES(");
                sql.Append(GlobalVariables.UserID);
                sql.Append(",'");
                sql.Append(txtDescription.Text.Replace("'", "''"));
                sql.Append("','");
                sql.Append(sec.EncryptTripleDES(txtUserName.Text));
                sql.Append("','");
                sql.Append(sec.EncryptTripleDES(txtPassword.Text));
                sql.Append("','");
                sql.Append(sec.EncryptTripleDES(txtAccountNumber.Text));
                sql.Append("',");
                sql.Append(groupID);
                sql.Append(",");
                sql.Append(_ExpirationDateAsInt);
                sql.Append(")");
                // Follow-up work runs only when IssueNonQuery reports more than zero.
                if (PVDatabase.IssueNonQuery(sql.ToString()) > 0)
                {
                    sql.Remove(0, sql.Length);
                    // The new row's ID is read back as this user's highest PasswordID.
                    sql.Append("Select * from PVPasswords Where UserID = ");
                    sql.Append(GlobalVariables.UserID);
                    sql.Append(" ORDER BY PasswordID DESC");
                    DataSet ds = PVDatabase.GetDataSet("new id", sql.ToString());
                    if (ds != null && ds.Tables[0].Rows.Count > 0)
                    {
                        _SelectedPasswordID = (int)ds.Tables[0].Rows[0]["PasswordID"];
                    }
                }
                else
                    return;
            }
            // The flags are cleared before the list reloads so re-enabling the list and
            // reselecting run outside edit mode.
            _IsAdding = _IsEditing = false;
            InsertURL();
            InsertNote();
            PopulatePasswords();
            lstPasswords.Enabled = true;
            // Selecting the saved item raises lstPasswords_SelectedIndexChanged, which reloads the
            // record from the database and locks the fields again.
            SetCurrentSelection();
            btnAddNewPassword.Enabled = true;
            btnCancel.Enabled = false;
            btnEdit.Enabled = true;
            btnAddUser.Enabled = true;
            btnSaveChanges.Enabled = false;
            btnEditUser.Enabled = true;
            btnSetExpirationDate.Enabled = false;
            btnDeletePassword.Enabled = true;
            btnDeleteUser.Enabled = true;
            btnSettings.Enabled = true;
            btnBackup.Enabled = true;


        }

        /// <summary>
        /// Unlocks the loaded record for editing; the fields keep their current values. Save then
        /// issues an UPDATE because _IsEditing is set.
        /// </summary>
        private void btnEdit_Click(object sender, EventArgs e)
        {
            if (_SelectedPasswordID == 0)
            {
                frmMessage msg = new frmMessage("YOU MUST SELECT A PASSWORD TO EDIT", (int)DIALOGBUTTONS.OK);
                msg.ShowDialog();
            }
            else
            {
                ResetIdleTimer();
                _IsEditing = true;
                btnAddNewPassword.Enabled = false;
                btnEdit.Enabled = false;
                btnCancel.Enabled = true;
                btnSaveChanges.Enabled = true;
                btnSetExpirationDate.Enabled = true;
                btnAddUser.Enabled = false;
                btnEditUser.Enabled = false;
                btnDeleteUser.Enabled = false;
                btnDeletePassword.Enabled = false;
                btnSettings.Enabled = false;
                btnBackup.Enabled = false;
                EnablePasswordControls(true);
            }
        }

        /// <summary>
        /// Throws away unsaved input by reloading from the database. PopulateControls rebuilds the
        /// list, SetCurrentSelection reselects _SelectedPasswordID (the earlier record when
        /// adding), and that selection refills the fields.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            _IsAdding = _IsEditing = false;
            ResetIdleTimer();
            btnAddNewPassword.Enabled = true;
            btnSaveChanges.Enabled = false;
            btnEdit.Enabled = true;
            btnSetExpirationDate.Enabled = false;
            btnCancel.Enabled = false;
            btnAddUser.Enabled = true;
            btnEditUser.Enabled = true;
            btnDeleteUser.Enabled = true;
            btnDeletePassword.Enabled = true;
            btnSettings.Enabled = true;
            btnBackup.Enabled = true;
            ClearPasswordInfo();
            PopulateControls();
            lstPasswords.Enabled = true;
            SetCurrentSelection();
            EnablePasswordControls(false);

        }

        /// <summary>
        /// Focuses the list and marks the item whose Tag equals _SelectedPasswordID. When no item
        /// matches, for example when the ID is 0, nothing is selected.
        /// </summary>
        private void SetCurrentSelection()
        {
            ListView.ListViewItemCollection items = lstPasswords.Items;
            if (items.Count > 0)
            {
                lstPasswords.Select();
                for (int i = 0; i < items.Count; i++)
                {
                    ListViewItem item = items[i];
                    if ((int)item.Tag == _SelectedPasswordID)
                    {
                        item.Selected = true;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Sets UserID to 0 while the add-user dialog is open. On OK the window is cleared and a
        /// fresh login is required; on any other result the previous UserID is put back.
        /// </summary>
        private void btnAddUser_Click(object sender, EventArgs e)
        {
            ResetIdleTimer();
            int userID = GlobalVariables.UserID;
            GlobalVariables.UserID = 0;
            frmAddUser au = new frmAddUser();
            DialogResult dr = au.ShowDialog();
            if (dr == DialogResult.OK)
            {
                ClearPasswordInfo();
                lstPasswords.Items.Clear();
                if (Login())
                {
                    PopulateControls();
                }
            }
            else
                GlobalVariables.UserID = userID;
        }

        /// <summary>
        /// Passes the URL text to Process.Start, which hands it to the shell. Any exception, such
        /// as for empty or unrecognised text, is shown in a message box instead of propagating.
        /// </summary>
        private void btnOpenURL_Click(object sender, EventArgs e)
        {
            ResetIdleTimer();
            try
            {
                System.Diagnostics.Process.Start(txtURL.Text);
            }
            catch (Exception ex)
            {
                frmMessage msg = new frmMessage(ex.Message, (int)DIALOGBUTTONS.OK);
                msg.ShowDialog();
            }
        }

        /// <summary>
        /// Stopping before starting restarts the countdown from zero, and the interval is
        /// recomputed in case IdleTimeout changed in Settings.
        /// </summary>
        private void ResetIdleTimer()
        {
            idleTimer.Stop();
            if (GlobalVariables.IdleTimeout > 0)
            {
                idleTimer.Interval = GlobalVariables.IdleTimeout * 60 * 1000;
                idleTimer.Start();
            }
        }

        /// <summary>
        /// Clears the window and always asks for a new login; the list is refilled only if the
        /// login succeeds.
        /// </summary>
        private void btnLogOut_Click(object sender, EventArgs e)
        {
            ClearPasswordInfo();
            lstPasswords.Items.Clear();
            if (Login())
            {
                PopulateControls();
            }
        }

        /// <summary>
        /// Stores the URL as rows of at most 250 characters, in order, under _SelectedPasswordID.
        /// e.g. 600 characters give rows of 250, 250 and 100, exactly 500 give two rows of 250, and
        /// an empty URL gives no row.
        /// </summary>
        private void InsertURL()
        {
            StringBuilder sql = new StringBuilder();
            string sUrl = txtURL.Text;
            string sHold = "";
            int iLength = sUrl.Length;
            while (iLength > 0)
            {
                sql.Remove(0, sql.Length);
                sql.Append("INSERT INTO PVURLS (PasswordID,URL) Values(");
                sql.Append(_SelectedPasswordID);
                sql.Append(",'");
                // A remainder shorter than 250 ends the loop. An exact 250 goes through the else
                // branch, which drops iLength to 0 and also ends it.
                if (sUrl.Length < 250)
                {
                    sHold = sUrl;
                    iLength = 0;
                }
                else
                {
                    sHold = sUrl.Substring(0, 250);
                    sUrl = sUrl.Substring(250);
                    iLength -= 250;
                }
                // Apostrophes are doubled after the split, so the stored chunk is still at most
                // 250 characters even if the SQL text is longer.
                sql.Append(sHold.Replace("'", "''"));
                sql.Append("')");
                PVDatabase.IssueNonQuery(sql.ToString());
            }
        }

        /// <summary>
        /// Same 250-character chunking as InsertURL, into PVNotes; e.g. a 260-character note
        /// becomes rows of 250 and 10.
        /// </summary>
        private void InsertNote()
        {
            StringBuilder sql = new StringBuilder();
            string sNote = txtNotes.Text;
            string sHold = "";
            int iLength = sNote.Length;
            while (iLength > 0)
            {
                sql.Remove(0, sql.Length);
                sql.Append("Insert Into PVNotes (PasswordID,Notes) Values(");
                sql.Append(_SelectedPasswordID);
                sql.Append(",'");
                if (sNote.Length < 250)
                {
                    sHold = sNote;
                    iLength = 0;
                }
                else
                {
                    sHold = sNote.Substring(0, 250);
                    sNote = sNote.Substring(250);
                    iLength -= 250;
                }
                sql.Append(sHold.Replace("'", "''"));
                sql.Append("')");
                PVDatabase.IssueNonQuery(sql.ToString());
            }
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        /// <summary>
        /// Always asks the user to log in again first. An admin then gets the user picker and the
        /// window is reloaded, while a non-admin gets frmAddUser and the window is reloaded only if
        /// it returns OK.
        /// </summary>
        private void btnEditUser_Click(object sender, EventArgs e)
        {
            ResetIdleTimer();
            frmMessage msg = new frmMessage("FOR SECURITY REASONS, YOU MUST LOG IN TO EDIT A USER", (int)DIALOGBUTTONS.OK);
            msg.ShowDialog();
            if (Login())
            {
                if (GlobalVariables.IsAdmin)
                {
                    frmSelectUser su = new frmSelectUser();
                    su.ShowDialog();
                    ClearPasswordInfo();
                    lstPasswords.Items.Clear();
                    PopulateControls();
                }
                else
                {
                    frmAddUser au = new frmAddUser();
                    if (au.ShowDialog() == DialogResult.OK)
                    {
                        ClearPasswordInfo();
                        lstPasswords.Items.Clear();
                        PopulateControls();
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the logged-in user and everything stored under that user's ID, then asks for a
        /// new login. An admin who is the only row with IsAdmin &lt;&gt; 0 is refused.
        /// </summary>
        private void btnDeleteUser_Click(object sender, EventArgs e)
        {
            if (GlobalVariables.UserID == 0)
            {
                frmMessage msg = new frmMessage("YOU MUST LOG IN TO DELETE A USER", (int)DIALOGBUTTONS.OK);
                msg.ShowDialog();
                return;
            }
            if (GlobalVariables.IsAdmin)
            {
                DataSet ds = PVDatabase.GetDataSet("how many admins", "Select * from PVUsers Where IsAdmin <> 0");
                if (ds != null && ds.Tables[0].Rows.Count <= 1)
                {
                    frmMessage msg = new frmMessage("THIS IS THE ONLY ADMIN, YOU MUST ASSIGN ANOTHER USER AS AN ADMIN BEFORE DELETING THIS USER", (int)DIALOGBUTTONS.OK);
                    msg.ShowDialog();
                    return;
                }
            }
            string message = "ARE YOU SURE YOU WANT TO DELETE USER ";
            message += txtCurrentUser.Text;
            message += " THIS ACTION IS NOT REVERSIBLE?";
            frmMessage confirm = new frmMessage(message, (int)DIALOGBUTTONS.OK_AND_CANCEL);
            if (confirm.ShowDialog() == DialogResult.OK)
            {
                // URL and note rows are removed first because they are found through a subquery on
                // PVPasswords, which returns nothing once the passwords are deleted. These calls
                // use the parameterised overload with ? for the user ID.
                PVDatabase.IssueNonQuery("Delete From PVURLS Where PasswordID IN (Select PasswordID From PVPasswords Where UserID = ?)", GlobalVariables.UserID);
                PVDatabase.IssueNonQuery("Delete From PVNotes Where PasswordID IN (Select PasswordID From PVPasswords Where UserID = ?)", GlobalVariables.UserID);
                PVDatabase.IssueNonQuery("Delete From UserGroupIDs Where UserID = ?", GlobalVariables.UserID);
                StringBuilder sql = new StringBuilder("Delete From PVPasswords Where UserID = ");
                sql.Append(GlobalVariables.UserID);
                PVDatabase.IssueNonQuery(sql.ToString());
                sql.Remove(0, sql.Length);
                sql.Append("Delete from PVUsers Where UserID = ");
                sql.Append(GlobalVariables.UserID);
                PVDatabase.IssueNonQuery(sql.ToString());
                ClearPasswordInfo();
                EnablePasswordControls(false);
                // The session is cleared so the deleted ID is not used again if the following
                // login is cancelled.
                GlobalVariables.UserID = 0;
                GlobalVariables.IsAdmin = false;
                if (Login())
                {
                    PopulateControls();
                }
            }
        }

        /// <summary>
        /// After confirmation, deletes the selected record's URL and note rows before the password
        /// row, then clears the fields and reloads the list with nothing selected.
        /// </summary>
        private void btnDeletePassword_Click(object sender, EventArgs e)
        {
            if (_SelectedPasswordID == 0)
            {
                frmMessage msg = new frmMessage("YOU MUST SELECT A PASSWORD TO BE DELETED", (int)DIALOGBUTTONS.OK);
                msg.ShowDialog();
                return;
            }
            string message = "ARE YOU SURE YOU WANT TO DELETE THE CURRENT PASSWORD? ";
            frmMessage confirm = new frmMessage(message, (int)DIALOGBUTTONS.OK_AND_CANCEL);
            if (confirm.ShowDialog() == DialogResult.OK)
            {
                StringBuilder sql = new StringBuilder("Delete From PVURLS Where PasswordID = ");
                sql.Append(_SelectedPasswordID);
                PVDatabase.IssueNonQuery(sql.ToString());
                sql.Remove(0, sql.Length);
                sql.Append("Delete From PVNotes Where PasswordID = ");
                sql.Append(_SelectedPasswordID);
                PVDatabase.IssueNonQuery(sql.ToString());
                sql.Remove(0, sql.Length);
                sql.Append("Delete From PVPasswords Where PasswordID = ");
                sql.Append(_SelectedPasswordID);
                PVDatabase.IssueNonQuery(sql.ToString());
                _SelectedPasswordID = 0;
                btnEdit.Enabled = false;
                btnDeletePassword.Enabled = false;
                ClearPasswordInfo();
                PopulatePasswords();
            }
        }

        private void btnSettings_Click(object sender, EventArgs e)
        {
            // The idle timer is stopped while Settings is open so the user is not logged out
            // mid-dialog, and it is restarted only if a timeout is still set.
            idleTimer.Stop();
            frmSettings settings = new frmSettings();
            settings.ShowDialog();
            if (GlobalVariables.IdleTimeout > 0)
                ResetIdleTimer();
            // Groups are reloaded because Settings can change them. PopulateGroups resets the
            // combo to PRIVATE, so a selected record is loaded again to restore its group.
            PopulateGroups();
            if (lstPasswords.SelectedItems.Count > 0)
                PopulatePasswordControls();
        }

        /// <summary>
        /// Only opens the backup settings dialog; the idle timer is neither reset nor stopped.
        /// </summary>
        private void btnBackup_Click(object sender, EventArgs e)
        {
            frmBackupSettings backup = new frmBackupSettings();
            backup.ShowDialog();
        }

        /// <summary>
        /// Lets only admins or the password's owner change its group. It does nothing while adding,
        /// for admins or for the owner; for anyone else in edit mode it restores
        /// _OriginalGroupIndex and warns. Outside edit mode, such as when code sets the index while
        /// loading, nothing happens.
        /// </summary>
        private void cbxGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_IsAdding)
                return;
            if (GlobalVariables.IsAdmin)
                return;
            StringBuilder sql = new StringBuilder("Select * from PVPasswords Where PasswordID = ");
            sql.Append(_SelectedPasswordID);
            sql.Append(" AND UserID = ");
            sql.Append(GlobalVariables.UserID);
            DataSet ds = PVDatabase.GetDataSet("has ownership", sql.ToString());
            if (ds != null && ds.Tables[0].Rows.Count > 0)
                return;
            if (_IsEditing)
            {
                cbxGroup.SelectedIndex = _OriginalGroupIndex;
                frmMessage msg = new frmMessage("YOU MUST EITHER OWN THIS PASSWORD OR BE AN ADMINISTRATOR TO CHANGE THE GROUP", (int)DIALOGBUTTONS.OK);
                msg.ShowDialog();
            }

        }

        /// <summary>
        /// Shows the user name when it is masked and masks it when it is shown; '\0' turns the mask
        /// off and '*' turns it on.
        /// </summary>
        private void btnHideShowUserName_Click(object sender, EventArgs e)
        {
            if (_IsShowingUserName)
            {
                txtUserName.PasswordChar = '*';
                btnHideShowUserName.Text = "SHOW";
            }
            else
            {
                txtUserName.PasswordChar = '\0';
                btnHideShowUserName.Text = "HIDE";
            }
            _IsShowingUserName = !_IsShowingUserName;

        }

        /// <summary>
        /// Same toggle as the user name, for the password field.
        /// </summary>
        private void btnHideShowPWD_Click(object sender, EventArgs e)
        {
            if (_IsShowingPassword)
            {
                txtPassword.PasswordChar = '*';
                btnHideShowPWD.Text = "SHOW";
            }
            else
            {
                txtPassword.PasswordChar = '\0';
                btnHideShowPWD.Text = "HIDE";
            }
            _IsShowingPassword = !_IsShowingPassword;
        }

        /// <summary>
        /// Same toggle as the user name, for the account number field.
        /// </summary>
        private void btnHideShowAcctNumber_Click(object sender, EventArgs e)
        {
            if (_IsShowingAcctNumber)
            {
                txtAccountNumber.PasswordChar = '*';
                btnHideShowAcctNumber.Text = "SHOW";
            }
            else
            {
                txtAccountNumber.PasswordChar = '\0';
                btnHideShowAcctNumber.Text = "HIDE";
            }
            _IsShowingAcctNumber = !_IsShowingAcctNumber;
        }

    }
}

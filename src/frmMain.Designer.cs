namespace PasswordVault
{
    partial class frmMain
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.lblCurrentUser = new System.Windows.Forms.Label();
            this.txtCurrentUser = new System.Windows.Forms.TextBox();
            this.lblDescription = new System.Windows.Forms.Label();
            this.grpbxPasswordInfo = new System.Windows.Forms.GroupBox();
            this.lblGroup = new System.Windows.Forms.Label();
            this.cbxGroup = new System.Windows.Forms.ComboBox();
            this.txtAccountNumber = new System.Windows.Forms.TextBox();
            this.lblAccountNumber = new System.Windows.Forms.Label();
            this.btnOpenURL = new System.Windows.Forms.Button();
            this.btnSetExpirationDate = new System.Windows.Forms.Button();
            this.txtNotes = new System.Windows.Forms.TextBox();
            this.txtPasswordExpires = new System.Windows.Forms.TextBox();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.txtURL = new System.Windows.Forms.TextBox();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.lblPasswordExpires = new System.Windows.Forms.Label();
            this.lblURL = new System.Windows.Forms.Label();
            this.lblPassword = new System.Windows.Forms.Label();
            this.lblUserName = new System.Windows.Forms.Label();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.lstPasswords = new System.Windows.Forms.ListView();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btnBackup = new System.Windows.Forms.Button();
            this.btnSettings = new System.Windows.Forms.Button();
            this.btnAddNewPassword = new System.Windows.Forms.Button();
            this.btnSaveChanges = new System.Windows.Forms.Button();
            this.btnEdit = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.btnLogOut = new System.Windows.Forms.Button();
            this.btnAddUser = new System.Windows.Forms.Button();
            this.btnEditUser = new System.Windows.Forms.Button();
            this.btnDeleteUser = new System.Windows.Forms.Button();
            this.btnDeletePassword = new System.Windows.Forms.Button();
            this.btnHideShowUserName = new System.Windows.Forms.Button();
            this.btnHideShowPWD = new System.Windows.Forms.Button();
            this.btnHideShowAcctNumber = new System.Windows.Forms.Button();
            this.grpbxPasswordInfo.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblCurrentUser
            // 
            this.lblCurrentUser.Location = new System.Drawing.Point(165, 7);
            this.lblCurrentUser.Name = "lblCurrentUser";
            this.lblCurrentUser.Size = new System.Drawing.Size(294, 29);
            this.lblCurrentUser.TabIndex = 0;
            this.lblCurrentUser.Text = "CURRENT USER";
            this.lblCurrentUser.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txtCurrentUser
            // 
            this.txtCurrentUser.BackColor = System.Drawing.Color.Wheat;
            this.txtCurrentUser.Location = new System.Drawing.Point(165, 36);
            this.txtCurrentUser.Name = "txtCurrentUser";
            this.txtCurrentUser.ReadOnly = true;
            this.txtCurrentUser.Size = new System.Drawing.Size(294, 22);
            this.txtCurrentUser.TabIndex = 0;
            this.txtCurrentUser.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lblDescription
            // 
            this.lblDescription.Location = new System.Drawing.Point(57, 16);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(400, 20);
            this.lblDescription.TabIndex = 2;
            this.lblDescription.Text = "DESCRIPTION";
            this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // grpbxPasswordInfo
            // 
            this.grpbxPasswordInfo.Controls.Add(this.btnHideShowAcctNumber);
            this.grpbxPasswordInfo.Controls.Add(this.btnHideShowPWD);
            this.grpbxPasswordInfo.Controls.Add(this.btnHideShowUserName);
            this.grpbxPasswordInfo.Controls.Add(this.lblGroup);
            this.grpbxPasswordInfo.Controls.Add(this.cbxGroup);
            this.grpbxPasswordInfo.Controls.Add(this.txtAccountNumber);
            this.grpbxPasswordInfo.Controls.Add(this.lblAccountNumber);
            this.grpbxPasswordInfo.Controls.Add(this.btnOpenURL);
            this.grpbxPasswordInfo.Controls.Add(this.btnSetExpirationDate);
            this.grpbxPasswordInfo.Controls.Add(this.txtNotes);
            this.grpbxPasswordInfo.Controls.Add(this.txtPasswordExpires);
            this.grpbxPasswordInfo.Controls.Add(this.txtPassword);
            this.grpbxPasswordInfo.Controls.Add(this.txtUserName);
            this.grpbxPasswordInfo.Controls.Add(this.txtURL);
            this.grpbxPasswordInfo.Controls.Add(this.txtDescription);
            this.grpbxPasswordInfo.Controls.Add(this.lblPasswordExpires);
            this.grpbxPasswordInfo.Controls.Add(this.lblURL);
            this.grpbxPasswordInfo.Controls.Add(this.lblPassword);
            this.grpbxPasswordInfo.Controls.Add(this.lblUserName);
            this.grpbxPasswordInfo.Controls.Add(this.lblDescription);
            this.grpbxPasswordInfo.Location = new System.Drawing.Point(78, 65);
            this.grpbxPasswordInfo.Name = "grpbxPasswordInfo";
            this.grpbxPasswordInfo.Size = new System.Drawing.Size(515, 410);
            this.grpbxPasswordInfo.TabIndex = 3;
            this.grpbxPasswordInfo.TabStop = false;
            this.grpbxPasswordInfo.Text = "PASSWORD INFORMATION";
            // 
            // lblGroup
            // 
            this.lblGroup.Location = new System.Drawing.Point(275, 179);
            this.lblGroup.Name = "lblGroup";
            this.lblGroup.Size = new System.Drawing.Size(162, 20);
            this.lblGroup.TabIndex = 11;
            this.lblGroup.Text = "GROUP";
            this.lblGroup.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cbxGroup
            // 
            this.cbxGroup.FormattingEnabled = true;
            this.cbxGroup.Location = new System.Drawing.Point(252, 203);
            this.cbxGroup.Name = "cbxGroup";
            this.cbxGroup.Size = new System.Drawing.Size(223, 24);
            this.cbxGroup.TabIndex = 6;
            this.cbxGroup.SelectedIndexChanged += new System.EventHandler(this.cbxGroup_SelectedIndexChanged);
            // 
            // txtAccountNumber
            // 
            this.txtAccountNumber.BackColor = System.Drawing.Color.White;
            this.txtAccountNumber.Location = new System.Drawing.Point(48, 205);
            this.txtAccountNumber.MaxLength = 123;
            this.txtAccountNumber.Name = "txtAccountNumber";
            this.txtAccountNumber.Size = new System.Drawing.Size(196, 22);
            this.txtAccountNumber.TabIndex = 5;
            this.txtAccountNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lblAccountNumber
            // 
            this.lblAccountNumber.Location = new System.Drawing.Point(45, 180);
            this.lblAccountNumber.Name = "lblAccountNumber";
            this.lblAccountNumber.Size = new System.Drawing.Size(123, 20);
            this.lblAccountNumber.TabIndex = 9;
            this.lblAccountNumber.Text = "ACCT NUMBER";
            this.lblAccountNumber.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnOpenURL
            // 
            this.btnOpenURL.Location = new System.Drawing.Point(416, 121);
            this.btnOpenURL.Name = "btnOpenURL";
            this.btnOpenURL.Size = new System.Drawing.Size(63, 26);
            this.btnOpenURL.TabIndex = 4;
            this.btnOpenURL.Text = "GO TO";
            this.btnOpenURL.UseVisualStyleBackColor = true;
            this.btnOpenURL.Click += new System.EventHandler(this.btnOpenURL_Click);
            // 
            // btnSetExpirationDate
            // 
            this.btnSetExpirationDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSetExpirationDate.Location = new System.Drawing.Point(359, 235);
            this.btnSetExpirationDate.Name = "btnSetExpirationDate";
            this.btnSetExpirationDate.Size = new System.Drawing.Size(118, 48);
            this.btnSetExpirationDate.TabIndex = 8;
            this.btnSetExpirationDate.Text = "SET EXPIRATION DATE";
            this.btnSetExpirationDate.UseVisualStyleBackColor = true;
            this.btnSetExpirationDate.Click += new System.EventHandler(this.btnSetExpirationDate_Click);
            // 
            // txtNotes
            // 
            this.txtNotes.BackColor = System.Drawing.Color.White;
            this.txtNotes.Location = new System.Drawing.Point(46, 298);
            this.txtNotes.Multiline = true;
            this.txtNotes.Name = "txtNotes";
            this.txtNotes.Size = new System.Drawing.Size(432, 104);
            this.txtNotes.TabIndex = 9;
            // 
            // txtPasswordExpires
            // 
            this.txtPasswordExpires.BackColor = System.Drawing.Color.White;
            this.txtPasswordExpires.Location = new System.Drawing.Point(226, 250);
            this.txtPasswordExpires.Name = "txtPasswordExpires";
            this.txtPasswordExpires.ReadOnly = true;
            this.txtPasswordExpires.Size = new System.Drawing.Size(123, 22);
            this.txtPasswordExpires.TabIndex = 7;
            this.txtPasswordExpires.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // txtPassword
            // 
            this.txtPassword.BackColor = System.Drawing.Color.White;
            this.txtPassword.Location = new System.Drawing.Point(273, 94);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new System.Drawing.Size(206, 22);
            this.txtPassword.TabIndex = 2;
            // 
            // txtUserName
            // 
            this.txtUserName.BackColor = System.Drawing.Color.White;
            this.txtUserName.Location = new System.Drawing.Point(46, 94);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(206, 22);
            this.txtUserName.TabIndex = 1;
            // 
            // txtURL
            // 
            this.txtURL.BackColor = System.Drawing.Color.White;
            this.txtURL.Location = new System.Drawing.Point(46, 149);
            this.txtURL.Name = "txtURL";
            this.txtURL.Size = new System.Drawing.Size(434, 22);
            this.txtURL.TabIndex = 3;
            // 
            // txtDescription
            // 
            this.txtDescription.BackColor = System.Drawing.Color.White;
            this.txtDescription.Location = new System.Drawing.Point(40, 40);
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new System.Drawing.Size(435, 22);
            this.txtDescription.TabIndex = 0;
            this.txtDescription.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lblPasswordExpires
            // 
            this.lblPasswordExpires.Location = new System.Drawing.Point(48, 250);
            this.lblPasswordExpires.Name = "lblPasswordExpires";
            this.lblPasswordExpires.Size = new System.Drawing.Size(179, 23);
            this.lblPasswordExpires.TabIndex = 6;
            this.lblPasswordExpires.Text = "PASSWORD EXPIRES";
            this.lblPasswordExpires.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblURL
            // 
            this.lblURL.Location = new System.Drawing.Point(48, 123);
            this.lblURL.Name = "lblURL";
            this.lblURL.Size = new System.Drawing.Size(259, 20);
            this.lblURL.TabIndex = 5;
            this.lblURL.Text = "WEB SITE (URL)";
            this.lblURL.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblPassword
            // 
            this.lblPassword.Location = new System.Drawing.Point(284, 69);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(123, 20);
            this.lblPassword.TabIndex = 4;
            this.lblPassword.Text = "PASSWORD";
            this.lblPassword.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblUserName
            // 
            this.lblUserName.Location = new System.Drawing.Point(51, 69);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(116, 20);
            this.lblUserName.TabIndex = 3;
            this.lblUserName.Text = "USER NAME";
            this.lblUserName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.lstPasswords);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainer1.Panel2.Controls.Add(this.tableLayoutPanel1);
            this.splitContainer1.Panel2.Controls.Add(this.lblCurrentUser);
            this.splitContainer1.Panel2.Controls.Add(this.grpbxPasswordInfo);
            this.splitContainer1.Panel2.Controls.Add(this.txtCurrentUser);
            this.splitContainer1.Size = new System.Drawing.Size(955, 707);
            this.splitContainer1.SplitterDistance = 273;
            this.splitContainer1.TabIndex = 4;
            // 
            // lstPasswords
            // 
            this.lstPasswords.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstPasswords.Location = new System.Drawing.Point(0, 0);
            this.lstPasswords.MultiSelect = false;
            this.lstPasswords.Name = "lstPasswords";
            this.lstPasswords.Size = new System.Drawing.Size(273, 707);
            this.lstPasswords.TabIndex = 0;
            this.lstPasswords.UseCompatibleStateImageBehavior = false;
            this.lstPasswords.View = System.Windows.Forms.View.List;
            this.lstPasswords.ItemMouseHover += new System.Windows.Forms.ListViewItemMouseHoverEventHandler(this.lstPasswords_ItemMouseHover);
            this.lstPasswords.SelectedIndexChanged += new System.EventHandler(this.lstPasswords_SelectedIndexChanged);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.Controls.Add(this.btnBackup, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.btnSettings, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.btnAddNewPassword, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnSaveChanges, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnEdit, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnCancel, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnExit, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.btnLogOut, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.btnAddUser, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnEditUser, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnDeleteUser, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnDeletePassword, 3, 1);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(81, 481);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(511, 214);
            this.tableLayoutPanel1.TabIndex = 4;
            // 
            // btnBackup
            // 
            this.btnBackup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnBackup.Location = new System.Drawing.Point(130, 145);
            this.btnBackup.Name = "btnBackup";
            this.btnBackup.Size = new System.Drawing.Size(121, 66);
            this.btnBackup.TabIndex = 9;
            this.btnBackup.Text = "BACK UP SETTINGS";
            this.btnBackup.UseVisualStyleBackColor = true;
            this.btnBackup.Click += new System.EventHandler(this.btnBackup_Click);
            // 
            // btnSettings
            // 
            this.btnSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnSettings.Location = new System.Drawing.Point(3, 145);
            this.btnSettings.Name = "btnSettings";
            this.btnSettings.Size = new System.Drawing.Size(121, 66);
            this.btnSettings.TabIndex = 8;
            this.btnSettings.Text = "SETTINGS";
            this.btnSettings.UseVisualStyleBackColor = true;
            this.btnSettings.Click += new System.EventHandler(this.btnSettings_Click);
            // 
            // btnAddNewPassword
            // 
            this.btnAddNewPassword.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnAddNewPassword.Location = new System.Drawing.Point(3, 3);
            this.btnAddNewPassword.Name = "btnAddNewPassword";
            this.btnAddNewPassword.Size = new System.Drawing.Size(121, 65);
            this.btnAddNewPassword.TabIndex = 0;
            this.btnAddNewPassword.Text = "ADD NEW PASSWORD";
            this.btnAddNewPassword.UseVisualStyleBackColor = true;
            this.btnAddNewPassword.Click += new System.EventHandler(this.btnAddNewPassword_Click);
            // 
            // btnSaveChanges
            // 
            this.btnSaveChanges.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnSaveChanges.Location = new System.Drawing.Point(257, 3);
            this.btnSaveChanges.Name = "btnSaveChanges";
            this.btnSaveChanges.Size = new System.Drawing.Size(121, 65);
            this.btnSaveChanges.TabIndex = 2;
            this.btnSaveChanges.Text = "SAVE CHANGES";
            this.btnSaveChanges.UseVisualStyleBackColor = true;
            this.btnSaveChanges.Click += new System.EventHandler(this.btnSaveChanges_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnEdit.Location = new System.Drawing.Point(130, 3);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(121, 65);
            this.btnEdit.TabIndex = 1;
            this.btnEdit.Text = "EDIT PASSWORD";
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnCancel.Location = new System.Drawing.Point(384, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(124, 65);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "CANCEL";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnExit
            // 
            this.btnExit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnExit.Location = new System.Drawing.Point(384, 145);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(124, 66);
            this.btnExit.TabIndex = 11;
            this.btnExit.Text = "EXIT";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnLogOut
            // 
            this.btnLogOut.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnLogOut.Location = new System.Drawing.Point(257, 145);
            this.btnLogOut.Name = "btnLogOut";
            this.btnLogOut.Size = new System.Drawing.Size(121, 66);
            this.btnLogOut.TabIndex = 10;
            this.btnLogOut.Text = "LOG IN / OUT";
            this.btnLogOut.UseVisualStyleBackColor = true;
            this.btnLogOut.Click += new System.EventHandler(this.btnLogOut_Click);
            // 
            // btnAddUser
            // 
            this.btnAddUser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnAddUser.Location = new System.Drawing.Point(3, 74);
            this.btnAddUser.Name = "btnAddUser";
            this.btnAddUser.Size = new System.Drawing.Size(121, 65);
            this.btnAddUser.TabIndex = 4;
            this.btnAddUser.Text = "ADD USER";
            this.btnAddUser.UseVisualStyleBackColor = true;
            this.btnAddUser.Click += new System.EventHandler(this.btnAddUser_Click);
            // 
            // btnEditUser
            // 
            this.btnEditUser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnEditUser.Location = new System.Drawing.Point(130, 74);
            this.btnEditUser.Name = "btnEditUser";
            this.btnEditUser.Size = new System.Drawing.Size(121, 65);
            this.btnEditUser.TabIndex = 5;
            this.btnEditUser.Text = "EDIT USER";
            this.btnEditUser.UseVisualStyleBackColor = true;
            this.btnEditUser.Click += new System.EventHandler(this.btnEditUser_Click);
            // 
            // btnDeleteUser
            // 
            this.btnDeleteUser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnDeleteUser.Location = new System.Drawing.Point(257, 74);
            this.btnDeleteUser.Name = "btnDeleteUser";
            this.btnDeleteUser.Size = new System.Drawing.Size(121, 65);
            this.btnDeleteUser.TabIndex = 6;
            this.btnDeleteUser.Text = "DELETE USER";
            this.btnDeleteUser.UseVisualStyleBackColor = true;
            this.btnDeleteUser.Click += new System.EventHandler(this.btnDeleteUser_Click);
            // 
            // btnDeletePassword
            // 
            this.btnDeletePassword.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnDeletePassword.Location = new System.Drawing.Point(384, 74);
            this.btnDeletePassword.Name = "btnDeletePassword";
            this.btnDeletePassword.Size = new System.Drawing.Size(124, 65);
            this.btnDeletePassword.TabIndex = 7;
            this.btnDeletePassword.Text = "DELETE PASSWORD";
            this.btnDeletePassword.UseVisualStyleBackColor = true;
            this.btnDeletePassword.Click += new System.EventHandler(this.btnDeletePassword_Click);
            // 
            // btnHideShowUserName
            // 
            this.btnHideShowUserName.Location = new System.Drawing.Point(178, 66);
            this.btnHideShowUserName.Name = "btnHideShowUserName";
            this.btnHideShowUserName.Size = new System.Drawing.Size(75, 27);
            this.btnHideShowUserName.TabIndex = 12;
            this.btnHideShowUserName.Text = "HIDE";
            this.btnHideShowUserName.UseVisualStyleBackColor = true;
            this.btnHideShowUserName.Click += new System.EventHandler(this.btnHideShowUserName_Click);
            // 
            // btnHideShowPWD
            // 
            this.btnHideShowPWD.Location = new System.Drawing.Point(405, 66);
            this.btnHideShowPWD.Name = "btnHideShowPWD";
            this.btnHideShowPWD.Size = new System.Drawing.Size(75, 27);
            this.btnHideShowPWD.TabIndex = 13;
            this.btnHideShowPWD.Text = "HIDE";
            this.btnHideShowPWD.UseVisualStyleBackColor = true;
            this.btnHideShowPWD.Click += new System.EventHandler(this.btnHideShowPWD_Click);
            // 
            // btnHideShowAcctNumber
            // 
            this.btnHideShowAcctNumber.Location = new System.Drawing.Point(170, 175);
            this.btnHideShowAcctNumber.Name = "btnHideShowAcctNumber";
            this.btnHideShowAcctNumber.Size = new System.Drawing.Size(75, 27);
            this.btnHideShowAcctNumber.TabIndex = 14;
            this.btnHideShowAcctNumber.Text = "HIDE";
            this.btnHideShowAcctNumber.UseVisualStyleBackColor = true;
            this.btnHideShowAcctNumber.Click += new System.EventHandler(this.btnHideShowAcctNumber_Click);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(955, 707);
            this.Controls.Add(this.splitContainer1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Password Vault";
            this.grpbxPasswordInfo.ResumeLayout(false);
            this.grpbxPasswordInfo.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Label lblCurrentUser;
        private System.Windows.Forms.TextBox txtCurrentUser;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.GroupBox grpbxPasswordInfo;
        private System.Windows.Forms.Label lblUserName;
        private System.Windows.Forms.TextBox txtPasswordExpires;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.TextBox txtUserName;
        private System.Windows.Forms.TextBox txtURL;
        private System.Windows.Forms.TextBox txtDescription;
        private System.Windows.Forms.Label lblPasswordExpires;
        private System.Windows.Forms.Label lblURL;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox txtNotes;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.ListView lstPasswords;
        private System.Windows.Forms.Button btnSetExpirationDate;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button btnAddNewPassword;
        private System.Windows.Forms.Button btnSaveChanges;
        private System.Windows.Forms.Button btnEdit;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnAddUser;
        private System.Windows.Forms.Button btnOpenURL;
        private System.Windows.Forms.Button btnLogOut;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Button btnEditUser;
        private System.Windows.Forms.Button btnDeleteUser;
        private System.Windows.Forms.Button btnDeletePassword;
        private System.Windows.Forms.Button btnSettings;
        private System.Windows.Forms.Button btnBackup;
        private System.Windows.Forms.TextBox txtAccountNumber;
        private System.Windows.Forms.Label lblAccountNumber;
        private System.Windows.Forms.Label lblGroup;
        private System.Windows.Forms.ComboBox cbxGroup;
        private System.Windows.Forms.Button btnHideShowUserName;
        private System.Windows.Forms.Button btnHideShowAcctNumber;
        private System.Windows.Forms.Button btnHideShowPWD;
    }
}

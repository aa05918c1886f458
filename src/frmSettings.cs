/*
 * Edits the shared idle timeout and, for administrators, the table that links users to groups.
 * Users come from frmSelectUser.PopulateUsers and groups from PVGroups; selecting a user reruns
 * CheckUserGroups, which sets the check boxes from UserGroupIDs. Every box a user checks or
 * unchecks is written straight to the database by the ItemCheck handler, so memberships need no
 * save step, and the Save button stores only the timeout. The _IsLoading flag tells checks made by
 * code apart from clicks, so loading does not write rows back.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace PasswordVault
{
    /// <summary>
    /// Idle log-off time for everyone; groups and their members for administrators.
    /// </summary>
    public class frmSettings : System.Windows.Forms.Form
    {
        /// <summary>
        /// List item that pairs a group ID with the name the CheckedListBox displays through
        /// ToString.
        /// </summary>
        private struct _Group
        {
            public int groupID;
            public string groupName;
            public override string ToString()
            {
                return groupName;
            }
        }

        private System.Windows.Forms.Label lblIdleTimeout;
        private System.Windows.Forms.NumericUpDown numIdleTimeout;
        private System.Windows.Forms.Label lblEnterZero;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Label lblUsers;
        private System.Windows.Forms.ListBox lstUsers;
        private System.Windows.Forms.Label lblGroups;
        private System.Windows.Forms.CheckedListBox clbGroups;
        private System.Windows.Forms.TextBox txtGroupName;
        private System.Windows.Forms.Button btnAddGroup;
        private System.Windows.Forms.Button btnDone;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// True while CheckUserGroups sets the boxes. ItemCheck fires for changes made by code as
        /// well as by clicks, and without this flag each reload would insert or delete rows.
        /// </summary>
        private bool _IsLoading = false;

        public frmSettings()
        {
            InitializeComponent();

            numIdleTimeout.Value = GlobalVariables.IdleTimeout;
            frmSelectUser.PopulateUsers(lstUsers);
            PopulateGroups();

            // Non-administrators can change only the timeout; the user and group controls stay
            // visible but disabled.
            bool isAdmin = GlobalVariables.IsAdmin;
            lstUsers.Enabled = isAdmin;
            clbGroups.Enabled = isAdmin;
            txtGroupName.Enabled = isAdmin;
            btnAddGroup.Enabled = isAdmin;
        }

        private void PopulateGroups()
        {
            clbGroups.Items.Clear();
            DataSet ds = PVDatabase.GetDataSet("groups", "Select * from PVGroups ORDER BY GroupName");
            if (ds != null)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    _Group g;
                    g.groupID = (int)ds.Tables[0].Rows[i]["GroupID"];
                    g.groupName = ds.Tables[0].Rows[i]["GroupName"].ToString();
                    clbGroups.Items.Add(g);
                }
            }
            // Rebuilding the items drops their check states, so memberships are reapplied. On the
            // first call from the constructor no user is selected yet, so every box stays clear.
            CheckUserGroups();
        }

        /// <summary>
        /// Checks the groups that the chosen user belongs to.
        /// </summary>
        private void CheckUserGroups()
        {
            _IsLoading = true;
            for (int i = 0; i < clbGroups.Items.Count; i++)
            {
                // Cleared first so the groups of the previously selected user do not stay checked.
                clbGroups.SetItemChecked(i, false);
            }
            if (lstUsers.SelectedItem != null)
            {
                int userID = ((frmSelectUser._User)lstUsers.SelectedItem).userID;
                DataSet ds = PVDatabase.GetDataSet("user groups", "Select * from UserGroupIDs Where UserID = ?", userID);
                // For each membership row, the inner loop checks the item whose groupID matches.
                // For example, rows with GroupID 3 and 7 check the items with IDs 3 and 7, and a
                // row whose group has no item is ignored.
                for (int j = 0; ds != null && j < ds.Tables[0].Rows.Count; j++)
                {
                    for (int i = 0; i < clbGroups.Items.Count; i++)
                    {
                        if (((_Group)clbGroups.Items[i]).groupID == (int)ds.Tables[0].Rows[j]["GroupID"])
                            clbGroups.SetItemChecked(i, true);
                    }
                }
            }
            _IsLoading = false;
        }

        private void lstUsers_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            CheckUserGroups();
        }

        private void clbGroups_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (_IsLoading)
                return;
            if (lstUsers.SelectedItem == null)
            {
                // With no user selected there is nobody to assign, so the click is undone by
                // keeping the current state.
                e.NewValue = e.CurrentValue;
                return;
            }
            int userID = ((frmSelectUser._User)lstUsers.SelectedItem).userID;
            int groupID = ((_Group)clbGroups.Items[e.Index]).groupID;
            // NewValue is the state the box is about to take, so Checked inserts the user/group
            // pair and any other state deletes it.
            if (e.NewValue == CheckState.Checked)
                PVDatabase.IssueNonQuery("Insert Into UserGroupIDs (UserID,GroupID) Values(?,?)", userID, groupID);
            else
                PVDatabase.IssueNonQuery("Delete From UserGroupIDs Where UserID = ? AND GroupID = ?", userID, groupID);
        }

        private void btnAddGroup_Click(object sender, System.EventArgs e)
        {
            // A name made only of spaces trims to nothing and is rejected like an empty one.
            if (txtGroupName.Text.Trim().Length < 1)
            {
                frmMessage frm = new frmMessage("GROUP NAME IS REQUIRED", FormButtons.OK);
                frm.ShowDialog();
                return;
            }
            // Stored trimmed, so "  Sales " is saved as "Sales".
            PVDatabase.IssueNonQuery("Insert Into PVGroups (GroupName) Values(?)", txtGroupName.Text.Trim());
            txtGroupName.Text = "";
            // Reloaded so the new group appears in sorted order and the selected user's checks are
            // restored.
            PopulateGroups();
        }

        private void btnSave_Click(object sender, System.EventArgs e)
        {
            // Zero means no automatic log-off, as the label on the form says.
            int idleTimeout = (int)numIdleTimeout.Value;
            // The Update has no Where clause, so it applies to all PVSettings rows. Only a
            // positive result updates the in-memory GlobalVariables.IdleTimeout and reports
            // success.
            if (PVDatabase.IssueNonQuery("Update PVSettings Set IdleTimeout = ?", idleTimeout) > 0)
            {
                GlobalVariables.IdleTimeout = idleTimeout;
                frmMessage frm = new frmMessage("CHANGES HAVE BEEN SAVED", FormButtons.OK);
                frm.ShowDialog();
            }
            else
            {
                frmMessage frm = new frmMessage("THERE WAS A PROBLEM SAVING YOUR CHANGES", FormButtons.OK);
                frm.ShowDialog();
            }
        }

        private void btnDone_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblIdleTimeout = new System.Windows.Forms.Label();
            this.numIdleTimeout = new System.Windows.Forms.NumericUpDown();
            this.lblEnterZero = new System.Windows.Forms.Label();
            this.btnSave = new System.Windows.Forms.Button();
            this.lblUsers = new System.Windows.Forms.Label();
            this.lstUsers = new System.Windows.Forms.ListBox();
            this.lblGroups = new System.Windows.Forms.Label();
            this.clbGroups = new System.Windows.Forms.CheckedListBox();
            this.txtGroupName = new System.Windows.Forms.TextBox();
            this.btnAddGroup = new System.Windows.Forms.Button();
            this.btnDone = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numIdleTimeout)).BeginInit();
            this.SuspendLayout();
            // 
            // lblIdleTimeout
            // 
            this.lblIdleTimeout.Location = new System.Drawing.Point(26, 20);
            this.lblIdleTimeout.Name = "lblIdleTimeout";
            this.lblIdleTimeout.Size = new System.Drawing.Size(241, 23);
            this.lblIdleTimeout.TabIndex = 7;
            this.lblIdleTimeout.Text = "IDLE TIMEOUT (MINUTES)";
            this.lblIdleTimeout.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // numIdleTimeout
            // 
            this.numIdleTimeout.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numIdleTimeout.Location = new System.Drawing.Point(112, 50);
            this.numIdleTimeout.Maximum = new decimal(new int[] { 1440, 0, 0, 0 });
            this.numIdleTimeout.Name = "numIdleTimeout";
            this.numIdleTimeout.Size = new System.Drawing.Size(70, 29);
            this.numIdleTimeout.TabIndex = 0;
            // 
            // lblEnterZero
            // 
            this.lblEnterZero.Location = new System.Drawing.Point(26, 85);
            this.lblEnterZero.Name = "lblEnterZero";
            this.lblEnterZero.Size = new System.Drawing.Size(241, 23);
            this.lblEnterZero.TabIndex = 8;
            this.lblEnterZero.Text = "ENTER ZERO FOR NO LOG OFF";
            this.lblEnterZero.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(300, 40);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(126, 53);
            this.btnSave.TabIndex = 1;
            this.btnSave.Text = "SAVE";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // lblUsers
            // 
            this.lblUsers.Location = new System.Drawing.Point(26, 125);
            this.lblUsers.Name = "lblUsers";
            this.lblUsers.Size = new System.Drawing.Size(241, 23);
            this.lblUsers.TabIndex = 9;
            this.lblUsers.Text = "USERS";
            this.lblUsers.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lstUsers
            // 
            this.lstUsers.ItemHeight = 16;
            this.lstUsers.Location = new System.Drawing.Point(26, 151);
            this.lstUsers.Name = "lstUsers";
            this.lstUsers.Size = new System.Drawing.Size(241, 212);
            this.lstUsers.TabIndex = 2;
            this.lstUsers.SelectedIndexChanged += new System.EventHandler(this.lstUsers_SelectedIndexChanged);
            // 
            // lblGroups
            // 
            this.lblGroups.Location = new System.Drawing.Point(300, 125);
            this.lblGroups.Name = "lblGroups";
            this.lblGroups.Size = new System.Drawing.Size(241, 23);
            this.lblGroups.TabIndex = 10;
            this.lblGroups.Text = "GROUPS OF THIS USER";
            this.lblGroups.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // clbGroups
            // 
            this.clbGroups.CheckOnClick = true;
            this.clbGroups.Location = new System.Drawing.Point(300, 151);
            this.clbGroups.Name = "clbGroups";
            this.clbGroups.Size = new System.Drawing.Size(241, 174);
            this.clbGroups.TabIndex = 3;
            this.clbGroups.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.clbGroups_ItemCheck);
            // 
            // txtGroupName
            // 
            this.txtGroupName.Location = new System.Drawing.Point(300, 340);
            this.txtGroupName.Name = "txtGroupName";
            this.txtGroupName.Size = new System.Drawing.Size(120, 22);
            this.txtGroupName.TabIndex = 4;
            // 
            // btnAddGroup
            // 
            this.btnAddGroup.Location = new System.Drawing.Point(430, 330);
            this.btnAddGroup.Name = "btnAddGroup";
            this.btnAddGroup.Size = new System.Drawing.Size(111, 40);
            this.btnAddGroup.TabIndex = 5;
            this.btnAddGroup.Text = "ADD GROUP";
            this.btnAddGroup.UseVisualStyleBackColor = true;
            this.btnAddGroup.Click += new System.EventHandler(this.btnAddGroup_Click);
            // 
            // btnDone
            // 
            this.btnDone.Location = new System.Drawing.Point(220, 390);
            this.btnDone.Name = "btnDone";
            this.btnDone.Size = new System.Drawing.Size(126, 53);
            this.btnDone.TabIndex = 6;
            this.btnDone.Text = "DONE";
            this.btnDone.UseVisualStyleBackColor = true;
            this.btnDone.Click += new System.EventHandler(this.btnDone_Click);
            // 
            // frmSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(567, 465);
            this.Controls.Add(this.btnDone);
            this.Controls.Add(this.btnAddGroup);
            this.Controls.Add(this.txtGroupName);
            this.Controls.Add(this.clbGroups);
            this.Controls.Add(this.lblGroups);
            this.Controls.Add(this.lstUsers);
            this.Controls.Add(this.lblUsers);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.lblEnterZero);
            this.Controls.Add(this.numIdleTimeout);
            this.Controls.Add(this.lblIdleTimeout);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "frmSettings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SETTINGS";
            ((System.ComponentModel.ISupportInitialize)(this.numIdleTimeout)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}

/*
 * Lists every user by name and opens frmAddUser for the chosen one. frmAddUser works on whichever
 * user GlobalVariables.UserID names, so an edit swaps that global for the selected ID and
 * afterwards restores the logged-in ID. frmSettings also calls the static PopulateUsers overload
 * and reads the selected user's ID from its _User items.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace PasswordVault
{
    /// <summary>
    /// Lets an administrator choose any user and edit that user in frmAddUser.
    /// </summary>
    public class frmSelectUser : System.Windows.Forms.Form
    {
        /// <summary>
        /// A list item that carries a user's ID with the display text; the ListBox shows ToString,
        /// so userName is what appears on screen.
        /// </summary>
        internal struct _User
        {
            public int userID;
            public string userName;
            public override string ToString()
            {
                return userName;
            }
        }

        private System.Windows.Forms.Label lblUsers;
        private System.Windows.Forms.ListBox lstUsers;
        private System.Windows.Forms.Button btnEditUser;
        private System.Windows.Forms.Button btnDone;

        private System.ComponentModel.IContainer components = null;

        public frmSelectUser()
        {
            InitializeComponent();
            PopulateUsers();
        }

        private void PopulateUsers()
        {
            PopulateUsers(lstUsers);
        }

        /// <summary>
        /// Fills a list with every user of PVUsers by first and last name.
        /// </summary>
        internal static void PopulateUsers(ListBox list)
        {
            // Cleared first so repeated calls replace the items rather than append to them; a null
            // DataSet leaves the list empty.
            list.Items.Clear();
            DataSet ds = PVDatabase.GetDataSet("users", "Select * from PVUsers ORDER BY LastName, FirstName");
            if (ds != null)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    _User u;
                    u.userID = (int)ds.Tables[0].Rows[i]["UserID"];
                    // A DBNull field gives an empty string, so a user with no first name shows
                    // with a leading space before the last name.
                    u.userName = ds.Tables[0].Rows[i]["FirstName"].ToString() + " " + ds.Tables[0].Rows[i]["LastName"].ToString();
                    list.Items.Add(u);
                }
            }
        }

        private void btnEditUser_Click(object sender, System.EventArgs e)
        {
            if (lstUsers.SelectedItem == null)
            {
                frmMessage msg = new frmMessage("YOU MUST SELECT A USER", FormButtons.OK);
                msg.ShowDialog();
                return;
            }
            // frmAddUser edits the user named by GlobalVariables.UserID.
            int adminID = GlobalVariables.UserID;
            // The cast relies on every list item being a _User, as PopulateUsers adds them.
            GlobalVariables.UserID = ((_User)lstUsers.SelectedItem).userID;
            frmAddUser au = new frmAddUser();
            au.ShowDialog();
            // Restored after the modal dialog returns, so later code again acts for the logged-in
            // administrator.
            GlobalVariables.UserID = adminID;
            // Reloaded so that changes made in frmAddUser show up; Clear also drops the current
            // selection.
            PopulateUsers();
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
            this.lblUsers = new System.Windows.Forms.Label();
            this.lstUsers = new System.Windows.Forms.ListBox();
            this.btnEditUser = new System.Windows.Forms.Button();
            this.btnDone = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblUsers
            // 
            this.lblUsers.Location = new System.Drawing.Point(26, 14);
            this.lblUsers.Name = "lblUsers";
            this.lblUsers.Size = new System.Drawing.Size(300, 23);
            this.lblUsers.TabIndex = 3;
            this.lblUsers.Text = "USERS";
            this.lblUsers.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lstUsers
            // 
            this.lstUsers.ItemHeight = 16;
            this.lstUsers.Location = new System.Drawing.Point(26, 40);
            this.lstUsers.Name = "lstUsers";
            this.lstUsers.Size = new System.Drawing.Size(300, 212);
            this.lstUsers.TabIndex = 0;
            // 
            // btnEditUser
            // 
            this.btnEditUser.Location = new System.Drawing.Point(200, 270);
            this.btnEditUser.Name = "btnEditUser";
            this.btnEditUser.Size = new System.Drawing.Size(126, 53);
            this.btnEditUser.TabIndex = 1;
            this.btnEditUser.Text = "EDIT USER";
            this.btnEditUser.UseVisualStyleBackColor = true;
            this.btnEditUser.Click += new System.EventHandler(this.btnEditUser_Click);
            // 
            // btnDone
            // 
            this.btnDone.Location = new System.Drawing.Point(26, 270);
            this.btnDone.Name = "btnDone";
            this.btnDone.Size = new System.Drawing.Size(126, 53);
            this.btnDone.TabIndex = 2;
            this.btnDone.Text = "DONE";
            this.btnDone.UseVisualStyleBackColor = true;
            this.btnDone.Click += new System.EventHandler(this.btnDone_Click);
            // 
            // frmSelectUser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(352, 345);
            this.Controls.Add(this.btnDone);
            this.Controls.Add(this.btnEditUser);
            this.Controls.Add(this.lstUsers);
            this.Controls.Add(this.lblUsers);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "frmSelectUser";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SELECT USER";
            this.ResumeLayout(false);

        }
        #endregion
    }
}

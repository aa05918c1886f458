/*
 * Checks the typed credentials against PVUsers and, on success, publishes the user's ID and admin
 * flag through GlobalVariables before closing with OK. The constructor clears those globals first,
 * then sets IsAdmin when the user table is empty. The name and the password are both passed
 * through Security.EncryptTripleDES: the encrypted name is the query parameter, and the stored
 * UserPWD is compared as a string with the encrypted password.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace PasswordVault
{
    /// <summary>
    /// Asks for a user name and password and logs that user in. frmMain.Login shows one instance
    /// up to three times; a failed attempt closes with Retry, which is neither OK nor Cancel.
    /// </summary>
    public class frmLogin : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label lblUserName;
        private System.Windows.Forms.TextBox txtUserName;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Button btnLogIn;
        private System.Windows.Forms.Button btnCancel;

        private System.ComponentModel.IContainer components = null;

        public frmLogin()
        {
            InitializeComponent();

            // Reset first, so a cancelled or failed login leaves no user logged in.
            GlobalVariables.UserID = 0;
            GlobalVariables.IsAdmin = false;

            // A new vault has no users: its first user may be made an administrator.
            DataSet ds = PVDatabase.GetDataSet("any users", "Select UserID from PVUsers");
            // A null DataSet leaves IsAdmin false; only an empty table sets it.
            if (ds != null && ds.Tables[0].Rows.Count == 0)
            {
                GlobalVariables.IsAdmin = true;
            }
        }

        private void btnLogIn_Click(object sender, System.EventArgs e)
        {
            // Returning without setting DialogResult keeps the form open, so an empty field does
            // not use up an attempt.
            if (txtUserName.Text.Length < 1)
            {
                frmMessage frm = new frmMessage("USER NAME IS REQUIRED", FormButtons.OK);
                frm.ShowDialog();
                return;
            }
            if (txtPassword.Text.Length < 1)
            {
                frmMessage frm = new frmMessage("PASSWORD IS REQUIRED", FormButtons.OK);
                frm.ShowDialog();
                return;
            }

            Security sec = new Security();
            // The stored name is ciphertext, so the match works only if EncryptTripleDES gives the
            // same output each time for the same input.
            DataSet ds = PVDatabase.GetDataSet("login", "Select * from PVUsers Where UserName = ?", sec.EncryptTripleDES(txtUserName.Text));
            if (ds != null && ds.Tables[0].Rows.Count > 0
                && ds.Tables[0].Rows[0]["UserPWD"].ToString() == sec.EncryptTripleDES(txtPassword.Text))
            {
                // The casts require UserID and IsAdmin to be stored as integers; any nonzero
                // IsAdmin counts as true.
                GlobalVariables.UserID = (int)ds.Tables[0].Rows[0]["UserID"];
                GlobalVariables.IsAdmin = (int)ds.Tables[0].Rows[0]["IsAdmin"] != 0;
                DialogResult = DialogResult.OK;
                return;
            }

            frmMessage msg = new frmMessage("INVALID USER NAME OR PASSWORD", FormButtons.OK);
            msg.ShowDialog();
            // The name is kept and only the password is cleared, so showing this instance again
            // needs just the password retyped.
            txtPassword.Text = "";
            // Retry closes this showing, and the caller decides whether to show the form again.
            DialogResult = DialogResult.Retry;
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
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
            this.lblUserName = new System.Windows.Forms.Label();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.btnLogIn = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblUserName
            // 
            this.lblUserName.Location = new System.Drawing.Point(26, 20);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(241, 23);
            this.lblUserName.TabIndex = 4;
            this.lblUserName.Text = "USER NAME";
            this.lblUserName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txtUserName
            // 
            this.txtUserName.Location = new System.Drawing.Point(26, 46);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(241, 22);
            this.txtUserName.TabIndex = 0;
            // 
            // lblPassword
            // 
            this.lblPassword.Location = new System.Drawing.Point(26, 80);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(241, 23);
            this.lblPassword.TabIndex = 5;
            this.lblPassword.Text = "PASSWORD";
            this.lblPassword.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(26, 106);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(241, 22);
            this.txtPassword.TabIndex = 1;
            // 
            // btnLogIn
            // 
            this.btnLogIn.Location = new System.Drawing.Point(158, 150);
            this.btnLogIn.Name = "btnLogIn";
            this.btnLogIn.Size = new System.Drawing.Size(109, 53);
            this.btnLogIn.TabIndex = 2;
            this.btnLogIn.Text = "LOG IN";
            this.btnLogIn.UseVisualStyleBackColor = true;
            this.btnLogIn.Click += new System.EventHandler(this.btnLogIn_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(26, 150);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(109, 53);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "CANCEL";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmLogin
            // 
            this.AcceptButton = this.btnLogIn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(293, 225);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnLogIn);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.txtUserName);
            this.Controls.Add(this.lblUserName);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "frmLogin";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "LOG IN";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}

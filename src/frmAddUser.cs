/*
 * Adds a new user to the PVUsers table or edits an existing one. If GlobalVariables.UserID is
 * above zero when the form is built, that row is loaded, and the user name, password, recovery
 * question and answer are decrypted into the text boxes; otherwise the form starts empty. Save
 * checks the required fields, confirms that no other row holds the same encrypted user name, then
 * runs an UPDATE or INSERT built as a string, encrypting those same four fields. The _UserAdded
 * flag records whether the last save changed a row, and Save and Done both turn it into the
 * DialogResult the caller sees.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;

namespace PasswordVault
{
	public class frmAddUser : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblFirstName;
		private System.Windows.Forms.TextBox txtFirstName;
		private System.Windows.Forms.TextBox txtLastName;
		private System.Windows.Forms.Label lblLastName;
		private System.Windows.Forms.TextBox txtUserName;
		private System.Windows.Forms.Label lblUserName;
		private System.Windows.Forms.TextBox txtPassword1;
		private System.Windows.Forms.Label lblPassword;
		private System.Windows.Forms.TextBox txtPassword2;
		private System.Windows.Forms.Label lblPasswordAgain;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnDone;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.TextBox txtRecoveryQuestion;
		private System.Windows.Forms.Label lblRecoveryQuestion;
		private System.Windows.Forms.TextBox txtRecoveryAnswer;
		private System.Windows.Forms.Label lblRecoveryAnswer;
		private System.Windows.Forms.CheckBox cbxIsAdmin;

		/// <summary>
		/// True only after IssueNonQuery reports at least one affected row; btnDone_Click reads it
		/// to choose OK or Cancel.
		/// </summary>
		private bool _UserAdded;

        private System.ComponentModel.IContainer components;

        public frmAddUser()
        {
            // Required for Windows Form Designer support
            InitializeComponent();

            _UserAdded = false;
            // UserID chooses edit mode here, and btnSave_Click reads it again when clicked to
            // choose between UPDATE and INSERT.
            if (GlobalVariables.UserID > 0)
            {
                PopulateControls();
            }
        }

        /// <summary>
        /// Loads only the first row returned for UserID; a null DataSet or no rows leaves every
        /// control empty.
        /// </summary>
        private void PopulateControls()
        {
            StringBuilder sql = new StringBuilder("Select * from PVUsers Where UserID = ");
            sql.Append(GlobalVariables.UserID);

            DataSet DS = PVDatabase.GetDataSet("user info", sql.ToString());
            if (DS != null && DS.Tables[0].Rows.Count > 0)
            {
                Security sec = new Security();

                txtFirstName.Text = DS.Tables[0].Rows[0]["FirstName"].ToString();
                txtLastName.Text = DS.Tables[0].Rows[0]["LastName"].ToString();
                // User name, password, question and answer are stored encrypted and must go
                // through DecryptTripleDES; first and last names are plain text.
                txtUserName.Text = sec.DecryptTripleDES(DS.Tables[0].Rows[0]["UserName"].ToString());
                txtPassword1.Text = sec.DecryptTripleDES(DS.Tables[0].Rows[0]["UserPWD"].ToString());
                // Copying the password into the confirmation box lets the match check in
                // btnSave_Click pass without retyping.
                txtPassword2.Text = txtPassword1.Text;
                txtRecoveryQuestion.Text = sec.DecryptTripleDES(DS.Tables[0].Rows[0]["ReminderQuestion"].ToString());
                txtRecoveryAnswer.Text = sec.DecryptTripleDES(DS.Tables[0].Rows[0]["ReminderAnswer"].ToString());
                // Unboxing needs the column to hold an Int32; any non-zero value checks the box.
                // Setting Checked raises cbxIsAdmin_CheckedChanged, so a non-admin who opens an
                // admin user sees the warning and the box is cleared.
                int IsAdmin = (int)DS.Tables[0].Rows[0]["IsAdmin"];
                cbxIsAdmin.Checked = IsAdmin == 0 ? false : true;
            }
        }


        /// <summary>
        /// Checks run in a fixed order: first name, last name, recovery question, recovery answer,
        /// user name, password, then password match. The first failure shows a message and returns
        /// before any database call.
        /// </summary>
        private void btnSave_Click(object sender, System.EventArgs e)
        {
            if(txtFirstName.Text == null || txtFirstName.Text.Length < 1)
            {
                frmMessage frm = new frmMessage("FIRST NAME IS REQUIRED", FormButtons.OK);
                frm.ShowDialog();
                return;
            }
            if (txtLastName.Text == null || txtLastName.Text.Length < 1)
            {
                frmMessage frm = new frmMessage("LAST NAME IS REQUIRED", FormButtons.OK);
                frm.ShowDialog();
                return;
            }

            if(txtRecoveryQuestion.Text == null || txtRecoveryQuestion.Text.Length < 1)
            {
                frmMessage frm = new frmMessage("RECOVERY QUESTION IS REQUIRED", FormButtons.OK);
                frm.ShowDialog();
                txtRecoveryQuestion.Focus();
                return;
            }

            if (txtRecoveryAnswer.Text == null || txtRecoveryAnswer.Text.Length < 1)
            {
                frmMessage frm = new frmMessage("RECOVERY ANSWER IS REQUIRED", FormButtons.OK);
                frm.ShowDialog();
                txtRecoveryAnswer.Focus();
                return;
            }

            if (txtUserName.Text == null || txtUserName.Text.Length < 1)
            {
                frmMessage frm = new frmMessage("USER NAME IS REQUIRED", FormButtons.OK);
                frm.ShowDialog();
                return;
            }

            if (txtPassword1.Text == null || txtPassword1.Text.Length < 1)
            {
                frmMessage frm = new frmMessage("PASSWORD IS REQUIRED", FormButtons.OK);
                frm.ShowDialog();
                return;
            }

            // Any non-zero result from CompareTo counts as a mismatch.
            if (txtPassword1.Text.CompareTo(txtPassword2.Text) != 0)
            {
                frmMessage frm = new frmMessage("PASSWORDS DO NOT MATCH", FormButtons.OK);
                frm.ShowDialog();
                return;
            }

            //make sure this user name is valid
            Security sec = new Security();
            // The lookup compares ciphertext, so it finds a match only if EncryptTripleDES returns
            // the same text for the same name on every call.
            string EncryptedUserName = sec.EncryptTripleDES(txtUserName.Text);

            StringBuilder sqlCheckUser = new StringBuilder("Select * from PVUsers Where UserName = '");
            sqlCheckUser.Append(EncryptedUserName);
            sqlCheckUser.Append("'");
            // When editing, the current row is excluded so that keeping one's own name is not
            // reported as taken.
            if (GlobalVariables.UserID > 0)
            {
                sqlCheckUser.Append(" AND UserID <> ");
                sqlCheckUser.Append(GlobalVariables.UserID);
            }

            DataSet DS = PVDatabase.GetDataSet("duplicate user name", sqlCheckUser.ToString());
            // A null DataSet or an empty result is treated as the name being free.
            if (DS != null && DS.Tables[0].Rows.Count > 0)
            {
                frmMessage frm = new frmMessage("THIS USER NAME IS ALREADY TAKEN", FormButtons.OK);
                frm.ShowDialog();
                txtUserName.Focus();
                return;
            }

            if (GlobalVariables.UserID > 0)
            {
                //Do an update

                StringBuilder sqlUpdate = new StringBuilder("Update PVUsers Set FirstName = '");
                // Doubling apostrophes keeps names such as D'Arcy inside the SQL literal, which
                // becomes 'D''Arcy'.
                sqlUpdate.Append(txtFirstName.Text.Replace("'", "''"));
                sqlUpdate.Append("',LastName = '");
                sqlUpdate.Append(txtLastName.Text.Replace("'", "''"));
                sqlUpdate.Append("',UserName = '");
                sqlUpdate.Append(sec.EncryptTripleDES(txtUserName.Text));
                sqlUpdate.Append("',UserPWD = '");
                sqlUpdate.Append(sec.EncryptTripleDES(txtPassword1.Text));
                sqlUpdate.Append("',ReminderQuestion = '");
                sqlUpdate.Append(sec.EncryptTripleDES(txtRecoveryQuestion.Text));
                sqlUpdate.Append("',ReminderAnswer = '");
                sqlUpdate.Append(sec.EncryptTripleDES(txtRecoveryAnswer.Text));
                // Written as 1 or 0 to match the integer that PopulateControls reads back.
                sqlUpdate.Append("',IsAdmin = ");
                if (cbxIsAdmin.Checked)
                {
                    sqlUpdate.Append("1");
                }
                else
                {
                    sqlUpdate.Append("0");
                }
                sqlUpdate.Append(" Where UserID = ");
                sqlUpdate.Append(GlobalVariables.UserID);

                // Zero affected rows, for example when UserID no longer exists, is reported as an
                // error and leaves the form open.
                if (PVDatabase.IssueNonQuery(sqlUpdate.ToString()) > 0)
                {
                    frmMessage frm = new frmMessage("USER HAS BEEN UPDATED", FormButtons.OK);
                    frm.ShowDialog();
                    _UserAdded = true;
                }
                else
                {
                    frmMessage frm = new frmMessage("ERROR UPDATING USER", FormButtons.OK);
                    frm.ShowDialog();
                    _UserAdded = false;
                }

            }
            else
            {
                //Do an insert

                StringBuilder sqlInsert = new StringBuilder("Insert Into PVUsers (FirstName,LastName,UserName,UserPWD,ReminderQuestion,ReminderAnswer,Deleted,IsAdmin) VALUES('");

                // Values follow the column list in order; the encrypted fields are quoted the same
                // way as in the UPDATE.
                sqlInsert.Append(txtFirstName.Text.Replace("'", "''"));
                sqlInsert.Append("','");
                sqlInsert.Append(txtLastName.Text.Replace("'", "''"));
                sqlInsert.Append("','");

                sqlInsert.Append(sec.EncryptTripleDES(txtUserName.Text));
                sqlInsert.Append("','");

                sqlInsert.Append(sec.EncryptTripleDES(txtPassword1.Text));
                sqlInsert.Append("','");

                sqlInsert.Append(sec.EncryptTripleDES(txtRecoveryQuestion.Text));
                sqlInsert.Append("','");

                sqlInsert.Append(sec.EncryptTripleDES(txtRecoveryAnswer.Text));
                // New rows always start with Deleted = 0.
                sqlInsert.Append("',0,");

                if(cbxIsAdmin.Checked)
                {
                    sqlInsert.Append("1)");
                }
                else
                {
                    sqlInsert.Append("0)");
                }

                if(PVDatabase.IssueNonQuery(sqlInsert.ToString()) > 0)
                {
                    //NEW ROW INSERT SUCCESSFUL

                    frmMessage frm = new frmMessage("NEW USER ADDED", FormButtons.OK);
                    frm.ShowDialog();

                    btnCancel.Enabled = false;

                    _UserAdded = true;
                }
                else
                {
                    frmMessage frm = new frmMessage("THERE WAS AN ERROR ADDING THIS USER", FormButtons.OK);
                    frm.ShowDialog();

                    _UserAdded = false;
                }

            }//else INSERT NEW USER

            // After either branch succeeds, the form closes with OK; on failure it stays open so
            // the user can correct the input and try again.
            if(_UserAdded)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
                        

        }

		/// <summary>
		/// Lets the caller tell whether a save reached the database: OK if _UserAdded is set,
		/// Cancel otherwise.
		/// </summary>
		private void btnDone_Click(object sender, System.EventArgs e)
		{

			if(_UserAdded)
			{
				DialogResult = DialogResult.OK;
			}
			else
			{
				DialogResult = DialogResult.Cancel;
			}
			
			Close();

		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		/// <summary>
		/// Stops a user who is not an administrator from granting admin rights. Setting Checked to
		/// false raises this handler again, but the condition is then false, so it does not loop.
		/// </summary>
		private void cbxIsAdmin_CheckedChanged(object sender, System.EventArgs e)
		{
			if(cbxIsAdmin.Checked && !GlobalVariables.IsAdmin)
			{
				frmMessage frm = new frmMessage("YOU MUST BE AN ADMINISTRATOR TO ASSIGN A USER AS AN ADMINISTRATOR", FormButtons.OK);
				frm.ShowDialog();
				cbxIsAdmin.Checked = false;
			}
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

        /// <summary>
        /// Masks the two password boxes and the recovery answer with '*', and wires the Click and
        /// CheckedChanged handlers that the methods above rely on.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAddUser));
            this.lblFirstName = new System.Windows.Forms.Label();
            this.txtFirstName = new System.Windows.Forms.TextBox();
            this.txtLastName = new System.Windows.Forms.TextBox();
            this.lblLastName = new System.Windows.Forms.Label();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.lblUserName = new System.Windows.Forms.Label();
            this.txtPassword1 = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtPassword2 = new System.Windows.Forms.TextBox();
            this.lblPasswordAgain = new System.Windows.Forms.Label();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnDone = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.txtRecoveryQuestion = new System.Windows.Forms.TextBox();
            this.lblRecoveryQuestion = new System.Windows.Forms.Label();
            this.txtRecoveryAnswer = new System.Windows.Forms.TextBox();
            this.lblRecoveryAnswer = new System.Windows.Forms.Label();
            this.cbxIsAdmin = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // lblFirstName
            // 
            this.lblFirstName.Location = new System.Drawing.Point(77, 36);
            this.lblFirstName.Name = "lblFirstName";
            this.lblFirstName.Size = new System.Drawing.Size(139, 23);
            this.lblFirstName.TabIndex = 0;
            this.lblFirstName.Text = "FIRST NAME";
            this.lblFirstName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txtFirstName
            // 
            this.txtFirstName.Location = new System.Drawing.Point(26, 62);
            this.txtFirstName.Name = "txtFirstName";
            this.txtFirstName.Size = new System.Drawing.Size(241, 22);
            this.txtFirstName.TabIndex = 0;
            // 
            // txtLastName
            // 
            this.txtLastName.Location = new System.Drawing.Point(322, 62);
            this.txtLastName.Name = "txtLastName";
            this.txtLastName.Size = new System.Drawing.Size(241, 22);
            this.txtLastName.TabIndex = 1;
            // 
            // lblLastName
            // 
            this.lblLastName.Location = new System.Drawing.Point(373, 36);
            this.lblLastName.Name = "lblLastName";
            this.lblLastName.Size = new System.Drawing.Size(139, 23);
            this.lblLastName.TabIndex = 2;
            this.lblLastName.Text = "LAST NAME";
            this.lblLastName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txtUserName
            // 
            this.txtUserName.Location = new System.Drawing.Point(26, 195);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(241, 22);
            this.txtUserName.TabIndex = 4;
            // 
            // lblUserName
            // 
            this.lblUserName.Location = new System.Drawing.Point(77, 169);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(139, 23);
            this.lblUserName.TabIndex = 4;
            this.lblUserName.Text = "USER NAME";
            this.lblUserName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txtPassword1
            // 
            this.txtPassword1.Location = new System.Drawing.Point(322, 195);
            this.txtPassword1.Name = "txtPassword1";
            this.txtPassword1.PasswordChar = '*';
            this.txtPassword1.Size = new System.Drawing.Size(241, 22);
            this.txtPassword1.TabIndex = 5;
            // 
            // lblPassword
            // 
            this.lblPassword.Location = new System.Drawing.Point(373, 169);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(139, 23);
            this.lblPassword.TabIndex = 6;
            this.lblPassword.Text = "PASSWORD";
            this.lblPassword.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txtPassword2
            // 
            this.txtPassword2.Location = new System.Drawing.Point(322, 260);
            this.txtPassword2.Name = "txtPassword2";
            this.txtPassword2.PasswordChar = '*';
            this.txtPassword2.Size = new System.Drawing.Size(241, 22);
            this.txtPassword2.TabIndex = 6;
            // 
            // lblPasswordAgain
            // 
            this.lblPasswordAgain.Location = new System.Drawing.Point(322, 234);
            this.lblPasswordAgain.Name = "lblPasswordAgain";
            this.lblPasswordAgain.Size = new System.Drawing.Size(241, 23);
            this.lblPasswordAgain.TabIndex = 8;
            this.lblPasswordAgain.Text = "ENTER PASSWORD AGAIN";
            this.lblPasswordAgain.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(459, 318);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(126, 53);
            this.btnSave.TabIndex = 7;
            this.btnSave.Text = "SAVE";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnDone
            // 
            this.btnDone.Location = new System.Drawing.Point(262, 318);
            this.btnDone.Name = "btnDone";
            this.btnDone.Size = new System.Drawing.Size(126, 53);
            this.btnDone.TabIndex = 8;
            this.btnDone.Text = "DONE";
            this.btnDone.UseVisualStyleBackColor = true;
            this.btnDone.Click += new System.EventHandler(this.btnDone_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(65, 318);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(126, 53);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "CANCEL";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // txtRecoveryQuestion
            // 
            this.txtRecoveryQuestion.Location = new System.Drawing.Point(26, 131);
            this.txtRecoveryQuestion.Name = "txtRecoveryQuestion";
            this.txtRecoveryQuestion.Size = new System.Drawing.Size(241, 22);
            this.txtRecoveryQuestion.TabIndex = 2;
            // 
            // lblRecoveryQuestion
            // 
            this.lblRecoveryQuestion.Location = new System.Drawing.Point(26, 105);
            this.lblRecoveryQuestion.Name = "lblRecoveryQuestion";
            this.lblRecoveryQuestion.Size = new System.Drawing.Size(241, 23);
            this.lblRecoveryQuestion.TabIndex = 13;
            this.lblRecoveryQuestion.Text = "RECOVERY QUESTION";
            this.lblRecoveryQuestion.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txtRecoveryAnswer
            // 
            this.txtRecoveryAnswer.Location = new System.Drawing.Point(319, 131);
            this.txtRecoveryAnswer.Name = "txtRecoveryAnswer";
            this.txtRecoveryAnswer.PasswordChar = '*';
            this.txtRecoveryAnswer.Size = new System.Drawing.Size(241, 22);
            this.txtRecoveryAnswer.TabIndex = 3;
            // 
            // lblRecoveryAnswer
            // 
            this.lblRecoveryAnswer.Location = new System.Drawing.Point(319, 105);
            this.lblRecoveryAnswer.Name = "lblRecoveryAnswer";
            this.lblRecoveryAnswer.Size = new System.Drawing.Size(241, 23);
            this.lblRecoveryAnswer.TabIndex = 15;
            this.lblRecoveryAnswer.Text = "RECOVERY ANSWER";
            this.lblRecoveryAnswer.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cbxIsAdmin
            // 
            this.cbxIsAdmin.AutoSize = true;
            this.cbxIsAdmin.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbxIsAdmin.Location = new System.Drawing.Point(29, 260);
            this.cbxIsAdmin.Name = "cbxIsAdmin";
            this.cbxIsAdmin.Size = new System.Drawing.Size(253, 19);
            this.cbxIsAdmin.TabIndex = 16;
            this.cbxIsAdmin.Text = "THIS USER IS AN ADMINISTRATOR";
            this.cbxIsAdmin.UseVisualStyleBackColor = true;
            this.cbxIsAdmin.CheckedChanged += new System.EventHandler(this.cbxIsAdmin_CheckedChanged);
            // 
            // frmAddUser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(651, 413);
            this.Controls.Add(this.cbxIsAdmin);
            this.Controls.Add(this.txtRecoveryAnswer);
            this.Controls.Add(this.lblRecoveryAnswer);
            this.Controls.Add(this.txtRecoveryQuestion);
            this.Controls.Add(this.lblRecoveryQuestion);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnDone);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.txtPassword2);
            this.Controls.Add(this.lblPasswordAgain);
            this.Controls.Add(this.txtPassword1);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.txtUserName);
            this.Controls.Add(this.lblUserName);
            this.Controls.Add(this.txtLastName);
            this.Controls.Add(this.lblLastName);
            this.Controls.Add(this.txtFirstName);
            this.Controls.Add(this.lblFirstName);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "frmAddUser";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Add User";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion
	}
}

/*
 * Shows and edits the backup settings kept in PVSettings: the directory, the hours between
 * backups, and the date and time of the last backup. The constructor builds the controls and then
 * fills them from the first settings row. Save writes the directory and interval back and, only on
 * success, copies them into GlobalVariables. Test Backup copies the shown directory into
 * GlobalVariables.BackupDir before calling RunBackup, so a test uses that path even if it was
 * never saved.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.IO;

namespace PasswordVault
{
	public class frmBackupSettings : System.Windows.Forms.Form
	{

        private System.ComponentModel.IContainer components;

		#region Windows Form Designer generated code

		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnDone;
		private System.Windows.Forms.Label lblBackupDir;
		private System.Windows.Forms.TextBox txtBackupLocation;
		private System.Windows.Forms.Button btnChange;
		private System.Windows.Forms.TextBox txtLastBackup;
		private System.Windows.Forms.Label lblLastBackup;
		private System.Windows.Forms.Label lblBackupDuration;
		private System.Windows.Forms.NumericUpDown numInterval;
		private System.Windows.Forms.Button btnTestBackup;
		private System.Windows.Forms.Label lblEnterZero;
		private FolderBrowserDialog fldrBrowser;


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
        /// numInterval sets no Minimum or Maximum, so it keeps the NumericUpDown defaults of 0 to
        /// 100 with no decimal places.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmBackupSettings));
            this.btnSave = new System.Windows.Forms.Button();
            this.btnDone = new System.Windows.Forms.Button();
            this.lblBackupDir = new System.Windows.Forms.Label();
            this.txtBackupLocation = new System.Windows.Forms.TextBox();
            this.btnChange = new System.Windows.Forms.Button();
            this.txtLastBackup = new System.Windows.Forms.TextBox();
            this.lblLastBackup = new System.Windows.Forms.Label();
            this.lblBackupDuration = new System.Windows.Forms.Label();
            this.numInterval = new System.Windows.Forms.NumericUpDown();
            this.btnTestBackup = new System.Windows.Forms.Button();
            this.lblEnterZero = new System.Windows.Forms.Label();
            this.fldrBrowser = new System.Windows.Forms.FolderBrowserDialog();
            ((System.ComponentModel.ISupportInitialize)(this.numInterval)).BeginInit();
            this.SuspendLayout();
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(353, 295);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(133, 76);
            this.btnSave.TabIndex = 4;
            this.btnSave.Text = "SAVE";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnDone
            // 
            this.btnDone.Location = new System.Drawing.Point(23, 295);
            this.btnDone.Name = "btnDone";
            this.btnDone.Size = new System.Drawing.Size(133, 76);
            this.btnDone.TabIndex = 6;
            this.btnDone.Text = "DONE / CANCEL";
            this.btnDone.UseVisualStyleBackColor = true;
            this.btnDone.Click += new System.EventHandler(this.btnDone_Click);
            // 
            // lblBackupDir
            // 
            this.lblBackupDir.Location = new System.Drawing.Point(37, 18);
            this.lblBackupDir.Name = "lblBackupDir";
            this.lblBackupDir.Size = new System.Drawing.Size(435, 21);
            this.lblBackupDir.TabIndex = 2;
            this.lblBackupDir.Text = "BACKUP LOCATION";
            this.lblBackupDir.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txtBackupLocation
            // 
            this.txtBackupLocation.BackColor = System.Drawing.Color.White;
            this.txtBackupLocation.Location = new System.Drawing.Point(37, 56);
            this.txtBackupLocation.Name = "txtBackupLocation";
            this.txtBackupLocation.ReadOnly = true;
            this.txtBackupLocation.Size = new System.Drawing.Size(435, 22);
            this.txtBackupLocation.TabIndex = 0;
            // 
            // btnChange
            // 
            this.btnChange.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnChange.Location = new System.Drawing.Point(137, 92);
            this.btnChange.Name = "btnChange";
            this.btnChange.Size = new System.Drawing.Size(234, 45);
            this.btnChange.TabIndex = 1;
            this.btnChange.Text = "CHANGE BACKUP LOCATION";
            this.btnChange.UseVisualStyleBackColor = true;
            this.btnChange.Click += new System.EventHandler(this.btnChange_Click);
            // 
            // txtLastBackup
            // 
            this.txtLastBackup.BackColor = System.Drawing.Color.White;
            this.txtLastBackup.Location = new System.Drawing.Point(20, 217);
            this.txtLastBackup.Name = "txtLastBackup";
            this.txtLastBackup.ReadOnly = true;
            this.txtLastBackup.Size = new System.Drawing.Size(195, 22);
            this.txtLastBackup.TabIndex = 2;
            // 
            // lblLastBackup
            // 
            this.lblLastBackup.Location = new System.Drawing.Point(20, 189);
            this.lblLastBackup.Name = "lblLastBackup";
            this.lblLastBackup.Size = new System.Drawing.Size(195, 21);
            this.lblLastBackup.TabIndex = 5;
            this.lblLastBackup.Text = "LAST BACKUP";
            this.lblLastBackup.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBackupDuration
            // 
            this.lblBackupDuration.AutoSize = true;
            this.lblBackupDuration.Location = new System.Drawing.Point(248, 167);
            this.lblBackupDuration.Name = "lblBackupDuration";
            this.lblBackupDuration.Size = new System.Drawing.Size(215, 16);
            this.lblBackupDuration.TabIndex = 7;
            this.lblBackupDuration.Text = "HOURS BETWEEN BACKUPS";
            // 
            // numInterval
            // 
            this.numInterval.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numInterval.Location = new System.Drawing.Point(335, 189);
            this.numInterval.Name = "numInterval";
            this.numInterval.Size = new System.Drawing.Size(50, 29);
            this.numInterval.TabIndex = 3;
            // 
            // btnTestBackup
            // 
            this.btnTestBackup.Location = new System.Drawing.Point(188, 295);
            this.btnTestBackup.Name = "btnTestBackup";
            this.btnTestBackup.Size = new System.Drawing.Size(133, 76);
            this.btnTestBackup.TabIndex = 5;
            this.btnTestBackup.Text = "TEST BACKUP";
            this.btnTestBackup.UseVisualStyleBackColor = true;
            this.btnTestBackup.Click += new System.EventHandler(this.btnTestBackup_Click);
            // 
            // lblEnterZero
            // 
            this.lblEnterZero.Location = new System.Drawing.Point(262, 230);
            this.lblEnterZero.Name = "lblEnterZero";
            this.lblEnterZero.Size = new System.Drawing.Size(181, 45);
            this.lblEnterZero.TabIndex = 10;
            this.lblEnterZero.Text = "ENTER ZERO TO TURN BACKUP OFF";
            this.lblEnterZero.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // frmBackupSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(509, 393);
            this.Controls.Add(this.lblEnterZero);
            this.Controls.Add(this.btnTestBackup);
            this.Controls.Add(this.numInterval);
            this.Controls.Add(this.lblBackupDuration);
            this.Controls.Add(this.txtLastBackup);
            this.Controls.Add(this.lblLastBackup);
            this.Controls.Add(this.btnChange);
            this.Controls.Add(this.txtBackupLocation);
            this.Controls.Add(this.lblBackupDir);
            this.Controls.Add(this.btnDone);
            this.Controls.Add(this.btnSave);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "frmBackupSettings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Backup Settings";
            ((System.ComponentModel.ISupportInitialize)(this.numInterval)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
		#endregion

		public frmBackupSettings()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();


			//Get the SETTINGS
			PopulateControls();
		}

		private void PopulateControls()
		{

			DataSet DS = PVDatabase.GetDataSet("backup settings", "Select * From PVSettings");
			if(DS != null && DS.Tables[0].Rows.Count > 0)
			{
				txtBackupLocation.Text = DS.Tables[0].Rows[0]["BackupDir"].ToString();
				// A LastBackupDate of zero means no backup has run; otherwise both integers are
				// converted through CommonUtilities for display.
				int LBD = (int)DS.Tables[0].Rows[0]["LastBackupDate"];
				int LBT = (int)DS.Tables[0].Rows[0]["LastBackupTime"];

				if(LBD == 0)
				{
					//noting has been backed up
					txtLastBackup.Text = "NEVER";
				}
				else
				{
					txtLastBackup.Text = CommonUtilities.MakeDateTimeFromInt(LBD).ToShortDateString();
					txtLastBackup.Text += "   ";
					txtLastBackup.Text += CommonUtilities.FormatTime(LBT.ToString());
				}

				// Assigning a value outside numInterval's range throws
				// ArgumentOutOfRangeException.
				numInterval.Value = (int)DS.Tables[0].Rows[0]["BackupInterval"];

			}//if we have data to show in the form

		}//PopulateControls

		private void btnDone_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			// The UPDATE has no WHERE clause, so it applies to every row in PVSettings.
			StringBuilder sql = new StringBuilder("Update PVSettings Set BackupDir = '");
			sql.Append(txtBackupLocation.Text.Replace("'", "''"));
			sql.Append("',BackupInterval = ");
			sql.Append(numInterval.Value);

			if(PVDatabase.IssueNonQuery(sql.ToString()) > 0)
			{
				GlobalVariables.BackupDir = txtBackupLocation.Text;
				// The cast drops no fraction because numInterval allows no decimal places.
				GlobalVariables.BackupInterval = (int)numInterval.Value;
				frmMessage frm = new frmMessage("CHANGES HAVE BEEN SAVED", FormButtons.OK);
				frm.ShowDialog();
			}
			else
			{
				frmMessage frm = new frmMessage("THERE WAS A PROBLEM SAVING YOUR CHANGES", FormButtons.OK);
				frm.ShowDialog();
			}

		}

		private void btnTestBackup_Click(object sender, System.EventArgs e)
		{
			// This assignment remains in GlobalVariables even if the user never presses Save.
			GlobalVariables.BackupDir = txtBackupLocation.Text;
			RunBackup rb = new RunBackup();
			if(rb.DoBackup())
			{
				frmMessage frm = new frmMessage("BACKUP COMPLETED", FormButtons.OK);
				frm.ShowDialog();

				// The display shows the current time instead of re-reading PVSettings.
				txtLastBackup.Text = DateTime.Now.ToShortDateString();
				txtLastBackup.Text += "   ";
				txtLastBackup.Text += DateTime.Now.ToShortTimeString();
			}
			else
			{
				frmMessage frm = new frmMessage("BACKUP FAILED", FormButtons.OK);
				frm.ShowDialog();
			}
			
		}

		private void btnChange_Click(object sender, System.EventArgs e)
		{
			string SelectedDir = txtBackupLocation.Text;

			fldrBrowser.ShowNewFolderButton = true;

			// Paths of three characters or fewer are not preselected, so an empty box or a root
			// such as C:\ opens the browser at its default.
			if(SelectedDir != null && SelectedDir.Length > 3)
			{
				fldrBrowser.SelectedPath = SelectedDir;
			}

			fldrBrowser.Description = "BACKUP DIRECTORY";
			if(fldrBrowser.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			if(fldrBrowser.SelectedPath != null)
			{
				SelectedDir = fldrBrowser.SelectedPath;
				// Adds a trailing backslash, so D:\Backups becomes D:\Backups\; a drive root
				// already ends with one.
				if(!SelectedDir.EndsWith("\\"))
				{
					SelectedDir += "\\";
				}
			}

			// The box is updated before the existence check, so the path stays shown even if the
			// user declines to create it.
			txtBackupLocation.Text = SelectedDir;

			//See if the directory already exists
			//If it does not, ask the user if he wants to create it

			if(!Directory.Exists(SelectedDir))
			{
				frmMessage frm = new frmMessage("BACKUP DIRECTORY DOES NOT EXIST, CREATE IT NOW?", FormButtons.OKCancel);
				if(frm.ShowDialog() == DialogResult.OK)
				{
					Directory.CreateDirectory(SelectedDir);
				}
			}

		}
	}
}

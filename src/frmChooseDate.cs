/*
 * Modal dialog that stores the chosen expiry value before closing with OK. Callers should read
 * DateChosen only when ShowDialog returns OK, because Cancel leaves the value as it was, which is
 * 0 for a new instance and looks the same as NEVER.
 */
using System;
using System.Windows.Forms;

namespace PasswordVault
{
    /// <summary>
    /// Picks an entry's expiration date. DateChosen holds the day as YYYYMMDD, or 0 for NEVER.
    /// </summary>
    public class frmChooseDate : System.Windows.Forms.Form
    {
        private System.Windows.Forms.MonthCalendar calDate;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnNever;
        private System.Windows.Forms.Button btnCancel;

        private System.ComponentModel.IContainer components = null;

        private int _DateChosen = 0;

        public int DateChosen { get { return _DateChosen; } }

        public frmChooseDate()
        {
            InitializeComponent();
        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // MaxSelectionCount is 1, so the selection is a single day and SelectionStart is that
            // day.
            _DateChosen = CommonUtilities.MakeIntFromDateTime(calDate.SelectionStart);
            // Setting DialogResult closes the modal form, and ShowDialog returns OK.
            DialogResult = DialogResult.OK;
        }

        private void btnNever_Click(object sender, System.EventArgs e)
        {
            // Reset explicitly so that a dialog reused after an earlier OK still reports NEVER.
            _DateChosen = 0;
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            // Leaves _DateChosen untouched.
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
            this.calDate = new System.Windows.Forms.MonthCalendar();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnNever = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // calDate
            // 
            this.calDate.Location = new System.Drawing.Point(70, 18);
            this.calDate.MaxSelectionCount = 1;
            this.calDate.Name = "calDate";
            this.calDate.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(282, 230);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(109, 53);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnNever
            // 
            this.btnNever.Location = new System.Drawing.Point(154, 230);
            this.btnNever.Name = "btnNever";
            this.btnNever.Size = new System.Drawing.Size(109, 53);
            this.btnNever.TabIndex = 2;
            this.btnNever.Text = "NEVER";
            this.btnNever.UseVisualStyleBackColor = true;
            this.btnNever.Click += new System.EventHandler(this.btnNever_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(26, 230);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(109, 53);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "CANCEL";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmChooseDate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(417, 305);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnNever);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.calDate);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "frmChooseDate";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PASSWORD EXPIRES";
            this.ResumeLayout(false);

        }
        #endregion
    }
}

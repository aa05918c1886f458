/*
 * Defines the button layouts that callers pass in, and a modal message box that adapts its two
 * designer buttons to the chosen layout. The int constructor recognises yes/no and cancel/OK; any
 * other value, including OK only, hides Cancel and centres OK. The control box is turned off, so
 * the result comes from a button's DialogResult or from the Enter and Escape keys mapped to those
 * buttons.
 */
using System;
using System.Windows.Forms;

namespace PasswordVault
{
    /// <summary>
    /// Button layouts for frmMessage, carrying the values of ConstantVariables' MESSAGE_BUTTONS layouts.
    /// </summary>
    public enum DIALOGBUTTONS
    {
        OK = ConstantVariables.MESSAGE_BUTTONS_OK_ONLY,
        OK_AND_CANCEL = ConstantVariables.MESSAGE_BUTTONS_CANCEL_OK
    }

    public enum FormButtons
    {
        OK = ConstantVariables.MESSAGE_BUTTONS_OK_ONLY,
        OKCancel = ConstantVariables.MESSAGE_BUTTONS_CANCEL_OK
    }

    /// <summary>
    /// Modal message box with the buttons of one of ConstantVariables' MESSAGE_BUTTONS layouts.
    /// </summary>
    public class frmMessage : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Casts the enum to its int layout value; FormButtons has no yes/no member, so that layout
        /// needs the int constructor.
        /// </summary>
        public frmMessage(string message, FormButtons buttons) : this(message, (int)buttons)
        {
        }

        public frmMessage(string message, int buttons)
        {
            InitializeComponent();

            lblMessage.Text = message;
            if (buttons == ConstantVariables.MESSAGE_BUTTONS_YES_NO)
            {
                btnOK.Text = "YES";
                // A button's DialogResult makes a click close the form, and ShowDialog returns Yes
                // or No.
                btnOK.DialogResult = DialogResult.Yes;
                btnCancel.Text = "NO";
                btnCancel.DialogResult = DialogResult.No;
            }
            else if (buttons != ConstantVariables.MESSAGE_BUTTONS_CANCEL_OK)
            {
                // OK only: the one button is centred and also answers the Escape key.
                btnCancel.Visible = false;
                // At the designer sizes this gives Left = (460 - 126) / 2 = 167.
                btnOK.Left = (ClientSize.Width - btnOK.Width) / 2;
                CancelButton = btnOK;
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

        private void InitializeComponent()
        {
            this.lblMessage = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.Location = new System.Drawing.Point(20, 20);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(420, 110);
            this.lblMessage.TabIndex = 2;
            this.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(270, 145);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(126, 53);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(64, 145);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(126, 53);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "CANCEL";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // frmMessage
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(460, 220);
            this.ControlBox = false;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblMessage);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "frmMessage";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "MESSAGE";
            this.ResumeLayout(false);

        }
        #endregion
    }
}

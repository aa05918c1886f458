/*
 * Copies the database file into the backup directory, naming the copy from the current date and
 * hour, then records the backup date and time in the PVSettings table and in GlobalVariables; any
 * exception is shown in a message dialog and yields false.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace PasswordVault
{
    internal class RunBackup
    {
        public bool DoBackup()
        {
            string sourcePath;
            string destPath;
            StringBuilder sSql;

            sourcePath = PVDatabase.DatabaseName;
            destPath = GlobalVariables.BackupDir;

            if (!Directory.Exists(destPath))
            {
                Directory.CreateDirectory(destPath);
            }
            if (!destPath.EndsWith("\\"))
            {
                destPath += "\\";
            }
            destPath += "passwords";
            destPath += CommonUtilities.MakeIntFromDateTime(DateTime.Now);
            string hr = DateTime.Now.Hour.ToString();
            // Pads the hour to two digits, so 7 becomes "07" and every name has the same width.
            if (hr.Length == 1) hr = "0" + hr;
            destPath = destPath + hr + ".mdb";

            try
            {
                PVDatabase.CloseDB();
                // Overwriting is allowed, so a second backup within the same hour replaces the
                // earlier file.
                File.Copy(sourcePath, destPath, true);
                sSql = new StringBuilder("Update PVSettings Set LastBackupDate = ");
                // The assignment stores the value in GlobalVariables and appends it to the SQL in
                // one step.
                sSql.Append(GlobalVariables.LastBackupDate = CommonUtilities.MakeIntFromDateTime(DateTime.Now));
                sSql.Append(",LastBackupTime = ");
                sSql.Append(GlobalVariables.LastBackupTime = CommonUtilities.MakeIntTimeFromDateTime(DateTime.Now));
                PVDatabase.IssueNonQuery(sSql.ToString());
            }
            catch (Exception e)
            {
                frmMessage frm = new frmMessage(e.Message, ConstantVariables.MESSAGE_BUTTONS_OK_ONLY);
                frm.ShowDialog();
                return false;
            }
            return true;
        }
    }
}

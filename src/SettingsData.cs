/*
 * Loads the first PVSettings row into GlobalVariables, or when the table has no row, sets starting
 * values and inserts them as the first row; either way it then derives
 * GlobalVariables.IsRegistered from the registration code. Errors are shown in a message dialog
 * and are not rethrown.
 */
using System;
using System.Text;
using System.Data;

namespace PasswordVault
{
    class SettingsData
    {
        public void GetSettingsData()
        {
            try
            {
                DataSet SettingsDS = PVDatabase.GetDataSet(@"settings",@"Select * from PVSettings");

                // Columns are cast straight to Int32, so a DBNull in any of them throws to the
                // catch below and leaves the later fields unassigned.
                if (SettingsDS != null && SettingsDS.Tables[0].Rows.Count > 0)
                {
                    GlobalVariables.RegistrationCode = SettingsDS.Tables[0].Rows[0][@"Registration"].ToString();
                    GlobalVariables.BackupDir = SettingsDS.Tables[0].Rows[0][@"BackupDir"].ToString();
                    GlobalVariables.LastBackupDate = (Int32)SettingsDS.Tables[0].Rows[0][@"LastBackupDate"];
                    GlobalVariables.LastBackupTime = (Int32)SettingsDS.Tables[0].Rows[0][@"LastBackupTime"];
                    GlobalVariables.BackupInterval = (Int32)SettingsDS.Tables[0].Rows[0][@"BackupInterval"];
                    
                    GlobalVariables.VersionID = (Int32)SettingsDS.Tables[0].Rows[0][@"VersionID"];
                    GlobalVariables.IdleTimeout = (Int32)SettingsDS.Tables[0].Rows[0][@"IdleTimeout"];
                    Int32 tip = (Int32)SettingsDS.Tables[0].Rows[0][@"DisplayTipOfTheDay"];
                    // Any nonzero stored value turns the tip display on.
                    GlobalVariables.DisplayTipOfTheDay = tip == 0 ? false : true; 
                }
                else
                {
                    // IdleTimeout and DisplayTipOfTheDay get no value here and are left out of the
                    // inserted row.
                    GlobalVariables.RegistrationCode = @"DEMO";
                    GlobalVariables.BackupDir = @"C:\backup";
                    GlobalVariables.LastBackupDate = 0;
                    GlobalVariables.LastBackupTime = 0;
                    GlobalVariables.BackupInterval = 4;
                    GlobalVariables.VersionID = 103;

                    // Load up the settings table with starting values
                    StringBuilder insertSQL = new StringBuilder(@"Insert Into PVSettings (Registration,BackupDir,LastBackupDate,LastBackupTime,BackupInterval,VersionID) Values('");
                    insertSQL.Append(GlobalVariables.RegistrationCode);
                    insertSQL.Append(@"','");
                    insertSQL.Append(GlobalVariables.BackupDir);
                    insertSQL.Append(@"',");
                    insertSQL.Append(GlobalVariables.LastBackupDate);
                    insertSQL.Append(@",");
                    insertSQL.Append(GlobalVariables.LastBackupTime);
                    insertSQL.Append(@",");
                    insertSQL.Append(GlobalVariables.BackupInterval);
                    insertSQL.Append(@",");
                    insertSQL.Append(GlobalVariables.VersionID);
                    insertSQL.Append(@")");
                    // The statement ends Values('DEMO','C:\backup',0,0,4,103): text values are
                    // quoted and numbers appended bare.
                    PVDatabase.IssueNonQuery(insertSQL.ToString());
                }
                // Runs after either branch, so it sees either the stored code or DEMO.
                GlobalVariables.IsRegistered = CommonUtilities.IsRegistered(GlobalVariables.RegistrationCode);

            }
            catch (Exception exception)
            {
                frmMessage frm = new frmMessage(exception.Message, ConstantVariables.MESSAGE_BUTTONS_OK_ONLY);
                frm.ShowDialog();
            }


        }
    }
}

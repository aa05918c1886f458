/*
 * Exercises backups from the main form as an administrator. It covers the backup settings dialog,
 * the backup timer's copy of the vault (also when passwords.ini and odbc.ini name a vault
 * elsewhere) and the recreation of dropped tables on start. Handlers run through Click, and a
 * Dialogs script answers the modal dialogs. A copy counts as made when its size equals the
 * vault's.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace PasswordVault.Tests
{
    public class BackupTests : VaultTest
    {
        string BackupFile(string dir)
        {
            // Joins passwords, the day as CommonUtilities.MakeIntFromDateTime gives it, the
            // two-digit hour and .mdb, so it names a copy made in the same hour as this call.
            return Path.Combine(dir, "passwords" + CommonUtilities.MakeIntFromDateTime(DateTime.Now) + DateTime.Now.ToString("HH") + ".mdb");
        }

        [Fact]
        public void BackupSettingsAreShownSavedAndTestBackupCopiesVault()
        {
            frmMain main = StartAsAdmin();
            string dir = Path.Combine(Folder, "backups");
            string[] shown = null;

            // The two Ok steps answer the save confirmation and then the completed backup, both
            // opened from inside the settings form's script.
            Dialogs d = new Dialogs().On<frmBackupSettings>(f =>
            {
                shown = new[] { Text(f, "txtBackupLocation"), Text(f, "numInterval"), Text(f, "txtLastBackup") };
                Enter(f, "txtBackupLocation", dir);
                Get<NumericUpDown>(f, "numInterval").Value = 6;
                Click(f, "btnSave_Click");
                Click(f, "btnTestBackup_Click");
                Click(f, "btnDone_Click");
            }).Ok().Ok();
            d.Run(() => Click(main, "btnBackup_Click"));

            // These values are read before any edit, so they show a new vault's defaults: the
            // default location, an interval of 4 and NEVER.
            Assert.Equal(new[] { @"C:\backup", "4", "NEVER" }, shown);
            Assert.Equal(new[] { "CHANGES HAVE BEEN SAVED", "BACKUP COMPLETED" }, d.Messages);
            System.Data.DataRow settings = Rows("Select * from PVSettings")[0];
            Assert.Equal(dir, settings["BackupDir"]);
            Assert.Equal(6, settings["BackupInterval"]);
            Assert.Equal(CommonUtilities.MakeIntFromDateTime(DateTime.Now), settings["LastBackupDate"]);
            Assert.Equal(new FileInfo("passwords.mdb").Length, new FileInfo(BackupFile(dir)).Length);

            // Reopening the dialog must show the values saved above, with the last backup as text
            // that starts with today's short date.
            new Dialogs().On<frmBackupSettings>(f =>
            {
                shown = new[] { Text(f, "txtBackupLocation"), Text(f, "numInterval"), Text(f, "txtLastBackup") };
                Click(f, "btnDone_Click");
            }).Run(() => Click(main, "btnBackup_Click"));
            Assert.Equal(dir, shown[0]);
            Assert.Equal("6", shown[1]);
            Assert.StartsWith(DateTime.Now.ToShortDateString(), shown[2]);
        }

        [Fact]
        public void FailedCopyShowsItsErrorThenBackupFailed()
        {
            frmMain main = StartAsAdmin();
            Dialogs d = new Dialogs().On<frmBackupSettings>(f =>
            {
                Enter(f, "txtBackupLocation", Path.Combine(Folder, "backups"));
                // The vault is moved away only for the test-backup click, so the copy fails. It is
                // moved back before Done so the rest of the test finds it.
                File.Move("passwords.mdb", "passwords.keep");
                Click(f, "btnTestBackup_Click");
                File.Move("passwords.keep", "passwords.mdb");
                Click(f, "btnDone_Click");
            }).Ok().Ok();
            d.Run(() => Click(main, "btnBackup_Click"));

            Assert.Equal(2, d.Messages.Count);
            Assert.Contains("passwords.mdb", d.Messages[0]);
            Assert.Equal("BACKUP FAILED", d.Messages[1]);
            // A failed copy leaves LastBackupDate at 0.
            Assert.Equal(0, Rows("Select * from PVSettings")[0]["LastBackupDate"]);
        }

        [Fact]
        public void BackupCopiesTheVaultThatPasswordsIniNames()
        {
            string vault = Path.Combine(Folder, "data", "vault.mdb");
            Directory.CreateDirectory(Path.GetDirectoryName(vault));
            File.Move("passwords.mdb", vault);
            // odbc.ini points the SQLite3 driver at the moved vault, and the DatabaseName lines
            // appended to passwords.ini name the same path.
            File.WriteAllText("odbc.ini", "[PreferredPOS]\nDriver=SQLite3\nDatabase=" + vault + "\n");
            File.AppendAllText("passwords.ini", "\nDatabaseName\n" + vault + "\n");
            string odbcIni = Environment.GetEnvironmentVariable("ODBCINI");
            // ODBCINI names the odbc.ini that the ODBC driver manager reads; its old value is
            // restored in finally.
            Environment.SetEnvironmentVariable("ODBCINI", Path.Combine(Folder, "odbc.ini"));
            try
            {
                frmMain main = StartAsAdmin();
                GlobalVariables.BackupDir = Path.Combine(Folder, "backups");
                // An empty script makes any dialog the tick opens fail the test.
                new Dialogs().Run(() => Click(main, "backupTimer_Tick"));
                Assert.Equal(new FileInfo(vault).Length, new FileInfo(BackupFile(GlobalVariables.BackupDir)).Length);
            }
            finally
            {
                PVDatabase.CloseDB();
                Environment.SetEnvironmentVariable("ODBCINI", odbcIni);
            }
        }

        [Fact]
        public void BackupTickRightAfterABackupMakesNoCopy()
        {
            frmMain main = StartAsAdmin();
            GlobalVariables.BackupDir = Path.Combine(Folder, "backups");
            string copy = BackupFile(GlobalVariables.BackupDir);

            Click(main, "backupTimer_Tick");
            Assert.True(File.Exists(copy));
            File.Delete(copy);
            // The copy was just made, so this tick must not make it again, even though the file
            // was deleted.
            Click(main, "backupTimer_Tick");

            Assert.False(File.Exists(copy));
        }

        [Fact]
        public void StartOnVaultWithoutGroupsAndTipTablesCreatesThem()
        {
            PVDatabase.IssueNonQuery("Drop Table PVGroups");
            PVDatabase.IssueNonQuery("Drop Table TipOfTheDay");
            // For a missing table GetDataSet gives null, so Rows, which reads Tables[0], cannot be
            // used here.
            Assert.Null(PVDatabase.GetDataSet("test", "Select * from PVGroups"));

            Start();

            Assert.Empty(Rows("Select * from PVGroups"));
            Assert.Empty(Rows("Select * from TipOfTheDay"));
        }
    }
}

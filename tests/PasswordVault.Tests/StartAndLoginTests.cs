/*
 * Checks starting the program on a new or unusual vault, the login dialog's refusals and retries,
 * the two frmMessage constructors, and how PVDatabase binds quoted values as parameters.
 */
using System.Windows.Forms;
using Xunit;

namespace PasswordVault.Tests
{
    public class StartAndLoginTests : VaultTest
    {
        [Fact]
        public void StartOnNewVaultWritesFirstSettingsRowAndAsksForLogin()
        {
            frmMain main = Start();

            System.Data.DataRowCollection rows = Rows("Select * from PVSettings");
            Assert.Equal("PLEASE LOG IN", Text(main, "txtCurrentUser"));
            Assert.Equal(1, rows.Count);
            Assert.Equal("DEMO", rows[0]["Registration"]);
            Assert.Equal(4, rows[0]["BackupInterval"]);
            // A new vault gets one settings row holding these default values.
            Assert.Equal(103, rows[0]["VersionID"]);
        }

        [Fact]
        public void StartOnSettingsRowWithEmptyValueSaysSettingsWereNotRead()
        {
            // A settings row with a NULL LastBackupDate makes start show one message before the
            // login, which is then cancelled.
            PVDatabase.IssueNonQuery("Insert Into PVSettings (Registration,BackupDir,LastBackupDate) Values('DEMO','backups',NULL)");

            Dialogs d = new Dialogs().Ok().On<frmLogin>(f => Click(f, "btnCancel_Click"));
            Start(d);

            Assert.Single(d.Messages);
        }

        [Fact]
        public void RightPasswordShowsUserAndWrongOneIsCountedThreeTimesAtMost()
        {
            frmMain main = StartAsAdmin();
            Assert.Equal("ANN ADMIN", Text(main, "txtCurrentUser"));

            Dialogs wrong = new Dialogs();
            // Three refused tries happen in one login dialog, each answered with Ok. After the
            // third the login closes without a user, so no cancel step is queued.
            for (int i = 0; i < 3; i++)
                LogIn(wrong, "ann", "bad").Ok();
            wrong.Run(() => Click(main, "btnLogOut_Click"));
            Assert.Equal(new[] { "INVALID USER NAME OR PASSWORD", "INVALID USER NAME OR PASSWORD", "INVALID USER NAME OR PASSWORD" }, wrong.Messages);
            Assert.Equal("PLEASE LOG IN", Text(main, "txtCurrentUser"));
            Assert.Equal(0, GlobalVariables.UserID);

            // A wrong and then a right password within one login succeeds.
            LogIn(LogIn(new Dialogs(), "ann", "bad").Ok(), "ann", "pw1").Run(() => Click(main, "btnLogOut_Click"));
            Assert.Equal("ANN ADMIN", Text(main, "txtCurrentUser"));
            Assert.True(GlobalVariables.IsAdmin);
        }

        [Fact]
        public void EmptyUserNameOrPasswordIsAskedForAndLoginStaysOpen()
        {
            frmMain main = StartAsAdmin();

            Dialogs d = LogIn(new Dialogs(), "", "pw1").Ok();
            LogIn(d, "ann", "").Ok();
            // After each refusal the login stays open; the last step cancels it.
            d.On<frmLogin>(f => Click(f, "btnCancel_Click")).Run(() => Click(main, "btnLogOut_Click"));

            Assert.Equal(new[] { "USER NAME IS REQUIRED", "PASSWORD IS REQUIRED" }, d.Messages);
            Assert.Equal("PLEASE LOG IN", Text(main, "txtCurrentUser"));
        }

        [Fact]
        public void MessageOkAndCancelGiveOkAndCancel()
        {
            DialogResult ok = DialogResult.None, cancel = DialogResult.None;
            new Dialogs().On<frmMessage>(f => Get<Button>(f, "btnOK").PerformClick())
                .Run(() => ok = new frmMessage("SURE?", (int)DIALOGBUTTONS.OK_AND_CANCEL).ShowDialog());
            new Dialogs().On<frmMessage>(f => Get<Button>(f, "btnCancel").PerformClick())
                .Run(() => cancel = new frmMessage("SURE?", FormButtons.OKCancel).ShowDialog());

            Assert.Equal(DialogResult.OK, ok);
            Assert.Equal(DialogResult.Cancel, cancel);
        }

        [Fact]
        public void QuotedValuePassesAsParameterUnchanged()
        {
            string name = "O'Brien \"family\" ?";
            Assert.Equal(1, PVDatabase.IssueNonQuery("Insert Into PVGroups (GroupName) Values(?)", "FIRST"));
            // The shared ODBC command keeps no value from the call before.
            Assert.Equal(1, PVDatabase.IssueNonQuery("Insert Into PVGroups (GroupName) Values(?)", name));
            // A quote, double quote and question mark inside a bound value are stored and matched
            // unchanged.
            Assert.Equal(name, Rows("Select GroupName from PVGroups Where GroupName = ?", name)[0]["GroupName"]);
        }
    }
}

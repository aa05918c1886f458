/*
 * Checks adding, logging in, deleting and editing users from the main form through the VaultTest
 * helpers and Dialogs scripts. Secrets in PVUsers are compared with their encryption. Each test
 * reads back the row, the current user shown and GlobalVariables.
 */
using System.Data;
using System.Windows.Forms;
using Xunit;

namespace PasswordVault.Tests
{
    public class UserTests : VaultTest
    {
        [Fact]
        public void AddUserStoresSecretsEncryptedAndAsksForLoginAsNewUser()
        {
            frmMain main = StartAsAdmin();

            DataRow row = Rows("Select * from PVUsers")[0];
            Assert.Equal("ANN", row["FirstName"]);
            Assert.Equal(Encrypted("ann"), row["UserName"]);
            Assert.Equal(Encrypted("pw1"), row["UserPWD"]);
            Assert.Equal(Encrypted("REX"), row["ReminderAnswer"]);
            Assert.Equal(1, row["IsAdmin"]);
            // No row holds the user name, password or answer as plain text.
            Assert.Empty(Rows("Select * from PVUsers Where UserName = 'ann' OR UserPWD = 'pw1' OR ReminderAnswer = 'REX'"));
            Assert.Equal("ANN ADMIN", Text(main, "txtCurrentUser"));
        }

        [Fact]
        public void AddUserRefusesMissingNameUnequalPasswordsTakenNameAndAdminBoxOfNonAdmin()
        {
            frmMain main = StartAsAdmin();
            AddUser(main, "BOB", "USER", "bob", "pw2", false);
            // AddUser left the new non-admin user logged in.
            Assert.False(GlobalVariables.IsAdmin);

            Dialogs d = new Dialogs().On<frmAddUser>(f =>
            {
                Get<CheckBox>(f, "cbxIsAdmin").Checked = true;
                // The box is cleared at once for a non-admin, which gives the first message of the
                // list below.
                Assert.False(Get<CheckBox>(f, "cbxIsAdmin").Checked);
                // An empty first name is refused.
                FillUser(f, "", "NEW", "new", "pw3");
                Click(f, "btnSave_Click");
                FillUser(f, "NEW", "NEW", "new", "pw3");
                Enter(f, "txtPassword2", "other");
                Click(f, "btnSave_Click");
                // A user name the administrator already holds is refused.
                FillUser(f, "NEW", "NEW", "ann", "pw3");
                Click(f, "btnSave_Click");
                Click(f, "btnCancel_Click");
            });
            // Four Ok steps, one for each refusal message; the form is then cancelled, so no user
            // is added.
            d.Ok().Ok().Ok().Ok().Run(() => Click(main, "btnAddUser_Click"));

            Assert.Equal(new[] { "YOU MUST BE AN ADMINISTRATOR TO ASSIGN A USER AS AN ADMINISTRATOR", "FIRST NAME IS REQUIRED",
                "PASSWORDS DO NOT MATCH", "THIS USER NAME IS ALREADY TAKEN" }, d.Messages);
            Assert.Equal(2, Rows("Select * from PVUsers").Count);
            Assert.Equal("BOB USER", Text(main, "txtCurrentUser"));
        }

        [Fact]
        public void LogInOutThenCancelLeavesNoUser()
        {
            frmMain main = StartAsAdmin();

            new Dialogs().On<frmLogin>(f => Click(f, "btnCancel_Click")).Run(() => Click(main, "btnLogOut_Click"));

            Assert.Equal("PLEASE LOG IN", Text(main, "txtCurrentUser"));
            Assert.Equal(0, GlobalVariables.UserID);
            Assert.False(GlobalVariables.IsAdmin);
        }

        [Fact]
        public void OnlyAdminIsNotDeletedAndConfirmedDeleteRemovesUserAndEntries()
        {
            frmMain main = StartAsAdmin();
            Dialogs refused = new Dialogs().Ok();
            // The only administrator cannot delete their own user.
            refused.Run(() => Click(main, "btnDeleteUser_Click"));
            Assert.StartsWith("THIS IS THE ONLY ADMIN", refused.Messages[0]);

            AddUser(main, "BOB", "USER", "bob", "pw2", false);
            AddEntry(main, "BOB MAIL");
            int bob = GlobalVariables.UserID;
            // The confirmation is answered with Ok, and the login that follows the deletion is
            // cancelled.
            Dialogs confirmed = new Dialogs().Ok().On<frmLogin>(f => Click(f, "btnCancel_Click"));
            confirmed.Run(() => Click(main, "btnDeleteUser_Click"));

            Assert.Equal("ARE YOU SURE YOU WANT TO DELETE USER BOB USER THIS ACTION IS NOT REVERSIBLE?", confirmed.Messages[0]);
            Assert.Empty(Rows("Select * from PVUsers Where UserID = ?", bob));
            // The deleted user's entries go with them.
            Assert.Empty(Rows("Select * from PVPasswords"));
            Assert.Equal(1, Rows("Select * from PVUsers").Count);
        }

        [Fact]
        public void AdministratorEditsAnotherUserThroughSelectUser()
        {
            frmMain main = StartAsAdmin();
            int ann = GlobalVariables.UserID;
            AddUser(main, "BOB", "USER", "bob", "pw2", false);
            LogIn(new Dialogs(), "ann", "pw1").Run(() => Click(main, "btnLogOut_Click"));

            string listed = null;
            // Queue order: the message asking for a fresh login, the login, then the select-user
            // form. Inside that form, the first edit click with no user chosen opens a message
            // answered by the next Ok. After a user is chosen, the second click opens frmAddUser,
            // whose save is confirmed by the last Ok before the script goes on.
            Dialogs d = LogIn(new Dialogs().Ok(), "ann", "pw1").On<frmSelectUser>(f =>
            {
                Click(f, "btnEditUser_Click");
                ListBox users = Get<ListBox>(f, "lstUsers");
                users.SelectedIndex = users.FindStringExact("BOB USER");
                Click(f, "btnEditUser_Click");
                // Read after the update, so the list must already show the edited name.
                listed = string.Join(",", users.Items.Count, users.Items[1]);
                Click(f, "btnDone_Click");
            }).Ok().On<frmAddUser>(f =>
            {
                Assert.Equal("bob", Text(f, "txtUserName"));
                Enter(f, "txtLastName", "BUILDER");
                Get<CheckBox>(f, "cbxIsAdmin").Checked = true;
                Click(f, "btnSave_Click");
            }).Ok();
            d.Run(() => Click(main, "btnEditUser_Click"));

            Assert.Equal(new[] { "FOR SECURITY REASONS, YOU MUST LOG IN TO EDIT A USER", "YOU MUST SELECT A USER", "USER HAS BEEN UPDATED" }, d.Messages);
            Assert.Equal("2,BOB BUILDER", listed);
            DataRow bob = Rows("Select * from PVUsers Where FirstName = 'BOB'")[0];
            Assert.Equal("BUILDER", bob["LastName"]);
            Assert.Equal(1, bob["IsAdmin"]);
            // Editing another user keeps the administrator logged in.
            Assert.Equal(ann, GlobalVariables.UserID);
            Assert.Equal("ANN ADMIN", Text(main, "txtCurrentUser"));
        }

        [Fact]
        public void UserWhoIsNotAdminEditsOwnUserAndSeesNewName()
        {
            frmMain main = StartAsAdmin();
            AddUser(main, "BOB", "USER", "bob", "pw2", false);

            // A non-admin goes from the login straight to their own user form, with no select-user
            // form.
            LogIn(new Dialogs().Ok(), "bob", "pw2").On<frmAddUser>(f =>
            {
                Assert.Equal("BOB", Text(f, "txtFirstName"));
                Enter(f, "txtFirstName", "ROBERT");
                Click(f, "btnSave_Click");
            }).Ok().Run(() => Click(main, "btnEditUser_Click"));

            Assert.Equal("ROBERT USER", Text(main, "txtCurrentUser"));
        }
    }
}

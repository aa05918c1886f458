/*
 * Checks the settings dialog and what depends on it: the idle timeout and the idle timer's
 * log-off, and the user buttons after Done and after logging in again. It also covers groups that
 * share entries with their members, and the expiry announcements at login. AddUser leaves the new
 * user logged in, so tests log the administrator back in before admin-only steps.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace PasswordVault.Tests
{
    public class SettingsTests : VaultTest
    {
        /// <summary>SETTINGS as ANN: adds group FAMILY and puts BOB in it.</summary>
        static void PutBobInFamily(frmMain main)
        {
            new Dialogs().On<frmSettings>(f =>
            {
                Enter(f, "txtGroupName", "FAMILY");
                Click(f, "btnAddGroup_Click");
                ListBox users = Get<ListBox>(f, "lstUsers");
                // Selects the non-admin user, so checking the group's box below makes that user a
                // member.
                users.SelectedIndex = users.FindStringExact("BOB USER");
                // Index 0 is the group just added, the only one.
                Get<CheckedListBox>(f, "clbGroups").SetItemChecked(0, true);
                Click(f, "btnDone_Click");
            }).Run(() => Click(main, "btnSettings_Click"));
        }

        [Fact]
        public void IdleTimeoutIsSavedAndItsTickLogsUserOff()
        {
            frmMain main = StartAsAdmin();

            Dialogs d = new Dialogs().On<frmSettings>(f =>
            {
                // The value is in minutes: 2 is saved, copied to GlobalVariables.IdleTimeout and
                // gives a timer interval of 2 × 60 × 1000 = 120000 ms.
                Get<NumericUpDown>(f, "numIdleTimeout").Value = 2;
                Click(f, "btnSave_Click");
                Click(f, "btnDone_Click");
            }).Ok();
            d.Run(() => Click(main, "btnSettings_Click"));
            Assert.Equal(new[] { "CHANGES HAVE BEEN SAVED" }, d.Messages);
            Assert.Equal(2, Rows("Select * from PVSettings")[0]["IdleTimeout"]);
            Assert.Equal(2, GlobalVariables.IdleTimeout);
            Assert.Equal(2 * 60 * 1000, Get<Timer>(main, "idleTimer").Interval);

            // The tick shows the log-off message and then a login; cancelling that login must
            // leave no user.
            Dialogs idle = new Dialogs().Ok().On<frmLogin>(f => Click(f, "btnCancel_Click"));
            idle.Run(() => Click(main, "idleTimer_Tick"));
            Assert.Equal(new[] { "TO PROTECT YOUR PASSWORDS, THE USER HAS BEEN LOGGED OFF DUE TO INACTIVITY" }, idle.Messages);
            Assert.Equal(0, GlobalVariables.UserID);
            Assert.Equal("PLEASE LOG IN", Text(main, "txtCurrentUser"));
        }

        /// <summary>ADD NEW PASSWORD, EDIT USER and DELETE USER are on, and ADD NEW PASSWORD adds an entry.</summary>
        static void AssertUserButtonsWork(frmMain main)
        {
            foreach (string button in new[] { "btnAddNewPassword", "btnEditUser", "btnDeleteUser" })
                Assert.True(Get<Control>(main, button).Enabled, button);
            AddEntry(main, "MAIL");
            Assert.Equal(new[] { "MAIL" }, Listed(main));
        }

        [Fact]
        public void DoneInSettingsWithNoEntryChosenLeavesUserButtonsOn()
        {
            frmMain main = StartAsAdmin();
            // Done with no entry chosen must not turn the user buttons off.
            new Dialogs().On<frmSettings>(f => Click(f, "btnDone_Click")).Run(() => Click(main, "btnSettings_Click"));
            AssertUserButtonsWork(main);
        }

        [Fact]
        public void LoginAfterIdleLogOffTurnsUserButtonsBackOn()
        {
            frmMain main = StartAsAdmin();
            // The timeout is set directly, and the login after the log-off must turn the user
            // buttons back on.
            GlobalVariables.IdleTimeout = 2;
            LogIn(new Dialogs().Ok(), "ann", "pw1").Run(() => Click(main, "idleTimer_Tick"));
            Assert.Equal("ANN ADMIN", Text(main, "txtCurrentUser"));
            AssertUserButtonsWork(main);
        }

        [Fact]
        public void GroupEntryIsSharedWithMembersWhoCannotChangeItsGroup()
        {
            frmMain main = StartAsAdmin();
            AddUser(main, "BOB", "USER", "bob", "pw2", false);
            LogIn(new Dialogs(), "ann", "pw1").Run(() => Click(main, "btnLogOut_Click"));
            PutBobInFamily(main);
            // One UserGroupIDs row links the user to the group.
            Assert.Equal(1, Rows("Select * from UserGroupIDs Where GroupID = ?", (int)Rows("Select * from PVGroups")[0]["GroupID"]).Count);
            AddEntry(main, "PRIVATE MAIL");
            // Index 1 of the group box is FAMILY, so this entry belongs to the group.
            AddEntry(main, "HOME WIFI", "", () => Get<ComboBox>(main, "cbxGroup").SelectedIndex = 1);

            LogIn(new Dialogs(), "bob", "pw2").Run(() => Click(main, "btnLogOut_Click"));
            // The member sees the group's entry but not the administrator's own one.
            Assert.Equal(new[] { "HOME WIFI" }, Listed(main));

            Select(main, "HOME WIFI");
            Click(main, "btnEdit_Click");
            ComboBox group = Get<ComboBox>(main, "cbxGroup");
            // Two Ok steps, since the member's change of group opens two messages, one of them the
            // refusal.
            Dialogs d = new Dialogs().Ok().Ok();
            d.Run(() => group.SelectedIndex = 0);
            Assert.Contains("YOU MUST EITHER OWN THIS PASSWORD OR BE AN ADMINISTRATOR TO CHANGE THE GROUP", d.Messages);
            // The refused change is undone and FAMILY stays selected.
            Assert.Equal("FAMILY", group.Text);
        }

        [Fact]
        public void GroupControlsAreForAdministratorsAndNeedAName()
        {
            frmMain main = StartAsAdmin();
            Dialogs d = new Dialogs().On<frmSettings>(f =>
            {
                Click(f, "btnAddGroup_Click");
                Click(f, "btnDone_Click");
            }).Ok();
            d.Run(() => Click(main, "btnSettings_Click"));
            // Without a group name the add is refused and no row is written.
            Assert.Equal(new[] { "GROUP NAME IS REQUIRED" }, d.Messages);
            Assert.Empty(Rows("Select * from PVGroups"));

            AddUser(main, "BOB", "USER", "bob", "pw2", false);
            bool[] enabled = null;
            new Dialogs().On<frmSettings>(f =>
            {
                enabled = new[] { Get<Control>(f, "lstUsers").Enabled, Get<Control>(f, "clbGroups").Enabled,
                    Get<Control>(f, "txtGroupName").Enabled, Get<Control>(f, "btnAddGroup").Enabled, Get<Control>(f, "btnSave").Enabled };
                Click(f, "btnDone_Click");
            }).Run(() => Click(main, "btnSettings_Click"));
            // After AddUser the non-admin user is logged in, so the group controls are off while
            // Save stays on.
            Assert.Equal(new[] { false, false, false, false, true }, enabled);
        }

        [Fact]
        public void LoginAnnouncesOwnAndGroupEntriesExpiringWithinFiveDays()
        {
            frmMain main = StartAsAdmin();
            AddUser(main, "BOB", "USER", "bob", "pw2", false);
            LogIn(new Dialogs(), "ann", "pw1").Run(() => Click(main, "btnLogOut_Click"));
            PutBobInFamily(main);
            AddEntry(main, "SHARED", "", () => { Choose(main, DateTime.Today.AddDays(2)); Get<ComboBox>(main, "cbxGroup").SelectedIndex = 1; });
            // The one Ok answers the announcement for SHARED, which expires in two days.
            LogIn(new Dialogs(), "bob", "pw2").Ok().Run(() => Click(main, "btnLogOut_Click"));
            AddEntry(main, "SOON", "", () => Choose(main, DateTime.Today.AddDays(4)));
            AddEntry(main, "LATER", "", () => Choose(main, DateTime.Today.AddDays(30)));

            Dialogs d = LogIn(new Dialogs(), "bob", "pw2").Ok().Ok();
            d.Run(() => Click(main, "btnLogOut_Click"));

            // Sorted so the check does not depend on the order the messages came in; LATER, 30
            // days away, gives none.
            d.Messages.Sort();
            Assert.Equal(new[] { "Password SHARED is expiring in 2 day(s)", "Password SOON is expiring in 4 day(s)" }, d.Messages);
        }
    }
}

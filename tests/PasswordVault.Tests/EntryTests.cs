/*
 * Checks the password entries of the main form. It covers what ADD NEW PASSWORD, EDIT, SAVE
 * CHANGES and DELETE write to PVPasswords, PVURLS and PVNotes, and what selecting an entry shows
 * again. Entries come from VaultTest.AddEntry, so user name, password and account number derive
 * from the description. Stored secrets are compared with the encryption of the same plain text.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Xunit;

namespace PasswordVault.Tests
{
    public class EntryTests : VaultTest
    {
        [Fact]
        public void AddEntryEncryptsSecretsAndStoresLongTextInPieces()
        {
            frmMain main = StartAsAdmin();
            // The URL is 303 characters long and the notes 564. The row counts of 2 and 3 show
            // that long text is split over several rows, and reading back must join the pieces in
            // order.
            string url = "http://example.invalid/" + new string('u', 280);
            // The apostrophe checks that quoted text is stored unchanged.
            string notes = new string('n', 260) + "it's" + new string('m', 300);
            // The non-ASCII letters must survive encryption and decryption.
            AddEntry(main, "BANK", notes, () => { Enter(main, "txtURL", url); Enter(main, "txtPassword", "sécret-BÄNK"); });

            DataRow row = Rows("Select * from PVPasswords")[0];
            Assert.Equal("BANK", row["Description"]);
            Assert.Equal(Encrypted("login-BANK"), row["UserName"]);
            Assert.Equal(Encrypted("sécret-BÄNK"), row["UserPWD"]);
            Assert.Equal(Encrypted("1234"), row["AccountNumber"]);
            Assert.Equal(2, Rows("Select * from PVURLS").Count);
            Assert.Equal(3, Rows("Select * from PVNotes").Count);

            Select(main, "BANK");
            Assert.Equal("sécret-BÄNK", Text(main, "txtPassword"));
            Assert.Equal(url, Text(main, "txtURL"));
            Assert.Equal(notes, Text(main, "txtNotes"));
        }

        [Fact]
        public void SixthEntryIsRefusedWhileUnregistered()
        {
            frmMain main = StartAsAdmin();
            // Five entries are allowed on an unregistered vault, so the sixth click must be
            // refused.
            for (int i = 1; i <= 5; i++)
                AddEntry(main, "ENTRY " + i);

            Dialogs d = new Dialogs().Ok();
            d.Run(() => Click(main, "btnAddNewPassword_Click"));

            Assert.Equal(new[] { "YOU MUST REGISTER THE SOFTWARE TO ADD MORE THAN 5 PASSWORDS" }, d.Messages);
            // The refusal adds no row.
            Assert.Equal(5, Rows("Select * from PVPasswords").Count);
        }

        [Fact]
        public void ChosenEntryIsShownMaskedAndEachFieldShowsAndHides()
        {
            frmMain main = StartAsAdmin();
            AddEntry(main, "MAIL");
            AddEntry(main, "BANK");

            Select(main, "MAIL");
            Assert.Equal("login-MAIL", Text(main, "txtUserName"));
            Assert.Equal("secret-MAIL", Text(main, "txtPassword"));
            foreach (string field in new[] { "UserName", "Password", "AccountNumber" })
            {
                TextBox box = Get<TextBox>(main, "txt" + field);
                // Each field has its own show-hide handler.
                string handler = field == "Password" ? "btnHideShowPWD_Click" : field == "UserName" ? "btnHideShowUserName_Click" : "btnHideShowAcctNumber_Click";
                // '*' masks the text and '\0' shows it; each click of the handler toggles between
                // them.
                Assert.Equal('*', box.PasswordChar);
                Click(main, handler);
                Assert.Equal('\0', box.PasswordChar);
                Click(main, handler);
                Assert.Equal('*', box.PasswordChar);
            }
        }

        [Fact]
        public void EditedEntryIsSavedAndListedUnderNewDescription()
        {
            frmMain main = StartAsAdmin();
            AddEntry(main, "MAIL", "old");

            Select(main, "MAIL");
            Click(main, "btnEdit_Click");
            Enter(main, "txtDescription", "WEB MAIL");
            Enter(main, "txtPassword", "changed");
            Enter(main, "txtNotes", "new");
            Click(main, "btnSaveChanges_Click");

            DataRow row = Rows("Select * from PVPasswords")[0];
            Assert.Equal("WEB MAIL", row["Description"]);
            Assert.Equal(Encrypted("changed"), row["UserPWD"]);
            Assert.Equal("new", Rows("Select * from PVNotes")[0]["Notes"]);
            Assert.Equal(new[] { "WEB MAIL" }, Listed(main));
        }

        [Fact]
        public void DeleteOkRemovesEntryWithItsRowsAndCancelKeepsIt()
        {
            frmMain main = StartAsAdmin();
            AddEntry(main, "MAIL", "note", () => Enter(main, "txtURL", "http://example.invalid"));

            Select(main, "MAIL");
            // Cancel on the confirmation keeps the entry.
            new Dialogs().Cancel().Run(() => Click(main, "btnDeletePassword_Click"));
            Assert.Equal(1, Rows("Select * from PVPasswords").Count);

            new Dialogs().Ok().Run(() => Click(main, "btnDeletePassword_Click"));
            Assert.Empty(Rows("Select * from PVPasswords"));
            // Deleting the entry also removes its URL and notes rows.
            Assert.Empty(Rows("Select * from PVURLS"));
            Assert.Empty(Rows("Select * from PVNotes"));
            Assert.Empty(Listed(main));
        }

        [Fact]
        public void ChosenDateIsSavedAndShownAndNeverSavesZero()
        {
            frmMain main = StartAsAdmin();
            DateTime day = new DateTime(2031, 3, 9);
            AddEntry(main, "DATED", "", () => Choose(main, day));
            // Choosing a day and then NEVER must store 0, not the day chosen first.
            AddEntry(main, "UNDATED", "", () => { Choose(main, day); Choose(main, null); });

            // The expiration is stored as an integer made of the year, month and day digits.
            Assert.Equal(20310309, Rows("Select * from PVPasswords Where Description = 'DATED'")[0]["PasswordExpires"]);
            Assert.Equal(0, Rows("Select * from PVPasswords Where Description = 'UNDATED'")[0]["PasswordExpires"]);
            Select(main, "DATED");
            // The date is shown in the short date format of the current culture.
            Assert.Equal(string.Format("{0:d}", day), Text(main, "txtPasswordExpires"));
            Select(main, "UNDATED");
            Assert.Equal("NEVER", Text(main, "txtPasswordExpires"));

            Click(main, "btnEdit_Click");
            // Cancel in the date chooser while editing an undated entry keeps NEVER.
            new Dialogs().On<frmChooseDate>(f => Click(f, "btnCancel_Click")).Run(() => Click(main, "btnSetExpirationDate_Click"));
            Assert.Equal("NEVER", Text(main, "txtPasswordExpires"));
        }

        [Fact]
        public void EditingOnlyNotesKeepsExpirationDate()
        {
            frmMain main = StartAsAdmin();
            AddEntry(main, "DATED", "", () => Choose(main, new DateTime(2031, 3, 9)));
            AddEntry(main, "UNDATED");

            Select(main, "DATED");
            Click(main, "btnEdit_Click");
            Enter(main, "txtNotes", "only the notes");
            Click(main, "btnSaveChanges_Click");

            // Saving with only the notes changed keeps the stored expiration.
            Assert.Equal(20310309, Rows("Select * from PVPasswords Where Description = 'DATED'")[0]["PasswordExpires"]);
        }
    }
}

/*
 * Provides the base class of the test classes and the Dialogs script that answers modal windows.
 * The constructor builds a working folder holding passwords.ini and a vault made by sqlite3 from
 * schema.sql, makes that folder current and resets GlobalVariables. Dispose stops the main forms'
 * timers, disposes the forms, closes the database and deletes the folder. In between, helpers use
 * reflection to read and set private controls and call private handlers, and they build the
 * scripts for starting, logging in, adding users and entries, and choosing dates.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using PasswordVault;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PasswordVault.Tests
{
    /// <summary>
    /// Each test runs in a fresh working folder holding passwords.ini and a passwords.mdb made from
    /// the shipped schema, with the session's statics as a new process has them.
    /// </summary>
    public abstract class VaultTest : IDisposable
    {
        /// <summary>
        /// A folder under the temp path named by a new GUID, so each test gets its own.
        /// </summary>
        protected readonly string Folder;
        readonly List<frmMain> _mains = new List<frmMain>();

        protected VaultTest()
        {
            // Closes any connection left by the previous test before the new vault is made.
            PVDatabase.CloseDB();
            Folder = Path.Combine(Path.GetTempPath(), "vault-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            string shipped = AppDomain.CurrentDomain.BaseDirectory;
            File.Copy(Path.Combine(shipped, "passwords.ini"), Path.Combine(Folder, "passwords.ini"));
            // sqlite3 runs schema.sql inside the new folder, creating passwords.mdb there; a
            // nonzero exit code fails the test.
            Process sqlite = Process.Start(new ProcessStartInfo("sqlite3",
                "passwords.mdb \".read '" + Path.Combine(shipped, "schema.sql") + "'\"")
                { WorkingDirectory = Folder, UseShellExecute = false });
            sqlite.WaitForExit();
            Assert.Equal(0, sqlite.ExitCode);
            // The tests and the program name passwords.mdb and passwords.ini by relative path, so
            // the new folder must be the current directory.
            Directory.SetCurrentDirectory(Folder);
            PVDatabase.DBMS = ConstantVariables.MSACCESS;
            // Every public field of GlobalVariables is reset: value types to their default through
            // Activator.CreateInstance (0 or false, for example) and references to null.
            foreach (FieldInfo f in typeof(GlobalVariables).GetFields())
                f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
        }

        public void Dispose()
        {
            foreach (frmMain main in _mains)
            {
                // The timers are stopped so they do not tick on a disposed form.
                Get<Timer>(main, "idleTimer").Stop();
                Get<Timer>(main, "backupTimer").Stop();
                main.Dispose();
            }
            // The connection is closed and the current directory moved off the folder first, since
            // Windows does not delete a folder that is in use.
            PVDatabase.CloseDB();
            Directory.SetCurrentDirectory(Path.GetTempPath());
            Directory.Delete(Folder, true);
        }

        protected static T Get<T>(object form, string field)
        {
            // Reads a non-public instance field by name, which is how the forms hold their
            // controls. A wrong name makes GetField give null, and GetValue then throws a
            // NullReferenceException.
            return (T)form.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        protected static string Text(object form, string control)
        {
            return Get<Control>(form, control).Text;
        }

        protected static void Enter(object form, string control, string text)
        {
            Get<Control>(form, control).Text = text;
        }

        /// <summary>Calls a form's handler, as a click on the control would.</summary>
        protected static void Click(object form, string handler)
        {
            // Passes a null sender and empty EventArgs. Any dialog the handler opens runs modally
            // inside Invoke, so such calls must sit inside Dialogs.Run, and exceptions arrive
            // wrapped in TargetInvocationException.
            form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(form, new object[] { null, EventArgs.Empty });
        }

        protected static DataRowCollection Rows(string sql, params object[] values)
        {
            // Values bind to the ? marks in order, and the rows of the first table are returned.
            return PVDatabase.GetDataSet(null, sql, values).Tables[0].Rows;
        }

        protected static string Encrypted(string plain)
        {
            // The equality checks rely on this giving the same text for the same input each time.
            return new Security().EncryptTripleDES(plain);
        }

        /// <summary>Starts the program on the vault; the login it asks for is cancelled unless a script is given.</summary>
        protected frmMain Start(Dialogs login = null)
        {
            frmMain main = null;
            (login ?? new Dialogs().On<frmLogin>(f => Click(f, "btnCancel_Click"))).Run(() => main = new frmMain());
            _mains.Add(main);
            main.Show();
            return main;
        }

        protected static Dialogs LogIn(Dialogs d, string user, string password)
        {
            return d.On<frmLogin>(f => { Enter(f, "txtUserName", user); Enter(f, "txtPassword", password); Click(f, "btnLogIn_Click"); });
        }

        protected static void FillUser(frmAddUser f, string first, string last, string user, string password)
        {
            Enter(f, "txtFirstName", first);
            Enter(f, "txtLastName", last);
            Enter(f, "txtRecoveryQuestion", "PET");
            Enter(f, "txtRecoveryAnswer", "REX");
            Enter(f, "txtUserName", user);
            Enter(f, "txtPassword1", password);
            Enter(f, "txtPassword2", password);
        }

        /// <summary>ADD USER, then the login that follows it as the new user.</summary>
        protected static void AddUser(frmMain main, string first, string last, string user, string password, bool admin)
        {
            // The steps are the user form, the Ok for its message, and then the login as the new
            // user.
            LogIn(new Dialogs().On<frmAddUser>(f =>
            {
                FillUser(f, first, last, user, password);
                Get<CheckBox>(f, "cbxIsAdmin").Checked = admin;
                Click(f, "btnSave_Click");
            }).Ok(), user, password).Run(() => Click(main, "btnAddUser_Click"));
        }

        /// <summary>A new vault with administrator ANN (ann/pw1) logged in.</summary>
        protected frmMain StartAsAdmin()
        {
            frmMain main = Start();
            AddUser(main, "ANN", "ADMIN", "ann", "pw1", true);
            return main;
        }

        /// <summary>ADD NEW PASSWORD, fill the entry, do what else is given, then SAVE CHANGES.</summary>
        protected static void AddEntry(frmMain main, string description, string notes = "", Action more = null)
        {
            // For the description MAIL the entry gets login-MAIL, secret-MAIL and account number
            // 1234.
            Click(main, "btnAddNewPassword_Click");
            Enter(main, "txtDescription", description);
            Enter(main, "txtUserName", "login-" + description);
            Enter(main, "txtPassword", "secret-" + description);
            Enter(main, "txtAccountNumber", "1234");
            Enter(main, "txtNotes", notes);
            if (more != null)
                more();
            Click(main, "btnSaveChanges_Click");
        }

        /// <summary>SET EXPIRATION DATE: picks the day, or NEVER for null.</summary>
        protected static void Choose(frmMain main, DateTime? day)
        {
            new Dialogs().On<frmChooseDate>(f =>
            {
                if (day == null)
                {
                    Click(f, "btnNever_Click");
                    return;
                }
                Get<MonthCalendar>(f, "calDate").SetDate(day.Value);
                Click(f, "btnOK_Click");
            }).Run(() => Click(main, "btnSetExpirationDate_Click"));
        }

        protected static void Select(frmMain main, string description)
        {
            ListView list = Get<ListView>(main, "lstPasswords");
            // Clears the selection first, so only items whose text equals the description end up
            // selected; if several match, all are selected.
            list.SelectedItems.Clear();
            foreach (ListViewItem item in list.Items)
            {
                if (item.Text == description)
                    item.Selected = true;
            }
        }

        protected static List<string> Listed(frmMain main)
        {
            List<string> list = new List<string>();
            foreach (ListViewItem item in Get<ListView>(main, "lstPasswords").Items)
                list.Add(item.Text);
            return list;
        }
    }

    /// <summary>
    /// Answers, in order, the modal dialogs that a call opens, as a user would: a timer started
    /// before the call ticks inside each dialog's message loop and acts on the newest one.
    /// </summary>
    public sealed class Dialogs
    {
        /// <summary>
        /// Each step pairs the form type expected next with the action to run on it.
        /// </summary>
        readonly Queue<KeyValuePair<Type, Action<Form>>> _steps = new Queue<KeyValuePair<Type, Action<Form>>>();
        /// <summary>
        /// Dialogs that no step matched, each kept as its type name and text.
        /// </summary>
        readonly List<string> _unexpected = new List<string>();
        /// <summary>
        /// The text of each frmMessage a step answered, in order.
        /// </summary>
        public readonly List<string> Messages = new List<string>();
        /// <summary>
        /// Set while a step's action is posted but has not yet run, so later ticks cannot match the
        /// same form again.
        /// </summary>
        bool _posted;
        /// <summary>
        /// Counts ticks during which a modal form waited without a matching step; 150 ticks at 30
        /// ms is about 4.5 seconds.
        /// </summary>
        int _waited;

        public Dialogs On<T>(Action<T> act) where T : Form
        {
            _steps.Enqueue(new KeyValuePair<Type, Action<Form>>(typeof(T), f => act((T)f)));
            return this;
        }

        /// <summary>Expects a frmMessage and answers it with OK.</summary>
        public Dialogs Ok()
        {
            return On<frmMessage>(f => f.DialogResult = DialogResult.OK);
        }

        public Dialogs Cancel()
        {
            return On<frmMessage>(f => f.DialogResult = DialogResult.Cancel);
        }

        public void Run(Action call)
        {
            // A Windows Forms timer ticks on the UI thread, so it also ticks inside the message
            // loop of each modal dialog the call opens.
            Timer timer = new Timer();
            timer.Interval = 30;
            timer.Tick += Tick;
            timer.Start();
            try
            {
                call();
            }
            finally
            {
                timer.Stop();
                timer.Dispose();
            }
            // Checked after the timer stops: no stray dialog may have opened, and every queued
            // step must have been used.
            Assert.True(_unexpected.Count == 0, "unexpected dialog(s): " + string.Join(" | ", _unexpected));
            Assert.True(_steps.Count == 0, _steps.Count + " dialog(s) did not open; messages: " + string.Join(" | ", Messages));
        }

        void Tick(object sender, EventArgs e)
        {
            if (_posted)
                return;
            Form top = null;
            // Keeps the last visible modal form in Application.OpenForms, taken to be the newest.
            foreach (Form f in Application.OpenForms)
            {
                if (f.Visible && f.Modal)
                    top = f;
            }
            if (top == null)
                return;
            // For a message this is the label's text, otherwise the form's title.
            string text = top is frmMessage ? top.Controls["lblMessage"].Text : top.Text;
            if (_steps.Count > 0 && _steps.Peek().Key.IsInstanceOfType(top))
            {
                Action<Form> act = _steps.Dequeue().Value;
                if (top is frmMessage)
                    Messages.Add(text);
                _posted = true;
                _waited = 0;
                // The action is posted to the form's message loop and runs after Tick returns. It
                // clears _posted first, so the next tick can handle a dialog that the action
                // itself opens.
                top.BeginInvoke(new Action(() => { _posted = false; act(top); }));
            }
            else if (++_waited > 150)
            {
                _unexpected.Add(top.GetType().Name + ": " + text);
                _waited = 0;
                // Setting DialogResult closes the modal form, so the call can go on and Run can
                // report the stray dialog.
                top.DialogResult = DialogResult.Cancel;
            }
        }
    }
}

/*
 * Tests WithMessage, Login and Transactor against a throwaway SQLite file that holds one parcel
 * table. The constructor points Transactor.GetConnection at that file, so the code under test
 * opens its own connections. The Execute helper opens a separate connection to set up and check
 * data outside any transaction. Error paths show a message box, so those calls run through Ui.Run
 * with a Ui.Message step that records the text and closes the box. Without that step, the modal
 * box would block the test until Ui's timeout closes every window.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DBMapper;
using DBMapper.Dictionaries;
using DBMapper.Service;
using Mono.Data.Sqlite;
using Utils.Service;
using Xunit;

namespace Utils.Tests
{
    public class ServiceTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own database file, which Dispose deletes.
        /// </summary>
        readonly string db_ = Path.Combine(Path.GetTempPath(), "utils-" + Guid.NewGuid() + ".db");

        public ServiceTests()
        {
            Transactor.GetConnection = () => new SqliteConnection("Data Source=" + db_);
            // Opening the first connection creates the database file, and this statement creates
            // the table in it.
            Execute("CREATE TABLE parcel (name TEXT)");
        }

        public void Dispose()
        {
            Transactor.GetConnection = null;
            File.Delete(db_);
        }

        object Execute(string sql, string name = null)
        {
            using (var connection = new SqliteConnection("Data Source=" + db_))
            {
                connection.Open();
                var command = connection.CreateCommand();
                command.CommandText = sql;
                command.Parameters.Add(new SqliteParameter("@name", name));
                return command.ExecuteScalar();
            }
        }

        /// <summary>
        /// Inserts a parcel inside the transaction in progress
        /// </summary>
        static void Insert(string name)
        {
            // Uses the connection and transaction that InTransaction made current. Setting
            // command.Transaction enlists the insert, so a rollback undoes it.
            var command = Transactor.Transaction.Connection.CreateCommand();
            command.Transaction = Transactor.Transaction;
            command.CommandText = "INSERT INTO parcel (name) VALUES (@name)";
            var parameter = command.CreateParameter();
            parameter.ParameterName = "@name";
            parameter.Value = name;
            command.Parameters.Add(parameter);
            command.ExecuteNonQuery();
        }

        [Fact]
        public void Run_GivesTrueOnSuccessAndShowsTheErrorOtherwise()
        {
            bool ran = false, failed = true;
            string message = null;
            // Run returns true when the action completes without throwing.
            Assert.True(WithMessage.Run(() => ran = true));
            Assert.True(ran);

            // The exception's message appears in a message box that the Message step captures, and
            // Run returns false.
            Ui.Run(() => failed = WithMessage.Run(() => { throw new InvalidOperationException("disk full"); }),
                Ui.Message(text => message = text));
            Assert.False(failed);
            Assert.Equal("disk full", message);
        }

        [Fact]
        public void InTransaction_CommitsOnSuccess()
        {
            // After the commit, a separate connection sees one Lamp row, and
            // Transactor.Transaction is null again.
            Assert.True(WithMessage.InTransaction(() => Insert("Lamp"), IsolationLevel.Serializable));
            Assert.Equal(1L, Execute("SELECT COUNT(*) FROM parcel WHERE name = @name", "Lamp"));
            Assert.Null(Transactor.Transaction);
        }

        [Fact]
        public void InTransaction_RollsBackAndShowsTheError()
        {
            bool committed = true;
            string message = null;
            // The insert runs before the throw, so the zero count afterwards shows that it was
            // rolled back.
            Ui.Run(() => committed = WithMessage.InTransaction(() => { Insert("Lamp"); throw new Exception("no room"); }),
                Ui.Message(text => message = text));
            Assert.False(committed);
            Assert.Equal("no room", message);
            Assert.Equal(0L, Execute("SELECT COUNT(*) FROM parcel"));
            Assert.Null(Transactor.Transaction);
        }

        public class User
        {
            public int Id { get; set; }
            public string Name { get; set; }
        }

        [Fact]
        public void Authentificate_KeepsTheFormOpenUntilThePasswordIsRight()
        {
            // The user objects are listed by Name, with the first one preselected. The check
            // callback receives the Id of the chosen user, as in 9:guess.
            var users = new List<object>() { new User() { Id = 4, Name = "ann" }, new User() { Id = 9, Name = "bob" } };
            var tries = new List<string>();
            string[] names = null;
            string message = null, cleared = null;
            Icon icon = null, appIcon = SystemIcons.Shield;
            // The form takes its icon from App.Icon, which is static, so the finally block resets
            // it.
            App.Icon = appIcon;
            Func<ComboBox> userList = () => Ui.Find<ComboBox>(Ui.Top, "cbUser");

            try
            {
                // The first step picks bob and enters a wrong password. The check returns false, a
                // message mentioning the password appears, and the form stays open with the
                // password box emptied. The second step enters the right password, after which no
                // LoginForm remains open.
                Ui.Run(() => Login.Authentificate(() => users, (id, password) => { tries.Add(id + ":" + password); return password == "secret"; }),
                    Ui.On<LoginForm>(form =>
                    {
                        icon = form.Icon;
                        // A * marks the selected item, which records that ann is preselected.
                        names = userList().Items.Cast<KeyItem>().Select(k => k.Name + (userList().SelectedItem == k ? "*" : "")).ToArray();
                        userList().SelectedIndex = 1;
                        Ui.Find<TextBox>(form, "tbPassword").Text = "guess";
                        ((Button)form.AcceptButton).PerformClick();
                    }),
                    Ui.Message(text => message = text),
                    Ui.On<LoginForm>(form =>
                    {
                        cleared = Ui.Find<TextBox>(form, "tbPassword").Text;
                        Ui.Find<TextBox>(form, "tbPassword").Text = "secret";
                        ((Button)form.AcceptButton).PerformClick();
                    }));
            }
            finally
            {
                App.Icon = null;
            }

            Assert.Equal(new[] { "ann*", "bob" }, names);
            Assert.Same(appIcon, icon);
            Assert.Contains("password", message, StringComparison.OrdinalIgnoreCase);
            Assert.Equal("", cleared);
            Assert.Equal(new[] { "9:guess", "9:secret" }, tries);
            Assert.Empty(Application.OpenForms.OfType<LoginForm>());
        }
    }
}

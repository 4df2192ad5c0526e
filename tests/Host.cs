using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ChannelEditor;
using Mono.Data.Sqlite;
using Xunit;

// Registry and database are shared, so the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The stand-in installation of stubs/install-host.sh in a temporary folder, with Mono's
    /// registry there too (MONO_REGISTRY_PATH), so no test touches the machine's registry.
    /// </summary>
    static class Host
    {
        public static readonly string Root = FindRoot(AppDomain.CurrentDomain.BaseDirectory);
        /// <summary>
        /// The process id in the name keeps two test runs at the same time in separate folders.
        /// </summary>
        public static readonly string Dir = Path.Combine(Path.GetTempPath(), "channel-editor-tests-" + Process.GetCurrentProcess().Id);
        public static readonly string DataDir = Path.Combine(Dir, "data");
        /// <summary>
        /// The file keeps its Jet name, but Query opens it with SQLite.
        /// </summary>
        public static readonly string DbFile = Path.Combine(DataDir, "Channel Database", "hcwChanDB_5.mdb");

        /// <summary>
        /// Same "number name; " form that Ui.Rows returns, so a grid can be compared with it
        /// directly; ZDF appears twice, for presets 2 and 3.
        /// </summary>
        public const string Sample = "1 Das Erste; 2 ZDF; 3 ZDF; 4 3sat; 5 arte; 10 Deutschlandfunk; 11 Radio Eins, Berlin; 12 Bayern 3";

        static Host()
        {
            // Runs on the first use of any Host member, so a test touches Host before the form or
            // the script can read the registry.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Dir, "reg"));
        }

        static string FindRoot(string dir)
        {
            // Walks up from the build output to the folder that holds stubs/install-host.sh;
            // TrimEnd is needed because GetDirectoryName("/a/b/") gives "/a/b" and the loop would
            // not move.
            while (!File.Exists(Path.Combine(dir, "stubs", "install-host.sh")))
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            return dir;
        }

        /// <summary>Installs the host with a fresh sample database.</summary>
        public static void Install()
        {
            File.Delete(DbFile);
            int code;
            // Both paths are quoted so that a space in them stays inside one argument.
            Run("bash", "\"" + Path.Combine(Root, "stubs", "install-host.sh") + "\" \"" + DataDir + "\"", null, out code);
            Assert.Equal(0, code);
        }

        public static string Run(string file, string args, Action<ProcessStartInfo> setup, out int exitCode)
        {
            ProcessStartInfo info = new ProcessStartInfo(file, args);
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            if (setup != null)
                setup(info);
            using (Process p = Process.Start(info)) {
                // Output is read to the end before WaitForExit, so a child that fills the pipe
                // cannot leave both processes waiting on each other.
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                exitCode = p.ExitCode;
                return output;
            }
        }

        /// <summary>
        /// The download server stand-in on port 80 (downloads.example is 127.0.0.1 in /etc/hosts);
        /// one that already runs serves as well.
        /// </summary>
        public static void WithDownloadServer(Action body)
        {
            // If port 80 is already taken, this python exits, and the probe below reaches the
            // server that was running.
            Process server = Process.Start(new ProcessStartInfo("python3",
                "-m http.server 80 --bind 127.0.0.1 --directory \"" + Path.Combine(Root, "stubs", "downloads") + "\"") { UseShellExecute = false, RedirectStandardError = true });
            // Polls up to 100 times, 100 ms apart, about 10 s; if nothing answers, body still
            // runs.
            for (int i = 0; i < 100; i++) {
                try {
                    new System.Net.Sockets.TcpClient("127.0.0.1", 80).Close();
                    break;
                }
                catch (System.Net.Sockets.SocketException) {
                    Thread.Sleep(100);
                }
            }
            try {
                body();
            }
            finally {
                // A python that exited because the port was taken is not killed, so a server that
                // was already running keeps going.
                if (!server.HasExited)
                    server.Kill();
            }
        }

        /// <summary>Rows of a query, columns joined by '|'.</summary>
        public static string Query(string sql)
        {
            // Without FailIfMissing, SQLite creates an empty file when DbFile is missing, so the
            // query then fails on the missing table.
            using (SqliteConnection con = new SqliteConnection("Data Source=" + DbFile))
            using (SqliteCommand cmd = con.CreateCommand()) {
                con.Open();
                cmd.CommandText = sql;
                List<string> rows = new List<string>();
                using (SqliteDataReader rd = cmd.ExecuteReader())
                    while (rd.Read())
                        rows.Add(string.Join("|", Enumerable.Range(0, rd.FieldCount).Select(i => Convert.ToString(rd.GetValue(i)))));
                return string.Join("; ", rows);
            }
        }
    }

    /// <summary>
    /// Drives the real Form1_main on an STA thread, through its own handlers.
    /// </summary>
    static class Ui
    {
        /// <summary>
        /// Runs before (culture, answers to dialogs of the Load handler), then shows the main
        /// window and runs body on it.
        /// </summary>
        public static void Run(Action<Form1_main> body, Action before = null)
        {
            Exception error = null;
            Thread t = new Thread(() => {
                try {
                    if (before != null)
                        before();
                    // The form is disposed after body, which closes it before the thread ends.
                    using (Form1_main form = new Form1_main()) {
                        form.Show();
                        // Lets messages queued by Show be handled before body starts.
                        Application.DoEvents();
                        body(form);
                    }
                }
                catch (Exception e) {
                    error = e;
                }
            });
            // A window that hangs past the timeout does not keep the process alive.
            t.IsBackground = true;
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            Assert.True(t.Join(60000), "the window did not finish");
            if (error != null)
                throw new Exception(error.ToString());
        }

        public static object Call(object target, string method, params object[] args)
        {
            try {
                // Looks up by name only: an overloaded name throws AmbiguousMatchException, and a
                // missing one gives null, which fails with NullReferenceException.
                return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
            }
            catch (TargetInvocationException e) {
                // Hands on the handler's own exception instead of the reflection wrapper.
                throw e.InnerException;
            }
        }

        public static T Field<T>(object target, string name)
        {
            // Walks base types because GetField does not return private fields declared in a base
            // class.
            for (Type type = target.GetType(); type != null; type = type.BaseType) {
                FieldInfo f = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null)
                    return (T)f.GetValue(target);
            }
            throw new MissingFieldException(name);
        }

        public static DataGridView Grid(Form1_main form) { return Field<DataGridView>(form, "grid"); }

        public static string Status(Form1_main form) { return Field<ToolStripStatusLabel>(form, "toolStripStatusLabel1").Text; }

        /// <summary>The grid as "preset name" in row order.</summary>
        public static string Rows(Form1_main form)
        {
            return string.Join("; ", Grid(form).Rows.Cast<DataGridViewRow>().Select(r =>
                r.Cells["preferred_number"].Value + " " + r.Cells["preferred_name"].Value));
        }

        public static int Row(Form1_main form, string name, int nth = 0)
        {
            // nth picks among rows with the same name: in the sample order, ("ZDF", 1) is the row
            // of preset 3; too few matches throw from ElementAt.
            return Grid(form).Rows.Cast<DataGridViewRow>().Where(r => (string)r.Cells["preferred_name"].Value == name).ElementAt(nth).Index;
        }

        /// <summary>Types text into the preset cell of a row and ends the edit, as a user does.</summary>
        public static bool Edit(Form1_main form, int row, string text)
        {
            DataGridView grid = Grid(form);
            grid.CurrentCell = grid.Rows[row].Cells["preferred_number"];
            grid.BeginEdit(true);
            grid.EditingControl.Text = text;
            // False means the grid rejected the value during validation.
            return grid.EndEdit();
        }

        public static void SelectPresets(Form1_main form, params int[] rows)
        {
            DataGridView grid = Grid(form);
            grid.ClearSelection();
            foreach (int row in rows)
                grid.Rows[row].Cells["preferred_number"].Selected = true;
        }

        public static void Mouse(Form1_main form, string handler, int column, int row)
        {
            // Left button, one click, at position 0,0 of the cell.
            Call(form, handler, Grid(form), new DataGridViewCellMouseEventArgs(column, row, 0, 0,
                new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
        }

        /// <summary>
        /// Answers the next modal dialog whose class is typeName, from a timer of the UI thread.
        /// </summary>
        public static void Answer(string typeName, Action<Form> answer)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 100;
            timer.Tick += (s, e) => {
                // Ticks keep running inside the modal loop of the dialog, so the timer finds it
                // while ShowDialog is still blocking.
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == typeName && f.Visible);
                if (dialog != null) {
                    // Disposed before answering, so each call answers only one dialog.
                    timer.Dispose();
                    answer(dialog);
                }
            };
            timer.Start();
        }

        /// <summary>Answers a message box and keeps its text in texts.</summary>
        public static void AnswerMessage(List<string> texts, DialogResult result)
        {
            Answer("MessageBoxForm", f => {
                texts.Add(Field<string>(f, "msgbox_text"));
                // Setting DialogResult closes the modal form and becomes the value that ShowDialog
                // returns.
                f.DialogResult = result;
            });
        }

        /// <summary>Answers the next open or save file dialog with path.</summary>
        public static void AnswerFile(string path)
        {
            Answer("DialogForm", f => {
                // The form holds the file dialog in owner; the name is filled in and the button
                // clicked, as a user would do.
                object dialog = Field<object>(f, "owner");
                Field<ComboBox>(dialog, "fileNameComboBox").Text = path;
                Field<Button>(dialog, "openSaveButton").PerformClick();
            });
        }
    }
}

/*
 * Drives the main editor form against the sample channel database and checks the grid rows, status
 * texts, written files and the rows saved back. Expected rows are written as "preset name" pairs
 * joined by semicolons. The sample has TV at 1 Das Erste, 2 ZDF, 3 ZDF, 4 3sat, 5 arte, and radio
 * at 10 Deutschlandfunk, 11 Radio Eins, Berlin, 12 Bayern 3.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ChannelEditor;
using Xunit;

namespace Tests
{
    public class ChannelEditorTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so Host.Install runs before each test.
        /// </summary>
        public ChannelEditorTests()
        {
            Host.Install();
        }

        /// <summary>
        /// Ensures the test folder exists and removes any file left from an earlier run, so a test
        /// reads only what the form writes.
        /// </summary>
        static string TempFile(string name)
        {
            Directory.CreateDirectory(Host.Dir);
            string path = Path.Combine(Host.Dir, name);
            File.Delete(path);
            return path;
        }

        [Fact]
        public void Start_FillsGridSortedByPreset_AndRemembersRecordings()
        {
            Ui.Run(f => {
                Assert.Equal(Host.Sample, Ui.Rows(f));
                DataGridView grid = Ui.Grid(f);
                Assert.Equal("TV TV TV TV TV Radio Radio Radio",
                    string.Join(" ", grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["auxiliary_data"].Value)));
                // The second ZDF row has service type 25; the first has 1, as the sorting test
                // checks after a reload.
                Assert.Equal("25", grid.Rows[2].Cells["service_type"].Value);
                Assert.Equal("538000", grid.Rows[0].Cells["freq_actual"].Value);
                // Recording 1 is kept against 102 and recurring recording 1 against 106; the save
                // test shows both follow their channels when presets change.
                Assert.Equal(102, Ui.Field<Dictionary<int, int>>(f, "schedList")[1]);
                Assert.Equal(106, Ui.Field<Dictionary<int, int>>(f, "RecurringSchedList")[1]);
            });
        }

        [Fact]
        public void MissingDatabase_ShowsTheErrorAndOpensEmpty()
        {
            // Without the database file the form still opens, shows exactly one error and an empty
            // grid, and creates no new file.
            File.Delete(Host.DbFile);
            List<string> messages = new List<string>();
            Ui.Run(f => {
                Assert.Equal(0, Ui.Grid(f).Rows.Count);
                Assert.True(f.Visible);
            }, () => Ui.AnswerMessage(messages, DialogResult.OK));
            Assert.Contains("Unable to open the database file", Assert.Single(messages));
            Assert.False(File.Exists(Host.DbFile));
        }

        [Fact]
        public void TypedPreset_MovesChannel_ShiftsCollidingRun_AndRefusesBadNumbers()
        {
            Ui.Run(f => {
                Assert.True(Ui.Edit(f, Ui.Row(f, "arte"), "2"));
                // Typing 2 for arte, at 5, shifts the run 2, 3, 4 that it lands on up by one into
                // the gap arte left. Deutschlandfunk at 10 stays where it is.
                Assert.Equal("1 Das Erste; 2 arte; 3 ZDF; 4 ZDF; 5 3sat; 10 Deutschlandfunk; 11 Radio Eins, Berlin; 12 Bayern 3", Ui.Rows(f));

                DataGridView grid = Ui.Grid(f);
                foreach (string bad in new[] { "x", "-3" }) {
                    Assert.False(Ui.Edit(f, 0, bad));
                    // Each rejected text is discarded before the next try, so row 0 still reads 1
                    // Das Erste at the end.
                    grid.CancelEdit();
                    grid.EndEdit();
                }
                Assert.Equal("1 Das Erste", grid.Rows[0].Cells["preferred_number"].Value + " " + grid.Rows[0].Cells["preferred_name"].Value);
            });
        }

        [Fact]
        public void DragOnRowHeaders_SwapsPresetsStepByStep()
        {
            Ui.Run(f => {
                int arte = Ui.Row(f, "arte");
                Ui.Grid(f).ClearSelection();
                Ui.Grid(f).Rows[arte].Selected = true;
                // Column -1 is the row header. Dragging arte's header from preset 5 onto row 1
                // moves it past 3sat and both ZDFs, giving the same order as typing 2.
                Ui.Mouse(f, "grid_CellMouseDown", -1, arte);
                Ui.Mouse(f, "grid_CellMouseUp", -1, 1);
                Assert.Equal("1 Das Erste; 2 arte; 3 ZDF; 4 ZDF; 5 3sat; 10 Deutschlandfunk; 11 Radio Eins, Berlin; 12 Bayern 3", Ui.Rows(f));
            });
        }

        [Fact]
        public void MoveHere_MovesSelectedPresetsToThePressedRow()
        {
            Ui.Run(f => {
                Ui.SelectPresets(f, Ui.Row(f, "Deutschlandfunk"), Ui.Row(f, "Bayern 3"));
                // Deutschlandfunk takes 3sat's number 4, and 3sat, Bayern 3 and arte follow at 5,
                // 6 and 7, while Radio Eins keeps 11.
                Ui.Mouse(f, "grid_CellMouseDown", Ui.Grid(f).Columns["preferred_number"].Index, Ui.Row(f, "3sat"));
                Ui.Call(f, "moveHereToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.Equal("1 Das Erste; 2 ZDF; 3 ZDF; 4 Deutschlandfunk; 5 3sat; 6 Bayern 3; 7 arte; 11 Radio Eins, Berlin", Ui.Rows(f));
            });
        }

        [Fact]
        public void Renumber_GivesConsecutiveNumbersFromTheDialog()
        {
            Ui.Run(f => {
                // Rows 5 to 7 are the radio channels at 10, 11 and 12. A start of 20 numbers them
                // 20, 21, 22 and leaves the TV rows alone.
                Ui.SelectPresets(f, 5, 6, 7);
                Ui.Answer("RenumberForm", d => {
                    Ui.Field<NumericUpDown>(d, "startNumberNumericUpDown").Value = 20;
                    Ui.Field<Button>(d, "okButton").PerformClick();
                });
                Ui.Call(f, "renumberToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.Equal("1 Das Erste; 2 ZDF; 3 ZDF; 4 3sat; 5 arte; 20 Deutschlandfunk; 21 Radio Eins, Berlin; 22 Bayern 3", Ui.Rows(f));
            });
        }

        [Fact]
        public void SelectAllTvAndAllRadio()
        {
            Ui.Run(f => {
                DataGridView grid = Ui.Grid(f);
                // Only cells of the preset column are counted, so a row selected across several
                // columns appears once.
                Func<string> selected = () => string.Join(",", grid.SelectedCells.Cast<DataGridViewCell>()
                    .Where(c => c.OwningColumn.Name == "preferred_number").Select(c => c.RowIndex).OrderBy(i => i));
                Ui.Call(f, "selectAllTVToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.Equal("0,1,2,3,4", selected());
                Ui.Call(f, "selectAllRadioToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.Equal("5,6,7", selected());
            });
        }

        [Fact]
        public void Search_CountsNamesStartingWithText_AndStepsThroughThemWrapping()
        {
            Ui.Run(f => {
                DataGridView grid = Ui.Grid(f);
                // The lowercase z matches both ZDF rows, 1 and 2, so the first match is current
                // and the status reads 1 / 2.
                Ui.Field<ComboBox>(f, "searchComboBox").Text = "z";
                Assert.Equal("1 / 2", Ui.Status(f));
                Assert.Equal(1, grid.CurrentCell.RowIndex);
                Ui.Field<Button>(f, "findNextButton").PerformClick();
                Assert.Equal("2 / 2", Ui.Status(f));
                Assert.Equal(2, grid.CurrentCell.RowIndex);
                // Return in the search box steps forward and wraps from the last match to the
                // first; find previous wraps the other way.
                Ui.Call(f, "searchComboBox_KeyUp", null, new KeyEventArgs(Keys.Return));
                Assert.Equal("1 / 2", Ui.Status(f));
                Ui.Field<Button>(f, "findPrevButton").PerformClick();
                Assert.Equal("2 / 2", Ui.Status(f));

                // Only Bayern 3, row 7, starts with Ba, so the count becomes 1 / 1.
                Ui.Field<ComboBox>(f, "searchComboBox").Text = "Ba";
                Assert.Equal("1 / 1", Ui.Status(f));
                Assert.Equal(7, grid.CurrentCell.RowIndex);
            });
        }

        [Fact]
        public void SaveToDatabase_WritesPresets_AndRecordingsFollowTheirChannel()
        {
            Ui.Run(f => {
                // ZDF, id 2, goes from 2 to 7 and Deutschlandfunk, id 6, from 10 to 15. The
                // scheduled and recurring recordings on them take the new numbers 7 and 15 in the
                // database.
                Assert.True(Ui.Edit(f, Ui.Row(f, "ZDF"), "7"));
                Assert.True(Ui.Edit(f, Ui.Row(f, "Deutschlandfunk"), "15"));
                Ui.Call(f, "writeToDb");
                Assert.Equal("Changes were saved.", Ui.Status(f));
                Assert.Equal("1|1; 2|7; 3|3; 4|4; 5|5; 6|15; 7|11; 8|12", Host.Query("SELECT id, preferred_number FROM hcwChannels ORDER BY id"));
                Assert.Equal("1|7", Host.Query("SELECT ID, CHANNEL FROM hcwScheduledRecording"));
                Assert.Equal("1|15", Host.Query("SELECT ID, CHANNEL FROM hcwRecurringRecording"));

                Ui.Call(f, "writeToDb");
                Assert.Equal("No changes to write!", Ui.Status(f));
            });
        }

        [Fact]
        public void AfterAFailedLoad_SavingStillWrites()
        {
            // Blanking one service's auxiliary_data makes loading fail with a single format
            // message. The grid still takes edits and writes them.
            Host.Query("UPDATE hcwServices SET auxiliary_data = NULL WHERE id = 108");
            List<string> messages = new List<string>();
            Ui.Run(f => {
                Assert.True(Ui.Edit(f, Ui.Row(f, "arte"), "9"));
                Ui.Call(f, "writeToDb");
                Assert.Equal("Changes were saved.", Ui.Status(f));
            }, () => Ui.AnswerMessage(messages, DialogResult.OK));
            Assert.Equal("Input string was not in a correct format.", Assert.Single(messages));
            Assert.Equal("9", Host.Query("SELECT preferred_number FROM hcwChannels WHERE preferred_name = 'arte'"));
        }

        [Fact]
        public void ClosingWithUnsavedChanges_AsksAndYesSaves()
        {
            List<string> questions = new List<string>();
            Ui.Run(f => {
                Assert.True(Ui.Edit(f, Ui.Row(f, "arte"), "9"));
                // The answer is set before Close, because closing with an unsaved edit asks
                // whether to write to the database.
                Ui.AnswerMessage(questions, DialogResult.Yes);
                f.Close();
            });
            Assert.Equal(new[] { "Write changes to database?" }, questions);
            Assert.Equal("9", Host.Query("SELECT preferred_number FROM hcwChannels WHERE preferred_name = 'arte'"));
        }

        [Fact]
        public void SavedSortingLoadsBack_AndNameOnlyLinesApply()
        {
            string sorting = TempFile("sorting.txt");
            string names = TempFile("names.txt");
            // A names-only file puts its listed names first, Bayern 3 at 1 and arte at 2. The
            // empty line is skipped and the TV rows move behind them.
            File.WriteAllLines(names, new[] { "Bayern 3", "", "arte" });
            Ui.Run(f => {
                Ui.AnswerFile(sorting);
                Ui.Call(f, "saveSortingToolStripMenuItem_Click", null, EventArgs.Empty);
                // The seventh line is Radio Eins, Berlin: the preset, the name quoted because it
                // holds a comma, and a third value, 2.
                Assert.Equal("11, \"Radio Eins, Berlin\", 2", File.ReadAllLines(sorting)[6]);
                Assert.Equal(8, File.ReadAllLines(sorting).Length);

                Ui.AnswerFile(names);
                Ui.Call(f, "loadSortingToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.Equal("1 Bayern 3; 2 arte; 3 Das Erste; 4 ZDF; 5 ZDF; 6 3sat; 10 Deutschlandfunk; 11 Radio Eins, Berlin", Ui.Rows(f));

                Ui.AnswerFile(sorting);
                Ui.Call(f, "loadSortingToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.Equal(Host.Sample, Ui.Rows(f));
                // Reloading the saved file brings back the sample order, with row 1 again the ZDF
                // of service type 1.
                Assert.Equal("1", Ui.Grid(f).Rows[1].Cells["service_type"].Value);
            });
        }

        [Fact]
        public void DownloadSorting_AppliesTheChosenOne_CancelChangesNothing_FailureKeepsEditing()
        {
            // The downloaded sorting file is written to the folder that temp names, here the test
            // folder, where the test then finds it.
            Environment.SetEnvironmentVariable("temp", Host.Dir);
            Host.WithDownloadServer(() => Ui.Run(f => {
                // Cancelling the choice leaves the rows untouched.
                Ui.Answer("Form5_download", d => d.DialogResult = DialogResult.Cancel);
                Ui.Call(f, "downloadToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.Equal(Host.Sample, Ui.Rows(f));

                List<string> sortings = new List<string>();
                Ui.Answer("Form5_download", d => {
                    ListBox list = Ui.Field<ListBox>(d, "sortingListBox");
                    sortings.AddRange(list.Items.Cast<string>());
                    list.SelectedIndex = 0;
                    Ui.Field<Button>(d, "okButton").PerformClick();
                });
                Ui.Call(f, "downloadToolStripMenuItem_Click", null, EventArgs.Empty);
                // The index offers Radio first and Alphabetical. Choosing the first puts the radio
                // channels at 1 to 3 and the TV channels after them.
                Assert.Equal(new[] { "Radio first", "Alphabetical" }, sortings);
                Assert.Equal("1 Deutschlandfunk; 2 Radio Eins, Berlin; 3 Bayern 3; 4 Das Erste; 5 ZDF; 6 ZDF; 7 3sat; 8 arte", Ui.Rows(f));
                Assert.True(File.Exists(Path.Combine(Host.Dir, "sorting-radio-first.txt")));

                List<string> messages = new List<string>();
                // A missing file makes the download fail with one message naming the index URL.
                // Editing still works afterwards: arte typed as 1 pushes every other row down.
                Ui.Answer("Form5_download", d => {
                    ((Form5_download)d).retUrl = "http://downloads.example/files/missing.txt";
                    d.DialogResult = DialogResult.OK;
                });
                Ui.AnswerMessage(messages, DialogResult.OK);
                Ui.Call(f, "downloadToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.Contains("URL: http://downloads.example/files/channel-editor-index.txt", Assert.Single(messages));
                Assert.True(Ui.Edit(f, Ui.Row(f, "arte"), "1"));
                Assert.Equal("1 arte; 2 Deutschlandfunk; 3 Radio Eins, Berlin; 4 Bayern 3; 5 Das Erste; 6 ZDF; 7 ZDF; 8 3sat", Ui.Rows(f));
            }));
        }

        [Fact]
        public void ExportChannelNames_OneNameALineInUtf8()
        {
            string file = TempFile("names-export.txt");
            Ui.Run(f => {
                Ui.AnswerFile(file);
                Ui.Call(f, "saveNamesToolStripMenuItem_Click", null, EventArgs.Empty);
            });
            byte[] bytes = File.ReadAllBytes(file);
            // The file starts with the UTF-8 byte order mark, and a name holding a comma stays
            // whole on its own line.
            Assert.Equal(new byte[] { 0xEF, 0xBB, 0xBF }, bytes.Take(3));
            Assert.Equal("Das Erste,ZDF,ZDF,3sat,arte,Deutschlandfunk,Radio Eins, Berlin,Bayern 3", string.Join(",", File.ReadAllLines(file)));
        }

        [Fact]
        public void ExportChannelList_FixedWidthLines()
        {
            string file = TempFile("list-export.txt");
            Ui.Run(f => {
                Ui.AnswerFile(file);
                Ui.Call(f, "saveListToolStripMenuItem_Click", null, EventArgs.Empty);
            });
            string[] lines = File.ReadAllLines(file);
            Assert.Equal(8, lines.Length);
            // Each line has the preset, TV or Radio padded to five characters, three numbers
            // padded to fixed widths and the name, separated by semicolons.
            Assert.Equal("  1; TV   ;     1; 538000;   1; Das Erste", lines[0]);
            Assert.Equal(" 11; Radio;     2; 602000;   7; Radio Eins, Berlin", lines[6]);
        }

        [Fact]
        public void Help_OpensTheHelpWindow()
        {
            Ui.Run(f => {
                Ui.Call(f, "help1ToolStripMenuItem_Click", null, EventArgs.Empty);
                // Help opens without blocking and is owned by the main form, so the test finds it
                // among the open forms and closes it itself.
                Form help = Application.OpenForms.Cast<Form>().Single(h => h is Form3_help);
                Assert.Equal("WinTV Channel Editor Help", help.Text);
                Assert.Same(f, help.Owner);
                help.Close();
            });
        }

        [Fact]
        public void About_ShowsNameVersionBuildDateAndContact()
        {
            List<string> texts = new List<string>();
            Ui.Run(f => {
                Ui.Answer("Form4_about", d => {
                    texts.Add(d.Text);
                    // The dialog title comes first, then the label texts in the order the labels
                    // were added to the dialog.
                    texts.AddRange(d.Controls.OfType<Label>().Select(l => l.Text));
                    Ui.Field<Button>(d, "okButton").PerformClick();
                });
                Ui.Call(f, "aboutToolStripMenuItem_Click", null, EventArgs.Empty);
            });
            // The expected date is computed as the dialog computes it, from the program file's
            // last write time.
            string date = File.GetLastWriteTime(typeof(Form1_main).Assembly.Location).ToString("yyyy-MM-dd");
            Assert.Equal(new[] { "About", "WinTV Channel Editor", "Version 1.0.0.0", "Build date: " + date, "contact@mail.example" }, texts);
        }

        [Fact]
        public void GermanCulture_ShowsGermanTexts()
        {
            // With a de-DE culture, the menus, the preset column header and the save button show
            // German texts.
            Ui.Run(f => {
                Assert.Equal("Datei", Ui.Field<ToolStripMenuItem>(f, "file_ToolStripMenuItem").Text);
                Assert.Equal("Nach hier verschieben", Ui.Field<ToolStripMenuItem>(f, "moveHereToolStripMenuItem").Text);
                Assert.Equal("Platznummer", Ui.Grid(f).Columns["preferred_number"].HeaderText);
                Assert.Equal("In Datenbank speichern", Ui.Field<Button>(f, "writeToDbButton").Text);
            }, () => Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE"));
        }
    }
}

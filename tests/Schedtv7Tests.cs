/*
 * Runs the schedtv7 executable as a separate mono process against the sample database. Each test
 * checks the exit code, the console output and the rows left in hcwScheduledRecording. An optional
 * setup callback changes the child's environment, such as its time zone, language or registry
 * path.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Runs the built schedtv7.exe under mono as a child process, as its users do.
    /// </summary>
    public class Schedtv7Tests
    {
        public Schedtv7Tests()
        {
            // xUnit builds a new instance per test, so Host.Install runs before each one.
            Host.Install();
        }

        /// <summary>
        /// Quotes the exe path so a folder with spaces stays one argument; the output is returned
        /// and the exit code comes back through exitCode.
        /// </summary>
        static string Schedtv7(out int exitCode, string args, Action<ProcessStartInfo> setup = null)
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schedtv7.exe");
            return Host.Run("mono", "\"" + exe + "\" " + args, setup, out exitCode);
        }

        [Fact]
        public void AddsPendingRecording_ByPresetOrByName_StartAndEndInUtc()
        {
            int code;
            // Berlin summer time is UTC+2, so 20:15 is stored as 18:15 and ends 2700 seconds later
            // at 19:00. Recording 1, News, already exists, so the new rows get IDs 2 and 3.
            Schedtv7(out code, "-c:4 -date:2030-07-01 -time:20:15 -duration:2700 -title:Film",
                i => i.EnvironmentVariables["TZ"] = "Europe/Berlin");
            Assert.Equal(0, code);
            // The name holds a comma and a space, so the whole option is quoted. It resolves to
            // preset 11, and standby is stored as AT_COMPLETION 2.
            Schedtv7(out code, "\"-c:Radio Eins, Berlin\" -date:2030-01-02 -time:06:00:30 -duration:60 -title:Morning -finally:standby");
            Assert.Equal(0, code);
            Assert.Equal("1|2|News|0|2030-01-15 19:00:00|2030-01-15 19:15:00|0; "
                + "2|4|Film|0|2030-07-01 18:15:00|2030-07-01 19:00:00|0; "
                + "3|11|Morning|0|2030-01-02 06:00:30|2030-01-02 06:01:30|2",
                Host.Query("SELECT ID, CHANNEL, RECORDING_NAME, STATUS, strftime('%Y-%m-%d %H:%M:%S', START_TIME), "
                    + "strftime('%Y-%m-%d %H:%M:%S', END_TIME), AT_COMPLETION FROM hcwScheduledRecording ORDER BY ID"));
        }

        [Fact]
        public void DeleteRemovesTheRecordingOnThatChannelAndStart()
        {
            int code;
            Schedtv7(out code, "-c:ZDF -date:2030-01-15 -time:20:00 -duration:60 -title:Later");
            // Only recording 1, on preset 2 at 19:00, is removed; Later, added for ZDF at 20:00,
            // stays with ID 2.
            Schedtv7(out code, "-c:2 -date:2030-01-15 -time:19:00 delete");
            Assert.Equal(0, code);
            Assert.Equal("2|Later", Host.Query("SELECT ID, RECORDING_NAME FROM hcwScheduledRecording"));
        }

        [Fact]
        public void MissingParameters_PrintUsage()
        {
            int code;
            string output = Schedtv7(out code, "-c:2 -date:2030-01-15 -time:19:00 -title:NoDuration");
            Assert.Equal(3, code);
            Assert.Contains("Usage:", output);
            Assert.Contains("schedtv7 -c:Channel -date:YYYY-MM-DD -time:hh:mm -duration:Seconds -title:Name", output);
        }

        [Fact]
        public void Errors_UnknownPresetOrName_BadValue_FailedSave_NoInstallation()
        {
            int code;
            // The exit codes tell failures apart: 1 for an unknown preset, 2 for an unknown name,
            // 4 for an unparsable value or a failed save, and 101 without an installation.
            string output = Schedtv7(out code, "-c:99 -date:2030-01-15 -time:19:00 delete");
            Assert.Equal(1, code);
            Assert.Contains("This preset number does not exist in WinTV: 99", output);

            output = Schedtv7(out code, "-c:Nowhere -date:2030-01-15 -time:19:00 delete");
            Assert.Equal(2, code);
            Assert.Contains("This channel name does not exist in WinTV: Nowhere", output);

            output = Schedtv7(out code, "-c:2 -date:2030-13-45 -time:19:00 -duration:60 -title:X");
            Assert.Equal("schedtv7: Error parsing value '2030-13-45'", output.Trim());
            Assert.Equal(4, code);
            // After the parse error only recording 1 is present, so nothing was written.
            Assert.Equal("1", Host.Query("SELECT ID FROM hcwScheduledRecording"));

            // Renaming the table makes the save fail, which also ends with code 4.
            Host.Query("ALTER TABLE hcwScheduledRecording RENAME TO saved");
            Schedtv7(out code, "-c:2 -date:2030-01-16 -time:19:00 -duration:60 -title:X");
            Assert.Equal(4, code);

            // Pointing mono's registry at an empty folder leaves the child without the
            // installation's registry values.
            output = Schedtv7(out code, "-c:2 -date:2030-01-15 -time:19:00 delete",
                i => i.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(Host.Dir, "empty-registry"));
            Assert.Equal(101, code);
            Assert.Contains("It seems WinTV is not installed.", output);
        }

        [Fact]
        public void LogOptionWritesTheLogFile()
        {
            string log = Path.Combine(Host.Dir, "schedtv7.log");
            File.Delete(log);
            int code;
            Schedtv7(out code, "-c:ZDF -date:2030-01-15 -time:19:00 delete \"-log:" + log + "\"");
            Assert.Equal(0, code);
            string text = File.ReadAllText(log);
            Assert.Contains("Command Line Arguments:", text);
            Assert.Contains("preferred_number = 2", text);
            Assert.Contains("Number of pending recordings: 1", text);
        }

        [Fact]
        public void GermanCulture_GermanMessages()
        {
            int code;
            // LANG switches the child's messages to German.
            string output = Schedtv7(out code, "-c:99 -date:2030-01-15 -time:19:00 delete",
                i => i.EnvironmentVariables["LANG"] = "de_DE.UTF-8");
            Assert.Equal(1, code);
            Assert.Contains("Fehler - Diese Stationsnummer existiert nicht in WinTV: 99", output);
        }
    }
}

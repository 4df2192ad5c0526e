/*
 * Adds a scheduled recording to the TV service, or deletes pending ones, from command-line
 * options. Before Main runs, the static constructor finds a folder holding the three required
 * service DLLs and hooks AssemblyResolve so they load from there, ending the process if none is
 * found. Main then reads the data directory from the registry and parses arguments with CmdLine.
 * It resolves the channel argument to a preset number through the channel database, builds a
 * ScheduledRecording in UTC, saves it or deletes matching pending ones, and reloads the schedule.
 * The returned exit code names the step that failed, and the optional log is shared by all
 * methods.
 */
using System;
using System.Data.OleDb;
using System.Collections.Generic;
using System.IO;

namespace app {

    class Program {
        /// <summary>
        /// These codes are returned by Main or passed to Environment.Exit: 1 to 4 for argument and
        /// lookup errors, 101 when the install cannot be found and 102 for database errors, with 0
        /// meaning success.
        /// </summary>
        private const int EXITCODE_PRESET_NOT_FOUND = 1;
        private const int EXITCODE_CHANNELNAME_NOT_FOUND = 2;
        private const int EXITCODE_PARAMETERS_MISSING = 3;
        private const int EXITCODE_GENERAL_ERROR = 4;
        private const int EXITCODE_WINTV_NOT_INSTALLED = 101;
        private const int EXITCODE_OLEDB_ERROR = 102;

        /// <summary>
        /// Obtained in Main once the registry check passes, and used only for ReloadSchedule after
        /// a save or delete.
        /// </summary>
        private static TVServices.MultiMedia.ServiceFactory serviceFact;
        private static string name = "schedtv7";
        /// <summary>
        /// Stays null unless a -log option was given and its file could be opened, so every logging
        /// call tests it first.
        /// </summary>
        private static SH_Log log = null;
        /// <summary>
        /// The order matters: getWinTVAppDir probes only the first entry, while the static
        /// constructor requires all three.
        /// </summary>
        private static string[] requiredFiles = { "DataModel.dll", "MultiMediaServices.dll", "NativeMMS.dll" };

        /// <summary>
        /// Returns the first of three versioned subfolders under the registry's TVAppPath value
        /// that holds requiredFiles[0], trying them in the fixed order shown. It returns null when
        /// the key or value is missing, when no folder matches, or when any exception occurs.
        /// </summary>
        static private string getWinTVAppDir() {
            Microsoft.Win32.RegistryKey regKey = null;
            Microsoft.Win32.RegistryKey subKey = null;

            try {
                // The local machine's registry; a base key is not closed by Close().
                regKey = Microsoft.Win32.Registry.LocalMachine;

                // open up the base registry hive.
                subKey = regKey.OpenSubKey("Software\\Hauppauge\\radio");

                if (subKey != null) {
                    object val = subKey.GetValue("TVAppPath");

                    // this can happen if the registry key is there, but there is no
                    // TVAppPath value (ie - WinTV7 installation is not complete).
                    if (val != null) {
                        string appDir;

                        appDir = System.IO.Path.Combine((string)val, "WinTV7");
                        if (System.IO.File.Exists(System.IO.Path.Combine(appDir, requiredFiles[0]))) {
                            return appDir;
                        }

                        appDir = System.IO.Path.Combine((string)val, "WinTV8");
                        if (System.IO.File.Exists(System.IO.Path.Combine(appDir, requiredFiles[0]))) {
                            return appDir;
                        }

                        appDir = System.IO.Path.Combine((string)val, "WinTV10");
                        if (System.IO.File.Exists(System.IO.Path.Combine(appDir, requiredFiles[0]))) {
                            return appDir;
                        }
                    }
                }

            }
            catch {
                // ignore exceptions in this case, we will return null no matter what caused the fail.
            }
            finally {
                if (regKey != null)
                    regKey.Close();

                if (subKey != null)
                    subKey.Close();
            }

            return null;
        }

        /// <summary>
        /// Runs before Main, so the DLL folder is settled before any service type is touched. The
        /// application's own folder wins when it holds all three files. Otherwise the registry
        /// folder is used, but only if it also holds all three.
        /// </summary>
        static Program() {

            string assemblyDir = null;

            try {
                Boolean allFilesExist = true;
                foreach (string file in requiredFiles) {
                    allFilesExist &= System.IO.File.Exists(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file));
                }

                if (allFilesExist) {
                    assemblyDir = AppDomain.CurrentDomain.BaseDirectory;
                } else {
                    string appDir = getWinTVAppDir();
                    if (appDir != null) {
                        allFilesExist = true;
                        foreach (string file in requiredFiles) {
                            allFilesExist &= System.IO.File.Exists(System.IO.Path.Combine(appDir, file));
                        }
                        if (allFilesExist) {
                            assemblyDir = appDir;
                        }
                    }
                }

                // If both searches fail, the catch below prints the message and ends the process
                // with exit code 101 instead of returning.
                if (assemblyDir == null) {
                    throw new Exception(name + ": Cannot find required DLLs. Is WinTV installed?");
                }
            }
            catch (Exception e) {
                Console.WriteLine(e.Message);
                Environment.Exit(EXITCODE_WINTV_NOT_INSTALLED);
            }

            // The handler runs only when normal probing cannot load an assembly. It maps the three
            // known names to files in the captured assemblyDir and returns null for anything else,
            // which leaves that load failing.
            AppDomain.CurrentDomain.AssemblyResolve += delegate(object sender, ResolveEventArgs e) {
                System.Reflection.AssemblyName name = new System.Reflection.AssemblyName(e.Name);
                if (name.Name == "DataModel") {
                    return System.Reflection.Assembly.LoadFile(
                        System.IO.Path.Combine(assemblyDir, "DataModel.DLL")
                    );
                } else if (name.Name == "MultiMediaServices") {
                    return System.Reflection.Assembly.LoadFile(
                        System.IO.Path.Combine(assemblyDir, "MultiMediaServices.DLL")
                    );
                } else if (name.Name == "NativeMMS") {
                    return System.Reflection.Assembly.LoadFile(
                        System.IO.Path.Combine(assemblyDir, "NativeMMS.DLL")
                    );
                }
                return null;
            };
        }

        /// <summary>
        /// Returns true when at least one row of hcwChannels has this preferred_number. The OLE DB
        /// provider binds ? placeholders by position, so the parameter name does not link it to the
        /// query.
        /// </summary>
        private static Boolean channelExists(OleDbConnection con, int preset) {
            OleDbCommand cmd;
            OleDbDataReader reader;
            Boolean exists = false;

            try {
                cmd = con.CreateCommand();

                // look up the preset in the table hcwChannels
                cmd.CommandText = "SELECT preferred_number FROM hcwChannels WHERE preferred_number=?";

                cmd.Parameters.Add("@1", OleDbType.Integer).Value = preset;

                if (log != null) {
                    log.Log(cmd.CommandText);
                }

                reader = cmd.ExecuteReader();

                if (reader.Read()) {
                    exists = true;
                }

            }
            catch (OleDbException error) {

                if (log != null) {
                    log.Log("OleDbException in channelExists(): " + error.Message);
                }
                // Rethrown after logging, so Main's inner catch turns it into exit code 102.
                throw;
            }

            return exists;
        }

        /// <summary>
        /// Returns -1 when the name is missing; a failed query is logged and thrown on. The first
        /// matching row wins if names repeat.
        /// </summary>
        private static int getPreset(OleDbConnection con, string channelName) {
            OleDbCommand cmd;
            OleDbDataReader reader;
            int preset = -1;

            try {
                cmd = con.CreateCommand();

                // read preset of the channel name in the table hcwChannels
                cmd.CommandText = "SELECT preferred_number FROM hcwChannels WHERE preferred_name=?";

                cmd.Parameters.Add("@1", OleDbType.Char).Value = channelName;

                if (log != null) {
                    log.Log(cmd.CommandText);
                }

                reader = cmd.ExecuteReader();

                // Only the first matching row is read, and the unboxing cast needs the column to
                // hold a 32-bit integer. Any other type throws an InvalidCastException, which Main
                // reports with exit code 4.
                if (reader.Read()) {
                    // preferred_number
                    preset = (int)reader[0];

                    if (log != null) {
                        log.Log("preferred_number = " + preset);
                    }
                } else {
                    if (log != null) {
                        log.Log("WARNING: Channel name not found: " + channelName);
                    }
                }

            }
            catch (OleDbException error) {

                if (log != null) {
                    log.Log("OleDbException in getPreset(): " + error.Message);
                }
                throw;
            }

            return preset;
        }

        /// <summary>
        /// Main calls this only when required options are missing, and then returns exit code 3.
        /// </summary>
        private static void displayUsage()
        {
            Console.WriteLine("");
            Console.WriteLine("Adds a scheduled recording to WinTV7\n");
            string usage = name + " -c:Channel -date:YYYY-MM-DD -time:hh:mm -duration:Seconds -title:Name [-finally:standby|hibernate] [delete]";
            Console.WriteLine("Usage: \n\n" + usage);
            Console.WriteLine("\n");
            Console.WriteLine("Parameters:\n");
            Console.WriteLine("  -c:Channel : Preset number or channel name\n");
            Console.WriteLine("  -date:YYYY-MM-DD : Start date of recording\n");
            Console.WriteLine("  -time:hh:mm : Start time of recording\n");
            Console.WriteLine("  -duration:Seconds : Duration of recording in seconds\n");
            Console.WriteLine("  -title:Name : Filename prefix\n");
            Console.WriteLine("  -finally:standby|hibernate : Action after recording is finished (optional)\n");
            Console.WriteLine("  delete : Delete scheduled recording with given Channel, Date and Time\n");
            Console.WriteLine("\n");
            Console.WriteLine("Example, Add a scheduled recording:\n");
            Console.WriteLine(name + " \"-c:ZDF\" -date:2013-02-26 -time:20:15 -duration:2700 -title:Film -finally:standby");
            Console.WriteLine("\n");
            Console.WriteLine("Example, Delete a scheduled recording:\n");
            Console.WriteLine(name + " \"-c:ZDF\" -date:2013-02-26 -time:20:15 delete");
            Console.WriteLine("\n");
        }

        /// <summary>
        /// Maps -finally values to the recording's AtCompletion number. It is filled in Main, and
        /// its keys are matched case-sensitively.
        /// </summary>
        static Dictionary<string, int> at_completion_Map = new Dictionary<string, int>();

        static readonly string[] hcwScheduledRecordingFields = 
            new string[] {"CHANNEL", "RECORDING_NAME", "STATUS", "REASON", "PRE_PADDING", "POST_PADDING", 
"START_TIME", "END_TIME", "CONVERSION", "RECURRENCE_PARENT_ID", "QUALITY", "AT_COMPLETION"};

        static int Main(string[] args) {
            // Whitespace is trimmed before CmdLine sees the arguments, so padding around an option
            // or around a bare parameter such as delete does not change how it is recognised.
            for (int n = 0; n < args.Length; n++) {
                args[n] = args[n].Trim();
            }

            // Only a German culture switches Dict to its second language; every other culture
            // keeps the default.
            string cultureLang = System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
            if (cultureLang.Equals("de")) {
                Dict.language = "de";
            }

            int exitcode = 0;

            string regPath = "Software\\Hauppauge";  // For HVR1950, HVR950 and all others -> Hauppauge Device in device manager
            string dataDir = "";

            string chanDBdir = "Channel Database";
            string chanDBFilename = "hcwChanDB_5.mdb";

            Microsoft.Win32.RegistryKey regKey = null;
            Microsoft.Win32.RegistryKey subKey = null;
            object val = null;
            Boolean regReadSuccess = false;

            try {
                regKey = Microsoft.Win32.Registry.LocalMachine;

                // open up the base registry hive.
                subKey = regKey.OpenSubKey(regPath + "\\" + "WinTV7");

                // The data directory comes from a different subkey than the one getWinTVAppDir
                // reads. A missing key or value leaves regReadSuccess false.
                if (subKey != null) {
                    val = subKey.GetValue("DataDirectory");

                    if (val != null) {
                        dataDir = (string)val;
                        regReadSuccess = true;
                    }

                }

            }
            catch {
                // ignore exceptions in this case, regReadSuccess stays false no matter what caused the fail.
            }
            finally {
                if (regKey != null)
                    regKey.Close();

                if (subKey != null)
                    subKey.Close();
            }

            // Without the data directory the channel database path cannot be built, so Main stops
            // here with exit code 101.
            if (!regReadSuccess) {
                Console.WriteLine(name + ": " + Dict.Get("wintv7NotInstalled"));
                return EXITCODE_WINTV_NOT_INSTALLED;
            }

            serviceFact = TVServices.MultiMedia.ServiceFactory.GetInstance(IntPtr.Zero);

            // An empty value and keep_running both give 0, and -finally:standby, for example,
            // gives 2. An unknown word also ends as 0, because TryGetValue sets its out argument
            // to the default when the key is absent.
            at_completion_Map.Add("", 0);
            at_completion_Map.Add("keep_running", 0);
            at_completion_Map.Add("shutdown", 1);
            at_completion_Map.Add("standby", 2);
            at_completion_Map.Add("hibernate", 3);

            OleDbConnection myAccessConn = null;

            string myAccessChannelDir = Path.Combine(dataDir, chanDBdir);
            // The Jet provider opens the channel database file inside the data directory's Channel
            // Database folder.
            string connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Path.Combine(myAccessChannelDir, chanDBFilename);

            // This must be set before Init, which reads the flag for every argument. A quoted
            // argument such as "-c:Name" then parses as the option c.
            CmdLine.removeDoubleQuotes = true;
            CmdLine.Init(args);


            string chan = null;
            string date = null;
            string time = null;
            string duration = null;
            string title = null;
            string finally_ = "";
            string logfile = null;

            Boolean delete = false;

            // TryGetValue writes null into each variable whose option is absent, which is why
            // finally_ can be null later despite its empty initial value.
            CmdLine.Options.TryGetValue("c", out chan);
            CmdLine.Options.TryGetValue("date", out date);
            CmdLine.Options.TryGetValue("time", out time);
            CmdLine.Options.TryGetValue("duration", out duration);
            CmdLine.Options.TryGetValue("title", out title);
            CmdLine.Options.TryGetValue("finally", out finally_);

            CmdLine.Options.TryGetValue("log", out logfile);

            // delete is a bare parameter, not an option, and must match exactly, including case.
            if (CmdLine.Params.Contains("delete")) {
                delete = true;
            }


            // SH_Log methods catch their own errors, so this catch mainly covers the FileInfo
            // constructor rejecting a malformed path. Logging is then turned off and the run
            // continues.
            try {

                if (logfile != null) {
                    log = new SH_Log(logfile);
                    log.Clear();
                }

            }
            catch (Exception e) {
                Console.WriteLine("ERROR: " + e.Message);

                // No logging possible, set to null
                log = null;
            }

            if (log != null) {
                log.Log("Command Line Arguments:");
            }

            foreach (string arg in args) {
                if (log != null) {
                    log.Log(arg);
                }
            }

            // Adding needs channel, date, time, duration and title, while deleting needs only
            // channel, date and time. For example, a delete run without -duration passes, but the
            // same options without delete print the usage text and return 3.
            if ((chan == null || date == null || time == null || duration == null || title == null) && !delete ||
                    (delete && (chan == null || date == null || time == null))) {
                displayUsage();
                return EXITCODE_PARAMETERS_MISSING;
            }

            if (log != null) {
                // The second argument 0 writes these lines to the file only, without echoing them
                // to the console.
                log.Log("Parameters:", 0);
                log.Log("c:" + chan, 0);
                log.Log("date:" + date, 0);
                log.Log("time:" + time, 0);
                log.Log("duration:" + duration, 0);
                log.Log("title:" + title, 0);
            }

            int preset;
            DateTime dt;
            int seconds;
            DateTime t;

            try {
                myAccessConn = new OleDbConnection(connectionString);
                myAccessConn.Open();

                string parsedValue = "";

                try {
                    // parsedValue follows each input as it is converted, so a FormatException from
                    // the date, time or duration conversion names the text that failed.
                    parsedValue = chan;

                    // A numeric channel is taken as a preset number and must exist in hcwChannels.
                    // Any other text is looked up as a channel name, where -1 means not found.
                    Boolean isPresetNr = int.TryParse(chan, out preset);

                    if (isPresetNr) {
                        if (!channelExists(myAccessConn, preset)) {
                            // The exit code is set before throwing so that the generic catch below
                            // keeps it instead of replacing it with 4.
                            exitcode = EXITCODE_PRESET_NOT_FOUND;
                            throw new Exception(Dict.Get("ErrorPresetDoesNotExist") + " " + preset);
                        }

                    } else {
                        // Get preset of the Channel name
                        preset = getPreset(myAccessConn, chan);

                        if (preset == -1) {
                            exitcode = EXITCODE_CHANNELNAME_NOT_FOUND;
                            throw new Exception(Dict.Get("ErrorChannelNameDoesNotExist") + " " + chan);
                        }
                    }

                    parsedValue = date;

                    // Convert.ToDateTime parses with the current culture. Only the date part of
                    // date and the hour, minute and second of time are kept, so time 20:15 gives
                    // 20:15:00 local time on the parsed day.
                    dt = Convert.ToDateTime(date);

                    parsedValue = time;

                    t = Convert.ToDateTime(time);

                    dt = new DateTime(dt.Year, dt.Month, dt.Day, t.Hour, t.Minute, t.Second, DateTimeKind.Local);

                    parsedValue = duration;

                    // Text that is not a whole number throws FormatException. A number beyond the
                    // Int32 range throws OverflowException, which falls to the generic catch and
                    // gives exit code 4.
                    seconds = Convert.ToInt32(duration);

                    int atCompletion = 0;

                    // finally_ is null when -finally was not given, and AtCompletion then stays 0.
                    if (finally_ != null) {
                        at_completion_Map.TryGetValue(finally_, out atCompletion);
                    }

                    if (log != null) {
                        log.Log("atCompletion=" + atCompletion);
                    }

                    TVServices.Core.ScheduledRecording r = new TVServices.Core.ScheduledRecording();

                    r.Channel = preset;
                    // Start and end are stored in UTC, so a duration of 2700 puts the end 45
                    // minutes after the start.
                    r.StartTime = dt.ToUniversalTime();
                    r.EndTime = dt.ToUniversalTime().AddSeconds(seconds);
                    r.Name = title;
                    r.AtCompletion = atCompletion;

                    // Every pending recording with the same channel and UTC start time is deleted,
                    // whatever its name or end time. When none match, nothing is deleted and the
                    // exit code stays 0.
                    if (delete) {

                        if (log != null) {
                            log.Log("Trying to delete!");
                        }

                        List <TVServices.Core.ScheduledRecording> pendingRecordings = 
                            TVServices.Core.ScheduledRecording.GetPendingRecordings();

                        if (log != null) {
                            log.Log("Number of pending recordings: " + pendingRecordings.Count);
                        }

                        foreach (TVServices.Core.ScheduledRecording rec in pendingRecordings) {
                            if (r.Channel == rec.Channel && r.StartTime == rec.StartTime) {
                                rec.Delete();
                            }
                        }

                    } else {
                        r.Save();
                    }

                    // Runs after both a save and a delete so the service picks up the change.
                    serviceFact.ReloadSchedule();
                }
                catch (FormatException) {
                    Console.WriteLine(name + ": " + "Error parsing value '" + parsedValue + "'");
                    exitcode = EXITCODE_GENERAL_ERROR;

                }
                catch (Exception error) {
                    // An OleDbException rethrown by channelExists or getPreset is caught here
                    // rather than by the outer handler.
                    Console.WriteLine(name + ": " + error.Message);
                    // An unknown preset or channel name has set its own code already.
                    if (exitcode == 0)
                        exitcode = (error is OleDbException) ? EXITCODE_OLEDB_ERROR : EXITCODE_GENERAL_ERROR;
                }

                myAccessConn.Close();


            }
            catch (OleDbException error) {
                // Reached only when creating or opening the connection fails; errors after Open
                // are handled by the inner catches.
                exitcode = EXITCODE_OLEDB_ERROR;
                Console.WriteLine(name + ": " + "Error, " + error.Message);

            }
            catch (Exception error) {
                Console.WriteLine(name + ": " + "Error, " + error.Message);

                exitcode = EXITCODE_GENERAL_ERROR;
            }
            finally {

                // Runs on every path, even though the inner block may already have closed the
                // connection.
                if (myAccessConn != null) {
                    myAccessConn.Close();
                }
            }

            return exitcode;
        }

    }

}

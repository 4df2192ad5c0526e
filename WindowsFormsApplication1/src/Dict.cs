/*
 * Keeps a static table of interface strings, each stored under a name and then under a language
 * code, and returns the text for the current language. The static constructor fills the table
 * through Init before any member is first used, so Get always sees the full set. Get falls back to
 * the name itself when that name or the current language has no entry.
 */
using System;
using System.Collections.Generic;

namespace WindowsFormsApplication1
{
    static class Dict
    {
        /// <summary>
        /// Get reads this on every call, so changing it affects only later lookups. Init gives text
        /// only for "en" and "de"; any other code makes Get return the name.
        /// </summary>
        public static string language = "en";
        /// <summary>
        /// The outer key is the string name and the inner key is the language code. Both use the
        /// default case-sensitive comparer.
        /// </summary>
        static Dictionary<string, Dictionary<string, string>> data = new Dictionary<string,Dictionary<string,string>>();

        static Dict()
        {
            Init();
        }

        /// <summary>
        /// Arguments are read as language/text pairs. With five arguments, i takes 0 and 2, so
        /// pairs (0,1) and (2,3) are stored and args[4] is ignored. With no arguments, an empty map
        /// is stored, and Get then returns the name for every language.
        /// </summary>
        public static void Add(string name, params string[] args)
        {
            Dictionary<string, string> d = new Dictionary<string, string>();
            for (int i = 0; i < args.Length-1; i+=2)
            {
                // A repeated language code within one call makes Dictionary.Add throw.
                d.Add(args[i], args[i + 1]);
            }
            // A name that is already present also throws here, so each name can be added only
            // once.
            data.Add(name, d);
        }

        /// <summary>
        /// Example: with language "fr", Get("btnStart") finds the entry but not "fr", so it returns
        /// "btnStart". A null name, or a null language, makes TryGetValue throw
        /// ArgumentNullException.
        /// </summary>
        public static string Get(string name)
        {
            Dictionary<string, string> d;
            string r;
            if (data.TryGetValue(name, out d))
            {
                if (!d.TryGetValue(language, out r))
                    r = name;
            }
            else
                r = name;
            return r;
        }

        /// <summary>
        /// Every entry here supplies both "en" and "de". Because the static constructor already
        /// calls this method, calling it again would throw on the first name, which is already
        /// present.
        /// </summary>
        public static void Init()
        {
            Add("appName",
                "en", "TS2PS GUI",
                "de", "TS2PS GUI");
            Add("mainWindowTitle",
                "en", "TS2PS GUI",
                "de", "TS2PS GUI");
            Add("btnTSFile",
                "en", "TS File",
                "de", "TS-Datei");
            Add("btnTargetFolder",
                "en", "Target Folder",
                "de", "Zielordner");
            Add("btnStart",
                "en", "Start",
                "de", "Start");
            Add("x01",
                "en", "Channel Names.txt",
                "de", "Sendernamen.txt");
            Add("help_MenuItem",
                "en", "Help",
                "de", "Hilfe");
            Add("help1_MenuItem",
                "en", "Help...",
                "de", "Hilfe...");
            Add("about_MenuItem",
                "en", "About...",
                "de", "Über...");
            Add("search_Label",
                "en", "Search:",
                "de", "Suche:");
            Add("noTSFileMsg",
                "en", "Please select a TS file. Only TS files (*.ts) can be transcoded.",
                "de", "Bitte wählen Sie eine TS-Datei aus. Nur TS-Dateien können konvertiert werden.");
            Add("unableToIdentifyVideoStreamMsg",
                "en", "This TS file cannot be transcoded to MPG. Possible reason: The file is not a standard definition TV recording. HDTV recordings cannot be transcoded.",
                "de", "Diese TS-Datei kann nicht nach MPG konvertiert werden. Möglicher Grund: Die Datei ist keine Standard Definition TV-Aufnahme. HDTV-Aufnahmen können nicht konvertiert werden.");
            Add("alreadyExists",
                "en", "- file already exists!",
                "de", "- Datei existiert bereits!");
            Add("WinTV7NotInstalledMsg",
                "en", "It seems, WinTV is not installed. The program will now exit.",
                "de", "WinTV scheint nicht installiert zu sein. Das Programm wird nun beendet.");
            Add("onlyTSFilesMsg",
                "en", "TS2PS can only transcode .ts files!",
                "de", "TS2PS kann nur .ts-Dateien konvertieren!");
            Add("intro1",
                "en", "This program is just a graphical user interface for TS2PS.exe.",
                "de", "Dieses Programm ist lediglich eine grafische Benutzeroberfläche für TS2PS.exe.");
            Add("intro2",
                "en", "If the WinTV7 setting is enabled, TS2PS.exe is run automatically after a recording to transcode the TS file (.ts) to a PS file (.mpg). (This only works with SDTV recordings.)",
                "de", "Wenn die entsprechende Option in WinTV7 gesetzt ist, wird nach einer SDTV-Aufnahme TS2PS.exe automatisch ausgeführt, um die TS-Datei in eine MPG-Datei zu konvertieren.");
            Add("intro3",
                "en", "In case you forgot to enable this setting, you can use this program to transcode the TS file later.",
                "de", "Falls Sie vergessen haben sollten, die Option zu setzen, kann mit diesem Programm die TS-Datei nachträglich konvertiert werden.");
            Add("aboutFormTitle",
                "en", "About",
                "de", "Über");
            Add("9",
                "en", "",
                "de", "");
            Add("cancel_Button",
                "en", "Cancel",
                "de", "Abbrechen");
            Add("ok_Button",
                "en", "OK",
                "de", "OK");
            // This name differs from "aboutFormTitle" and "about_MenuItem". Lookups are
            // case-sensitive, so callers must use "About" exactly.
            Add("About",
                "en", "About",
                "de", "Über");
            Add("version",
                "en", "Version",
                "de", "Version");
            Add("file",
                "en", "File",
                "de", "Datei");
            Add("overwriteFileQuestion",
                "en", "Overwrite existing file?",
                "de", "Bestehende Datei überschreiben?");
            Add("emailAddress",
                "en", "support@mail.example",
                "de", "support@mail.example");
            // The trailing colon is part of the name, so callers must pass it exactly to get the
            // text.
            Add("buildDate:",
                "en", "Build date:",
                "de", "Build Datum:");
        }
    }
}

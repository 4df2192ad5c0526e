using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace app {

    /*
      Command line like: prog.exe par1 par2 par3 -opt1:val1 -opt2:val2 -opt3:val3 

      CmdLine.Params.Count = 3
      CmdLine.Params[0] = "par1"
      CmdLine.Params[1] = "par2"
      CmdLine.Params[2] = "par3"

      CmdLine.Options.Count = 3
      CmdLine.Options["opt1"] = "val1"
      CmdLine.Options["opt2"] = "val2"
      CmdLine.Options["opt3"] = "val3"

      Usage: 

      At first, call CmdLine.Init(args) to initialize.

      Check if a option exists:
      if (CmdLine.Options.ContainsKey("c")) {
      ...
      }

      Get the value of an option:
      string val;
      if (CmdLine.Options.TryGetValue("c", out val)) {
      ...
      }

      Check if a parameter exists:
      if (CmdLine.Params.Contains("filename.txt")) {
      ...
      }

    */

    class CmdLine {
        /// <summary>
        /// When true, one pair of surrounding double quotes is stripped from each argument before
        /// it is classified, so "-c:ZDF" becomes -c:ZDF and is parsed as an option.
        /// </summary>
        public static bool removeDoubleQuotes = false;

        public static List<string> Params = new List<string>();

        public static Dictionary<string, string> Options = new Dictionary<string, string>();

        public static void Init(string[] args) {
            bool verbosemode = false; // verbosemode is set to true in the source file only!

            // Lazy match up to the first colon, so -time:20:15 gives option "time" and value
            // "20:15"; an argument with no colon after the dash is a parameter.
            string pattern_opt = "^-.+?:";

            foreach (string _arg in args) {
                string arg = _arg;
                // Length > 1 keeps a lone quote character from being reduced to a negative-length
                // substring.
                if (removeDoubleQuotes && arg.Length > 1 && arg.StartsWith("\"") && arg.EndsWith("\"")) {
                    arg = arg.Substring(1, arg.Length - 2);
                }

                MatchCollection mc = Regex.Matches(arg, pattern_opt, RegexOptions.IgnoreCase);

                if (mc.Count > 0) {
                    // option found

                    Match match = mc[0];

                    int index = match.Index;
                    // Drops the leading dash and the trailing colon of the match: "-date:" (length
                    // 6) gives "date".
                    string option = arg.Substring(1, match.Length - 2);

                    string val = "";
                    if (match.Length < arg.Length) {
                        val = arg.Substring(match.Length);
                    }

                    if (verbosemode) {
                        Console.WriteLine("found command line option at position {0}: {1} {2}, value: {3}\n\r", index, val, option, val);
                    }

                    // A repeated option name keeps its last value; option names are case-sensitive
                    // keys.
                    Options[option] = val;

                } else {
                    // no option found, then add the whole thing to the parameter area

                    Params.Add(arg);

                    if (verbosemode) {
                        Console.WriteLine("found command line argument: {0}\n\r", arg);
                    }
                }
            }
        }
    }
}

/*
 * Holds user-facing messages in two levels, message name then language code, and returns the text
 * for the current language. The static constructor runs Init before any member is used. Get falls
 * back to the message name itself when the name or the current language is missing.
 */
using System;
using System.Collections.Generic;

namespace app
{
  static class Dict
  {
    public static string language = "en";
    static Dictionary<string, Dictionary<string,string>> data = new Dictionary<string, Dictionary<string,string>>();
 
    static Dict()
    {   
      Init();
    }

    public static void Add(string name, params string[] args)
    {
        Dictionary<string, string> sub = new Dictionary<string, string>();
           
        // Arguments are read as language/text pairs, and with an odd count the last one is
        // ignored, so five arguments give two entries. A repeated language or name makes
        // Dictionary.Add throw, so calling Init a second time fails.
        for (Int32 i=0; i<args.Length-1; i+=2)
        {
            sub.Add(args[i],args[i + 1]);
        }
      
        data.Add(name, sub);
    }

    public static string Get(string name)
    {
        Dictionary<string,string> subdata;
        string txt;

      if (data.TryGetValue(name,out subdata))
        {
           if (!subdata.TryGetValue(language,out txt))
           {
            txt = name;
           }
        }
         else
        {
            txt = name;
        }

        return txt;
    }

    public static void Init()
    {
        Add("wintv7NotInstalled", "en", "It seems WinTV is not installed.", "de", "WinTV scheint nicht installiert zu sein.");
        Add("ErrorPresetDoesNotExist", "en", "Error - This preset number does not exist in WinTV:", "de", "Fehler - Diese Stationsnummer existiert nicht in WinTV:");
        Add("ErrorChannelNameDoesNotExist", "en", "Error - This channel name does not exist in WinTV:", "de", "Fehler - Dieser Sendername existiert nicht in WinTV:");

        // sample
        Add("0", "en", "t1", "de", "t2");
        Add("1", "en", "t1", "de", "t2");
        Add("2", "en", "t1", "de", "t2");
        Add("3", "en", "t1", "de", "t2");
    }
  }
}

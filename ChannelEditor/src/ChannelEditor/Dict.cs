/*
 * Holds UI strings in a two-level table, looked up first by key name and then by language code;
 * when either lookup misses, the key itself is returned. The static constructor creates the empty
 * table and fills it through Init, so every entry exists before the first call to Get. Add builds
 * one key's language map from alternating code/text arguments. Get reads the shared language field
 * on each call, so changing it only affects lookups made afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;


namespace ChannelEditor
{
/// <summary>
/// All members are static, so one table and one current language are shared by every caller in the
/// process.
/// </summary>
internal static class Dict
{
  /// <summary>
  /// Language code that Get uses to pick the inner entry. It starts as "en", and Init only
  /// registers "en" and "de", so any other code makes Get return the key name. Callers that copy a
  /// text once, as RenumberForm does in its constructor, keep the old text after this value
  /// changes.
  /// </summary>
  public static string language;
  
  /// <summary>
  /// The outer key is the name passed to Add and the inner key is the language code. Both use the
  /// default string comparer, so "About" and "about" are different keys.
  /// </summary>
  private static Dictionary<string, Dictionary<string, string>> data;
  
  
  /// <summary>
  /// Runs before the first access to any member, so Get never sees an empty or uninitialised table.
  /// </summary>
  static Dict()
  {
    // Default language until some caller assigns another code.
    language = "en";
    
    data = new Dictionary<string, Dictionary<string, string>>();
    
    // Must come after the table is created, because every Add writes into data.
    Init();
  }

  
  /// <summary>
  /// Erstellt einen neuen Schlüssel/Paar Eintrag.
  /// </summary>
  /// <param name="name">Name des neuen Schlüssel-Paares</param>
  /// <param name="args">(Sprache, Text) z.B. "en", "Help"</param>
  public static void Add(string name, params string[] args)
  {
    // Each call creates its own map, so different keys never share language texts.
    Dictionary<string, string>paar = new Dictionary<string, string>();
    
    // Walks the arguments in pairs, reading args[i] as the language code and args[i+1] as its
    // text. With five arguments, i takes 0 and 2, so pairs (0,1) and (2,3) are stored and the
    // unpaired last argument is ignored. Repeating a language code within one call makes
    // Dictionary.Add throw ArgumentException.
    for(int i = 0; i < args.Length-1; i+=2)
        paar.Add(args[i], args[i+1]);
    
    // Dictionary.Add throws ArgumentException if the name was already added, so each key can be
    // registered only once.
    data.Add(name, paar);
  }
  

  /// <summary>
  /// Returns the text for name in the current language. With language "de", Get("search_Label")
  /// gives "Suche:"; with "fr", or for an unknown name such as "foo", it gives the name itself. A
  /// null name, or a null language when the key exists, makes TryGetValue throw
  /// ArgumentNullException.
  /// </summary>
  public static string Get(string name)
  {
    Dictionary<string, string> dataset;
    string text;
    
    // Both misses fall back to the key name, so the caller always gets a string, and a missing
    // translation shows up as the raw key on screen.
    if(data.TryGetValue(name, out dataset))
    {
      // Wert für Schlüssel in aktueller Sprache gefunden?
      if(!dataset.TryGetValue(language, out text))
        text = name;
    }
    else
      text = name;
      
    return text;
  }

  
  /// <summary>
  /// Registers every UI text. The method is public, but after the static constructor every name it
  /// adds is already present, so a second call throws ArgumentException at the first Add.
  /// </summary>
  public static void Init()
  {
    // Each call passes the key followed by ("en", text, "de", text); the order of the two pairs
    // does not matter because they go into a dictionary.
    Add("appName", "en", "WinTV Channel Editor", "de", "WinTV Channel Editor");
    Add("mainWindowTitle", "en", "WinTV Channel Editor", "de", "WinTV Channel Editor");
    
    Add("file_MenuItem", "en", "File", "de", "Datei");
    Add("saveSorting_MenuItem", "en", "Save Channel Sorting...", "de", "Sortierung speichern...");
    Add("loadSorting_MenuItem", "en", "Load Channel Sorting...", "de", "Sortierung laden...");
    

    // File names go through the same table, so a name taken from here follows the language current
    // at the time of the lookup.
    Add("filenameSorting", "en", "WinTV-Channel-Sorting.txt", "de", "WinTV-Kanalsortierung.txt");
    
    Add("saveNames_MenuItem", "en", "Export Channel Names...", "de", "Sendernamen exportieren...");
    Add("download_MenuItem", "en", "Download Sorting...", "de", "Sortierung online abrufen...");
    
    Add("filenameChannelNames", "en", "Channel_Names.txt", "de", "Sendernamen.txt");
    
    Add("exportList_MenuItem", "en", "Export Channel List...", "de", "Senderliste exportieren...");
    
    Add("filenamePrefixExportChannelList", "en", "Channel_List", "de", "Senderliste");

    Add("help_MenuItem", "en", "Help", "de", "Hilfe");
    Add("help1_MenuItem", "en", "Help...", "de", "Hilfe...");
    Add("about_MenuItem", "en", "About...", "de", "Über...");

    
    Add("moveHere_MenuItem", "en", "Move here", "de", "Nach hier verschieben");
    Add("renumber_MenuItem", "en", "Renumber...", "de", "Nummerieren...");
    Add("selectAllTV_MenuItem", "en", "Select all TV programs", "de", "Alle TV-Sender auswählen");
    Add("selectAllRadio_MenuItem", "en", "Select all radio programs", "de", "Alle Radio-Sender auswählen");
    
    Add("search_Label", "en", "Search:", "de", "Suche:");
    // Button and column texts are ordinary entries; a control only shows the translated text if
    // its code fetches it through Get.
    Add("writeToDb_Button", "en", "Save to Database", "de", "In Datenbank speichern");
    
    Add("preset_ColumnLabel", "en", "Preset", "de", "Platznummer");
    Add("name_ColumnLabel", "en", "Name", "de", "Name");
    Add("auxiliaryData_ColumnLabel", "en", "Type", "de", "Typ");
    Add("serviceType_ColumnLabel", "en", "Service Type", "de", "Service-Typ");
    Add("frequency_ColumnLabel", "en", "Frequency", "de", "Frequenz");

    Add("writeToDatabaseQuestion", "en", "Write changes to database?", "de", "Änderungen in Datenbank speichern?");
    Add("noChangesToWriteMsg", "en", "No changes to write!", "de", "Keine Änderungen zu speichern!");
    Add("changesWrittenMsg", "en", "Changes were saved.", "de", "Änderungen wurden gespeichert.");
    Add("WinTV7NotInstalledMsg", "en", "It seems, WinTV is not installed. The program will now exit.", "de", "WinTV scheint nicht installiert zu sein. Das Programm wird nun beendet.");
    
    Add("newStartNumber_FormTitle", "en", "", "de", "");
    Add("newStartNumberLabel", "en", "Start Number:", "de", "Startnummer:");

    Add("aboutFormTitle", "en", "About", "de", "Über");
    
    Add("downloadForm_Titel", "en", "Download and Apply Sorting", "de", "Sortierung herunterladen und anwenden");
    Add("downloadForm_Label_SelectSorting", "en", "Select Sorting:", "de", "Wählen Sie eine Sortierung:");

    Add("help_Title", "en", "WinTV Channel Editor Help", "de", "WinTV Channel Editor Hilfe");
    
   // Each language's help text is a whole HTML document with embedded CRLF line breaks, returned
   // by Get like any other entry.
   Add("help_Text", "en", "\r\n<html>\r\n<head>\r\n  <style>\r\n    body { font-family: Arial }\r\n    p { font-size: 11pt; }\r\n    td { font-size: 11pt; }\r\n    li { font-size: 11pt; }\r\n    h1 { font-size: 18pt; }\r\n    h2 { font-size: 15pt; }\r\n    h3 { font-size: 12pt; }\r\n    h4 { font-size: 12pt; }\r\n  </style>\r\n</head>\r\n<body>\r\n\r\n<h2>Overview</h2>\r\n\r\n<p>The Channel Editor allows to reorder channels easily.<br>\r\nThe Channel Editor cannot delete or rename channels.</p>\r\n<p>When loading, the Channel Editor reads the relevant information from the channel database (hcwChanDB_5.mdb).</p>\r\n<p>Now you can rearrange the channels.</p>\r\n<p>Changes are only saved when the button 'Save to database' is clicked.</p>\r\n<p>Channel ordering can be saved as text file and can be loaded later as required.</p>\r\n\r\n<h3>Changing a Single Preset Number</h3>\r\n\r\n<p>Click a preset number in the first column and enter a new number. The channel is moved to the new position. Conflicts are resoved automatically.</p>\r\n\r\n<h3>Moving a Channel via 'Drag and Drop'</h3>\r\n\r\n<p>In the very left column (where the black triangle is) hold down the left mouse button (the complete row gets selected), drag to the new position and release the mouse.</p>\r\n\r\n<h3>Move Several Channels to a New Position</h3>\r\n\r\n<ol>\r\n  <li>Select several preset numbers.</li>\r\n  <li>At the new position, click the right mouse button and select 'Move here'.</li>\r\n</ol>\r\n\r\n<h3>Renumber Several Channels</h3>\r\n<ol>\r\n  <li>Select several preset numbers.</li>\r\n  <li>Right-click your mouse in the column 'Preset' and select 'Renumber...' from the context menu.</li>\r\n</ol>\r\n\r\n<p><b>How to select several channels in the 'Preset' column:</b></p>\r\n\r\n<ul>\r\n  <li>Hold down the left mouse button on a preset number and drag your mouse up or down, then release your mouse.</li>\r\n  <li>Or hold down the Ctrl key and click several preset numbers.</li>\r\n  <li>Or hold down the Shift key and at the same time press the cursor keys up/down.</li>\r\n</ul>\r\n\r\n<h3>Save Channel Ordering</h3>\r\n<ul>\r\n  <li>In the File menu select 'Save Ordering...' and enter a filename. The channel ordering is saved to a text file.</li>\r\n</ul>\r\n\r\n<h3>Load Channel Ordering</h3>\r\n<ul>\r\n  <li>In the File menu select 'Load Ordering...' and select the file that was saved with 'Save Ordering...'.</li>\r\n  <li>Channels are arranged as in the file.</li>\r\n</ul>\r\n\r\n<h3>Export Channel Names</h3>\r\n<ul>\r\n  <li>In the File menu select 'Export Channel Names...' to save just the channel names to a text file.</li>\r\n</ul>\r\n<p>This feature is intended to be used with TV-Browser, to assign channel names from a text file in the 'Recording Control' plugin.</p>\r\n\r\n\r\n</body>\r\n<html>\r\n", "de", "\r\n<html>\r\n<head>\r\n  <style>\r\n    body { font-family: Arial }\r\n    p { font-size: 11pt; }\r\n    td { font-size: 11pt; }\r\n    li { font-size: 11pt; }\r\n    h1 { font-size: 18pt; }\r\n    h2 { font-size: 15pt; }\r\n    h3 { font-size: 12pt; }\r\n    h4 { font-size: 12pt; }\r\n  </style>\r\n</head>\r\n<body>\r\n\r\n<h2>Übersicht</h2>\r\n\r\n<p>Der Channel Editor ermöglicht das einfache Ändern der Senderreihenfolge.<br>\r\nUmbenennen oder Löschen von Sendern ist damit nicht möglich.</p>\r\n<p>Beim Start werden die relevanten Informationen aus der Kanal-Datenbank (hcwChanDB_5.mdb) gelesen.</p>\r\n<p>Nun kann die Reihenfolge der Sender geändert werden.</p>\r\n<p>Änderungen werden erst gespeichert, wenn der Button 'In Datenbank speichern' angeklickt wird.</p>\r\n<p>Die einmal erstellte Reihenfolge kann als Textdatei gespeichert und bei Bedarf später wieder geladen werden.</p>\r\n\r\n<h3>Platznummer eines einzelnen Senders ändern</h3>\r\n\r\n<p>In der ersten Spalte eine Platznummer anklicken und die neue Nummer eingeben. Der Sender wird an die neue Position verschoben. Konflikte werden automatisch aufgelöst.</p>\r\n\r\n<h3>Einen Sender per 'Drag and Drop' verschieben</h3>\r\n\r\n<p>In der ganz linken Spalte (schwarzes Dreieck) die linke Maustaste gedrückt halten (die komplette Zeile wird markiert), an die neue Position ziehen und dann die Maustaste loslassen.</p>\r\n\r\n<h3>Mehrere Sender mit der Maus an eine neue Position bringen</h3>\r\n\r\n<ol>\r\n  <li>Die gewünschten Platznummern markieren.</li>\r\n  <li>An der neuen Position die rechte Maustaste klicken und im Kontextmenü 'Nach hier verschieben' wählen.</li>\r\n</ol>\r\n\r\n<h3>Mehrere Sender neu nummerieren</h3>\r\n<ol>\r\n  <li>Die gewünschten Platznummern markieren.</li>\r\n  <li>In der Spalte 'Platznummern' die rechte Maustaste klicken und 'Nummerieren...' wählen.</li>\r\n</ol>\r\n\r\n<p><b>So markieren Sie mehrere Sender in der Spalte 'Platznummer':</b></p>\r\n\r\n<ul>\r\n  <li>Mit der linken Maustaste eine Platznummer anklicken und die Maus bei gedrückter Maustaste nach oben oder unten ziehen.</li>\r\n  <li>Oder die Strg-Taste gedrückt halten und einzelne Platznummern  anklicken.</li>\r\n  <li>Oder die Umschalttaste gedrückt halten und gleichzeitig eine der Cursor-Tasten drücken.</li>\r\n</ul>\r\n\r\n<h3>Sortierung der Sender speichern</h3>\r\n<ul>\r\n  <li>Im Menü 'Datei' / 'Sortierung speichern...' wählen und im Dialog einen Dateinamen eingeben. Die Sortierung wird als Textdatei gespeichert.</li>\r\n</ul>\r\n\r\n<h3>Sortierung der Sender laden</h3>\r\n<ul>\r\n  <li>Im Menü 'Datei' / 'Sortierung laden...' wählen und im Dialog die Datei auswählen, die mit 'Sortierung speichern...' erstellt wurde.</li>\r\n  <li>Die Sender werden so angeordnet wie in der Datei gespeichert.</li>\r\n</ul>\r\n\r\n<h3>Sendernamen exportieren</h3>\r\n<ul>\r\n  <li>Im Menü 'Datei' / 'Sendernamen exportieren...' wählen, um nur die Sendernamen als Textdatei zu speichern.</li>\r\n</ul>\r\n<p>Diese Funktion ist für TV-Browser gedacht, um die Sendernamen im Plugin 'Aufnahmesteuerung' aus einer Textdatei zuzuordnen.</p>\r\n\r\n<p></p>\r\n\r\n</body>\r\n<html>\r\n");
    
    Add("cancel_Button", "en", "Cancel", "de", "Abbrechen");
    Add("ok_Button", "en", "OK", "de", "OK");
    
    // This key differs from "about_MenuItem" and "aboutFormTitle", and because keys are
    // case-sensitive it would also differ from "about".
    Add("About", "en", "About", "de", "Über");
    Add("version", "en", "Version", "de", "Version");
    
    Add("overwriteFileQuestion", "en", "Overwrite existing file?", "de", "Bestehende Datei überschreiben?");
    
    Add("emailAddress", "en", "contact@mail.example", "de", "contact@mail.example");
    // The trailing colon is part of the key, so callers must pass "buildDate:" exactly or Get
    // returns the name they passed.
    Add("buildDate:", "en", "Build date:", "de", "Build Datum:");
  }
}
}

using System;
using System.Collections.Generic;
using System.Data.OleDb;

namespace ChannelEditor
{
	/// <summary>
	/// Settings and state shared by the forms: where the host keeps its channel database, the open
	/// connection and the log.
	/// </summary>
	internal static class Global
	{
		public static bool debug = false;
		public static ShLogFast log;

		// HKLM key of the host; DataDirectory is read from its WinTV7 subkey.
		public static string mainRegKey = @"Software\Hauppauge";
		public static string dataDir = "";
		public static string dbSubFolder = "Channel Database";
		public static string dbFilename = "hcwChanDB_5.mdb";

		public static OleDbConnection con1;

		// hcwServices.auxiliary_data codes as shown in the Type column.
		public static Dictionary<int, string> aux_data = new Dictionary<int, string>() {
			{ 1, "TV" },
			{ 2, "Radio" }
		};
	}

	/// <summary>
	/// Orders (preset, row index) pairs ascending by preset.
	/// </summary>
	internal class KeyComp : IComparer<KeyValuePair<int, int>>
	{
		public int Compare(KeyValuePair<int, int> x, KeyValuePair<int, int> y)
		{
			return x.Key.CompareTo(y.Key);
		}
	}
}

/*
 * Loads the channel list from an OLE DB database into the grid and lets the user renumber presets
 * by typing, by dragging rows in the row header, by context-menu renumber and move, or by applying
 * a sorting file, then writes changed rows back. Every preset change goes through
 * grid_ChangePreset, which marks rows with "1" in the hidden modified column; writeToDb updates
 * only those rows. schedList and RecurringSchedList, read while loading, map recordings to a
 * channel's service_id so writeToDb can point them at that channel's new preset. Handlers that
 * change presets detach grid_CellValueChanged, re-sort by preset, reattach it and rerun findText,
 * because search hits are row indexes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Net;
using System.Reflection;
using Microsoft.Win32;

namespace ChannelEditor
{
	public partial class Form1_main : Form
	{
		// global variables:
		int lastClickedCellRowIndex;
		int lastClickedCellColumnIndex;
		/// <summary>
		/// Where the last button press landed. CellMouseUp compares against it to detect a drag in
		/// the row header, grid_MouseMove checks for column -1 to allow auto-scroll, and moveHere
		/// reads the target preset from this row.
		/// </summary>
		int lastCellMouseDownRowIndex;
		int lastCellMouseDownColumnIndex;
		/// <summary>
		/// Set in setupGrid. CellMouseDown uses it to switch MultiSelect, and applySortingFromFile
		/// passes it to grid_ChangePreset.
		/// </summary>
		int columnIndex_preferred_number;

		/// <summary>
		/// Folder of the last accepted export, so the next export dialog opens there. It stays
		/// empty until the first export, and the Personal folder is used until then.
		/// </summary>
		string saveToDlgFolder;

		// auto-scroll support
		System.Windows.Forms.Timer scrollTimer;
		/// <summary>
		/// -1 scrolls up, +1 scrolls down and 0 stops. scrollTimerElapsed reads it on every tick.
		/// </summary>
		int scrollDirection;

		// search support
		List <int> discoveries = new List<int>();
		/// <summary>
		/// Index into discoveries, not a row index. -1 means no hit is selected yet, so the next
		/// step lands on hit 0.
		/// </summary>
		int selectedDiscoveryIdx = -1;

		// variables for re-assignment of scheduled, recurring recordings if preset number changes
		Dictionary<int, int> schedList = new Dictionary<int, int>();
		/// <summary>
		/// Both maps are keyed by recording ID and hold the service_id of the channel the recording
		/// pointed at when read. A channel keeps its service_id when its preset changes, so the
		/// service_id can find the new preset after a save.
		/// </summary>
		Dictionary<int, int> RecurringSchedList = new Dictionary<int, int>();
		
		public Form1_main()
		{
			// InitTranslations sets texts on designer-created items, so it must run after
			// InitializeComponent.
			this.InitializeComponent();
			this.InitTranslations();
		}

		void Form1_main_Load(object sender, EventArgs e)
		{
			this.Width = 540;

			// Fixed size limits: the width can range from 540 to 600 and the height from 400 to
			// 1080.
			this.MinimumSize = new Size(540, 400);
			this.MaximumSize = new Size(600, 1080);

			Assembly _assembly;
			Stream _imageStream;

			_assembly = Assembly.GetExecutingAssembly();
			// Every embedded resource name is written to the trace output.
			string[] resourceNames = _assembly.GetManifestResourceNames();
			foreach(string s in resourceNames)
			{
				Trace.WriteLine(s);
			}

			_imageStream = _assembly.GetManifestResourceStream("ChannelEditor.Resources.channel-editor.ico");
			// The icon is set only when the embedded resource is found.
			if (_imageStream != null)
				this.Icon = new Icon(_imageStream);

			// A log object is always created, but the file is cleared and written only when
			// Global.debug is set.
			Global.log = new ShLogFast(@"log.txt");
			if (Global.debug)
				Global.log.Clear();

			if (Global.debug) Global.log.Log("Start...");

			try {
				RegistryKey rKeyLocalMachine = Registry.LocalMachine;
				// If this key is missing, the try block does nothing: the grid stays empty and no
				// message appears.
				RegistryKey rKeyPvr = rKeyLocalMachine.OpenSubKey(Global.mainRegKey + @"\WinTV7");
				object data = null;

				if (rKeyPvr != null) {
					data = rKeyPvr.GetValue("DataDirectory");
					if (data != null) {
						Global.dataDir = (string)data;
						Trace.WriteLine("dataDir: " + Global.dataDir);
						// A bare drive such as "D:" becomes "D:\". Without this, Path.Combine
						// would produce the drive-relative "D:sub\file" instead of "D:\sub\file".
						if ((Global.dataDir.Length == 2) && Global.dataDir.EndsWith(@":"))
							Global.dataDir = Global.dataDir + @"\";
						Trace.WriteLine("dataDir: " + Global.dataDir);
						if (Global.debug) Global.log.Log("dataDir: " + Global.dataDir);
						string path = System.IO.Path.Combine(Global.dataDir, Global.dbSubFolder + "\\" + Global.dbFilename);
						string s = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + path;

						Global.con1 = new System.Data.OleDb.OleDbConnection(s);
						if (Global.debug) Global.log.Log("Connected to Database!");
						// The connection is open only for loading. The grid is filled first, then
						// both recording maps are read while the database still holds the stored
						// presets, because their joins match on the current preferred_number.
						Global.con1.Open();
						setupGrid();
						readPendingRecordings();
						readRecurringRecordings();
						Global.con1.Close();

					}
					else {
						MessageBox.Show(Dict.Get("WinTV7NotInstalledMsg"), Dict.Get("mainWindowTitle"));
						// The value is missing under an existing key, so the application shuts
						// down after the message.
						Application.Exit();
					}
				}
			}
			catch (Exception ex) {
				// A failed load leaves the connection closed, so writeToDb can open it again.
				if (Global.con1 != null)
					Global.con1.Close();
				MessageBox.Show(ex.Message);
			}

			// Created after the try block, so it exists even when loading failed. A 50 ms interval
			// scrolls at most 20 rows a second.
			scrollTimer = new System.Windows.Forms.Timer();
			scrollTimer.Interval = 50;
			scrollTimer.Tick += new EventHandler(this.scrollTimerElapsed);
		}

		void InitTranslations()
		{
			Dict.language = "en";
			// German texts are used when the current culture's two-letter code is "de". Every
			// other language gets English.
			string ci = System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
			if (ci.CompareTo("de") == 0)
				Dict.language = "de";

			// -----------------------------

			this.Text = Dict.Get("mainWindowTitle");
			this.file_ToolStripMenuItem.Text = Dict.Get("file_MenuItem");
			this.saveSortingToolStripMenuItem.Text = Dict.Get("saveSorting_MenuItem");
			this.loadSortingToolStripMenuItem.Text = Dict.Get("loadSorting_MenuItem");
			this.saveNamesToolStripMenuItem.Text = Dict.Get("saveNames_MenuItem");
			this.downloadToolStripMenuItem.Text = Dict.Get("download_MenuItem");
			this.saveListToolStripMenuItem.Text = Dict.Get("exportList_MenuItem");
			this.help_ToolStripMenuItem.Text = Dict.Get("help_MenuItem");
			this.help1ToolStripMenuItem.Text = Dict.Get("help1_MenuItem");
			this.aboutToolStripMenuItem.Text = Dict.Get("about_MenuItem");
			this.moveHereToolStripMenuItem.Text = Dict.Get("moveHere_MenuItem");
			this.renumberToolStripMenuItem.Text = Dict.Get("renumber_MenuItem");
			this.selectAllTVToolStripMenuItem.Text = Dict.Get("selectAllTV_MenuItem");
			this.selectAllRadioToolStripMenuItem.Text = Dict.Get("selectAllRadio_MenuItem");
			this.searchLabel.Text = Dict.Get("search_Label");
			this.writeToDbButton.Text = Dict.Get("writeToDb_Button");
		}

		void Form1_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Any row whose hidden modified cell holds "1" counts as unsaved.
			bool modified = false;
			for (int i = 0; i < grid.Rows.Count; i++) {
				if (grid.Rows[i].Cells["modified"].Value.ToString().Equals("1")) {
					modified = true;
					break;
				}
			}

			// Closing is never cancelled. Yes writes before the form closes, and No discards the
			// edits.
			if (modified) {
				System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show(
					Dict.Get("writeToDatabaseQuestion"),
					Dict.Get("appName"), MessageBoxButtons.YesNo);
				if (result == DialogResult.Yes) {
					writeToDb();
				}
			}

			if (Global.debug)
				Global.log.Close();
		}

		void readPendingRecordings()
		{
			// Only recordings with STATUS = 0 whose CHANNEL matches some channel's preset are
			// listed. A recording whose CHANNEL matches no preset is left out, so
			// adjustPendingRecordings never touches it.
			schedList.Clear();
			OleDbCommand cmd = Global.con1.CreateCommand();
			cmd.CommandText = @"SELECT hcwScheduledRecording.ID, hcwChannels.service_id FROM (hcwScheduledRecording INNER JOIN hcwChannels ON hcwScheduledRecording.CHANNEL = hcwChannels.preferred_number) WHERE (hcwScheduledRecording.STATUS = 0)";
			OleDbDataReader rd = cmd.ExecuteReader();
			if (Global.debug) Global.log.Log("Reading list of scheduled recordings:");
			while (rd.Read()) {
				StringBuilder sb = new StringBuilder("");
				sb = sb.Append(rd[0].ToString() + ", " + rd[1].ToString());
				if (Global.debug) Global.log.Log(sb.ToString());
				// If two channels share a preferred_number, the join yields the same recording
				// twice; the last row wins.
				schedList[(int)rd[0]] = (int)rd[1];
			}
			rd.Close();
		}

		/// <summary>
		/// For each listed recording, looks up the preset the database now gives its service_id and
		/// stores it as the recording's CHANNEL. Example: recording 7 sits on preset 12 of service
		/// 300, and the user moves service 300 to preset 5. After the channel UPDATEs, the lookup
		/// returns 5 and CHANNEL becomes 5. This reads the database, so it must run after the
		/// channel rows are written.
		/// </summary>
		void adjustPendingRecordings()
		{
			OleDbCommand cmd = Global.con1.CreateCommand();
			cmd.CommandText = @"SELECT preferred_number FROM hcwChannels WHERE (service_id = @sid)";
			// Both commands are reused for every recording, with only the parameter values
			// replaced. OLE DB binds parameters by position, so the order they are added must
			// match their order in the SQL text.
			cmd.Parameters.Add("@sid", OleDbType.Integer);

			OleDbCommand cmd2 = Global.con1.CreateCommand();
			cmd2.CommandText = @"UPDATE hcwScheduledRecording SET CHANNEL = @channel WHERE (ID = @id)";
			cmd2.Parameters.Add("@channel", OleDbType.Integer);
			cmd2.Parameters.Add("@id", OleDbType.Integer);

			if (Global.debug) Global.log.Log("Dumping list of scheduled recordings:");
			foreach(int id in schedList.Keys) {
				if (Global.debug) Global.log.Log(id + ", " + schedList[id]);
				cmd.Parameters["@sid"].Value = schedList[id];
				cmd.Prepare();
				OleDbDataReader rd = cmd.ExecuteReader();
				// Only the first matching channel is used. If no channel has that service_id any
				// more, the recording keeps its CHANNEL.
				if (rd.Read()) {
					if (Global.debug) Global.log.Log("new preset:" + rd[0]);
					int preset = (int)rd[0];
					cmd2.Parameters["@channel"].Value = preset;
					cmd2.Parameters["@id"].Value = id;
					cmd2.Prepare();
					cmd2.ExecuteNonQuery();
				}
				rd.Close();
			}
		}

		void readRecurringRecordings()
		{
			// Unlike pending recordings there is no STATUS filter: every recurring recording whose
			// CHANNEL matches a preset is listed.
			RecurringSchedList.Clear();
			OleDbCommand cmd = Global.con1.CreateCommand();
			cmd.CommandText = @"SELECT hcwRecurringRecording.ID, hcwChannels.service_id 
                                    FROM (hcwRecurringRecording INNER JOIN hcwChannels ON hcwRecurringRecording.CHANNEL = hcwChannels.preferred_number) 
                                    ";

			OleDbDataReader rd = cmd.ExecuteReader();
			if (Global.debug) Global.log.Log("Reading list of recurring scheduled recordings:");
			while (rd.Read()) {
				StringBuilder sb = new StringBuilder("");
				sb = sb.Append(rd[0].ToString() + ", " + rd[1].ToString());
				if (Global.debug) Global.log.Log(sb.ToString());
				// Channels sharing a preset yield the same ID twice; the last row wins, as for
				// pending recordings.
				RecurringSchedList[(int)rd[0]] = (int)rd[1];
			}
			rd.Close();
		}

		/// <summary>
		/// Same lookup-and-update as adjustPendingRecordings, applied to the recurring recordings
		/// table.
		/// </summary>
		void adjustRecurringRecordings()
		{
			OleDbCommand cmd = Global.con1.CreateCommand();
			cmd.CommandText = @"SELECT preferred_number FROM hcwChannels WHERE (service_id = @sid)";
			cmd.Parameters.Add("@sid", OleDbType.Integer);

			OleDbCommand cmd2 = Global.con1.CreateCommand();
			cmd2.CommandText = @"UPDATE hcwRecurringRecording SET CHANNEL = @channel WHERE (ID = @id)";
			cmd2.Parameters.Add("@channel", OleDbType.Integer);
			cmd2.Parameters.Add("@id", OleDbType.Integer);

			if (Global.debug) Global.log.Log("Dumping list of recurring scheduled recordings:");
			foreach (int id in RecurringSchedList.Keys) {
				if (Global.debug) Global.log.Log(id + ", " + RecurringSchedList[id]);
				cmd.Parameters["@sid"].Value = RecurringSchedList[id];
				cmd.Prepare();
				OleDbDataReader rd = cmd.ExecuteReader();
				if (rd.Read()) {
					if (Global.debug) Global.log.Log("new preset:" + rd[0]);
					int preset = (int)rd[0];
					cmd2.Parameters["@channel"].Value = preset;
					cmd2.Parameters["@id"].Value = id;
					cmd2.Prepare();
					cmd2.ExecuteNonQuery();
				}
				rd.Close();
			}
		}

		/// <summary>
		/// Rows are added as plain value arrays, so the first seven columns must stay in the same
		/// order as the SELECT fields. The extra array slot fills the eighth column, modified, with
		/// "0". The delete column gets no value. Other code addresses cells by name, so the
		/// DisplayIndex changes affect only what is shown.
		/// </summary>
		void setupGrid()
		{
			grid.VirtualMode = false;
			grid.RowHeadersVisible = true;
			grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			grid.AllowUserToAddRows = false;
			grid.MultiSelect = true;
			grid.AllowUserToResizeRows = false;
			grid.ReadOnly = false;
			grid.StandardTab = true;

			DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
			dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleRight;

			DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
			dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;

			DataGridViewColumn col;

			col = new DataGridViewTextBoxColumn();
			col.Name = @"id";
			col.HeaderText = @"id";
			col.DefaultCellStyle = dataGridViewCellStyle1;
			col.ReadOnly = true;
			col.Visible = true;
			grid.Columns.Add(col);

			col = new DataGridViewTextBoxColumn();
			col.Name = @"service_id";
			col.HeaderText = @"service_id";
			col.DefaultCellStyle = dataGridViewCellStyle1;
			col.ReadOnly = true;
			col.Visible = false;
			grid.Columns.Add(col);

			col = new DataGridViewTextBoxColumn();
			col.Name = @"preferred_number";
			col.HeaderText = @"preset";
			col.HeaderText = Dict.Get("preset_ColumnLabel");
			// The editor parses typed preset text as an integer. grid_CellValidating also rejects
			// negative or non-numeric input.
			col.ValueType = System.Type.GetType("System.Int32");
			col.DefaultCellStyle = dataGridViewCellStyle1;
			// The renumber and move menu opens only from the preset column.
			col.ContextMenuStrip = contextMenuStrip1;
			grid.Columns.Add(col);
			columnIndex_preferred_number = grid.Columns.IndexOf(grid.Columns[@"preferred_number"]);

			col = new DataGridViewTextBoxColumn();
			col.Name = @"preferred_name";
			col.HeaderText = @"name";
			col.HeaderText = Dict.Get("name_ColumnLabel");
			col.MinimumWidth = 120;
			col.DefaultCellStyle = dataGridViewCellStyle2;
			col.ReadOnly = true;
			grid.Columns.Add(col);
			
			col = new DataGridViewTextBoxColumn();
			col.Name = @"service_type";
			col.HeaderText = @"service_type";
			col.HeaderText = Dict.Get("serviceType_ColumnLabel");
			col.DefaultCellStyle = dataGridViewCellStyle2;
			col.ReadOnly = true;
			grid.Columns.Add(col);

			col = new DataGridViewTextBoxColumn();
			col.Name = @"auxiliary_data";
			col.HeaderText = @"auxiliary_data";
			col.HeaderText = Dict.Get("auxiliaryData_ColumnLabel");
			col.DefaultCellStyle = dataGridViewCellStyle2;
			col.ReadOnly = true;
			col.DisplayIndex = 4;
			grid.Columns.Add(col);

			col = new DataGridViewTextBoxColumn();
			col.Name = @"freq_actual";
			col.HeaderText = @"frequency";
			col.HeaderText = Dict.Get("frequency_ColumnLabel");
			col.DefaultCellStyle = dataGridViewCellStyle1;
			col.ReadOnly = true;
			grid.Columns.Add(col);

			col = new DataGridViewTextBoxColumn();
			col.Name = @"modified";
			col.HeaderText = @"modified";
			col.Visible = false;
			col.DefaultCellStyle = dataGridViewCellStyle1;
			col.ReadOnly = true;
			grid.Columns.Add(col);

			col = new DataGridViewCheckBoxColumn();
			col.Name = @"delete";
			col.HeaderText = @"delete";
			col.Visible = false;
			grid.Columns.Add(col);

			grid.Columns["id"].DisplayIndex = 6;
			
			OleDbCommand cmd = Global.con1.CreateCommand();
			// The inner join keeps only channels that have a service row. Ordering by preset means
			// the grid starts in preset order.
			cmd.CommandText = @"SELECT hcwChannels.id, hcwChannels.service_id, hcwChannels.preferred_number, hcwChannels.preferred_name, hcwServices.service_type, hcwServices.auxiliary_data, hcwServices.freq_actual FROM hcwChannels, hcwServices WHERE (hcwServices.id = hcwChannels.service_id) ORDER BY hcwChannels.preferred_number";
			OleDbDataReader rd = cmd.ExecuteReader();
			// One buffer is reused for every row. Each read overwrites every slot, so no values
			// carry over between rows.
			string[] row = new string[rd.FieldCount + 1];
			while (rd.Read()) {
				StringBuilder sb = new StringBuilder("");
				for (int i = 0; i < rd.FieldCount; i++) {
					sb = sb.Append(rd[i].ToString() + "; ");
					row[i] = rd[i].ToString();
				}
				row[row.Length - 1] = "0";
				sb = sb.Append("; ");
				if (Global.debug)
					Global.log.Log(sb.ToString());
				this.grid.Rows.Add(row);
			}
			rd.Close();

			for (int i = 0; i < grid.Rows.Count; i++) {
				// Each auxiliary_data value must be integer text at this point. Codes found in
				// Global.aux_data are replaced by their text, and the TV and Radio selections
				// compare against that text. Unmapped codes stay numeric.
				int _aux_data = System.Convert.ToInt32(grid.Rows[i].Cells[@"auxiliary_data"].Value.ToString());
				if (Global.aux_data.ContainsKey(_aux_data)) {
					grid.Rows[i].Cells[@"auxiliary_data"].Value = Global.aux_data[_aux_data];
				}
			}
		}

		/// <summary>
		/// The preset, id and service_id columns compare as numbers, so 9 sorts before 10 rather
		/// than after it as text would. Cells can hold strings or ints, because grid_ChangePreset
		/// stores shifted presets as int, so both values go through ToString first. Other columns
		/// use the grid's default comparison.
		/// </summary>
		void grid_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
		{
			e.Handled = false;

			if (e.Column.Name.Equals(@"preferred_number") 
				|| e.Column.Name.Equals(@"id")
				|| e.Column.Name == @"service_id" 
				) {
				int n1 = System.Convert.ToInt32(e.CellValue1.ToString());
				int n2 = System.Convert.ToInt32(e.CellValue2.ToString());
				if (n1 > n2) e.SortResult = 1;
				else if (n1 < n2) e.SortResult = -1;
				else e.SortResult = 0;
				e.Handled = true;
			}
		}

		/// <summary>
		/// Sets one row's preset and shifts the rows it would collide with. Example: presets 5, 6
		/// and 8, and another row is set to 5. Rows holding 5, 6 and 8 are collected in ascending
		/// key order. 5 becomes 6, 6 becomes 7, and 8 is not below the next value 8, so the loop
		/// stops. The result is 5 (the changed row), 6, 7, 8. Without a collision nothing else
		/// moves.
		/// </summary>
		void grid_ChangePreset(int rowIndex, int columnIndex, int newPreset)
		{
			// used by context menu to alter preset, but also used by grid_CellValueChanged(e) to process
			// preset change from within DataGridView
			
			grid.Rows[rowIndex].Cells[@"modified"].Value = "1";

			bool conflict = false;
			// Stored as text, while rows shifted below get int values. grid_SortCompare handles
			// both forms.
			grid.Rows[rowIndex].Cells[columnIndex].Value = newPreset.ToString();
			if (Global.debug)
				Global.log.Log("preferred_number has been changed to " + newPreset 
					+ " in row " + rowIndex);

			// Only an exact duplicate in another row triggers shifting. A new value that lands in
			// a gap leaves other rows alone.
			for (int i = 0; i < grid.RowCount; i++) {
				int t = System.Convert.ToInt32(grid.Rows[i].Cells[columnIndex].Value.ToString());
				if (t == newPreset) {
					if (i != rowIndex) {
						conflict = true;
						break;
					}
				}
			}

			if (conflict) {
				// shift all higher preferred_numbers

				List <KeyValuePair<int, int>> sortList = new List<KeyValuePair<int, int>>();

				for (int i = 0; i < grid.RowCount; i++) {
					if (i != rowIndex) {
						int t = System.Convert.ToInt32(grid.Rows[i].Cells[columnIndex].Value.ToString());
						if (t >= newPreset) {
							sortList.Add(new KeyValuePair<int, int>(t, i));
						}
					}
				}

				sortList.Sort(new KeyComp());

				if (Global.debug) {
					for (int i = 0; i < sortList.Count; i++) {
						Global.log.Log(string.Format(@"{0}, {1}", sortList[i].Key, sortList[i].Value));
					}
				}

				int newItemValue = newPreset + 1;

				while (sortList.Count > 0) {
					KeyValuePair<int, int> kv = sortList[0];
					if (kv.Key >= newItemValue) {
						// a gap in the numbering: the remaining presets need not move
						break;
					}
					grid.Rows[sortList[0].Value].Cells[columnIndex].Value = newItemValue;
					grid.Rows[sortList[0].Value].Cells[@"modified"].Value = "1";
					newItemValue++;
					sortList.RemoveAt(0);
				}

				// now everything is in place
			}
		}
		
		/// <summary>
		/// Records the clicked cell's row and column.
		/// </summary>
		void grid_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			this.lastClickedCellRowIndex = e.RowIndex;
			this.lastClickedCellColumnIndex = e.ColumnIndex;
			Trace.WriteLine(String.Format("last clicked cell indexes: {0}, {1}",
				this.lastClickedCellColumnIndex, this.lastClickedCellRowIndex));
		}

		void grid_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
		{
			lastCellMouseDownRowIndex = e.RowIndex;
			lastCellMouseDownColumnIndex = e.ColumnIndex;
			
			Trace.WriteLine(String.Format("last CellMouseDown Event indexes: {0}, {1}",
				e.RowIndex, e.ColumnIndex));
			// Clicking a data cell outside the preset column turns multi-select off, and a
			// row-header click counts as outside since its column is -1. Preset cells turn it back
			// on so renumber and moveHere can act on several cells. Column header clicks (row -1)
			// leave it as it was.
			if (e.ColumnIndex != this.columnIndex_preferred_number) {
				if (e.RowIndex > -1)
					grid.MultiSelect = false;
			}
			else {
				if (!grid.MultiSelect) {
					grid.MultiSelect = true;
				}
			}
		}

		void grid_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
		{
			Trace.WriteLine(String.Format("last CellMouseUp Event indexes: {0}, {1}",
				e.RowIndex, e.ColumnIndex));

			// Column -1 is the row header, where the user drags rows.
			if (e.ColumnIndex == -1) {
				// those conditions are added to avoid changing position due to clicking on column headers etc.
				if (e.RowIndex != this.lastCellMouseDownRowIndex
					&& e.RowIndex > -1
					&& this.lastCellMouseDownRowIndex > -1
				) {
					Trace.WriteLine(String.Format("Request to move row to: {0}", e.RowIndex));
					// A drag moves the row only when the row where the press started is selected.
					if (grid.Rows[this.lastCellMouseDownRowIndex].Selected)
					{
						Trace.WriteLine(String.Format(
							"selected row: {0}", this.lastCellMouseDownRowIndex));
						// Detached during the swaps: each single assignment briefly creates a
						// duplicate preset, and grid_ChangePreset would then shift other rows.
						grid.CellValueChanged -= new DataGridViewCellEventHandler(grid_CellValueChanged);
						// Moves the dragged row one step at a time by swapping presets with its
						// neighbour. Example: dragging row 5 up to row 2 swaps rows 4 and 5, then
						// re-sorts so the dragged row sits at index 4. It then swaps rows 3 and 4,
						// then rows 2 and 3, leaving it at index 2 and the rows in between moved
						// down by one.
						if (e.RowIndex < this.lastCellMouseDownRowIndex) {
							Trace.WriteLine("up !");

							int incr = -1;
							for (int i = this.lastCellMouseDownRowIndex; i > e.RowIndex; i += incr) {
								Trace.WriteLine(String.Format("i = {0}", i));
								// take care about underlying content
								object o =
									grid.Rows[i + incr].Cells[@"preferred_number"].Value;
								grid.Rows[i + incr].Cells[@"preferred_number"].Value =
									grid.Rows[i].Cells[@"preferred_number"].Value;
								grid.Rows[i].Cells[@"preferred_number"].Value = o;
								grid.Rows[i + incr].Cells[@"modified"].Value = "1";
								grid.Rows[i].Cells[@"modified"].Value = "1";
								// if the grid-user changed stuff, then the grid's sort is never called
								// but it's necessary to re-sort before cell values are changed
								grid.Sort(grid.Columns[@"preferred_number"],
									ListSortDirection.Ascending);
							}
						}
						else {
							Trace.WriteLine("down !");

							int incr = 1;
							for (int i = this.lastCellMouseDownRowIndex; i < e.RowIndex; i += incr) {
								Trace.WriteLine(String.Format("i = {0}", i));
								// take care about underlying content
								object o =
									grid.Rows[i + incr].Cells[@"preferred_number"].Value;
								grid.Rows[i + incr].Cells[@"preferred_number"].Value =
									grid.Rows[i].Cells[@"preferred_number"].Value;
								grid.Rows[i].Cells[@"preferred_number"].Value = o;
								grid.Rows[i + incr].Cells[@"modified"].Value = "1";
								grid.Rows[i].Cells[@"modified"].Value = "1";
								// if the grid-user changed stuff, then the grid's sort is never called
								// but it's necessary to re-sort before cell values are changed
								grid.Sort(grid.Columns[@"preferred_number"],
									ListSortDirection.Ascending);
							}
						}

						grid.CellValueChanged += new DataGridViewCellEventHandler(grid_CellValueChanged);
					}
				}

				// Row indexes may have changed, so the search hits are rebuilt after any mouse
				// release in the row header.
				findText();
			}
		}

		void grid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			// A typed preset goes through grid_ChangePreset. The handler is detached during the
			// change so the shifting it causes does not re-enter this method.
			if (grid.Columns[e.ColumnIndex].Name == @"preferred_number") {

				grid.CellValueChanged -= new DataGridViewCellEventHandler(grid_CellValueChanged);

				int val = System.Convert.ToInt32(grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString());
				this.grid_ChangePreset(e.RowIndex, e.ColumnIndex, val);

				if (Global.debug)
					Global.log.Log(@"grid_CellValueChanged(): sort column 'preferred_number'");
				// Re-sorted before re-attaching: Sort ends the edit, and a grid that commits the
				// edited value again raises a further change event.
				grid.Sort(grid.Columns[e.ColumnIndex], ListSortDirection.Ascending);

				grid.CellValueChanged += new DataGridViewCellEventHandler(grid_CellValueChanged);

				findText();
			}

			// The delete checkbox only tints the row. Checking it gives every cell of the row a
			// fixed background, and unchecking restores the grid default.
			if (grid.Columns[e.ColumnIndex].Name == @"delete") {
				// The checkbox value is read as bool.
				bool deleteFlag = (bool)grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
				if (deleteFlag) {
					toolStripStatusLabel1.Text = "checked";
					DataGridViewCellStyle defStyle = grid.DefaultCellStyle.Clone();
					defStyle.BackColor = Color.FromArgb(255, 252, 196, 186);
					foreach (DataGridViewCell c in grid.Rows[e.RowIndex].Cells) {
						c.Style.BackColor = defStyle.BackColor;
					}
				}
				else {
					toolStripStatusLabel1.Text = "unchecked";
					foreach (DataGridViewCell c in grid.Rows[e.RowIndex].Cells) {
						c.Style.BackColor = grid.DefaultCellStyle.BackColor;
					}
				}
			}
		}

		void grid_CurrentCellDirtyStateChanged(object sender, EventArgs e)
		{
			// A checkbox edit is normally committed only when the cell is left. Committing here
			// raises CellValueChanged as soon as the box is clicked.
			if (grid.Columns[grid.CurrentCellAddress.X].Name == @"delete") {
				if (grid.IsCurrentCellDirty) {
					grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
				}
			}
			if (grid.Columns[grid.CurrentCellAddress.X].Name == @"preferred_number") {
				if (grid.IsCurrentCellDirty) {
					Trace.WriteLine("Event CurrentCellDirtyStateChanged");
				}
			}
		}

		/// <summary>
		/// Uses the top-most selected preset cell's value, raised to at least 1, as the dialog's
		/// suggested start. On OK, the selected cells from that row down get consecutive numbers.
		/// Example: selected rows 3, 4 and 7 with start 10 get 10, 11 and 12. Unselected rows keep
		/// their numbers unless a collision shifts them. With no selected cell, row 0 supplies the
		/// start and nothing is renumbered.
		/// </summary>
		void renumberToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (Global.debug) {
				for (int i = 0; i < grid.Rows.Count; i++) {
					if (grid.Rows[i].Cells[@"preferred_number"].Selected) {
						Global.log.Log("Selected is preferred_number cell in row: " + i);
					}
				}
			}

			int row_with_smallest_number = 0;
			for (int i = 0; i < grid.Rows.Count; i++) {
				if (grid.Rows[i].Cells[@"preferred_number"].Selected) {
					row_with_smallest_number = i;
					if (Global.debug)
						Global.log.Log("Selected is preferred_number cell in row: " 
							+ i);
					break;
				}
			}

			int c = grid.Columns.IndexOf(grid.Columns[@"preferred_number"]);
			int n = System.Convert.ToInt32(grid.Rows[row_with_smallest_number].Cells[@"preferred_number"].Value.ToString());

			if (n < 1) {
				// only positive numbers allowed: start with 1
				n = 1;
			}

			RenumberForm dlg = new RenumberForm();
			dlg.StartPosition = FormStartPosition.CenterParent;
			dlg.startNumber = n;

			DialogResult result = dlg.ShowDialog(this);

			if (result == DialogResult.OK) {

				n = dlg.startNumber;

				grid.CellValueChanged -= new DataGridViewCellEventHandler(grid_CellValueChanged);

				for (int i = row_with_smallest_number; i < grid.Rows.Count; i++) {
					if (grid.Rows[i].Cells[@"preferred_number"].Selected) {
						grid_ChangePreset(i, c, n);

						if (Global.debug)
							Global.log.Log("Selected is preferred_number cell in row: " 
								+ i);
						// n advances only for selected rows, so the selection gets a gap-free run.
						n++;
					}
				}

				dlg.Dispose();

				// redisplay changed sequence
				grid.Sort(grid.Columns[@"preferred_number"], ListSortDirection.Ascending);

				grid.CellValueChanged += new DataGridViewCellEventHandler(grid_CellValueChanged);

				findText();
			}
		}

		/// <summary>
		/// Moves the selected preset cells to the preset of the row under the last button press,
		/// usually the right-clicked cell. n advances for every row from the first selected one,
		/// selected or not, so the selection keeps its spacing. Example: selected rows 2 and 4,
		/// right-click on row 8 with preset 9. Row 2 gets 9, row 3 is skipped with n at 10, and row
		/// 4 gets 11.
		/// </summary>
		void moveHereToolStripMenuItem_Click(object sender, EventArgs e)
		{
			int row_with_smallest_number = 0;
			for (int i = 0; i < grid.Rows.Count; i++) {
				if (grid.Rows[i].Cells[@"preferred_number"].Selected) {
					row_with_smallest_number = i;
					Trace.WriteLine("Selected is preferred_number cell in row: " + i);
					break;
				}
			}

			int c = grid.Columns.IndexOf(grid.Columns[@"preferred_number"]);
			int n = System.Convert.ToInt32(grid.Rows[this.lastCellMouseDownRowIndex].
				Cells[@"preferred_number"].Value.ToString());

			grid.CellValueChanged -= new DataGridViewCellEventHandler(grid_CellValueChanged);

			for (int i = row_with_smallest_number; i < grid.Rows.Count; i++) {
				if (grid.Rows[i].Cells[@"preferred_number"].Selected) {
					grid_ChangePreset(i, c, n);

					Trace.WriteLine("Selected is preferred_number cell in row: " + i);
				}
				// Always increase preset number
				// that's what Norrinix WinTV does.
				n++;
			}

			// redisplay changed sequence
			grid.Sort(grid.Columns[@"preferred_number"], ListSortDirection.Ascending);

			grid.CellValueChanged += new DataGridViewCellEventHandler(grid_CellValueChanged);

			findText();
		}

		void writeToDbToolStripMenuItem_Click(object sender, EventArgs e)
		{
			writeToDb();
		}

		/// <summary>
		/// Opens the shared connection and updates every flagged row. It then repoints recordings
		/// using the maps read earlier, and re-reads the maps so the next save starts from the
		/// just-written presets. Channel updates must come before the adjust calls, because those
		/// read the new presets from the database. If no connection exists, only the status text
		/// changes.
		/// </summary>
		void writeToDb()
		{
			int count = 0;

			if (Global.con1 != null) {

				Global.con1.Open();

				// Closed even when a write fails, so the next save can open it again.
				try {
					for (int i = 0; i < grid.Rows.Count; i++) {
						if (grid.Rows[i].Cells["modified"].Value.ToString().Equals("1")) {
							string sPrefNum = grid.Rows[i].Cells["preferred_number"].Value.ToString();
							string sID = grid.Rows[i].Cells["id"].Value.ToString();
							OleDbCommand cmd = Global.con1.CreateCommand();
							// Parameters are added in the same order they appear in the SQL text,
							// because OLE DB binds them by position.
							cmd.CommandText = @"UPDATE hcwChannels SET preferred_number = @preset WHERE id = @id;";
							cmd.Parameters.AddWithValue("@preset", System.Convert.ToInt32(sPrefNum));
							cmd.Parameters.AddWithValue("@id", System.Convert.ToInt32(sID));
							Trace.WriteLine(cmd.CommandText);
							int num = cmd.ExecuteNonQuery();
							count += num;
							Trace.WriteLine("result = " + num);
							// The flag is cleared only after its row's UPDATE ran. If a later row
							// throws, earlier rows stay cleared and the rest keep "1".
							grid.Rows[i].Cells["modified"].Value = "0";
						}
					}

					adjustPendingRecordings();
					adjustRecurringRecordings();

					readPendingRecordings();
					readRecurringRecordings();
				}
				finally {
					Global.con1.Close();
				}

			}

			// Counts affected database rows, so flagged rows whose id matches no channel still
			// report no changes.
			if (count == 0)
				toolStripStatusLabel1.Text = Dict.Get("noChangesToWriteMsg");
			else
				toolStripStatusLabel1.Text = Dict.Get("changesWrittenMsg");
		}

		/// <summary>
		/// Writes "preset, name, service type" lines in preset order, the format
		/// applySortingFromFile reads back. Example: preset 12 with the name A, B is written as 12,
		/// "A, B", followed by its type.
		/// </summary>
		void saveSortingToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (grid.Rows.Count == 0)
				return;

			SaveFileDialog saveToDlg = new SaveFileDialog();
			saveToDlg.FileName = Dict.Get("filenameSorting");
			saveToDlg.Filter = "*.txt|*.txt";
			DialogResult result = saveToDlg.ShowDialog();
			if (result == DialogResult.OK) {
				grid.Sort(grid.Columns["preferred_number"], ListSortDirection.Ascending);
				try {
					System.IO.StreamWriter wr = new System.IO.StreamWriter(saveToDlg.FileName);
					for (int i = 0; i < grid.Rows.Count; i++) {
						string sPrefNum = grid.Rows[i].Cells["preferred_number"].Value.ToString();
						int iPrefNum = System.Convert.ToInt32(sPrefNum);
						string sPrefName = grid.Rows[i].Cells["preferred_name"].Value.ToString();
						string sServiceType = grid.Rows[i].Cells["service_type"].Value.ToString();
						// make fields quoted with comma inside
						if (sPrefName.IndexOf(',') > -1) {
							sPrefName = @"""" + sPrefName + @"""";
						}
						// A -1 line holds only the name. Loading then reads it as a single field,
						// and the name gets the next running number.
						if (iPrefNum != -1) {
							wr.WriteLine(sPrefNum + @", " + sPrefName + @", " + sServiceType);
						}
						else {
							// if iPrefNum == -1, then we write the preferred_name, regardless of type
							wr.WriteLine(sPrefName);
						}
					}

					wr.Close();
				}
				catch (Exception e1) {
					MessageBox.Show(e1.Message);
				}
			}
		}

		/// <summary>
		/// For the moment, we consider the index definition
		///  index, name, type
		/// </summary>
		/// <param name="filename"></param>
		void applySortingFromFile(string filename)
		{
			// Assigns presets in file order from a running counter that starts at 1. A numeric
			// first field raises the counter to that number but never lowers it. Example: lines
			// "3, A", "B" and "2, C" give A 3, B 4 and C 5. Each line renumbers the first row
			// whose name matches exactly and whose service type matches, or any type if the line
			// gives none. Lines with no match are skipped without using up a number. A repeated
			// line matches the same first row again.
			System.IO.StreamReader rd = new System.IO.StreamReader(filename);
			int counter = 1; // preferred_number
			
			while (true) {
				string sLine = rd.ReadLine();
				
				if (sLine == null)
					break;
				if (sLine.Trim().Length == 0)
					continue;
				
				string sPrefName;
				string sServiceType = "";
				string[] col = ShClasses.ShUtil.ParseQuoted(sLine, ',');
				int newPresetNum = -1;

				if (col.Length >= 2) {
					// presumably, this is an exported file from channel-editor
					try {
						newPresetNum = System.Convert.ToInt32(col[0]);
					}
					catch { }
					// A first field that does not parse as a number leaves the value at -1, so the
					// whole trimmed line is taken as the name.
					if (newPresetNum != -1) {
						if (newPresetNum > counter)
							// adjust preset number that's going to be used just in case file content is not sorted
							// and names appear after an empty preset number
							counter = newPresetNum;
						sPrefName = col[1];
						if (col.Length >= 3)
							sServiceType = col[2];
					}
					else {
						// this is not an entry from a sorting file, because entry does not are parseable as number
						//  59,  Das Erste HD ,  Digital  (Gebührenfrei)
						// !!! so we undestand it as if the complete string was the preferred name
						sPrefName = sLine.Trim();
					}
				}
				else
					sPrefName = col[0];

				// Removes the quotes that saveSorting adds around names containing commas.
				sPrefName = ShClasses.ShUtil.Unquote(sPrefName);
				
				Trace.WriteLine(String.Format(
					"newPreset={0}, name=\"{1}\"", counter, sPrefName));
				
				int selectedRow = -1;
				for (int i = 0; i < grid.Rows.Count; i++) {

					// we need EXACT match of strings
					if (sPrefName.Equals(grid.Rows[i].Cells["preferred_name"].Value.ToString())) {
						// there are channels which share the same name for HDTV, DVB...
						// so now we make a name check AND check the service type
						if (sServiceType.Equals(grid.Rows[i].Cells["service_type"].Value.ToString()) 
							|| sServiceType.Length == 0) {
							selectedRow = i;
							// Goes through grid_ChangePreset, so a collision shifts the other
							// rows.
							grid_ChangePreset(selectedRow, this.columnIndex_preferred_number, counter);
							counter++;
							break;
						}
					}
				}
				
				if (selectedRow == -1)
					Trace.WriteLine(sPrefName + " not found!");
			}
			rd.Close();
		}
		
		void loadSortingToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (grid.Rows.Count == 0)
				return;

			// colNum is computed here but is not read anywhere in this method.
			int colNum = this.grid.Columns.IndexOf(grid.Columns["preferred_number"]);

			OpenFileDialog openDlg = new OpenFileDialog();
			openDlg.Filter = "*.txt|*.txt";
			DialogResult result = openDlg.ShowDialog();

			// Detached before the OK check and reattached below in every case, so a cancelled
			// dialog still leaves exactly one handler attached.
			grid.CellValueChanged -= new DataGridViewCellEventHandler(grid_CellValueChanged);

			if (result == DialogResult.OK) {

				// Sorted first, so when several rows match a line, the first in current preset
				// order is renumbered.
				grid.Sort(grid.Columns["preferred_number"], ListSortDirection.Ascending);

				try {
					applySortingFromFile(openDlg.FileName);
				}
				catch (Exception e1) {
					// Presets changed before a read error stay changed, and they are still
					// re-sorted below.
					MessageBox.Show(e1.Message);
				}

			}

			grid.Sort(grid.Columns["preferred_number"], ListSortDirection.Ascending);
			grid.CellValueChanged += new DataGridViewCellEventHandler(grid_CellValueChanged);

			findText();
		}

		/// <summary>
		/// Writes one UTF-8 name per line in preset order. Loading such a file gives the names
		/// consecutive presets from 1. A name containing a comma splits into a non-numeric first
		/// field, so the whole line is used as the name.
		/// </summary>
		void saveNamesToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (grid.Rows.Count == 0)
				return;

			SaveFileDialog saveToDlg = new SaveFileDialog();
			saveToDlg.Filter = "*.txt|*.txt";
			// save in user's "My Documents" folder
			saveToDlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			saveToDlg.FileName = Dict.Get("filenameChannelNames");
			DialogResult result = saveToDlg.ShowDialog();
			if (result == DialogResult.OK) {
				grid.Sort(grid.Columns["preferred_number"], ListSortDirection.Ascending);

				System.IO.StreamWriter wr = null;
				try {
					wr = new System.IO.StreamWriter(saveToDlg.FileName, false, Encoding.UTF8);

					for (int i = 0; i < grid.Rows.Count; i++) {
						string sPrefName = grid.Rows[i].Cells["preferred_name"].Value.ToString();

						wr.WriteLine(sPrefName);

					}

					wr.Close();
				}
				catch (Exception e1) {
					MessageBox.Show(e1.Message);
				}
				finally {
					if (wr != null)
						wr.Close();
				}
			}
		}

		void searchComboBox_TextChanged(object sender, EventArgs e)
		{
			// findText resets the hit index to -1, so the next step selects the first hit.
			findText();
			selectNextOccurance();
		}

		/// <summary>
		/// Collects the rows whose name starts with the search text, ignoring case with ordinal
		/// comparison, and shows the count. Hits are row indexes, so this must rerun after every
		/// re-sort. With no hits both buttons are disabled. An empty search text clears the list
		/// and the status but leaves the buttons as they were.
		/// </summary>
		void findText()
		{
			this.discoveries.Clear();

			string key = this.searchComboBox.Text;

			if (key.Length > 0) {
				{
					int nDisc = 0;
					this.toolStripStatusLabel1.Text = nDisc.ToString();
					for (int i = 0; i < grid.Rows.Count; i++) {
						string s = grid.Rows[i].Cells["preferred_name"].Value.ToString();
						if (s.StartsWith(key, StringComparison.OrdinalIgnoreCase)) {
							nDisc++;
							this.toolStripStatusLabel1.Text = nDisc.ToString();
							this.discoveries.Add(i);

						}
					}
				}
				this.findPrevButton.Enabled = false;
				this.findNextButton.Enabled = false;
				if (discoveries.Count > 0) {
					this.findNextButton.Enabled = true;
					this.findPrevButton.Enabled = true;
					this.selectedDiscoveryIdx = -1;
				}
			}
			else {
				this.toolStripStatusLabel1.Text = "";
			}
		}

		void findPrevButton_Click(object sender, EventArgs e)
		{
			if (this.discoveries.Count == 0)
				return;

			// Steps backwards with wrap-around. From -1 with three hits, the index goes to -2 and
			// then wraps to 2, so the status shows "3 / 3".
			this.selectedDiscoveryIdx--;
			if (this.selectedDiscoveryIdx < 0)
				this.selectedDiscoveryIdx = this.discoveries.Count - 1;

			int nDisc = this.selectedDiscoveryIdx + 1;
			this.toolStripStatusLabel1.Text = nDisc.ToString() + " / " + this.discoveries.Count.ToString();
			
			// we need the current cell *column*, which can be anything, preferred_number column
			// is just an example
			grid.CurrentCell = grid.Rows[this.discoveries[this.selectedDiscoveryIdx]].
				Cells["preferred_number"];
		}

		void findNextButton_Click(object sender, EventArgs e)
		{
			selectNextOccurance();
		}

		void selectNextOccurance()
		{
			if (this.discoveries.Count == 0)
				return;

			// Steps forward with wrap-around. From -1 the first hit shows "1 / n", and after the
			// last hit it returns to 0.
			this.selectedDiscoveryIdx++;
			if (this.selectedDiscoveryIdx > this.discoveries.Count - 1)
				this.selectedDiscoveryIdx = 0;

			int nDisc = this.selectedDiscoveryIdx + 1;
			this.toolStripStatusLabel1.Text = nDisc.ToString() + " / " + this.discoveries.Count.ToString();

			// we need the current cell *column*, which can be anything, preferred_number column
			// is just an example
			grid.CurrentCell = grid.Rows[this.discoveries[this.selectedDiscoveryIdx]].
				Cells["preferred_number"];
		}

		void grid_DataError(object sender, DataGridViewDataErrorEventArgs e)
		{
			System.Windows.Forms.MessageBox.Show("Error happened " + e.Context.ToString());

			if (e.Context == DataGridViewDataErrorContexts.Commit) {
				System.Windows.Forms.MessageBox.Show("Commit error");
			}
			if (e.Context == DataGridViewDataErrorContexts.CurrentCellChange) {
				// CurrentCellChange does not happen if user enters an invalid
				// number into preferred_number column.
				// The grid does not allow to leave the cell editor until a 
				// correctly formatted number is entered
				System.Windows.Forms.MessageBox.Show("Cell change");
			}
			if (e.Context == DataGridViewDataErrorContexts.Parsing) {
				System.Windows.Forms.MessageBox.Show("parsing error");
			}
			if (e.Context == DataGridViewDataErrorContexts.LeaveControl) {
				System.Windows.Forms.MessageBox.Show("leave control error");
			}

			// Only a ConstraintException marks the row and cell with error text and stops the
			// exception from being thrown.
			if (e.Exception is ConstraintException) {
				DataGridView view = (DataGridView)sender;
				view.Rows[e.RowIndex].ErrorText = "an error";
				view.Rows[e.RowIndex].Cells[e.ColumnIndex].ErrorText = "an error";

				e.ThrowException = false;
			}
		}

		void grid_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
			if (grid.Columns[e.ColumnIndex].Name == @"preferred_number") {
				int test;

				// must prevent exception if input is not int
				// => parsing error in CellValidating function
				if (!int.TryParse(e.FormattedValue.ToString(), out test) || test < 0) {
					e.Cancel = true;
					SendKeys.Send("{Esc}");
				}
			}
		}
		
		void grid_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Keyboard events on the grid only write trace lines.
			Trace.WriteLine("Event KeyPress");
		}

		void grid_KeyUp(object sender, KeyEventArgs e)
		{
			Trace.WriteLine("Event KeyUp");
		}

		void searchComboBox_KeyUp(object sender, KeyEventArgs e)
		{
			// Enter steps to the next hit without rebuilding the list, since any text change
			// already rebuilt it.
			if (e.KeyCode == System.Windows.Forms.Keys.Return) {
				selectNextOccurance();
			}
		}

		void Form1_MouseMove(object sender, MouseEventArgs e)
		{
			Trace.WriteLine(String.Format("Mouse x={0} y={1} (Form1)", e.Location.X, e.Location.Y));
		}

		void grid_MouseMove(object sender, MouseEventArgs e)
		{
			Trace.WriteLine(String.Format("Mouse x={0,3} y={1,3}", e.Location.X, e.Location.Y));

			// if nothing is going on with grid object like sorting row by dragging it around
			// in column -1
			if (this.lastCellMouseDownColumnIndex == -1) {
				if (e.Location.Y < 0) {
					scrollDirection = -1;
					scrollTimer.Enabled = true;
					scrollTimer.Start();
				}
				if (e.Location.Y > 0 && e.Location.Y < grid.Size.Height) {
					scrollDirection = 0;
					scrollTimer.Stop();
					scrollTimer.Enabled = false;
				}
				if (e.Location.Y > grid.Size.Height) {
					scrollDirection = +1;
					scrollTimer.Enabled = true;
					scrollTimer.Start();
				}
			}
		}

		void scrollTimerElapsed(object sender, EventArgs e)
		{
			// scroll one row up, if possible
			// DataGridView - this assures proper view reactions (highlighting...)
			if (scrollDirection < 0 && this.grid.FirstDisplayedScrollingRowIndex > 0)
				this.grid.FirstDisplayedScrollingRowIndex -= 1;
			// Moves the first shown row by one per tick and stops at the first or last row.
			if (scrollDirection > 0 && this.grid.FirstDisplayedScrollingRowIndex < this.grid.RowCount - 1)
				this.grid.FirstDisplayedScrollingRowIndex += 1;
		}

		void grid_MouseUp(object sender, MouseEventArgs e)
		{
			Trace.WriteLine("Event grid_MouseUp!");
			// Releasing the button over the grid always stops auto-scroll.
			this.scrollTimer.Stop();
			this.scrollTimer.Enabled = false;
		}

		void Form1_Resize(object sender, EventArgs e)
		{
			Trace.WriteLine(String.Format("Form1 W={0} H={1}", this.Size.Width, this.Size.Height));
		}

		void writeToDbButton_Click(object sender, EventArgs e)
		{
			writeToDb();
		}

		void help1ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// A modeless help window owned by this form. Each click opens another one.
			Form3_help form3 = new Form3_help();
			form3.Show(this);
		}

		void selectAllTVToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// This is the only possibility to select (move) all entries of same type at once
			// WinTV does not even allow this, but move item by item
			// Get all TV entries...
			for (int i = 0; i < grid.Rows.Count; i++) {
				// Matches the text mapped in from Global.aux_data in setupGrid. Other rows are
				// deselected so renumber and moveHere act on this group alone.
				if (grid.Rows[i].Cells["auxiliary_data"].Value.ToString().Equals(@"TV"))
					grid.Rows[i].Cells["preferred_number"].Selected = true;
				else
					grid.Rows[i].Cells["preferred_number"].Selected = false;
			}
		}

		void selectAllRadioToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Get all Radio entries...
			for (int i = 0; i < grid.Rows.Count; i++) {
				// Same as the TV selection, for rows whose mapped input type reads "Radio".
				if (grid.Rows[i].Cells["auxiliary_data"].Value.ToString().Equals(@"Radio"))
					grid.Rows[i].Cells["preferred_number"].Selected = true;
				else
					grid.Rows[i].Cells["preferred_number"].Selected = false;
			}
		}

		void aboutToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Form4_about about = new Form4_about();

			about.StartPosition = FormStartPosition.CenterParent;
			about.ShowDialog(this);
		}

		void downloadToolStripMenuItem_Click(object sender, EventArgs e)
		{
			string url = "http://downloads.example/files/channel-editor-index.txt";

			try {
				WebClient client = new WebClient();
				// Fetches an index text that Form5_download presents for choosing a sorting file.
				string s = client.DownloadString(url);

				Trace.WriteLine(s);

				// With an empty grid this returns before the handler is detached, so it stays
				// attached.
				if (grid.Rows.Count == 0)
					return;

				Form5_download form5 = new Form5_download();
				form5.indexFileContent = s;

				form5.StartPosition = FormStartPosition.CenterParent;
				DialogResult result = form5.ShowDialog(this);

				grid.CellValueChanged -= new DataGridViewCellEventHandler(grid_CellValueChanged);

				if (result == DialogResult.OK && form5.retUrl != null) {
					WebClient client2 = new WebClient();
					
					// The chosen file is saved in the TEMP folder under its own file name, then
					// applied like a loaded sorting file.
					string temp = System.Environment.GetEnvironmentVariable("temp");
					string targetFile = System.IO.Path.Combine(temp, System.IO.Path.GetFileName(form5.retUrl));
					client2.DownloadFile(form5.retUrl, targetFile);

					// redisplay changed sequence
					grid.Sort(grid.Columns["preferred_number"], ListSortDirection.Ascending);

					try {
						applySortingFromFile(targetFile);
					}
					catch (Exception e1) {
						MessageBox.Show(e1.Message);
					}
				}

				// Re-sorted and reattached whether or not a file was applied, keeping the handler
				// attached once.
				grid.Sort(grid.Columns["preferred_number"], ListSortDirection.Ascending);
				grid.CellValueChanged += new DataGridViewCellEventHandler(grid_CellValueChanged);

				findText();

			}
			catch (System.Net.WebException exe) {
				// The sorting's download may fail after the handler was detached: removing it first
				// leaves it attached exactly once.
				grid.CellValueChanged -= new DataGridViewCellEventHandler(grid_CellValueChanged);
				grid.CellValueChanged += new DataGridViewCellEventHandler(grid_CellValueChanged);
				MessageBox.Show(exe.Message + "\n\nURL: " + url, "Channel Editor");
			}
		}

		/// <summary>
		/// Writes a read-only listing of every row, separated by semicolons, in the current grid
		/// order, using the system's default ANSI encoding. Columns are padded: preset
		/// right-aligned to 3, input type left-aligned to 5, service type 5, frequency 6, id 3,
		/// then the name. Example: preset 7 is written as two spaces followed by 7.
		/// </summary>
		void exportGridDataToText()
		{
			if (grid.Rows.Count == 0)
				return;

			SaveFileDialog saveToDlg = new SaveFileDialog();

			saveToDlg.Filter = "*.txt|*.txt";
			if (String.IsNullOrEmpty(this.saveToDlgFolder)) {
				saveToDlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			}
			else {
				saveToDlg.InitialDirectory = this.saveToDlgFolder;
			}
			DateTime dt1 = DateTime.Now;

			// The suggested name is the translated prefix followed by the local time as a
			// four-digit year, then zero-padded two-digit month, day, hour and minute.
			saveToDlg.FileName = String.Format(
				Dict.Get("filenamePrefixExportChannelList") + 
				@" {0:0000}-{1:00}-{2:00} {3:00}-{4:00}.txt",
				dt1.Year, dt1.Month, dt1.Day, dt1.Hour, dt1.Minute);

			DialogResult result = saveToDlg.ShowDialog();
			if (result == DialogResult.OK) {
				Trace.WriteLine("saveToDlg.InitialDirectory: " + saveToDlg.InitialDirectory);
				Trace.WriteLine("saveToDlg.Filename: " + saveToDlg.FileName);
				// The folder is remembered only when the dialog is accepted.
				this.saveToDlgFolder = System.IO.Path.GetDirectoryName(saveToDlg.FileName);

				System.IO.StreamWriter wr = null;
				try {
					wr = new System.IO.StreamWriter(saveToDlg.FileName, false, Encoding.Default);

					for (int i = 0; i < grid.Rows.Count; i++) {
						string sPrefNum = grid.Rows[i].Cells["preferred_number"].Value.ToString();
						string sPrefName = grid.Rows[i].Cells["preferred_name"].Value.ToString();
						string sInputType = grid.Rows[i].Cells["auxiliary_data"].Value.ToString();
						string sServiceType = grid.Rows[i].Cells["service_type"].Value.ToString();
						string sFrequency = grid.Rows[i].Cells["freq_actual"].Value.ToString();
						string sID = grid.Rows[i].Cells["id"].Value.ToString();

						string s = String.Format("{0,3}; {1,-5}; {2,5}; {3,6}; {4,3}; {5}",
							sPrefNum, sInputType, sServiceType, sFrequency, sID, sPrefName);

						wr.WriteLine(s);

					}

					wr.Close();
				}
				catch (Exception e1) {
					MessageBox.Show(e1.Message);
				}
				finally {
					if (wr != null)
						wr.Close();
				}
			}
		}

		void saveListToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// The export menu item builds the text listing of all channels.
			exportGridDataToText();
		}

	}
}

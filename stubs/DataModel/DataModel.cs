// Stand-in for the host's DataModel.dll: only what schedtv7 calls. Scheduled recordings are rows
// of hcwScheduledRecording in the channel database that the registry value DataDirectory points
// at (an SQLite file here, see ../hcwChanDB_5.sql); STATUS 0 means pending.
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;
using Mono.Data.Sqlite;

namespace TVServices.Core
{
    public class ScheduledRecording
    {
        private int id;

        public int Channel { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public string Name { get; set; }
        public int AtCompletion { get; set; }

        private static SqliteConnection Open()
        {
            string dataDir = (string)Registry.GetValue(@"HKEY_LOCAL_MACHINE\Software\Hauppauge\WinTV7", "DataDirectory", null);
            SqliteConnectionStringBuilder b = new SqliteConnectionStringBuilder();
            b.DataSource = Path.Combine(Path.Combine(dataDir, "Channel Database"), "hcwChanDB_5.mdb");
            b.FailIfMissing = true;
            SqliteConnection con = new SqliteConnection(b.ConnectionString);
            con.Open();
            return con;
        }

        /// <summary>
        /// Adds the recording as pending, with the next free ID.
        /// </summary>
        public void Save()
        {
            using (SqliteConnection con = Open())
            using (SqliteCommand cmd = con.CreateCommand()) {
                cmd.CommandText = "INSERT INTO hcwScheduledRecording (ID, CHANNEL, RECORDING_NAME, STATUS, REASON, "
                    + "PRE_PADDING, POST_PADDING, START_TIME, END_TIME, CONVERSION, RECURRENCE_PARENT_ID, QUALITY, AT_COMPLETION) "
                    + "SELECT IFNULL(MAX(ID), 0) + 1, @channel, @name, 0, 0, 0, 0, @start, @end, 0, 0, 0, @atCompletion "
                    + "FROM hcwScheduledRecording";
                cmd.Parameters.AddWithValue("@channel", Channel);
                cmd.Parameters.AddWithValue("@name", Name);
                cmd.Parameters.AddWithValue("@start", StartTime);
                cmd.Parameters.AddWithValue("@end", EndTime);
                cmd.Parameters.AddWithValue("@atCompletion", AtCompletion);
                cmd.ExecuteNonQuery();
            }
        }

        public void Delete()
        {
            using (SqliteConnection con = Open())
            using (SqliteCommand cmd = con.CreateCommand()) {
                cmd.CommandText = "DELETE FROM hcwScheduledRecording WHERE ID = @id";
                cmd.Parameters.AddWithValue("@id", id);
                cmd.ExecuteNonQuery();
            }
        }

        public static List<ScheduledRecording> GetPendingRecordings()
        {
            List<ScheduledRecording> list = new List<ScheduledRecording>();
            using (SqliteConnection con = Open())
            using (SqliteCommand cmd = con.CreateCommand()) {
                cmd.CommandText = "SELECT ID, CHANNEL, START_TIME, END_TIME, RECORDING_NAME, AT_COMPLETION "
                    + "FROM hcwScheduledRecording WHERE STATUS = 0";
                using (SqliteDataReader rd = cmd.ExecuteReader()) {
                    while (rd.Read()) {
                        ScheduledRecording r = new ScheduledRecording();
                        r.id = rd.GetInt32(0);
                        r.Channel = rd.GetInt32(1);
                        r.StartTime = rd.GetDateTime(2);
                        r.EndTime = rd.GetDateTime(3);
                        r.Name = rd.GetString(4);
                        r.AtCompletion = rd.GetInt32(5);
                        list.Add(r);
                    }
                }
            }
            return list;
        }
    }
}

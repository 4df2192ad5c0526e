// Stand-in for System.Data.OleDb with the Jet provider, which Mono lacks: only the members that
// ChannelEditor and schedtv7 call, handing on to Mono.Data.Sqlite. The channel database is an
// SQLite file here (stubs/hcwChanDB_5.sql). Compiled into both programs when not building on
// Windows.
using System;
using System.Collections.Generic;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    internal enum OleDbType { Integer, Char }

    internal sealed class OleDbException : DbException
    {
        internal OleDbException(Exception inner) : base(inner.Message, inner) { }
    }

    internal sealed class OleDbConnection
    {
        internal readonly SqliteConnection sqlite;

        /// <summary>
        /// Takes Data Source from the OleDb connection string, backslashes turned to '/'. A missing
        /// file fails on Open, as with Jet; no empty database is created.
        /// </summary>
        public OleDbConnection(string connectionString)
        {
            DbConnectionStringBuilder oleDb = new DbConnectionStringBuilder();
            oleDb.ConnectionString = connectionString;
            SqliteConnectionStringBuilder b = new SqliteConnectionStringBuilder();
            b.DataSource = ((string)oleDb["Data Source"]).Replace('\\', '/');
            b.FailIfMissing = true;
            sqlite = new SqliteConnection(b.ConnectionString);
        }

        public void Open()
        {
            try {
                sqlite.Open();
            }
            catch (SqliteException e) {
                throw new OleDbException(e);
            }
        }

        public void Close() { sqlite.Close(); }

        public OleDbCommand CreateCommand() { return new OleDbCommand(this); }
    }

    internal sealed class OleDbParameter
    {
        public string ParameterName;
        public object Value;
    }

    internal sealed class OleDbParameterCollection
    {
        internal readonly List<OleDbParameter> list = new List<OleDbParameter>();

        /// <summary>
        /// The OleDbType argument is dropped here, unlike OleDb, where it sets the parameter's
        /// type; values reach SQLite untyped.
        /// </summary>
        public OleDbParameter Add(string name, OleDbType type)
        {
            OleDbParameter p = new OleDbParameter();
            p.ParameterName = name;
            list.Add(p);
            return p;
        }

        public OleDbParameter AddWithValue(string name, object value)
        {
            OleDbParameter p = Add(name, OleDbType.Integer);
            p.Value = value;
            return p;
        }

        /// <summary>
        /// A name with no parameter gives null here, unlike OleDb, which throws
        /// IndexOutOfRangeException.
        /// </summary>
        public OleDbParameter this[string name]
        {
            get { return list.Find(p => p.ParameterName == name); }
        }
    }

    internal sealed class OleDbCommand
    {
        private readonly OleDbConnection con;
        public string CommandText;
        public readonly OleDbParameterCollection Parameters = new OleDbParameterCollection();

        internal OleDbCommand(OleDbConnection con) { this.con = con; }

        /// <summary>
        /// Prepare does nothing here, unlike OleDb, which prepares the command on the data source
        /// and fails when the connection is not open.
        /// </summary>
        public void Prepare() { }

        public OleDbDataReader ExecuteReader()
        {
            try {
                using (SqliteCommand cmd = Build())
                using (SqliteDataReader rd = cmd.ExecuteReader()) {
                    // Rows are read at once, so an unclosed reader holds no lock on the file.
                    List<object[]> rows = new List<object[]>();
                    while (rd.Read()) {
                        object[] row = new object[rd.FieldCount];
                        rd.GetValues(row);
                        rows.Add(row);
                    }
                    return new OleDbDataReader(rows, rd.FieldCount);
                }
            }
            catch (SqliteException e) {
                throw new OleDbException(e);
            }
        }

        public int ExecuteNonQuery()
        {
            try {
                using (SqliteCommand cmd = Build())
                    return cmd.ExecuteNonQuery();
            }
            catch (SqliteException e) {
                throw new OleDbException(e);
            }
        }

        /// <summary>
        /// Binds by position, as OleDb does: the n-th parameter of the collection goes to the n-th
        /// placeholder of the SQL ('?' or a named one), whatever its name.
        /// </summary>
        private SqliteCommand Build()
        {
            SqliteCommand cmd = con.sqlite.CreateCommand();
            cmd.CommandText = CommandText;
            List<string> slots = Placeholders(CommandText);
            for (int i = 0; i < slots.Count && i < Parameters.list.Count; i++) {
                if (slots[i] == "?" || !cmd.Parameters.Contains(slots[i]))
                    cmd.Parameters.Add(new SqliteParameter(slots[i] == "?" ? null : slots[i], Parameters.list[i].Value));
            }
            return cmd;
        }

        private static List<string> Placeholders(string sql)
        {
            List<string> slots = new List<string>();
            for (int i = 0; i < sql.Length; i++) {
                char c = sql[i];
                if (c == '\'' || c == '"' || c == '[') {
                    i = sql.IndexOf(c == '[' ? ']' : c, i + 1);
                    if (i < 0)
                        break;
                }
                else if (c == '?') {
                    slots.Add("?");
                }
                else if (c == '@' || c == ':' || c == '$') {
                    int end = i + 1;
                    while (end < sql.Length && (char.IsLetterOrDigit(sql[end]) || sql[end] == '_'))
                        end++;
                    if (end > i + 1)
                        slots.Add(sql.Substring(i, end - i));
                    i = end - 1;
                }
            }
            return slots;
        }
    }

    internal sealed class OleDbDataReader
    {
        private readonly List<object[]> rows;
        private int current = -1;

        internal OleDbDataReader(List<object[]> rows, int fieldCount)
        {
            this.rows = rows;
            FieldCount = fieldCount;
        }

        public int FieldCount { get; private set; }

        public object this[int i] { get { return rows[current][i]; } }

        public bool Read() { return ++current < rows.Count; }

        /// <summary>
        /// Close does nothing here and rows stay readable afterwards, unlike OleDb, where reading a
        /// closed reader throws.
        /// </summary>
        public void Close() { }
    }
}

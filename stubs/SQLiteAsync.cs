// Stand-in for the SQLite plug-in's database handle: only what DataBaseV2 calls, handed on to
// Microsoft.Data.Sqlite. A closed handle opens its file again when it is next used.
using System.Collections.Generic;
using Microsoft.Data.Sqlite;

public class SQLiteAsync {

	string path;
	SqliteConnection connection;

	public void Open (string path) {
		if (path != this.path) {
			Close ();
			this.path = path;
		}
	}

	// Runs the SQL, its values given as @p0, @p1 ...; the rows it reads
	public List<object[]> Query (string sql, params object[] args) {
		if (connection == null) {
			connection = new SqliteConnection (new SqliteConnectionStringBuilder { DataSource = path, Pooling = false }.ToString ());
			connection.Open ();
		}
		List<object[]> rows = new List<object[]> ();
		using (SqliteCommand command = connection.CreateCommand ()) {
			command.CommandText = sql;
			for (int i = 0; i < args.Length; i++) {
				command.Parameters.AddWithValue ("@p" + i, args[i]);
			}
			using (SqliteDataReader reader = command.ExecuteReader ()) {
				while (reader.Read ()) {
					object[] row = new object[reader.FieldCount];
					reader.GetValues (row);
					rows.Add (row);
				}
			}
		}
		return rows;
	}

	public void Close () {
		if (connection != null) {
			connection.Dispose ();
			connection = null;
		}
	}
}

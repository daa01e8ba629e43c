/*
 * Keeps the game's progress in save.db under Application.persistentDataPath through one
 * SQLiteAsync handle, which the constructor opens and Close releases. The tables are created only
 * when the file has none, so later runs keep their rows. Stage rows hold a bolt count and a lock
 * flag (0 playable, 1 locked). The setting table has one row, which every setting method reads or
 * updates without a WHERE. CheckUserMaster hands UserIdManager a user ID that stays the same
 * across runs.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// The save data in a SQLite file under persistentDataPath: the stages, the sound setting, the
/// death and clear counts, the game-clear flag and the user master.
/// </summary>
public class DataBaseV2 {

	private const string DB_NAME = "save.db";
	private const int STAGE_COUNT = 20;

	private SQLiteAsync db;

	public DataBaseV2 () {
		db = SQLiteManager.Instance.GetSQLiteAsync (DB_NAME);
		db.Open (Path.Combine (Application.persistentDataPath, DB_NAME));
		CreateTables ();
	}

	// 初回だけテーブルを作る
	private void CreateTables () {
		// A stage table already listed in sqlite_master means the file was set up before, so
		// nothing is recreated or reset.
		if (db.Query ("SELECT name FROM sqlite_master WHERE name = 'stage'").Count > 0) {
			return;
		}
		db.Query ("CREATE TABLE stage (id INTEGER PRIMARY KEY, name TEXT, bolt INTEGER, lock INTEGER)");
		for (int i = 1; i <= STAGE_COUNT; i++) {
			// ステージ1だけ最初から遊べる
			db.Query ("INSERT INTO stage VALUES (@p0, @p1, 0, @p2)", i, "stage_" + i, i == 1 ? 0 : 1);
		}
		db.Query ("CREATE TABLE setting (sound INTEGER, death_count INTEGER, clear_count INTEGER, game_clear INTEGER)");
		db.Query ("INSERT INTO setting VALUES (1, 0, 0, 0)");
		db.Query ("CREATE TABLE user_master (id INTEGER PRIMARY KEY AUTOINCREMENT)");
	}

	public void Close () {
		db.Close ();
	}

	// 1 on, 0 off
	public int GetSound () {
		return GetSetting ("sound");
	}

	public void SetSound (bool on) {
		db.Query ("UPDATE setting SET sound = @p0", on ? 1 : 0);
	}

	// column is a column name of the stage table, value is matched as a parameter
	public Stage GetStage (string column, string value) {
		// Index [0] takes the first matching row; a value that matches no row leaves the list
		// empty and the index throws.
		object[] row = db.Query ("SELECT id, name, bolt, lock FROM stage WHERE " + column + " = @p0", value)[0];
		Stage st = new Stage ();
		st.Id = Convert.ToInt32 (row[0]);
		st.Name = (string)row[1];
		st.Bolt = Convert.ToInt32 (row[2]);
		st.Lock = Convert.ToInt32 (row[3]);
		return st;
	}

	public void UpdateStage (Stage st) {
		db.Query ("UPDATE stage SET bolt = @p0, lock = @p1 WHERE id = @p2", st.Bolt, st.Lock, st.Id);
		// クリアしたら次のステージも遊べるようにする
		if (st.Lock == 0) {
			// For example, clearing stage 3 unlocks id 4; for stage 20, id 21 matches no row and
			// nothing changes.
			db.Query ("UPDATE stage SET lock = 0 WHERE id = @p0", st.Id + 1);
		}
	}

	public int GetAllBoltCount () {
		return Convert.ToInt32 (db.Query ("SELECT SUM(bolt) FROM stage")[0][0]);
	}

	public void IncDeath () {
		db.Query ("UPDATE setting SET death_count = death_count + 1");
	}

	public int GetDeathCount () {
		return GetSetting ("death_count");
	}

	public void IncClear () {
		db.Query ("UPDATE setting SET clear_count = clear_count + 1");
	}

	public int GetClearCount () {
		return GetSetting ("clear_count");
	}

	public bool IsGameClear () {
		return GetSetting ("game_clear") == 1;
	}

	public void GameClear () {
		db.Query ("UPDATE setting SET game_clear = 1");
	}

	private int GetSetting (string column) {
		return Convert.ToInt32 (db.Query ("SELECT " + column + " FROM setting")[0][0]);
	}

	/// <summary>
	/// ユーザIDを確認し、なければ作ってUserIdManagerに渡す
	/// </summary>
	public IEnumerator CheckUserMaster () {
		List<object[]> rows = db.Query ("SELECT id FROM user_master");
		if (rows.Count == 0) {
			db.Query ("INSERT INTO user_master DEFAULT VALUES");
			rows = db.Query ("SELECT id FROM user_master");
		}
		SingletonBase<UserIdManager>.instance._StrUserId = rows[0][0].ToString ();
		// The yield makes this an iterator, so its body runs only when the caller enumerates it,
		// as StartCoroutine does.
		yield break;
	}
}

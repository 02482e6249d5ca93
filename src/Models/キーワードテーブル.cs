/*
 * Stores keywords for media file paths in the SQLite table TblKeywords, in a database file under
 * the user's ApplicationData folder. Every instance creates that folder and the table if they are
 * missing, so a new instance can be used at once. Writes bind the shared parameterised insert
 * statement, either in batches or for one path. Reads turn rows into ファイル objects by column
 * position, so they depend on the column order of the create statement. Instances also serve as
 * the row objects that batch writes insert.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;

namespace VideoBar.Models
{
    /// <summary>
    /// The row properties read by the batch insert (S_Path, I_Heart and the rest) come from 統合テーブル.
    /// </summary>
    public class キーワードテーブル : 統合テーブル
    {
        private const string テーブル名 = "TblKeywords";
        private const string db_GP = "GreatPlayer";
        readonly string db_folder_GP =
        System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\" + db_GP;
        /// <summary>
        /// The database file sits inside the folder built above and shares the folder's name, with
        /// a .db extension.
        /// </summary>
        readonly string db_file_GP =
            System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\" + db_GP + "\\" + db_GP + ".db";

        /// <summary>
        /// Each column has a parameter of the same name. Both insert paths must add every parameter
        /// before executing, and the column list must match the create statement.
        /// </summary>
        private const string 挿入文 = "insert into TblKeywords(iTargetDB,iPlaylistsNo,tRegisterDateTime,iOrder,"
                                   + "tPath,tParentName,tName,tAlias,tKeyword,tKeyword2,tPlayLength,rPlayLength,tPlayStage,"
                                   + "rPlayStage,iHeart,iColorA,iColorR,iColorG,iColorB,tPlayDateTime,iPlayCount,iSoundVolume,iEQNumber,"
                                   + "rReserve,rReserve2,iReserve,iReserve2,tReserve,tReserve2"
                                   + ") values("
                                   + "@iTargetDB,@iPlaylistsNo,@tRegisterDateTime,@iOrder,"
                                   + "@tPath,@tParentName,@tName,@tAlias,@tKeyword,@tKeyword2,@tPlayLength,@rPlayLength,@tPlayStage,"
                                   + "@rPlayStage,@iHeart,@iColorA,@iColorR,@iColorG,@iColorB,@tPlayDateTime,@iPlayCount,@iSoundVolume,@iEQNumber,"
                                   + "@rReserve,@rReserve2,@iReserve,@iReserve2,@tReserve,@tReserve2"
                                   + ");";

        /// <summary>
        /// The folder is created first because opening a SQLite connection creates a missing
        /// database file but not a missing directory. This constructor runs for every new instance,
        /// including each row built in ImportOld, so each of those rechecks the disk and the table.
        /// </summary>
        public キーワードテーブル()
        {
            System.IO.Directory.CreateDirectory(db_folder_GP);
            this.キーワードテーブルの作成();
        }

        /// <summary>
        /// Opens its own connection and counts sqlite_master entries of type table with the given
        /// name. It returns true when the count is not zero. A null name is bound as "", which
        /// matches no table.
        /// </summary>
        bool Is_table(string db_file, string db_table)
        {
            using (SQLiteConnection conn = new SQLiteConnection("Data Source=" + db_file))
            {
                conn.Open();

                using (SQLiteCommand command = conn.CreateCommand())
                {
                    command.CommandText = "select count(*) from sqlite_master where type='table'" + " and name=@name;";
                    command.Parameters.AddWithValue("@name", db_table ?? "");

                    using (var reader = command.ExecuteReader())
                    {
                        reader.Read();
                        // The count column is read by its literal name "count(*)", which comes
                        // from the select expression above.
                        if (Convert.ToInt32(reader["count(*)"].ToString()) == 0) { return false; }
                        else
                        { return true; }
                    }
                }
            }
        }

        /// <summary>
        /// Idempotent: if the table already exists it returns before building the create statement,
        /// so the constructor can call it on every start.
        /// </summary>
        public void キーワードテーブルの作成()
        {
            using (SQLiteConnection conn = new SQLiteConnection("Data Source=" + db_file_GP))
            {
                using (SQLiteCommand command = conn.CreateCommand())
                {
                    conn.Open();
                    if (Is_table(db_file_GP, テーブル名))
                    {
                        conn.Close();

                        return;
                    }

                    if (!System.IO.Directory.Exists(db_folder_GP)) { System.IO.Directory.CreateDirectory(db_folder_GP); }
                    // Reads depend on this order: tPath is column 4, tAlias column 7, tKeyword
                    // column 8 and iHeart column 14, counting from zero. Adding or reordering
                    // columns here shifts those indexes in 全文 and キーワード検索文字列を含む全文.
                    command.CommandText =
                    "create table " + テーブル名 + " ("
                     + "iTargetDB          INTEGER,"
                     + "iPlaylistsNo       INTEGER,"
                     + "tRegisterDateTime  TEXT,"
                     + "iOrder             INTEGER,"
                     + "tPath              TEXT,"
                     + "tParentName        TEXT,"
                     + "tName              TEXT,"
                     + "tAlias             TEXT,"
                     + "tKeyword           TEXT,"
                     + "tKeyword2          TEXT,"
                     + "tPlayLength        TEXT,"
                     + "rPlayLength        REAL,"
                     + "tPlayStage         TEXT,"
                     + "rPlayStage         REAL,"
                     + "iHeart             INTEGER,"
                     + "iColorA            INTEGER,"
                     + "iColorR            INTEGER,"
                     + "iColorG            INTEGER,"
                     + "iColorB            INTEGER,"
                     + "tPlayDateTime      TEXT,"
                     + "iPlayCount         INTEGER,"
                     + "iSoundVolume       INTEGER,"
                     + "iEQNumber          INTEGER,"
                     + "rReserve           INTEGER,"
                     + "rReserve2          INTEGER,"
                     + "iReserve           INTEGER,"
                     + "iReserve2          INTEGER,"
                     + "tReserve           TEXT,"
                     + "tReserve2          TEXT)";

                    command.ExecuteNonQuery();
                }
                conn.Close();
            }
        }
        /// <summary>
        /// Builds rows from DBV().全文() and writes nothing itself; the list is meant for
        /// キーワードテーブルに書き込み. The path is copied as is, ファイルネーム becomes the alias, メモ becomes the
        /// keyword, and ハート becomes the heart value. Keyword2 is set to empty.
        /// </summary>
        public List<キーワードテーブル> ImportOld()
        {
            List<キーワードテーブル> lkw = new List<キーワードテーブル>();
            foreach (var v in new DBV().全文())
            {
                var キーワード = new キーワードテーブル();
                キーワード.S_Path = v.パス;
                キーワード.S_Alias = v.ファイルネーム;
                キーワード.S_Keyword = v.メモ;
                キーワード.S_Keyword2 = "";
                キーワード.I_Heart = v.ハート;

                // Entries whose file no longer exists on disk are dropped. For example, three old
                // rows with one deleted file give a list of two.
                if (System.IO.File.Exists(キーワード.S_Path)) 
                { lkw.Add(キーワード); }
            }

            return lkw;
        }

        /// <summary>
        /// These readers parse a column's ToString text. A NULL column gives "", which makes
        /// Double.Parse and int.Parse throw FormatException.
        /// </summary>
        private double 実数(SQLiteDataReader x, int num) { return Double.Parse(x[num].ToString()); }
        private int 整数(SQLiteDataReader x, int num) { return int.Parse(x[num].ToString()); }
        private string 文字(SQLiteDataReader x, int num) { return x[num].ToString(); }

        private string DB実数カンマ(double 数値) { return 数値.ToString() + ","; }
        private string DB整数カンマ(int 数値) { return 数値.ToString() + ","; }
        private string DB文字カンマ(string 文字列) { return "\"" + 文字列 + "\","; }
        private string DB文字だけさ(string 文字列) { return "\"" + 文字列 + "\" "; }

        /// <summary>
        /// Inserts all rows over one connection and inside one transaction. A new command with
        /// fresh parameters is used for each row. Null strings are stored as "" and numbers as they
        /// are. Rows already stored for the same path are kept, so a path can gain extra rows.
        /// </summary>
        public void アイテムの追加(List<キーワードテーブル> データ)
        {
            using (SQLiteConnection conn = new SQLiteConnection("Data Source=" + db_file_GP))
            {
                conn.Open();
                using (SQLiteTransaction tran = conn.BeginTransaction())
                {
                    foreach (var v in データ)
                    {
                        using (SQLiteCommand command = conn.CreateCommand())
                        {
                            command.CommandText = 挿入文;
                            command.Parameters.AddWithValue("@iTargetDB", v.I_TargetDB);
                            command.Parameters.AddWithValue("@iPlaylistsNo", v.I_PlaylistsNo);
                            command.Parameters.AddWithValue("@tRegisterDateTime", v.S_RegisterDateTime ?? "");
                            command.Parameters.AddWithValue("@iOrder", v.I_Order);
                            command.Parameters.AddWithValue("@tPath", v.S_Path ?? "");
                            command.Parameters.AddWithValue("@tParentName", v.S_ParentName ?? "");
                            command.Parameters.AddWithValue("@tName", v.S_Name ?? "");
                            command.Parameters.AddWithValue("@tAlias", v.S_Alias ?? "");
                            command.Parameters.AddWithValue("@tKeyword", v.S_Keyword ?? "");
                            command.Parameters.AddWithValue("@tKeyword2", v.S_Keyword2 ?? "");
                            command.Parameters.AddWithValue("@tPlayLength", v.S_PlayLength ?? "");
                            command.Parameters.AddWithValue("@rPlayLength", v.R_PlayLength);
                            command.Parameters.AddWithValue("@tPlayStage", v.S_PlayStage ?? "");
                            command.Parameters.AddWithValue("@rPlayStage", v.R_PlayStage);
                            command.Parameters.AddWithValue("@iHeart", v.I_Heart);
                            command.Parameters.AddWithValue("@iColorA", v.I_ColorA);
                            command.Parameters.AddWithValue("@iColorR", v.I_ColorR);
                            command.Parameters.AddWithValue("@iColorG", v.I_ColorG);
                            command.Parameters.AddWithValue("@iColorB", v.I_ColorB);
                            command.Parameters.AddWithValue("@tPlayDateTime", v.S_PlayDateTime ?? "");
                            command.Parameters.AddWithValue("@iPlayCount", v.I_PlayCount);
                            command.Parameters.AddWithValue("@iSoundVolume", v.I_SoundVolume);
                            command.Parameters.AddWithValue("@iEQNumber", v.I_EQNumber);
                            command.Parameters.AddWithValue("@rReserve", v.R_Reserve);
                            command.Parameters.AddWithValue("@rReserve2", v.R_Reserve2);
                            command.Parameters.AddWithValue("@iReserve", v.I_Reserve);
                            command.Parameters.AddWithValue("@iReserve2", v.I_Reserve2);
                            command.Parameters.AddWithValue("@tReserve", v.S_Reserve ?? "");
                            command.Parameters.AddWithValue("@tReserve2", v.S_Reserve2 ?? "");

                            command.ExecuteNonQuery();
                        }
                    }

                    // The commit runs only after every insert has succeeded. If an exception skips
                    // it, disposing the transaction rolls back every insert in the batch.
                    tran.Commit();
                }
                conn.Close();
            }
        }

        public void キーワードテーブルに書き込み(List<キーワードテーブル> lkw) { this.アイテムの追加(lkw); }


        public string GetKeywords(String フルパス)
        {
            string keyword = "";
            // A missing table gives null here, while a table with no matching row gives "", so
            // callers have to handle both.
            if (!Is_table(db_file_GP, テーブル名)) { return null; }

            using (SQLiteConnection conn = new SQLiteConnection("Data Source=" + db_file_GP))
            {
                conn.Open();
                using (SQLiteCommand command = conn.CreateCommand())
                {

                    command.CommandText = " select tKeyword "
                        + " from " + テーブル名 + " where tPath = @tPath;";
                    command.Parameters.AddWithValue("@tPath", フルパス ?? "");


                    using (var reader = command.ExecuteReader())
                    {
                        // Each matching row overwrites the last one. If a path has rows with
                        // keywords "a" and then "b", the result is "b", in whatever order SQLite
                        // returns them.
                        while (reader.Read()) { keyword = reader[0].ToString(); }
                    }
                }
                conn.Close();
            }
            return keyword;
        }

        /// <summary>
        /// Removes every row but keeps the table, so later inserts work without calling the create
        /// method again.
        /// </summary>
        public void キーワードテーブルの全削除()
        {
            using (SQLiteConnection conn = new SQLiteConnection("Data Source=" + db_file_GP))
            {
                conn.Open();
                using (SQLiteTransaction tran = conn.BeginTransaction())
                {
                    using (SQLiteCommand command = conn.CreateCommand())
                    {
                        command.CommandText = " delete from " + テーブル名 + " ;";

                        command.ExecuteNonQuery();
                    }

                    tran.Commit();
                }
                conn.Close();
            }
        }
        /// <summary>
        /// Matches the path exactly. A null path is bound as "", so it deletes only rows whose
        /// stored path is empty.
        /// </summary>
        public void キーワードテーブルの削除(String フルパス)
        {
            using (SQLiteConnection conn = new SQLiteConnection("Data Source=" + db_file_GP))
            {
                conn.Open();
                using (SQLiteTransaction tran = conn.BeginTransaction())
                {
                    using (SQLiteCommand command = conn.CreateCommand())
                    {
                        command.CommandText = " delete from " + テーブル名
                            + " where tPath = @tPath;";
                        command.Parameters.AddWithValue("@tPath", フルパス ?? "");

                        command.ExecuteNonQuery();
                    }

                    tran.Commit();
                }
                conn.Close();
            }
        }

        /// <summary>
        /// Replaces the keyword for a path: every row for that path is deleted, then at most one
        /// new row is inserted. An empty keyword therefore clears the path. A null keyword is not
        /// equal to "", so it inserts a row that stores "". The delete and the insert commit in
        /// separate transactions, so a failing insert leaves the path with no row.
        /// </summary>
        public void キーワードの追加(string フルパス, string エイリアス, string キーワード)
        {
            this.キーワードテーブルの削除(フルパス);

            if (キーワード == "") { return; }

            this.キーワードテーブルの追加(フルパス, エイリアス, キーワード);

        }

        private void キーワードテーブルの追加(string フルパス, string エイリアス, string キーワード)
        {
            // A プレイリスツテーブル instance holds the row values. Only the path, alias and keyword are
            // set, and every other column takes that class's defaults.
            var プレイリスト = new プレイリスツテーブル();
            プレイリスト.S_Path = フルパス;
            プレイリスト.S_Alias = エイリアス;
            プレイリスト.S_Keyword = キーワード;

            using (SQLiteConnection conn = new SQLiteConnection("Data Source=" + db_file_GP))
            {
                conn.Open();
                using (SQLiteTransaction tran = conn.BeginTransaction())
                {
                    using (SQLiteCommand command = conn.CreateCommand())
                    {
                        command.CommandText = 挿入文;
                        command.Parameters.AddWithValue("@iTargetDB", プレイリスト.I_TargetDB);
                        command.Parameters.AddWithValue("@iPlaylistsNo", プレイリスト.I_PlaylistsNo);
                        command.Parameters.AddWithValue("@tRegisterDateTime", プレイリスト.S_RegisterDateTime ?? "");
                        command.Parameters.AddWithValue("@iOrder", プレイリスト.I_Order);
                        command.Parameters.AddWithValue("@tPath", プレイリスト.S_Path ?? "");
                        command.Parameters.AddWithValue("@tParentName", プレイリスト.S_ParentName ?? "");
                        command.Parameters.AddWithValue("@tName", プレイリスト.S_Name ?? "");
                        command.Parameters.AddWithValue("@tAlias", プレイリスト.S_Alias ?? "");
                        command.Parameters.AddWithValue("@tKeyword", プレイリスト.S_Keyword ?? "");
                        command.Parameters.AddWithValue("@tKeyword2", プレイリスト.S_Keyword2 ?? "");
                        command.Parameters.AddWithValue("@tPlayLength", プレイリスト.S_PlayLength ?? "");
                        command.Parameters.AddWithValue("@rPlayLength", プレイリスト.R_PlayLength);
                        command.Parameters.AddWithValue("@tPlayStage", プレイリスト.S_PlayStage ?? "");
                        command.Parameters.AddWithValue("@rPlayStage", プレイリスト.R_PlayStage);
                        command.Parameters.AddWithValue("@iHeart", プレイリスト.I_Heart);
                        command.Parameters.AddWithValue("@iColorA", プレイリスト.I_ColorA);
                        command.Parameters.AddWithValue("@iColorR", プレイリスト.I_ColorR);
                        command.Parameters.AddWithValue("@iColorG", プレイリスト.I_ColorG);
                        command.Parameters.AddWithValue("@iColorB", プレイリスト.I_ColorB);
                        command.Parameters.AddWithValue("@tPlayDateTime", プレイリスト.S_PlayDateTime ?? "");
                        command.Parameters.AddWithValue("@iPlayCount", プレイリスト.I_PlayCount);
                        command.Parameters.AddWithValue("@iSoundVolume", プレイリスト.I_SoundVolume);
                        command.Parameters.AddWithValue("@iEQNumber", プレイリスト.I_EQNumber);
                        command.Parameters.AddWithValue("@rReserve", プレイリスト.R_Reserve);
                        command.Parameters.AddWithValue("@rReserve2", プレイリスト.R_Reserve2);
                        command.Parameters.AddWithValue("@iReserve", プレイリスト.I_Reserve);
                        command.Parameters.AddWithValue("@iReserve2", プレイリスト.I_Reserve2);
                        command.Parameters.AddWithValue("@tReserve", プレイリスト.S_Reserve ?? "");
                        command.Parameters.AddWithValue("@tReserve2", プレイリスト.S_Reserve2 ?? "");
                        command.ExecuteNonQuery();
                    }

                    tran.Commit();
                }
                conn.Close();
            }
        }


        public List<ファイル> 全文()
        {
            var lf = new List<ファイル>();
            // Returns null when the table is missing, but an empty list when the table has no
            // rows.
            if (!Is_table(db_file_GP, テーブル名)) { return null; }

            using (SQLiteConnection conn = new SQLiteConnection("Data Source=" + db_file_GP))
            {
                conn.Open();
                using (SQLiteCommand command = conn.CreateCommand())
                {

                    command.CommandText = " select *  from " + テーブル名 + ";";
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read()) 
                        {
                            // Columns are read by position: 4 path, 7 alias, 8 keyword (stored in
                            // メモ), 14 heart. サムネイル and ファイルネーム are left empty. A heart value whose
                            // text is not an integer makes int.Parse throw, and the whole read
                            // fails.
                            var file = new ファイル { パス = reader[4].ToString(), エイリアス = reader[7].ToString(), サムネイル = "", ファイルネーム = "", メモ = reader[8].ToString(), ハート = int.Parse(reader[14].ToString()) };
                            lf.Add(file); 
                        }
                    }
                }
                conn.Close();
            }

            return lf;
        }
        /// <summary>
        /// Same null-or-list result and column mapping as 全文, filtered to rows whose keyword
        /// contains the search text.
        /// </summary>
        public List<ファイル> キーワード検索文字列を含む全文(string キーワード検索文字列)
        {
            var lf = new List<ファイル>();
            if (!Is_table(db_file_GP, テーブル名)) { return null; }

            using (SQLiteConnection conn = new SQLiteConnection("Data Source=" + db_file_GP))
            {
                conn.Open();
                using (SQLiteCommand command = conn.CreateCommand())
                {

                    command.CommandText = " select *  from " + テーブル名 + " where tKeyword LIKE @keyword;";
                    // The text is wrapped in % wildcards, so "cat" matches "my cat video". A % or
                    // _ inside the search text also acts as a wildcard. A null search string gives
                    // "%%", which matches every row with a non-null keyword. SQLite's LIKE ignores
                    // case only for ASCII letters.
                    command.Parameters.AddWithValue("@keyword", "%" + キーワード検索文字列 + "%");
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read()) {
                            var file = new ファイル { パス = reader[4].ToString(), エイリアス = reader[7].ToString(), サムネイル = "", ファイルネーム = "", メモ = reader[8].ToString(), ハート = int.Parse(reader[14].ToString()) };
                            lf.Add(file); 
                        }
                    }
                }
                conn.Close();
            }

            return lf;
        }

    }
}

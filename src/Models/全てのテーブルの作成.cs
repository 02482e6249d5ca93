/*
 * Prepares the GreatPlayer SQLite database under the user's ApplicationData folder and makes sure
 * its settings, resume, play-history, playlist and photo tables exist in that one file. The
 * constructor runs every creator in a fixed order, so creating an instance is enough to build the
 * schema. The settings and resume creators issue create table inside an empty catch, so an
 * existing table makes them fail quietly. The other three ask sqlite_master first through Is_table
 * and return when the table is already there. The settings creator also writes one default row
 * through DB登録 the first time its table is made.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using static VideoBar.Models.DBアクセス;

namespace VideoBar.Models
{
    public class 全てのテーブルの作成
    {
        /// <summary>
        /// Both path pairs resolve to the same folder and file,
        /// ApplicationData\GreatPlayer\GreatPlayer.db, so every creator writes to one database.
        /// </summary>
        private readonly string db_folder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + db_GP;
        private readonly string db_file = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + db_GP + "\\" + db_GP + ".db";

        private readonly string db_folder_GP = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + db_GP;
        private readonly string db_file_GP = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + db_GP + "\\" + db_GP + ".db";

        private const string 再生情報テーブル名 = "TblPlayInfo";

        private const string db_GP = "GreatPlayer";
        private const string db_WMP = "GreatPlayer";

        private const string テーブル名 = "TblSettings";
        private const string レジュームテーブル名 = "TblResume";
        private const string フォトズテーブル名 = "TblPhotos";

        /// <summary>
        /// Settings and Resume run first because they are the only creators that make the
        /// GreatPlayer folder; the three that follow open the database file straight away and rely
        /// on that folder already existing.
        /// </summary>
        public 全てのテーブルの作成()
        {
            SettingsのDBテーブル作成(); ResumeのDBテーブル作成();
            再生情報テーブルの作成();
            プレイリスツのテーブルの作成();
            フォトズのテーブルの作成();
        }

        private void プレイリスツのテーブルの作成()
        {
            プレイリスツテーブルの作成();
        }

        private void 再生情報テーブルの作成()
        {
            // The outer connection stays open while Is_table opens a second connection to the same
            // file for the check; when the table is found, the method closes and returns without
            // running any SQL.
            using (var cnn = new SQLiteConnection("Data Source=" + db_file_GP))
            using (var cmd = cnn.CreateCommand())
            {
                cnn.Open();
                if (Is_table(db_file_GP, 再生情報テーブル名))
                {
                    cnn.Close(); return;
                }

                // Twenty-nine columns; 再生情報テーブル reads them by position 0 to 28, so their order
                // here must stay as it is.
                cmd.CommandText = @"create table TblPlayInfo (iTargetDB          INTEGER,
iPlaylistsNo       INTEGER,
tRegisterDateTime  TEXT,
iOrder             INTEGER,
tPath              TEXT,
tParentName        TEXT,
tName              TEXT,
tAlias             TEXT,
tKeyword           TEXT,
tKeyword2          TEXT,
tPlayLength        TEXT,
rPlayLength        REAL,
tPlayStage         TEXT,
rPlayStage         REAL,
iHeart             INTEGER,
iColorA            INTEGER,
iColorR            INTEGER,
iColorG            INTEGER,
iColorB            INTEGER,
tPlayDateTime      TEXT,
iPlayCount         INTEGER,
iSoundVolume       INTEGER,
iEQNumber          INTEGER,
rReserve           INTEGER,
rReserve2          INTEGER,
iReserve           INTEGER,
iReserve2          INTEGER,
tReserve           TEXT,
tReserve2          TEXT)";

                cmd.ExecuteNonQuery();

                cnn.Close();
            }
        }

        public void プレイリスツテーブルの作成()
        {
            using (var cnn = new SQLiteConnection("Data Source=" + db_file))
            using (var cmd = cnn.CreateCommand())
            {
                cnn.Open();
                if (Is_table(db_file, "TblPlaylists"))
                {
                    cnn.Close(); return;
                }

                // Same 29 column names and types as TblPlayInfo.
                cmd.CommandText = @"create table TblPlaylists (iTargetDB          INTEGER,
iPlaylistsNo       INTEGER,
tRegisterDateTime  TEXT,
iOrder             INTEGER,
tPath              TEXT,
tParentName        TEXT,
tName              TEXT,
tAlias             TEXT,
tKeyword           TEXT,
tKeyword2          TEXT,
tPlayLength        TEXT,
rPlayLength        REAL,
tPlayStage         TEXT,
rPlayStage         REAL,
iHeart             INTEGER,
iColorA            INTEGER,
iColorR            INTEGER,
iColorG            INTEGER,
iColorB            INTEGER,
tPlayDateTime      TEXT,
iPlayCount         INTEGER,
iSoundVolume       INTEGER,
iEQNumber          INTEGER,
rReserve           INTEGER,
rReserve2          INTEGER,
iReserve           INTEGER,
iReserve2          INTEGER,
tReserve           TEXT,
tReserve2          TEXT)";

                cmd.ExecuteNonQuery();

                cnn.Close();
            }
        }

        public void フォトズのテーブルの作成()
        {
            フォトズテーブルの作成();
        }

        public void SettingsのDBテーブル作成()
        {

            // SQLite creates a missing database file when it opens it, but not the directory that
            // holds the file, so the folder is made here first.
            if (Directory.Exists(db_folder_GP) == false)
            {
                Directory.CreateDirectory(db_folder_GP);
            }

            string createTable = "create table TblSettings (Volume INTEGER,Background INTEGER);";

            SQLiteConnectionStringBuilder sb = new SQLiteConnectionStringBuilder();
            sb.DataSource = db_file_GP;
            using (var cnn = new SQLiteConnection(sb.ToString()))
            {
                cnn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(cnn))
                {
                    cmd.CommandText = createTable;
                    // There is no existence check, so on later runs create table throws because
                    // TblSettings already exists, and the empty catch swallows that. DB登録 comes
                    // after the create inside the same try, so it only runs when the table was
                    // just made, seeding volume 50 and background 0.
                    try
                    {
                        cmd.ExecuteNonQuery();
                        DB登録(false, 50, 0);
                    }
                    catch
                    { }
                }
                cnn.Close();
            }
        }

        public void ResumeのDBテーブル作成()
        {

            if (Directory.Exists(db_folder_GP) == false)
            {
                Directory.CreateDirectory(db_folder_GP);
            }

            // Path is the primary key, so the table holds at most one resume row per file path.
            string createTable = "create table TblResume (Path TEXT PRIMARY KEY,Position REAL,A REAL,B REAL);";

            SQLiteConnectionStringBuilder sb = new SQLiteConnectionStringBuilder();
            sb.DataSource = db_file_GP;
            using (var cnn = new SQLiteConnection(sb.ToString()))
            {
                cnn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(cnn))
                {
                    cmd.CommandText = createTable;
                    // As with the settings table, an existing TblResume makes this throw and the
                    // catch ignores it; no default row is written.
                    try
                    {
                        cmd.ExecuteNonQuery();
                    }
                    catch
                    { }
                }
                cnn.Close();
            }
        }

        public void フォトズテーブルの作成()
        {
            using (var cnn = new SQLiteConnection("Data Source=" + db_file_GP))
            using (var cmd = cnn.CreateCommand())
            {
                cnn.Open();
                if (Is_table(db_file_GP, フォトズテーブル名))
                {
                    cnn.Close(); return;
                }

                // Same columns as TblPlayInfo except that rPlayLength and rPlayStage are TEXT and
                // the two rReserve columns are REAL.
                cmd.CommandText = @"create table TblPhotos (iTargetDB          INTEGER,
iPlaylistsNo       INTEGER,
tRegisterDateTime  TEXT,
iOrder             INTEGER,
tPath              TEXT,
tParentName        TEXT,
tName              TEXT,
tAlias             TEXT,
tKeyword           TEXT,
tKeyword2          TEXT,
tPlayLength        TEXT,
rPlayLength        TEXT,
tPlayStage         TEXT,
rPlayStage         TEXT,
iHeart             INTEGER,
iColorA            INTEGER,
iColorR            INTEGER,
iColorG            INTEGER,
iColorB            INTEGER,
tPlayDateTime      TEXT,
iPlayCount         INTEGER,
iSoundVolume       INTEGER,
iEQNumber          INTEGER,
rReserve           REAL,
rReserve2          REAL,
iReserve           INTEGER,
iReserve2          INTEGER,
tReserve           TEXT,
tReserve2          TEXT)";

                cmd.ExecuteNonQuery();

                cnn.Close();
            }
        }

        /// <summary>
        /// When Flg画面初期化 is true nothing is written; otherwise the volume and wallpaper values are
        /// wrapped in 表示項目 and stored as the settings row.
        /// </summary>
        public void DB登録(bool Flg画面初期化, int 音量, int 壁紙)
        {
            if (Flg画面初期化)
            {
                return;
            }

            表示項目 hk = new 表示項目(new DB項目() { Volume = 音量, Background = 壁紙 });
            DBデータ追加または更新(hk);
        }

        private void DBデータ追加または更新(表示項目 hk)
        {
            string insertQuery = 追加クエリ(hk);
            string deleteQuery = 削除クエリ();

            SQLiteConnectionStringBuilder sb = new SQLiteConnectionStringBuilder();
            sb.DataSource = db_file_GP;

            using (SQLiteConnection cnn = new SQLiteConnection(sb.ToString()))
            {
                cnn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(cnn))
                {
                    // Delete-then-insert replaces the stored settings. On success, DB登録(false, 50,
                    // 0) leaves a single row with Volume 50 and Background 0, whatever was there
                    // before.
                    try
                    {
                        cmd.CommandText = deleteQuery;
                        cmd.ExecuteNonQuery();

                        cmd.CommandText = insertQuery;
                        cmd.ExecuteNonQuery();
                    }
                    catch
                    {
                        // If the delete or the first insert throws, the insert is tried again on
                        // its own; a failure there is ignored, so the settings write can fail
                        // without notice.
                        try
                        {   // 先頭では、データがない状態なので。
                            cmd.CommandText = insertQuery;
                            cmd.ExecuteNonQuery();
                        }
                        catch
                        { }
                    }
                }
                cnn.Close();
            }
        }

        /// <summary>
        /// The values go straight into the SQL text: when dk holds Volume 50 and Background 0, the
        /// result is insert into TblSettings ( Volume, Background) values (50,0);
        /// </summary>
        private string 追加クエリ(表示項目 hk)
        {
            DB項目 dk = new DB項目(hk);
            return
                $"insert into {テーブル名} ( Volume, Background)" + " values (" +

                $"{dk.Volume}" + "," +
                $"{dk.Background}" +
                ");";
        }

        private string 削除クエリ()
        {
            return
                $"delete from {テーブル名};";
        }

        private bool Is_table(string db_file, string db_table)
        {
            using (SQLiteConnection cnn = new SQLiteConnection("Data Source=" + db_file))
            {
                cnn.Open();
                using (var cmd = cnn.CreateCommand())
                {
                    cmd.CommandText = "select count(*) from sqlite_master where type='table' and name=@name;";
                    cmd.Parameters.AddWithValue("@name", db_table);
                    using (var reader = cmd.ExecuteReader())
                    {
                        reader.Read();
                        if (Convert.ToInt32(reader["count(*)"].ToString()) == 0)
                        {
                            return false;
                        }
                        else
                        {
                            return true;
                        }
                    }
                }
            }
        }
    }
}

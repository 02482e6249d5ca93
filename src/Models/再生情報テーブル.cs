/*
 * Records and reads play history in the TblPlayInfo table of the GreatPlayer database. 再生しました is
 * called after a file plays: it asks Exist whether a row for that path is there, then either
 * inserts a fresh row with a count of one through 項目の追加 or bumps the count and time through
 * アイテムの更新. The two list readers return every row as new instances of this class, filled column by
 * column through the small 整数, 実数 and 文字 parsers. The single-value getters look a path up through
 * a bound parameter. Each public reader checks Is_table first and returns an empty or zero result
 * when the table is missing.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using static VideoBar.Models.DBアクセス;

namespace VideoBar.Models
{
    public class 再生情報テーブル : 統合テーブル
    {
        /// <summary>
        /// Both resolve under ApplicationData to GreatPlayer\GreatPlayer.db, the same file that
        /// 全てのテーブルの作成 prepares.
        /// </summary>
        private readonly string db_folder_GP = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + db_GP;
        private readonly string db_file_GP = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + db_GP + "\\" + db_GP + ".db";

        private const string テーブル名 = "TblPlayInfo";

        private const string db_GP = "GreatPlayer";

        public 再生情報テーブル()
        {
        }

        /// <summary>
        /// Removes every play-history row inside one transaction. There is no Is_table check here,
        /// so if TblPlayInfo does not exist the delete raises an SQLiteException.
        /// </summary>
        public void テーブルの全削除()
        {
            using (var cnn = new SQLiteConnection("Data Source=" + db_file_GP))
            {
                cnn.Open();
                using (var transaction = cnn.BeginTransaction())
                {
                    using (var cmd = cnn.CreateCommand())
                    {
                        cmd.CommandText = $" delete from TblPlayInfo ;";
                        cmd.ExecuteNonQuery();
                    }
                    transaction.Commit();
                }
                cnn.Close();
            }
        }

        /// <summary>
        /// Returns every row, newest first, with no row limit. Sorting the text column gives time
        /// order because this class writes tPlayDateTime as zero-padded yyyy-MM-dd HH:mm:ss.fff,
        /// where a later moment sorts after an earlier one.
        /// </summary>
        public List<再生情報テーブル> 最近再生されたTOP100の取得()
        {
            List<再生情報テーブル> form = new List<再生情報テーブル>();

            // Is_table uses its own connection, so the check is finished before this method opens
            // one.
            if (Is_table(db_file_GP, テーブル名) == false) return form;
            using (var cnn = new SQLiteConnection("Data Source=" + db_file_GP))
            {
                cnn.Open();
                using (var cmd = cnn.CreateCommand())
                {
                    cmd.CommandText = $" select *  from TblPlayInfo order by tPlayDateTime DESC;";
                    using (var reader = cmd.ExecuteReader())
                        while (reader.Read())
                        {
                            再生情報テーブル rk = new 再生情報テーブル();

                            // Columns are read by position 0 to 28, in the order of the create
                            // table statement; reordering the table columns would shift every
                            // field. A NULL column reads as an empty string, which 整数 and 実数
                            // reject with a FormatException.
                            rk.I_TargetDB = this.整数(reader, 0);
                            rk.I_PlaylistsNo = this.整数(reader, 1);
                            rk.S_RegisterDateTime = this.文字(reader, 2);
                            rk.I_Order = this.整数(reader, 3);
                            rk.S_Path = this.文字(reader, 4);
                            rk.S_ParentName = this.文字(reader, 5);
                            rk.S_Name = this.文字(reader, 6);
                            rk.S_Alias = this.文字(reader, 7);
                            rk.S_Keyword = this.文字(reader, 8);
                            rk.S_Keyword2 = this.文字(reader, 9);
                            rk.S_PlayLength = this.文字(reader, 10);
                            rk.R_PlayLength = this.実数(reader, 11);
                            rk.S_PlayStage = this.文字(reader, 12);
                            rk.R_PlayStage = this.実数(reader, 13);
                            rk.I_Heart = this.整数(reader, 14);
                            rk.I_ColorA = this.整数(reader, 15);
                            rk.I_ColorR = this.整数(reader, 16);
                            rk.I_ColorG = this.整数(reader, 17);
                            rk.I_ColorB = this.整数(reader, 18);
                            rk.S_PlayDateTime = this.文字(reader, 19);

                            rk.I_PlayCount = this.整数(reader, 20);
                            rk.I_SoundVolume = this.整数(reader, 21);
                            rk.I_EQNumber = this.整数(reader, 22);
                            rk.R_Reserve = this.実数(reader, 23);
                            rk.R_Reserve2 = this.実数(reader, 24);
                            rk.I_Reserve = this.整数(reader, 25);
                            rk.I_Reserve2 = this.整数(reader, 26);
                            rk.S_Reserve = this.文字(reader, 27);
                            rk.S_Reserve2 = this.文字(reader, 28);

                            form.Add(rk);
                        }
                }
                cnn.Close();
            }
            return form;
        }

        /// <summary>
        /// Uses the same row mapping as the recent list, ordered by play count descending. Rows
        /// with equal counts come most recently played first, so two files played 5 times each are
        /// ordered by their tPlayDateTime.
        /// </summary>
        public List<再生情報テーブル> 再生回数TOP順の取得()
        {
            List<再生情報テーブル> form = new List<再生情報テーブル>();

            if (Is_table(db_file_GP, テーブル名) == false) return form;
            using (var cnn = new SQLiteConnection("Data Source=" + db_file_GP))
            {
                cnn.Open();
                using (var cmd = cnn.CreateCommand())
                {
                    cmd.CommandText = $" select *  from TblPlayInfo order by iPlayCount DESC, tPlayDateTime DESC;";
                    using (var reader = cmd.ExecuteReader())
                        while (reader.Read())
                        {
                            再生情報テーブル rk = new 再生情報テーブル();

                            rk.I_TargetDB = this.整数(reader, 0);
                            rk.I_PlaylistsNo = this.整数(reader, 1);
                            rk.S_RegisterDateTime = this.文字(reader, 2);
                            rk.I_Order = this.整数(reader, 3);
                            rk.S_Path = this.文字(reader, 4);
                            rk.S_ParentName = this.文字(reader, 5);
                            rk.S_Name = this.文字(reader, 6);
                            rk.S_Alias = this.文字(reader, 7);
                            rk.S_Keyword = this.文字(reader, 8);
                            rk.S_Keyword2 = this.文字(reader, 9);
                            rk.S_PlayLength = this.文字(reader, 10);
                            rk.R_PlayLength = this.実数(reader, 11);
                            rk.S_PlayStage = this.文字(reader, 12);
                            rk.R_PlayStage = this.実数(reader, 13);
                            rk.I_Heart = this.整数(reader, 14);
                            rk.I_ColorA = this.整数(reader, 15);
                            rk.I_ColorR = this.整数(reader, 16);
                            rk.I_ColorG = this.整数(reader, 17);
                            rk.I_ColorB = this.整数(reader, 18);
                            rk.S_PlayDateTime = this.文字(reader, 19);

                            rk.I_PlayCount = this.整数(reader, 20);
                            rk.I_SoundVolume = this.整数(reader, 21);
                            rk.I_EQNumber = this.整数(reader, 22);
                            rk.R_Reserve = this.実数(reader, 23);
                            rk.R_Reserve2 = this.実数(reader, 24);
                            rk.I_Reserve = this.整数(reader, 25);
                            rk.I_Reserve2 = this.整数(reader, 26);
                            rk.S_Reserve = this.文字(reader, 27);
                            rk.S_Reserve2 = this.文字(reader, 28);

                            form.Add(rk);
                        }
                }
                cnn.Close();
            }
            return form;
        }

        /// <summary>
        /// Returns the stored play count for a path, or 0 when the table or the row is missing. If
        /// several rows share the path, the loop keeps the value from the last row read. A null
        /// path is bound as an empty string.
        /// </summary>
        public int Get再生回数(string フルパス)
        {
            int Num = 0;

            if (Is_table(db_file_GP, テーブル名) == false) return 0;
            using (var cnn = new SQLiteConnection("Data Source=" + db_file_GP))
            {
                cnn.Open();
                using (var cmd = cnn.CreateCommand())
                {
                    cmd.CommandText = @" select iPlayCount  from TblPlayInfo where tPath = @path ;";
                    cmd.Parameters.AddWithValue("@path", フルパス ?? "");
                    using (var reader = cmd.ExecuteReader())
                        while (reader.Read())
                        {
                            Num = int.Parse(reader[0].ToString());
                        }
                }
                cnn.Close();
            }
            return Num;
        }

        /// <summary>
        /// Same lookup as Get再生回数, but returns the last play time text, or an empty string when
        /// nothing matches.
        /// </summary>
        public string Get日時(string フルパス)
        {
            string 日時 = "";

            if (Is_table(db_file_GP, テーブル名) == false) return "";
            using (var cnn = new SQLiteConnection("Data Source=" + db_file_GP))
            {
                cnn.Open();
                using (var cmd = cnn.CreateCommand())
                {
                    cmd.CommandText = @" select tPlayDateTime  from TblPlayInfo where tPath = @path ;";
                    cmd.Parameters.AddWithValue("@path", フルパス ?? "");
                    using (var reader = cmd.ExecuteReader())
                        while (reader.Read())
                        {
                            日時 = reader[0].ToString();
                        }
                }
                cnn.Close();
            }
            return 日時;
        }

        /// <summary>
        /// count(*) always yields one row, so Num ends as the number of rows with this path; one or
        /// more means the path is present.
        /// </summary>
        private bool Exist(string fullPath)
        {
            bool Yes = false;
            int Num = 0;

            if (Is_table(db_file_GP, テーブル名) == false) return false;
            using (var cnn = new SQLiteConnection("Data Source=" + db_file_GP))
            {
                cnn.Open();
                using (var cmd = cnn.CreateCommand())
                {
                    cmd.CommandText = @" select count(*)  from TblPlayInfo where tPath = @path ;";
                    cmd.Parameters.AddWithValue("@path", fullPath ?? "");
                    using (var reader = cmd.ExecuteReader())
                        while (reader.Read())
                        {
                            Num = int.Parse(reader[0].ToString());
                        }
                }
                cnn.Close();
            }
            if (Num > 0) Yes = true;
            return Yes;
        }

        /// <summary>
        /// The first play of a path inserts a row with count 1, and every later play of that path
        /// adds 1 through an update, so a third play leaves iPlayCount at 3.
        /// </summary>
        public void 再生しました(string fullPath)
        {
            bool yes = this.Exist(fullPath);
            if (yes == false) { this.項目の追加(fullPath); return; }

            this.項目の更新(fullPath);
        }
        /// <summary>
        /// Parses the value's string form, so an integer column holding 3 reads back as 3.0; NULL
        /// or non-numeric text throws.
        /// </summary>
        private double 実数(SQLiteDataReader x, int num)
        {
            return double.Parse(x[num].ToString());
        }

        private int 整数(SQLiteDataReader x, int num)
        {
            return int.Parse(x[num].ToString());
        }

        private string 文字(SQLiteDataReader x, int num)
        {
            return x[num].ToString();
        }

        /// <summary>
        /// Appends a comma so consecutive calls join into a values list: 12 becomes 12 followed by
        /// a comma.
        /// </summary>
        private string DB実数カンマ(double 数値)
        {
            return 数値.ToString() + ",";
        }

        private string DB整数カンマ(int 数値)
        {
            return 数値.ToString() + ",";
        }

        /// <summary>
        /// Wraps the text in double quotes and appends a comma, so abc becomes "abc", with the text
        /// inserted as it is.
        /// </summary>
        private string DB文字カンマ(string 文字列)
        {
            return "\"" + 文字列 + "\"" + ",";
        }

        /// <summary>
        /// Used for the last value in the list: it quotes the text and ends with a space instead of
        /// a comma, so the closing parenthesis follows directly.
        /// </summary>
        private string DB文字だけさ(string 文字列)
        {
            return "\"" + 文字列 + "\"" + " ";
        }

        /// <summary>
        /// Same sqlite_master check as in 全てのテーブルの作成, run on its own connection; any count above
        /// zero means the table exists.
        /// </summary>
        private bool Is_table(string db_file, string db_table)
        {
            using (var cnn = new SQLiteConnection("Data Source=" + db_file))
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

        private void 再生情報テーブルの作成()
        {
            // Creates the GreatPlayer folder if needed before the database file is opened.
            if (!Directory.Exists(db_folder_GP))
            {
                Directory.CreateDirectory(db_folder_GP);
            }

            // Returns without changes when the table already exists; otherwise it creates
            // TblPlayInfo with the same 29 columns the readers map by position.
            using (var cnn = new SQLiteConnection("Data Source=" + db_file_GP))
            using (var cmd = cnn.CreateCommand())
            {
                cnn.Open();
                if (Is_table(db_file_GP, テーブル名))
                {
                    cnn.Close(); return;
                }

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

        private void 項目の追加(string fullPath)
        {
            再生情報テーブル pk = new 再生情報テーブル()
            {
                S_Path = fullPath,
                I_PlayCount = 1,
                S_PlayDateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"),
            };

            using (var cnn = new SQLiteConnection("Data Source=" + db_file_GP))
            {
                cnn.Open();
                using (var transaction = cnn.BeginTransaction())
                {
                    using (var cmd = cnn.CreateCommand())
                    {
                        cmd.CommandText = $"insert into TblPlayInfo(iTargetDB,iPlaylistsNo,tRegisterDateTime,iOrder,tPath,tParentName,tName,tAlias,tKeyword,tKeyword2,tPlayLength,rPlayLength,tPlayStage,rPlayStage,iHeart,iColorA,iColorR,iColorG,iColorB,tPlayDateTime,iPlayCount,iSoundVolume,iEQNumber,rReserve,rReserve2,iReserve,iReserve2,tReserve,tReserve2)" +
                        $" values" +
                        $"(" +
                        this.DB整数カンマ(pk.I_TargetDB) +
                        this.DB整数カンマ(pk.I_PlaylistsNo) +
                        this.DB文字カンマ(pk.S_RegisterDateTime) +
                        this.DB整数カンマ(pk.I_Order) +

                        "@path," +
                        this.DB文字カンマ(pk.S_ParentName) +
                        this.DB文字カンマ(pk.S_Name) +
                        this.DB文字カンマ(pk.S_Alias) +
                        this.DB文字カンマ(pk.S_Keyword) +
                        this.DB文字カンマ(pk.S_Keyword2) +

                        this.DB文字カンマ(pk.S_PlayLength) +
                        this.DB実数カンマ(pk.R_PlayLength) +
                        this.DB文字カンマ(pk.S_PlayStage) +
                        this.DB実数カンマ(pk.R_PlayStage) +
                        this.DB整数カンマ(pk.I_Heart) +

                        this.DB整数カンマ(pk.I_ColorA) +
                        this.DB整数カンマ(pk.I_ColorR) +
                        this.DB整数カンマ(pk.I_ColorG) +
                        this.DB整数カンマ(pk.I_ColorB) +
                        this.DB文字カンマ(pk.S_PlayDateTime) +

                        this.DB整数カンマ(pk.I_PlayCount) +
                        this.DB整数カンマ(pk.I_SoundVolume) +
                        this.DB整数カンマ(pk.I_EQNumber) +
                        this.DB実数カンマ(pk.R_Reserve) +
                        this.DB実数カンマ(pk.R_Reserve2) +

                        this.DB整数カンマ(pk.I_Reserve) +
                        this.DB整数カンマ(pk.I_Reserve2) +
                        this.DB文字カンマ(pk.S_Reserve) +
                        this.DB文字だけさ(pk.S_Reserve2) +

                        $");";
                        // Binds the path once the command text is built; a null path is stored as
                        // an empty string, matching how the lookups bind it.
                        cmd.Parameters.AddWithValue("@path", pk.S_Path ?? "");

                        cmd.ExecuteNonQuery();
                    }
                    transaction.Commit();
                }
                cnn.Close();
            }
        }

        private void 項目の更新(string fullPath)
        {
            //ここでは『カウントアップ』。　『上書き』は行わない。
            this.アイテムの更新(fullPath);
        }

        /// <summary>
        /// Updates every row whose tPath matches, setting tPlayDateTime to now and adding 1 to
        /// iPlayCount in one statement inside a transaction. A path with no row changes nothing,
        /// and a missing table returns early.
        /// </summary>
        public void アイテムの更新(string fullPath)
        {
            // Builds the shared set clause from the given time. The increment is done in SQL, so
            // the old count is never read into C# before it is raised.
            string 共通更新クエリ0(string time)
            {
                return $" tPlayDateTime = \"" + time + "\", iPlayCount = iPlayCount + 1 ";
            }

            if (Is_table(db_file_GP, テーブル名) == false) return;
            using (var cnn = new SQLiteConnection("Data Source=" + db_file_GP))
            {
                cnn.Open();
                using (var transaction = cnn.BeginTransaction())
                {
                    using (var cmd = cnn.CreateCommand())
                    {
                        // The time is taken once, in the same fixed millisecond format used for
                        // inserts, which keeps text order equal to time order.
                        string time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
                        cmd.CommandText = $" update TblPlayInfo set " + 共通更新クエリ0(time) + " where tPath = @path;";
                        cmd.Parameters.AddWithValue("@path", fullPath ?? "");
                        cmd.ExecuteNonQuery();
                    }
                    transaction.Commit();
                }
                cnn.Close();
            }
        }
    }
}

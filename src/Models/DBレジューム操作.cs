/*
 * Keeps resume data for each played file (Position, A, B) in the TblResume table of a separate
 * SQLite database under roaming application data, keyed by Path. The class runs no create
 * statements, so that table must already exist in the file. レジュームリストの更新 stores a record only when
 * the total play length reaches Resume_Limit minutes, and it does so through DB登録 and
 * DBデータ追加または更新, which counts the rows for the path and then inserts or updates. GetDBレジューム各項目
 * reads a record back, falling back to the defaults with only Path set. リンク切れの削除 scans every row
 * and deletes those whose file no longer exists.
 */
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System;

namespace VideoBar.Models {
    /// <summary>
    /// レジューム情報の各操作
    /// </summary>
    internal class DBレジューム操作 {
        private const string テーブル名 = "TblResume";
        private const string db_WMP = "GreatPlayer";
        private readonly string db_folder_GP = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData)
                                                   + "\\" + db_WMP;
        private readonly string db_file_GP = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData)
                                                   + "\\" + db_WMP + "\\" + db_WMP + ".db";

        /// <summary>
        /// Threshold in minutes. レジュームリストの更新 converts it to milliseconds: 10 * 60 * 1000 = 600000.
        /// </summary>
        private int Resume_Limit = 10;

        /// <summary>
        /// Double型の1のあとでカンマを付ける
        /// </summary>
        /// <param name="数値">元々のDouble型の文字列</param>
        /// <returns></returns>
        private string DB実数カンマ(double 数値) {
            // For example, 1.5 becomes "1.5,". The conversion of the number to text follows the
            // current culture, so the decimal separator may be a comma.
            return (数値 + ",");
        }

        /// <summary>
        ///  Int型の1のあとでカンマを付ける
        /// </summary>
        /// <param name="数値">元々のInt型の数字</param>
        /// <returns></returns>
        private string DB整数カンマ(int 数値) {
            // For example, 3 becomes "3,".
            return (数値 + ",");
        }

        /// <summary>
        /// DBにカンマ付きの文字列にする関数
        /// </summary>
        /// <param name="文字列">元々の文字列</param>
        /// <returns></returns>
        private string DB文字カンマ(string 文字列) {
            // Wraps the text in double quotes and adds a comma: a becomes "a",. Quotes inside the
            // text are kept as they are.
            return ("\"" + 文字列 + "\",");
        }

        /// <summary>
        ///  DBから文字だけを抜粋
        /// </summary>
        /// <param name="文字列">元々のObject型の文字列</param>
        /// <returns></returns>
        private string DB文字だけさ(string 文字列) {
            // Same wrapping as DB文字カンマ, but ends with a space instead of a comma.
            return ("\"" + 文字列 + "\" ");
        }

        /// <summary>
        /// レジュームデータがあるかどうかのチェック
        /// </summary>
        /// <param name="h_今の再生項目">今の再生項目</param>
        /// <returns></returns>
        public bool IsExists(string h_今の再生項目) {
            // Stays 0 when no row is read, which makes the result false.
            int 取り出し数 = 0;

            string strSql = 集計クエリ();

            // SQLite接続文字の作成
            SQLiteConnectionStringBuilder strCon = new SQLiteConnectionStringBuilder();
            // The builder produces the "Data Source=..." connection string from the file path.
            strCon.DataSource = db_file_GP;

            using (SQLiteConnection cnn = new SQLiteConnection(strCon.ToString())) {
                cnn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(strSql, cnn)) {
                    cmd.Parameters.AddWithValue("@Path", h_今の再生項目);

                    SQLiteDataReader sd = cmd.ExecuteReader();
                    while (sd.Read()) {
                        // The count query returns exactly one row, so this assignment runs once.
                        取り出し数 = int.Parse(sd[0].ToString());
                    }
                    sd.Close();
                }
                cnn.Close();
            }
            return (取り出し数 > 0);
        }

        /// <summary>
        /// 選択クエリ
        /// </summary>
        /// <returns></returns>
        private string 選択クエリ() {
            // Selects all columns; リンク切れの削除 reads them by name, so their order in the table does
            // not matter.
            return (@"select * from " + テーブル名 + ";");
        }

        /// <summary>
        /// 今のパスの選択クエリ
        /// </summary>
        /// <returns></returns>
        private string パスの選択クエリ() {
            return (@"select * from " + テーブル名 + " where Path = @Path;");
        }

        /// <summary>
        /// 集計クエリ
        /// </summary>
        /// <returns></returns>
        private string 集計クエリ() {
            // Returns the same text as 対象パスのレコードがあるかのクエリ.
            return (@"select count(*) from " + テーブル名 + " where Path = @Path;");
        }

        /// <summary>
        /// 今のパスにある情報を探すだけ
        /// </summary>
        /// <param name="h_今の再生項目"></param>
        /// <returns></returns>
        public DBレジューム各項目 GetDBレジューム各項目(string h_今の再生項目) {
            // Starts from the defaults: Path empty, Position 0, A 0, B 0.999.
            var drk = new DBレジューム各項目();

            // IsExists opens its own connection first, so a lookup of an existing path uses two
            // connections one after the other.
            if (IsExists(h_今の再生項目)) {
                string strSql = パスの選択クエリ();

                // SQLite接続文字の作成
                SQLiteConnectionStringBuilder strCon = new SQLiteConnectionStringBuilder();
                strCon.DataSource = db_file_GP;

                using (SQLiteConnection cnn = new SQLiteConnection(strCon.ToString())) {
                    cnn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(strSql, cnn)) {
                        cmd.Parameters.AddWithValue("@Path", h_今の再生項目);
                        try {
                            SQLiteDataReader sd = cmd.ExecuteReader();
                            // If several rows share the path, each read overwrites the previous
                            // one, so the last row wins.
                            while (sd.Read()) {
                                drk.Path = sd["Path"].ToString();
                                // double.Parse uses the current culture, so the values must have
                                // been stored in a form that culture can read.
                                drk.Position = double.Parse(sd["Position"].ToString());
                                drk.A = double.Parse(sd["A"].ToString());
                                drk.B = double.Parse(sd["B"].ToString());
                            }
                            sd.Close();
                        }
                        catch{
                            drk.Path = h_今の再生項目;
                        }
                    }
                    cnn.Close();
                }
            }
            else {
                // No record for the path: the defaults are returned with Path filled in.
                drk.Path = h_今の再生項目;
            }
            return drk;
        }






        /// <summary>
        /// 更新クエリ
        /// </summary>
        /// <returns></returns>
        private string 更新クエリ() {
            // Changes Position, A and B only; Path is the key and is never changed.
            return (@"update " + テーブル名 + " set " +
                "Position = @Position" + "," +
                "A = @A" + "," +
                "B = @B" + " " +
                " where Path = @Path;");
        }

        /// <summary>
        /// 追加クエリ
        /// </summary>
        /// <returns></returns>
        private string 追加クエリ() {
            // Binds the same four parameters as 更新クエリ, so one set of parameters serves both
            // statements.
            return (@"insert into " + テーブル名 + " ( " +
                " Path" + "," +
                " Position" + "," +
                " A" + "," +
                " B" + ")" +
                "values (" +
                "@Path," +
                "@Position" + "," +
                "@A" + "," + "@B" + ");");
        }

        #region 各種クエリ
        /// <summary>
        /// 削除レジュームデータクエリ
        /// </summary>
        /// <returns></returns>
        private string 削除レジュームデータクエリ() {
            return (@"delete from " + テーブル名 + " where Path = @Path;");
        }

        /// <summary>
        /// 対象パスのレコードがあるかのクエリ
        /// </summary>
        /// <returns></returns>
        private string 対象パスのレコードがあるかのクエリ() {
            return (@"select count(*) from " + テーブル名 + " where Path = @Path;");
        }
        #endregion

        #region すべてをDB書き込み
        /// <summary>
        /// DB登録
        /// </summary>
        /// <param name="h_drk"></param>
        private void DBデータ追加または更新(DBレジューム各項目 h_drk) {

            string selS = 対象パスのレコードがあるかのクエリ();     // 対象パスのレコードがあるかのクエリ
            string upS = 更新クエリ();                           // 更新クエリ
            string inS = 追加クエリ();                           // 追加クエリ


            int レジュームレコード数 = 0;


            // First connection: it only counts the existing rows for the path.
            SQLiteConnectionStringBuilder strCon = new SQLiteConnectionStringBuilder() { DataSource = db_file_GP };
            using (SQLiteConnection cnn = new SQLiteConnection(strCon.ToString())) {
                cnn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(selS, cnn)) {
                    cmd.Parameters.AddWithValue("@Path", h_drk.Path);

                    // The count query yields one row, so the loop leaves exactly that count in
                    // レジュームレコード数.
                    SQLiteDataReader read = cmd.ExecuteReader();
                    while (read.Read()) {
                        レジュームレコード数 = int.Parse(read[0].ToString());
                    }
                    read.Close();

                }
                cnn.Close();
            }

            // The count and the write run on separate connections, with no transaction between
            // them.
            strCon.Clear();
            strCon = new SQLiteConnectionStringBuilder() { DataSource = db_file_GP };
            using (SQLiteConnection cnn = new SQLiteConnection(strCon.ToString())) {

                cnn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(cnn)) {
                    // All four parameters are bound before the statement is chosen, since the
                    // insert and the update both use them all.
                    cmd.Parameters.AddWithValue("@Path", h_drk.Path);
                    cmd.Parameters.AddWithValue("@Position", h_drk.Position);
                    cmd.Parameters.AddWithValue("@A", h_drk.A);
                    cmd.Parameters.AddWithValue("@B", h_drk.B);

                    // A count cannot be negative, so exactly one of these two branches runs. A
                    // count of 2 or more takes the update, which changes every row with that path.
                    if (レジュームレコード数 == 0) {
                        cmd.CommandText = inS;
                        cmd.ExecuteNonQuery();
                    }
                    if (レジュームレコード数 > 0) {
                        cmd.CommandText = upS;
                        cmd.ExecuteNonQuery();
                    }
                }
                cnn.Close();
            }

            strCon.Clear();
        }
        #endregion

        #region システムの共通
        /// <summary>
        /// 再生しはじめたら
        /// </summary>
        /// <param name="flgFirst"></param>
        /// <param name="h_drk"></param>
        public void DB登録(bool flgFirst, DBレジューム各項目 h_drk) {
            // Delegates straight to DBデータ追加または更新.
            DBデータ追加または更新(h_drk);
        }
        #endregion

        #region ユーザー操作
        /// <summary>
        /// 削除する
        /// </summary>
        /// <param name="h_今の再生項目"></param>
        public void DB削除(string h_今の再生項目) {
            string deS = 削除レジュームデータクエリ();

            SQLiteConnectionStringBuilder strCon = new SQLiteConnectionStringBuilder();
            strCon.DataSource = db_file_GP;

            using (SQLiteConnection cnn = new SQLiteConnection(strCon.ToString())) {
                cnn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(cnn)) {

                    // Any exception from the delete is swallowed. A path with no row deletes
                    // nothing and raises no error.
                    try {
                        cmd.CommandText = deS;
                        cmd.Parameters.AddWithValue("@Path", h_今の再生項目);
                        cmd.ExecuteNonQuery();
                    }
                    catch {
                        // なにもしない
                    }
                }
                cnn.Close();
            }
        }
        #endregion

        #region どんなときも
        /// <summary>
        /// どんなときでもしてくれる
        /// </summary>
        /// <param name="flgFirst"></param>
        /// <param name="h_総再生長"></param>
        /// <param name="drk"></param>
        public void レジュームリストの更新(bool flgFirst, long h_総再生長, DBレジューム各項目 drk) {
            // Example: a total play length of 600000 ms or more is stored, while 599999 is not.
            // Shorter plays leave any existing record unchanged.
            if (h_総再生長 >= Resume_Limit * 60 * 1000) {       // デフォルトでは十分間
                DB登録(flgFirst, drk);
            }
        }
        #endregion



        /// <summary>
        /// リンク切れを剥がす
        /// </summary>
        public void リンク切れの削除() {
            var リンク切れリスト = new List<string>();
            // One object is reused for every row; only its Path matters for the broken-link check.
            var drk = new DBレジューム各項目();
            string strSql = 選択クエリ();

            // SQLite接続文字の作成
            SQLiteConnectionStringBuilder strCon = new SQLiteConnectionStringBuilder();
            strCon.DataSource = db_file_GP;

            using (SQLiteConnection cnn = new SQLiteConnection(strCon.ToString())) {
                cnn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(strSql, cnn)) {

                    SQLiteDataReader sd = cmd.ExecuteReader();
                    // A row whose Position, A or B cannot be parsed throws here, ending the method
                    // before anything is deleted.
                    while (sd.Read()) {
                        drk.Path = sd["Path"].ToString();
                        drk.Position = double.Parse(sd["Position"].ToString());
                        drk.A = double.Parse(sd["A"].ToString());
                        drk.B = double.Parse(sd["B"].ToString());
                        // File.Exists also returns false for an empty path, an invalid path or a
                        // file the caller cannot access, so such rows are removed as well.
                        if (!File.Exists(drk.Path)) { リンク切れリスト.Add(drk.Path); };
                    }
                    sd.Close();
                }
                cnn.Close();
            }

            // Deletion starts only after the reader and connection are closed. Each DB削除 call
            // opens its own connection, and a path listed twice is simply deleted again with no
            // effect.
            foreach (var s in リンク切れリスト) {
                DB削除(s);
            }
        }
    }
}

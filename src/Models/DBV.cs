/*
 * Keeps a SQLite database file in a folder under the roaming application data folder, creates its
 * tables when they are absent, and reads their rows back into model objects. The constructor
 * creates the folder and then calls テーブルの作成, which asks テーブルの有無 about each of the seven tables and
 * creates only the missing ones; init_data and language_data also get one seeded row when they are
 * created. Each read method first checks that its table exists and returns null if it does not, so
 * callers can tell a missing table (null) from an empty one (empty list). If the table exists, the
 * method runs one select and maps each row by column position into a new object. Every method
 * opens and closes its own connection, so no connection or transaction is shared between calls.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SQLite;
using System.IO;
using System.Windows.Controls;
using System.Windows;
using System;

namespace VideoBar.Models {
    /// <summary>
    /// VideoBarのデータベースを触る
    /// </summary>
    public class DBV {
        /// <summary>
        /// The same name is used for both the folder under the roaming application data folder and
        /// the database file inside it, giving ...\TalbeDex_Video_Library\TalbeDex_Video_Library.db.
        /// </summary>
        private const string db_BGV = "TalbeDex_Video_Library";
        /// <summary>
        /// Folder built by plain concatenation with a backslash separator. The constructor creates
        /// it before any connection is opened, because SQLite cannot create the database file in a
        /// folder that does not exist.
        /// </summary>
        private readonly string db_folder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\" + db_BGV;
        /// <summary>
        /// Full path of the database file. The connection strings set no FailIfMissing option, so
        /// System.Data.SQLite creates an empty file here the first time a connection is opened.
        /// </summary>
        private readonly string db_file = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData)
                                                   + "\\" + db_BGV + "\\" + db_BGV + ".db";

        /// <summary>
        /// Table names are pasted straight into SQL text, both in the create and select statements
        /// and inside the quoted literal in テーブルの有無. They must therefore stay plain identifiers
        /// with no quotes or spaces.
        /// </summary>
        private readonly string custom_order_table = "custom_order_data";
        private readonly string keyword_order_table = "keyword_order_data";
        private readonly string my_playlists_order_table = "my_playlists_order_data";
        private readonly string playlists_table = "playlists_data";
        private readonly string init_table = "init_data";
        private readonly string language_table = "language_data";
        private readonly string folder_order_table = "folder_order_data";

        /// <summary>
        /// Directory.CreateDirectory does nothing when the folder already exists, so constructing
        /// this class repeatedly is harmless. Table creation must come after it.
        /// </summary>
        public DBV() {
            Directory.CreateDirectory(db_folder);
            テーブルの作成();
        }

        #region テーブルの作成
        /// <summary>
        /// Can be run any number of times, because each create is guarded by an existence check. An
        /// existing table is never altered, so a column added to one of these statements only
        /// reaches databases created afterwards.
        /// </summary>
        public void テーブルの作成() {
            using (SQLiteConnection cnn = new SQLiteConnection("Data Source=" + db_file)) {
                using (SQLiteCommand cmd = cnn.CreateCommand()) {
                    // The command can be created before Open, but the connection must be open
                    // before any ExecuteNonQuery below.
                    cnn.Open();

                    #region テーブルの作成
                    // テーブルの有無 opens its own second connection to the same file while this one is
                    // open, once for each of the seven checks.
                    if (!テーブルの有無(db_file, playlists_table)) {
                        // Path is the primary key, so each file path can appear once; a second
                        // insert with the same Path fails. The column is spelled Thumnail, and
                        // every select must use that spelling.
                        cmd.CommandText = "create table " + playlists_table + " (" +
                            "Path TEXT PRIMARY KEY" + "," +
                            "Alias TEXT" + "," +
                            "Thumnail TEXT" + "," +
                            "Filename TEXT" + "," +
                            "Memo TEXT" + "," +
                            "Heart INTEGER" + ")";
                        cmd.ExecuteNonQuery();
                    }

                    // The seed row is inserted only in the same run that creates the table. If the
                    // table already exists but is empty, no row is added.
                    if (!テーブルの有無(db_file, init_table)) {
                        cmd.CommandText = "create table " + init_table + " (" +
                            "id INTEGER" + "," +
                            "YokoNumber INTEGER" + "," +
                            "YokoWidth INTEGER" + ")";
                        cmd.ExecuteNonQuery();

                        // Seeds the single row with id 0, YokoNumber 8 and YokoWidth 168.
                        cmd.CommandText = "insert into " + init_table + " (id,YokoNumber,YokoWidth) values(0,8,168);";
                        cmd.ExecuteNonQuery();
                    }

                    if (!テーブルの有無(db_file, language_table)) {
                        cmd.CommandText = "create table " + language_table + " (" +
                            "id INTEGER" + "," +
                            "LanguageCode INTEGER" + ")";
                        cmd.ExecuteNonQuery();

                        // The insert names languageCode while the table declares LanguageCode.
                        // SQLite column names are case-insensitive, so the value lands in
                        // LanguageCode.
                        cmd.CommandText = "insert into " + language_table + " (id,languageCode) values(0,1);";
                        cmd.ExecuteNonQuery();
                    }

                    // There is no primary key, and id is a plain INTEGER rather than INTEGER
                    // PRIMARY KEY, so SQLite does not fill it automatically. Duplicate rows are
                    // also accepted.
                    if (!テーブルの有無(db_file, folder_order_table)) {
                        cmd.CommandText = "create table " + folder_order_table + " (" +
                        "id INTEGER" + "," +
                        "ParentFolder TEXT" + "," +
                        "FilePath TEXT" + "," +
                        "Alias TEXT" + "," +
                        "OrderNumber INTEGER" + "," +
                        "Heart INTEGER" + "," +
                        "PlayLength TEXT" +
                        ")";
                        cmd.ExecuteNonQuery();
                    }

                    // Same layout as the folder table, with KeywordFolder in place of
                    // ParentFolder. キーワードフォルダの検索結果 filters on that column and reads the others by
                    // position.
                    if (!テーブルの有無(db_file, keyword_order_table)) {
                        cmd.CommandText = "create table " + keyword_order_table + " (" +
                        "id INTEGER" + "," +
                        "KeywordFolder TEXT" + "," +
                        "FilePath TEXT" + "," +
                        "Alias TEXT" + "," +
                        "OrderNumber INTEGER" + "," +
                        "Heart INTEGER" + "," +
                        "PlayLength TEXT" +
                        ")";
                        cmd.ExecuteNonQuery();
                    }

                    // MyColor holds the integer value of a System.ConsoleColor. カスタムの全文 and
                    // カスタムの検索結果 cast it back to that enum.
                    if (!テーブルの有無(db_file, custom_order_table)) {
                        cmd.CommandText = "create table " + custom_order_table + " (" +
                        "id INTEGER" + "," +
                        "MyFolderID TEXT" + "," +
                        "MyFolderName TEXT" + "," +
                        "FilePath TEXT" + "," +
                        "Alias TEXT" + "," +
                        "MyColor INTEGER" + "," +
                        "OrderNumber INTEGER" + "," +
                        "Heart INTEGER" + "," +
                        "PlayLength TEXT" +
                        ")";
                        cmd.ExecuteNonQuery();
                    }

                    // Per-folder rows for the larger playlist view, whose columns carry a Large
                    // prefix. 大プレイリストの全文 reads them sorted by LargeOrderNumber.
                    if (!テーブルの有無(db_file, my_playlists_order_table)) {
                        cmd.CommandText = "create table " + my_playlists_order_table + " (" +
                            "id INTEGER" + "," +
                            "MyFolderID TEXT" + "," +
                            "MyFolderName TEXT" + "," +
                            "LargeMyColor INTEGER" + "," +
                            "LargeOrderNumber INTEGER" + "," +
                            "LargeHeart INTEGER" + 
                            ")";
                        cmd.ExecuteNonQuery();
                    }
                    #endregion
                }
                cnn.Close();
            }
        }

        /// <summary>
        /// テーブルの存在チェック
        /// </summary>
        /// <param name="db_file"></param>
        /// <param name="db_table"></param>
        /// <returns>テーブルの有無</returns>
        private bool テーブルの有無(string db_file, string db_table) {
            // Assigned on both branches below, so it is always set before the return.
            bool result;
            using (SQLiteConnection cnn = new SQLiteConnection("Data Source=" + db_file)) {
                cnn.Open();
                using (SQLiteCommand cmd = cnn.CreateCommand()) {
                    // count(*) always yields exactly one row, so a single Read is enough and the
                    // value is 0 or 1. The table name is placed inside the quoted literal as is.
                    cmd.CommandText = "select count(*) from sqlite_master where type='table' and name='" + db_table + "';";
                    using (SQLiteDataReader dataRead = cmd.ExecuteReader()) {
                        dataRead.Read();
                        // The column is looked up by the name "count(*)", which is the name SQLite
                        // gives an expression without an alias. Adding an alias to the query would
                        // break this lookup.
                        if(Convert.ToInt32(dataRead["count(*)"].ToString()) == 0) {
                            result = false;
                        }
                        else {
                            result = true;
                        }
                    }
                }
                cnn.Close();
            }
            return result;
        }
        #endregion



        #region CustomGの並び変え
        /// <summary>
        /// テーブルの全文
        /// </summary>
        /// <returns></returns>
        public List<マイプレイリスト> カスタムの全文() {
            // Created before the existence check, but only returned if the table exists. An
            // existing table with no rows yields an empty list, not null.
            var plist = new List<マイプレイリスト>();

            // テーブルなければ
            if (!テーブルの有無(db_file, custom_order_table)) {
                return null;
            }

            using (SQLiteConnection cnn = new SQLiteConnection("Data Source=" + db_file)) {
                cnn.Open();
                using (SQLiteCommand cmd = cnn.CreateCommand()) {
                    // The selected columns are listed in the order of the constructor's
                    // parameters, and indexes 0 to 7 below depend on that order. Rows come back
                    // sorted by OrderNumber, ascending.
                    cmd.CommandText = " select MyFolderID,MyFolderName,FilePath,Alias,MyColor,OrderNumber,Heart,PlayLength " +
                                          " from " + custom_order_table + " order by OrderNumber;";
                    using (SQLiteDataReader dataRead = cmd.ExecuteReader()) {

                        while (dataRead.Read()) {
                            // A NULL in MyColor, OrderNumber or Heart turns into an empty string
                            // through DBNull.ToString, and int.Parse then throws a
                            // FormatException. The cast to ConsoleColor accepts any integer
                            // without a range check; a stored 3, for example, becomes
                            // ConsoleColor.DarkCyan.
                            var v = new マイプレイリスト(
                                dataRead[0].ToString(),
                                dataRead[1].ToString(),
                                dataRead[2].ToString(),
                                dataRead[3].ToString(),
                                (System.ConsoleColor)int.Parse(dataRead[4].ToString()),
                                int.Parse(dataRead[5].ToString()),
                                int.Parse(dataRead[6].ToString()),
                                dataRead[7].ToString());

                            plist.Add(v);
                        }
                    }
                }
                cnn.Close();
            }

            return plist;
        }


        /// <summary>
        /// 大プレイリストの全文
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<大マイプレイリスト> 大プレイリストの全文() {
            // Returned as an ObservableCollection, unlike the other read methods, which return
            // List.
            var plist = new ObservableCollection<大マイプレイリスト>();

            // テーブルなければ
            if (!テーブルの有無(db_file, my_playlists_order_table)) {
                return null;
            }

            using (SQLiteConnection cnn = new SQLiteConnection("Data Source=" + db_file)) {
                cnn.Open();
                // The select runs inside a transaction that is committed after the reader has been
                // disposed. Nothing is written, so the commit only ends the transaction.
                using (var tsn = cnn.BeginTransaction()) {
                    using (SQLiteCommand cmd = cnn.CreateCommand()) {
                        cmd.CommandText = " select MyFolderID,MyFolderName,LargeMyColor,LargeOrderNumber,LargeHeart " +
                                              " from " + my_playlists_order_table + "  order by LargeOrderNumber;";
                        using (SQLiteDataReader dataRead = cmd.ExecuteReader()) {

                            // Column indexes 0 to 4 follow the select list: ID, name, color, order
                            // number, then heart. The color is cast to ConsoleColor just as in
                            // カスタムの全文.
                            while (dataRead.Read()) {
                                var v = new 大マイプレイリスト(
                                    dataRead[0].ToString(),
                                    dataRead[1].ToString(),
                                    (System.ConsoleColor)int.Parse(dataRead[2].ToString()),
                                    int.Parse(dataRead[3].ToString()),
                                    int.Parse(dataRead[4].ToString()));

                                plist.Add(v);
                            }
                        }
                        tsn.Commit();
                    }
                    // Runs after the commit and before the transaction's using block ends.
                    cnn.Close();
                }
            }
            return plist;
        }
        #endregion




        #region ビデオバーの基本
        /// <summary>
        /// テーブルの全文
        /// </summary>
        /// <returns></returns>
        public List<ファイル> 全文() {
            var plist = new List<ファイル>();

            // テーブルなければ
            if (!テーブルの有無(db_file, playlists_table)) {
                return null;
            }

            using (SQLiteConnection cnn = new SQLiteConnection("Data Source=" + db_file)) {
                cnn.Open();
                using (SQLiteCommand cmd = cnn.CreateCommand()) {
                    // This query has no order by, so the rows come back in whatever order SQLite
                    // returns them.
                    cmd.CommandText = " select Path,Alias,Thumnail,Filename,Memo,Heart " +
                                          " from " + playlists_table + ";";
                    using (SQLiteDataReader dataRead = cmd.ExecuteReader()) {

                        while (dataRead.Read()) {
                            // Heart is the only integer field and is parsed with int.Parse, so a
                            // NULL Heart throws.
                            var v = new ファイル(
                                dataRead[0].ToString(),
                                dataRead[1].ToString(),
                                dataRead[2].ToString(),
                                dataRead[3].ToString(),
                                dataRead[4].ToString(),
                                int.Parse(dataRead[5].ToString()));

                            plist.Add(v);
                        }
                    }
                }
                cnn.Close();
            }

            return plist;
        }



        /// <summary>
        /// キーワードプレイリストの検索結果
        /// </summary>
        /// <param name="キーワード"></param>
        public List<キーワードプレイリスト> キーワードフォルダの検索結果(string キーワード) {
            // Returns the rows whose KeywordFolder equals the keyword exactly, sorted by
            // OrderNumber. No match gives an empty list; a missing table gives null.
            var plist = new List<キーワードプレイリスト>();

            // テーブルなければ
            if (!テーブルの有無(db_file, keyword_order_table)) {
                return null;
            }

            using (SQLiteConnection cnn = new SQLiteConnection("Data Source=" + db_file)) {
                cnn.Open();
                using (SQLiteCommand cmd = cnn.CreateCommand()) {
                    cmd.CommandText = " select KeywordFolder,FilePath,Alias,OrderNumber,Heart,PlayLength " +
                                          " from " + keyword_order_table + " where KeywordFolder = @KeywordFolder order by OrderNumber;";
                    // The keyword is passed as a parameter, not pasted into the SQL, so quotes in
                    // it cannot change the statement.
                    cmd.Parameters.AddWithValue("@KeywordFolder", キーワード);
                    using (SQLiteDataReader dataRead = cmd.ExecuteReader()) {

                        while (dataRead.Read()) {
                            var v = new キーワードプレイリスト(
                                dataRead[0].ToString(),
                                dataRead[1].ToString(),
                                dataRead[2].ToString(),
                                int.Parse(dataRead[3].ToString()),
                                int.Parse(dataRead[4].ToString()),
                                dataRead[5].ToString());
                            plist.Add(v);
                        }
                    }
                }
                cnn.Close();
            }

            return plist;
        }


        /// <summary>
        /// CustomGの検索結果
        /// </summary>
        /// <param name="マイフォルダID"></param>
        public List<マイプレイリスト> カスタムの検索結果(string マイフォルダID) {
            // Same column mapping and ordering as カスタムの全文, limited to one MyFolderID. No matching
            // rows give an empty list.
            var plist = new List<マイプレイリスト>();

            // テーブルなければ
            if (!テーブルの有無(db_file, custom_order_table)) {
                return null;
            }

            using (SQLiteConnection cnn = new SQLiteConnection("Data Source=" + db_file)) {
                cnn.Open();
                using (SQLiteCommand cmd = cnn.CreateCommand()) {
                    cmd.CommandText = " select MyFolderID,MyFolderName,FilePath,Alias,MyColor,OrderNumber,Heart,PlayLength " +
                                          " from " + custom_order_table + " where MyFolderID = @MyFolderID order by OrderNumber;";
                    cmd.Parameters.AddWithValue("@MyFolderID", マイフォルダID);
                    using (SQLiteDataReader dataRead = cmd.ExecuteReader()) {

                        while (dataRead.Read()) {
                            var v = new マイプレイリスト(
                                dataRead[0].ToString(),
                                dataRead[1].ToString(),
                                dataRead[2].ToString(),
                                dataRead[3].ToString(),
                                (System.ConsoleColor)int.Parse(dataRead[4].ToString()),
                                int.Parse(dataRead[5].ToString()),
                                int.Parse(dataRead[6].ToString()),
                                dataRead[7].ToString());
                            plist.Add(v);
                        }
                    }
                }
                cnn.Close();
            }

            return plist;
        }



        /// <summary>
        /// 検索結果
        /// </summary>
        /// <param name="パス"></param>
        public List<ファイル> 検索結果(string パス) {
            // Path is the primary key of playlists_data, so the list holds at most one entry:
            // either zero or one row.
            var plist = new List<ファイル>();

            // テーブルなければ
            if (!テーブルの有無(db_file, playlists_table)) {
                return null;
            }

            using (SQLiteConnection cnn = new SQLiteConnection("Data Source=" + db_file)) {
                cnn.Open();
                using (SQLiteCommand cmd = cnn.CreateCommand()) {
                    cmd.CommandText = " select Path,Alias,Thumnail,Filename,Memo,Heart " +
                                          " from " + playlists_table + " where Path = @Path;";
                    // Matched by exact, case-sensitive text equality under SQLite's default
                    // collation, so the path must be written exactly as stored.
                    cmd.Parameters.AddWithValue("@Path", パス);
                    using (SQLiteDataReader dataRead = cmd.ExecuteReader()) {

                        while (dataRead.Read()) {
                            var v = new ファイル(
                                dataRead[0].ToString(),
                                dataRead[1].ToString(),
                                dataRead[2].ToString(),
                                dataRead[3].ToString(),
                                dataRead[4].ToString(),
                                int.Parse(dataRead[5].ToString()));

                            plist.Add(v);
                        }
                    }
                }
                cnn.Close();
            }

            return plist;
        }
        #endregion
    }
}

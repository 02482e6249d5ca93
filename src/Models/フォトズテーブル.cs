/*
 * Keeps photo list entries in the SQLite table TblPhotos, in a database file under the roaming
 * application data folder, and each instance is both one row and the handle whose methods open
 * their own connections. Read methods first check the table with Is_table, then run one SELECT and
 * build a fresh instance from every row by column position 0 to 28. Each read row also gets a
 * brush made from the four colour columns and a heart image. Write methods run their statements
 * inside a transaction that commits at the end. Explicit conversion operators turn other list item
 * types into unsaved instances. A normalising pass rewrites registration timestamps into one text
 * form that sorts correctly.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;

using System.Data.SQLite;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.IO;

namespace VideoBar.Models
{
    /// <summary>
    /// The column-backed properties such as S_Path and I_Heart are not declared here, so they come
    /// from 統合テーブル. This class adds the display brush, the heart image and all of the database
    /// access on top of them.
    /// </summary>
    public class フォトズテーブル : 統合テーブル
    {
        /// <summary>
        /// Only Is_table receives this name. Every SQL text below spells TblPhotos out itself, so
        /// renaming the table means changing both this constant and each query string.
        /// </summary>
        private const string テーブル名 = "TblPhotos";

        /// <summary>
        /// Read methods fill this brush from I_ColorA..I_ColorB, but inserts never store it; only
        /// the four integer colour fields reach the database.
        /// </summary>
        public SolidColorBrush MyColor { get; set; }

        /// <summary>
        /// The heart icon is derived from I_Heart when rows are read or converted, and like MyColor
        /// it is never written to the table.
        /// </summary>
        public BitmapImage MyHeart { get; set; }
        private readonly string db_folder_GP = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\" + db_WMP;
        /// <summary>
        /// Full path of the database file that every method opens; each connection string is simply
        /// Data Source plus this path.
        /// </summary>
        private readonly string db_file_GP = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\" + db_WMP + @"\" + db_WMP + ".db";


        /// <summary>
        /// Because this is a const, its value is substituted at compile time, so declaring it after
        /// the two paths that use it has no effect on their values.
        /// </summary>
        const string db_WMP = "GreatPlayer";

        #region *** 基本 ***
        /// <summary>
        /// Takes no arguments and sets nothing, so one instance can serve as a blank row to fill or
        /// just as a handle for calling the database methods.
        /// </summary>
        public フォトズテーブル()
        {
        }
        #endregion

        #region *** クエリ文 ***

        #region --- Sel ---

        /// <summary>
        /// Returns every row of TblPhotos. When the table does not exist it returns an empty
        /// collection rather than null. There is no ORDER BY, so rows come back in whatever order
        /// SQLite yields them.
        /// </summary>
        public ObservableCollection<フォトズテーブル> フォトズテーブルの全取得()
        {
            ObservableCollection<フォトズテーブル> g = new ObservableCollection<フォトズテーブル>();

            // Is_table opens and closes a connection of its own, so each read opens the file
            // twice: once for the check and once for the query.
            if (Is_table(db_file_GP, テーブル名) == false)
            {
                //テーブルが存在しない
                return g;
            }


            using (SQLiteConnection conn1 = new SQLiteConnection("Data Source=" + db_file_GP))
            {
                conn1.Open();

                using (SQLiteCommand command = conn1.CreateCommand())
                {
                    // select * returns the columns in the order they were created, and the
                    // positional reads below depend on exactly that order.
                    command.CommandText = " select * from TblPhotos;";

                    using (SQLiteDataReader reader = command.ExecuteReader())
                    {

                        // Each Read moves to the next row and returns false after the last one, so
                        // a table with no rows gives back an empty collection.
                        while (reader.Read())
                        {
                            フォトズテーブル gg = new フォトズテーブル();
                            // The indices follow the create table order in フォトズテーブルの作成, from 0 for
                            // iTargetDB to 28 for tReserve2. Inserting or reordering a column
                            // there would shift every property after it.
                            gg.I_TargetDB = 整数(reader, 0);
                            gg.I_PlaylistsNo = 整数(reader, 1);
                            gg.S_RegisterDateTime = 文字(reader, 2);
                            gg.I_Order = 整数(reader, 3);
                            gg.S_Path = 文字(reader, 4);
                            gg.S_ParentName = 文字(reader, 5);
                            gg.S_Name = 文字(reader, 6);
                            gg.S_Alias = 文字(reader, 7);
                            gg.S_Keyword = 文字(reader, 8);
                            gg.S_Keyword2 = 文字(reader, 9);
                            gg.S_PlayLength = 文字(reader, 10);
                            gg.R_PlayLength = 実数(reader, 11);
                            gg.S_PlayStage = 文字(reader, 12);
                            gg.R_PlayStage = 実数(reader, 13);
                            gg.I_Heart = 整数(reader, 14);
                            gg.I_ColorA = 整数(reader, 15);
                            gg.I_ColorR = 整数(reader, 16);
                            gg.I_ColorG = 整数(reader, 17);
                            gg.I_ColorB = 整数(reader, 18);
                            gg.S_PlayDateTime = 文字(reader, 19);
                            gg.I_PlayCount = 整数(reader, 20);
                            gg.I_SoundVolume = 整数(reader, 21);
                            gg.I_EQNumber = 整数(reader, 22);
                            gg.R_Reserve = 実数(reader, 23);
                            gg.R_Reserve2 = 実数(reader, 24);
                            gg.I_Reserve = 整数(reader, 25);
                            gg.I_Reserve2 = 整数(reader, 26);
                            gg.S_Reserve = 文字(reader, 27);
                            gg.S_Reserve2 = 文字(reader, 28);
                            // Each explicit byte cast keeps only the low eight bits in the default
                            // unchecked context. A stored 300 becomes 44 and -1 becomes 255
                            // instead of raising an error.
                            gg.MyColor = new SolidColorBrush(System.Windows.Media.Color.FromArgb((byte)gg.I_ColorA, (byte)gg.I_ColorR, (byte)gg.I_ColorG, (byte)gg.I_ColorB));
                            // ハートの絵を返す picks the icon from I_Heart and returns it frozen, so the
                            // same kind of image can be shared across threads.
                            gg.MyHeart = ハートの絵を返す(gg.I_Heart);
                            g.Add(gg);
                        }
                    }
                }
                // Leaving the using block would close the connection anyway; this explicit Close
                // only makes that happen before the method returns.
                conn1.Close();

            }
            return g;
        }

        /// <summary>
        /// Builds a new instance carrying all 29 column-backed values of P. MyColor and MyHeart are
        /// not copied, so a caller that shows the copy has to set them again.
        /// </summary>
        public フォトズテーブル フォトズテーブルの全コピー(フォトズテーブル P)
        {
            フォトズテーブル gg = new フォトズテーブル
            {

                I_TargetDB = P.I_TargetDB,
                I_PlaylistsNo = P.I_PlaylistsNo,
                S_RegisterDateTime = P.S_RegisterDateTime,
                I_Order = P.I_Order,
                S_Path = P.S_Path,
                S_ParentName = P.S_ParentName,
                S_Name = P.S_Name,
                S_Alias = P.S_Alias,
                S_Keyword = P.S_Keyword,
                S_Keyword2 = P.S_Keyword2,
                S_PlayLength = P.S_PlayLength,
                R_PlayLength = P.R_PlayLength,
                S_PlayStage = P.S_PlayStage,
                R_PlayStage = P.R_PlayStage,
                I_Heart = P.I_Heart,
                I_ColorA = P.I_ColorA,
                I_ColorR = P.I_ColorR,
                I_ColorG = P.I_ColorG,
                I_ColorB = P.I_ColorB,
                S_PlayDateTime = P.S_PlayDateTime,
                I_PlayCount = P.I_PlayCount,
                I_SoundVolume = P.I_SoundVolume,
                I_EQNumber = P.I_EQNumber,
                R_Reserve = P.R_Reserve,
                R_Reserve2 = P.R_Reserve2,
                I_Reserve = P.I_Reserve,
                I_Reserve2 = P.I_Reserve2,
                S_Reserve = P.S_Reserve,
                S_Reserve2 = P.S_Reserve2
            };//新たな初期化
            // The copy shares the string values with P, which is harmless because strings cannot
            // change; changing a number on the copy leaves P as it was.
            return gg;
        }

        //パスによるお気に入りレベルの切り替え用
        public List<フォトズテーブル> お気に入りレベルの取得(string フルパス)
        {
            // Gets the rows for one exact path across all playlists. It returns an empty list when
            // the table is missing, and a list with no rows when nothing matches.
            List<フォトズテーブル> g = new List<フォトズテーブル>();

            if (Is_table(db_file_GP, テーブル名) == false)
            {
                //テーブルが存在しない
                return g;
            }


            using (SQLiteConnection conn1 = new SQLiteConnection("Data Source=" + db_file_GP))
            {
                conn1.Open();

                using (SQLiteCommand command = conn1.CreateCommand())
                {
                    // The order by iHeart desc puts the highest favourite level first, so element
                    // 0 carries the strongest heart stored for this path. The path is bound as a
                    // parameter, so quotes inside it need no escaping.
                    command.CommandText = " select * from TblPhotos  where tPath = @path order by iHeart desc;";
                    command.Parameters.AddWithValue("@path", フルパス);

                    using (SQLiteDataReader reader = command.ExecuteReader())
                    {

                        while (reader.Read())
                        {
                            フォトズテーブル gg = new フォトズテーブル();
                            gg.I_TargetDB = 整数(reader, 0);
                            gg.I_PlaylistsNo = 整数(reader, 1);
                            gg.S_RegisterDateTime = 文字(reader, 2);
                            gg.I_Order = 整数(reader, 3);
                            gg.S_Path = 文字(reader, 4);
                            gg.S_ParentName = 文字(reader, 5);
                            gg.S_Name = 文字(reader, 6);
                            gg.S_Alias = 文字(reader, 7);
                            gg.S_Keyword = 文字(reader, 8);
                            gg.S_Keyword2 = 文字(reader, 9);
                            gg.S_PlayLength = 文字(reader, 10);
                            gg.R_PlayLength = 実数(reader, 11);
                            gg.S_PlayStage = 文字(reader, 12);
                            gg.R_PlayStage = 実数(reader, 13);
                            gg.I_Heart = 整数(reader, 14);
                            gg.I_ColorA = 整数(reader, 15);
                            gg.I_ColorR = 整数(reader, 16);
                            gg.I_ColorG = 整数(reader, 17);
                            gg.I_ColorB = 整数(reader, 18);
                            gg.S_PlayDateTime = 文字(reader, 19);
                            gg.I_PlayCount = 整数(reader, 20);
                            gg.I_SoundVolume = 整数(reader, 21);
                            gg.I_EQNumber = 整数(reader, 22);
                            gg.R_Reserve = 実数(reader, 23);
                            gg.R_Reserve2 = 実数(reader, 24);
                            gg.I_Reserve = 整数(reader, 25);
                            gg.I_Reserve2 = 整数(reader, 26);
                            gg.S_Reserve = 文字(reader, 27);
                            gg.S_Reserve2 = 文字(reader, 28);
                            gg.MyColor = new SolidColorBrush(System.Windows.Media.Color.FromArgb((byte)gg.I_ColorA, (byte)gg.I_ColorR, (byte)gg.I_ColorG, (byte)gg.I_ColorB));
                            // Only a value of 1 gets the red heart here. Any other value,
                            // including -1, gets the transparent icon, and these images are not
                            // frozen. ハートの絵を返す instead gives -1 the black heart.
                            if (gg.I_Heart == 1)
                            {
                                gg.MyHeart = new BitmapImage(new Uri("pack://application:,,,/Images/red_heart.png"));
                            }
                            else
                            {
                                gg.MyHeart = new BitmapImage(new Uri("pack://application:,,,/Images/透明.ico"));
                            }

                            g.Add(gg);
                        }
                    }
                }
                conn1.Close();

            }
            return g;
        }

        /// <summary>
        /// Maps a heart level to an icon: -1 gives the black heart, 1 the red heart, and 0 or any
        /// other number the transparent icon. For example, 2 falls to the default case and shows
        /// nothing.
        /// </summary>
        private static BitmapImage ハートの絵を返す(int iHeart)
        {
            BitmapImage ssg;

            switch (iHeart)
            {
                case -1:
                    ssg = new BitmapImage(new Uri("pack://application:,,,/Images/black_heart.png"));
                    break;
                case 0:
                    ssg = new BitmapImage(new Uri("pack://application:,,,/Images/透明.ico"));
                    break;
                case 1:
                    ssg = new BitmapImage(new Uri("pack://application:,,,/Images/red_heart.png"));
                    break;
                default:
                    ssg = new BitmapImage(new Uri("pack://application:,,,/Images/透明.ico"));
                    break;
            }
            // Freezing makes the BitmapImage read-only, and WPF then lets the one frozen object be
            // used from threads other than the one that created it.
            ssg.Freeze();//コピー可能にする
            return ssg;
        }

        //*******************************************************
        // パスで検索ハートの書き換え
        //*******************************************************
        public void ハートの書き換え(フォトズテーブル q)
        {
            // Writes q.I_Heart to every row whose tPath equals q.S_Path, whatever its playlist
            // number or iTargetDB, so one path shares one heart level across all lists.
            using (SQLiteConnection conn1 = new SQLiteConnection("Data Source=" + db_file_GP))
            {
                conn1.Open();

                using (SQLiteTransaction myTransaction = conn1.BeginTransaction())
                {
                    using (SQLiteCommand command = conn1.CreateCommand())
                    {
                        // The heart value is inserted as integer digits, for example 1 or -1,
                        // while the path goes in through a parameter.
                        command.CommandText = " UPDATE TblPhotos SET iHeart = " + q.I_Heart.ToString() + " WHERE tPath = @path;";
                        command.Parameters.AddWithValue("@path", q.S_Path);

                        command.ExecuteNonQuery();
                    }
                    // If ExecuteNonQuery throws, Commit is never reached and disposing the
                    // transaction rolls the update back.
                    myTransaction.Commit();
                }
                conn1.Close();
            }
        }

        public void ハートの書き換え(int iTargetDB,フォトズテーブル q)
        {
            // Same update as the overload above, but limited to rows whose iTargetDB equals the
            // first argument, so entries with the same path under another iTargetDB keep their
            // heart level.
            using (SQLiteConnection conn1 = new SQLiteConnection("Data Source=" + db_file_GP))
            {
                conn1.Open();

                using (SQLiteTransaction myTransaction = conn1.BeginTransaction())
                {
                    using (SQLiteCommand command = conn1.CreateCommand())
                    {
                        command.CommandText = " UPDATE TblPhotos SET iHeart = " + q.I_Heart.ToString() + " WHERE tPath = @path AND   iTargetDB =" + iTargetDB.ToString() +";";
                        command.Parameters.AddWithValue("@path", q.S_Path);

                        command.ExecuteNonQuery();
                    }
                    myTransaction.Commit();
                }
                conn1.Close();
            }
        }


        #endregion


        #region --- テーブル確認 ---
        /// <summary>
        /// テーブルが存在するか 存在しない　== false
        /// </summary>
        /// <returns></returns>
        private bool Is_table(string db_file, string db_table)
        {
            // Checks whether a table exists by counting sqlite_master entries of type table with
            // the given name. A count of 0 means it is missing and anything higher means it is
            // present. It opens its own connection on db_file.
            bool Is = false;
            using (SQLiteConnection conn1 = new SQLiteConnection("Data Source=" + db_file))
            {
                conn1.Open();

                using (SQLiteCommand command = conn1.CreateCommand())
                {
                    command.CommandText = "select count(*) from sqlite_master where type='table' and name=@name;";
                    command.Parameters.AddWithValue("@name", db_table);

                    using (SQLiteDataReader reader = command.ExecuteReader())
                    {
                        // An aggregate count always produces exactly one row, so this single Read
                        // needs no check of its result.
                        reader.Read();

                        // The value is read by its generated column name count(*). Giving the
                        // count an alias in the SQL would require the same name here.
                        if (Convert.ToInt32(reader["count(*)"].ToString()) == 0)
                        {
                            //テーブルがないとき
                            Is = false;
                        }
                        else
                        {
                            Is = true;
                        }
                    }
                }
                conn1.Close();
            }


            return Is;
        }
        #endregion

        #region --- テーブルを作る ---        
        /// <summary>
        /// Creates TblPhotos when it is missing. Inserts must not run before this has created the
        /// table, while read methods merely return empty or null without it.
        /// </summary>
        public void フォトズテーブルの作成()
        {
            using (SQLiteConnection conn1 = new SQLiteConnection("Data Source=" + db_file_GP))
            {
                using (SQLiteCommand command = conn1.CreateCommand())
                {
                    conn1.Open();

                    // When the table already exists the method returns at once, so repeated calls
                    // leave the existing table and its rows untouched.
                    if (Is_table(db_file_GP, テーブル名) == true)
                    {
                        conn1.Close();
                        return; //テーブルが存在する場合はこのクラスは必要ない
                    }

                    // Defines 29 columns whose order is the one every positional read and every
                    // insert column list in this class follows. rPlayLength and rPlayStage are
                    // declared TEXT while rReserve and rReserve2 are REAL. With no primary key,
                    // identical rows may coexist, and rowid is what 登録日時の表現を統一する uses to address a
                    // row.
                    command.CommandText = @"create table TblPhotos (iTargetDB          INTEGER,iPlaylistsNo       INTEGER,tRegisterDateTime  TEXT,iOrder             INTEGER,tPath              TEXT,tParentName        TEXT,tName              TEXT,tAlias             TEXT,tKeyword           TEXT,tKeyword2          TEXT,tPlayLength        TEXT,rPlayLength        TEXT,tPlayStage         TEXT,rPlayStage         TEXT,iHeart             INTEGER,iColorA            INTEGER,iColorR            INTEGER,iColorG            INTEGER,iColorB            INTEGER,tPlayDateTime      TEXT,iPlayCount         INTEGER,iSoundVolume       INTEGER,iEQNumber          INTEGER,rReserve           REAL,rReserve2          REAL,iReserve           INTEGER,iReserve2          INTEGER,tReserve           TEXT,tReserve2          TEXT)";

                    command.ExecuteNonQuery();

                }

                conn1.Close();

            }
        }
        #endregion

        #region --- 補助的な機能 ---

        /// <summary>
        /// Each helper reads a column and converts it. A NULL column makes the number readers throw,
        /// so every numeric column must hold a value. Real numbers are read without the culture,
        /// since the TEXT columns hold them with a decimal point.
        /// </summary>
        private double 実数(SQLiteDataReader x, int num) { return Convert.ToDouble(x[num], CultureInfo.InvariantCulture); }
        /// <summary>
        /// int.Parse expects plain integer text, so a value such as 12.0, or one beyond the Int32
        /// range, throws instead of being rounded or clipped.
        /// </summary>
        private int 整数(SQLiteDataReader x, int num) { return int.Parse(x[num].ToString()); }
        /// <summary>
        /// A NULL column arrives as DBNull, whose text is empty, so NULL text columns read back as
        /// "".
        /// </summary>
        private string 文字(SQLiteDataReader x, int num) { return x[num].ToString(); }
        /// <summary>
        /// Writes the value with a decimal point whatever the current culture, as SQL needs.
        /// </summary>
        private string DB実数カンマ(double 数値) { return 数値.ToString(CultureInfo.InvariantCulture) + ","; }
        /// <summary>
        /// Appends the comma that separates values in the VALUES list; -1, for example, becomes the
        /// text -1 followed by a comma.
        /// </summary>
        private string DB整数カンマ(int 数値) { return 数値.ToString() + ","; }
        /// <summary>
        /// Wraps the text in double quotes and doubles any embedded double quote, so a"b becomes
        /// "a""b", with its trailing comma. A null string concatenates as empty and produces "".
        /// </summary>
        private string DB文字カンマ(string 文字列) { return "\"" + 文字列?.Replace("\"", "\"\"") + "\","; }
        /// <summary>
        /// Same quoting as DB文字カンマ, but followed by a space instead of a comma, because this value
        /// is the last one before the closing parenthesis.
        /// </summary>
        private string DB文字だけさ(string 文字列) { return "\"" + 文字列?.Replace("\"", "\"\"") + "\" "; }
        #endregion

        #region --- 変換演算子 ---

        /// <summary>
        /// Converts a 大マイプレイリスト into an unsaved instance carrying its colour, order and heart. The
        /// I_Color fields are not set, only the brush.
        /// </summary>
        public static explicit operator フォトズテーブル(大マイプレイリスト v)
        {
            フォトズテーブル p = new フォトズテーブル(); ;

            //色の取得
            System.Windows.Media.Color sColor = ColorFromConsoleColor(v.大色.ToString());

            // The icon follows the same heart-to-image mapping as rows read from the database.
            BitmapImage hh = ハートの絵を返す(v.大ハート);

            //確定 
            p.S_RegisterDateTime = v.マイフォルダID;
            p.S_Alias = v.マイフォルダName;
            p.MyColor = new SolidColorBrush(sColor);
            p.I_Order = v.大順番;
            p.I_Heart = v.大ハート;
            p.MyHeart = hh;

            return p;
        }


        //重複しないかのチェック
        public bool 既に登録されている(int プレイリスト番号, string フルパス)
        {
            // Reports whether any row has both this playlist number and this exact path. A missing
            // table counts as not registered.
            List<フォトズテーブル> g = new List<フォトズテーブル>();

            if (Is_table(db_file_GP, テーブル名) == false)
            {
                //テーブルが存在しない
                return false;
            }


            using (SQLiteConnection conn1 = new SQLiteConnection("Data Source=" + db_file_GP))
            {
                conn1.Open();

                using (SQLiteCommand command = conn1.CreateCommand())
                {
                    // The playlist number is inlined as integer digits and the path is bound as a
                    // parameter. The ordering does not affect the answer, which depends only on
                    // whether any row came back.
                    command.CommandText =
                        " select * from TblPhotos " +
                        " where iPlaylistsNo = " + プレイリスト番号.ToString() +
                        " and   tPath = @path"
                        + " order by iOrder; ";
                    command.Parameters.AddWithValue("@path", フルパス);

                    using (SQLiteDataReader reader = command.ExecuteReader())
                    {

                        while (reader.Read())
                        {
                            フォトズテーブル gg = new フォトズテーブル();
                            gg.I_TargetDB = 整数(reader, 0);
                            gg.I_PlaylistsNo = 整数(reader, 1);
                            gg.S_RegisterDateTime = 文字(reader, 2);
                            gg.I_Order = 整数(reader, 3);
                            gg.S_Path = 文字(reader, 4);
                            gg.S_ParentName = 文字(reader, 5);
                            gg.S_Name = 文字(reader, 6);
                            gg.S_Alias = 文字(reader, 7);
                            gg.S_Keyword = 文字(reader, 8);
                            gg.S_Keyword2 = 文字(reader, 9);
                            gg.S_PlayLength = 文字(reader, 10);
                            gg.R_PlayLength = 実数(reader, 11);
                            gg.S_PlayStage = 文字(reader, 12);
                            gg.R_PlayStage = 実数(reader, 13);
                            gg.I_Heart = 整数(reader, 14);
                            gg.I_ColorA = 整数(reader, 15);
                            gg.I_ColorR = 整数(reader, 16);
                            gg.I_ColorG = 整数(reader, 17);
                            gg.I_ColorB = 整数(reader, 18);
                            gg.S_PlayDateTime = 文字(reader, 19);
                            gg.I_PlayCount = 整数(reader, 20);
                            gg.I_SoundVolume = 整数(reader, 21);
                            gg.I_EQNumber = 整数(reader, 22);
                            gg.R_Reserve = 実数(reader, 23);
                            gg.R_Reserve2 = 実数(reader, 24);
                            gg.I_Reserve = 整数(reader, 25);
                            gg.I_Reserve2 = 整数(reader, 26);
                            gg.S_Reserve = 文字(reader, 27);
                            gg.S_Reserve2 = 文字(reader, 28);
                            gg.MyColor = new SolidColorBrush(System.Windows.Media.Color.FromArgb((byte)gg.I_ColorA, (byte)gg.I_ColorR, (byte)gg.I_ColorG, (byte)gg.I_ColorB));
                            gg.MyHeart = ハートの絵を返す(gg.I_Heart);

                            g.Add(gg);
                        }
                    }
                }
                conn1.Close();

            }
            // One match or several give the same true, so this can tell that a duplicate exists
            // but not how many there are.
            if (g.Count == 0) return false;
            return true;
        }

        public void アイテムの更新(int プレイリスト番号, フォトズテーブル pts)
        {
            // With no table there is nothing to update, so the method returns without opening a
            // further connection.
            if (Is_table(db_file_GP, テーブル名) == false)
            {
                return;//テーブルが存在しない
            }

            using (SQLiteConnection conn1 = new SQLiteConnection("Data Source=" + db_file_GP))
            {
                conn1.Open();

                using (SQLiteTransaction myTransaction = conn1.BeginTransaction())
                {
                    using (SQLiteCommand command = conn1.CreateCommand())
                    {
                        // Changes only tPlayDateTime and iPlayCount, and only on rows that match
                        // both the playlist number and the path. Every such row gets the same
                        // values, and a row with the same path in another playlist is left alone.
                        command.CommandText =
                           " update TblPhotos set " +
                            " tPlayDateTime = @playDateTime," +
                            " iPlayCount = " + pts.I_PlayCount.ToString() +
                            " where " +
                            " iPlaylistsNo = " + プレイリスト番号.ToString() +
                            " and   tPath = @path;";
                        // The play time text is stored exactly as given, so the order-by-time
                        // queries below sort whatever format the caller wrote here.
                        command.Parameters.AddWithValue("@playDateTime", pts.S_PlayDateTime);
                        command.Parameters.AddWithValue("@path", pts.S_Path);

                        command.ExecuteNonQuery();
                    }
                    myTransaction.Commit();
                }
                conn1.Close();
            }
        }

        /// <summary>
        /// Returns the rows of one playlist number whose tRegisterDateTime equals the given text
        /// exactly, in ascending iOrder. It returns an empty collection when the table is missing.
        /// </summary>
        public ObservableCollection<フォトズテーブル> フォトズの一覧を得る(int プレイリスト番号, string 登録日付)
        {
            ObservableCollection<フォトズテーブル> g = new ObservableCollection<フォトズテーブル>();

            if (Is_table(db_file_GP, テーブル名) == false)
            {
                //テーブルが存在しない
                return g;
            }
            using (SQLiteConnection conn1 = new SQLiteConnection("Data Source=" + db_file_GP))
            {
                conn1.Open();

                using (SQLiteCommand command = conn1.CreateCommand())
                {
                    // iOrder is an INTEGER column, so stored orders 2, 10 and 3 come back as 2, 3
                    // and 10 rather than in text order.
                    command.CommandText =
                        " select * from TblPhotos " +
                        " where iPlaylistsNo = " + プレイリスト番号.ToString() +
                        " and   tRegisterDateTime = @registerDateTime"
                        + " order by iOrder; ";
                    command.Parameters.AddWithValue("@registerDateTime", 登録日付);
                    using (SQLiteDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            フォトズテーブル gg = new フォトズテーブル();
                            gg.I_TargetDB = 整数(reader, 0);
                            gg.I_PlaylistsNo = 整数(reader, 1);
                            gg.S_RegisterDateTime = 文字(reader, 2);
                            gg.I_Order = 整数(reader, 3);
                            gg.S_Path = 文字(reader, 4);
                            gg.S_ParentName = 文字(reader, 5);
                            gg.S_Name = 文字(reader, 6);
                            gg.S_Alias = 文字(reader, 7);
                            gg.S_Keyword = 文字(reader, 8);
                            gg.S_Keyword2 = 文字(reader, 9);
                            gg.S_PlayLength = 文字(reader, 10);
                            gg.R_PlayLength = 実数(reader, 11);
                            gg.S_PlayStage = 文字(reader, 12);
                            gg.R_PlayStage = 実数(reader, 13);
                            gg.I_Heart = 整数(reader, 14);
                            gg.I_ColorA = 整数(reader, 15);
                            gg.I_ColorR = 整数(reader, 16);
                            gg.I_ColorG = 整数(reader, 17);
                            gg.I_ColorB = 整数(reader, 18);
                            gg.S_PlayDateTime = 文字(reader, 19);
                            gg.I_PlayCount = 整数(reader, 20);
                            gg.I_SoundVolume = 整数(reader, 21);
                            gg.I_EQNumber = 整数(reader, 22);
                            gg.R_Reserve = 実数(reader, 23);
                            gg.R_Reserve2 = 実数(reader, 24);
                            gg.I_Reserve = 整数(reader, 25);
                            gg.I_Reserve2 = 整数(reader, 26);
                            gg.S_Reserve = 文字(reader, 27);
                            gg.S_Reserve2 = 文字(reader, 28);
                            gg.MyColor = new SolidColorBrush(System.Windows.Media.Color.FromArgb((byte)gg.I_ColorA, (byte)gg.I_ColorR, (byte)gg.I_ColorG, (byte)gg.I_ColorB));
                            gg.MyHeart = ハートの絵を返す(gg.I_Heart);

                            g.Add(gg);                            
                        }
                    }
                }
                conn1.Close();
            }


            return g;
        }

        /// <summary>
        /// Lists the played entries of one playlist, the most played first. Unlike the collection
        /// readers above, it returns null when the table is missing, so callers must check for null
        /// before iterating.
        /// </summary>
        public List<フォトズテーブル> 再生回数でフォトズの一覧を得る(int プレイリスト番号)
        {
            List<フォトズテーブル> g = new List<フォトズテーブル>();

            if (Is_table(db_file_GP, テーブル名) == false)
            {
                //テーブルが存在しない
                return null;
            }
            using (SQLiteConnection conn1 = new SQLiteConnection("Data Source=" + db_file_GP))
            {
                conn1.Open();

                using (SQLiteCommand command = conn1.CreateCommand())
                {
                    // Rows with iPlayCount 0 are left out. Ties on the count are ordered by the
                    // text of tPlayDateTime compared character by character, not by any date
                    // value.
                    command.CommandText =
                        " select * from TblPhotos " +
                        " where iPlaylistsNo = " + プレイリスト番号.ToString() +
                        " and   iPlayCount > 0"
                        + " order by iPlayCount DESC, tPlayDateTime DESC; ";
                    using (SQLiteDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            フォトズテーブル gg = new フォトズテーブル();
                            gg.I_TargetDB = 整数(reader, 0);
                            gg.I_PlaylistsNo = 整数(reader, 1);
                            gg.S_RegisterDateTime = 文字(reader, 2);
                            gg.I_Order = 整数(reader, 3);
                            gg.S_Path = 文字(reader, 4);
                            gg.S_ParentName = 文字(reader, 5);
                            gg.S_Name = 文字(reader, 6);
                            gg.S_Alias = 文字(reader, 7);
                            gg.S_Keyword = 文字(reader, 8);
                            gg.S_Keyword2 = 文字(reader, 9);
                            gg.S_PlayLength = 文字(reader, 10);
                            gg.R_PlayLength = 実数(reader, 11);
                            gg.S_PlayStage = 文字(reader, 12);
                            gg.R_PlayStage = 実数(reader, 13);
                            gg.I_Heart = 整数(reader, 14);
                            gg.I_ColorA = 整数(reader, 15);
                            gg.I_ColorR = 整数(reader, 16);
                            gg.I_ColorG = 整数(reader, 17);
                            gg.I_ColorB = 整数(reader, 18);
                            gg.S_PlayDateTime = 文字(reader, 19);
                            gg.I_PlayCount = 整数(reader, 20);
                            gg.I_SoundVolume = 整数(reader, 21);
                            gg.I_EQNumber = 整数(reader, 22);
                            gg.R_Reserve = 実数(reader, 23);
                            gg.R_Reserve2 = 実数(reader, 24);
                            gg.I_Reserve = 整数(reader, 25);
                            gg.I_Reserve2 = 整数(reader, 26);
                            gg.S_Reserve = 文字(reader, 27);
                            gg.S_Reserve2 = 文字(reader, 28);
                            gg.MyColor = new SolidColorBrush(System.Windows.Media.Color.FromArgb((byte)gg.I_ColorA, (byte)gg.I_ColorR, (byte)gg.I_ColorG, (byte)gg.I_ColorB));
                            gg.MyHeart = ハートの絵を返す(gg.I_Heart);

                            g.Add(gg);
                        }
                    }
                }
                conn1.Close();
            }


            return g;
        }


        /// <summary>
        /// Searches the aliases of one playlist for a substring. It returns null when the table is
        /// missing and an empty list when nothing matches.
        /// </summary>
        public List<フォトズテーブル> 特定の文字列フォトズの一覧を得る(int プレイリスト番号, string 特定の文字列)
        {
            List<フォトズテーブル> g = new List<フォトズテーブル>();

            if (Is_table(db_file_GP, テーブル名) == false)
            {
                //テーブルが存在しない
                return null;
            }
            using (SQLiteConnection conn1 = new SQLiteConnection("Data Source=" + db_file_GP))
            {
                conn1.Open();

                using (SQLiteCommand command = conn1.CreateCommand())
                {
                    // distinct over every column only merges rows that are identical in all 29
                    // values. Two entries that differ only in, say, iOrder both come back.
                    command.CommandText =
                        " select distinct * from TblPhotos " +
                        " where iPlaylistsNo = " + プレイリスト番号.ToString() +
                        " and   tAlias LIKE @keyword " +
                        " order by iPlayCount DESC, tPlayDateTime DESC; ";
                    // The search text is wrapped in % on both sides, so it may match anywhere in
                    // tAlias. Any % or _ typed by the user also acts as a wildcard, and SQLite's
                    // LIKE ignores case only for ASCII letters.
                    command.Parameters.AddWithValue("@keyword", "%" + 特定の文字列 + "%");
                    using (SQLiteDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            フォトズテーブル gg = new フォトズテーブル();
                            gg.I_TargetDB = 整数(reader, 0);
                            gg.I_PlaylistsNo = 整数(reader, 1);
                            gg.S_RegisterDateTime = 文字(reader, 2);
                            gg.I_Order = 整数(reader, 3);
                            gg.S_Path = 文字(reader, 4);
                            gg.S_ParentName = 文字(reader, 5);
                            gg.S_Name = 文字(reader, 6);
                            gg.S_Alias = 文字(reader, 7);
                            gg.S_Keyword = 文字(reader, 8);
                            gg.S_Keyword2 = 文字(reader, 9);
                            gg.S_PlayLength = 文字(reader, 10);
                            gg.R_PlayLength = 実数(reader, 11);
                            gg.S_PlayStage = 文字(reader, 12);
                            gg.R_PlayStage = 実数(reader, 13);
                            gg.I_Heart = 整数(reader, 14);
                            gg.I_ColorA = 整数(reader, 15);
                            gg.I_ColorR = 整数(reader, 16);
                            gg.I_ColorG = 整数(reader, 17);
                            gg.I_ColorB = 整数(reader, 18);
                            gg.S_PlayDateTime = 文字(reader, 19);
                            gg.I_PlayCount = 整数(reader, 20);
                            gg.I_SoundVolume = 整数(reader, 21);
                            gg.I_EQNumber = 整数(reader, 22);
                            gg.R_Reserve = 実数(reader, 23);
                            gg.R_Reserve2 = 実数(reader, 24);
                            gg.I_Reserve = 整数(reader, 25);
                            gg.I_Reserve2 = 整数(reader, 26);
                            gg.S_Reserve = 文字(reader, 27);
                            gg.S_Reserve2 = 文字(reader, 28);
                            gg.MyColor = new SolidColorBrush(System.Windows.Media.Color.FromArgb((byte)gg.I_ColorA, (byte)gg.I_ColorR, (byte)gg.I_ColorG, (byte)gg.I_ColorB));
                            gg.MyHeart = ハートの絵を返す(gg.I_Heart);

                            g.Add(gg);
                        }
                    }
                }
                conn1.Close();
            }

            return g;
        }

        /// <summary>
        /// Lists the entries of one playlist whose heart level is exactly 1, sorted by alias. It
        /// returns null when the table is missing.
        /// </summary>
        public List<フォトズテーブル> ハートが付いたフォトズの一覧を得る(int プレイリスト番号)
        {
            List<フォトズテーブル> g = new List<フォトズテーブル>();

            if (Is_table(db_file_GP, テーブル名) == false)
            {
                //テーブルが存在しない
                return null;
            }
            using (SQLiteConnection conn1 = new SQLiteConnection("Data Source=" + db_file_GP))
            {
                conn1.Open();

                using (SQLiteCommand command = conn1.CreateCommand())
                {
                    // Only iHeart = 1 qualifies, so entries marked -1 never appear here even
                    // though they carry a heart icon.
                    command.CommandText =
                        " select * from TblPhotos " +
                        " where iPlaylistsNo = " + プレイリスト番号.ToString() +
                        " and   iHeart = 1 "
                        + " order by tAlias ASC;";
                    using (SQLiteDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            フォトズテーブル gg = new フォトズテーブル();
                            gg.I_TargetDB = 整数(reader, 0);
                            gg.I_PlaylistsNo = 整数(reader, 1);
                            gg.S_RegisterDateTime = 文字(reader, 2);
                            gg.I_Order = 整数(reader, 3);
                            gg.S_Path = 文字(reader, 4);
                            gg.S_ParentName = 文字(reader, 5);
                            gg.S_Name = 文字(reader, 6);
                            gg.S_Alias = 文字(reader, 7);
                            gg.S_Keyword = 文字(reader, 8);
                            gg.S_Keyword2 = 文字(reader, 9);
                            gg.S_PlayLength = 文字(reader, 10);
                            gg.R_PlayLength = 実数(reader, 11);
                            gg.S_PlayStage = 文字(reader, 12);
                            gg.R_PlayStage = 実数(reader, 13);
                            gg.I_Heart = 整数(reader, 14);
                            gg.I_ColorA = 整数(reader, 15);
                            gg.I_ColorR = 整数(reader, 16);
                            gg.I_ColorG = 整数(reader, 17);
                            gg.I_ColorB = 整数(reader, 18);
                            gg.S_PlayDateTime = 文字(reader, 19);
                            gg.I_PlayCount = 整数(reader, 20);
                            gg.I_SoundVolume = 整数(reader, 21);
                            gg.I_EQNumber = 整数(reader, 22);
                            gg.R_Reserve = 実数(reader, 23);
                            gg.R_Reserve2 = 実数(reader, 24);
                            gg.I_Reserve = 整数(reader, 25);
                            gg.I_Reserve2 = 整数(reader, 26);
                            gg.S_Reserve = 文字(reader, 27);
                            gg.S_Reserve2 = 文字(reader, 28);
                            gg.MyColor = new SolidColorBrush(System.Windows.Media.Color.FromArgb((byte)gg.I_ColorA, (byte)gg.I_ColorR, (byte)gg.I_ColorG, (byte)gg.I_ColorB));
                            gg.MyHeart = ハートの絵を返す(gg.I_Heart);

                            g.Add(gg);
                        }
                    }
                }
                conn1.Close();
            }


            return g;
        }


        /// <summary>
        /// Lists the played entries of one playlist by the text of tPlayDateTime, largest first. It
        /// returns null when the table is missing.
        /// </summary>
        public List<フォトズテーブル> 再生順でフォトズの一覧を得る(int プレイリスト番号)
        {
            List<フォトズテーブル> g = new List<フォトズテーブル>();

            if (Is_table(db_file_GP, テーブル名) == false)
            {
                //テーブルが存在しない
                return null;
            }
            using (SQLiteConnection conn1 = new SQLiteConnection("Data Source=" + db_file_GP))
            {
                conn1.Open();

                using (SQLiteCommand command = conn1.CreateCommand())
                {
                    // The iPlayCount > 0 filter matches the most-played list, so both lists
                    // contain the same rows and differ only in order.
                    command.CommandText =
                        " select * from TblPhotos " +
                        " where iPlaylistsNo = " + プレイリスト番号.ToString() +
                        " and   iPlayCount > 0"
                        + " order by tPlayDateTime DESC; ";
                    using (SQLiteDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            フォトズテーブル gg = new フォトズテーブル();
                            gg.I_TargetDB = 整数(reader, 0);
                            gg.I_PlaylistsNo = 整数(reader, 1);
                            gg.S_RegisterDateTime = 文字(reader, 2);
                            gg.I_Order = 整数(reader, 3);
                            gg.S_Path = 文字(reader, 4);
                            gg.S_ParentName = 文字(reader, 5);
                            gg.S_Name = 文字(reader, 6);
                            gg.S_Alias = 文字(reader, 7);
                            gg.S_Keyword = 文字(reader, 8);
                            gg.S_Keyword2 = 文字(reader, 9);
                            gg.S_PlayLength = 文字(reader, 10);
                            gg.R_PlayLength = 実数(reader, 11);
                            gg.S_PlayStage = 文字(reader, 12);
                            gg.R_PlayStage = 実数(reader, 13);
                            gg.I_Heart = 整数(reader, 14);
                            gg.I_ColorA = 整数(reader, 15);
                            gg.I_ColorR = 整数(reader, 16);
                            gg.I_ColorG = 整数(reader, 17);
                            gg.I_ColorB = 整数(reader, 18);
                            gg.S_PlayDateTime = 文字(reader, 19);
                            gg.I_PlayCount = 整数(reader, 20);
                            gg.I_SoundVolume = 整数(reader, 21);
                            gg.I_EQNumber = 整数(reader, 22);
                            gg.R_Reserve = 実数(reader, 23);
                            gg.R_Reserve2 = 実数(reader, 24);
                            gg.I_Reserve = 整数(reader, 25);
                            gg.I_Reserve2 = 整数(reader, 26);
                            gg.S_Reserve = 文字(reader, 27);
                            gg.S_Reserve2 = 文字(reader, 28);
                            gg.MyColor = new SolidColorBrush(System.Windows.Media.Color.FromArgb((byte)gg.I_ColorA, (byte)gg.I_ColorR, (byte)gg.I_ColorG, (byte)gg.I_ColorB));
                            gg.MyHeart = ハートの絵を返す(gg.I_Heart);

                            g.Add(gg);
                        }
                    }
                }
                conn1.Close();

            }


            return g;
        }

        #endregion

        #region --- Ins Upd Del ---
        /// <summary>
        /// Inserts every element of the list inside a single transaction. Either all rows are
        /// committed together, or, if any insert throws, disposing the uncommitted transaction
        /// rolls back the ones already run.
        /// </summary>
        public void アイテムの追加(List<フォトズテーブル> データ)
        {
            using (SQLiteConnection conn1 = new SQLiteConnection("Data Source=" + db_file_GP))
            {
                conn1.Open();

                using (SQLiteTransaction myTransaction = conn1.BeginTransaction())
                {
                    foreach (フォトズテーブル ww in データ)
                    {

                        using (SQLiteCommand command = conn1.CreateCommand())
                        {
                            // Values are spliced into the SQL by the DB…カンマ helpers rather than
                            // bound as parameters. The 29 values must stay in the same order as
                            // the column list, which in turn matches the create table order.
                            command.CommandText =
                                @"insert into TblPhotos(iTargetDB,iPlaylistsNo,tRegisterDateTime,iOrder,tPath,tParentName,tName,tAlias,tKeyword,tKeyword2,tPlayLength,rPlayLength,tPlayStage,rPlayStage,iHeart,iColorA,iColorR,iColorG,iColorB,tPlayDateTime,iPlayCount,iSoundVolume,iEQNumber,rReserve,rReserve2,iReserve,iReserve2,tReserve,tReserve2) values(" +
                                DB整数カンマ(ww.I_TargetDB) +
                                DB整数カンマ(ww.I_PlaylistsNo) +
                                DB文字カンマ(ww.S_RegisterDateTime) +
                                DB整数カンマ(ww.I_Order) +
                                DB文字カンマ(ww.S_Path) +
                                DB文字カンマ(ww.S_ParentName) +
                                DB文字カンマ(ww.S_Name) +
                                DB文字カンマ(ww.S_Alias) +
                                DB文字カンマ(ww.S_Keyword) +
                                DB文字カンマ(ww.S_Keyword2) +
                                DB文字カンマ(ww.S_PlayLength) +
                                DB実数カンマ(ww.R_PlayLength) +
                                DB文字カンマ(ww.S_PlayStage) +
                                DB実数カンマ(ww.R_PlayStage) +
                                DB整数カンマ(ww.I_Heart) +
                                DB整数カンマ(ww.I_ColorA) +
                                DB整数カンマ(ww.I_ColorR) +
                                DB整数カンマ(ww.I_ColorG) +
                                DB整数カンマ(ww.I_ColorB) +
                                DB文字カンマ(ww.S_PlayDateTime) +
                                DB整数カンマ(ww.I_PlayCount) +
                                DB整数カンマ(ww.I_SoundVolume) +
                                DB整数カンマ(ww.I_EQNumber) +
                                DB実数カンマ(ww.R_Reserve) +
                                DB実数カンマ(ww.R_Reserve2) +
                                DB整数カンマ(ww.I_Reserve) +
                                DB整数カンマ(ww.I_Reserve2) +
                                DB文字カンマ(ww.S_Reserve) +
                                DB文字だけさ(ww.S_Reserve2) +
                                ");";
                            // Each element gets its own command object, but all of them run on the
                            // one connection and transaction opened above.
                            command.ExecuteNonQuery();
                        }
                    }

                    // Nothing becomes visible to other connections until this Commit. An empty
                    // list commits an empty transaction and changes nothing.
                    myTransaction.Commit();
                }
                conn1.Close();
            }
        }

        public void フォトズテーブルの全削除(int プレイリスト番号)
        {
            // Deletes every row carrying this playlist number, whatever its path or registration
            // text.
            using (SQLiteConnection conn1 = new SQLiteConnection("Data Source=" + db_file_GP))
            {
                conn1.Open();

                using (SQLiteTransaction myTransaction = conn1.BeginTransaction())
                {
                    using (SQLiteCommand command = conn1.CreateCommand())
                    {
                        // The number is inlined as digits. A playlist number that matches no rows
                        // simply deletes nothing.
                        command.CommandText =
                            "delete from TblPhotos" +
                            " where iPlaylistsNo = " + プレイリスト番号.ToString() + ";";
                        command.ExecuteNonQuery();
                    }
                    myTransaction.Commit();
                }
                conn1.Close();
            }
        }

        public void アイテムの削除(int プレイリスト番号, string フルパス)
        {
            // Removes the entries of one playlist with this exact path. If the same path was added
            // twice, both rows go.
            using (SQLiteConnection conn1 = new SQLiteConnection("Data Source=" + db_file_GP))
            {
                conn1.Open();

                using (SQLiteTransaction myTransaction = conn1.BeginTransaction())
                {
                    using (SQLiteCommand command = conn1.CreateCommand())
                    {
                        // Rows with the same path in other playlists are kept, unlike ハートの書き換え,
                        // which works across all playlists.
                        command.CommandText =
                            "delete from TblPhotos " +
                            " where   iPlaylistsNo = " + プレイリスト番号.ToString() +
                            " and   tPath = @path;";
                        command.Parameters.AddWithValue("@path", フルパス);
                        command.ExecuteNonQuery();
                    }
                    myTransaction.Commit();
                }
                conn1.Close();
            }
        }

        public void アイテムの削除(フォトズテーブル 再生項目)
        {
            // Identifies the row by playlist number, iOrder and registration text together. This
            // method ignores the path completely, so the item's I_Order must still match the
            // stored one.
            using (SQLiteConnection conn1 = new SQLiteConnection("Data Source=" + db_file_GP))
            {
                conn1.Open();

                using (SQLiteTransaction myTransaction = conn1.BeginTransaction())
                {
                    using (SQLiteCommand command = conn1.CreateCommand())
                    {
                        // If two rows share all three values, both are deleted, since the table
                        // has no key that would separate them.
                        command.CommandText =
                            "delete from TblPhotos " +
                            " where   iPlaylistsNo = " + 再生項目.I_PlaylistsNo.ToString() +
                            " and   iOrder = " + 再生項目.I_Order.ToString() +
                            " and   tRegisterDateTime = @registerDateTime;";
                        command.Parameters.AddWithValue("@registerDateTime", 再生項目.S_RegisterDateTime);

                        command.ExecuteNonQuery();
                    }
                    myTransaction.Commit();
                }
                conn1.Close();
            }
        }

        public void フォトズテーブルのごみ掃除(int プレイリスト番号, string 登録日時)
        {
            // Clears a whole registration group within one playlist, meaning every row whose
            // tRegisterDateTime equals the given text exactly.
            using (SQLiteConnection conn1 = new SQLiteConnection("Data Source=" + db_file_GP))
            {
                conn1.Open();

                using (SQLiteTransaction myTransaction = conn1.BeginTransaction())
                {
                    using (SQLiteCommand command = conn1.CreateCommand())
                    {
                        command.CommandText =
                            "delete from TblPhotos " +
                            " where   iPlaylistsNo = " + プレイリスト番号.ToString() +
                            " and   tRegisterDateTime = @registerDateTime;";
                        command.Parameters.AddWithValue("@registerDateTime", 登録日時);

                        command.ExecuteNonQuery();
                    }
                    myTransaction.Commit();
                }
                conn1.Close();
            }
        }


        #endregion

        /// <summary>
        /// Turns a colour name into an opaque WPF colour; "Red", for example, gives A 255, R 255, G
        /// 0, B 0. An unmatched name, including one in different casing such as "red", leaves the
        /// zero-initialised colour, which is fully transparent black because A stays 0.
        /// </summary>
        private static System.Windows.Media.Color ColorFromConsoleColor(string vcct)
        {
            System.Windows.Media.Color cls;
            // Every field of a freshly constructed Color starts at 0, which is why the default
            // branch can just break.
            cls = new System.Windows.Media.Color();
            switch (vcct)
            {
                case "Black":
                    cls.A = 255;
                    cls.R = 0;
                    cls.G = 0;
                    cls.B = 0;
                    break;
                case "Blue":
                    cls.A = 255;
                    cls.R = 0;
                    cls.G = 0;
                    cls.B = 255;
                    break;
                case "Cyan":
                    cls.A = 255;
                    cls.R = 0;
                    cls.G = 255;
                    cls.B = 255;
                    break;
                case "DarkBlue":
                    cls.A = 255;
                    cls.R = 0;
                    cls.G = 0;
                    cls.B = 139;
                    break;
                case "DarkCyan":
                    cls.A = 255;
                    cls.R = 0;
                    cls.G = 139;
                    cls.B = 139;
                    break;
                // DarkGray gets 169 for each channel and Gray gets 128, so here DarkGray is the
                // lighter of the two.
                case "DarkGray":
                    cls.A = 255;
                    cls.R = 169;
                    cls.G = 169;
                    cls.B = 169;
                    break;
                case "DarkGreen":
                    cls.A = 255;
                    cls.R = 0;
                    cls.G = 128;
                    cls.B = 0;
                    break;
                case "DarkMagenta":
                    cls.A = 255;
                    cls.R = 139;
                    cls.G = 0;
                    cls.B = 139;
                    break;
                case "DarkRed":
                    cls.A = 255;
                    cls.R = 139;
                    cls.G = 0;
                    cls.B = 0;
                    break;
                case "DarkYellow":
                    cls.A = 255;
                    cls.R = 139;
                    cls.G = 139;
                    cls.B = 0;
                    break;
                case "Gray":
                    cls.A = 255;
                    cls.R = 128;
                    cls.G = 128;
                    cls.B = 128;
                    break;
                case "Green":
                    cls.A = 255;
                    cls.R = 0;
                    cls.G = 255;
                    cls.B = 0;
                    break;
                case "Magenta":
                    cls.A = 255;
                    cls.R = 255;
                    cls.G = 0;
                    cls.B = 255;
                    break;
                case "Red":
                    cls.A = 255;
                    cls.R = 255;
                    cls.G = 0;
                    cls.B = 0;
                    break;
                case "White":
                    cls.A = 255;
                    cls.R = 255;
                    cls.G = 255;
                    cls.B = 255;
                    break;
                case "Yellow":
                    cls.A = 255;
                    cls.R = 255;
                    cls.G = 255;
                    cls.B = 0;
                    break;
                default:
                    break;
            }

            return cls;
        }

        //写真
        public static explicit operator フォトズテーブル(Photo v)
        {
            // Converts a Photo into an unsaved instance. The photo's name goes into
            // S_RegisterDateTime, so that field groups entries by list rather than holding a time,
            // and MyColor reuses the photo's own brush object.
            BitmapImage hh = ハートの絵を返す(v.I_Heart);

            フォトズテーブル t = new フォトズテーブル
            {
                S_Path = v.Url,
                S_RegisterDateTime = v.P_Name,
                MyColor = v.Color,
                MyHeart = hh,
                I_Heart = v.I_Heart,
                S_Alias = v.Title
            };

            return t;
        }


        public static explicit operator フォトズテーブル(マイプレイリスト v)
        {
            //色の取得
            System.Windows.Media.Color sColor = ColorFromConsoleColor(v.色.ToString());

            // The heart icon comes from the same mapping used for database rows, so -1 shows the
            // black heart.
            BitmapImage hh = ハートの絵を返す(v.ハート);

            // Both S_Name and S_Alias take the file name from the path, for example pic.jpg from
            // dir\pic.jpg. The folder ID and folder name fill S_RegisterDateTime and S_ParentName.
            フォトズテーブル p =
            new フォトズテーブル
            {
                S_RegisterDateTime = v.マイフォルダID,
                S_ParentName = v.マイフォルダName,
                S_Path = v.ファイルパス,
                S_Name = Path.GetFileName(v.ファイルパス),
                S_Alias = Path.GetFileName(v.ファイルパス),
                MyColor = new SolidColorBrush(sColor),
                I_Order = v.順番,
                MyHeart = hh,
                I_Heart = v.ハート,
                S_PlayDateTime = v.再生時間
            };

            return p;
        }
        public static explicit operator フォトズテーブル(キーワードプレイリスト v)
        {
            // Entries from a keyword list get opaque black in both the brush and the four colour
            // integers, so inserting one stores a colour that reads back the same.
            フォトズテーブル p = new フォトズテーブル
            {
                S_RegisterDateTime = v.キーワードフォルダ,
                S_Path = v.ファイルパス,
                S_Alias = Path.GetFileName(v.ファイルパス),
                I_ColorA = 255,
                I_ColorR = 0,
                I_ColorG = 0,
                I_ColorB = 0,
                MyColor =
                new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 0, 0, 0))
            };

            return p;
        }


        public static explicit operator フォトズテーブル(一行の要素 v)
        {
            // Copies the file name, path, length, memo and favourite level. The cast requires
            // v.ハート to hold a BitmapImage or null, and the colour is set to opaque black in both
            // forms.
            フォトズテーブル p = new フォトズテーブル
            {
                S_Name = v.FileName,
                S_Alias = v.FileName,
                S_Path = v.FilePath,
                R_PlayLength = v.再生時間,
                S_PlayLength = v.再生時間時間表記文字,
                S_Keyword = v.メモ,
                I_Heart = v.お気に入り度,
                MyHeart = (BitmapImage)v.ハート,
                I_ColorA = 255,
                I_ColorR = 0,
                I_ColorG = 0,
                I_ColorB = 0,
                MyColor = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 0, 0, 0))
            };
            return p;
        }

        private void フォトズアイテムの追加(List<cls_Basic> データ)
        {
            // Inserts each item through the single-item アイテムの追加, so every element opens its own
            // connection and commits its own transaction. A failure part-way leaves the earlier
            // rows saved.
            foreach (cls_Basic B in データ)
            {
                フォトズテーブル a = new フォトズテーブル();
                a.S_Path = B.絶対パス;
                a.S_RegisterDateTime = B.リスト名;
                a.S_Alias = B.サムネイル名;
                // Only the A, R, G and B bytes of 表示色 are copied. MyColor is left unset, which
                // does not affect the stored row because inserts write only the integer colour
                // fields.
                a.I_ColorA = B.表示色.A;
                a.I_ColorR = B.表示色.R;
                a.I_ColorG = B.表示色.G;
                a.I_ColorB = B.表示色.B;
                a.I_Heart = B.ハート;
                a.I_Order = B.順番;

                フォトズテーブル p = new フォトズテーブル();
                // Any instance can perform the insert, because the method uses only the shared
                // file path and the object passed in.
                p.アイテムの追加(a);

            }
        }

        //連続して登録を行う場合
        public void アイテムの追加(フォトズテーブル q)
        {
            // Inserts one row in its own transaction, building the same 29-value statement as the
            // list overload.
            using (SQLiteConnection conn1 = new SQLiteConnection("Data Source=" + db_file_GP))
            {
                conn1.Open();

                using (SQLiteTransaction myTransaction = conn1.BeginTransaction())
                {
                        using (SQLiteCommand command = conn1.CreateCommand())
                        {
                            command.CommandText =
                                @"insert into TblPhotos(iTargetDB,iPlaylistsNo,tRegisterDateTime,iOrder,tPath,tParentName,tName,tAlias,tKeyword,tKeyword2,tPlayLength,rPlayLength,tPlayStage,rPlayStage,iHeart,iColorA,iColorR,iColorG,iColorB,tPlayDateTime,iPlayCount,iSoundVolume,iEQNumber,rReserve,rReserve2,iReserve,iReserve2,tReserve,tReserve2) values(" +
                                DB整数カンマ(q.I_TargetDB) +
                                DB整数カンマ(q.I_PlaylistsNo) +
                                DB文字カンマ(q.S_RegisterDateTime) +
                                DB整数カンマ(q.I_Order) +
                                DB文字カンマ(q.S_Path) +
                                DB文字カンマ(q.S_ParentName) +
                                DB文字カンマ(q.S_Name) +
                                DB文字カンマ(q.S_Alias) +
                                DB文字カンマ(q.S_Keyword) +
                                DB文字カンマ(q.S_Keyword2) +
                                DB文字カンマ(q.S_PlayLength) +
                                DB実数カンマ(q.R_PlayLength) +
                                DB文字カンマ(q.S_PlayStage) +
                                DB実数カンマ(q.R_PlayStage) +
                                DB整数カンマ(q.I_Heart) +
                                DB整数カンマ(q.I_ColorA) +
                                DB整数カンマ(q.I_ColorR) +
                                DB整数カンマ(q.I_ColorG) +
                                DB整数カンマ(q.I_ColorB) +
                                DB文字カンマ(q.S_PlayDateTime) +
                                DB整数カンマ(q.I_PlayCount) +
                                DB整数カンマ(q.I_SoundVolume) +
                                DB整数カンマ(q.I_EQNumber) +
                                DB実数カンマ(q.R_Reserve) +
                                DB実数カンマ(q.R_Reserve2) +
                                DB整数カンマ(q.I_Reserve) +
                                DB整数カンマ(q.I_Reserve2) +
                                DB文字カンマ(q.S_Reserve) +
                                DB文字だけさ(q.S_Reserve2) +
                                ");";
                            // The statement inserts exactly one row, so a failure here rolls back
                            // only this item.
                            command.ExecuteNonQuery();
                        }

                    myTransaction.Commit();
                }
                conn1.Close();
            }
        }

        public void アイテムのごみ掃除(string h_プレイリスト名)
        {
            // Deletes every row whose registration text equals the given name, across all playlist
            // numbers. It is wider than フォトズテーブルのごみ掃除, which also filters by playlist.
            using (SQLiteConnection conn1 = new SQLiteConnection("Data Source=" + db_file_GP))
            {
                conn1.Open();

                using (SQLiteTransaction myTransaction = conn1.BeginTransaction())
                {
                    using (SQLiteCommand command = conn1.CreateCommand())
                    {
                        command.CommandText =
                            "delete from TblPhotos where " +
                            " tRegisterDateTime = @registerDateTime;";
                        command.Parameters.AddWithValue("@registerDateTime", h_プレイリスト名);

                        command.ExecuteNonQuery();
                    }
                    myTransaction.Commit();
                }
                conn1.Close();
            }
        }


        //左サイドける部分
        public List<フォトズテーブル> プレイリスト名からフォトズの一覧を得る(string h_プレイリスト名)
        {
            // Reads the rows of one registration group in iOrder order and rebuilds them with most
            // fields reset. It runs the query directly, without the Is_table check used by the
            // other readers.
            List<フォトズテーブル> g = new List<フォトズテーブル>();
            using (SQLiteConnection conn1 = new SQLiteConnection("Data Source=" + db_file_GP))
            {
                conn1.Open();

                using (SQLiteCommand command = conn1.CreateCommand())
                {
                    command.CommandText =
                        " select * from TblPhotos" +
                        " where tRegisterDateTime = @registerDateTime" +
                        " order by iOrder ;";
                    command.Parameters.AddWithValue("@registerDateTime", h_プレイリスト名);

                    using (SQLiteDataReader reader = command.ExecuteReader())
                    {
                        // p is the position in this result, so stored iOrder values 5, 9 and 12
                        // come back as 0, 1 and 2.
                        int p = 0;
                        // The colour columns go through byte.Parse here, which throws for values
                        // outside 0 to 255, whereas the other readers cast and wrap them.
                        while (reader.Read())
                        {

                            //色の取得
                            System.Windows.Media.Color sColor = System.Windows.Media.Color.FromArgb(byte.Parse(reader[15].ToString()), byte.Parse(reader[16].ToString()), byte.Parse(reader[17].ToString()), byte.Parse(reader[18].ToString()));

                            //ハートの絵を得る
                            int i_heart = int.Parse(reader[14].ToString());
                            // The icon is taken from the parsed heart level, so it agrees with the
                            // I_Heart set just below.
                            BitmapImage red = ハートの絵を返す(i_heart);

                            //作り
                            フォトズテーブル pts_teburu = new フォトズテーブル
                            {
                                I_TargetDB = 0,
                                I_PlaylistsNo = 0,
                                S_RegisterDateTime = reader[2].ToString(),
                                I_Order = p++,//追加するたびに１ずつ増加                       
                                S_Path = reader[4].ToString(),
                                S_ParentName = "",
                                S_Name = "",
                                S_Alias = reader[7].ToString(),
                                S_Keyword = "",
                                S_Keyword2 = "",
                                S_PlayLength = "",
                                R_PlayLength = 0.0,
                                S_PlayStage = "",
                                R_PlayStage = 0.0,
                                I_Heart = i_heart,
                                I_ColorA = byte.Parse(reader[15].ToString()),
                                I_ColorR = byte.Parse(reader[16].ToString()),
                                I_ColorG = byte.Parse(reader[17].ToString()),
                                I_ColorB = byte.Parse(reader[18].ToString()),
                                S_PlayDateTime = "",
                                I_PlayCount = 0,
                                I_SoundVolume = 0,
                                I_EQNumber = 0,
                                R_Reserve = 0.0,
                                R_Reserve2 = 0.0,
                                I_Reserve = 0,
                                I_Reserve2 = 0,
                                S_Reserve = "",
                                S_Reserve2 = "",
                                MyColor = new SolidColorBrush(sColor),
                                MyHeart = red
                            };
                            // Only the registration text, path, alias, heart level and colour come
                            // from the row. The target, playlist number, play data and reserves
                            // are all set to zero or empty.
                            g.Add(pts_teburu);
                        }
                    }
                }

                conn1.Close();
            }
            return g;
        }


        //お気に入りのランク一周まわす
        public void ハートを付ける外す(フォトズテーブル 再生項目)
        {
            // Toggles the favourite mark: 0 becomes 1, while 1 and -1 both become 0. Any other
            // value has no case and stays unchanged, though it is still written back.
            switch (再生項目.I_Heart)
            {
                case 0:
                    再生項目.I_Heart = 1;
                    break;
                case 1:
                    再生項目.I_Heart = 0;
                    break;
                case -1:
                    再生項目.I_Heart = 0;
                    break;
            }

            // The icon is refreshed on the same object before the database write, so the displayed
            // item changes even if the update later fails.
            BitmapImage hh = ハートの絵を返す(再生項目.I_Heart);
            再生項目.MyHeart = hh;
            // Playlist number 0 is passed, so only rows with iPlaylistsNo 0 and this path get the
            // new level.
            アイテムのハートの更新(0, 再生項目);
        }




        public static explicit operator フォトズテーブル(ファイル v)
        {
            // Entries from a ファイル carry the path, alias and heart level, with opaque black in both
            // the brush and the four colour integers.
            フォトズテーブル ggg = new フォトズテーブル
            {
                S_Path = v.パス,
                S_Alias = v.エイリアス,
                MyColor = new SolidColorBrush(Colors.Black),
                I_ColorA = 255,
                I_ColorR = 0,
                I_ColorG = 0,
                I_ColorB = 0,

                I_Heart = v.ハート,

                MyHeart = ハートの絵を返す(v.ハート)
            };

            return ggg;
        }

        public void アイテムのハートの更新(int プレイリスト番号, フォトズテーブル pts)
        {
            // With no table there is nothing to update, so the method returns without opening
            // another connection.
            if (Is_table(db_file_GP, テーブル名) == false)
            {
                return;//テーブルが存在しない
            }

            using (SQLiteConnection conn1 = new SQLiteConnection("Data Source=" + db_file_GP))
            {
                conn1.Open();

                using (SQLiteTransaction myTransaction = conn1.BeginTransaction())
                {
                    using (SQLiteCommand command = conn1.CreateCommand())
                    {
                        // Sets iHeart on rows that match both the playlist number and the path.
                        // Rows with the same path in other playlists keep their level.
                        command.CommandText =
                           " update TblPhotos set " +
                            " iHeart = " + pts.I_Heart.ToString() +
                            " where " +
                            " iPlaylistsNo = " + プレイリスト番号.ToString() +
                            " and   tPath = @path;";
                        command.Parameters.AddWithValue("@path", pts.S_Path);

                        command.ExecuteNonQuery();
                    }
                    myTransaction.Commit();
                }
                conn1.Close();
            }
        }


        //再生情報テーブル
        public static explicit operator フォトズテーブル(再生情報テーブル v)
        {
            // Keeps only the path, the file name as the alias and a black brush. The four colour
            // integers are not set here.
            return new フォトズテーブル
            {
                S_Path = v.S_Path,
                S_Alias = Path.GetFileName(v.S_Path),
                MyColor =
                    new SolidColorBrush(Colors.Black)
            };
        }

        public static explicit operator フォトズテーブル(string v)
        {
            // Lets a bare path be cast to an entry. A null string gives null for both S_Path and
            // S_Alias, because Path.GetFileName returns null for null.
            return new フォトズテーブル
            {
                S_Path = v,
                S_Alias = Path.GetFileName(v),
                MyColor =
                    new SolidColorBrush(Colors.Black)
            };
        }

        /// <summary>
        /// Builds an UPDATE statement for one row by rowid with the timestamp as a quoted literal.
        /// Single quotes are doubled, so O'B becomes 'O''B', and null becomes the empty literal ''.
        /// </summary>
        string 更新クエリ(int int行番号, string str登録日時)
        {
            return " update TblPhotos set tRegisterDateTime" + " = '" + str登録日時?.Replace("'", "''") + "'" + " where rowid " + " = " + int行番号.ToString();
        }



        /// <summary>
        /// Returns all rows sorted so that the largest registration text comes first. It returns
        /// null when the table is missing.
        /// </summary>
        public ObservableCollection<フォトズテーブル> 最近追加された曲の取得()
        {
            ObservableCollection<フォトズテーブル> g = new ObservableCollection<フォトズテーブル>();

            if (Is_table(db_file_GP, テーブル名) == false)
            {
                //テーブルが存在しない
                return null;
            }
            using (SQLiteConnection conn1 = new SQLiteConnection("Data Source=" + db_file_GP))
            {
                conn1.Open();

                using (SQLiteCommand command = conn1.CreateCommand())
                {
                    // The sort compares text, so it only matches time order once every value is in
                    // the same form, which is what 登録日時の表現を統一する produces.
                    command.CommandText =
                        " select * from TblPhotos " +
                        " order by tRegisterDateTime DESC; ";

                    using (SQLiteDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            フォトズテーブル gg = new フォトズテーブル();
                            gg.I_TargetDB = 整数(reader, 0);
                            gg.I_PlaylistsNo = 整数(reader, 1);
                            gg.S_RegisterDateTime = 文字(reader, 2);
                            gg.I_Order = 整数(reader, 3);
                            gg.S_Path = 文字(reader, 4);
                            gg.S_ParentName = 文字(reader, 5);
                            gg.S_Name = 文字(reader, 6);
                            gg.S_Alias = 文字(reader, 7);
                            gg.S_Keyword = 文字(reader, 8);
                            gg.S_Keyword2 = 文字(reader, 9);
                            gg.S_PlayLength = 文字(reader, 10);
                            gg.R_PlayLength = 実数(reader, 11);
                            gg.S_PlayStage = 文字(reader, 12);
                            gg.R_PlayStage = 実数(reader, 13);
                            gg.I_Heart = 整数(reader, 14);
                            gg.I_ColorA = 整数(reader, 15);
                            gg.I_ColorR = 整数(reader, 16);
                            gg.I_ColorG = 整数(reader, 17);
                            gg.I_ColorB = 整数(reader, 18);
                            gg.S_PlayDateTime = 文字(reader, 19);
                            gg.I_PlayCount = 整数(reader, 20);
                            gg.I_SoundVolume = 整数(reader, 21);
                            gg.I_EQNumber = 整数(reader, 22);
                            gg.R_Reserve = 実数(reader, 23);
                            gg.R_Reserve2 = 実数(reader, 24);
                            gg.I_Reserve = 整数(reader, 25);
                            gg.I_Reserve2 = 整数(reader, 26);
                            gg.S_Reserve = 文字(reader, 27);
                            gg.S_Reserve2 = 文字(reader, 28);
                            gg.MyColor = new SolidColorBrush(System.Windows.Media.Color.FromArgb((byte)gg.I_ColorA, (byte)gg.I_ColorR, (byte)gg.I_ColorG, (byte)gg.I_ColorB));
                            gg.MyHeart = ハートの絵を返す(gg.I_Heart);

                            g.Add(gg);
                        }
                    }
                }
                conn1.Close();
            }


            return g;
        }



        public void 登録日時の表現を統一する()
        {
            //登録日時が新しいリスト順に並び替え、登録日時の書式が新旧入り交じっていて登録日時順にできない事態に。
            //新旧両方の書式を最初の数文字で判断し登録日時の書式を統一するツール。
            //資料
            //古い書式:strを付けて"strYYYYMMDDhhmmss.fff"未満
            //新しい書式:"YYYY/MM/DD hh/mm/ss.fff"
            List<登録日時> r登録日時情報 = new List<登録日時>();

            // With no table there is nothing to rewrite, so the method returns before opening a
            // connection.
            if (Is_table(db_file_GP, テーブル名) == false)
            {
                //テーブルが存在しない
                return;
            }
            using (SQLiteConnection conn1 = new SQLiteConnection("Data Source=" + db_file_GP))
            {
                conn1.Open();

                using (SQLiteCommand command = conn1.CreateCommand())
                {
                    // Only rowid and the timestamp are read. All rewrites are collected first and
                    // written afterwards through a second connection, so no update runs while this
                    // reader is still open.
                    command.CommandText =
                        " select rowid,tRegisterDateTime from TblPhotos;";

                    using (SQLiteDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            フォトズテーブル gg = new フォトズテーブル();

                            // rowid is SQLite's hidden row number, which is why the table needs no
                            // key column of its own for this update.
                            int int行番号 = 整数(reader, 0);
                            string str登録日時 = 文字(reader, 1);

                            //古い書式 3文字目がstr
                            if (str登録日時.StartsWith("str"))
                            {
                                // Reads the year from characters 3 to 6, month 7 to 8, day 9 to
                                // 10, hour 12 to 13, minute 14 to 15 and second 16 to 17. The
                                // rest, from index 19, is parsed as an integer and padded to three
                                // digits, so 7 becomes 007 and sorts before 123. A shorter or
                                // non-numeric value throws before any row is updated.
                                str登録日時 = str登録日時.Substring(3, 4) + "-" + str登録日時.Substring(7, 2) + "-" + str登録日時.Substring(9, 2) +
                                " " + str登録日時.Substring(12, 2) + ":" + str登録日時.Substring(14, 2) + ":" + str登録日時.Substring(16, 2) + "." + string.Format("{0:000}", int.Parse(str登録日時.Substring(19)));
                                // The rewritten value has '-' at index 4, so the new-format check
                                // that follows no longer matches it and each row is queued at most
                                // once.
                                r登録日時情報.Add(new 登録日時 { int行番号 = int行番号, str登録日時 = str登録日時 });
                            }

                            //新しい書式 5文字目が/
                            if (str登録日時.Length > 4 && str登録日時.Substring(4, 1) == "/")
                            {
                                // Takes the year from characters 0 to 3, month 5 to 6, day 8 to 9,
                                // hour 11 to 12, minute 14 to 15 and second 17 to 18, and pads the
                                // integer from index 20 on to three digits. Values already using
                                // '-' match neither branch and are left untouched.
                                str登録日時 = str登録日時.Substring(0, 4) + "-" + str登録日時.Substring(5, 2) + "-" + str登録日時.Substring(8, 2) +
                                " " + str登録日時.Substring(11, 2) + ":" + str登録日時.Substring(14, 2) + ":" + str登録日時.Substring(17, 2) + "." + string.Format("{0:000}", int.Parse(str登録日時.Substring(20)));
                                r登録日時情報.Add(new 登録日時 { int行番号 = int行番号, str登録日時 = str登録日時 });
                            }
                        }
                    }
                }
                conn1.Close();
            }

            using (SQLiteConnection conn1 = new SQLiteConnection("Data Source=" + db_file_GP))
            {
                conn1.Open();

                // Every queued rewrite shares one transaction, so either all rows get the new form
                // or, if one update throws, none do.
                using (SQLiteTransaction myTransaction = conn1.BeginTransaction())
                {
                    foreach (登録日時 wwp in r登録日時情報)
                    {
                        using (SQLiteCommand command = conn1.CreateCommand())
                        {
                            // Each row is addressed by the rowid read earlier, so the update works
                            // even where several rows share the same old timestamp text.
                            command.CommandText = this.更新クエリ(wwp.int行番号, wwp.str登録日時);

                            command.ExecuteNonQuery();
                        }
                    }

                    myTransaction.Commit();
                }
                conn1.Close();
            }
        }
        #endregion
    }
}

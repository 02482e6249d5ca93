/*
 * Persists playlists and their items in one SQLite file, kept in a T_BGV folder under the user's
 * roaming application data. Two tables share one column layout. The playlists table is created by
 * the constructor, while the items table exists only after フォトズテーブルの作成 has run. Every method opens
 * and disposes its own connection, so callers need no ordering beyond table creation. Reads
 * rebuild WPF brushes and heart images from the stored ARGB integers and heart value. Writes
 * insert cls_Basic rows or delete rows inside transactions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Data.SQLite;
using System.IO;

namespace VideoBar.Models
{
    public class DB
    {
        private const string db_BGV = @"T_BGV";
        /// <summary>
        /// The folder is ApplicationData plus \T_BGV, and the file inside it is T_BGV.db. Both
        /// paths are fixed when the instance is built.
        /// </summary>
        private string db_folder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\" + db_BGV;
        private string db_file = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\" + db_BGV + @"\" + db_BGV + ".db";

        // テーブル名
        string playlists_table = "playlists_data";
        /// <summary>
        /// Both table names are concatenated straight into SQL text, so they must stay plain
        /// identifiers.
        /// </summary>
        string items_table = "items_data";

        /// <summary>
        /// Building a DB creates the folder and the playlists table when they are missing, so a new
        /// instance can read playlists at once. Items still need フォトズテーブルの作成.
        /// </summary>
        public DB()
        {
            プレイリスツテーブルの作成();
        }
        /// <summary>
        /// Maps the stored heart value to an image: -1 gives the black heart, 1 the red heart, and
        /// 0 or any other value the transparent icon.
        /// </summary>
        BitmapImage ハートの絵を返す(int iHeart)
        {
            BitmapImage bmpHeart;
            switch (iHeart)
            {
                case -1:
                    bmpHeart = new BitmapImage(new Uri("pack://application:,,,/Images/black_heart.png"));
                    break;
                case 0:
                    bmpHeart = new BitmapImage(new Uri("pack://application:,,,/Images/透明.ico"));
                    break;
                case 1:
                    bmpHeart = new BitmapImage(new Uri("pack://application:,,,/Images/red_heart.png"));
                    break;
                default:
                    bmpHeart = new BitmapImage(new Uri("pack://application:,,,/Images/透明.ico"));
                    break;
            }
            // Freezing makes the bitmap read-only, so the same image can be used from threads
            // other than the one that created it.
            bmpHeart.Freeze();
            return bmpHeart;
        }

        /// <summary>
        /// Creates the playlists table once. Repeated calls are harmless, because the existence
        /// check returns before the create statement.
        /// </summary>
        public void プレイリスツテーブルの作成()
        {

            // データベースファイルフォルダが存在しない場合新しく作成する
            Directory.CreateDirectory(db_folder);

            using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + db_file))
            using (SQLiteCommand cmd = connection.CreateCommand())
            {
                // Is_table opens a second connection to the same file while this one is open. This
                // connection is used only when the table is absent.
                connection.Open();

                // 既にある場合は作成しない
                if (Is_table(db_file, playlists_table))
                {
                    connection.Close();
                    return;
                }

                // playlists_table テーブル作成
                cmd.CommandText = "create table " + playlists_table + " (id INTEGER PRIMARY KEY AUTOINCREMENT,t_P_Name TEXT,t_A_Path TEXT,t_T_Name TEXT,i_A INTEGER,i_R INTEGER,i_G INTEGER,i_B INTEGER,i_Heart INTEGER,i_Order INTEGER)";
                cmd.ExecuteNonQuery();

                connection.Close();
            }
        }

        /// <summary>
        /// Uses the same steps and schema as the playlists table, applied to the items table. This
        /// is the only place that table is created.
        /// </summary>
        public void フォトズテーブルの作成()
        {

            // データベースファイルフォルダが存在しない場合新しく作成する
            Directory.CreateDirectory(db_folder);

            using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + db_file))
            using (SQLiteCommand cmd = connection.CreateCommand())
            {
                connection.Open();

                // 既にある場合は作成しない
                if (Is_table(db_file, items_table))
                {
                    connection.Close();
                    return;
                }

                // items_table テーブル作成
                cmd.CommandText = "create table " + items_table + " (id INTEGER PRIMARY KEY AUTOINCREMENT,t_P_Name TEXT,t_A_Path TEXT,t_T_Name TEXT,i_A INTEGER,i_R INTEGER,i_G INTEGER,i_B INTEGER,i_Heart INTEGER,i_Order INTEGER)";
                cmd.ExecuteNonQuery();

                connection.Close();
            }
        }

        // T_BGVの中の該当テーブルがあるかどうか調べる
        private bool Is_table(string db_file, string db_table)
        {
            // Asks sqlite_master how many tables carry the given name. A count of 0 means absent
            // and anything else means present.
            bool answer;

            using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + db_file))
            {
                connection.Open();
                using (SQLiteCommand cmd = connection.CreateCommand())
                {
                    cmd.CommandText = "select count(*) from sqlite_master where type='table' and name=@name;";
                    cmd.Parameters.AddWithValue("@name", db_table);
                    using (SQLiteDataReader reader = cmd.ExecuteReader())
                    {
                        reader.Read();

                        // The count is read through the column name count(*), which is the name
                        // SQLite gives the unaliased expression.
                        if (Convert.ToInt32(reader["count(*)"].ToString()) == 0)
                            answer = false;
                        else
                            answer = true;
                    }
                }
                connection.Close();
            }
            return answer;
        }

        //テーブルをプレイリストに変換
        public List<Playlist> プレイリストの一覧を得る()
        {
            // Returns null when the playlists table is missing, but an empty list when it exists
            // with no rows, so callers must handle both.
            var t_Playlists = new List<Playlist>();
            if (Is_table(db_file, playlists_table) == false)
                return null;
            using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + db_file))
            {
                connection.Open();
                using (SQLiteCommand cmd = connection.CreateCommand())
                {
                    //全て読むんですから、where句を書かない
                    cmd.CommandText = " select t_P_Name,t_A_Path,t_T_Name,i_A,i_R,i_G,i_B,i_Heart,i_Order from " + playlists_table + " order by i_Order ;";
                    // Reader indexes follow the explicit select list, not the table: 0 name, 2
                    // thumbnail, 3 to 6 color, 7 heart. The path and order columns are selected
                    // but not copied into Playlist, although the rows arrive sorted by i_Order.
                    using (SQLiteDataReader reader = cmd.ExecuteReader())
                    {
                        // Each channel must parse as 0 to 255. A NULL column becomes an empty
                        // string, and Byte.Parse throws on it. Example: stored values 255, 255, 0,
                        // 0 give an opaque red brush.
                        while (reader.Read())
                        {
                            //Main画面上のplaylistを作る
                            var col1 = Color.FromArgb(
                                Byte.Parse(reader[3].ToString()),
                                Byte.Parse(reader[4].ToString()),
                                Byte.Parse(reader[5].ToString()),
                                Byte.Parse(reader[6].ToString())
                                );
                            var h = int.Parse(reader[7].ToString());
                            var bmpHeart = ハートの絵を返す(h);

                            var itemP = new Playlist()
                            {
                                P_Name = reader[0].ToString(),//プレイリスト名
                                Title = reader[2].ToString(),//サムネイル名
                                Color = new SolidColorBrush(col1),//表示色
                                Bmp_Heart = bmpHeart, // ハートの絵
                                I_Heart = h // 数値データ
                            };
                            t_Playlists.Add(itemP);
                        }
                    }
                }
                connection.Close();
            }
            return t_Playlists;
        }

        //テーブルをフォトズに変換
        public List<フォトズテーブル> プレイリストの一覧を得る(string h_プレイリスト名)
        {
            // Reads the items of one playlist. Because the query uses select *, the indexes follow
            // the table layout: 1 playlist name, 2 path, 3 thumbnail name, 4 to 7 color, 8 heart,
            // 9 order.
            var t_Photos = new List<フォトズテーブル>();
            using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + db_file))
            {
                connection.Open();
                using (SQLiteCommand cmd = connection.CreateCommand())
                {
                    //items_tableを読むんでプレイリスト名で絞る
                    // Before フォトズテーブルの作成 has run there is no items table, ExecuteReader
                    // throws, and the list comes back empty.
                    SQLiteDataReader rd;
                    try
                    {
                        cmd.CommandText = " select * from " + items_table + " where t_P_Name = @name order by i_Order ;";
                        // A null name is matched as an empty string, the same substitution the
                        // insert methods make when storing.
                        cmd.Parameters.AddWithValue("@name", h_プレイリスト名 ?? "");
                        rd = cmd.ExecuteReader();
                    }
                    catch { return new List<フォトズテーブル>(); }

                    using (SQLiteDataReader reader = rd)
                    {
                        while (reader.Read())
                        {
                            //Main画面上のpitemを作る
                            var col1 = Color.FromArgb(
                                Byte.Parse(reader[4].ToString()),
                                Byte.Parse(reader[5].ToString()),
                                Byte.Parse(reader[6].ToString()),
                                Byte.Parse(reader[7].ToString())
                                );
                            // The heart image is built here rather than by ハートの絵を返す, and it is not
                            // frozen. Values other than -1, 0 and 1 keep an empty BitmapImage with
                            // no source.
                            var h = int.Parse(reader[8].ToString());
                            BitmapImage bmpHeart = new BitmapImage();
                            if (h == 1)
                                bmpHeart = new BitmapImage(new Uri("pack://application:,,,/Images/red_heart.png"));
                            else if (h == 0)
                                bmpHeart = new BitmapImage(new Uri("pack://application:,,,/Images/透明.ico"));
                            else if (h == -1)
                                bmpHeart = new BitmapImage(new Uri("pack://application:,,,/Images/black_heart.png"));

                            // The playlist name lands in S_RegisterDateTime, which Fromフォトズテーブル
                            // reads back as リスト名.
                            var itemP = new フォトズテーブル()
                            {
                                S_Alias = reader[3].ToString(),//サムネイル名
                                S_Path = reader[2].ToString(),//絵と動画の場所
                                S_RegisterDateTime = reader[1].ToString(),//プレイリスト名
                                MyColor = new SolidColorBrush(col1),//表示色
                                I_Heart = h,
                                MyHeart = bmpHeart,
                                I_Order = int.Parse(reader[9].ToString()) //画面での表示順番
                            };
                            t_Photos.Add(itemP);
                        }
                    }
                }
                connection.Close();
            }
            return t_Photos;
        }

        //ごみを掃除する。
        public void アイテムのごみ掃除(string h_プレイリスト名)
        {
            // Deletes every item row whose t_P_Name equals the given name, with null meaning the
            // empty string. The playlists table is untouched.
            using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + db_file))
            {
                connection.Open();
                using (SQLiteTransaction tr = connection.BeginTransaction())
                {
                    using (SQLiteCommand cmd = connection.CreateCommand())
                    {
                        // コマンドの作成
                        // プレイリスト名を厳密に指定する。
                        cmd.CommandText = "delete from " + items_table + " where  t_P_Name = @name;";
                        cmd.Parameters.AddWithValue("@name", h_プレイリスト名 ?? "");
                        // コマンドの実行
                        cmd.ExecuteNonQuery();
                    }
                    tr.Commit();
                }
                connection.Close();
            }
        }

        //アイテムの追加
        public void アイテムの追加(List<cls_Basic> データ)
        {
            // Inserts each cls_Basic as one items row inside a single transaction, letting SQLite
            // assign id. If any insert throws, Commit is never reached and disposing the
            // transaction rolls it back, so none of the batch is stored. An empty list commits
            // nothing, and a null list throws at the loop.
            using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + db_file))
            {
                connection.Open();

                // トランザクション開始
                using (SQLiteTransaction tr = connection.BeginTransaction())
                {
                    foreach (var v in データ)
                    {
                        using (SQLiteCommand cmd = connection.CreateCommand())
                        {
                            // POINT : テーブルにデータ登録
                            cmd.CommandText =
                                "insert into " + items_table + " (t_A_Path,t_P_Name,t_T_Name,i_A,i_R,i_G,i_B,i_Heart,i_Order) " +
                                "values(@path,@name,@title,@a,@r,@g,@b,@heart,@order);";
                            // Null strings are stored as empty strings, so the text columns never
                            // receive NULL from this method.
                            cmd.Parameters.AddWithValue("@path", v.絶対パス ?? "");
                            cmd.Parameters.AddWithValue("@name", v.リスト名 ?? "");
                            cmd.Parameters.AddWithValue("@title", v.サムネイル名 ?? "");
                            // Channels are stored as integers from 0 to 255, which the readers
                            // turn back into bytes with Byte.Parse.
                            cmd.Parameters.AddWithValue("@a", (int)v.表示色.A);
                            cmd.Parameters.AddWithValue("@r", (int)v.表示色.R);
                            cmd.Parameters.AddWithValue("@g", (int)v.表示色.G);
                            cmd.Parameters.AddWithValue("@b", (int)v.表示色.B);
                            cmd.Parameters.AddWithValue("@heart", v.ハート);
                            cmd.Parameters.AddWithValue("@order", v.順番);
                            cmd.ExecuteNonQuery();

                        }
                    }
                    // コミット
                    tr.Commit();
                }
                connection.Close();
            }
        }

        //プレイリストの追加
        public void プレイリストの追加(List<cls_Basic> データ)
        {
            // Runs the same batch insert against the playlists table. t_A_Path is stored here,
            // although プレイリストの一覧を得る does not return it.
            using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + db_file))
            {
                connection.Open();

                // トランザクション開始
                using (SQLiteTransaction tr = connection.BeginTransaction())
                {
                    foreach (var v in データ)
                    {
                        using (SQLiteCommand cmd = connection.CreateCommand())
                        {
                            // POINT : テーブルにデータ登録
                            cmd.CommandText =
                                "insert into " + playlists_table + " (t_A_Path,t_P_Name,t_T_Name,i_A,i_R,i_G,i_B,i_Heart,i_Order) " +
                                "values(@path,@name,@title,@a,@r,@g,@b,@heart,@order);";
                            cmd.Parameters.AddWithValue("@path", v.絶対パス ?? "");
                            cmd.Parameters.AddWithValue("@name", v.リスト名 ?? "");
                            cmd.Parameters.AddWithValue("@title", v.サムネイル名 ?? "");
                            cmd.Parameters.AddWithValue("@a", (int)v.表示色.A);
                            cmd.Parameters.AddWithValue("@r", (int)v.表示色.R);
                            cmd.Parameters.AddWithValue("@g", (int)v.表示色.G);
                            cmd.Parameters.AddWithValue("@b", (int)v.表示色.B);
                            cmd.Parameters.AddWithValue("@heart", v.ハート);
                            cmd.Parameters.AddWithValue("@order", v.順番);
                            cmd.ExecuteNonQuery();

                        }
                    }
                    // コミット
                    tr.Commit();
                }
                connection.Close();
            }
        }

        //プレイリストのすべて消去
        public void プレイリスツの全削除()
        {
            // Empties the playlists table but leaves item rows in place. Those rows keep their
            // t_P_Name values even when no playlist of that name remains.
            using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + db_file))
            {
                connection.Open();
                using (SQLiteTransaction tr = connection.BeginTransaction())
                {
                    using (SQLiteCommand cmd = connection.CreateCommand())
                    {
                        // コマンドの作成
                        cmd.CommandText = "delete from " + playlists_table + ";";
                        // コマンドの実行
                        cmd.ExecuteNonQuery();
                    }
                    tr.Commit();
                }
                connection.Close();
            }
        }
    }
}

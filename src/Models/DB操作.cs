/*
 * Keeps one row of player settings (volume and background) in a SQLite file under the user's
 * roaming application data folder, and reads per-path heart counts and keyword text from other
 * tables in the same file. DBテーブル作成 has to run before anything reads or saves settings: it creates
 * the folder and the settings table, and it seeds the row through DB登録. Saving goes DB登録 → 表示項目 →
 * 追加クエリ, and then DBデータ追加または更新 deletes every row and inserts one. Each method opens and closes its
 * own connection. Several methods swallow SQL failures, so the caller gets no error.
 */
using System;
using System.Data.SQLite;
using System.IO;

namespace VideoBar.Models
{
  /// <summary>
  /// The class keeps no connection open between calls; its only state is the two paths derived from
  /// the application data folder.
  /// </summary>
  internal class DB操作
  {
    private const string テーブル名 = "TblSettings";
    private const string db_WMP = "GreatPlayer";  // ディレクトリ名
    private readonly string db_folder_GP = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + db_WMP;
    /// <summary>
    /// The database file sits inside the folder of the same name, so the folder has to exist before
    /// a connection opens.
    /// </summary>
    private readonly string db_file_GP = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + db_WMP + "\\" + db_WMP + ".db";

    //--------------------------------------------------
    //  データベースファイル作成
    //--------------------------------------------------
    public void DBテーブル作成()
    {

      // The folder is created first because SQLite will create a missing database file but not a
      // missing directory.
      if(Directory.Exists(db_folder_GP) == false)
      {
        Directory.CreateDirectory(db_folder_GP);
      }

      // There is no IF NOT EXISTS, so on any later run this statement throws because the table
      // already exists. The catch below then skips the seeding call and leaves the saved row
      // unchanged.
      string strSqlx =
          @"create table TblSettings (Volume INTEGER,Background INTEGER);";

      #region

      SQLiteConnectionStringBuilder scsb = new SQLiteConnectionStringBuilder
      {
        DataSource = db_file_GP,
      };

      // Opening the connection creates an empty database file if there is none yet.
      using(SQLiteConnection cnn = new SQLiteConnection(scsb.ToString()))
      {
        cnn.Open();
        using(SQLiteCommand cmd = new SQLiteCommand(cnn))
        {
          cmd.CommandText = strSqlx;

          try
          {
            cmd.ExecuteNonQuery();
            // This is reached only when the table was just created, and it seeds the single row
            // with volume 50 and background 0. DB登録 opens its own second connection while this one
            // is still open.
            DB登録(false, 50, 0);
          }
          catch
          {
          }
        }

        cnn.Close();
      }

      #endregion
    }

    //--------------------------------------------------
    //  '選択クエリ作成　※簡単のためにこのモデルで
    //--------------------------------------------------
    private string 選択クエリ()
    {
      string strSqlTxt = "select * from TblSettings;";

      return strSqlTxt;
    }

    //--------------------------------------------------
    //  DB選択
    //--------------------------------------------------
    public DB項目 GetDB各項目()
    {

      // Both fields stay 0 when the table holds no row.
      var db項目 = new DB項目();
      string strSqlTxt = 選択クエリ();

      #region

      SQLiteConnectionStringBuilder scsb = new SQLiteConnectionStringBuilder
      {
        DataSource = db_file_GP
      };

      using(SQLiteConnection cnn = new SQLiteConnection(scsb.ToString()))
      {
        cnn.Open();
        using(SQLiteCommand cmd = new SQLiteCommand(strSqlTxt, cnn))
        {
          // When there are several rows, each pass overwrites the fields, so the last row read
          // wins. A NULL column becomes an empty string, and int.Parse then throws out of this
          // method.
          SQLiteDataReader rd = cmd.ExecuteReader();
          while(rd.Read())
          {
            db項目.Volume = int.Parse(rd["Volume"].ToString());
            db項目.Background = int.Parse(rd["Background"].ToString());
          }

          rd.Close();
        }

        cnn.Close();
      }
      #endregion

      return db項目;
    }

    //--------------------------------------------------
    //  DB更新
    //--------------------------------------------------
    public void DB更新Photos(int iTargetDB, string s_RegisterDateTime)
    {

      // The date-time text is passed as a parameter, so any registration text matches as it stands.
      string strSqlx = "UPDATE TblPhotos  SET iTargetDB = " + iTargetDB.ToString() + " WHERE tRegisterDateTime = @registerDateTime;";

      #region

      SQLiteConnectionStringBuilder scsb = new SQLiteConnectionStringBuilder
      {
        DataSource = db_file_GP
      };

      using(SQLiteConnection cnn = new SQLiteConnection(scsb.ToString()))
      {
        cnn.Open();
        using(SQLiteCommand cmd = new SQLiteCommand(cnn))
        {
          // Any failure is ignored, so the caller cannot tell whether a row changed. A date-time
          // that matches no row simply updates nothing.
          try
          {
            cmd.CommandText = strSqlx;
            cmd.Parameters.AddWithValue("@registerDateTime", s_RegisterDateTime);
            cmd.ExecuteNonQuery();
          }
          catch
          {
          }
        }

        cnn.Close();
      }
      #endregion
    }

    //--------------------------------------------------
    //  '追加クエリ作成　※簡単のためにこのモデルで
    //--------------------------------------------------
    private string 追加クエリ(表示項目 hk)
    {
      // The values pass through DB項目 from ボリューム and バックグラウンド. For volume 50 and background 0 the
      // text is: insert into TblSettings ( Volume, Background) values (50,0);
      var db項目 = new DB項目(hk);

      string strSqlTxt = "insert into TblSettings ( Volume, Background)" +
" values (" +
        string.Format("{0}", db項目.Volume) + "," +
        string.Format("{0}", db項目.Background) +
        ");";
      return strSqlTxt;
    }

    //--------------------------------------------------
    //  '削除クエリ作成　※簡単のためにこのモデルで
    //--------------------------------------------------
    private string 削除クエリ()
    {
      // This removes every row, so after the insert that follows the table holds exactly one
      // settings row.
      return "delete from TblSettings;";
    }

    //--------------------------------------------------
    //  '追加時にレコードが重複しないよう全削除＆追加
    //  ※ 企業などで複数人で使用するケースではないので
    //
    //     この方法でよしとする
    //--------------------------------------------------
    private void DBデータ追加または更新(表示項目 hk)
    {

      string strSqlQ削除 = 削除クエリ();
      string strSqlQ追加 = 追加クエリ(hk);

      #region

      SQLiteConnectionStringBuilder scsb = new SQLiteConnectionStringBuilder
      {
        DataSource = db_file_GP
      };

      using(SQLiteConnection cnn = new SQLiteConnection(scsb.ToString()))
      {
        cnn.Open();
        using(SQLiteCommand cmd = new SQLiteCommand(cnn))
        {
          try
          {
            {
              // The delete and the insert share one command but no transaction. If the insert
              // fails after the delete, the table is empty until the retry below succeeds.
              cmd.CommandText = strSqlQ削除;
              cmd.ExecuteNonQuery();

              cmd.CommandText = strSqlQ追加;
              cmd.ExecuteNonQuery();
            }
          }
          catch
          {
            // The retry runs the insert alone, which covers a delete that threw. If this also
            // fails, the save is dropped without notice.
            try
            {
              //２回目は追加だけ行う
              cmd.CommandText = strSqlQ追加;
              cmd.ExecuteNonQuery();
            }
            catch
            {
            }
          }
        }

        cnn.Close();
      }

      #endregion
    }

    //--------------------------------------------------
    //  DB登録
    //--------------------------------------------------
    public void DB登録(bool Flg画面初期化, int 音量, int 壁紙)
    {
      // A true flag returns before any database work, so nothing is stored. DBテーブル作成 passes false
      // so that its seed row is written.
      if(Flg画面初期化) { return; }

      var DB項目 = new DB項目
      {
        Volume = 音量,
        Background = 壁紙
      };

      // The numbers go DB項目 → 表示項目 → DB項目 inside 追加クエリ, so what gets stored is whatever 表示項目 maps
      // them to.
      var 表示項目 = new 表示項目(DB項目);

      DBデータ追加または更新(表示項目);
    }

    //--------------------------------------------------
    //  テーブルの有無
    //--------------------------------------------------
    private bool テーブルの有無(string db_file, string db_table)
    {
      bool 有無;

      #region

      // Opening a missing file creates it empty, and in that case the count below is 0.
      using(SQLiteConnection cnn = new SQLiteConnection("Data Source=" + db_file))
      {
        cnn.Open();
        using(var cmd = cnn.CreateCommand())
        {
          // sqlite_master holds one row per schema object, and table names are unique, so the
          // count is 0 or 1. For example, TblPhotos present gives 1, which gives true.
          cmd.CommandText = "select count(*) from sqlite_master where type='table' and name=@table;";
          cmd.Parameters.AddWithValue("@table", db_table);
          using(var reader = cmd.ExecuteReader())
          {
            // An aggregate count always yields one row, so the result of Read is not checked. The
            // column is looked up by the literal text count(*).
            reader.Read();
            if(Convert.ToInt32(reader["count(*)"].ToString()) == 0)
            {
              有無 = false;
            }
            else
            {
              有無 = true;
            }
          }
        }

        cnn.Close();
      }
      #endregion

      return 有無;
    }

    //--------------------------------------------------
    //  ハートの数
    //--------------------------------------------------
    public int ハートの数(string パス)
    {
      int smp = 0;

      // A missing TblPhotos returns 0, the same value as a path with no row or a stored heart
      // count of 0.
      if(!テーブルの有無(db_file_GP, "TblPhotos"))
      {
        return 0;
      }

      #region

      using(SQLiteConnection cnn = new SQLiteConnection("Data Source=" + db_file_GP))
      {
        cnn.Open();
        using(var cmd = cnn.CreateCommand())
        {
          cmd.CommandText = " select iHeart " +
                " from TblPhotos" +
                " where tPath = @path;";
          cmd.Parameters.AddWithValue("@path", パス);

          using(var reader = cmd.ExecuteReader())
          {
            // If several rows share the path, the last one read wins.
            while(reader.Read())
            {
              smp = int.Parse(reader[0].ToString());
            }
          }
        }

        cnn.Close();
      }

      #endregion

      return smp;
    }

    //--------------------------------------------------
    //  メモの内容
    //--------------------------------------------------
    public string メモの内容(string パス)
    {
      var smp = "";

      // A missing TblKeywords yields an empty string, the same as a path that has no keyword.
      if(!テーブルの有無(db_file_GP, "TblKeywords"))
      {
        return "";
      }
      #region

      using(SQLiteConnection cnn = new SQLiteConnection("Data Source=" + db_file_GP))
      {
        cnn.Open();
        using(var cmd = cnn.CreateCommand())
        {
          cmd.CommandText = " select tKeyword " +
                " from TblKeywords" +
                " where tPath = @path;";
          cmd.Parameters.AddWithValue("@path", パス);

          using(var reader = cmd.ExecuteReader())
          {
            while(reader.Read())
            {
              var メモ = reader[0].ToString();
              // Empty keywords are skipped. With rows "a", "", "b" the result is "b", the last
              // non-empty one.
              if(メモ != "")
              {
                smp = メモ;
              }
            }
          }
        }

        cnn.Close();
      }

      #endregion

      return smp;
    }
  }
}

/*
 * Stores and reads playlist rows in the SQLite table TblPlaylists, kept in GreatPlayer.db under
 * the user's roaming AppData folder, and also reads entries from an older database file. Writes
 * build INSERT text from item properties through the literal helpers and run inside one
 * transaction per call. Reads select whole rows and copy the columns by position into new objects,
 * then add a colour brush and a heart image for display. Every method that touches a database
 * opens and closes its own connection, so calls share no connection state. プレイリスツテーブルの作成 must run
 * before the insert, read and delete methods that do not check for the table themselves.
 */
namespace VideoBar.Models
{
	#region using
	using System;
	using System.Collections.Generic;
	using System.Data.SQLite;
	using System.Globalization;
	using System.Windows.Media;
	using System.Windows.Media.Imaging;
	using static System.Environment;
	#endregion

	/// <summary>
	/// One instance is one TblPlaylists row, carrying the 29 column values. The same type also
	/// serves as the gateway whose methods read and write that table, so callers create a blank
	/// instance just to call them.
	/// </summary>
	public class プレイリスツテーブル : 統合テーブル
	{
		// テーブルがないときはテーブル定義クエリの実行
		#region property ------------------------------------------
		public SolidColorBrush MyColor { get; set; }
		/// <summary>
		/// Set by the readers only for iHeart values of 1, 0 or -1. For any other value it stays
		/// null.
		/// </summary>
		public BitmapImage MyHeart { get; set; }
		#endregion

		#region private ---------------------------------------------
		/// <summary>
		/// Every statement on the current database uses this table name.
		/// </summary>
		const string テーブル名 = "TblPlaylists";
		/// <summary>
		/// Folder and file name of the older database that プレイリスト名からフォトズの一覧を得る reads.
		/// </summary>
		const string db_BGV = "T_BGV";
		/// <summary>
		/// Folder and file name of the current database.
		/// </summary>
		const string db_WMP = "GreatPlayer";

		#region DBのテーブルの項目にアクセスする部品
		/// <summary>
		/// Each reader helper turns the column value into text and then parses it. A NULL column
		/// becomes an empty string, and 実数 and 整数 then throw FormatException.
		/// </summary>
		double 実数(SQLiteDataReader x, int num) { return double.Parse(x[num].ToString()); }
		int 整数(SQLiteDataReader x, int num) { return int.Parse(x[num].ToString()); }
		string 文字(SQLiteDataReader x, int num) { return x[num].ToString(); }

		// 書き込み用(つまり SQL 文)
		string DB実数カンマ(double 数値) { return 数値.ToString(CultureInfo.InvariantCulture) + ","; }
		/// <summary>
		/// Example: 42 becomes "42,".
		/// </summary>
		string DB整数カンマ(int 数値) { return 数値.ToString() + ","; }
		/// <summary>
		/// Single quotes are doubled so the text stays one literal, and null is written as an empty
		/// string. Example: it's becomes 'it''s',.
		/// </summary>
		string DB文字カンマ(string 文字列) { return "'" + (文字列 ?? "").Replace("'", "''") + "',"; }
		/// <summary>
		/// The same quoting without a comma, for the last value before the closing parenthesis.
		/// </summary>
		string DB文字だけさ(string 文字列) { return "'" + (文字列 ?? "").Replace("'", "''") + "' "; }
		#endregion

		#region 新旧のDBのファイルパスについて
		// 2018/07/18:ツリールート下のバージョンのDB
		string items_table = "items_data";
		/// <summary>
		/// Resolves to %APPDATA%\T_BGV.
		/// </summary>
		string db_folderOld = GetFolderPath( SpecialFolder.ApplicationData ) + @"\" + db_BGV;// %APPDATA%
		/// <summary>
		/// Resolves to %APPDATA%\T_BGV\T_BGV.db. SQLite opens this file for the legacy read.
		/// </summary>
		string db_fileOld = GetFolderPath( SpecialFolder.ApplicationData ) + @"\" + db_BGV + @"\" + db_BGV + ".db";//

		// 新しいフォルダ名に書き替え
		readonly string db_folder = GetFolderPath(SpecialFolder.ApplicationData) + @"\" + db_WMP;
		/// <summary>
		/// Resolves to %APPDATA%\GreatPlayer\GreatPlayer.db and is used by most methods.
		/// </summary>
		readonly string db_file = GetFolderPath(SpecialFolder.ApplicationData) + @"\" + db_WMP + @"\" + db_WMP + ".db";
		readonly string db_folder_GP = GetFolderPath(SpecialFolder.ApplicationData) + @"\" + db_WMP;
		/// <summary>
		/// Holds the same path as db_file. アイテムの追加 and 登録日時の表現を統一する use this name instead.
		/// </summary>
		readonly string db_file_GP = GetFolderPath(SpecialFolder.ApplicationData) + @"\" + db_WMP + @"\" + db_WMP + ".db";
		#endregion
		#endregion
		#region コンストラクタ -------------------------------------
		public プレイリスツテーブル()
		{
		}
		#endregion
		#region メソッド -------------------------------------------
		#region ハートの絵取得 --------------------------
		/// <summary>
		/// Maps a heart state to a packed image resource: -1 gives the black heart, 1 gives the red
		/// heart, and 0 or any other value gives the transparent icon.
		/// </summary>
		BitmapImage ハートの絵を返す(int iHeart)
		{
			BitmapImage bmp;
			switch (iHeart)
			{
				case -1:
					bmp = new BitmapImage(new Uri(@"pack://application:,,,/Images/black_heart.png"));
					break;
				case 0:
					bmp = new BitmapImage(new Uri(@"pack://application:,,,/Images/透明.ico"));
					break;
				case 1:
					bmp = new BitmapImage(new Uri(@"pack://application:,,,/Images/red_heart.png"));
					break;
				default:
					bmp = new BitmapImage(new Uri(@"pack://application:,,,/Images/透明.ico"));
					break;
			}
			// Freezing makes the bitmap immutable, so other threads can use it, for example a UI
			// thread binding to an item built elsewhere.
			bmp.Freeze();
			return bmp;
		}
		#endregion 

		// テーブルがあるかどうかを返す
		bool Is_table(string db_file, string db_table)
		{
			// Opens a separate connection of its own, so callers may call it while they hold
			// another connection open on the same file.
			using (SQLiteConnection cn = new SQLiteConnection("Data Source=" + db_file))
			{
				cn.Open();
				using (SQLiteCommand command = cn.CreateCommand())
				{
					// sqlite_master lists every schema object. Filtering on type='table' and the
					// parameterised name gives 0 or 1.
					command.CommandText = "select count(*) from sqlite_master where type='table' and name=@name;";
					command.Parameters.AddWithValue("@name", db_table);
					using (SQLiteDataReader reader = command.ExecuteReader())
					{
						reader.Read();
						// The column is read by its literal expression name, so the select text
						// and this key must change together.
						if (Convert.ToInt32(reader["count(*)"].ToString()) == 0)
						{
							return false;//  0==テーブルが存在しない時
						}
						else
						{
							return true; // 1==テーブルが存在している時
						}
					}
				}
				
			}
		}


		/// <summary>
		/// 新規テーブルの作成、テーブルがあれば何もしない
		/// </summary>
		public void プレイリスツテーブルの作成()
		{
			using (SQLiteConnection cn = new SQLiteConnection("Data Source=" + db_file))
			using (SQLiteCommand command = cn.CreateCommand())
			{
				cn.Open();
				// すでにテーブルがあったら何もしない
				if (this.Is_table(db_file, テーブル名))
				{
					// The table already exists, so nothing is changed. Existing rows and columns
					// are not compared with the definition below.
					cn.Close();
					return;
				}
				// 新規テーブルの作成
				command.CommandText = "create table " + テーブル名 +
					"("+
					"iTargetDB          INTEGER," +
					"iPlaylistsNo       INTEGER," +
					"tRegisterDateTime  TEXT,"+
					"iOrder             INTEGER,"+
					"tPath              TEXT,"+
					"tParentName        TEXT,"+
					"tName              TEXT,"+
					"tAlias             TEXT,"+
					"tKeyword           TEXT,"+
					"tKeyword2          TEXT,"+
					"tPlayLength        TEXT,"+
					"rPlayLength        REAL,"+
					"tPlayStage         TEXT,"+
					"rPlayStage         REAL,"+
					"iHeart             INTEGER,"+
					"iColorA            INTEGER,"+
					"iColorR            INTEGER,"+
					"iColorG            INTEGER,"+
					"iColorB            INTEGER,"+
					"tPlayDateTime      TEXT,"+
					"iPlayCount         INTEGER,"+
					"iSoundVolume       INTEGER,"+
					"iEQNumber          INTEGER,"+
					"rReserve           INTEGER,"+
					"rReserve2          INTEGER,"+
					"iReserve           INTEGER,"+
					"iReserve2          INTEGER,"+
					"tReserve           TEXT,"+
					"tReserve2          TEXT"+
					")";
				// Every reader maps columns by position, from 0 (iTargetDB) to 28 (tReserve2), in
				// exactly this declaration order. A new column must go at the end, or every index
				// in the read methods shifts.
				command.ExecuteNonQuery();
				cn.Close();
			}
		}
		/// <summary>
		/// データを追加
		/// </summary>
		public void アイテムの追加(List<プレイリスツテーブル> データ)
		{
			// Inserts the rows as given and keeps each item's own I_Order, unlike プレイリスツアイテムの追加,
			// which renumbers.
			using (SQLiteConnection cn = new SQLiteConnection("Data Source=" + db_file_GP))
			{
				cn.Open();
				// All rows go into one transaction. If any insert throws before Commit, disposing
				// the transaction rolls back the rows already inserted. An empty list commits
				// nothing.
				using (var tran = cn.BeginTransaction())
				{
					foreach (プレイリスツテーブル item in データ)
					{
						using (SQLiteCommand command = cn.CreateCommand())
						{
							// The value helpers must follow the column list one to one. Only the
							// last value uses DB文字だけさ, because a trailing comma before ')' is a
							// syntax error.
							command.CommandText = 
								"insert into " + テーブル名 +
								"(iTargetDB,iPlaylistsNo,tRegisterDateTime,iOrder,tPath,tParentName,tName," +
								"tAlias,tKeyword,tKeyword2,tPlayLength,rPlayLength,tPlayStage,rPlayStage," +
								"iHeart,iColorA,iColorR,iColorG,iColorB,tPlayDateTime,iPlayCount,iSoundVolume,iEQNumber,rReserve,rReserve2,iReserve,iReserve2,tReserve,tReserve2) " +
								"values(" +
								DB整数カンマ(item.I_TargetDB) +
								DB整数カンマ(item.I_PlaylistsNo) +
								DB文字カンマ(item.S_RegisterDateTime) +
								DB整数カンマ(item.I_Order) +
								DB文字カンマ(item.S_Path) +
								DB文字カンマ(item.S_ParentName) +
								DB文字カンマ(item.S_Name) +
								DB文字カンマ(item.S_Alias) +
								DB文字カンマ(item.S_Keyword) +
								DB文字カンマ(item.S_Keyword2) +
								DB文字カンマ(item.S_PlayLength) +
								DB実数カンマ(item.R_PlayLength) +
								DB文字カンマ(item.S_PlayStage) +
								DB実数カンマ(item.R_PlayStage) +
								DB整数カンマ(item.I_Heart) +
								DB整数カンマ(item.I_ColorA) +
								DB整数カンマ(item.I_ColorR) +
								DB整数カンマ(item.I_ColorG) +
								DB整数カンマ(item.I_ColorB) +
								DB文字カンマ(item.S_PlayDateTime) +
								DB整数カンマ(item.I_PlayCount) +
								DB整数カンマ(item.I_SoundVolume) +
								DB整数カンマ(item.I_EQNumber) +
								DB実数カンマ(item.R_Reserve) +
								DB実数カンマ(item.R_Reserve2) +
								DB整数カンマ(item.I_Reserve) +
								DB整数カンマ(item.I_Reserve2) +
								DB文字カンマ(item.S_Reserve) +
								DB文字だけさ(item.S_Reserve2) +
								");";
							command.ExecuteNonQuery();
						}
					} // foreach
					tran.Commit();
				}
				cn.Close();
			}

		}
		/// <summary>
		/// Turns a Playlist into a row header. The playlist's P_Name goes into S_RegisterDateTime,
		/// which is the column the name-based reads and アイテムのごみ掃除 match on. The brush's ARGB bytes
		/// are copied into the four colour ints, and all other fields keep their defaults.
		/// </summary>
		public static explicit operator プレイリスツテーブル( Playlist v )
		{
			return new プレイリスツテーブル() {
					I_TargetDB = 0,
					S_RegisterDateTime = v.P_Name,
					S_Alias = v.Title,
					I_Heart = v.I_Heart,
					MyColor = v.Color,
					I_ColorA = v.Color.Color.A,
					I_ColorR = v.Color.Color.R,
					I_ColorG = v.Color.Color.G,
					I_ColorB = v.Color.Color.B
			};
		}

		/// <summary>
		/// Returns the rows whose tRegisterDateTime equals the given playlist name as フォトズテーブル
		/// objects, in stored iOrder order.
		/// </summary>
		public List<フォトズテーブル> プレイリストの一覧を得る (string h_プレイリスト名)
		{
			List<フォトズテーブル> list = new List<フォトズテーブル> (); ;
			using ( SQLiteConnection cn = new SQLiteConnection ("Data Source=" + db_file) )
			using ( SQLiteCommand command = cn.CreateCommand () ) {
				cn.Open ();
				command.CommandText = " select * from " + テーブル名 + " where tRegisterDateTime = @name order by iOrder ;";
				command.Parameters.AddWithValue ( "@name", h_プレイリスト名 );
				using ( SQLiteDataReader reader = command.ExecuteReader () ) {
					// The stored iOrder is used only for sorting. The returned I_Order is a fresh
					// 0-based count, so stored orders 3, 7 and 10 come back as 0, 1 and 2.
					int int順番 = 0;
					while ( reader.Read () ) {
						フォトズテーブル bgvt = new フォトズテーブル ();
						bgvt.I_TargetDB = int.Parse ( reader[ 0 ].ToString () );
						bgvt.I_PlaylistsNo = int.Parse ( reader[ 1 ].ToString () );
						bgvt.S_RegisterDateTime = reader[ 2 ].ToString ();
						bgvt.I_Order = int順番++;
						bgvt.S_Path = reader[ 4 ].ToString ();
						bgvt.S_ParentName = reader[ 5 ].ToString ();
						bgvt.S_Name = reader[ 6 ].ToString ();
						bgvt.S_Alias = reader[ 7 ].ToString ();
						bgvt.S_Keyword = reader[ 8 ].ToString ();
						bgvt.S_Keyword2 = reader[ 9 ].ToString ();
						bgvt.S_PlayLength = reader[ 10 ].ToString ();
						// double.Parse uses the current culture here. Any NULL numeric column in a
						// row throws from the parse, and the whole read fails.
						bgvt.R_PlayLength = double.Parse ( reader[ 11 ].ToString () );//実数11は長さ
						bgvt.S_PlayStage = reader[ 12 ].ToString ();
						bgvt.R_PlayStage = double.Parse ( reader[ 13 ].ToString () );
						bgvt.I_Heart = int.Parse ( reader[ 14 ].ToString () );
						bgvt.I_ColorA = int.Parse ( reader[ 15 ].ToString () );
						bgvt.I_ColorR = int.Parse ( reader[ 16 ].ToString () );
						bgvt.I_ColorG = int.Parse ( reader[ 17 ].ToString () );
						bgvt.I_ColorB = int.Parse ( reader[ 18 ].ToString () );
						bgvt.S_PlayDateTime = reader[ 19 ].ToString ();
						bgvt.I_PlayCount = int.Parse ( reader[ 20 ].ToString () );
						bgvt.I_SoundVolume = int.Parse ( reader[ 21 ].ToString () );
						bgvt.I_EQNumber = int.Parse ( reader[ 22 ].ToString () );
						bgvt.R_Reserve = double.Parse ( reader[ 23 ].ToString () );
						bgvt.R_Reserve2 = double.Parse ( reader[ 24 ].ToString () );
						bgvt.I_Reserve = int.Parse ( reader[ 25 ].ToString () );
						bgvt.I_Reserve2 = int.Parse ( reader[ 26 ].ToString () );
						bgvt.S_Reserve = reader[ 27 ].ToString () ;
						bgvt.S_Reserve2 = reader[ 28 ].ToString () ;
						// 追加・・・ここから
						bgvt.MyColor = new SolidColorBrush ( Color.FromArgb (
							byte.Parse ( reader[15].ToString () ),
							byte.Parse ( reader[16].ToString () ),
							byte.Parse ( reader[17].ToString () ),
							byte.Parse ( reader[18].ToString () ) ) );
						// Re-reads column 14, giving the same value set just above. The image is
						// then chosen from that value.
						bgvt.I_Heart = int.Parse(reader[ 14 ].ToString ());
						// Values other than 1, 0 and -1 leave MyHeart null.
						if ( bgvt.I_Heart==1 ) {
							bgvt.MyHeart = new BitmapImage ( new Uri ( @"pack://application:,,,/Images/red_heart.png" ) );
						} else if ( bgvt.I_Heart==0 ) {
							bgvt.MyHeart = new BitmapImage ( new Uri ( @"pack://application:,,,/Images/透明.ico" ) );
						} else if ( bgvt.I_Heart==-1 ) {
							bgvt.MyHeart = new BitmapImage ( new Uri ( @"pack://application:,,,/Images/black_heart.png" ) );
						}
						// 追加・・・ここまで
						list.Add ( bgvt );
					}//while
				}
				cn.Close ();
			} // using

			return list;
		}
		/// <summary>
		/// プレイリストの一覧を抜き出す
		/// </summary>
		/// <returns>プレイリストの一覧</returns>
		public List<プレイリスツテーブル> プレイリストの一覧を得る ( int ターゲットDB番号)
		{
			List<プレイリスツテーブル> list = new List<プレイリスツテーブル> (); ;
			using ( SQLiteConnection cn = new SQLiteConnection ("Data Source=" + db_file) )
			using ( SQLiteCommand command = cn.CreateCommand () ) {
				cn.Open ();
				// The integer is formatted straight into the SQL text, so no parameter is needed
				// for it.
				command.CommandText = " select * from " + テーブル名 + " where iTargetDB = "+ターゲットDB番号.ToString ()+" order by iOrder; ";
				using ( SQLiteDataReader reader = command.ExecuteReader () ) {
					while ( reader.Read () ) {
						プレイリスツテーブル bgvt = new プレイリスツテーブル ();
						bgvt.I_TargetDB = int.Parse ( reader[ 0 ].ToString () );
						bgvt.I_PlaylistsNo = int.Parse ( reader[ 1 ].ToString () );
						bgvt.S_RegisterDateTime = reader[ 2 ].ToString ();
						bgvt.I_Order = int.Parse ( reader[ 3 ].ToString () );
						bgvt.S_Path = reader[ 4 ].ToString ();
						bgvt.S_ParentName = reader[ 5 ].ToString ();
						bgvt.S_Name = reader[ 6 ].ToString ();
						bgvt.S_Alias = reader[ 7 ].ToString ();
						bgvt.S_Keyword = reader[ 8 ].ToString ();
						bgvt.S_Keyword2 = reader[ 9 ].ToString ();
						bgvt.S_PlayLength = reader[ 10 ].ToString ();
						bgvt.R_PlayLength = double.Parse ( reader[ 11 ].ToString () );//実数11は長さ
						bgvt.S_PlayStage = reader[ 12 ].ToString ();
						bgvt.R_PlayStage = double.Parse ( reader[ 13 ].ToString () );
						bgvt.I_Heart = int.Parse ( reader[ 14 ].ToString () );
						bgvt.I_ColorA = int.Parse ( reader[ 15 ].ToString () );
						bgvt.I_ColorR = int.Parse ( reader[ 16 ].ToString () );
						bgvt.I_ColorG = int.Parse ( reader[ 17 ].ToString () );
						bgvt.I_ColorB = int.Parse ( reader[ 18 ].ToString () );
						bgvt.S_PlayDateTime = reader[ 19 ].ToString ();
						bgvt.I_PlayCount = int.Parse ( reader[ 20 ].ToString () );
						bgvt.I_SoundVolume = int.Parse ( reader[ 21 ].ToString () );
						bgvt.I_EQNumber = int.Parse ( reader[ 22 ].ToString () );
						bgvt.R_Reserve = double.Parse ( reader[ 23 ].ToString () );
						bgvt.R_Reserve2 = double.Parse ( reader[ 24 ].ToString () );
						bgvt.I_Reserve = int.Parse ( reader[ 25 ].ToString () );
						bgvt.I_Reserve2 = int.Parse ( reader[ 26 ].ToString () );
						bgvt.S_Reserve = reader[ 27 ].ToString ();
						bgvt.S_Reserve2 = reader[ 28 ].ToString ();
						// 追加・・・ここから
						bgvt.MyColor = new SolidColorBrush ( Color.FromArgb (
							byte.Parse ( reader[15].ToString () ),
							byte.Parse ( reader[16].ToString () ),
							byte.Parse ( reader[17].ToString () ),
							byte.Parse ( reader[18].ToString () ) ) );
						bgvt.I_Heart = int.Parse ( reader[ 14 ].ToString () );
						if ( bgvt.I_Heart==1 ) {
							bgvt.MyHeart = new BitmapImage ( new Uri ( @"pack://application:,,,/Images/red_heart.png" ) );
						} else if ( bgvt.I_Heart==0 ) {
							bgvt.MyHeart = new BitmapImage ( new Uri ( @"pack://application:,,,/Images/透明.ico" ) );
						} else if ( bgvt.I_Heart==-1 ) {
							bgvt.MyHeart = new BitmapImage ( new Uri ( @"pack://application:,,,/Images/black_heart.png" ) );
						}
						// 追加・・・ここまで
						list.Add ( bgvt );
					}//while
				}
				cn.Close ();
			} // using

			return list;
		}
		/// <summary>
		/// Inserts the list in one transaction and numbers the rows 0, 1, 2... in list order.
		/// </summary>
		public void プレイリスツアイテムの追加 (List<プレイリスツテーブル> データ)
		{
			using ( SQLiteConnection cn = new SQLiteConnection ("Data Source=" + db_file) ) {
				cn.Open ();
				using ( var tran = cn.BeginTransaction () ) {
					int int順番 = 0;
					foreach ( プレイリスツテーブル item in データ ) {
						using ( SQLiteCommand command = cn.CreateCommand () ) {
							// The caller's objects are changed: for a list of three items, their
							// I_Order becomes 0, 1 and 2, overwriting whatever they held before.
							item.I_Order = int順番++;
							command.CommandText =
								"insert into " + テーブル名 + " (" +
								"iTargetDB,"+
								"iPlaylistsNo,"+
								"tRegisterDateTime," +
								"iOrder,"+
								"tPath,"+
								"tParentName,"+
								"tName,"+
								"tAlias,"+
								"tKeyword,"+
								"tKeyword2,"+
								"tPlayLength,"+
								"rPlayLength,"+
								"tPlayStage,"+
								"rPlayStage,"+
								"iHeart,"+
								"iColorA,"+
								"iColorR,"+
								"iColorG,"+
								"iColorB,"+
								"tPlayDateTime,"+
								"iPlayCount,"+
								"iSoundVolume,"+
								"iEQNumber,"+
								"rReserve,rReserve2,iReserve,iReserve2,tReserve,tReserve2) " +
								"values(" +
								DB整数カンマ(item.I_TargetDB) +
								DB整数カンマ(item.I_PlaylistsNo) +
								DB文字カンマ(item.S_RegisterDateTime) +
								DB整数カンマ(item.I_Order) +
								DB文字カンマ(item.S_Path) +
								DB文字カンマ(item.S_ParentName) +
								DB文字カンマ(item.S_Name) +
								DB文字カンマ(item.S_Alias) +
								DB文字カンマ(item.S_Keyword) +
								DB文字カンマ(item.S_Keyword2) +
								DB文字カンマ(item.S_PlayLength) +
								DB実数カンマ(item.R_PlayLength) +
								DB文字カンマ(item.S_PlayStage) +
								DB実数カンマ(item.R_PlayStage) +
								DB整数カンマ(item.I_Heart) +
								DB整数カンマ(item.I_ColorA) +
								DB整数カンマ(item.I_ColorR) +
								DB整数カンマ(item.I_ColorG) +
								DB整数カンマ(item.I_ColorB) +
								DB文字カンマ(item.S_PlayDateTime) +
								DB整数カンマ(item.I_PlayCount) +
								DB整数カンマ(item.I_SoundVolume) +
								DB整数カンマ(item.I_EQNumber) +
								DB実数カンマ(item.R_Reserve) +
								DB実数カンマ(item.R_Reserve2) +
								DB整数カンマ(item.I_Reserve) +
								DB整数カンマ(item.I_Reserve2) +
								DB文字カンマ(item.S_Reserve) +
								DB文字だけさ(item.S_Reserve2) +
								");";
							command.ExecuteNonQuery();
						}
					} // foreach
					tran.Commit ();
				}
				cn.Close ();
			}

		}
		/// <summary>
		/// Inserts one row. iTargetDB is written in place of q.I_TargetDB, which is neither read
		/// nor changed.
		/// </summary>
		public void プレイリスツアイテムの追加 ( int iTargetDB,プレイリスツテーブル q)
		{
			using ( SQLiteConnection cn = new SQLiteConnection ("Data Source=" + db_file) ) {
				cn.Open ();
				using ( var tran = cn.BeginTransaction () ) {
					int int順番 = 0;
					using ( SQLiteCommand command = cn.CreateCommand () ) {
						// The counter starts at 0 on every call, so each row inserted through this
						// overload gets iOrder 0, and q.I_Order is set to 0.
						q.I_Order = int順番++;
						command.CommandText =
							"insert into " + テーブル名 + " (" +
							"iTargetDB," +
							"iPlaylistsNo," +
							"tRegisterDateTime," +
							"iOrder," +
							"tPath," +
							"tParentName," +
							"tName," +
							"tAlias," +
							"tKeyword," +
							"tKeyword2," +
							"tPlayLength," +
							"rPlayLength," +
							"tPlayStage," +
							"rPlayStage," +
							"iHeart," +
							"iColorA," +
							"iColorR," +
							"iColorG," +
							"iColorB," +
							"tPlayDateTime," +
							"iPlayCount," +
							"iSoundVolume," +
							"iEQNumber," +
							"rReserve,rReserve2,iReserve,iReserve2,tReserve,tReserve2) " +
							"values(" +
							DB整数カンマ(iTargetDB) +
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
							DB文字カンマ( q.S_Reserve ) +
							DB文字だけさ( q.S_Reserve2 ) +
							");";
						command.ExecuteNonQuery();
					}
					tran.Commit ();
				}
				cn.Close ();
			}

		}
		/// <summary>
		/// Deletes every row with the given iPlaylistsNo, across all target databases and playlist
		/// names.
		/// </summary>
		public void プレイリスツテーブルの全削除( int プレイリスト番号 )
		{
			using ( SQLiteConnection cn = new SQLiteConnection ("Data Source=" + db_file) ) {
				cn.Open ();
				using ( var tran = cn.BeginTransaction () ) {
					using ( SQLiteCommand command = cn.CreateCommand () ) {
						// The number is formatted into the SQL text, and a match count of zero is
						// not an error.
						command.CommandText = "delete from "+テーブル名+" where iPlaylistsNo = "+プレイリスト番号.ToString ()+";";
						command.ExecuteNonQuery ();
					}
					tran.Commit ();
				}
				cn.Close ();
			}
		}
		/// <summary>
		/// Deletes every row with the given iTargetDB value.
		/// </summary>
		public void プレイリスツテーブルの削除( int iTargetDB )
		{
			using ( SQLiteConnection cn = new SQLiteConnection ("Data Source=" + db_file) ) {
				cn.Open ();
				using ( var tran = cn.BeginTransaction () ) {
					using ( SQLiteCommand command = cn.CreateCommand () ) {
						command.CommandText = "delete from "+テーブル名+" where iTargetDB = "+iTargetDB.ToString()+";";
						command.ExecuteNonQuery ();
					}
					tran.Commit ();
				}
				cn.Close ();
			}
		}
		/// <summary>
		/// Returns the iPlaylistsNo = 2 rows whose tParentName equals the given folder path, in
		/// iOrder order.
		/// </summary>
		public List<プレイリスツテーブル> 親フォルダの検索結果 ( string 親フォルダのパス )
		{
			List<プレイリスツテーブル> list = new List<プレイリスツテーブル> ();
			// Returns null, not an empty list, when the table does not exist. Callers must handle
			// both null and empty.
			if ( !this.Is_table ( db_file, テーブル名 ) ) { return null ; }
			using ( SQLiteConnection cn = new SQLiteConnection ("Data Source=" + db_file) )
			using ( SQLiteCommand command = cn.CreateCommand () ) {
				cn.Open ();
				// The playlist number 2 is fixed in the query, so rows under other playlist
				// numbers never match.
				command.CommandText = " select *  from "+テーブル名+"  where tParentName = @parent and iPlaylistsNo = 2  order by iOrder;";
				command.Parameters.AddWithValue ( "@parent", 親フォルダのパス );
				using ( SQLiteDataReader reader = command.ExecuteReader () ) {
					while ( reader.Read () ) {
						プレイリスツテーブル bgvt = new プレイリスツテーブル ();
						bgvt.I_TargetDB = int.Parse ( reader[ 0 ].ToString () );
						bgvt.I_PlaylistsNo = int.Parse ( reader[ 1 ].ToString () );
						bgvt.S_RegisterDateTime = reader[ 2 ].ToString ();
						bgvt.I_Order = int.Parse ( reader[ 3 ].ToString () );
						bgvt.S_Path = reader[ 4 ].ToString ();
						bgvt.S_ParentName = reader[ 5 ].ToString ();
						bgvt.S_Name = reader[ 6 ].ToString ();
						bgvt.S_Alias = reader[ 7 ].ToString ();
						bgvt.S_Keyword = reader[ 8 ].ToString ();
						bgvt.S_Keyword2 = reader[ 9 ].ToString ();
						bgvt.S_PlayLength = reader[ 10 ].ToString ();
						bgvt.R_PlayLength = double.Parse ( reader[ 11 ].ToString () );//実数11は長さ
						bgvt.S_PlayStage = reader[ 12 ].ToString ();
						bgvt.R_PlayStage = double.Parse ( reader[ 13 ].ToString () );
						bgvt.I_Heart = int.Parse ( reader[ 14 ].ToString () );
						bgvt.I_ColorA = int.Parse ( reader[ 15 ].ToString () );
						bgvt.I_ColorR = int.Parse ( reader[ 16 ].ToString () );
						bgvt.I_ColorG = int.Parse ( reader[ 17 ].ToString () );
						bgvt.I_ColorB = int.Parse ( reader[ 18 ].ToString () );
						bgvt.S_PlayDateTime = reader[ 19 ].ToString ();
						bgvt.I_PlayCount = int.Parse ( reader[ 20 ].ToString () );
						bgvt.I_SoundVolume = int.Parse ( reader[ 21 ].ToString () );
						bgvt.I_EQNumber = int.Parse ( reader[ 22 ].ToString () );
						bgvt.R_Reserve = double.Parse ( reader[ 23 ].ToString () );
						bgvt.R_Reserve2 = double.Parse ( reader[ 24 ].ToString () );
						bgvt.I_Reserve = int.Parse ( reader[ 25 ].ToString () );
						bgvt.I_Reserve2 = int.Parse ( reader[ 26 ].ToString () );
						bgvt.S_Reserve = reader[ 27 ].ToString ();
						bgvt.S_Reserve2 = reader[ 28 ].ToString ();
						// 追加・・・ここから
						bgvt.MyColor = new SolidColorBrush ( Color.FromArgb (
							byte.Parse ( reader[15].ToString () ),
							byte.Parse ( reader[16].ToString () ),
							byte.Parse ( reader[17].ToString () ),
							byte.Parse ( reader[18].ToString () ) ) );
						bgvt.I_Heart = int.Parse ( reader[ 14 ].ToString () );
						if ( bgvt.I_Heart==1 ) {
							bgvt.MyHeart = new BitmapImage ( new Uri ( @"pack://application:,,,/Images/red_heart.png" ) );
						} else if ( bgvt.I_Heart==0 ) {
							bgvt.MyHeart = new BitmapImage ( new Uri ( @"pack://application:,,,/Images/透明.ico" ) );
						} else if ( bgvt.I_Heart==-1 ) {
							bgvt.MyHeart = new BitmapImage ( new Uri ( @"pack://application:,,,/Images/black_heart.png" ) );
						}
						// 追加・・・ここまで
						list.Add ( bgvt );
					}//while
				}
				cn.Close ();
			}
			return list;
		}

		/// <summary>
		/// Removes one file's row from the iPlaylistsNo = 2 entries under the given parent folder.
		/// Both the folder and the path must match exactly.
		/// </summary>
		public void 親フォルダプレイリストからファイルの削除 ( string 親フォルダのパス, string ファイルのパス )
		{
			using ( SQLiteConnection cn = new SQLiteConnection ("Data Source=" + db_file) ) {
				cn.Open ();
				using ( var tran = cn.BeginTransaction () ) {
					using ( SQLiteCommand command = cn.CreateCommand () ) {
						// Both values are bound as parameters, so quotes in paths need no
						// escaping.
						command.CommandText = " delete from "+テーブル名+"  where tParentName = @parent and iPlaylistsNo = 2 " +
							" and tPath = @file;";
						command.Parameters.AddWithValue ( "@parent", 親フォルダのパス );
						command.Parameters.AddWithValue ( "@file", ファイルのパス );
						command.ExecuteNonQuery ();
					}
					tran.Commit ();
				}
				cn.Close ();
			}
		}

		/// <summary>
		/// DBから検索した結果
		/// </summary>
		/// <param name="パス">パス</param>
		/// <returns>一致したデータ</returns>
		public List<プレイリスツテーブル> 検索結果 ( string パス )
		{
			List<プレイリスツテーブル> list = new List<プレイリスツテーブル> ();
			if ( !this.Is_table ( db_file, テーブル名 ) ) { return null; }
			using ( SQLiteConnection cn = new SQLiteConnection ("Data Source=" + db_file) )
			using ( SQLiteCommand command = cn.CreateCommand () ) {
				cn.Open ();
				// There is no ORDER BY, so SQLite decides the row order.
				command.CommandText = " select *  from "+テーブル名+"  where tPath = @path and iPlaylistsNo = 2; ";
				command.Parameters.AddWithValue ( "@path", パス );
				using ( SQLiteDataReader reader = command.ExecuteReader () ) {
					while ( reader.Read () ) {
						プレイリスツテーブル bgvt = new プレイリスツテーブル ();
						bgvt.I_TargetDB = int.Parse ( reader[ 0 ].ToString () );
						bgvt.I_PlaylistsNo = int.Parse ( reader[ 1 ].ToString () );
						bgvt.S_RegisterDateTime = reader[ 2 ].ToString ();
						bgvt.I_Order = int.Parse ( reader[ 3 ].ToString () );
						bgvt.S_Path = reader[ 4 ].ToString ();
						bgvt.S_ParentName = reader[ 5 ].ToString ();
						bgvt.S_Name = reader[ 6 ].ToString ();
						bgvt.S_Alias = reader[ 7 ].ToString ();
						bgvt.S_Keyword = reader[ 8 ].ToString ();
						bgvt.S_Keyword2 = reader[ 9 ].ToString ();
						bgvt.S_PlayLength = reader[ 10 ].ToString ();
						bgvt.R_PlayLength = double.Parse ( reader[ 11 ].ToString () );//実数11は長さ
						bgvt.S_PlayStage = reader[ 12 ].ToString ();
						bgvt.R_PlayStage = double.Parse ( reader[ 13 ].ToString () );
						bgvt.I_Heart = int.Parse ( reader[ 14 ].ToString () );
						bgvt.I_ColorA = int.Parse ( reader[ 15 ].ToString () );
						bgvt.I_ColorR = int.Parse ( reader[ 16 ].ToString () );
						bgvt.I_ColorG = int.Parse ( reader[ 17 ].ToString () );
						bgvt.I_ColorB = int.Parse ( reader[ 18 ].ToString () );
						bgvt.S_PlayDateTime = reader[ 19 ].ToString ();
						bgvt.I_PlayCount = int.Parse ( reader[ 20 ].ToString () );
						bgvt.I_SoundVolume = int.Parse ( reader[ 21 ].ToString () );
						bgvt.I_EQNumber = int.Parse ( reader[ 22 ].ToString () );
						bgvt.R_Reserve = double.Parse ( reader[ 23 ].ToString () );
						bgvt.R_Reserve2 = double.Parse ( reader[ 24 ].ToString () );
						bgvt.I_Reserve = int.Parse ( reader[ 25 ].ToString () );
						bgvt.I_Reserve2 = int.Parse ( reader[ 26 ].ToString () );
						bgvt.S_Reserve = reader[ 27 ].ToString ();
						bgvt.S_Reserve2 = reader[ 28 ].ToString ();
						// 追加・・・ここから
						bgvt.MyColor = new SolidColorBrush ( Color.FromArgb (
							byte.Parse ( reader[15].ToString () ),
							byte.Parse ( reader[16].ToString () ),
							byte.Parse ( reader[17].ToString () ),
							byte.Parse ( reader[18].ToString () ) ) );
						bgvt.I_Heart = int.Parse ( reader[ 14 ].ToString () );
						if ( bgvt.I_Heart==1 ) {
							bgvt.MyHeart = new BitmapImage ( new Uri ( @"pack://application:,,,/Images/red_heart.png" ) );
						} else if ( bgvt.I_Heart==0 ) {
							bgvt.MyHeart = new BitmapImage ( new Uri ( @"pack://application:,,,/Images/透明.ico" ) );
						} else if ( bgvt.I_Heart==-1 ) {
							bgvt.MyHeart = new BitmapImage ( new Uri ( @"pack://application:,,,/Images/black_heart.png" ) );
						}
						// 追加・・・ここまで
						list.Add ( bgvt );
					}//while
				}
				cn.Close ();
			}
			return list;
		}

		// ↓新旧DBからのデータ抜き出し------------------ 2018/07/18
		/// <summary>
		/// 旧DBから読み込む
		/// </summary>
		/// <param name="h_プレイリスト名">プレイリスト名</param>
		/// <returns>フォトズテーブル型のリスト</returns>
		public List<フォトズテーブル> プレイリスト名からフォトズの一覧を得る (string h_プレイリスト名)
		{ // 2018/07/18:ツリールート下のDBフォーマットで処理する
			List<フォトズテーブル> list = new List<フォトズテーブル>();
			using ( SQLiteConnection cn = new SQLiteConnection ("Data Source=" + db_fileOld) )
			using ( SQLiteCommand command = cn.CreateCommand () ) {
				SQLiteDataReader rd;
				// A missing legacy folder, file or table makes Open or ExecuteReader throw here, and
				// the list comes back empty.
				try {
					cn.Open ();
					// The legacy table has its own column layout: 1 is the name, 2 the path, 3 the
					// alias, 4 to 7 the ARGB bytes, 8 the heart and 9 the order.
					command.CommandText = " select * from " + items_table + " where t_P_Name = @name order by i_Order ;";
					command.Parameters.AddWithValue ( "@name", h_プレイリスト名 );
					rd = command.ExecuteReader ();
				}
				catch ( Exception ) {
					return new List<フォトズテーブル> ();
				}
				using ( SQLiteDataReader reader = rd ) {
					while ( reader.Read () ) {
						// byte.Parse throws for values above 255 or below 0. Such a value is not
						// caught, because the try block covers only the open and the query.
						System.Windows.Media.Color ci = System.Windows.Media.Color.FromArgb (
							byte.Parse ( reader[ 4 ].ToString () ),
							byte.Parse ( reader[ 5 ].ToString () ),
							byte.Parse ( reader[ 6 ].ToString () ),
							byte.Parse ( reader[ 7 ].ToString () ) );
						// The heart value is stored as read, and its image comes from ハートの絵を返す,
						// which also covers values outside -1 to 1.
						int int心 = int.Parse ( reader[8].ToString() );
						BitmapImage bi = ハートの絵を返す ( int心 );
						// I_TargetDB is fixed at 0, and the stored i_Order is kept, not
						// renumbered.
						フォトズテーブル kunbgv = new フォトズテーブル () {
							I_TargetDB = 0,
							S_Alias = reader[ 3 ].ToString () ,
							S_Path = reader[ 2 ].ToString (),
							S_RegisterDateTime = reader[ 1 ].ToString (),
							MyColor = new SolidColorBrush(ci),
							I_Heart = int心,
							MyHeart = bi,
							I_Order = int.Parse(reader[ 9 ].ToString ()),
						};
						list.Add ( kunbgv );
					}//while
				}
				cn.Close ();
			}
			return list;
		}
		#endregion
		/// <summary>
		/// Deletes every row whose tRegisterDateTime equals the given playlist name, which removes
		/// that playlist's whole item list.
		/// </summary>
		public void アイテムのごみ掃除( string h_プレイリスト名 )
		{
			using ( SQLiteConnection cn = new SQLiteConnection ("Data Source=" + db_file) ) {
				cn.Open ();
				using ( var tran = cn.BeginTransaction () ) {
					using ( SQLiteCommand command = cn.CreateCommand () ) {
						// Binding the name as a parameter lets names that contain quotes match
						// exactly.
						command.CommandText = "delete from "+テーブル名+" where  tRegisterDateTime = @name;";
						command.Parameters.AddWithValue ( "@name", h_プレイリスト名 );
						command.ExecuteNonQuery ();
					}
					tran.Commit ();
				}
				cn.Close ();
			}
		}
		/// <summary>
		/// Builds an UPDATE for one row, identified by SQLite's rowid. The new text is quoted with
		/// doubled single quotes.
		/// </summary>
		private string 更新クエリ( int int行番号, string str登録日時 ) { return "update "+テーブル名+" set tRegisterDateTime = '" + str登録日時.Replace ( "'", "''" ) + "' where rowid = " + int行番号.ToString (); }
		/// <summary>
		/// Rewrites stored tRegisterDateTime values into the form YYYY-MM-DD hh:mm:ss.fff. All rows
		/// are read first and collected, and the updates then run in a second connection inside one
		/// transaction.
		/// </summary>
		public void 登録日時の表現を統一する()
		{
			// Collects rowid and rewritten text pairs. Rows that match neither pattern are not
			// added and stay as they are.
			List<登録日時> list = new List<登録日時> ();
			// Returns without doing anything when the table has not been created yet.
			if ( !this.Is_table ( db_file_GP, テーブル名 ) ) { return; }
			using ( SQLiteConnection cn = new SQLiteConnection ("Data Source=" + db_file_GP) )
			using ( SQLiteCommand command = cn.CreateCommand () ) {
				cn.Open ();
				// Only rowid and the date text are read, so the column layout does not matter
				// here.
				command.CommandText = " select rowid,tRegisterDateTime from "+テーブル名+";";
				using ( SQLiteDataReader reader = command.ExecuteReader () ) {
					while ( reader.Read () ) {
						int int行番号 = 整数 ( reader, 0 ) ;
						string str登録日時 = 文字 ( reader, 1 ) ;
						// Handles text that starts with "str" followed by YYYYMMDD, one separator,
						// hhmmss, one separator and a fraction. The characters at offsets 11 and
						// 18 are skipped.
						if ( str登録日時.StartsWith("str") ) {
							// The fraction is parsed as an integer and padded to three digits: "7"
							// becomes "007" and "1234" stays "1234". A non-numeric fraction throws
							// here, during the read pass, so no update is run.
							str登録日時 = (str登録日時.Substring(3,4)+"-"+str登録日時.Substring(7,2)+"-"+str登録日時.Substring(9,2)+
								" "+str登録日時.Substring(12,2)+":"+str登録日時.Substring(14,2)+":"+str登録日時.Substring(16,2)+"."+ (string.Format("{0:000}", int.Parse( str登録日時.Substring(19) )) )) ;
							list.Add ( new 登録日時 () { int行番号 = int行番号, str登録日時=str登録日時 } );
						}
						// This check runs on the value as it stands after the "str" branch. A
						// rewritten value has '-' at offset 4, so it is never queued a second
						// time. A value shorter than five characters is left as it is.
						if ( str登録日時.Length > 4 && str登録日時.Substring(4, 1) =="/" ) {
							// Handles text in the form YYYY/MM/DD hh:mm:ss.f, with fields taken at
							// fixed offsets. The separators at offsets 7, 10, 13, 16 and 19 are
							// replaced.
							str登録日時 = (str登録日時.Substring(0,4)+"-"+str登録日時.Substring(5,2)+"-"+str登録日時.Substring(8,2)+
								" "+str登録日時.Substring(11,2)+":"+str登録日時.Substring(14,2)+":"+str登録日時.Substring(17,2)+"."+ string.Format("{0:000}", int.Parse(str登録日時.Substring(20)) )) ;
							list.Add ( new 登録日時 () { int行番号 = int行番号, str登録日時 = str登録日時 } );
						}
					}//while
				}
				cn.Close ();
			} // using
			// The reader's connection is closed before the updates run, so the writes do not
			// overlap with the open select.
			using ( SQLiteConnection cn = new SQLiteConnection ("Data Source=" + db_file_GP) ) {
				cn.Open ();
				using ( var tran = cn.BeginTransaction () ) {
					foreach ( 登録日時 it in list ) {
						using ( SQLiteCommand command = cn.CreateCommand () ) {
							command.CommandText = 更新クエリ ( it.int行番号,it.str登録日時 );
							command.ExecuteNonQuery ();
						}
					}
					tran.Commit ();
				}
				cn.Close ();
			}
		}
	}
}

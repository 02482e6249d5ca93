/*
 * Stores a video library's settings, per-file notes and playlists in one SQLite file under the
 * user's roaming application-data folder, and opens a fresh connection for each public call.
 * Callers first create the folder and then the tables. After that, the setting readers and
 * writers, the playlist savers and the query methods can run in any order. Playlists live in three
 * ordered tables keyed by parent folder, keyword or custom playlist ID, plus a table that lists
 * custom playlists and their display order, while a per-path table holds memos, hearts and a
 * cached play-length string. Every SQL statement is built by string interpolation, with single
 * quotes in text values doubled so they stay inside their literals.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SQLite;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace VideoBar.Models
{
    /// <summary>
    /// The only state is the set of file and table names below. Each method opens, uses and closes
    /// its own connection, so nothing is held open between calls.
    /// </summary>
    public class	データベース操作
	{

		/// <summary>
		/// db_folder and db_file are built from the same folder expression, so a change to one must
		/// be copied to the other or the file will be looked for outside the folder that gets
		/// created.
		/// </summary>
		string db_folder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\UsakoDX_Video_Library";
        private const string db_BGV = "TalbeDex_Video_Library";
		/// <summary>
		/// Full path of the database file: the folder, a backslash, db_BGV and the ".db" extension.
		/// </summary>
		string db_file = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\UsakoDX_Video_Library" + @"\" + db_BGV + ".db";

		/// <summary>
		/// Table names are spliced straight into SQL text, so they must stay plain identifiers with
		/// no spaces or quotes.
		/// </summary>
		private readonly string playlists_table = "playlists_data";
		private readonly string init_table = "init_data";
		private readonly string language_table = "language_data";

		private readonly string folder_order_table = "folder_order_data";
		private readonly string keyword_order_table = "keyword_order_data";
		private readonly string custom_order_table = "custom_order_data";
		private readonly string my_playlists_order_table = "my_playlists_order_data";


		/// <summary>
		/// Creates the folder only when the database file is missing, and Directory.CreateDirectory
		/// does nothing if the folder already exists. This must run before テーブルの作成, because that
		/// method opens a connection to a file inside this folder.
		/// </summary>
		public void データベースフォルダの作成()
		{
			if ( !File.Exists( db_file ) )
			{
				Directory.CreateDirectory( db_folder );
			}
			
		}

		/// <summary>
		/// Creates each of the seven tables only if テーブルの有無 reports it absent, so the call can be
		/// repeated on every start. An existing table is left as it is, so a column added to a
		/// create statement here does not reach databases made earlier. Each check opens its own
		/// second connection while this one is open.
		/// </summary>
		public void テーブルの作成()
		{

			//データベースファイルに接続
			using ( SQLiteConnection connection = new SQLiteConnection( "Data Source=" + db_file ) )
			using ( SQLiteCommand command = connection.CreateCommand() )
			{
				connection.Open();

				// Path is the primary key, so this table holds at most one row per file path. The
				// insert helpers fail on a path that is already present, which is why the public
				// insert-or-update methods look the path up first.
				if ( !テーブルの有無( db_file, playlists_table ) )
				{
					command.CommandText =
						$"create table { playlists_table } (" +
						"Path TEXT PRIMARY KEY," +
						"Alias TEXT," +
						"Thumnail TEXT," +
						"Filename TEXT," +
						"Memo TEXT," +
						"Heart INTEGER)";

					command.ExecuteNonQuery();
				}

				// The settings table gets one seeded row with id 0, which every setting reader and
				// writer selects with "ID = 0". SQLite matches column names without regard to
				// case, so ID and id name the same column.
				if ( !テーブルの有無( db_file, init_table ) )
				{
					command.CommandText =
					  $"create table { init_table } (" +
						"id INTEGER," +
						"YokoNumber INTEGER," +
						"YokoWidth INTEGER)";

					command.ExecuteNonQuery();

					// Defaults are 8 for YokoNumber and 168 for YokoWidth, and 選択_横数 and 選択_横幅
					// return these until they are changed.
					command.CommandText =
						  $"insert into { init_table } (" +
							"id," +
							"YokoNumber," +
							"YokoWidth) " +
							 "values(0,8,168);";

					command.ExecuteNonQuery();

				}

	


				// Same one-row layout as init_table, seeded with language code 1. The insert names
				// the column languageCode while the table declares LanguageCode, and SQLite treats
				// both as the same column.
				if ( !テーブルの有無( db_file, language_table ) )
				{
					command.CommandText =
					  $"create table { language_table } (" +
						"id INTEGER," +
						"LanguageCode INTEGER)";

					command.ExecuteNonQuery();

					command.CommandText =
						  $"insert into { language_table } (" +
							"id," +
							"languageCode) " +
							 "values(0,1);";

					command.ExecuteNonQuery();
				}


				// Rows are grouped by ParentFolder and ordered by OrderNumber. No insert into this
				// table supplies id, so it stays NULL.
				if ( !テーブルの有無( db_file, folder_order_table ) )
				{
					command.CommandText =
						$"create table { folder_order_table } (" +
						"id INTEGER," +
						"ParentFolder TEXT," +
						"FilePath TEXT," +
						"Alias TEXT," +
						"OrderNumber INTEGER," +
						"Heart INTEGER," +
						"PlayLength TEXT)";

					command.ExecuteNonQuery();
				}


				if ( !テーブルの有無( db_file, keyword_order_table ) )
				{
					command.CommandText =
						$"create table { keyword_order_table } (" +
						"id INTEGER," +
						"KeywordFolder TEXT," +
						"FilePath TEXT," +
						"Alias TEXT," +
						"OrderNumber INTEGER," +
						"Heart INTEGER," +
						"PlayLength TEXT)";

					command.ExecuteNonQuery();
				}

				// Custom playlist rows repeat MyFolderID and MyFolderName on every file row, so a
				// rename has to update all rows of a playlist, as カスタムプレイリストのリネーム does.
				if ( !テーブルの有無( db_file, custom_order_table ) )
				{
					command.CommandText =
						$"create table { custom_order_table } (" +
						"id INTEGER," +
						"MyFolderID TEXT," +
						"MyFolderName TEXT," +
						"FilePath TEXT," +
						"Alias TEXT," +
						"MyColor INTEGER," +
						"OrderNumber INTEGER," +
						"Heart INTEGER," +
						"PlayLength TEXT)";

					command.ExecuteNonQuery();
				}


				// One row per custom playlist, holding its color, its heart and its position in
				// LargeOrderNumber. The playlist's file rows stay in custom_order_table and are
				// linked to this table only by sharing the MyFolderID value.
				if ( !テーブルの有無( db_file, my_playlists_order_table ) )
				{
					command.CommandText =
						$"create table { my_playlists_order_table } (" +
						"id INTEGER," +
						"MyFolderID TEXT," +
						"MyFolderName TEXT," +
						"LargeMyColor INTEGER," +
						"LargeOrderNumber INTEGER," +
						"LargeHeart INTEGER " +
						")";
					command.ExecuteNonQuery();

				}

				connection.Close();

			};

		}

		/// <summary>
		/// Returns whether sqlite_master has a table of the given name. The count is read by the
		/// column name "count(*)", which is the name SQLite gives that unaliased expression. The
		/// db_file parameter shadows the field, but every caller passes the field.
		/// </summary>
		private bool テーブルの有無( string db_file, string db_table )
		{

			using ( SQLiteConnection connection = new SQLiteConnection( "Data Source=" + db_file ) )
			{
				connection.Open();
				using ( SQLiteCommand command = connection.CreateCommand() )
				{
					command.CommandText =
						$"select count(*) from sqlite_master where type='table' and name='{db_table}';";

					using ( SQLiteDataReader datas = command.ExecuteReader() )
					{
						datas.Read();

						if ( Convert.ToInt32( datas[ "count(*)" ].ToString() ) == 0 )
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


		/// <summary>
		/// Reads the language code from the row with ID 0. Rows are gathered into a list and the
		/// first one is returned, so if that row is missing the final indexing throws
		/// ArgumentOutOfRangeException rather than returning a default.
		/// </summary>
		public int 選択_言語()
		{
			//リターン用リスト
			List<int> settingdata = new List<int>();

			//データベースファイルに接続
			using ( SQLiteConnection connection = new SQLiteConnection( "Data Source=" + db_file ) )
			{
				connection.Open();

				using ( SQLiteCommand command = connection.CreateCommand() )
				{
					command.CommandText =
						  $" select languageCode  from { language_table} where ID = 0;";

					using ( SQLiteDataReader datas = command.ExecuteReader() )
					{
						while ( datas.Read() )
						{
							settingdata.Add( Int32.Parse( datas[ 0 ].ToString() ) );
						}
					}
					connection.Close();
				}
			}

			return settingdata[ 0 ];
		}

		/// <summary>
		/// Writes the code into the ID 0 row. If that row is missing, the update matches nothing
		/// and no error is raised. The int goes into the SQL as a bare number literal, so no
		/// quoting is needed.
		/// </summary>
		public void 更新_言語( int languageCode)
		{
			using ( SQLiteConnection connection = new SQLiteConnection( "Data Source=" + db_file ) )
			{
				connection.Open();
				using ( SQLiteTransaction transaction = connection.BeginTransaction() )
				{
					using ( SQLiteCommand command = connection.CreateCommand() )
					{
						command.CommandText =
							$"update {language_table} set languageCode = { languageCode } "
							+ $" where ID = 0;";

						command.ExecuteNonQuery();
					}
					transaction.Commit();
				}
				connection.Close();
			}
		}

		/// <summary>
		/// Same pattern as 選択_言語 against init_table, so on a freshly seeded database this returns
		/// 8.
		/// </summary>
		public int 選択_横数()
		{
			//リターン用リスト
			List<int> settingdata = new List<int>();

			//データベースファイルに接続
			using ( SQLiteConnection connection = new SQLiteConnection( "Data Source=" + db_file ) )
			{
				connection.Open();

				using ( SQLiteCommand command = connection.CreateCommand() )
				{
					command.CommandText =
						  $" select YokoNumber  from { init_table } where ID = 0;";

					using ( SQLiteDataReader datas = command.ExecuteReader() )
					{
						while ( datas.Read() )
						{
							settingdata.Add( Int32.Parse( datas[ 0 ].ToString() ) );
						}
					}
					connection.Close();
				}
			}

			return settingdata[ 0 ];
		}

		/// <summary>
		/// Returns YokoWidth of the ID 0 row, which is 168 on a freshly seeded database. A missing
		/// row throws on the indexing, as in 選択_言語.
		/// </summary>
		public int 選択_横幅()
		{
			//リターン用リスト
			List<int> settingdata = new List<int>();

			//データベースファイルに接続
			using ( SQLiteConnection connection = new SQLiteConnection( "Data Source=" + db_file ) )
			{
				connection.Open();

				using ( SQLiteCommand command = connection.CreateCommand() )
				{
					command.CommandText =
						  $" select YokoWidth  from { init_table } where ID = 0;";

					using ( SQLiteDataReader datas = command.ExecuteReader() )
					{
						while ( datas.Read() )
						{
							settingdata.Add( Int32.Parse( datas[ 0 ].ToString() ) );
						}
					}
					connection.Close();
				}
			}

			return settingdata[ 0 ];
		}

		/// <summary>
		/// Writes YokoNumber in the ID 0 row inside its own transaction, and later 選択_横数 calls see
		/// the new value.
		/// </summary>
		public void 更新_横数( int 横個数)
		{
			using ( SQLiteConnection connection = new SQLiteConnection( "Data Source=" + db_file ) )
			{
				connection.Open();
				using ( SQLiteTransaction transaction = connection.BeginTransaction() )
				{
					using ( SQLiteCommand command = connection.CreateCommand() )
					{
						command.CommandText =
							$"update {init_table} set YokoNumber = { 横個数 } "
							+ $" where ID = 0;";
						
						command.ExecuteNonQuery();
					}
					transaction.Commit();
				}
				connection.Close();
			}
		}

		/// <summary>
		/// Same as 更新_横数, but for YokoWidth.
		/// </summary>
		public void 更新_横幅( int 横幅)
		{
			using ( SQLiteConnection connection = new SQLiteConnection( "Data Source=" + db_file ) )
			{
				connection.Open();
				using ( SQLiteTransaction transaction = connection.BeginTransaction() )
				{
					using ( SQLiteCommand command = connection.CreateCommand() )
					{
						command.CommandText =
							$"update {init_table} set YokoWidth = { 横幅 } "
							+ $" where ID = 0;";

						command.ExecuteNonQuery();
					}
					transaction.Commit();
				}
				connection.Close();
			}
		}

		/// <summary>
		/// Chooses between insert and memo update by whether 検索結果 finds the path. 検索結果 returns null
		/// when playlists_table is missing, so テーブルの作成 must have run or the Count access throws. パス
		/// only decides the branch, because both the insert and the update use each item's own
		/// path.
		/// </summary>
		public void 追加か変更( string パス, List<ファイル> データ)
		{
			//クエリの検索結果の有無で処理
			if ( ( 検索結果( パス ) ).Count == 0 )
			{
				追加( データ);
			}
			else
			{
				更新( パス,データ);
			}

		}

		/// <summary>
		/// Only Memo is changed, and Alias, Thumnail, Filename and Heart keep their stored values.
		/// All updates share one transaction, so they become visible together at Commit.
		/// </summary>
		private void 更新( string パス, List<ファイル> データ)
		{
			using ( SQLiteConnection connection = new SQLiteConnection( "Data Source=" + db_file ) )
			{
				connection.Open();

				using ( SQLiteTransaction transaction = connection.BeginTransaction() )
				{
					foreach ( var item in データ )
					{
						using ( SQLiteCommand command = connection.CreateCommand() )
						{
							command.CommandText =
								$"update {playlists_table} set Memo = '{item.メモ.Replace( "'", "''" )}' "
								+ $" where Path = '{item.パス.Replace( "'", "''" )}';";
							command.ExecuteNonQuery();
						}

					}
					transaction.Commit();
				}
				connection.Close();
			}
		}

		/// <summary>
		/// Inserts all items in one transaction. If any insert fails, for example because its Path
		/// already exists, the exception skips Commit, and disposing the transaction rolls back the
		/// earlier inserts of the batch. Heart is written unquoted, as a number.
		/// </summary>
		private void 追加( List<ファイル> データ)
		{
			using ( SQLiteConnection connection = new SQLiteConnection( "Data Source=" + db_file ) )
			{
				connection.Open();

				using ( SQLiteTransaction transaction = connection.BeginTransaction() )
				{
					foreach ( var item in データ )
					{
						using ( SQLiteCommand command = connection.CreateCommand() )
						{
							command.CommandText =
								$"insert into {playlists_table} (" +
								    $"Path,"+
								    $"Alias,"+
								    $"Thumnail,"+
								    $"Filename,"+
								    $"Memo,"+
								    $"Heart) "+
									$"values("+
									$"   '{item.パス.Replace( "'", "''" )}',"+
									$"   '{item.エイリアス.Replace("'","''")}',"+
									$"   '{item.サムネイル.Replace("'","''")}',"+
									$"   '{item.ファイルネーム.Replace("'","''")}',"+
									$"   '{item.メモ.Replace("'","''")}',"+
									$"    {item.ハート});";
							command.ExecuteNonQuery();
						}

					}
					transaction.Commit();
				}
				connection.Close();
			}
		}

		/// <summary>
		/// Deletes every row of that keyword whose FilePath matches, duplicates included. A null
		/// ファイルのパス becomes an empty string in the interpolation, so it matches only rows with an
		/// empty FilePath.
		/// </summary>
		public void キーワードプレイリストからファイルの削除(string キーワード,string ファイルのパス)
		{
			using ( SQLiteConnection connection = new SQLiteConnection( "Data Source=" + db_file ) )
			{
				connection.Open();

				using ( SQLiteTransaction transaction = connection.BeginTransaction() )
				{
					using ( SQLiteCommand command = connection.CreateCommand() )
					{

						command.CommandText = $"delete from {     keyword_order_table } where KeywordFolder = '{キーワード.Replace( "'", "''" )}' and FilePath ='{ ファイルのパス?.Replace( "'", "''" ) }';";
						command.ExecuteNonQuery();
					}

					transaction.Commit();

				}
				connection.Close();
			}
		}

		/// <summary>
		/// Same as the keyword variant but keyed by ParentFolder. The row must be stored under
		/// exactly this folder string, and データグリッドの保存親フォルダ derives that string from each file's
		/// path.
		/// </summary>
		public void 親フォルダプレイリストからファイルの削除(string 親フォルダのパス,string ファイルのパス)
		{
			using ( SQLiteConnection connection = new SQLiteConnection( "Data Source=" + db_file ) )
			{
				connection.Open();

				using ( SQLiteTransaction transaction = connection.BeginTransaction() )
				{
					using ( SQLiteCommand command = connection.CreateCommand() )
					{
						
						command.CommandText = $"delete from {     folder_order_table } where ParentFolder = '{親フォルダのパス.Replace( "'", "''" )}' and FilePath ='{ ファイルのパス?.Replace( "'", "''" ) }';";
						command.ExecuteNonQuery();
					}
					
					transaction.Commit();
					
				}
				connection.Close();
			}
		}

		/// <summary>
		/// Adds one row with the given ID and the fixed default name. FilePath, Alias, Heart and
		/// PlayLength are empty strings, MyColor is 0 and OrderNumber is 1. The ID is not checked
		/// against existing rows.
		/// </summary>
		public void カスタムプレイリストの追加( string マイフォルダID )
		{
			string マイフォルダName = "新規プレイリスト";

			using ( SQLiteConnection connection = new SQLiteConnection( "Data Source=" + db_file ) )
			{
				connection.Open();

				using ( SQLiteTransaction transaction = connection.BeginTransaction() )
				{
					using ( SQLiteCommand command = connection.CreateCommand() )
					{
						command.CommandText =
							$"insert into {custom_order_table} (" +
							    $" MyFolderID," +
							    $"MyFolderName," +
							    $" FilePath," +
							    $"Alias," +
							    $"MyColor," +
							    $" OrderNumber," +
							    $"Heart," +
							    $"PlayLength) " +
							    $"values(" +
							    $"   '{マイフォルダID.Replace( "'", "''" )}'," +
							    $"   '{マイフォルダName.Replace( "'", "''" )}'," +
							    $"    ''" +
							    $",    ''" +
							    $",    0" +
							    $",    1" +
							    $",    ''" +
							    $",    '');";
						command.ExecuteNonQuery();
					}
					transaction.Commit();
				}
				connection.Close();
			}
		}

		/// <summary>
		/// Renames every row of the playlist in custom_order_table. The playlist's entry in
		/// my_playlists_order_table is renamed separately by 大プレイリストのリネーム.
		/// </summary>
		public void カスタムプレイリストのリネーム( string MyFolderID, string マイフォルダName )
		{
		
			using ( SQLiteConnection connection = new SQLiteConnection( "Data Source=" + db_file ) )
			{
				connection.Open();

				using ( SQLiteTransaction transaction = connection.BeginTransaction() )
				{
					using ( SQLiteCommand command = connection.CreateCommand() )
					{
						command.CommandText =
						"UPDATE " +
						$"{ custom_order_table} " +
						$"SET " +
						$" MyFolderName =" +
						$"   '{マイフォルダName.Replace( "'", "''" )}'" +
						$"  where MyFolderID = '{MyFolderID.Replace( "'", "''" )}';";
						command.ExecuteNonQuery();
					}
					transaction.Commit();
				}
				connection.Close();
			}
		}

		/// <summary>
		/// Appends one row per item to the target playlist, copying its ID and name from 格納場所, and
		/// keeps the existing rows. The new rows all get OrderNumber 0, so the OrderNumber-sorted
		/// queries put them before rows numbered from 1, in no fixed order among themselves.
		/// </summary>
		public void カスタムプレイリストの格納(List<一行の要素>複数変更内容, 大マイプレイリスト 格納場所 )
		{
			string MyFolderID = 格納場所.マイフォルダID;
			string マイフォルダName = 格納場所.マイフォルダName;


			using ( SQLiteConnection connection = new SQLiteConnection( "Data Source=" + db_file ) )
			{
				connection.Open();

				using ( SQLiteTransaction transaction = connection.BeginTransaction() )
				{
					using ( SQLiteCommand command = connection.CreateCommand() )
					{
						// One command object is reused: each pass replaces CommandText before
						// executing it, and the whole batch commits together.
						foreach ( 一行の要素 item in 複数変更内容 )
						{

							command.CommandText =
								$"insert into {custom_order_table} (" +
								$" MyFolderID," +
								$"MyFolderName," +
								$" FilePath," +
								$"Alias," +
								$"MyColor," +
								$" OrderNumber," +
								$"Heart," +
								$"PlayLength) " +
								$"values(" +
								$"   '{MyFolderID.Replace( "'", "''" )}'," +
								$"   '{マイフォルダName.Replace( "'", "''" )}'," +
								$"    '{item.FilePath.Replace( "'", "''" )}'" +
								$",    ''" +
								$",    0" +
								$",    0" +
								$",    {item.お気に入り度}" +
								$",   '{item.再生時間時間表記文字.Replace( "'", "''" )}');";
							command.ExecuteNonQuery();
						}
					}
					transaction.Commit();
				}
				connection.Close();
			}

		}

		/// <summary>
		/// Replaces the whole contents of one custom playlist with the grid rows and writes the
		/// given name onto every row. An empty collection leaves the playlist with no rows in
		/// custom_order_table.
		/// </summary>
		public void データグリッドの保存カスタム(ObservableCollection<一行の要素> myData, string マイフォルダID, string マイフォルダName)
		{
			using ( SQLiteConnection connection = new SQLiteConnection( "Data Source=" + db_file ) )
			{
				connection.Open();

				using ( SQLiteTransaction transaction = connection.BeginTransaction() )
				{
					using ( SQLiteCommand command = connection.CreateCommand() )
					{

						//削除
						command.CommandText = $"delete from {custom_order_table} where MyFolderID = '{マイフォルダID.Replace( "'", "''" )}';";
						command.ExecuteNonQuery();

						// The delete and the inserts share one transaction, so if an insert below
						// fails, the playlist keeps its old rows. OrderNumber starts at 1 and goes
						// up by one per grid row, so three rows are stored as 1, 2 and 3 in grid
						// order.

						long ラス順位 = 1;

						foreach ( 一行の要素 item in myData )
						{

							command.CommandText =
								$"insert into {custom_order_table} (" +
								$" MyFolderID," +
								$"MyFolderName," +
								$" FilePath," +
								$"Alias," +
								$"MyColor," +
								$" OrderNumber," +
								$"Heart," +
								$"PlayLength) " +
								$"values(" +
								$"   '{マイフォルダID.Replace( "'", "''" )}'," +
								$"   '{マイフォルダName.Replace( "'", "''" )}'," +
								$"    '{item.FilePath.Replace( "'", "''" )}'" +
								$",    ''" +
								$",    0" +
								$", {ラス順位}" +
								$",    {item.お気に入り度}" +
								$",   '{item.再生時間時間表記文字.Replace( "'", "''" )}');";
							command.ExecuteNonQuery();

							ラス順位 ++;

						}
					}

					transaction.Commit();
				}
				connection.Close();
			}
		}

		/// <summary>
		/// Replaces all rows of one keyword with the grid rows in grid order, numbering OrderNumber
		/// from 1 as the custom save does. The delete and the inserts commit together, and Alias is
		/// stored empty.
		/// </summary>
		public void データグリッドの保存キーワード( ObservableCollection<一行の要素> myData, string キーワード )
		{
			using ( SQLiteConnection connection = new SQLiteConnection( "Data Source=" + db_file ) )
			{
				connection.Open();

				using ( SQLiteTransaction transaction = connection.BeginTransaction() )
				{
					using ( SQLiteCommand command = connection.CreateCommand() )
					{

						//削除
						command.CommandText = $"delete from {keyword_order_table} where KeywordFolder = '{キーワード.Replace( "'", "''" )}';";
						command.ExecuteNonQuery();

						long ラス順位 = 1;

						foreach ( 一行の要素 item in myData )
						{

							command.CommandText =
								$"insert into {keyword_order_table} (" +
								$" KeywordFolder," +
								$" FilePath," +
								$"Alias," +
								$" OrderNumber," +
								$"Heart," +
								$"PlayLength) " +
								$"values(" +
								$"   '{キーワード.Replace( "'", "''" )}'," +
								$"   '{item.FilePath.Replace( "'", "''" )}'," +
								$"    ''" +
								$", {ラス順位}" +
								$",    {item.お気に入り度}" +
								$",   '{item.再生時間時間表記文字.Replace( "'", "''" )}');";
							command.ExecuteNonQuery();

							ラス順位 ++;

						}
					}

					transaction.Commit();
				}
				connection.Close();
			}
		}

		/// <summary>
		/// Deletes the rows stored under 親フォルダのパス, but each inserted row takes its ParentFolder
		/// from Path.GetDirectoryName of its own FilePath. For a file at C:\v\a.mp4, the stored
		/// folder is C:\v. A grid row whose file lies in another folder is therefore saved under
		/// that other folder.
		/// </summary>
		public void データグリッドの保存親フォルダ( ObservableCollection<一行の要素> myData, string 親フォルダのパス )
		{
			using ( SQLiteConnection connection = new SQLiteConnection( "Data Source=" + db_file ) )
			{
				connection.Open();

				using ( SQLiteTransaction transaction = connection.BeginTransaction() )
				{
					using ( SQLiteCommand command = connection.CreateCommand() )
					{

						//削除
						command.CommandText = $"delete from {folder_order_table} where ParentFolder = '{親フォルダのパス.Replace( "'", "''" )}';";
						command.ExecuteNonQuery();

						long ラス順位 = 1;

						foreach ( 一行の要素 item in myData )
						{

							command.CommandText =
								$"insert into {folder_order_table} (" +
								$" ParentFolder," +
								$" FilePath," +
								$"Alias," +
								$" OrderNumber," +
								$"Heart," +
								$"PlayLength) " +
								$"values(" +
								$"   '{Path.GetDirectoryName(item.FilePath).Replace( "'", "''" )}'," +
								$"   '{item.FilePath.Replace( "'", "''" )}'," +
								$"    ''" +
								$", {ラス順位}" +
								$",    {item.お気に入り度}" +
								$",   '{item.再生時間時間表記文字.Replace( "'", "''" )}');";
							command.ExecuteNonQuery();

							ラス順位 ++;

						}
					}

					transaction.Commit();
				}
				connection.Close();
			}
		}

		/// <summary>
		/// Returns null when the keyword table is missing and an empty list when the keyword has no
		/// rows, so callers need to handle both. OrderNumber and Heart go through Int32.Parse,
		/// which throws on a stored value that is not numeric.
		/// </summary>
		public List<キーワードプレイリスト> キーワードフォルダの検索結果( string キーワード )
		{
			//リターン用リスト
			List<キーワードプレイリスト> 根出力リスト = new List<キーワードプレイリスト>();

			if ( !テーブルの有無( db_file, keyword_order_table ) )
			{
				return null;
			}

			//データベースファイルに接続
			using ( SQLiteConnection connection = new SQLiteConnection( "Data Source=" + db_file ) )
			{
				connection.Open();

				using ( SQLiteCommand command = connection.CreateCommand() )
				{
					command.CommandText =
						  $" select KeywordFolder,FilePath,Alias,OrderNumber,Heart,PlayLength  from {keyword_order_table} where KeywordFolder = '{キーワード.Replace( "'", "''" )}' order by OrderNumber;";

					using ( SQLiteDataReader datas = command.ExecuteReader() )
					{
						while ( datas.Read() )
						{
							キーワードプレイリスト プレイリスト = new キーワードプレイリスト(
								datas[ 0 ].ToString(),
								datas[ 1 ].ToString(),
								datas[ 2 ].ToString(),
								Int32.Parse( datas[ 3 ].ToString() ),
								Int32.Parse( datas[ 4 ].ToString() ),
								datas[ 5 ].ToString()
								);

							根出力リスト.Add( プレイリスト );

						}
					}
					connection.Close();
				}
			}

			return 根出力リスト;
		}

		
		/// <summary>
		/// Returns the rows of one custom playlist sorted by OrderNumber. The stored MyColor
		/// integer is cast to ConsoleColor, so 0 becomes ConsoleColor.Black. A null result means
		/// the table is missing.
		/// </summary>
		public List<マイプレイリスト> カスタムの検索結果( string マイフォルダID )
		{
			//リターン用リスト
			List<マイプレイリスト> 根出力リスト = new List<マイプレイリスト>();

			if ( !テーブルの有無( db_file, custom_order_table ) )
			{
				return null;
			}
			
			//データベースファイルに接続
			using ( SQLiteConnection connection = new SQLiteConnection( "Data Source=" + db_file ) )
			{
				connection.Open();

				using ( SQLiteCommand command = connection.CreateCommand() )
				{
					command.CommandText =
						  $" select MyFolderID,MyFolderName,FilePath,Alias,MyColor,OrderNumber,Heart,PlayLength  from {custom_order_table } where MyFolderID = '{マイフォルダID.Replace("'","''")}' order by OrderNumber;";

					using ( SQLiteDataReader datas = command.ExecuteReader() )
					{
						while ( datas.Read() )
						{
							マイプレイリスト プレイリスト = new マイプレイリスト(
								datas[ 0 ].ToString(),
								datas[ 1 ].ToString(),
								datas[ 2 ].ToString(),
								datas[ 3 ].ToString(),
								(ConsoleColor)Int32.Parse( datas[ 4 ].ToString() ),
								Int32.Parse( datas[ 5 ].ToString() ),
								Int32.Parse( datas[ 6 ].ToString() ),
								datas[ 7 ].ToString()
								);

							根出力リスト.Add( プレイリスト );

						}
					}
					connection.Close();
				}
			}

			return 根出力リスト;
		}

		/// <summary>
		/// Rewrites the playlist order table from the collection. The first connection deletes the
		/// rows and commits; then a second connection inserts one row per playlist, with
		/// LargeOrderNumber 1, 2, 3 and so on in collection order. Because the two steps commit
		/// separately, a failed insert leaves the table with its old rows removed and none of the
		/// new ones added.
		/// </summary>
		public void 大プレイリストの登録(ObservableCollection<大マイプレイリスト> myLargePlaylists)
		{

			if ( !テーブルの有無( db_file, my_playlists_order_table ) )
			{
				return ;
			}

			using ( SQLiteConnection connection = new SQLiteConnection( "Data Source=" + db_file ) )
			{
				connection.Open();

				using ( SQLiteTransaction transaction = connection.BeginTransaction() )
				{
					using ( SQLiteCommand command = connection.CreateCommand() )
					{
						// The delete sits inside the loop, so it runs once per playlist and the
						// repeats change nothing. With an empty collection it never runs, and the
						// old rows stay.
						foreach ( 大マイプレイリスト item in myLargePlaylists )
						{
							command.CommandText =
								$" delete from { my_playlists_order_table} ;";

							command.ExecuteNonQuery();
						}

						transaction.Commit();
					}
					connection.Close();
				}
			}

			using ( SQLiteConnection connection = new SQLiteConnection( "Data Source=" + db_file ) )
			{
				connection.Open();

				using ( SQLiteTransaction transaction = connection.BeginTransaction() )
				{
					using ( SQLiteCommand command = connection.CreateCommand() )
					{
						int count = 1;

						foreach ( 大マイプレイリスト item in myLargePlaylists )
						{
							// LargeMyColor stores the enum's integer value, which 大プレイリストの全文 casts
							// back to ConsoleColor.
							command.CommandText =
								$" insert into {my_playlists_order_table} " +
								$"(MyFolderID,MyFolderName,LargeMyColor,LargeOrderNumber,LargeHeart ) " +
								$" values (" +
								$"   '{item.マイフォルダID.Replace( "'", "''" )}'," +
								$"   '{item.マイフォルダName.Replace( "'", "''" )}'," +
								$"    {(int)item.大色}," +
								$"    {count}," +
								$"    {item.大ハート});";
							command.ExecuteNonQuery();
							count++;
						}
						transaction.Commit();
					}
					connection.Close();
					
				}
			}
		}
		

		/// <summary>
		/// Removes one file from one custom playlist. Every row with that FilePath and MyFolderID
		/// goes, so a file that appears twice loses both rows. Does nothing if the table is
		/// missing.
		/// </summary>
		public void マイプレイリストの削除(一行の要素 yousoItem, string 大マイプレイリストのID)
		{
			
			if ( !テーブルの有無( db_file, custom_order_table ) )
			{
				return;
			}
			
			using ( SQLiteConnection connection = new SQLiteConnection( "Data Source=" + db_file ) )
			{
				connection.Open();

				using ( SQLiteTransaction transaction = connection.BeginTransaction() )
				{
					using ( SQLiteCommand command = connection.CreateCommand() )
					{
						command.CommandText =
							$" delete from {custom_order_table}" +
							$"  where FilePath = '{yousoItem.FilePath.Replace( "'", "''" )}' and " +
							$"  MyFolderID = '{大マイプレイリストのID.Replace( "'", "''" )}';";
						command.ExecuteNonQuery();
						transaction.Commit();
					}
					connection.Close();
				}
			}
			
		}

		/// <summary>
		/// Removes all file rows of the playlist from custom_order_table only. Its entry in
		/// my_playlists_order_table stays until 大マイプレイリストの削除 is called.
		/// </summary>
		public void マイプレイリストの削除( 大マイプレイリスト dplItem)
		{

			if ( !テーブルの有無( db_file, custom_order_table ) )
			{
				return;
			}

			using ( SQLiteConnection connection = new SQLiteConnection( "Data Source=" + db_file ) )
			{
				connection.Open();

				using ( SQLiteTransaction transaction = connection.BeginTransaction() )
				{
					using ( SQLiteCommand command = connection.CreateCommand() )
					{
						command.CommandText =
							$" delete from {custom_order_table}" +
							$"  where MyFolderID = '{dplItem.マイフォルダID.Replace( "'", "''" )}';";
						command.ExecuteNonQuery();
						transaction.Commit();
					}
					connection.Close();
				}
			}

		}


		/// <summary>
		/// Removes the playlist's entry from the order table and leaves its file rows in
		/// custom_order_table untouched.
		/// </summary>
		public void 大マイプレイリストの削除( 大マイプレイリスト dplItem )
		{

			if ( !テーブルの有無( db_file, my_playlists_order_table ) )
			{
				return;
			}

			using ( SQLiteConnection connection = new SQLiteConnection( "Data Source=" + db_file ) )
			{
				connection.Open();

				using ( SQLiteTransaction transaction = connection.BeginTransaction() )
				{
					using ( SQLiteCommand command = connection.CreateCommand() )
					{
						command.CommandText =
							$" delete from {my_playlists_order_table}" +
							$"  where MyFolderID = '{dplItem.マイフォルダID.Replace( "'", "''" )}';";
						command.ExecuteNonQuery();
						transaction.Commit();
					}
					connection.Close();
				}
			}

		}


		/// <summary>
		/// Reads every playlist entry sorted by LargeOrderNumber and casts LargeMyColor back to
		/// ConsoleColor. The transaction only wraps the read, so its Commit writes nothing. A null
		/// result means the table is missing.
		/// </summary>
		public ObservableCollection<大マイプレイリスト> 大プレイリストの全文()
		{

			//リターン用リスト
			ObservableCollection<大マイプレイリスト> 根出力リスト = new ObservableCollection<大マイプレイリスト>();
			
			if ( !テーブルの有無( db_file, my_playlists_order_table ) )
			{
				return null;
			}

			//データベースファイルに接続
			using ( SQLiteConnection connection = new SQLiteConnection( "Data Source=" + db_file ) )
			{
				connection.Open();

				using ( SQLiteTransaction transaction = connection.BeginTransaction() )
				{
					using ( SQLiteCommand command = connection.CreateCommand() )
					{
						command.CommandText =
							  $" select MyFolderID,MyFolderName,LargeMyColor,LargeOrderNumber,LargeHeart   from {my_playlists_order_table}  order by LargeOrderNumber;";

						using ( SQLiteDataReader datas = command.ExecuteReader() )
						{
							while ( datas.Read() )
							{
								大マイプレイリスト プレイリスト = new 大マイプレイリスト(
									datas[ 0 ].ToString(),
									datas[ 1 ].ToString(),
									(ConsoleColor)Int32.Parse( datas[ 2 ].ToString()),
									Int32.Parse( datas[ 3 ].ToString() ),
									Int32.Parse( datas[ 4 ].ToString() )
									);

								根出力リスト.Add( プレイリスト );

							}
						}
						transaction.Commit();
					}
					connection.Close();
				}
			}

			return 根出力リスト;
		}

		/// <summary>
		/// Renames only the order-table entry. The name repeated on the file rows in
		/// custom_order_table is changed by カスタムプレイリストのリネーム.
		/// </summary>
		public void 大プレイリストのリネーム(string MyFolderID, string マイフォルダName)
		{
			using ( SQLiteConnection connection = new SQLiteConnection( "Data Source=" + db_file ) )
			{
				connection.Open();

				using ( SQLiteTransaction transaction = connection.BeginTransaction() )
				{
					using ( SQLiteCommand command = connection.CreateCommand() )
					{
						command.CommandText =
						"UPDATE " +
						$"{ my_playlists_order_table} " +
						$"SET " +
						$" MyFolderName =" +
						$"   '{マイフォルダName.Replace( "'", "''" )}'" +
						$"  where MyFolderID = '{MyFolderID.Replace( "'", "''" )}';";
						command.ExecuteNonQuery();
					}
					transaction.Commit();
				}
				connection.Close();
			}
		}

		/// <summary>
		/// Looks up one path in playlists_table; since Path is the primary key, the list has zero
		/// or one entries. It returns null, not an empty list, when the table is missing. Each ファイル
		/// is built from Path, Alias, Thumnail, Filename, Memo and Heart in that order.
		/// </summary>
		public List<ファイル> 検索結果( string パス )
		{
			//リターン用リスト
			List<ファイル> 根出力リスト = new List<ファイル>();
			
			if ( !テーブルの有無( db_file, playlists_table ) )
			{
			return null;
			}

			//データベースファイルに接続
			using ( SQLiteConnection connection = new SQLiteConnection( "Data Source=" + db_file ) )
			{
				connection.Open();

				using ( SQLiteCommand command = connection.CreateCommand() )
				{
					command.CommandText =
						  $" select Path,Alias,Thumnail,Filename,Memo,Heart  from { playlists_table } where Path = '{パス.Replace("'","''")}';";

					using ( SQLiteDataReader datas = command.ExecuteReader() )
					{
						while ( datas.Read() )
						{
							ファイル file = new ファイル( datas[ 0 ].ToString(), datas[ 1 ].ToString(),datas[ 2 ].ToString(),datas[ 3 ].ToString(),datas[ 4 ].ToString(),Int32.Parse( datas[ 5 ].ToString()) );

							根出力リスト.Add( file );

						}
					}
					connection.Close();
				}
			}

			return 根出力リスト;
		}

		/// <summary>
		/// Returns all custom playlist rows sorted only by OrderNumber, so rows of different
		/// playlists are interleaved and not grouped by MyFolderID.
		/// </summary>
		public List<マイプレイリスト> カスタムの全文()
		{

			//リターン用リスト
			List<マイプレイリスト> 根出力リスト = new List<マイプレイリスト>();

			if ( !テーブルの有無( db_file, custom_order_table ) )
			{
				return null;
			}
			
			//データベースファイルに接続
			using ( SQLiteConnection connection = new SQLiteConnection( "Data Source=" + db_file ) )
			{
				connection.Open();

				using ( SQLiteCommand command = connection.CreateCommand() )
				{
					command.CommandText =
						  $" select MyFolderID,MyFolderName,FilePath,Alias,MyColor,OrderNumber,Heart,PlayLength  from {custom_order_table } order by OrderNumber;";

					using ( SQLiteDataReader datas = command.ExecuteReader() )
					{
						while ( datas.Read() )
						{
							マイプレイリスト プレイリスト = new マイプレイリスト(
								datas[ 0 ].ToString(),
								datas[ 1 ].ToString(),
								datas[ 2 ].ToString(),
								datas[ 3 ].ToString(),
								(ConsoleColor)Int32.Parse( datas[ 4 ].ToString() ),
								Int32.Parse( datas[ 5 ].ToString() ),
								Int32.Parse( datas[ 6 ].ToString() ),
								datas[ 7 ].ToString()
								);

							根出力リスト.Add( プレイリスト );

						}
					}
					connection.Close();
				}
			}

			return 根出力リスト;
		}
		
		/// <summary>
		/// Returns every row of playlists_table. There is no ORDER BY, so the order is whatever
		/// SQLite returns. A null result means the table is missing.
		/// </summary>
		public List<ファイル> 全文()
		{

			//リターン用リスト
			List<ファイル> 根出力リスト = new List<ファイル>();

			if (!テーブルの有無( db_file, playlists_table ) )
			{
				return null;
			}


			//データベースファイルに接続
			using ( SQLiteConnection connection = new SQLiteConnection( "Data Source=" + db_file ) )
			{
				connection.Open();

				using ( SQLiteCommand command = connection.CreateCommand() )
				{
					command.CommandText =
						  $" select Path,Alias,Thumnail,Filename,Memo,Heart  from {playlists_table};";

					using ( SQLiteDataReader datas = command.ExecuteReader() )
					{
						while ( datas.Read() )
						{
							ファイル file = new ファイル( datas[ 0 ].ToString(), datas[ 1 ].ToString(), datas[ 2 ].ToString(), datas[ 3 ].ToString(), datas[ 4 ].ToString(), Int32.Parse( datas[ 5 ].ToString() ) );

							根出力リスト.Add( file );

						}
					}
					connection.Close();
				}
			}

			return 根出力リスト;
		}
		
		/// <summary>
		/// Same insert-or-update choice as 追加か変更, for a single grid row, and it likewise needs
		/// playlists_table to exist.
		/// </summary>
		public void メモの追加か変更( 一行の要素 item )
		{
			//クエリの検索結果の有無で処理
			if ( (検索結果( item.FilePath ) ).Count == 0)
			{
				メモの追加( item );

			}
			else
			{
				メモの更新( item );
			}
		}

		/// <summary>
		/// Changes only Memo for the row matching item.FilePath.
		/// </summary>
		private void メモの更新( 一行の要素 item )
		{
			using ( SQLiteConnection connection = new SQLiteConnection( "Data Source=" + db_file ) )
			{
				connection.Open();

				using ( SQLiteTransaction transaction = connection.BeginTransaction() )
				{
					using ( SQLiteCommand command = connection.CreateCommand() )
					{
						command.CommandText =
							$"update {playlists_table} set Memo = '{item.メモ.Replace("'","''")}'  where Path = '{item.FilePath.Replace("'","''")}';";
						command.ExecuteNonQuery();
					}
					transaction.Commit();
				}
				connection.Close();
			}

		}

		/// <summary>
		/// New rows start with empty Alias and Thumnail. Because Alias is empty, a later
		/// 再生時間表記文字を追加する call for this path computes the play length and stores it there.
		/// </summary>
		private void メモの追加( 一行の要素 item )
		{
			using ( SQLiteConnection connection = new SQLiteConnection( "Data Source=" + db_file ) )
			{
				connection.Open();

				using ( SQLiteTransaction transaction = connection.BeginTransaction() )
				{
					using ( SQLiteCommand command = connection.CreateCommand() )
					{
						command.CommandText =
							$"insert into {playlists_table} (Path,Alias,Thumnail,Filename,Memo,Heart) values(   '{item.FilePath.Replace("'","''")}',   '',   '',   '{item.FileName.Replace("'","''")}',   '{item.メモ.Replace("'","''")}',    {item.お気に入り度});";
						command.ExecuteNonQuery();
					}
					transaction.Commit();
				}
				connection.Close();
			}
		}

		/// <summary>
		/// Insert-or-update for the heart value, using the same lookup as メモの追加か変更.
		/// </summary>
		public void お気に入り度の追加か変更( 一行の要素 item )
		{
			//クエリの検索結果の有無で処理
			if ( (検索結果( item.FilePath ) ).Count == 0)
			{
				お気に入り度の追加( item );
			}
			else
			{
				お気に入り度の更新( item );
			}
		}

		/// <summary>
		/// Heart is written as a bare number taken from item.お気に入り度.
		/// </summary>
		private void お気に入り度の更新( 一行の要素 item )
		{
			using ( SQLiteConnection connection = new SQLiteConnection( "Data Source=" + db_file ) )
			{
				connection.Open();

				using ( SQLiteTransaction transaction = connection.BeginTransaction() )
				{
					using ( SQLiteCommand command = connection.CreateCommand() )
					{
						command.CommandText = 
							$"update {playlists_table} set Heart =  {item.お気に入り度}  where Path = '{item.FilePath.Replace("'","''")}';";
						command.ExecuteNonQuery();
					}
					transaction.Commit();
				}
				connection.Close();
			}

		}

		/// <summary>
		/// Inserts the same full row as メモの追加, memo included. Whichever of the two runs first
		/// creates the row, and the other then only updates its own column.
		/// </summary>
		private void お気に入り度の追加( 一行の要素 item )
		{
			using ( SQLiteConnection connection = new SQLiteConnection( "Data Source=" + db_file ) )
			{
				connection.Open();

				using ( SQLiteTransaction transaction = connection.BeginTransaction() )
				{
					using ( SQLiteCommand command = connection.CreateCommand() )
					{
						command.CommandText =
							$"insert into {playlists_table} (Path,Alias,Thumnail,Filename,Memo,Heart) values(   '{item.FilePath.Replace("'","''")}',   '',   '',   '{item.FileName.Replace("'","''")}',   '{item.メモ.Replace("'","''")}',    {item.お気に入り度});";
						command.ExecuteNonQuery();
					}

					transaction.Commit();
				}
				connection.Close();
			}
		}

		/// <summary>
		/// Play-length strings are cached in the Alias column of playlists_table. For a path
		/// already cached, the stored string is returned without touching the file. An empty cached
		/// value triggers a computation by FFなんとか, and the result is then inserted as a new row or
		/// written over Alias in the existing row. When playlists_table is missing, Get再生時間FromDB
		/// returns null rather than "", so this method returns null without computing anything.
		/// </summary>
		public string 再生時間表記文字を追加する( 一行の要素 item )
		{
			string 再生時間時間表記文字 = "";
			string ファイルパス = item.FilePath;

			再生時間時間表記文字 = Get再生時間FromDB( ファイルパス);

			if ( 再生時間時間表記文字 == "" )
			{
				// The row is looked up to choose between insert and update below. A row that
				// exists but has an empty Alias takes the update branch.
				List<ファイル> 検索リスト = 検索結果( ファイルパス );
				再生時間時間表記文字 = new FFなんとか( ファイルパス ).再生時間時間表記文字;

				if ( 検索リスト == null || 検索リスト.Count == 0 )
				{
					再生時間追加( item, 再生時間時間表記文字 );
				}
				else
				{
					再生時間更新( item, 再生時間時間表記文字 );
				}
			}

			return 再生時間時間表記文字;
		}

		/// <summary>
		/// Inserts a row with the play-length string in Alias, together with the item's path, file
		/// name, memo and heart, and leaves Thumnail empty.
		/// </summary>
		private void 再生時間追加( 一行の要素 item, string h_再生時間表記文字 )
		{
			using ( SQLiteConnection connection = new SQLiteConnection( "Data Source=" + db_file ) )
			{
				connection.Open();

				using ( SQLiteTransaction transaction = connection.BeginTransaction() )
				{
					using ( SQLiteCommand command = connection.CreateCommand() )
					{
						command.CommandText =
							$"insert into {playlists_table} (Path,Alias,Thumnail,Filename,Memo,Heart) values(   '{item.FilePath.Replace("'","''")}'," +
							$"   '{h_再生時間表記文字?.Replace("'","''")}'," +
							$"   '',   '{item.FileName.Replace("'","''")}',   '{item.メモ.Replace("'","''")}',    {item.お気に入り度});";
						command.ExecuteNonQuery();

						try
						{
							transaction.Commit();
						}
						catch
						{

						}
					}
					connection.Close();
				}
			}

		}

		/// <summary>
		/// Overwrites only Alias, so memo, heart and the other columns keep their values.
		/// </summary>
		private void 再生時間更新( 一行の要素 item, string h_再生時間表記文字 )
		{

			using ( SQLiteConnection connection = new SQLiteConnection( "Data Source=" + db_file ) )
			{
				connection.Open();

				using ( SQLiteTransaction transaction = connection.BeginTransaction() )
				{
					using ( SQLiteCommand command = connection.CreateCommand() )
					{
						command.CommandText = $"update {playlists_table} set Alias =  '{h_再生時間表記文字?.Replace("'","''")}'  where Path = '{item.FilePath.Replace("'","''")}';";

						command.ExecuteNonQuery();
					}
					transaction.Commit();
				}
				connection.Close();
			}

		}

		/// <summary>
		/// Returns the Alias of the row for h_パス, or "" when no row exists, so "" stands both for
		/// no row and for a row with nothing cached. It returns null only when the table is
		/// missing.
		/// </summary>
		private string Get再生時間FromDB(string h_パス)
		{
			string 再生時間時間表記文字 = "";

			List<ファイル> 根出力リスト = new List<ファイル>();

			if (! テーブルの有無(db_file, playlists_table) )
			{
				return null;
			}

			//データベースファイルに接続
			using ( SQLiteConnection connection = new SQLiteConnection( "Data Source=" + db_file ) )
			{
				connection.Open();

				using ( SQLiteCommand command = connection.CreateCommand() )
				{
					command.CommandText =
						  $" select Path,Alias,Thumnail,Filename,Memo,Heart  from {playlists_table} where Path = '{h_パス.Replace("'","''")}';";

					using ( SQLiteDataReader datas = command.ExecuteReader() )
					{
						while ( datas.Read() )
						{
							ファイル file = new ファイル( datas[ 0 ].ToString(), datas[ 1 ].ToString(), datas[ 2 ].ToString(), datas[ 3 ].ToString(), datas[ 4 ].ToString(), Int32.Parse( datas[ 5 ].ToString() ) );

							根出力リスト.Add( file );

						}
					}
					connection.Close();
				}
			}

			if(根出力リスト.Count == 0)
			{
				再生時間時間表記文字 = "";
			}
			else
			{
				再生時間時間表記文字 = 根出力リスト[0].エイリアス;
			}

			return 再生時間時間表記文字;
		}
	}
}

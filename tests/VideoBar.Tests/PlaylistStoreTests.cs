/*
 * Checks the TblPlaylists writers and the old playlist store, reading results back with plain SQL.
 * For TblPlaylists, the tests cover how each add method sets order and target. They also cover
 * removal by parent folder, registration string, target and playlist number, normalizing
 * registration times, and storing a fractional length under a comma culture. For the old store, DB
 * creates its tables, and items and playlists are cleared.
 */
using System.Collections.Generic;
using System.Linq;
using VideoBar.Models;
using Xunit;

namespace VideoBar.Tests
{
    /// <summary>M12 and M14: the playlists table and the old playlist store, read back with plain SQL.</summary>
    public class PlaylistStoreTests
    {
        static readonly string Db = TestEnv.Db(@"GreatPlayer\GreatPlayer.db");

        /// <summary>
        /// Rows come back in insertion order so positions match the lists as added.
        /// </summary>
        static List<string[]> Rows(string where)
        {
            return TestEnv.Sql(Db, "select tPath, iOrder, iTargetDB, tRegisterDateTime from TblPlaylists where " + where + " order by rowid");
        }

        [Fact]
        public void Playlist_rows_are_added_in_order_and_removed_by_folder_name_target_and_number()
        {
            var t = new プレイリスツテーブル();
            t.プレイリスツテーブルの作成();
            // アイテムの追加 keeps the given orders 5 and 6. The item adders renumber from 0, turning 9
            // and 9 into 0 and 1; the single overload stores 7 as iTargetDB with order 0.
            t.アイテムの追加(new List<プレイリスツテーブル>
            {
                new プレイリスツテーブル { I_PlaylistsNo = 2, S_ParentName = "/f", S_Path = "/f/a.mp4", I_Order = 5 },
                new プレイリスツテーブル { I_PlaylistsNo = 2, S_ParentName = "/f", S_Path = "/f/it's.mp4", I_Order = 6 },
            });
            t.プレイリスツアイテムの追加(new List<プレイリスツテーブル>
            {
                new プレイリスツテーブル { I_PlaylistsNo = 3, S_Path = "/g/a.mp4", S_RegisterDateTime = "listG1", I_Order = 9 },
                new プレイリスツテーブル { I_PlaylistsNo = 3, S_Path = "/g/b.mp4", S_RegisterDateTime = "listG1", I_Order = 9 },
            });
            t.プレイリスツアイテムの追加(7, new プレイリスツテーブル { I_PlaylistsNo = 4, S_Path = "/h/a.mp4", I_Order = 9 });

            Assert.Equal(new[] { "5", "6" }, Rows("iPlaylistsNo = 2").Select(r => r[1]));
            Assert.Equal(new[] { "0", "1" }, Rows("iPlaylistsNo = 3").Select(r => r[1]));
            Assert.Equal(new[] { "/h/a.mp4", "0", "7" }, Rows("iPlaylistsNo = 4").Single().Take(3));

            // Removal by parent folder and path leaves the apostrophe file in place.
            t.親フォルダプレイリストからファイルの削除("/f", "/f/a.mp4");
            Assert.Equal("/f/it's.mp4", Rows("iPlaylistsNo = 2").Single()[0]);
            // Cleanup by the registration string listG1 removes both of playlist 3's rows.
            t.アイテムのごみ掃除("listG1");
            Assert.Empty(Rows("iPlaylistsNo = 3"));
            t.プレイリスツテーブルの削除(7);
            Assert.Empty(Rows("iPlaylistsNo = 4"));
            t.プレイリスツテーブルの全削除(2);
            Assert.Empty(Rows("iPlaylistsNo = 2"));
        }

        [Fact]
        public void Registration_times_in_both_old_layouts_become_one_sortable_form()
        {
            var t = new プレイリスツテーブル();
            t.プレイリスツテーブルの作成();
            t.アイテムの追加(new List<プレイリスツテーブル>
            {
                new プレイリスツテーブル { I_PlaylistsNo = 5, S_RegisterDateTime = "str20190405_123456.7" },
                new プレイリスツテーブル { I_PlaylistsNo = 5, S_RegisterDateTime = "2018/07/18 09:05:03.78" },
                new プレイリスツテーブル { I_PlaylistsNo = 5, S_RegisterDateTime = "2020-01-02 03:04:05.006" },
                new プレイリスツテーブル { I_PlaylistsNo = 5, S_RegisterDateTime = "" },
            });

            t.登録日時の表現を統一する();

            // 2018/07/18 09:05:03.78 becomes .078, an already normalized time is unchanged and an
            // empty time stays empty.
            Assert.Equal(new[] { "2019-04-05 12:34:56.007", "2018-07-18 09:05:03.078", "2020-01-02 03:04:05.006", "" },
                Rows("iPlaylistsNo = 5").Select(r => r[3]));
            t.プレイリスツテーブルの全削除(5);
        }

        [Fact]
        public void A_fractional_length_is_stored_with_a_decimal_point_in_any_culture()
        {
            var t = new プレイリスツテーブル();
            t.プレイリスツテーブルの作成();
            TestEnv.Comma(() => t.アイテムの追加(new List<プレイリスツテーブル> { new プレイリスツテーブル { I_PlaylistsNo = 6, R_PlayLength = 1.5 } }));
            // The length is stored as 1.5 even while the current culture formats decimals with a
            // comma.
            Assert.Equal("1.5", TestEnv.Sql(Db, "select rPlayLength from TblPlaylists where iPlaylistsNo = 6").Single()[0]);
            t.プレイリスツテーブルの全削除(6);
        }

        [Fact]
        public void Old_store_makes_its_tables_and_clears_items_by_name_and_all_playlists()
        {
            var db = new DB();
            db.フォトズテーブルの作成();
            // A second construction over the existing T_BGV file is expected to succeed.
            new DB();
            string file = TestEnv.Db(@"T_BGV\T_BGV.db");
            const string columns = " (t_P_Name,t_A_Path,t_T_Name,i_A,i_R,i_G,i_B,i_Heart,i_Order) values ('P1','/a','a',255,0,0,0,1,0), ('P2','/b','b',255,0,0,0,0,1)";
            TestEnv.Sql(file, "insert into items_data" + columns);
            TestEnv.Sql(file, "insert into playlists_data" + columns);

            // Cleanup by name removes P1 from items_data only, and the full delete empties
            // playlists_data.
            db.アイテムのごみ掃除("P1");
            db.プレイリスツの全削除();

            Assert.Equal(new[] { "P2" }, TestEnv.Sql(file, "select t_P_Name from items_data").Select(r => r[0]));
            Assert.Empty(TestEnv.Sql(file, "select * from playlists_data"));
        }
    }
}

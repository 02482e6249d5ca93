/*
 * Exercises フォトズテーブル's writers and reads the results back with plain SQL on the player database.
 * Heart and play-count updates are checked against rows that share one path but differ in playlist
 * number and target. Deletion is checked by path, by order and by registration time, after
 * registration times are rewritten to one form. Each test clears its own playlist numbers at the
 * end.
 */
using System.Collections.Generic;
using System.Linq;
using VideoBar.Models;
using Xunit;

namespace VideoBar.Tests
{
    /// <summary>M13: フォトズテーブル's writers, read back with plain SQL.</summary>
    public class PhotosTableTests
    {
        static readonly string Db = TestEnv.Db(@"GreatPlayer\GreatPlayer.db");
        const string Time = "2020-01-01 00:00:00.000";

        /// <summary>
        /// Ordering by rowid returns rows in insertion order, so row positions match the order of
        /// the Add calls.
        /// </summary>
        static List<string[]> Rows(string where)
        {
            return TestEnv.Sql(Db, "select iPlaylistsNo, iTargetDB, iHeart, iPlayCount, tPlayDateTime, tRegisterDateTime, tAlias from TblPhotos where " + where + " order by rowid");
        }

        /// <summary>
        /// Registration defaults to an already normalized time, so only the explicitly odd values
        /// in the deletion test get rewritten.
        /// </summary>
        static フォトズテーブル Photo(int no, int target, int order, string path, string registered = Time)
        {
            return new フォトズテーブル { I_PlaylistsNo = no, I_TargetDB = target, I_Order = order, S_Path = path, S_RegisterDateTime = registered };
        }

        [Fact]
        public void Play_counts_and_hearts_change_only_the_rows_they_name()
        {
            var p = new フォトズテーブル();
            p.フォトズテーブルの作成();
            var quoted = Photo(11, 0, 0, "/ph/a.jpg");
            quoted.S_Alias = "say \"hi\"";
            p.アイテムの追加(new List<フォトズテーブル> { quoted, Photo(12, 5, 0, "/ph/a.jpg") });
            p.アイテムの追加(Photo(13, 5, 0, "/ph/a.jpg"));

            // Trace: 11 is target 0, while 12 and 13 are target 5. The expected end state is row
            // 11 with heart 1 and play count 3, row 12 with heart -1 and count 0, and row 13 with
            // heart 0.
            p.アイテムの更新(11, new フォトズテーブル { S_Path = "/ph/a.jpg", S_PlayDateTime = "2021-02-03 04:05:06.007", I_PlayCount = 3 });
            p.ハートの書き換え(new フォトズテーブル { S_Path = "/ph/a.jpg", I_Heart = 1 });
            p.ハートの書き換え(5, new フォトズテーブル { S_Path = "/ph/a.jpg", I_Heart = -1 });
            p.アイテムのハートの更新(13, new フォトズテーブル { S_Path = "/ph/a.jpg", I_Heart = 0 });

            var rows = Rows("tPath = '/ph/a.jpg'");
            // The alias with double quotes is stored exactly as given.
            Assert.Equal(new[] { "11", "0", "1", "3", "2021-02-03 04:05:06.007", Time, "say \"hi\"" }, rows[0]);
            Assert.Equal(new[] { "-1", "0" }, rows[1].Skip(2).Take(2));
            Assert.Equal("0", rows[2][2]);
            p.フォトズテーブルの全削除(11);
            p.フォトズテーブルの全削除(12);
            p.フォトズテーブルの全削除(13);
            Assert.Empty(Rows("tPath = '/ph/a.jpg'"));
        }

        [Fact]
        public void Rows_are_removed_by_path_by_order_and_by_registration_after_unifying_it()
        {
            var p = new フォトズテーブル();
            p.フォトズテーブルの作成();
            p.アイテムの追加(new List<フォトズテーブル>
            {
                Photo(21, 0, 0, "/pd/a.jpg"), Photo(21, 0, 1, "/pd/b.jpg"), Photo(21, 0, 2, "/pd/c.jpg"),
                Photo(22, 0, 0, "/pd/d.jpg", "str20190405_123456.7"), Photo(22, 0, 1, "/pd/e.jpg", "2018/07/18 09:05:03.7"),
                Photo(23, 0, 0, "/pd/f.jpg", ""),
            });

            p.アイテムの削除(21, "/pd/a.jpg");
            // This removes b.jpg although the object names other.jpg, so removal by object goes by
            // playlist and order, not path.
            p.アイテムの削除(Photo(21, 0, 1, "/pd/other.jpg"));
            Assert.Equal("/pd/c.jpg", TestEnv.Sql(Db, "select tPath from TblPhotos where iPlaylistsNo = 21").Single()[0]);

            p.登録日時の表現を統一する();
            // str20190405_123456.7 becomes 2019-04-05 12:34:56.007; the .7 is read as 7
            // milliseconds, not 700.
            Assert.Equal(new[] { "2019-04-05 12:34:56.007", "2018-07-18 09:05:03.007" }, Rows("iPlaylistsNo = 22").Select(r => r[5]));
            // Cleanup by playlist and registration time removes only the row with that exact time.
            p.フォトズテーブルのごみ掃除(22, "2019-04-05 12:34:56.007");
            Assert.Equal("2018-07-18 09:05:03.007", Rows("iPlaylistsNo = 22").Single()[5]);
            p.フォトズテーブルの全削除(21);
            p.フォトズテーブルの全削除(22);
            p.フォトズテーブルの全削除(23);
        }

        [Fact]
        public void A_fractional_length_is_stored_with_a_decimal_point_in_any_culture()
        {
            var p = new フォトズテーブル();
            p.フォトズテーブルの作成();
            TestEnv.Comma(() => p.アイテムの追加(new フォトズテーブル { I_PlaylistsNo = 31, S_Path = "/pc/a.mp4", R_PlayLength = 1.5 }));
            // The length is stored as 1.5 even while the current culture formats decimals with a
            // comma.
            Assert.Equal("1.5", TestEnv.Sql(Db, "select rPlayLength from TblPhotos where iPlaylistsNo = 31").Single()[0]);
            p.フォトズテーブルの全削除(31);
        }
    }
}

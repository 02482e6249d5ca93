/*
 * Covers the player database as set up by 全てのテーブルの作成. The tests check the tables created, the
 * default settings and that a repeat set-up keeps saved values. They also cover play history
 * counts and rankings, settings saves and heart and memo lookups across tables, and resume points
 * with their ten-minute threshold and cleanup. Some tests delete the database file first, so each
 * starts from a known state.
 */
using System.IO;
using System.Linq;
using System.Threading;
using VideoBar.Models;
using Xunit;

namespace VideoBar.Tests
{
    /// <summary>M7, M9, M10, M11: the player database, set up by 全てのテーブルの作成 as the player does.</summary>
    public class PlayerDatabaseTests
    {
        static readonly string Db = TestEnv.Db(@"GreatPlayer\GreatPlayer.db");

        [Fact]
        public void Set_up_creates_every_table_with_the_default_settings_once()
        {
            File.Delete(Db);
            new 全てのテーブルの作成();
            var tables = TestEnv.Sql(Db, "select name from sqlite_master where type='table'").Select(r => r[0]);
            // Superset is used because the set-up may create more tables than these five.
            Assert.Superset(new[] { "TblSettings", "TblResume", "TblPlayInfo", "TblPlaylists", "TblPhotos" }.ToHashSet(), tables.ToHashSet());
            var settings = new DB操作().GetDB各項目();
            Assert.Equal((50, 0), (settings.Volume, settings.Background));

            // A second set-up must keep the saved volume 70 and background 1, not reseed 50 and 0.
            new DB操作().DB登録(false, 70, 1);
            new 全てのテーブルの作成();
            Assert.Equal(new[] { "70", "1" }, TestEnv.Sql(Db, "select Volume, Background from TblSettings").Single());
        }

        [Fact]
        public void Play_history_counts_plays_orders_them_and_clears()
        {
            new 全てのテーブルの作成();
            var t = new 再生情報テーブル();
            t.再生しました("/p/a.mp4");
            t.再生しました("/p/a.mp4");
            // The pause gives b a later play time than a, so b heads the recent list while a, with
            // two plays, heads the count list.
            Thread.Sleep(20);
            t.再生しました("/p/b.mp4");

            Assert.Equal((2, 1, 0), (t.Get再生回数("/p/a.mp4"), t.Get再生回数("/p/b.mp4"), t.Get再生回数("/p/none.mp4")));
            Assert.Equal("", t.Get日時("/p/none.mp4"));
            Assert.Equal(t.Get日時("/p/b.mp4"), t.最近再生されたTOP100の取得()[0].S_PlayDateTime);
            Assert.Equal("/p/b.mp4", t.最近再生されたTOP100の取得()[0].S_Path);
            Assert.Equal("/p/a.mp4", t.再生回数TOP順の取得()[0].S_Path);

            t.テーブルの全削除();
            Assert.Empty(t.再生回数TOP順の取得());
        }

        [Fact]
        public void Settings_keep_the_last_save_skip_initialisation_and_look_up_hearts_and_memos()
        {
            File.Delete(Db);
            var db = new DB操作();
            db.DBテーブル作成();
            Assert.Equal(50, db.GetDB各項目().Volume);
            db.DB登録(false, 30, 2);
            // A save with true as the first argument is expected to leave the stored 30 and 2
            // unchanged.
            db.DB登録(true, 99, 9);
            var settings = db.GetDB各項目();
            Assert.Equal((30, 2), (settings.Volume, settings.Background));
            // With no matching row, the heart lookup gives 0 and the memo lookup gives an empty
            // string.
            Assert.Equal((0, ""), (db.ハートの数("/s/a.mp4"), db.メモの内容("/s/a.mp4")));

            new 全てのテーブルの作成();
            new フォトズテーブル().アイテムの追加(new フォトズテーブル { S_Path = "/s/a.mp4", I_Heart = 1 });
            new キーワードテーブル().キーワードの追加("/s/a.mp4", "a", "海 山");
            // The heart is read from TblPhotos and the memo from the keyword table for the same
            // path.
            Assert.Equal((1, "海 山"), (db.ハートの数("/s/a.mp4"), db.メモの内容("/s/a.mp4")));
            Assert.Equal((0, ""), (db.ハートの数("/s/none.mp4"), db.メモの内容("/s/none.mp4")));

            new フォトズテーブル().アイテムの追加(new フォトズテーブル { S_Path = "/s/b.mp4", S_RegisterDateTime = "2020-01-01 00:00:00.000" });
            // Rows registered at the given time get iTargetDB set to 4.
            db.DB更新Photos(4, "2020-01-01 00:00:00.000");
            Assert.Equal("4", TestEnv.Sql(Db, "select iTargetDB from TblPhotos where tPath = '/s/b.mp4'").Single()[0]);
        }

        [Fact]
        public void Resume_points_are_stored_past_ten_minutes_read_updated_and_removed()
        {
            new 全てのテーブルの作成();
            var r = new DBレジューム操作();
            // The threshold is ten minutes in milliseconds: 599999 stores nothing, 600000 stores
            // the point.
            r.レジュームリストの更新(false, 10 * 60 * 1000 - 1, new DBレジューム各項目 { Path = TestEnv.Clip, Position = 1 });
            Assert.False(r.IsExists(TestEnv.Clip));

            r.レジュームリストの更新(false, 10 * 60 * 1000, new DBレジューム各項目 { Path = TestEnv.Clip, Position = 12.5, A = 1, B = 2 });
            r.DB登録(false, new DBレジューム各項目 { Path = TestEnv.Clip, Position = 30, A = 3, B = 4 });
            var point = r.GetDBレジューム各項目(TestEnv.Clip);
            Assert.Equal((30d, 3d, 4d), (point.Position, point.A, point.B));

            var none = r.GetDBレジューム各項目("/r/none.mp4");
            // An unknown path gives a default record carrying that path, position 0 and B 0.999.
            Assert.Equal(("/r/none.mp4", 0d, 0.999), (none.Path, none.Position, none.B));

            r.DB登録(false, new DBレジューム各項目 { Path = "/r/gone.mp4", Position = 5 });
            // Link cleanup drops gone.mp4, whose file does not exist, and keeps the clip, which
            // does.
            r.リンク切れの削除();
            Assert.False(r.IsExists("/r/gone.mp4"));
            Assert.True(r.IsExists(TestEnv.Clip));
            r.DB削除(TestEnv.Clip);
            Assert.False(r.IsExists(TestEnv.Clip));
        }
    }
}

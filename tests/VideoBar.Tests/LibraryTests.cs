/*
 * Drives the library database through データベース操作, always opened by the same two set-up calls. The
 * tests cover seeded settings, per-file memo, heart and play-length records, and keyword and
 * parent-folder playlists kept in grid order. They also cover custom playlists and large
 * playlists. Some checks read rows back through the class's own readers and some through plain SQL
 * on the database file. Each test's paths are its own, so rows from other tests do not disturb its
 * assertions.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using VideoBar.Models;
using Xunit;

namespace VideoBar.Tests
{
    /// <summary>M1 to M5: the library database through データベース操作, opened as MainWindow opens it.</summary>
    public class LibraryTests
    {
        /// <summary>
        /// Creating the folder and then the tables is the order every test relies on; calling it
        /// again on an existing database is expected to leave stored values alone.
        /// </summary>
        static データベース操作 Open()
        {
            var db = new データベース操作();
            db.データベースフォルダの作成();
            db.テーブルの作成();
            return db;
        }

        /// <summary>
        /// Builds a grid row whose file name is the path without extension and whose length text is
        /// fixed at five seconds, so stored lengths can be compared with 【00:00:05】.
        /// </summary>
        static 一行の要素 Row(string path, int heart = 0)
        {
            return new 一行の要素 { FilePath = path, FileName = System.IO.Path.GetFileNameWithoutExtension(path), メモ = "", お気に入り度 = heart, 再生時間時間表記文字 = "【00:00:05】" };
        }

        [Fact]
        public void Settings_start_seeded_and_keep_their_updates_over_a_second_set_up()
        {
            var db = Open();
            // A fresh database starts with language 1, 8 across and width 168.
            Assert.Equal(new[] { 1, 8, 168 }, new[] { db.選択_言語(), db.選択_横数(), db.選択_横幅() });

            db.更新_言語(2);
            db.更新_横数(5);
            db.更新_横幅(200);
            // A second set-up must not reseed, so the three updates survive it.
            Open();

            Assert.Equal(new[] { 2, 5, 200 }, new[] { db.選択_言語(), db.選択_横数(), db.選択_横幅() });
        }

        [Fact]
        public void File_records_add_then_change_memo_heart_and_length()
        {
            var db = Open();
            var clip = Row(TestEnv.Clip);
            clip.メモ = "猫 犬";
            db.メモの追加か変更(clip);
            clip.メモ = "猫　鳥";
            clip.お気に入り度 = 1;
            db.メモの追加か変更(clip);
            // Changing the memo does not carry the new heart along; the heart stays 0 until its
            // own call below.
            Assert.Equal(0, db.検索結果(TestEnv.Clip).Single().ハート);
            db.お気に入り度の追加か変更(clip);

            // The length text comes from the row's own 再生時間時間表記文字 and is stored in the Alias
            // column, which 検索結果 exposes as エイリアス.
            Assert.Equal("【00:00:05】", db.再生時間表記文字を追加する(clip));
            var stored = db.検索結果(TestEnv.Clip).Single();
            Assert.Equal(("猫　鳥", 1, "【00:00:05】"), (stored.メモ, stored.ハート, stored.エイリアス));

            // No row and no readable file: ffprobe finds no duration, so 0 seconds is stored.
            Assert.Equal("【00:00:00】", db.再生時間表記文字を追加する(Row("/v/none.mp4")));
            Assert.Equal("【00:00:00】", db.検索結果("/v/none.mp4").Single().エイリアス);

            // A path with an apostrophe is stored and replaced as one row, and its file name keeps
            // the apostrophe.
            db.追加か変更("/v/it's.mp4", new List<ファイル> { new ファイル("/v/it's.mp4", "旅") });
            db.追加か変更("/v/it's.mp4", new List<ファイル> { new ファイル("/v/it's.mp4", "旅行") });
            Assert.Equal("旅行", db.検索結果("/v/it's.mp4").Single().メモ);
            Assert.Equal("it's", db.検索結果("/v/it's.mp4").Single().ファイルネーム);
            Assert.Contains(db.全文(), f => f.パス == TestEnv.Clip && f.メモ == "猫　鳥");
        }

        [Fact]
        public async Task Length_is_read_from_a_clip_whose_ffprobe_report_overflows_the_error_pipe()
        {
            string meta = Path.Combine(TestEnv.Folder, "tags.txt"), tagged = Path.Combine(TestEnv.Folder, "tagged.mkv");
            // 400 metadata tags of 250 characters each make ffprobe's report long enough to
            // overflow the error pipe.
            File.WriteAllText(meta, ";FFMETADATA1\n" + string.Concat(Enumerable.Range(0, 400).Select(i => "k" + i + "=" + new string('x', 250) + "\n")));
            TestEnv.Run("ffmpeg", "-loglevel error -f lavfi -i testsrc=duration=1:size=64x48:rate=5 -i \"" + meta + "\" -map_metadata 1 \"" + tagged + "\"");

            // The length is read on a worker task and raced against 30 seconds, so a read that
            // blocks on the full pipe fails the test instead of hanging it.
            var length = Task.Run(() => Open().再生時間表記文字を追加する(Row(tagged)));
            Assert.Same(length, await Task.WhenAny(length, Task.Delay(TimeSpan.FromSeconds(30))));
            Assert.Equal("【00:00:01】", await length);
        }

        [Fact]
        public void Keyword_and_parent_folder_playlists_save_in_grid_order_and_drop_files()
        {
            var db = Open();
            // Grid order sets OrderNumber from 1, so b then a come back as 1 and 2, and b's heart
            // of 1 is kept.
            db.データグリッドの保存キーワード(new ObservableCollection<一行の要素> { Row("/v/k/b.mp4", 1), Row("/v/k/a.mp4") }, "夏's");
            var list = db.キーワードフォルダの検索結果("夏's");
            Assert.Equal(new[] { "/v/k/b.mp4", "/v/k/a.mp4" }, list.Select(x => x.ファイルパス));
            Assert.Equal(new[] { 1, 2 }, list.Select(x => x.順番));
            Assert.Equal(1, list[0].ハート);

            // Saving a shorter list replaces the playlist. The failing save with a null path is
            // expected to throw and leave only a.mp4.
            db.データグリッドの保存キーワード(new ObservableCollection<一行の要素> { Row("/v/k/a.mp4") }, "夏's");
            Assert.Throws<NullReferenceException>(() => db.データグリッドの保存キーワード(new ObservableCollection<一行の要素> { Row("/v/k/c.mp4"), Row(null) }, "夏's"));
            Assert.Equal("/v/k/a.mp4", db.キーワードフォルダの検索結果("夏's").Single().ファイルパス);
            db.キーワードプレイリストからファイルの削除("夏's", "/v/k/a.mp4");
            Assert.Empty(db.キーワードフォルダの検索結果("夏's"));

            // The parent-folder save follows the same pattern; after a.mp4 is removed, b.mp4 keeps
            // the OrderNumber 2 it was saved with rather than being renumbered.
            db.データグリッドの保存親フォルダ(new ObservableCollection<一行の要素> { Row("/v/p/a.mp4"), Row("/v/p/b.mp4") }, "/v/p");
            Assert.Throws<NullReferenceException>(() => db.データグリッドの保存親フォルダ(new ObservableCollection<一行の要素> { Row("/v/p/c.mp4"), Row(null) }, "/v/p"));
            db.親フォルダプレイリストからファイルの削除("/v/p", "/v/p/a.mp4");
            var rows = TestEnv.Sql(TestEnv.Db(@"UsakoDX_Video_Library\TalbeDex_Video_Library.db"),
                "select FilePath, OrderNumber from folder_order_data where ParentFolder = @p0", "/v/p");
            Assert.Equal(new[] { "/v/p/b.mp4", "2" }, rows.Single());
        }

        [Fact]
        public void Custom_playlist_is_added_renamed_filled_saved_and_removed()
        {
            var db = Open();
            // A new custom playlist holds one placeholder row named 新規プレイリスト with an empty path
            // and heart 0.
            db.カスタムプレイリストの追加("C1");
            var placeholder = db.カスタムの検索結果("C1").Single();
            Assert.Equal(("新規プレイリスト", "", 0), (placeholder.マイフォルダName, placeholder.ファイルパス, placeholder.ハート));

            db.カスタムプレイリストのリネーム("C1", "お気に入り");
            // After the rename, the rows stored by 格納 carry the new name, and the file's heart of
            // 1 is kept.
            db.カスタムプレイリストの格納(new List<一行の要素> { Row("/v/c/a.mp4", 1) }, new 大マイプレイリスト("C1", "お気に入り", ConsoleColor.Red, 1, 0));
            Assert.All(db.カスタムの検索結果("C1"), x => Assert.Equal("お気に入り", x.マイフォルダName));
            Assert.Contains(db.カスタムの全文(), x => x.マイフォルダID == "C1" && x.ファイルパス == "/v/c/a.mp4" && x.ハート == 1);

            // Saving from the grid renumbers the playlist's rows 1 and 2 in grid order.
            db.データグリッドの保存カスタム(new ObservableCollection<一行の要素> { Row("/v/c/a.mp4"), Row("/v/c/b.mp4") }, "C1", "お気に入り");
            Assert.Throws<NullReferenceException>(() => db.データグリッドの保存カスタム(new ObservableCollection<一行の要素> { Row(null) }, "C1", "お気に入り"));
            Assert.Equal(new[] { 1, 2 }, db.カスタムの検索結果("C1").Select(x => x.順番));
            db.マイプレイリストの削除(Row("/v/c/a.mp4"), "C1");
            Assert.Equal("/v/c/b.mp4", db.カスタムの検索結果("C1").Single().ファイルパス);
            // Removing the playlist by its ID alone deletes all of its rows.
            db.マイプレイリストの削除(new 大マイプレイリスト { マイフォルダID = "C1" });
            Assert.Empty(db.カスタムの検索結果("C1"));
        }

        [Fact]
        public void Large_playlists_are_registered_in_order_renamed_and_removed()
        {
            var db = Open();
            // Large playlists are numbered 1 and 2 in collection order whatever 大順番 they were
            // given (9 here), while colour and heart are kept.
            db.大プレイリストの登録(new ObservableCollection<大マイプレイリスト>
            {
                new 大マイプレイリスト("L1", "一", ConsoleColor.Red, 9, 1),
                new 大マイプレイリスト("L2", "二", ConsoleColor.Blue, 9, 0),
            });
            var all = db.大プレイリストの全文();
            Assert.Equal(new[] { "L1", "L2" }, all.Select(x => x.マイフォルダID));
            Assert.Equal(new[] { 1, 2 }, all.Select(x => x.大順番));
            Assert.Equal((ConsoleColor.Red, 1), (all[0].大色, all[0].大ハート));

            db.大プレイリストのリネーム("L2", "二番");
            db.大マイプレイリストの削除(new 大マイプレイリスト { マイフォルダID = "L1" });
            var left = db.大プレイリストの全文().Single();
            Assert.Equal(("L2", "二番"), (left.マイフォルダID, left.マイフォルダName));
        }
    }
}

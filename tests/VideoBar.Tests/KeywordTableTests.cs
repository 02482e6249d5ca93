/*
 * Checks the keyword table in one test from start to end. Keyword text is stored, replaced,
 * searched and cleared per path. Rows written with raw SQL into the old library's playlists_data
 * come back through ImportOld and are written into the table. The full delete then leaves the
 * table empty.
 */
using System.Linq;
using VideoBar.Models;
using Xunit;

namespace VideoBar.Tests
{
    /// <summary>M8: キーワードテーブル, including the import from the old library.</summary>
    public class KeywordTableTests
    {
        [Fact]
        public void Keywords_replace_clear_search_import_and_delete()
        {
            var kw = new キーワードテーブル();
            // A second add for the same path replaces its keywords, so a.mp4 ends with 赤 緑 in a
            // single row.
            kw.キーワードの追加("/k/a.mp4", "a", "赤 青");
            kw.キーワードの追加("/k/a.mp4", "a", "赤 緑");
            kw.キーワードの追加("/k/b.mp4", "b", "青");
            Assert.Equal("赤 緑", kw.GetKeywords("/k/a.mp4"));
            Assert.Single(kw.全文(), f => f.パス == "/k/a.mp4");
            Assert.Equal(new[] { "/k/a.mp4" }, kw.キーワード検索文字列を含む全文("緑").Select(f => f.パス));

            kw.キーワードの追加("/k/b.mp4", "b", "");
            Assert.Equal("", kw.GetKeywords("/k/b.mp4"));
            kw.キーワードテーブルの削除("/k/a.mp4");
            Assert.Equal("", kw.GetKeywords("/k/a.mp4"));

            // DBV is built first so that playlists_data exists for the raw insert; of the two
            // inserted rows, only the clip's is expected back from ImportOld.
            new DBV();
            TestEnv.Sql(TestEnv.Db(@"TalbeDex_Video_Library\TalbeDex_Video_Library.db"),
                "insert into playlists_data values(@p0,'','','','旧い',1), ('/k/gone.mp4','','','','消',0)", TestEnv.Clip);
            var imported = kw.ImportOld();
            Assert.Equal(TestEnv.Clip, imported.Single().S_Path);
            kw.キーワードテーブルに書き込み(imported);
            var row = kw.全文().Single(f => f.パス == TestEnv.Clip);
            Assert.Equal(("clip", "旧い", 1), (row.エイリアス, row.メモ, row.ハート));

            kw.キーワードテーブルの全削除();
            Assert.Empty(kw.全文());
        }
    }
}

/*
 * Checks that DBV creates the old library's tables on construction. Rows inserted with plain SQL
 * are then read back through each reader, including the per-file, custom, keyword and large
 * playlist queries. The reads check ordering, colour mapping and an empty result for an unknown
 * path.
 */
using System.Linq;
using VideoBar.Models;
using Xunit;

namespace VideoBar.Tests
{
    /// <summary>M6: DBV reads the old library, whose rows the test writes with plain SQL.</summary>
    public class OldLibraryTests
    {
        [Fact]
        public void Constructor_makes_the_tables_and_each_reader_returns_its_rows()
        {
            // The constructor has to create the tables before the raw inserts below can succeed.
            var dbv = new DBV();
            string db = TestEnv.Db(@"TalbeDex_Video_Library\TalbeDex_Video_Library.db");
            TestEnv.Sql(db, "insert into playlists_data values('/o/a.mp4','al','th','x','古い メモ',1), ('/o/b.mp4','','','','',0)");
            TestEnv.Sql(db, "insert into custom_order_data (MyFolderID,MyFolderName,FilePath,Alias,MyColor,OrderNumber,Heart,PlayLength) values"
                + "('M1','名','/o/b.mp4','',12,2,0,'t2'), ('M1','名','/o/a.mp4','',12,1,1,'t1'), ('M2','別','/o/c.mp4','',0,0,0,'')");
            TestEnv.Sql(db, "insert into keyword_order_data (KeywordFolder,FilePath,Alias,OrderNumber,Heart,PlayLength) values('k','/o/a.mp4','',1,-1,'t')");
            TestEnv.Sql(db, "insert into my_playlists_order_data (MyFolderID,MyFolderName,LargeMyColor,LargeOrderNumber,LargeHeart) values('L2','b',1,2,0), ('L1','a',4,1,1)");

            Assert.Equal(2, dbv.全文().Count(f => f.パス.StartsWith("/o/")));
            // The file name comes from the path, not the stored 'x' column.
            var a = dbv.検索結果("/o/a.mp4").Single();
            Assert.Equal(("al", "th", "a", "古い メモ", 1), (a.エイリアス, a.サムネイル, a.ファイルネーム, a.メモ, a.ハート));
            // M1's rows are inserted with b at OrderNumber 2 first and a at 1, yet come back a
            // then b, so the read sorts by OrderNumber.
            Assert.Equal(new[] { "/o/a.mp4", "/o/b.mp4" }, dbv.カスタムの検索結果("M1").Select(x => x.ファイルパス));
            // The stored MyColor 12 reads back as ConsoleColor.Red.
            Assert.Equal(System.ConsoleColor.Red, dbv.カスタムの検索結果("M1")[0].色);
            Assert.Equal(3, dbv.カスタムの全文().Count);
            Assert.Equal(-1, dbv.キーワードフォルダの検索結果("k").Single().ハート);
            // L2 is inserted first with LargeOrderNumber 2, but L1 with 1 comes first.
            Assert.Equal(new[] { "L1", "L2" }, dbv.大プレイリストの全文().Select(x => x.マイフォルダID));
            Assert.Empty(dbv.検索結果("/o/none.mp4"));
        }
    }
}

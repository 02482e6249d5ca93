/*
 * Plain data holder for one entry with six values: folder, file path, alias, order number, heart
 * and play-length text. They are set one by one or all through the six-argument constructor.
 */
namespace VideoBar.Models
{
    public class キーワードプレイリスト
    {
        public string キーワードフォルダ { get; set; }
        public string ファイルパス { get; set; }
        public string エイリアス { get; set; }
        public int 順番 { get; set; }
        public int ハート { get; set; }
        public string 再生時間 { get; set; }

        public キーワードプレイリスト() { }
        public キーワードプレイリスト(string KeywordFolder, string FilePath, string Alias, int OrderNumber, int Heart, string PlayLength)
        {
            キーワードフォルダ = KeywordFolder; ファイルパス = FilePath; エイリアス = Alias; 順番 = OrderNumber;
            ハート = Heart; 再生時間 = PlayLength;
        }
    }
}

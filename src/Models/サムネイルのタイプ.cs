/*
 * Holds a width and a count and builds a label from them; for example, 160 and 4 give
 * 【連結】【160】【4】.
 */
namespace VideoBar.Models
{
    public class サムネイルのタイプ
    {
        public int 横サイズ { get; set; }
        public int 横個数 { get; set; }
        public string タイプ { get; set; } = "";

        public サムネイルのタイプ(int h_横サイズ, int h_横個数) { 横サイズ = h_横サイズ;横個数 = h_横個数; タイプ = "【連結】【" + 横サイズ.ToString() + "】【" + 横個数.ToString() + "】"; }
    }
}

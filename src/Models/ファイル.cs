/*
 * Holds one media file's details as settable properties. The constructors that take a path set
 * ファイルネーム from パス rather than from any argument.
 */
using System;

namespace VideoBar.Models
{
    public class ファイル
    {
        /// <summary>
        /// The string properties start empty, so an instance made with the parameterless
        /// constructor carries no null text until a caller assigns one.
        /// </summary>
        public string パス { get; set; } = "";
        public string エイリアス { get; set; } = "";
        public string サムネイル { get; set; } = "";
        public string ファイルネーム { get; set; } = "";
        public string メモ { get; set; } = "";
        // ハートポイント int型
        public int ハート { get; set; }
        // 撮影日時 C#　DateTime型
        public DateTime 撮影日時 { get; set; }

        public ファイル() { }

        public ファイル(string h_パス, string h_エイリアス, string h_サムネイル, string h_ファイルネーム, string h_メモ, int h_ハート)
        {
            パス = h_パス;
            エイリアス = h_エイリアス;
            サムネイル = h_サムネイル;
            // GetFileNameWithoutExtension drops the folder and only the last extension, so
            // "D:\v\clip.part.mp4" gives "clip.part".
            ファイルネーム = System.IO.Path.GetFileNameWithoutExtension(パス);
            メモ = h_メモ;
            ハート = h_ハート;
        }

        public ファイル(string h_パス, string h_メモ)
        {
            パス = h_パス;
            ファイルネーム = System.IO.Path.GetFileNameWithoutExtension(パス);
            メモ = h_メモ;
        }

        public ファイル(string h_パス)
        {
            パス = h_パス;
            ファイルネーム = System.IO.Path.GetFileNameWithoutExtension(パス);
        }
    }
}

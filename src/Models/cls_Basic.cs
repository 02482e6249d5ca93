/*
 * Holds one list entry as plain values (list name, path, thumbnail name, color, heart and order)
 * and converts other entry types into that shape. DB's insert methods read these fields. ToString
 * returns the thumbnail name for display. Clone makes a memberwise copy, and since the members are
 * strings, a Color struct and ints, the copy shares nothing mutable.
 */
using System;
using System.Windows.Media;

namespace VideoBar.Models
{
    public class cls_Basic : ICloneable
    {
        //共有データ
        public string リスト名 { get; set; }
        public string 絶対パス { get; set; }

        public string サムネイル名 { get; set; }
        public Color 表示色 { get; set; }

        public int ハート { get; set; }
        public int 順番 { get; set; }

        public override string ToString()
        {
            //表示文字列
            return サムネイル名;
        }

        public cls_Basic Clone()
        {
            return (cls_Basic)this.MemberwiseClone();
        }

        object ICloneable.Clone()
        {
            return this.Clone();
        }

        /// <summary>
        /// Derives a default thumbnail name from the text after the last backslash, minus its last
        /// extension: C:\v\clip.mp4 gives clip, and C:\v\a.tar.gz gives a.tar. Without a backslash
        /// it returns an empty string. When there is no dot, Substring throws and the catch keeps
        /// the whole name, so C:\v\README gives README.
        /// </summary>
        public string get_既定サムネイル名(string path)
        {
            string s = "";
            if (path.LastIndexOf(@"\") == -1) return s;

            string fname = path.Substring(path.LastIndexOf(@"\") + 1);

            try
            {
                fname = fname.Substring(0, fname.LastIndexOf("."));
            }
            catch { };

            s = fname;
            return s;
        }

        /// <summary>
        /// In the default unchecked context, casting each int channel to byte wraps out-of-range
        /// values; for example, 256 becomes 0.
        /// </summary>
        public cls_Basic Fromプレイリスツテーブル(プレイリスツテーブル plt)
        {
            var t = new cls_Basic()
            {
                リスト名 = plt.S_RegisterDateTime,
                絶対パス = plt.S_Path,
                サムネイル名 = plt.S_Alias,
                表示色 = Color.FromArgb(
                    (byte)plt.I_ColorA,
                    (byte)plt.I_ColorR,
                    (byte)plt.I_ColorG,
                    (byte)plt.I_ColorB
                    ),
                ハート = plt.I_Heart,
                順番 = plt.I_Order
            };
            return t;
        }

        public cls_Basic Fromフォトズテーブル(フォトズテーブル pht)
        {
            var t = new cls_Basic()
            {
                リスト名 = pht.S_RegisterDateTime,
                絶対パス = pht.S_Path,
                サムネイル名 = pht.S_Alias,
                表示色 = Color.FromArgb(
                    (byte)pht.I_ColorA,
                    (byte)pht.I_ColorR,
                    (byte)pht.I_ColorG,
                    (byte)pht.I_ColorB
                    ),
                ハート = pht.I_Heart,
                順番 = pht.I_Order
            };
            return t;
        }

        /// <summary>
        /// Url becomes the path and Number the order. The brush's color is copied channel by
        /// channel.
        /// </summary>
        public cls_Basic FromPhoto(Photo p)
        {
            var t = new cls_Basic()
            {
                リスト名 = p.P_Name,
                絶対パス = p.Url,
                サムネイル名 = p.Title,
                表示色 = Color.FromArgb(p.Color.Color.A, p.Color.Color.R, p.Color.Color.G, p.Color.Color.B),
                ハート = p.I_Heart,
                順番 = p.Number
            };
            return t;
        }

        /// <summary>
        /// Playlists carry no path, so 絶対パス is always empty here.
        /// </summary>
        public cls_Basic FromPlaylist(Playlist p)
        {
            var t = new cls_Basic()
            {
                リスト名 = p.P_Name,
                絶対パス = "",
                サムネイル名 = p.Title,
                表示色 = Color.FromArgb(p.Color.Color.A, p.Color.Color.R, p.Color.Color.G, p.Color.Color.B),
                ハート = p.I_Heart,
                順番 = p.Number
            };
            return t;
        }
    }
}

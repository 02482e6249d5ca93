/*
 * Carries one displayed file row: name, path, thumbnail, play length as a number and as text, a
 * memo, a favourite level and a heart image.
 */
using System.Windows.Media.Imaging;

namespace VideoBar.Models
{
    public class 一行の要素
    {
        public 一行の要素()
        { }

        public string FileName { get; set; }
        public string FilePath { get; set; }

        public BitmapSource FileImage { get; set; }

        public double 再生時間 { get; set; }

        public string 再生時間時間表記文字 { get; set; }

        public string メモ { get; set; }

        public int お気に入り度 { get; set; }

        public BitmapSource ハート { get; set; }
    }
}

/*
 * Holds one entry of a user-made playlist: the folder it belongs to, the file path and alias shown
 * for it, a console color, its position, a heart rating and a play length kept as text. It has no
 * logic and does no database work of its own.
 */
using System;
using System.Data.SQLite;
using static VideoBar.Models.DBアクセス;

namespace VideoBar.Models
{
    public class マイプレイリスト
    {
        public マイプレイリスト()
        {
        }

        public マイプレイリスト(string MyFolderID, string MyFolderName, string FilePath, string Alias, System.ConsoleColor MyColor, int OrderNumber, int Heart, string PlayLength)
        {
            this.マイフォルダID = MyFolderID;
            this.マイフォルダName = MyFolderName;
            this.ファイルパス = FilePath;
            this.エイリアス = Alias;
            this.色 = MyColor;
            this.順番 = OrderNumber;
            this.ハート = Heart;
            this.再生時間 = PlayLength;
        }

        public string マイフォルダID { get; set; }
        public string マイフォルダName { get; set; }
        public string ファイルパス { get; set; }
        public string エイリアス { get; set; }
        public System.ConsoleColor 色 { get; set; }
        public int 順番 { get; set; }
        public int ハート { get; set; }
        public string 再生時間 { get; set; }
    }
}

/*
 * Holds one top-level playlist group: its folder ID and name, plus a console color, an order
 * position and a heart rating for the group as a whole. It only stores values and has an empty and
 * a full constructor.
 */
using System;
using static VideoBar.Models.DBアクセス;

namespace VideoBar.Models
{
    public class 大マイプレイリスト
    {
        public 大マイプレイリスト()
        {
        }

        public 大マイプレイリスト(string MyFolderID, string MyFolderName, ConsoleColor LargeMyColor, int LargeOrderNumber, int LargeHeart)
        {
            this.マイフォルダID = MyFolderID;
            this.マイフォルダName = MyFolderName;
            this.大色 = LargeMyColor;
            this.大順番 = LargeOrderNumber;
            this.大ハート = LargeHeart;
        }

        public string マイフォルダID { get; set; }
        public string マイフォルダName { get; set; }
        public ConsoleColor 大色 { get; set; }
        public int 大順番 { get; set; }
        public int 大ハート { get; set; }
    }
}

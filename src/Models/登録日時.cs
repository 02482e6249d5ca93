/*
 * Holds a row number paired with a registration date-time string.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace VideoBar.Models
{
    public class 登録日時
    {
        public int int行番号 { get; set; }
        public string str登録日時 { get; set; }

        public 登録日時() { }
    }
}

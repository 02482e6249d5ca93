/*
 * Copies the volume and background values from a DB項目 record when it is constructed.
 */
using System.Data.SQLite;

namespace VideoBar.Models
{
    class 表示項目
    {
        public int ボリューム { get; set; }
        public int バックグラウンド { get; set; }

        public 表示項目(DB項目 dk)
        {            
            ボリューム = dk.Volume;
            バックグラウンド = dk.Background;
        }
    }
}

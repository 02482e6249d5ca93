using System.Data.SQLite;
using System.IO;

namespace VideoBar.Models {
    /// <summary>
    /// エムレジュームの各項目
    /// </summary>
    internal class DBレジューム各項目 {
        /// <summary>
        /// 再生ファイルのパス
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// 位置
        /// </summary>
        public double Position { get; set; }

        /// <summary>
        /// A点
        /// </summary>
        public double A { get; set; }

        /// <summary>
        /// B点
        /// </summary>
        public double B { get; set; }

        /// <summary>
        /// 初期化
        /// </summary>
        public DBレジューム各項目() {
            // With no stored row, the defaults mean start from 0 with the A mark at 0 and the B
            // mark at 0.999.
            Path = "";
            Position = 0;
            A = 0;
            B = 0.999;
        }
    }
}

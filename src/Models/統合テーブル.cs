using System;
using System.Data.SQLite;

namespace VideoBar.Models
{
    public class 統合テーブル
    {
        // プレイリストID    Id
        // 更新日時  Update_
        // 登録日時  
        // パス
        // ファイル名
        // エイリアス
        // キーワード
        // 全文キーワード
        // プレイリスト再生長 Hm
        // プレイリスト実再生長
        // 評価（曇り～太陽）
        // 再生回数
        // 文字色R
        // 文字色G
        // 文字色B
        // 文字色A
        // 表示列順位
        // サウンド音量  v
        // E.
        // A別途リザーブ
        // 日付
        // 日付２

        #region フィールド
        public int I_TargetDB { get; set; }=0;                       //対象データベース情報

        #endregion

        #region プロパティ
        /// <summary>
        /// Defaults are taken at construction time with millisecond precision, e.g. "2024-01-02
        /// 03:04:05.678"; this string format sorts chronologically as text.
        /// </summary>
        public string S_RegisterDateTime { get; set; } = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");                   // 登録日時、デフォルト値有り


        public string S_Path { get; set; } = "";                                        // パス

        public string S_ParentName { get; set; } = "";                                  // 名前に近いけども、一つ上の階層のファイルディレクトリ部分

        /// <summary>
        /// Records that share this number form one playlist, and I_Order sets their position in it.
        /// </summary>
        public int I_PlaylistsNo { get; set; } = 0;             // プレイリスト登録番号（同一No持つものがPlaylist）
        public int I_Order { get; set; } = 0;                   // プレイリストを構成するファイル順位
        public string S_Name { get; set; } = "";                 // 拡張子なしファイル名

        public string S_Alias { get; set; } = "";                   //エイリアス＝別名

        public string S_Keyword { get; set; } = "";
        public string S_Keyword2 { get; set; } = "";



        /// <summary>
        /// These time texts default to "00:00:00", and the R_ fields hold the matching position as
        /// a decimal number.
        /// </summary>
        public string S_PlayLength { get; set; } = "00:00:00";               //プレイリスト再生長（ｈ：ｍｍ）
        public string S_PlayStage { get; set; } = "00:00:00";               //プレイリスト序章再生長（ｈ：ｍｍ）
        public double R_PlayLength { get; set; }=0;                 //再生位置実時間＝小数点
        public double R_PlayStage { get; set; }=0;                  //再生位置実時間＝小数点


        public int I_Heart { get; set; } = 0;                   //評価

        public int I_ColorR { get; set; } = 0;
        public int I_ColorG { get; set; } = 0;
        public int I_ColorB { get; set; } = 0;
        /// <summary>
        /// Alpha defaults to fully opaque, 255, while RGB defaults to 0, giving black text for new
        /// records.
        /// </summary>
        public int I_ColorA { get; set; } = 255;  //新規データ生成の起点となる値

        public int I_PlayCount { get; set; } = 0;               // 再生回数

        public string S_PlayDateTime { get; set; } = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");//再生日時
        public int I_SoundVolume { get; set; } = 0;              //初期値0, 音量リセット情報db
        /// <summary>
        /// A value of 0 means no equaliser; other numbers select a preset.
        /// </summary>
        public int I_EQNumber { get; set; } = 0;              //初期値0＝イコライザなし, Dessert, Music, Pop, Dance, Flat, Jazz, Rock,Voice,Head,Sado,Full
       
        public string S_Reserve { get; set; } = "";                //別売り
        public string S_Reserve2 { get; set; } = "";                //別売り2
        public double R_Reserve { get; set; } = 0;//再生位置実時間＝小数点//別売り
        public double R_Reserve2 { get; set; } = 0;//再生位置実時間＝小数点//別売り2
        public int I_Reserve { get; set; } = 0;//編集モード情報etc.とか//A別途リザーブ
        public int I_Reserve2 { get; set; } = 0;//別売り  //動画読み込み後回し情報とか
        #endregion
    }
}

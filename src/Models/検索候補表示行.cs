/*
 * Builds the search suggestions for a query string in three groups, appended in this order: memo
 * words from database records (red), subfolders under the search folder whose name contains the
 * query (green), and media files whose full path contains the query (blue). Each group is sorted
 * by display text on its own before it is appended, so order is by group first. Matching
 * lowercases both sides, so it ignores case, and an empty query matches every entry. The search
 * folder starts as the user's Videos folder.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace VideoBar.Models
{
    public class 検索候補表示行 : IComparable<検索候補表示行>
    {
        public string 検索候補表示文字 { get; set; }
        public SolidColorBrush 検索候補表示色 { get; set; }
        public string 検索候補表示色名 { get; set; }
        public string 検索候補表示パス { get; set; }

        public string 検索対象フォルダ = "";
        private List<string> MemoList = new List<string>();

        /// <summary>
        /// Sets the search root to the user's Videos folder, which both the memo filter and the
        /// folder scans use.
        /// </summary>
        public 検索候補表示行()
        {
            検索対象フォルダ = Environment.GetFolderPath(Environment.SpecialFolder.MyVideos);
        }
        /// <summary>
        /// Orders rows by display text only. OrderBy in 検索候補表示群 uses this as the default comparer,
        /// so color and path play no part in the order.
        /// </summary>
        public int CompareTo(検索候補表示行 obj)
        {
            return this.検索候補表示文字.CompareTo(obj.検索候補表示文字);
        }

        public ObservableCollection<検索候補表示行> 検索候補表示群(string h_検索文字列)
        {
            // Rebuilds the memo word list from the database on every call, so new memos show up
            // without a separate refresh.
            MemoList = MakeMemoList();
            ObservableCollection<検索候補表示行> R_Collection = new ObservableCollection<検索候補表示行>();
            List<検索候補表示行> li = new List<検索候補表示行>();

            // For example, a query of "Cat" becomes "cat", so the memo word "cat" and the folder
            // "CatVideos" both match.
            string strSearch = h_検索文字列.ToLower();
            if (MemoList == null)
            {
                return R_Collection;
            }
            //全文検索候補、ソートして
            foreach (var item in MemoList)
            {
                if (item.ToLower().Contains(strSearch))
                {
                    検索候補表示行 d_候補 = new 検索候補表示行
                    {
                        検索候補表示文字 = item,
                        検索候補表示色 = new SolidColorBrush(Colors.Red),
                        検索候補表示パス = ""
                    };
                    li.Add(d_候補);
                }
            }
            foreach (var add in li.OrderBy(x => x).Distinct())    //重複なしでソート
            {
                R_Collection.Add(add);
            }

            string[] list;
            try
            {
                // If this recursive scan throws, the method shows a warning and returns a new
                // empty collection, so the red memo suggestions already gathered are also dropped.
                list = Directory.GetDirectories(検索対象フォルダ, "*.*", SearchOption.AllDirectories);//アクセス拒否フォルダがあると例外落ちする

            }
            catch
            {
                MessageBox.Show("アクセス拒否、ファイルメニューから違う検索用基底フォルダを選んでください。", "お知らせ", MessageBoxButton.OK, MessageBoxImage.Warning);
                return new ObservableCollection<検索候補表示行>();
            }
            //候補フォルダ　mp4とか作るとファイルに見えるので除外いれる
            li = new List<検索候補表示行>();
            foreach (string x in list)
            {
                ファイル xf = new ファイル(x);
                // The whole path is lowercased here. This lowercased path is what Directory.Exists
                // checks and what is stored as the row's path.
                string strFolderName = xf.パス.ToLower();
                if (Directory.Exists(strFolderName) && xf.ファイルネーム.ToLower().Contains(strSearch))
                {
                    検索候補表示行 d_候補 = new 検索候補表示行
                    {
                        検索候補表示文字 = xf.ファイルネーム,
                        検索候補表示色 = new SolidColorBrush(Colors.Green),
                        検索候補表示パス = strFolderName
                    };
                    if (xf.ファイルネーム != "") { li.Add(d_候補); } // ファイルネーム無しで全体ヒットしてしまうのを防ぐ
                }
            }
            foreach (var add in li.OrderBy(x => x).Distinct())    //重複なしでソート
            {
                R_Collection.Add(add);
            }
            //パス検索候補フル、ファイル取得
            string[] list2 = Directory.GetFiles(検索対象フォルダ, "*.*", SearchOption.AllDirectories);
            li = new List<検索候補表示行>();
            foreach (string x in list2)
            {
                ファイル xf = new ファイル(x);
                string strPath = xf.パス.ToLower();
                // The test runs on the full path, not only the file name, so every file inside a
                // folder whose name contains the query also matches.
                if (strPath.Contains(strSearch))
                {
                    検索候補表示行 d_候補 = new 検索候補表示行
                    {
                        検索候補表示文字 = xf.ファイルネーム,
                        検索候補表示色 = new SolidColorBrush(Colors.Blue),
                        検索候補表示パス = strPath
                    };
                    bool blnMovie = ファイル判別.Is_Movie(strPath);
                    bool blnImage = ファイル判別.Is_Image(strPath);
                    bool blnMusic = ファイル判別.Is_Music(strPath);
                    if (blnMovie || blnImage || blnMusic)  //対応拡張子のみ
                    { li.Add(d_候補); }
                }
            }
            foreach (var add in li.OrderBy(x => x).Distinct())    //重複なしでソート
            {
                R_Collection.Add(add);
            }
            return R_Collection;
        }
        /// <summary>
        /// Collects memo words from records whose path contains the search folder as a
        /// case-sensitive substring. Each memo is split on half-width and full-width spaces, and
        /// the sorted words are returned.
        /// </summary>
        private List<string> MakeMemoList()
        {

            データベース操作 db = new データベース操作();
            List<ファイル> R_fl = db.全文();

            List<string> MemoList = new List<string>();

            List<string> li = new List<string>();
            foreach (var x in R_fl)
            {
                if (x.パス.Contains(検索対象フォルダ))
                {
                    string[] m_strRet = x.メモ.Split(new string[] { " ", "　" }, System.StringSplitOptions.RemoveEmptyEntries);
                    foreach (var item in m_strRet)
                    {
                        MemoList.Add(item);
                    }
                }
            }
            li.AddRange(MemoList.OrderBy(x => x).Distinct());      //重複なしソートで、ソートによっては速度遅い
            // Also stores the list under the "MemoList" key of the application properties, where
            // other code can read it.
            Application.Current.Properties["MemoList"] = li;
            return li;
        }
    }
}

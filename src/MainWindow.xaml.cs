/*
 * Implements a search-bar window. The constructor prepares the database through データベース操作, calling
 * its folder and table steps before any search can run. A search click fills the hidden list box
 * with candidates for the typed text. A double click launches the chosen candidate's path. The
 * close button clears the text and hides the list again.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using VideoBar.Models;
using System.Diagnostics;

namespace VideoBar
{
    /// <summary>
    /// MainWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            // Any left-button press on the window starts DragMove, so the window can be moved by
            // dragging on it.
            this.MouseLeftButtonDown += (sender, e) => { this.DragMove(); };

            lsbLSB.Visibility = Visibility.Collapsed;

            データベース操作 db = new データベース操作();
            db.データベースフォルダの作成();
            db.テーブルの作成();
        }

        private void BtnSearch_Click(object sender, RoutedEventArgs e)
        {
            ObservableCollection<検索候補表示行> 候補群 = new 検索候補表示行().検索候補表示群(txb検索文字列.Text);
            lsbLSB.Items.Clear();
            lsbLSB.Visibility = Visibility.Visible;
            foreach (var v in 候補群)
            {
                // Red candidates are given the color name Gray, green ones Green, and every other
                // color Black.
                if (v.検索候補表示色.Color == Colors.Red) v.検索候補表示色名 = "Gray";
                else if (v.検索候補表示色.Color == Colors.Green) v.検索候補表示色名 = "Green";
                else v.検索候補表示色名 = "Black";

                lsbLSB.Items.Add(v);
            }
        }

        private void lsbLSB_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The list is hidden before the selection is checked, so it also closes when nothing
            // is selected.
            lsbLSB.Visibility = Visibility.Collapsed;
            var 選択行 = lsbLSB.SelectedItem as 検索候補表示行;
            if (選択行 == null) return;
            try
            {
                // Any failure to start the path is swallowed, so a bad path leaves no message and
                // the list stays hidden.
                Process.Start(選択行.検索候補表示パス);
            }
            catch { };
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            //閉じる
            txb検索文字列.Text = "";
            lsbLSB.Visibility = Visibility.Collapsed;
        }
    }
}

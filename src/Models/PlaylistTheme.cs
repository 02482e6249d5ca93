/*
 * Lists playlist themes, each pairing a display label with a number in ITargetDB.
 * SetDefaultPlaylistTheme appends the fixed set to LstPlaylistTheme: 0 for the first theme, then
 * 50 through 77 in order, for 29 entries in all. Each PlaylistTheme carries a list of its own, so
 * the entries created here hold empty lists.
 */
using System.Collections.Generic;

namespace VideoBar.Models
{
  public class PlaylistTheme
  {
    public string STheme { get; set; } = "";
    public List<PlaylistTheme> LstPlaylistTheme = new List<PlaylistTheme>();
    public int ITargetDB { get; set; }
    /// <summary>
    /// Items are appended without clearing the list first, so a second call duplicates every entry.
    /// </summary>
    public void SetDefaultPlaylistTheme()
    {
      // The numbers jump from 0 to 50 and then rise by one per theme, so a lookup by ITargetDB
      // must use these values and not list positions. For example, 映画 sits at index 5 but carries
      // 54.
      LstPlaylistTheme.Add(new PlaylistTheme { ITargetDB = 0, STheme = "一般" });
      LstPlaylistTheme.Add(new PlaylistTheme { ITargetDB = 50, STheme = "アダルト" });
      LstPlaylistTheme.Add(new PlaylistTheme { ITargetDB = 51, STheme = "音楽MV" });
      LstPlaylistTheme.Add(new PlaylistTheme { ITargetDB = 52, STheme = "音楽CD" });
      LstPlaylistTheme.Add(new PlaylistTheme { ITargetDB = 53, STheme = "ライブ" });
      LstPlaylistTheme.Add(new PlaylistTheme { ITargetDB = 54, STheme = "映画" });
      LstPlaylistTheme.Add(new PlaylistTheme { ITargetDB = 55, STheme = "プログラミング" });
      LstPlaylistTheme.Add(new PlaylistTheme { ITargetDB = 56, STheme = "パソコン" });
      LstPlaylistTheme.Add(new PlaylistTheme { ITargetDB = 57, STheme = "携帯電話" });
      LstPlaylistTheme.Add(new PlaylistTheme { ITargetDB = 58, STheme = "格闘技" });
      LstPlaylistTheme.Add(new PlaylistTheme { ITargetDB = 59, STheme = "ダンス" });
      LstPlaylistTheme.Add(new PlaylistTheme { ITargetDB = 60, STheme = "野球" });
      LstPlaylistTheme.Add(new PlaylistTheme { ITargetDB = 61, STheme = "サッカー" });
      LstPlaylistTheme.Add(new PlaylistTheme { ITargetDB = 62, STheme = "ゴルフ" });
      LstPlaylistTheme.Add(new PlaylistTheme { ITargetDB = 63, STheme = "スポーツ一般" });
      LstPlaylistTheme.Add(new PlaylistTheme { ITargetDB = 64, STheme = "アニメ" });
      LstPlaylistTheme.Add(new PlaylistTheme { ITargetDB = 65, STheme = "囲碁" });
      LstPlaylistTheme.Add(new PlaylistTheme { ITargetDB = 66, STheme = "将棋" });
      LstPlaylistTheme.Add(new PlaylistTheme { ITargetDB = 67, STheme = "アルバム" });
      LstPlaylistTheme.Add(new PlaylistTheme { ITargetDB = 68, STheme = "イラスト" });
      LstPlaylistTheme.Add(new PlaylistTheme { ITargetDB = 69, STheme = "アダルトイラスト" });
      LstPlaylistTheme.Add(new PlaylistTheme { ITargetDB = 70, STheme = "グラビア" });
      LstPlaylistTheme.Add(new PlaylistTheme { ITargetDB = 71, STheme = "写真" });
      LstPlaylistTheme.Add(new PlaylistTheme { ITargetDB = 72, STheme = "アダルト写真" });
      LstPlaylistTheme.Add(new PlaylistTheme { ITargetDB = 73, STheme = "ニュース" });
      LstPlaylistTheme.Add(new PlaylistTheme { ITargetDB = 74, STheme = "料理" });
      LstPlaylistTheme.Add(new PlaylistTheme { ITargetDB = 75, STheme = "動物" });
      LstPlaylistTheme.Add(new PlaylistTheme { ITargetDB = 76, STheme = "鉄道" });
      LstPlaylistTheme.Add(new PlaylistTheme { ITargetDB = 77, STheme = "切符類" });
    }
  }
}

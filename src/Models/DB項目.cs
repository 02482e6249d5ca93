/*
 * Carries the two settings columns between the database class and 表示項目.
 */
namespace VideoBar.Models
{
  internal class DB項目
  {
    public int Volume { get; set; }
    public int Background { get; set; }

    public DB項目(表示項目 hk)
    {
      Volume = hk.ボリューム;
      Background = hk.バックグラウンド;
    }

    public DB項目()
    {
    }
  }
}

/*
 * Holds one displayed entry: path, time, name, heart icon and value, title, text and brush. Number
 * starts at -1 and the brush at black.
 */
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace VideoBar.Models
{
  public class Photo : ItemsControl
  {
    public string Url { get; set; }
    public int PastTime { get; set; }
    public string P_Name { get; set; }
    public BitmapImage Bmp_Heart { get; set; }
    public int I_Heart { get; set; }
    public string Title { get; set; }
    public string Content { get; set; }
    public int Number { get; set; } = -1;
    public SolidColorBrush Color { get; set; } = new SolidColorBrush(Colors.Black);
  }
}

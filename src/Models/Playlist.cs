/*
 * Builds WPF playlist items from two playlist record types through explicit conversions. Each
 * conversion copies the ID, name and order, turns a colour name into a solid brush, and picks a
 * heart image from the heart value.
 */
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace VideoBar.Models
{
  public class Playlist : ItemsControl
  {
    public int DatabaseNo { get; set; }
    public string P_Name { get; set; }
    public int Number { get; set; }
    public BitmapImage Bmp_Heart { get; set; }
    public int I_Heart { get; set; }

    public static explicit operator Playlist(マイプレイリスト v)
    {
      var p = new Playlist
      {
        P_Name = v.マイフォルダID,
        Title = v.マイフォルダName,
        Number = v.順番
      };

      // The colour is matched by its ToString text, so a name not listed in ColorFromConsoleColor
      // gives an invisible brush.
      var AsCol = ColorFromConsoleColor(v.色.ToString());

      p.Color = new SolidColorBrush(AsCol);

      // Only 1, 0 and -1 set an image: red heart, transparent icon and black heart, all loaded
      // from the application's pack resources. Any other value leaves Bmp_Heart null, while
      // I_Heart still stores the number.
      if(v.ハート == 1)
      {
        p.Bmp_Heart = new BitmapImage(new System.Uri("pack://application:,,,/Images/red_heart.png"));
      }
      else if(v.ハート == 0)
      {
        p.Bmp_Heart = new BitmapImage(new System.Uri("pack://application:,,,/Images/透明.ico"));
      }
      else if(v.ハート == -1)
      {
        p.Bmp_Heart = new BitmapImage(new System.Uri("pack://application:,,,/Images/black_heart.png"));
      }

      p.I_Heart = v.ハート;

      return p;
    }

    /// <summary>
    /// Maps sixteen colour names to opaque RGB. An unmatched name returns default Color with every
    /// channel 0, including alpha, so the brush is fully transparent.
    /// </summary>
    private static Color ColorFromConsoleColor(string vcct)
    {
      var col = new Color();

      switch(vcct)
      {
        case "Black":
          col.A = 255;
          col.R = 000;
          col.G = 000;
          col.B = 000;
          break;

        case "Blue":
          col.A = 255;
          col.R = 0;
          col.G = 0;
          col.B = 255;
          break;

        case "Cyan":
          col.A = 255;
          col.R = 0;
          col.G = 255;
          col.B = 255;
          break;

        case "DarkBlue":
          col.A = 255;
          col.R = 0;
          col.G = 0;
          col.B = 139;
          break;

        case "DarkCyan":
          col.A = 255;
          col.R = 0;
          col.G = 139;
          col.B = 139;
          break;

        // DarkGray is lighter than Gray here, at 169 against 128 per channel.
        case "DarkGray":
          col.A = 255;
          col.R = 169;
          col.G = 169;
          col.B = 169;
          break;

        case "DarkGreen":
          col.A = 255;
          col.R = 0;
          col.G = 128;
          col.B = 0;
          break;

        case "DarkMagenta":
          col.A = 255;
          col.R = 139;
          col.G = 0;
          col.B = 139;
          break;

        case "DarkRed":
          col.A = 255;
          col.R = 139;
          col.G = 0;
          col.B = 0;
          break;

        case "DarkYellow":
          col.A = 255;
          col.R = 139;
          col.G = 139;
          col.B = 0;
          break;

        case "Gray":
          col.A = 255;
          col.R = 128;
          col.G = 128;
          col.B = 128;
          break;

        case "Green":
          col.A = 255;
          col.R = 0;
          col.G = 255;
          col.B = 0;
          break;

        case "Magenta":
          col.A = 255;
          col.R = 255;
          col.G = 0;
          col.B = 255;
          break;

        case "Red":
          col.A = 255;
          col.R = 255;
          col.G = 0;
          col.B = 0;
          break;

        case "White":
          col.A = 255;
          col.R = 255;
          col.G = 255;
          col.B = 255;
          break;

        case "Yellow":
          col.A = 255;
          col.R = 255;
          col.G = 255;
          col.B = 0;
          break;
      }

      return col;
    }

    /// <summary>
    /// This applies the same mapping as the conversion above, taking the order, colour and heart
    /// from 大順番, 大色 and 大ハート.
    /// </summary>
    public static explicit operator Playlist(大マイプレイリスト v)
    {
      var p = new Playlist
      {
        P_Name = v.マイフォルダID,
        Title = v.マイフォルダName,
        Number = v.大順番
      };

      var AsCol = ColorFromConsoleColor(v.大色.ToString());

      p.Color = new SolidColorBrush(AsCol);

      if(v.大ハート == 1)
      {
        p.Bmp_Heart = new BitmapImage(new System.Uri("pack://application:,,,/Images/red_heart.png"));
      }
      else if(v.大ハート == 0)
      {
        p.Bmp_Heart = new BitmapImage(new System.Uri("pack://application:,,,/Images/透明.ico"));
      }
      else if(v.大ハート == -1)
      {
        p.Bmp_Heart = new BitmapImage(new System.Uri("pack://application:,,,/Images/black_heart.png"));
      }

      p.I_Heart = v.大ハート;

      return p;
    }

    /// <summary>
    /// New items start with this title and a black brush, and both conversions overwrite both
    /// values.
    /// </summary>
    public string Title { get; set; } = "新しいプレイリスト";
    public SolidColorBrush Color { get; set; } = new SolidColorBrush(Colors.Black);
  }
}

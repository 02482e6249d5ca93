using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;

namespace VideoBar.Models
{
  /// <summary>
  /// Works out a clip's length in seconds and its 【hh:mm:ss】 display text by running ffprobe from
  /// the DLL folder under the working directory.
  /// </summary>
  internal class FFなんとか
  {
    private static string str_ffprobe = "DLL\\ffprobe.exe";
    public double 再生時間 { get; set; }
    public string 再生時間時間表記文字 { get; set; }

    public FFなんとか(string h_filePath)
    {
      再生時間 = Get再生時間(h_filePath);
      再生時間時間表記文字 = Get再生時間時間表記文字(再生時間);
    }

    /// <summary>
    /// ストリームの内容をすべて読み取り、バイト配列で返します
    /// </summary>
    public static byte[] ReadBinaryData(System.IO.Stream st)
    {
      // Reads in 32 KB chunks until Read returns 0, which only happens once the child process
      // closes its output.
      byte[] buf = new byte[32768];

      using(MemoryStream ms = new MemoryStream())
      {
        while(true)
        {
          int size = st.Read(buf, 0, buf.Length);
          if(size <= 0)
            break;
          ms.Write(buf, 0, size);
        }
        return ms.ToArray();
      }
    }

    private double Get再生時間(string h_filePath)
    {
      // -1 stays the result if ffprobe cannot be started or its output fails to parse.
      double dur = -1d;

      //ffprobeに渡す引数
      string argv = string.Format("-hide_banner -show_entries format=duration \"{0}\"", h_filePath);

      try
      {
        Process p = new Process();

        p.StartInfo = new ProcessStartInfo(str_ffprobe) //ffpobe.exeで再生時間を取得
        {
          Arguments = argv,
          CreateNoWindow = true,
          RedirectStandardOutput = true,
          RedirectStandardError = true,
          UseShellExecute = false,
          WorkingDirectory = Directory.GetCurrentDirectory()
        };

        //FFmpegの起動
        p.Start();
        // The error stream is drained in the background, so a long stream report cannot fill its
        // pipe and stall ffprobe before it writes the duration.
        p.BeginErrorReadLine();

        byte[] msg = ReadBinaryData(p.StandardOutput.BaseStream);
        // ↑ p.StandardOutputを使用するとｿﾌﾄ起動時にｸﾞﾁｬと・・・崩れた文字が出ることがある・・・
        // 　 なので、C# でストリームを読み取る

        string sss = "";
        try
        {
          using(System.IO.MemoryStream ms2 = new System.IO.MemoryStream(msg))
          {
            sss = new StreamReader(ms2).ReadToEnd().Replace("\r\n", "\n");
          }
        }
        catch
        {
          sss = "";
        }

        p.Dispose();

        // When Cut finds no duration it returns "0", so the parsed length is 0; a value such as
        // "N/A" makes Parse throw, and -1 is returned. ffprobe always writes a decimal point.
        dur = double.Parse(Cut(sss), CultureInfo.InvariantCulture);
      }
      catch
      {
        // ignored
      }

      return dur;
    }

    private string Cut(string output)
    {
      string targetString = "";

      try
      {
        targetString = output;
        // The +9 skips "duration=", which is eight characters plus the equals sign; when the key
        // is missing, IndexOf gives -1 and the start becomes 8.
        targetString = targetString.Substring(targetString.IndexOf("duration") + 9);
        targetString = targetString.Substring(0, targetString.IndexOf("\n"));
      }
      catch
      {
        targetString = "0";
      }

      return targetString;
    }

    private string Get再生時間時間表記文字(double h_再生時間)
    {
      // 時・分・秒を計算
      int 時間 = (int)h_再生時間 / 3600;
      int 分 = ((int)h_再生時間 - 時間 * 3600) / 60;
      int 秒 = ((int)h_再生時間 - 時間 * 3600 - 分 * 60);

      return "【" + 時間.ToString("00") + ":" + 分.ToString("00") + ":" + 秒.ToString("00") + "】";
    }
  }
}

/*
 * Runs the executables DLL\ffmpeg.exe and DLL\ffprobe.exe to take still frames from a video.
 * Frames are either streamed back through standard output and decoded into System.Drawing images,
 * or written as image files. Every extraction seeks with -ss placed before -i, formats the seconds
 * with the invariant culture, and blocks until the child process exits. The batch methods first
 * ask GetMovieDuration for the length. They divide it by the interval to get a frame count, then
 * start one ffmpeg process per frame on parallel tasks.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace VideoBar.Models
{
  public class ImageExtractor
  {
    private static readonly string FfmpegPath = "DLL\\ffmpeg.exe";
    private static readonly string FfprobePath = "DLL\\ffprobe.exe";
    public Image ExtractImageByPipe(string inputMoviePath, TimeSpan extractTime)
    {
      // -vf scale=-1:180:
      // -vf scale=-1:180と、縦の絶対サイズを設定して、
      // 横は-1と、アスペクト比を維持さる設定
      // 縦サイズ固定で可変長さの画像となります。
      string arg = string.Format(CultureInfo.InvariantCulture, "-y -ss {0} -i \"{1}\" -vf scale=-1:180 -vframes 1 -f image2 pipe:1",
        extractTime.TotalSeconds, inputMoviePath);

      using(var p = new System.Diagnostics.Process())
      {

        p.StartInfo = new System.Diagnostics.ProcessStartInfo
        {
          FileName = FfmpegPath,
          Arguments = arg,
          CreateNoWindow = true,
          UseShellExecute = false,
          RedirectStandardOutput = true,
        };
        p.Start();

        // The image is decoded from standard output before WaitForExit. Waiting first could stall
        // once the pipe buffer fills while nothing reads it.
        var bitmap = Image.FromStream(p.StandardOutput.BaseStream);
        p.WaitForExit();
        return bitmap;
      }
    }

    /// <summary>
    /// This matches ExtractImageByPipe without the scale filter, so the frame keeps the video's own
    /// dimensions.
    /// </summary>
    public Image ExtractImageByPipeFull(string inputMoviePath, TimeSpan extractTime)
    {
      string arg = string.Format(CultureInfo.InvariantCulture, "-y -ss {0} -i \"{1}\" -vframes 1 -f image2 pipe:1",
        extractTime.TotalSeconds, inputMoviePath);

      using(var p = new System.Diagnostics.Process())
      {

        p.StartInfo = new System.Diagnostics.ProcessStartInfo
        {
          FileName = FfmpegPath,
          Arguments = arg,
          CreateNoWindow = true,
          UseShellExecute = false,
          RedirectStandardOutput = true,
        };
        p.Start();

        var bitmap = Image.FromStream(p.StandardOutput.BaseStream);
        p.WaitForExit();
        return bitmap;
      }
    }

    /// <summary>
    /// This variant differs from ExtractImageByPipe only in the target height given to the scale
    /// filter.
    /// </summary>
    public Image ExtractImageByPipeSmall(string inputMoviePath, TimeSpan extractTime)
    {
      // -vf scale=-1:90:
      // -vf scale=-1:90と、縦の絶対サイズを設定して、
      // 横は-1と、アスペクト比を維持さる設定
      // 縦サイズ固定で可変長さの画像となります。
      string arg = string.Format(CultureInfo.InvariantCulture, "-y -ss {0} -i \"{1}\" -vf scale=-1:90 -vframes 1 -f image2 pipe:1",
        extractTime.TotalSeconds, inputMoviePath);

      using(var p = new System.Diagnostics.Process())
      {

        p.StartInfo = new System.Diagnostics.ProcessStartInfo
        {
          FileName = FfmpegPath,
          Arguments = arg,
          CreateNoWindow = true,
          UseShellExecute = false,
          RedirectStandardOutput = true,
        };
        p.Start();

        var bitmap = Image.FromStream(p.StandardOutput.BaseStream);
        p.WaitForExit();
        return bitmap;
      }
    }

    public void ExtractImage2LocalStorage(string inputMoviePath, string outputImagePath, TimeSpan extractTime)
    {
      // -y overwrites an existing file, and the image2 muxer picks the encoder from the extension
      // of outputImagePath.
      string arg = string.Format(CultureInfo.InvariantCulture, "-y -ss {0} -i \"{1}\" -vframes 1 -f image2 \"{2}\"",
        extractTime.TotalSeconds, inputMoviePath, outputImagePath);

      using(var p = new System.Diagnostics.Process())
      {
        p.StartInfo = new System.Diagnostics.ProcessStartInfo
        {
          FileName = FfmpegPath,
          Arguments = arg,
          CreateNoWindow = true,
          UseShellExecute = false,
        };
        p.Start();
        // The exit code is not checked and nothing is read, so a failed extraction leaves no file
        // but raises no error.
        p.WaitForExit();
      }
    }

    public async Task ExtractImagesAsync(string inputMoviePath, string outputImageDir, TimeSpan interval)
    {
      // The frame count is the duration divided by the interval, truncated. A 65 s video at a 10 s
      // interval gives Range(0, 6), seeks 0, 10, …, 50 and files 0000.jpeg to 0005.jpeg. A zero
      // duration from a failed probe yields no frames.
      var seekSeconds = from x in Enumerable.Range(0, (int)(this.GetMovieDuration(inputMoviePath).TotalSeconds / interval.TotalSeconds))
                        select new
                        {
                          SeekSec = x * interval.TotalSeconds,
                          No = x
                        };

      // Each frame gets its own Task.Run that starts and waits on an ffmpeg process, and WhenAll
      // finishes once every one has exited. Completion order does not matter because each file
      // name carries its index.
      await Task.WhenAll(from x in seekSeconds.AsParallel()
                         select Task.Run(() =>
                         {
                           // D4 pads the index to four digits, so No 7 becomes 0007.jpeg and the
                           // names sort in seek order.
                           string outputPath = Path.Combine(outputImageDir, string.Format("{0:D4}.jpeg", x.No));
                           string arg = string.Format(CultureInfo.InvariantCulture, "-y -ss {0} -i \"{1}\" -vframes 1 -f image2 \"{2}\"",
                             x.SeekSec, inputMoviePath, outputPath);

                           using(var p = new System.Diagnostics.Process())
                           {
                             p.StartInfo = new System.Diagnostics.ProcessStartInfo
                             {
                               FileName = FfmpegPath,
                               Arguments = arg,
                               CreateNoWindow = true,
                               UseShellExecute = false,
                             };
                             p.Start();
                             p.WaitForExit();
                           }
                         }));
    }

    public async Task<Image[]> ExtractImagesByPipeAsync(string inputMoviePath, TimeSpan interval)
    {
      var seekSeconds = from x in Enumerable.Range(0, (int)(this.GetMovieDuration(inputMoviePath).TotalSeconds / interval.TotalSeconds))
                        select new
                        {
                          SeekSec = x * interval.TotalSeconds,
                          No = x
                        };

      // AsOrdered keeps the tasks in source order, so WhenAll returns element i as the frame at i
      // × interval.
      return await Task.WhenAll(
        from x in seekSeconds.AsParallel().AsOrdered()
        select Task.Run(() =>
        {
          string arg = string.Format(CultureInfo.InvariantCulture, "-loglevel error -ss {0} -i \"{1}\" -vframes 1 -f image2 pipe:1",
            x.SeekSec, inputMoviePath);

          using(var p = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(FfmpegPath, arg)
          {
            CreateNoWindow = true,
            UseShellExecute = false,
            RedirectStandardOutput = true,
            RedirectStandardError = false
          }))
          {
            // If any frame fails to decode, Image.FromStream throws and the awaited WhenAll
            // rethrows, so the whole call fails.
            var img = Image.FromStream(p.StandardOutput.BaseStream);
            p.WaitForExit();

            return img;
          }
        }));
    }

    public void ExtractImagesByOptionR(string inputMoviePath, string outputImageDir, TimeSpan interval)
    {
      // ffmpeg -i 0008.mp4 -r 1 -f image2 SSS_%04d.jpeg
      // The rate, like every seek time here, is written with a decimal point whatever the
      // current culture, as ffmpeg reads it.
      double fps = 1.0 / interval.TotalSeconds;

      // The file names are outputImageDir joined directly to the counter, so the directory has to
      // end with a separator. ffmpeg's %04d starts at 0001.jpg by default. An interval of 0.5 s
      // gives -r 2.
      string arg = String.Format(CultureInfo.InvariantCulture, "-y -i \"{0}\" -r {1} -f image2 \"{2}%04d.jpg\"",
        inputMoviePath, fps, outputImageDir);

      using(var p = new System.Diagnostics.Process())
      {
        p.StartInfo = new System.Diagnostics.ProcessStartInfo
        {
          FileName = FfmpegPath,
          Arguments = arg,
          CreateNoWindow = true,
          UseShellExecute = false,
        };
        p.Start();
        p.WaitForExit();
      }
    }

    public TimeSpan GetMovieDuration(string inputMoviePath)
    {
      using(var p = new System.Diagnostics.Process())
      {
        // -sexagesimal makes ffprobe print H:MM:SS.ffffff, which TimeSpan.Parse reads. For
        // example, 0:01:05.500000 becomes 65.5 s. Only the first video stream is asked.
        string arg = "-v error -select_streams v:0 -show_entries stream=duration -sexagesimal -of default=noprint_wrappers=1:nokey=1  \"" + inputMoviePath + "\"";

        p.StartInfo = new System.Diagnostics.ProcessStartInfo
        {
          FileName = FfprobePath,
          Arguments = arg,
          UseShellExecute = false,
          RedirectStandardOutput = true,
          CreateNoWindow = true
        };
        p.Start();

        // The duration stays zero when ffprobe prints nothing or text that does not parse, such as
        // N/A, and the batch methods then extract no frames.
        var duration = TimeSpan.FromSeconds(0);
        try
        {
          // Output is read before WaitForExit so the pipe is drained, and only the first line is
          // used.
          var str = p.StandardOutput.ReadLine();
          if(str != null)
            duration = TimeSpan.Parse(str.Replace("\r\n", ""));
        }
        catch
        {
        }
        p.WaitForExit();
        return duration;
      }
    }
  }
}

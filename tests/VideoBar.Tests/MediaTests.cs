/*
 * Checks frame grabs made through ffmpeg against the five-second 320x240 clip. Each grab method is
 * expected to give its own output size, file naming and frame count. Seek times must still reach
 * ffmpeg correctly under a comma-decimal culture. A missing movie is expected to give zero length
 * and no frames. The last test checks how file kinds are judged from the final extension,
 * case-insensitively.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using VideoBar.Models;
using Xunit;

namespace VideoBar.Tests
{
    /// <summary>M15 and M16: frame grabs through ffmpeg and file kinds by extension.</summary>
    public class MediaTests
    {
        [Fact]
        public async Task Frames_are_grabbed_at_their_sizes_to_pipes_and_files()
        {
            var ex = new ImageExtractor();
            // The length is rounded because the container may report slightly more or less than
            // five seconds.
            Assert.Equal(5, Math.Round(ex.GetMovieDuration(TestEnv.Clip).TotalSeconds));
            // Against the 320x240 clip, the plain pipe grab is expected at 240x180, the full grab
            // at the source size and the small grab at 120x90; all three keep the 4:3 shape.
            using (var img = ex.ExtractImageByPipe(TestEnv.Clip, TimeSpan.FromSeconds(1))) Assert.Equal((240, 180), (img.Width, img.Height));
            using (var img = ex.ExtractImageByPipeFull(TestEnv.Clip, TimeSpan.FromSeconds(1))) Assert.Equal((320, 240), (img.Width, img.Height));
            using (var img = ex.ExtractImageByPipeSmall(TestEnv.Clip, TimeSpan.FromSeconds(1))) Assert.Equal((120, 90), (img.Width, img.Height));

            string dir = Directory.CreateDirectory(Path.Combine(TestEnv.Folder, "frames")).FullName;
            ex.ExtractImage2LocalStorage(TestEnv.Clip, Path.Combine(dir, "one.png"), TimeSpan.FromSeconds(2));
            Assert.True(new FileInfo(Path.Combine(dir, "one.png")).Length > 0);

            // A two-second step over the five-second clip is expected to write exactly two files,
            // numbered from 0000.
            await ex.ExtractImagesAsync(TestEnv.Clip, dir, TimeSpan.FromSeconds(2));
            Assert.Equal(new[] { "0000.jpeg", "0001.jpeg" }, Directory.GetFiles(dir, "*.jpeg").Select(Path.GetFileName).OrderBy(n => n));
            var frames = await ex.ExtractImagesByPipeAsync(TestEnv.Clip, TimeSpan.FromSeconds(2));
            Assert.Equal(2, frames.Length);
            Assert.All(frames, f => Assert.Equal(320, f.Width));

            // A one-second step over the five-second clip is expected to write at least five files
            // named with the r_ prefix.
            ex.ExtractImagesByOptionR(TestEnv.Clip, dir + "/r_", TimeSpan.FromSeconds(1));
            Assert.True(Directory.GetFiles(dir, "r_*.jpg").Length >= 5);
        }

        [Fact]
        public void Seek_times_and_frame_rates_reach_ffmpeg_with_a_decimal_point_in_any_culture()
        {
            var ex = new ImageExtractor();
            string dir = Directory.CreateDirectory(Path.Combine(TestEnv.Folder, "comma")).FullName;
            // Under de-DE, 1.5 seconds would format as 1,5; the grab still has to succeed and keep
            // its 180-pixel height.
            TestEnv.Comma(() =>
            {
                using (var img = ex.ExtractImageByPipe(TestEnv.Clip, TimeSpan.FromSeconds(1.5))) Assert.Equal(180, img.Height);
                ex.ExtractImagesByOptionR(TestEnv.Clip, dir + "/h_", TimeSpan.FromSeconds(2));
            });
            Assert.NotEmpty(Directory.GetFiles(dir, "h_*.jpg"));
        }

        [Fact]
        public async Task A_missing_movie_has_no_length_and_gives_no_frames()
        {
            var ex = new ImageExtractor();
            string missing = Path.Combine(TestEnv.Folder, "none.mp4");
            // A file that does not exist yields TimeSpan.Zero rather than an exception.
            Assert.Equal(TimeSpan.Zero, ex.GetMovieDuration(missing));

            string dir = Directory.CreateDirectory(Path.Combine(TestEnv.Folder, "none")).FullName;
            await ex.ExtractImagesAsync(missing, dir, TimeSpan.FromSeconds(1));
            Assert.Empty(Directory.GetFiles(dir));
            Assert.Empty(await ex.ExtractImagesByPipeAsync(missing, TimeSpan.FromSeconds(1)));
        }

        [Fact]
        public void File_kinds_go_by_the_last_extension_in_any_case()
        {
            // Only the last extension counts, so a.mp4.JPG is an image and a.jpg.mp4 is not; a
            // bare jpg with no dot is not one either.
            Assert.True(ファイル判別.Is_Image("a.mp4.JPG") && ファイル判別.Is_Image("a.webp"));
            Assert.False(ファイル判別.Is_Image("a.jpg.mp4") || ファイル判別.Is_Image("jpg"));
            Assert.True(ファイル判別.Is_Movie("a.MKV") && ファイル判別.Is_Movie("VIDEO_TS.vob"));
            // A null name is not a movie, and flac is not among the music kinds.
            Assert.False(ファイル判別.Is_Movie(null) || ファイル判別.Is_Movie("a.mp3"));
            Assert.True(ファイル判別.Is_Music("a.Mp3") && ファイル判別.Is_Music("a.wav"));
            Assert.False(ファイル判別.Is_Music("a.flac") || ファイル判別.Is_Music("a.png"));
        }
    }
}

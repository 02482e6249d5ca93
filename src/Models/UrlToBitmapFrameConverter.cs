/*
 * WPF value converter that turns an ImageHolder into a frozen image source for binding. Paths that
 * ファイル判別 classes as movies get a frame taken at the holder's time offset through ImageExtractor,
 * re-encoded as BMP and wrapped in a BitmapFrame. Paths classed as images are loaded straight from
 * their URI. Any other path yields null, and conversion runs one way only.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace VideoBar.Models
{
    public class UrlToBitmapFrameConverter : IValueConverter
    {
        public Object Convert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            // The value must be an ImageHolder; any other type makes this cast throw
            // InvalidCastException instead of returning null.
            string url = ((ImageHolder)value).IhPath;

            // The movie check runs first, so a path that passes both checks is treated as a movie
            // and gets an extracted frame, not a direct load.
            if (ファイル判別.Is_Movie(url))
            {
                BitmapFrame bmf = MakeSourceImage((ImageHolder)value);
                bmf.Freeze();
                return bmf;
            }
            if (ファイル判別.Is_Image(url))
            {
                // The path is used as an absolute URI, so a relative path makes the Uri
                // constructor throw. Freezing makes the image read-only so the binding can use it
                // from another thread.
                var ii = new BitmapImage(new Uri(url));
                ii.Freeze();
                return ii;
            }
            // A path that is neither a movie nor an image gives null, and the bound target then
            // shows nothing.
            return null;
        }

        public Object ConvertBack(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            // Returning null means a two-way binding never writes back to the ImageHolder.
            return null;
        }


        public BitmapFrame MakeSourceImage(ImageHolder igh)
        {
            // The holder supplies the source path and the time offset of the frame to extract.
            return this.MakeSourceImage(igh.IhPath, igh.IhPastTimeSpan);
        }


        /// <summary>
        /// The extracted frame is re-encoded as BMP into memory so WPF can decode it. OnLoad copies
        /// the pixels before the stream and both GDI bitmaps are disposed, and Freeze lets the frame
        /// be used off the creating thread.
        /// </summary>
        public BitmapFrame MakeSourceImage(string 入力ファイル名, TimeSpan 開始秒数)
        {
            using (Image img = new ImageExtractor().ExtractImageByPipe(入力ファイル名, 開始秒数))
            using (Bitmap bmp = new Bitmap(img))
            using (Stream st = new MemoryStream())
            {
                bmp.Save(st, ImageFormat.Bmp);
                // Save leaves the stream position at its end. Without rewinding,
                // BitmapFrame.Create would read from the end and find no image data.
                st.Seek(0, SeekOrigin.Begin);
                var bmf = BitmapFrame.Create(st, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
                bmf.Freeze();
                return bmf;
            }
        }

        /// <summary>
        /// Same BMP round trip as MakeSourceImage, but the frame comes from ExtractImageByPipeFull.
        /// </summary>
        public BitmapFrame MakeSourceImageFull(string 入力ファイル名, TimeSpan 開始秒数)
        {
            using (Image img = new ImageExtractor().ExtractImageByPipeFull(入力ファイル名, 開始秒数))
            using (Bitmap bmp = new Bitmap(img))
            using (Stream st = new MemoryStream())
            {
                bmp.Save(st, ImageFormat.Bmp);
                st.Seek(0, SeekOrigin.Begin);
                var bmf = BitmapFrame.Create(st, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
                bmf.Freeze();
                return bmf;
            }
        }

        /// <summary>
        /// Same BMP round trip as MakeSourceImage, but the frame comes from
        /// ExtractImageByPipeSmall.
        /// </summary>
        public BitmapFrame MakeSourceImageSmall(string 入力ファイル名, TimeSpan 開始秒数)
        {
            using (Image img = new ImageExtractor().ExtractImageByPipeSmall(入力ファイル名, 開始秒数))
            using (Bitmap bmp = new Bitmap(img))
            using (Stream st = new MemoryStream())
            {
                bmp.Save(st, ImageFormat.Bmp);
                st.Seek(0, SeekOrigin.Begin);
                var bmf = BitmapFrame.Create(st, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
                bmf.Freeze();
                return bmf;
            }
        }
    }
}

/*
 * Classifies a file name as image, movie or music by its extension alone, after lowercasing it.
 * The three static checks share no state and need no call order. They never touch the file itself,
 * so a name for a file that does not exist still matches. The three extension sets do not overlap,
 * so at most one check returns true for a given name.
 */
using System;
using System.IO;

namespace VideoBar.Models
{
    public static class ファイル判別
    {
        public static bool Is_Image(string file_name)
        {
            bool 戻り値 = false;

            // Path.GetExtension returns the last extension with its dot, so "Photo.JPG" becomes
            // ".jpg" and matches, while a name with no extension matches no case.
            string 拡張子 = Path.GetExtension(file_name).ToLower();

            switch (拡張子)
            {
                case ".png": 戻り値 = true; break;
                case ".jpg": 戻り値 = true; break;
                case ".jpeg": 戻り値 = true; break;
                case ".tif": 戻り値 = true; break;
                case ".gif": 戻り値 = true; break;
                case ".bmp": 戻り値 = true; break;
                case ".ico": 戻り値 = true; break;
                case ".webp": 戻り値 = true; break;

                default: 戻り値 = false; break;
            }
            return 戻り値;
        }

        public static bool Is_Movie(string file_name)
        {
            bool 戻り値 = false;

            // A null name returns false here, before Path.GetExtension and ToLower are reached.
            if (file_name == null)
            {
                return false;
                // 判定不能
            }

            string 拡張子 = Path.GetExtension(file_name).ToLower();

            switch (拡張子)
            {
                case ".mp4": 戻り値 = true; break;
                case ".mpeg": 戻り値 = true; break;
                case ".mkv": 戻り値 = true; break;
                case ".avi": 戻り値 = true; break;
                case ".mpg": 戻り値 = true; break;
                case ".webm": 戻り値 = true; break;
                case ".wmv": 戻り値 = true; break;
                case ".m4v": 戻り値 = true; break;
                case ".flv": 戻り値 = true; break;
                // Disc image and DVD structure extensions are counted as movies too.
                case ".iso": 戻り値 = true; break;
                case ".ifo": 戻り値 = true; break;
                case ".vob": 戻り値 = true; break;

                default: 戻り値 = false; break;
            }
            return 戻り値;
        }

        public static bool Is_Music(string file_name)
        {
            bool 戻り値 = false;

            string 拡張子 = Path.GetExtension(file_name).ToLower();

            // Only these four extensions count as music, and the lowercasing above makes
            // "Song.MP3" match.
            if (拡張子 == ".mp3" ||　拡張子 == ".m4a" ||　拡張子 == ".ogg" ||　拡張子 == ".wav")
            {
                戻り値 = true;
            }
            else
            {
                戻り値 = false;
            }
            return 戻り値;
        }
    }
}

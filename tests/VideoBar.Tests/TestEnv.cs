using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace VideoBar.Tests
{
    /// <summary>
    /// Runs once before the tests: a fresh ApplicationData, DLL\ffmpeg.exe and DLL\ffprobe.exe handed
    /// on to Debian's ffmpeg, and a five-second clip made with it.
    /// </summary>
    static class TestEnv
    {
        public static string Folder;
        public static string Clip;

        [ModuleInitializer]
        internal static void Init()
        {
            Folder = Path.Combine(Path.GetTempPath(), "videobar-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Folder, "config"));
            Directory.SetCurrentDirectory(Folder);
            foreach (var tool in new[] { "ffmpeg", "ffprobe" })
                File.CreateSymbolicLink(Path.Combine(Folder, "DLL\\" + tool + ".exe"), Which(tool));

            Clip = Path.Combine(Folder, "clip.mp4");
            Run("ffmpeg", "-loglevel error -f lavfi -i testsrc=duration=5:size=320x240:rate=10 \"" + Clip + "\"");
        }

        /// <summary>A database file as the models name it: ApplicationData, a backslash, then the given rest.</summary>
        public static string Db(string rest)
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + rest;
        }

        /// <summary>Runs SQL with @p0, @p1 … on a plain connection and returns the rows as text.</summary>
        public static List<string[]> Sql(string db, string sql, params object[] values)
        {
            var rows = new List<string[]>();
            using var cnn = new SQLiteConnection("Data Source=" + db);
            cnn.Open();
            using var cmd = new SQLiteCommand(sql, cnn);
            for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i]);
            using var reader = cmd.ExecuteReader();
            while (reader.Read())
            {
                var row = new string[reader.FieldCount];
                for (int i = 0; i < row.Length; i++) row[i] = reader[i].ToString();
                rows.Add(row);
            }
            return rows;
        }

        /// <summary>Runs the action with a comma as the decimal separator, as on a German system.</summary>
        public static void Comma(Action action)
        {
            var culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try { action(); }
            finally { CultureInfo.CurrentCulture = culture; }
        }

        static string Which(string tool)
        {
            foreach (var dir in Environment.GetEnvironmentVariable("PATH").Split(':'))
                if (File.Exists(Path.Combine(dir, tool))) return Path.Combine(dir, tool);
            throw new FileNotFoundException(tool + " is not on PATH");
        }

        public static void Run(string file, string args)
        {
            using var p = Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false });
            p.WaitForExit();
            if (p.ExitCode != 0) throw new InvalidOperationException(file + " " + args);
        }
    }
}

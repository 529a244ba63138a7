/*
 * A single process-wide instance builds one timestamped line per call, adding the exception's text
 * when one is given. Under one lock it sets the console colour, writes the line and appends it to
 * the day's file, so lines and colours from concurrent callers never interleave.
 */
using System;
using System.IO;

namespace Parser.Utils
{
    /// <summary>
    /// Writes each line, timestamped, to the console in its colour and to a file per day under
    /// Logs/ beside the program.
    /// </summary>
    public sealed class LSAdapterLoggerByDate
    {
        public static readonly LSAdapterLoggerByDate Instance = new LSAdapterLoggerByDate();

        private readonly object sync = new object();
        private readonly string directory = Path.Combine(AppContext.BaseDirectory, "Logs");

        private LSAdapterLoggerByDate()
        {
        }

        public void log(string message, ConsoleColor color, Exception ex = null)
        {
            // Read once, so the line's timestamp and the day of its file always agree, even for a
            // call at midnight.
            DateTime now = DateTime.Now;
            string line = now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + message;
            if (ex != null)
            {
                line += Environment.NewLine + ex;
            }
            lock (sync)
            {
                Console.ForegroundColor = color;
                Console.WriteLine(line);
                Console.ResetColor();
                // Only IOException is swallowed: the console line is already written, and other
                // errors, such as denied access, reach the caller.
                try
                {
                    Directory.CreateDirectory(directory);
                    File.AppendAllText(Path.Combine(directory, "Parser-" + now.ToString("yyyy-MM-dd") + ".log"), line + Environment.NewLine);
                }
                catch (IOException)
                {
                }
            }
        }
    }
}

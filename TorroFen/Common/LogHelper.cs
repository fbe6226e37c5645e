/*
 * Appends timestamped lines to text files in a log folder under the application base directory.
 * Error and Inform write to a daily file named log_yyyyMMdd.log, while Erroracc and Informacc
 * write to a single AccLog.log. Each call creates the folder and file if they are missing, then
 * opens the file, writes one line and closes it, so no writer is kept between calls.
 */
namespace TorroFen.Common
{
    using System;
    using System.IO;

    internal class LogHelper
    {
        internal static void Error(string info)
        {
            MuXunlog("ERROE", info);
        }



        internal static void Inform(string info)
        {
            MuXunlog("Inform", info);
        }

        internal static void Erroracc(string info)
        {
            MuXunlogAcc("ERROE", info);
        }



        internal static void Informacc(string info)
        {
            MuXunlogAcc("Inform", info);
        }

        private static void MuXunlog(object level, object message)
        {
            string text = AppDomain.CurrentDomain.BaseDirectory + "/log";
            if (!Directory.Exists(text))
            {
                Directory.CreateDirectory(text);
            }

            // The date in the name gives one file per day; a line written just after midnight goes
            // into the new day's file.
            var path = text + "/log_" + DateTime.Now.ToString("yyyyMMdd") + ".log";
            if (!File.Exists(path))
            {
                File.Create(path).Close();
            }


            // Lines look like "[ yyyy-MM-dd HH:mm:ss ] level  message", with two spaces after the
            // level and a trailing space.
            string value = $"[ {DateTime.Now:yyyy-MM-dd HH:mm:ss} ] {level}  {message} ";

            StreamWriter streamWriter = File.AppendText(path);
            streamWriter.WriteLine(value);
            streamWriter.Flush();
            streamWriter.Close();
        }
        private static void MuXunlogAcc(object level, object message)
        {
            string text = AppDomain.CurrentDomain.BaseDirectory + "/log";
            if (!Directory.Exists(text))
            {
                Directory.CreateDirectory(text);
            }

            // Unlike MuXunlog, this path has no date, so AccLog.log grows across days.
            var path = text + "/AccLog.log";
            if (!File.Exists(path))
            {
                File.Create(path).Close();
            }


            string value = $"[ {DateTime.Now:yyyy-MM-dd HH:mm:ss} ] {level}  {message} ";

            StreamWriter streamWriter = File.AppendText(path);
            streamWriter.WriteLine(value);
            streamWriter.Flush();
            streamWriter.Close();
        }
    }
}

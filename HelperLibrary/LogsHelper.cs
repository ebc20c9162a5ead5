/*
 * Appends timestamped lines tagged 错误 or 信息 to one file per day, named yyyyMMdd.log, in a Logs
 * folder under the program's base directory.
 */
using System;
using System.IO;

namespace HelperLibrary
{
    /// <summary>
    /// 日志，写入程序目录下的Logs文件夹
    /// </summary>
    public static class LogsHelper
    {
        private static readonly object locker = new object();

        public static void WriteLog(string format, bool isError, params object[] args)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Logs");
            string line = string.Format("{0:yyyy-MM-dd HH:mm:ss} [{1}] {2}{3}", DateTime.Now, isError ? "错误" : "信息", string.Format(format, args), Environment.NewLine);
            // The lock serializes folder creation and appending across threads of this process;
            // the message is formatted before it, so a bad format string throws without taking the
            // lock.
            lock (locker)
            {
                Directory.CreateDirectory(dir);
                File.AppendAllText(Path.Combine(dir, DateTime.Now.ToString("yyyyMMdd") + ".log"), line);
            }
        }
    }
}

/*
 * Creates log writers that append one line per message to Calmenex.log in the application base
 * directory. All writers share that file and lock on the same type object, so appends from
 * different threads and instances in one domain run one at a time.
 */
using System;
using System.IO;

namespace Calmenex.Log
{
    /// <summary>
    /// 日志书写器工厂
    /// </summary>
    public class LogFactory
    {
        /// <summary>
        /// 创建一个把日志追加到程序目录下Calmenex.log的书写器
        /// </summary>
        public static ILogWriter NewLogWriter()
        {
            return new FileLogWriter(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Calmenex.log"));
        }

        private class FileLogWriter : ILogWriter
        {
            private readonly string path;

            public FileLogWriter(string path)
            {
                this.path = path;
            }

            public void Write(string message)
            {
                lock (typeof(FileLogWriter))
                {
                    // AppendAllText creates the file when it is missing, and each entry ends in
                    // CRLF.
                    File.AppendAllText(path, string.Format("{0:yyyy-MM-dd HH:mm:ss} {1}\r\n", DateTime.Now, message));
                }
            }
        }
    }
}

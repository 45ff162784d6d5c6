namespace Calmenex.Log
{
    /// <summary>
    /// 日志书写器
    /// </summary>
    public interface ILogWriter
    {
        /// <summary>
        /// 写入一条日志
        /// </summary>
        /// <param name="message">日志信息</param>
        void Write(string message);
    }
}

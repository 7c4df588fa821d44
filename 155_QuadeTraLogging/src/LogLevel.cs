/*
 * Five levels, most severe first; LoggerBase and ThrottledLogger key on them.
 */
namespace QuadeTra.Logging
{
    public enum LogLevel
    {
        Error,
        Warn,
        Notice,
        Info,
        Debug
    }
}

/*
 * Holds the text a client posts to the logging endpoints.
 */
namespace QuadeTra.LiveStats.DesktopBase.Api.Logging
{
    public sealed class LoggingMessage
    {
        public LoggingMessage(string message)
        {
            Message = message;
        }

        public string Message { get; set; }
    }
}

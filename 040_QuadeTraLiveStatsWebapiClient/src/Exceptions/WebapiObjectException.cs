/*
 * Exception carrying a message and, optionally, the exception that caused it.
 */
namespace QuadeTra.LiveStats.Webapi.Client.Exceptions
{
    [Serializable]
    public class WebapiObjectException : Exception
    {
        public WebapiObjectException(string message)
            : base(message) { }

        public WebapiObjectException(string message, Exception ex)
            : base(message, ex) { }
    }
}

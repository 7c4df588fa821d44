/*
 * Thrown when no valid access token is obtained or when the stream-key request is missing.
 */
namespace QuadeTra.LiveStats.Webapi.Client.Exceptions
{
    [Serializable]
    public class WebapiAuthorizationException : Exception
    {
        public WebapiAuthorizationException(string message)
            : base(message) { }
    }
}

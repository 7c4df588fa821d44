/*
 * Carries an HTTP status code and response body. Message is built from both, so NotFound gives
 * "StatusCode: NotFound, Content: ..." followed by the body.
 */
namespace QuadeTra.LiveStats.Webapi.Client.Exceptions
{
    using System.Net;

    [Serializable]
    public class WebapiResponseException : Exception
    {
        public WebapiResponseException(HttpStatusCode statusCode, string content)
        {
            StatusCode = statusCode;
            Content = content;
        }

        public HttpStatusCode StatusCode { get; }

        public string Content { get; }

        public override string Message => $"HTTP response exception. StatusCode: {StatusCode}, Content: {Content}";
    }
}

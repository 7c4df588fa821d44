/*
 * Sets request headers by removing any existing values under the name before adding, so repeated
 * calls replace rather than append. SetHeaders does this for each pair in order, so a later
 * duplicate key wins.
 */
namespace QuadeTra.LiveStats.Webapi.Client.Extensions
{
    using System.Net.Http.Headers;

    internal static class HttpRequestHeadersExtensions
    {
        public static void SetHeaders(this HttpRequestHeaders headers, IEnumerable<KeyValuePair<string, string>> headersToSet)
        {
            foreach (var (key, value) in headersToSet)
            {
                headers.SetHeader(key, value);
            }
        }

        public static void SetHeader(this HttpRequestHeaders headers, string name, string value)
        {
            if (headers.Contains(name))
            {
                _ = headers.Remove(name);
            }

            headers.Add(name, value);
        }
    }
}

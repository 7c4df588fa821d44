/*
 * Connection and retry settings for the web API client; retries default to 2, with a 500 ms
 * interval.
 */
namespace QuadeTra.LiveStats.Webapi.Client.Settings
{
    public record WebapiClientSettings
    {
        public string ApiKey { get; init; } = string.Empty;

        public string BaseUrl { get; init; } = string.Empty;

        public int MaxRetries { get; init; } = 2;

        public TimeSpan RetryInterval { get; init; } = TimeSpan.FromMilliseconds(500);
    }
}

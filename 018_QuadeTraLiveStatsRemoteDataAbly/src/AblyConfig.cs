/*
 * Holds the settings for the Ably feed: identifiers for the source, feed type and sport, retry and
 * log-level choices for the Ably client, and timing values for acknowledgements and token
 * handling.
 */
using IO.Ably;

namespace QuadeTra.LiveStats.RemoteData.Ably;

public class AblyConfig
{
    public string Source { get; set; }
    public string FeedType { get; set; }
    public string SportId { get; set; }
    public string SportApiVersion { get; set; }
    public bool RetryEnabled { get; set; }
    public LogLevel LogLevel { get; set; }

    public TimeSpan AcknowledgementTimeout { get; set; }
    public TimeSpan TokenPollingInterval { get; set; }
    public TimeSpan TokenRefreshBeforeExpiration { get; set; }

    /// <summary>
    /// LogLevel is the Ably client's own level type and defaults to Error when omitted. The
    /// constructor does not check any of the other values.
    /// </summary>
    public AblyConfig(string source, string feedType, string sportId, string sportApiVersion, bool retryEnabled, TimeSpan acknowledgementTimeout, TimeSpan tokenPollingInterval, TimeSpan tokenRefreshBeforeExpiration, LogLevel logLevel = LogLevel.Error)
    {
        Source = source;
        FeedType = feedType;
        SportId = sportId;
        SportApiVersion = sportApiVersion;
        RetryEnabled = retryEnabled;
        AcknowledgementTimeout = acknowledgementTimeout;
        TokenPollingInterval = tokenPollingInterval;
        TokenRefreshBeforeExpiration = tokenRefreshBeforeExpiration;
        LogLevel = logLevel;
    }
}

/*
 * Bundles one fixture's client settings: the auth callback that supplies tokens, the channel for
 * publish-finished notifications, whether retries are on, and the log level. Values are stored as
 * given, without checks.
 */
using System.Threading.Channels;
using QuadeTra.Ably.ConnectionPool;
using IO.Ably;

namespace QuadeTra.LiveStats.RemoteData.Ably.Models;

/// <summary>
/// What a publisher factory needs for one fixture's publisher.
/// </summary>
public sealed class AblyClientConfig
{
    public AblyClientConfig(string fixtureId, IAuthCallback authCallback, Channel<MessagePublishFinished> notificationChannel, bool retryEnabled, LogLevel logLevel)
    {
        FixtureId = fixtureId;
        AuthCallback = authCallback;
        NotificationChannel = notificationChannel;
        RetryEnabled = retryEnabled;
        LogLevel = logLevel;
    }

    public string FixtureId { get; }
    public IAuthCallback AuthCallback { get; }
    public Channel<MessagePublishFinished> NotificationChannel { get; }
    public bool RetryEnabled { get; }
    public LogLevel LogLevel { get; }
}

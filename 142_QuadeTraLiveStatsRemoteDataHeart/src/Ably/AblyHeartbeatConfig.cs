/*
 * Carries heartbeat timings (period, expiration, stop timeout) on top of the Ably connection
 * settings, which the constructor passes unchanged to the base config. The timings are not set by
 * the constructor, so each stays TimeSpan.Zero until assigned.
 */
using System;
using QuadeTra.LiveStats.RemoteData.Ably;
using QuadeTra.LiveStats.RemoteData.Heartbeat.Models;
using IO.Ably;

namespace QuadeTra.LiveStats.RemoteData.Heartbeat.Ably;

public class AblyHeartbeatConfig : AblyConfig, IHeartbeatConfig
{
    public TimeSpan Period { get; set; }

    /// <summary>
    /// HeartbeatProducer waits this long between state checks.
    /// </summary>
    public TimeSpan Expiration { get; set; }

    /// <summary>
    /// HeartbeatProducer waits up to this long for its loops when stopping.
    /// </summary>
    public TimeSpan StopTimeout { get; set; }
    
    public AblyHeartbeatConfig(
        string source,
        string feedType,
        string sportId,
        string sportApiVersion,
        bool retryEnabled,
        TimeSpan acknowledgementTimeout,
        TimeSpan tokenPollingInterval,
        TimeSpan tokenRefreshBeforeExpiration,
        LogLevel logLevel = LogLevel.Error) :
        base(
            source,
            feedType,
            sportId,
            sportApiVersion,
            retryEnabled,
            acknowledgementTimeout,
            tokenPollingInterval,
            tokenRefreshBeforeExpiration,
            logLevel)
    {
    }
}

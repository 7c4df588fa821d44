/*
 * Init-only settings for the authenticated Graylog sink; the required members must be set whenever
 * the record is created.
 */
using System.Text.Json;
using Serilog.Events;

namespace QuadeTra.LiveStats.DesktopBase.Logging;

public sealed record AuthenticatedGraylogSettings
{
    public required string Hostname { get; init; }

    public required bool IsLogCachingEnabled { get; init; }

    public required LogEventLevel MinimumLogEventLevel { get; init; }

    /// <summary>
    /// When caching is on and this is null, the sink uses an unbounded queue.
    /// </summary>
    public int? LogCacheEntriesLimit { get; init; }

    public JsonSerializerOptions? JsonSerializerOptions { get; init; }
}

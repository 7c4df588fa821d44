/*
 * Subscriber start state for a fixture, with a nullable start time, last subscribed message ID
 * bytes and last update time.
 */
namespace QuadeTra.LiveStats.DataPlatform.Models;

public sealed record SubscriberContext
{
    // ReSharper disable InconsistentNaming
    public required string FixtureId { get; init; }

    public required DateTime? StartTimeUtc { get; init; }

    public required byte[]? LastSubscribedMessageId { get; init; }

    public required DateTime? LastUpdatedTimeUtc { get; init; }
    // ReSharper restore InconsistentNaming
}

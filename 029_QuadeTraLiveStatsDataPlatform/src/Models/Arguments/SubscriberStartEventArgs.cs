/*
 * Subscriber start event carrying the fixture's start time, last subscribed message ID bytes and
 * last update time. Each of these may be null.
 */
namespace QuadeTra.LiveStats.DataPlatform.Models.Arguments;

public sealed class SubscriberStartEventArgs : FixtureEventArgs
{
    // ReSharper disable InconsistentNaming
    public required DateTime? StartTimeUtc { get; init; }

    public required byte[]? LastSubscribedMessageId { get; init; }

    public required DateTime? LastUpdatedTimeUtc { get; init; }
    // ReSharper restore InconsistentNaming
}

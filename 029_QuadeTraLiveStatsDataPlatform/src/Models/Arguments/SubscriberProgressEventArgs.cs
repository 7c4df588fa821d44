/*
 * Subscriber progress event carrying how many messages have been subscribed for the fixture.
 */
namespace QuadeTra.LiveStats.DataPlatform.Models.Arguments;

public sealed class SubscriberProgressEventArgs : FixtureEventArgs
{
    // ReSharper disable once InconsistentNaming
    public required int SubscribedMessagesCount { get; init; }
}

/*
 * Raises events when a data platform subscriber starts, with SubscriberStartEventArgs, and when it
 * stops, with FixtureEventArgs.
 */
using QuadeTra.LiveStats.DataPlatform.Models.Arguments;

namespace QuadeTra.LiveStats.DataPlatform.Subscribers;

public interface IDataPlatformSubscriberStateService
{
    event EventHandler<SubscriberStartEventArgs> DataPlatformSubscriberStarted;
    event EventHandler<FixtureEventArgs> DataPlatformSubscriberStopped;
}

/*
 * Raises events when a data platform publisher starts, with PublisherStartEventArgs, and when it
 * stops, with FixtureEventArgs.
 */
using QuadeTra.LiveStats.DataPlatform.Models.Arguments;

namespace QuadeTra.LiveStats.DataPlatform.Publishers;

public interface IDataPlatformPublisherStateService
{
    event EventHandler<PublisherStartEventArgs> DataPlatformPublisherStarted;
    event EventHandler<FixtureEventArgs> DataPlatformPublisherStopped;
}

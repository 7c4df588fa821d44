/*
 * Declares the single method through which an aggregator is handed an Event to process.
 */
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.DataPlatform.Aggregators;

public interface IDataPlatformAggregator
{
    void HandleEvent(Event @event);
}

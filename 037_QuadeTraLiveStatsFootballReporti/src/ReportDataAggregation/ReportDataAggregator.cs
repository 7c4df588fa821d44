/*
 * Keeps a per-fixture ReportDataValue current by folding stream events into it, and the half-time
 * and full-time report generators read that value. Every event goes to HandleEvent. HandleEvent
 * fetches or creates the fixture's value, locks it, and uses a dynamic call to pick the ApplyEvent
 * overload matching the event's runtime type. It then raises a state change while still holding
 * the lock. Only injury-time and game-action-deleted events have their own overload; every other
 * event lands in the empty fallback.
 */
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.Football.Aggregators.Possession;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Clocks;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Translators;
using QuadeTra.LiveStats.Football.Aggregators.Translators;

namespace QuadeTra.LiveStats.Football.ReportingService.ReportDataAggregation;

public sealed class ReportDataAggregator : ReadModelAggregatorBase<ReportDataValue>
{
    private readonly PossessionCalculator _possessionCalculator;

    public ReportDataAggregator(IEventStreamSubscriber eventStreamSubscriber, PossessionCalculator possessionCalculator) : base(eventStreamSubscriber, 0)
    {
        _possessionCalculator = possessionCalculator;
        // Registering for the base Event type routes every event type to HandleEvent; the
        // overloads below do the filtering.
        Dispatcher.Register<Event>(this, HandleEvent);
    }

    private void HandleEvent(Event @event)
    {
        try
        {
            var reportData = GetOrCreateAggregatedValue(@event.FixtureId);

            // Holding the value's lock through both the mutation and RaiseStateChanged keeps other
            // handlers locking the same object from interleaving with them.
            lock (reportData)
            {
                // Casting to dynamic makes overload resolution use the runtime type. For example,
                // an InjuryTimeEditedEvent reaches ApplyEvent(InjuryTimeEditedEvent, ...). With
                // the static Event type, every call would bind to the empty fallback.
                dynamic dynamicEvent = @event;

                ApplyEvent(dynamicEvent, reportData);

                RaiseStateChanged(@event.FixtureId);
            }
        }
        catch (Exception ex)
        {
            Logger.Error(ex, "Error consuming event.");
            // The exception is rethrown after logging, so the caller still sees the failure.
            throw;
        }
    }

    /// <summary>
    /// Fallback for event types without a dedicated overload; it leaves the value unchanged.
    /// </summary>
    private void ApplyEvent(Event @event, ReportDataValue game)
    {
    }

    /// <summary>
    /// For a fixture with no events yet, this creates and returns an empty value rather than
    /// returning null.
    /// </summary>
    internal ReportDataValue GetReportData(string fixtureId)
    {
        return GetOrCreateAggregatedValue(fixtureId);
    }

    #region implementation of ReadModelAggregatorBase

    protected override bool RecreateAggregatedValueOnBootstrap => true;

    protected override void AfterRebootstrap(string fixtureId, ReportDataValue aggregatedValue)
    {
    }

    /// <summary>
    /// Every value shares the single PossessionCalculator injected into this aggregator.
    /// </summary>
    protected override ReportDataValue CreateAggregatedValue(string fixtureId)
    {
        var reportData = new ReportDataValue(_possessionCalculator)
                         {
                             FixtureId = fixtureId,
                        };

        return reportData;
    }

    #endregion

    #region Event mutators (alphabetical)

    /// <summary>
    /// Added and inserted events both key on GameActionId, so a repeated id overwrites its entry
    /// instead of adding a second one.
    /// </summary>
    private void ApplyEvent(InjuryTimeAddedEvent @event, ReportDataValue data)
    {
        data.AddOrUpdateExtraTime(@event.GameActionId, @event.GameTime.Phase.Translate(), @event.InjuryTime);
    }

    /// <summary>
    /// The phase stays as first recorded; an id never added is ignored.
    /// </summary>
    private void ApplyEvent(InjuryTimeEditedEvent @event, ReportDataValue data)
    {
        data.UpdateExtraTime(@event.GameActionId, @event.InjuryTime);
    }

    private void ApplyEvent(InjuryTimeInsertedEvent @event, ReportDataValue data)
    {
        data.AddOrUpdateExtraTime(@event.GameActionId, @event.GameTime.Phase.Translate(), @event.InjuryTime);
    }

    /// <summary>
    /// Every deleted game action is passed on; ids that are not extra-time entries are simply not
    /// found.
    /// </summary>
    private void ApplyEvent(GameActionDeletedEvent @event, ReportDataValue data)
    {
        data.DeleteExtraTime(@event.GameActionId);
    }

    #endregion Event mutators (alphabetical)
}

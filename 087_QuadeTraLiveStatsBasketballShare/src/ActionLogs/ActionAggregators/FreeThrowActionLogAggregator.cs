/*
 * Turns free-throw events into FreeThrowModel entries in the per-fixture action log held by the
 * shared ActionLogAggregator, and raises added or updated notifications for them. RegisterEvents
 * routes four event types to the HandleEvent overloads. Registered and inserted events build a new
 * model. Edited and result-updated events change an existing model, found by GameActionId, and are
 * ignored when it is absent. The handlers also look up related fouls, players and other throws of
 * the same set in that log, and stamp UpdatedUtc on some of those entries.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Extensions;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Shot;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.ActionAggregators;

internal sealed class FreeThrowActionLogAggregator
{
    /// <summary>
    /// Shared owner of the event dispatcher and the per-fixture action logs; every handler reaches
    /// the log and raises notifications through it.
    /// </summary>
    private readonly ActionLogAggregator _aggregator;

    public FreeThrowActionLogAggregator(ActionLogAggregator aggregator)
    {
        _aggregator = aggregator;
    }

    /// <summary>
    /// Subscribes with this instance as the recipient, and the type argument of each call selects
    /// the matching HandleEvent overload. None of the handlers run until this has been called.
    /// </summary>
    public void RegisterEvents()
    {
        var eventDispatcher = _aggregator.EventDispatcher;

        eventDispatcher.Register<FreeThrowRegisteredEventDto>(this, HandleEvent);
        eventDispatcher.Register<FreeThrowInsertedEventDto>(this, HandleEvent);
        eventDispatcher.Register<FreeThrowEditedEventDto>(this, HandleEvent);
        eventDispatcher.Register<FreeThrowResultUpdatedEventDto>(this, HandleEvent);
    }

    private void HandleEvent(FreeThrowRegisteredEventDto @event)
    {
        // Creates the fixture's log on first use, so a free throw that arrives first still gets a
        // log.
        var actionLog = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);

        // The foul is null when the event has no FoulId or the log lacks that action, and
        // AwardedFreeThrows then stays null.
        var relatedFoul = @event.FoulId.HasValue
            ? actionLog.GetGameAction<Models.Foul.FoulModel>(@event.FoulId.Value)
            : null;

        var freeThrow = new FreeThrowModel
        {
            Id = @event.GameActionId,
            AwardedFreeThrows = relatedFoul?.AwardedFreeThrowsCount,
            CausedByFoulId = @event.FoulId,
            InGameTime = @event.GameTime.ToAggregatorInGameTime(),
            SequenceNumber = @event.ShotSequenceNo,
            SequenceLength = @event.SequenceLength,
            TeamId = @event.TeamId,
            Player = actionLog.GetPlayer(@event.TeamId, @event.PlayerId),
            Succeeded = @event.Succeeded,
            IsFastBreak = @event.IsFastBreak,
            SetId = @event.SetId,
            SecondChancePoints = @event.SecondChancePoints,
            PointsFromTurnover = @event.PointsFromTurnover,
            Metadata = Models.Common.Metadata.FromRegisteredEvent(@event)
        };

        // Appends the throw at the end of the log and reports the position it landed at.
        actionLog.AddGameAction(freeThrow, out var position);

        // Registered throws pass false as the last argument, while inserted throws pass true.
        _aggregator.RaiseActionAddedAfter(
            @event.FixtureId,
            @event.GetCorrelationId(),
            freeThrow,
            @event.UtcEventTime,
            position,
            false);

        // When the throw's subtype is Throw1Of1, Throw2Of2 or Throw3Of3, every other free throw
        // sharing its SetId gets this event's time as UpdatedUtc. For example, registering throw 2
        // of 2 stamps throw 1 of 2 in that set, while registering throw 1 of 2 stamps nothing.
        if (freeThrow.Subtype is FreeThrowSubtype.Throw1Of1 or FreeThrowSubtype.Throw2Of2 or FreeThrowSubtype.Throw3Of3)
        {
            var relatedFreeThrows = actionLog.GetGameActions<FreeThrowModel>(
                throwModel => throwModel.SetId == freeThrow.SetId && throwModel.Id != freeThrow.Id);

            foreach (var freeThrowModel in relatedFreeThrows)
            {
                freeThrowModel.Metadata.UpdatedUtc = @event.UtcEventTime;
            }
        }

        // Only a foul awarding OneAndOne is stamped here, and the insert handler below never
        // stamps the foul.
        if (relatedFoul is
            {
                AwardedFreeThrowsCount: AwardedFreeThrows.OneAndOne
            })
        {
            relatedFoul.Metadata.UpdatedUtc = @event.UtcEventTime;
        }
    }

    private void HandleEvent(FreeThrowInsertedEventDto @event)
    {
        var actionLog = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);

        var relatedFoul = @event.FoulId.HasValue
            ? actionLog.GetGameAction<Models.Foul.FoulModel>(@event.FoulId.Value)
            : null;

        var freeThrow = new FreeThrowModel
        {
            Id = @event.GameActionId,
            CausedByFoulId = @event.FoulId,
            AwardedFreeThrows = relatedFoul?.AwardedFreeThrowsCount,
            InGameTime = @event.GameTime.ToAggregatorInGameTime(),
            SequenceNumber = @event.ShotSequenceNo,
            SequenceLength = @event.SequenceLength,
            TeamId = @event.TeamId,
            Player = actionLog.GetPlayer(@event.TeamId, @event.PlayerId),
            Succeeded = @event.Succeeded,
            IsFastBreak = @event.IsFastBreak,
            SetId = @event.SetId,
            SecondChancePoints = @event.SecondChancePoints,
            PointsFromTurnover = @event.PointsFromTurnover,
            Metadata = Models.Common.Metadata.FromInsertedEvent(@event)
        };

        // Places the throw relative to the action named in Position, using Position.Order, instead
        // of appending it.
        actionLog.InsertGameAction(freeThrow, @event.Position.GameActionId, @event.Position.Order, out var position);

        _aggregator.RaiseActionAddedAfter(
            @event.FixtureId,
            @event.GetCorrelationId(),
            freeThrow,
            @event.UtcEventTime,
            position,
            true);

        if (freeThrow.Subtype is FreeThrowSubtype.Throw1Of1 or FreeThrowSubtype.Throw2Of2 or FreeThrowSubtype.Throw3Of3)
        {
            var relatedFreeThrows = actionLog.GetGameActions<FreeThrowModel>(
                throwModel => throwModel.SetId == freeThrow.SetId && throwModel.Id != freeThrow.Id);

            foreach (var freeThrowModel in relatedFreeThrows)
            {
                freeThrowModel.Metadata.UpdatedUtc = @event.UtcEventTime;
            }
        }
    }


    private void HandleEvent(FreeThrowEditedEventDto @event)
    {
        var actionLog = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);

        var relatedFoul = @event.FoulId.HasValue
            ? actionLog.GetGameAction<Models.Foul.FoulModel>(@event.FoulId.Value)
            : null;

        var freeThrow = actionLog.GetGameAction<FreeThrowModel>(@event.GameActionId);

        // An unknown id is ignored: nothing changes and no notification is raised.
        if (freeThrow is null)
        {
            return;
        }

        freeThrow.IsFastBreak = @event.IsFastBreak;
        freeThrow.AwardedFreeThrows = relatedFoul?.AwardedFreeThrowsCount;
        // This must be computed before Succeeded and TeamId are overwritten below, because
        // afterwards both comparisons would match and the flag would always be false. For example,
        // editing a made throw to missed, or moving it to the other team, sets it true.
        freeThrow.IsScoreChanged = freeThrow.Succeeded != @event.Succeeded ||
                                   freeThrow.TeamId != @event.TeamId;
        freeThrow.InGameTime = @event.GameTime.ToAggregatorInGameTime();
        freeThrow.CausedByFoulId = @event.FoulId;
        freeThrow.Succeeded = @event.Succeeded;
        freeThrow.TeamId = @event.TeamId;
        freeThrow.Player = actionLog.GetPlayer(@event.TeamId, @event.PlayerId);
        freeThrow.SequenceLength = @event.SequenceLength;
        // A null value in the event keeps the stored points instead of clearing them.
        freeThrow.SecondChancePoints = @event.SecondChancePoints ?? freeThrow.SecondChancePoints;
        freeThrow.PointsFromTurnover = @event.PointsFromTurnover ?? freeThrow.PointsFromTurnover;
        freeThrow.Metadata.UpdatedUtc = @event.UtcEventTime;
        freeThrow.Metadata.EditedUtc = @event.UtcEventTime;

        // Copies the throw's shared attributes onto its assist if there is one, then records
        // whether an assist exists.
        freeThrow.Assist?.CopyCommonAttributes(freeThrow);
        freeThrow.NoAssist = freeThrow.Assist is null;

        _aggregator.RaiseActionUpdated(
            @event.FixtureId,
            @event.GetCorrelationId(),
            freeThrow,
            @event.UtcEventTime);

        // The assist gets its own update notification, raised after the throw's.
        if (freeThrow.Assist is not null)
        {
            _aggregator.RaiseActionUpdated(
                @event.FixtureId,
                @event.GetCorrelationId(),
                freeThrow.Assist,
                @event.UtcEventTime);
        }
    }

    private void HandleEvent(FreeThrowResultUpdatedEventDto @event)
    {
        var actionLog = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);

        var freeThrow = actionLog.GetGameAction<FreeThrowModel>(@event.GameActionId);

        if (freeThrow is null)
        {
            return;
        }

        // The comparison runs before Succeeded is overwritten. Only the result changes in this
        // handler, so the flag reflects the made or missed outcome alone.
        freeThrow.IsScoreChanged = freeThrow.Succeeded != @event.Succeeded;
        freeThrow.Succeeded = @event.Succeeded;
        freeThrow.Metadata.UpdatedUtc = @event.UtcEventTime;


        _aggregator.RaiseActionUpdated(
            @event.FixtureId,
            @event.GetCorrelationId(),
            freeThrow,
            @event.UtcEventTime);
    }
}

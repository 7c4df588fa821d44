/*
 * Turns jump-ball events for a fixture into action-log entries and keeps those entries current.
 * RegisterEvents subscribes seven handlers on the shared aggregator's dispatcher. Each handler
 * fetches or creates the fixture's action-log value, changes it, and raises added or updated
 * notifications through the same aggregator. Player selection stores the two jump-ball player ids
 * on the fixture value, and the recovery and edit handlers later read them to resolve the winning
 * and losing players. An initial jump ball is registered first; its recovery then adds Won and
 * Lost result entries after it and links them to it. Jump-ball situations are registered, inserted
 * or edited on their own.
 */
using System.Diagnostics.CodeAnalysis;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.JumpBalls;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Extensions;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.InitialJumpBall;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.JumpBallSituation;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.ActionAggregators;

[SuppressMessage("ReSharper", "PassExplicitGenericArgument")]
internal sealed class JumpBallActionLogAggregator
{
    /// <summary>
    /// Shared aggregator that owns the event dispatcher and the per-fixture action-log values, and
    /// raises notifications to listeners.
    /// </summary>
    private readonly ActionLogAggregator _aggregator;

    public JumpBallActionLogAggregator(ActionLogAggregator aggregator)
    {
        _aggregator = aggregator;
    }

    /// <summary>
    /// Handlers run only for events dispatched after this call. The compiler picks the HandleEvent
    /// overload that matches each DTO type passed to Register.
    /// </summary>
    public void RegisterEvents()
    {
        var dispatcher = _aggregator.EventDispatcher;

        dispatcher.Register<JumpBallRegisteredEventDto>(this, HandleEvent);
        dispatcher.Register<PlayersForJumpBallSelectedEventDto>(this, HandleEvent);
        dispatcher.Register<JumpBallRecoveredEventDto>(this, HandleEvent);
        dispatcher.Register<JumpBallEditedEventDto>(this, HandleEvent);
        dispatcher.Register<JumpBallSituationRegisteredEventDto>(this, HandleEvent);
        dispatcher.Register<JumpBallSituationInsertedEventDto>(this, HandleEvent);
        dispatcher.Register<JumpBallSituationEditedEventDto>(this, HandleEvent);
    }

    /// <summary>
    /// The ids are stored on the fixture-level value, not on any model, and no notification is
    /// raised. Recovery reads them later, so selection has to reach this value before the recovery
    /// event does.
    /// </summary>
    private void HandleEvent(PlayersForJumpBallSelectedEventDto @event)
    {
        var actionLogValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        actionLogValue.Team1InitialJumpBallPlayerId = @event.Team1PlayerId;
        actionLogValue.Team2InitialJumpBallPlayerId = @event.Team2PlayerId;
    }

    private void HandleEvent(JumpBallRegisteredEventDto @event)
    {
        var actionLogValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);

        var model = new InitialJumpBallModel(@event.GameActionId, @event.GameTime.ToAggregatorInGameTime())
        {
            Metadata = Metadata.FromRegisteredEvent(@event),
        };

        // AddGameAction appends the model and reports its aggregated order, which listeners
        // receive as the position of the new entry.
        actionLogValue.AddGameAction(model, out var aggregatedOrder);
        _aggregator.RaiseActionAddedAfter(@event.FixtureId, @event.GetCorrelationId(), model, @event.UtcEventTime, aggregatedOrder);
    }

    private void HandleEvent(JumpBallRecoveredEventDto @event)
    {
        var actionLogValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        var gameTime = @event.GameTime.ToAggregatorInGameTime();

        // The winner's player id follows the winning team. For example, if WinnerTeamId is Team2,
        // the Team2 id is used. The loser's id depends on the team that Opponent() returns.
        var initialPlayerIdWon = @event.WinnerTeamId == TeamIdDto.Team1
            ? actionLogValue.Team1InitialJumpBallPlayerId
            : actionLogValue.Team2InitialJumpBallPlayerId;

        var initialPlayerIdLost = @event.WinnerTeamId.Opponent() == TeamIdDto.Team1
            ? actionLogValue.Team1InitialJumpBallPlayerId
            : actionLogValue.Team2InitialJumpBallPlayerId;

        // Looks up the InitialJumpBallModel stored by the registration handler under the same
        // GameActionId, so that registration has to come before recovery.
        var initialJumpBall = actionLogValue.GetGameAction<InitialJumpBallModel>(@event.GameActionId);
        initialJumpBall.Metadata.UpdatedUtc = @event.UtcEventTime;

        var initialJumpBallWon = new InitialJumpBallResultModel(
            @event.JumpBallWonId,
            gameTime,
            @event.GameActionId,
            InitialJumpBallSubtype.Won)
        {
            Metadata = Metadata.FromRegisteredEvent(@event),
            Player = actionLogValue.GetPlayer(@event.WinnerTeamId, initialPlayerIdWon),
            TeamId = @event.WinnerTeamId,
        };

        var initialJumpBallLost = new InitialJumpBallResultModel(
            @event.JumpBallLostId,
            gameTime,
            @event.GameActionId,
            InitialJumpBallSubtype.Lost)
        {
            Metadata = Metadata.FromRegisteredEvent(@event),
            Player = actionLogValue.GetPlayer(@event.WinnerTeamId.Opponent(), initialPlayerIdLost),
            TeamId = @event.WinnerTeamId.Opponent(),
        };

        // Both result entries are anchored to the initial jump ball's id rather than appended. For
        // the same reason, their notifications below name that id as the predecessor instead of an
        // aggregated order.
        actionLogValue.AddAfter(@event.GameActionId, initialJumpBallWon);
        actionLogValue.AddAfter(@event.GameActionId, initialJumpBallLost);

        // Linking the results to the parent is what lets a later edit find them through Won and
        // Lost.
        initialJumpBall.Won = initialJumpBallWon;
        initialJumpBall.Lost = initialJumpBallLost;

        initialJumpBallWon.Metadata.UpdatedUtc = @event.UtcEventTime;
        initialJumpBallLost.Metadata.UpdatedUtc = @event.UtcEventTime;
        initialJumpBall.Metadata.UpdatedUtc = @event.UtcEventTime;
        // The parent's update is raised before the two additions, and all three notifications
        // carry the same correlation id and event time.
        _aggregator.RaiseActionUpdated(@event.FixtureId, @event.GetCorrelationId(), initialJumpBall, @event.UtcEventTime);
        _aggregator.RaiseActionAddedAfter(@event.FixtureId, @event.GetCorrelationId(), initialJumpBallWon, @event.UtcEventTime, @event.GameActionId);
        _aggregator.RaiseActionAddedAfter(@event.FixtureId, @event.GetCorrelationId(),initialJumpBallLost, @event.UtcEventTime, @event.GameActionId);
    }

    /// <summary>
    /// Unlike recovery, an edit carries both player ids itself. It overwrites the stored ids first,
    /// so the lookups below, and any later recovery, use the edited players.
    /// </summary>
    private void HandleEvent(JumpBallEditedEventDto @event)
    {
        var actionLogValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        var initialJumpBall = actionLogValue.GetGameAction<InitialJumpBallModel>(@event.GameActionId);

        actionLogValue.Team1InitialJumpBallPlayerId = @event.Team1PlayerId;
        actionLogValue.Team2InitialJumpBallPlayerId = @event.Team2PlayerId;

        var initialPlayerIdWon = @event.WinnerTeamId == TeamIdDto.Team1
            ? actionLogValue.Team1InitialJumpBallPlayerId
            : actionLogValue.Team2InitialJumpBallPlayerId;

        var initialPlayerIdLost = @event.WinnerTeamId.Opponent() == TeamIdDto.Team1
            ? actionLogValue.Team1InitialJumpBallPlayerId
            : actionLogValue.Team2InitialJumpBallPlayerId;

        // The parent receives edited and updated timestamps, but no update notification is raised
        // for the parent itself; only its existing outcomes are announced.
        initialJumpBall.Metadata.EditedUtc = @event.UtcEventTime;
        initialJumpBall.Metadata.UpdatedUtc = @event.UtcEventTime;

        // The outcomes are changed in place rather than rebuilt, so their ids, positions and
        // creation metadata stay as recovery left them.
        if (initialJumpBall.Won != null)
        {
            initialJumpBall.Won.TeamId = @event.WinnerTeamId;
            initialJumpBall.Won.Player = actionLogValue.GetPlayer(@event.WinnerTeamId, initialPlayerIdWon);
            initialJumpBall.Won.Metadata.EditedUtc = @event.UtcEventTime;
            initialJumpBall.Won.Metadata.UpdatedUtc = @event.UtcEventTime;
        }

        if (initialJumpBall.Lost != null)
        {
            initialJumpBall.Lost.TeamId = @event.WinnerTeamId.Opponent();
            initialJumpBall.Lost.Player = actionLogValue.GetPlayer(@event.WinnerTeamId.Opponent(), initialPlayerIdLost);
            initialJumpBall.Lost.Metadata.EditedUtc = @event.UtcEventTime;
            initialJumpBall.Lost.Metadata.UpdatedUtc = @event.UtcEventTime;
        }

        // Won and Lost are announced only when present, so an edit arriving before the recovery
        // event raises no update for the missing outcomes.
        if (initialJumpBall.Won != null)
            _aggregator.RaiseActionUpdated(@event.FixtureId, @event.GetCorrelationId(), initialJumpBall.Won, @event.UtcEventTime);
        if (initialJumpBall.Lost != null)
            _aggregator.RaiseActionUpdated(@event.FixtureId, @event.GetCorrelationId(), initialJumpBall.Lost, @event.UtcEventTime);
    }

    /// <summary>
    /// A situation is appended to the end of the log in the same way as an initial jump ball, with
    /// its reason converted to the aggregator's own enum.
    /// </summary>
    private void HandleEvent(JumpBallSituationRegisteredEventDto @event)
    {
        var actionLogValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);

        var model = new JumpBallSituationModel(@event.GameActionId, @event.GameTime.ToAggregatorInGameTime(), @event.Reason.ToAggregatorJumpBallSituationReason())
        {
            Metadata = Metadata.FromRegisteredEvent(@event),
        };

        actionLogValue.AddGameAction(model, out var aggregatedOrder);
        _aggregator.RaiseActionAddedAfter(@event.FixtureId, @event.GetCorrelationId(), model, @event.UtcEventTime, aggregatedOrder);
    }

    private void HandleEvent(JumpBallSituationInsertedEventDto @event)
    {
        var actionLogValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);

        // FromInsertedEvent is used here instead of FromRegisteredEvent, so inserted situations
        // carry the metadata of the insert event.
        var model = new JumpBallSituationModel(@event.GameActionId, @event.GameTime.ToAggregatorInGameTime(), @event.Reason.ToAggregatorJumpBallSituationReason())
        {
            Metadata = Metadata.FromInsertedEvent(@event),
        };
        // Insertion is placed by the position's anchor action and order. The aggregated order it
        // hands back is what listeners receive, and isInserted: true separates this from an append.
        actionLogValue.InsertGameAction(model, @event.Position.GameActionId, @event.Position.Order, out var aggregatedOrder);
        _aggregator.RaiseActionAddedAfter(@event.FixtureId, @event.GetCorrelationId(), model, @event.UtcEventTime, aggregatedOrder, isInserted: true);
    }

    /// <summary>
    /// Editing a situation does not move it. Only its game time and reason are replaced in place,
    /// and the edit expects the situation to already exist under the event's GameActionId.
    /// </summary>
    private void HandleEvent(JumpBallSituationEditedEventDto @event)
    {
        var actionLogValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);

        var model = actionLogValue.GetGameAction<JumpBallSituationModel>(@event.GameActionId);
        model.InGameTime = @event.GameTime.ToAggregatorInGameTime();
        model.Reason = @event.Reason.ToAggregatorJumpBallSituationReason();
        model.Metadata.EditedUtc = @event.UtcEventTime;
        model.Metadata.UpdatedUtc = @event.UtcEventTime;
        // A single update notification covers the time change, the reason change and both
        // timestamps.
        _aggregator.RaiseActionUpdated(@event.FixtureId, @event.GetCorrelationId(), model, @event.UtcEventTime);
    }
}

/*
 * Keeps a fixture's action log in step with foul events. Each handler gets or creates the
 * fixture's ActionLogValue and then does one of two things: it builds and places a new FoulModel
 * or child action, or it changes an existing one. It stamps the event time into the metadata and
 * then raises an added or updated notification through the shared ActionLogAggregator. Handlers
 * receive nothing until RegisterEvents has run. Child actions, the offensive foul turnover and the
 * foul-on, are placed right after their parent foul and carry its id as ParentId. Foul edits are
 * pushed down to active children.
 */
using QuadeTra.LiveStats.Aggregation.Dispatchers;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Fouls;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Turnovers;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Extensions;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Team;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Foul;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Shot;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.ActionAggregators;

/// <summary>
/// Holds no state of its own beyond the owning aggregator. Every log lookup and notification goes
/// through it, so all handlers share the per-fixture log values it keeps.
/// </summary>
internal sealed class FoulActionLogAggregator
{
    /// <summary>
    /// Supplies the event dispatcher, the per-fixture ActionLogValue store and the methods that
    /// raise added and updated notifications.
    /// </summary>
    private readonly ActionLogAggregator _aggregator;

    public FoulActionLogAggregator(ActionLogAggregator aggregator)
    {
        _aggregator = aggregator;
    }

    /// <summary>
    /// Binds each event DTO type to the matching HandleEvent overload. Overload resolution on the
    /// DTO type picks the handler, so adding an event type needs both a Register call and a new
    /// overload.
    /// </summary>
    public void RegisterEvents()
    {
        Dispatcher dispatcher = _aggregator.EventDispatcher;

        dispatcher.Register<FoulRegisteredEventDto>(this, HandleEvent);
        dispatcher.Register<FoulAllocatedEventDto>(this, HandleEvent);
        dispatcher.Register<FoulTypeAssignedEventDto>(this, HandleEvent);

        dispatcher.Register<OffensiveFoulTurnoverRegisteredEventDto>(this, HandleEvent);

        dispatcher.Register<FoulAwardedWithFreeThrowsEventDto>(this, HandleEvent);

        dispatcher.Register<FoulInsertedEventDto>(this, HandleEvent);
        dispatcher.Register<FoulEditedEventDto>(this, HandleEvent);

        dispatcher.Register<FoulOnRegisteredEventDto>(this, HandleEvent);
        dispatcher.Register<NoFoulOnRegisteredEventDto>(this, HandleEvent);
        dispatcher.Register<FoulOnEditedEventDto>(this, HandleEvent);

        dispatcher.Register<FoulDoubleRegisteredEventDto>(this, HandleEvent);

        dispatcher.Register<FoulOffenseChangedEventDto>(this, HandleEvent);

        dispatcher.Register<FoulIsCompensatedSetEventDto>(this, HandleEvent);

        dispatcher.Register<FoulAllocatedToPersonEventDto>(this, HandleEvent);
    }

    /// <summary>
    /// Appends a newly registered foul to the fixture's log. The person and free throws are not set
    /// here; later allocation, person and free throw events fill them in.
    /// </summary>
    private void HandleEvent(FoulRegisteredEventDto @event)
    {
        ActionLogValue value = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        FoulModel gameAction = new FoulModel(@event.GameActionId,
            @event.GameTime.ToAggregatorInGameTime(),
            @event.TeamId,
            @event.Location?.ToAggregatorActionPosition())
        {
            Subtype = @event.FoulType,
            Offensive = @event.Offensive,
            Metadata = Metadata.FromRegisteredEvent(@event),
            SourceFoulId = @event.SourceFoulId
        };
        // The order that AddGameAction hands back is passed on with the notification, so listeners
        // learn where the foul was placed.
        value.AddGameAction(gameAction, out int? order);
        _aggregator.RaiseActionAddedAfter(@event.FixtureId, @event.GetCorrelationId(), gameAction, @event.UtcEventTime, order);
    }

    private void HandleEvent(FoulAllocatedEventDto @event)
    {
        // This handler and most other update handlers return quietly when the foul id is not in
        // the log, leaving the log and listeners untouched.
        ActionLogValue value = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        FoulModel? foul = value.GetGameAction<FoulModel>(@event.GameActionId);
        if (foul is null)
        {
            return;
        }

        // The player is resolved on the foul's current team, so allocation never moves a foul to
        // another team.
        foul.Player = value.GetPlayer(foul.TeamId, @event.PlayerId);
        foul.Metadata.UpdatedUtc = @event.UtcEventTime;
        _aggregator.RaiseActionUpdated(@event.FixtureId, @event.GetCorrelationId(), foul, @event.UtcEventTime);
    }

    private void HandleEvent(FoulTypeAssignedEventDto @event)
    {
        FoulModel? foul = _aggregator.GetOrCreateActionLogValue(@event.FixtureId).GetGameAction<FoulModel>(@event.GameActionId);
        if (foul is null)
        {
            return;
        }

        foul.Subtype = @event.FoulType;
        foul.Metadata.UpdatedUtc = @event.UtcEventTime;
        _aggregator.RaiseActionUpdated(@event.FixtureId, @event.GetCorrelationId(), foul, @event.UtcEventTime);
    }

    private void HandleEvent(OffensiveFoulTurnoverRegisteredEventDto @event)
    {
        ActionLogValue value = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        // FoulId names the parent foul, while GameActionId on this event is the id of the new
        // turnover action.
        FoulModel? foul = value.GetGameAction<FoulModel>(@event.FoulId);
        if (foul is null)
        {
            return;
        }

        OffensiveFoulTurnoverModel turnover = new OffensiveFoulTurnoverModel(@event.GameActionId, foul)
        {
            Metadata = Metadata.FromRegisteredEvent(@event)
        };

        foul.OffensiveFoulTurnover = turnover;
        foul.Metadata.UpdatedUtc = @event.UtcEventTime;

        // The turnover is placed directly after its foul. The foul's update is raised before the
        // turnover's addition, and foul.Id is passed as the anchor the turnover follows.
        value.AddAfter(foul.Id, turnover);

        _aggregator.RaiseActionUpdated(@event.FixtureId, @event.GetCorrelationId(), foul, @event.UtcEventTime);
        _aggregator.RaiseActionAddedAfter(@event.FixtureId,
            @event.GetCorrelationId(),
            turnover,
            @event.UtcEventTime,
            foul.Id);
    }

    private void HandleEvent(FoulOffenseChangedEventDto @event)
    {
        FoulModel? foul = _aggregator.GetOrCreateActionLogValue(@event.FixtureId).GetGameAction<FoulModel>(@event.GameActionId);
        if (foul is null)
        {
            return;
        }

        foul.Offensive = @event.Offensive;
        foul.Metadata.UpdatedUtc = @event.UtcEventTime;
        _aggregator.RaiseActionUpdated(@event.FixtureId, @event.GetCorrelationId(), foul, @event.UtcEventTime);
    }

    private void HandleEvent(FoulAwardedWithFreeThrowsEventDto @event)
    {
        FoulModel? foul = _aggregator.GetOrCreateActionLogValue(@event.FixtureId).GetGameAction<FoulModel>(@event.GameActionId);
        if (foul is null)
        {
            return;
        }

        // An unsupported count throws before anything is assigned, so the foul and its timestamps
        // stay unchanged. For example, a count of 2 with a threshold of 1 stores OneAndOne.
        foul.AwardedFreeThrowsCount = GetAwardedFreeThrows(@event.FreeThrowCount, @event.MissedAttemptThreshold);
        foul.Metadata.UpdatedUtc = @event.UtcEventTime;

        if (@event.RaisedByFreeThrowEdit || @event.RaisedByFreeThrowInsert)
        {
            // A change caused by a free throw edit or insert marks the foul as edited as well.
            foul.Metadata.EditedUtc = @event.UtcEventTime;
        }

        _aggregator.RaiseActionUpdated(@event.FixtureId, @event.GetCorrelationId(), foul, @event.UtcEventTime);
    }

    private void HandleEvent(FoulIsCompensatedSetEventDto @event)
    {
        FoulModel? foul = _aggregator.GetOrCreateActionLogValue(@event.FixtureId).GetGameAction<FoulModel>(@event.GameActionId);
        if (foul is null)
        {
            return;
        }

        foul.IsCompensated = @event.IsCompensated;
        foul.Metadata.UpdatedUtc = @event.UtcEventTime;
        _aggregator.RaiseActionUpdated(@event.FixtureId, @event.GetCorrelationId(), foul, @event.UtcEventTime);
    }

    private void HandleEvent(FoulInsertedEventDto @event)
    {
        ActionLogValue value = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        // Unlike a registered foul, an inserted one can arrive with its person and awarded free
        // throws. The person is looked up only when both role and id are present. A missing
        // Offensive flag defaults to false.
        FoulModel gameAction = new FoulModel(@event.GameActionId,
            @event.GameTime.ToAggregatorInGameTime(),
            @event.TeamId,
            @event.Location?.ToAggregatorActionPosition())
        {
            Person = @event.PersonRole is not null && @event.PersonId is not null ? value.GetPerson(@event.TeamId, @event.PersonRole.Value, @event.PersonId.Value) : null,
            Subtype = @event.FoulType,
            AwardedFreeThrowsCount = GetAwardedFreeThrows(@event.AwardedFreeThrowCount, @event.MissedAttemptThreshold),
            Offensive = @event.Offensive ?? false,
            Metadata = Metadata.FromInsertedEvent(@event),
            SourceFoulId = @event.SourceFoulId
        };
        // The foul is placed relative to the position's game action id and order rather than at
        // the end, and the resulting order goes into the notification.
        value.InsertGameAction(gameAction, @event.Position.GameActionId, @event.Position.Order, out int? order);
        _aggregator.RaiseActionAddedAfter(@event.FixtureId, @event.GetCorrelationId(), gameAction, @event.UtcEventTime, order);
    }

    private void HandleEvent(FoulEditedEventDto @event)
    {
        ActionLogValue value = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        FoulModel? foul = value.GetGameAction<FoulModel>(@event.GameActionId);
        if (foul is null)
        {
            return;
        }

        // IsTeamChanged must be computed before TeamId is overwritten. Reversing these two lines
        // would always yield false.
        foul.IsTeamChanged = foul.TeamId != @event.TeamId;
        foul.TeamId = @event.TeamId;
        foul.InGameTime = @event.GameTime.ToAggregatorInGameTime();
        // The person is cleared when the edit carries no role or id, so an edit can remove an
        // allocation.
        foul.Person = @event.PersonRole is not null && @event.PersonId is not null ? value.GetPerson(@event.TeamId, @event.PersonRole.Value, @event.PersonId.Value) : null;
        foul.Subtype = @event.FoulType;
        foul.FieldLocation = @event.Location?.ToAggregatorActionPosition();
        // An explicit Offensive value wins. Without one, a team change flips the flag. For
        // example, an offensive foul moved to the other team with no Offensive value becomes
        // non-offensive, and one left on the same team keeps its flag.
        if (@event.Offensive.HasValue)
        {
            foul.Offensive = @event.Offensive.Value;
        }
        else if (foul.IsTeamChanged)
        {
            foul.Offensive = !foul.Offensive;
        }

        foul.Metadata.UpdatedUtc = @event.UtcEventTime;
        foul.Metadata.EditedUtc = @event.UtcEventTime;

        // Only an active child whose ParentId matches is updated. Disabled children keep their old
        // attributes.
        OffensiveFoulTurnoverModel? offensiveFoulTurnover = value.GetGameAction<OffensiveFoulTurnoverModel>(_ => _.ParentId == foul.Id && !_.IsDisabled);
        if (offensiveFoulTurnover is not null)
        {
            // The turnover and the foul-on copy the foul's shared attributes with different flag
            // pairs: false, true here and true, false for the foul-on.
            offensiveFoulTurnover.CopyCommonAttributes(foul, false, true);
            offensiveFoulTurnover.Metadata.UpdatedUtc = @event.UtcEventTime;
            offensiveFoulTurnover.Metadata.EditedUtc = @event.UtcEventTime;
        }

        FoulOnModel? foulOn = value.GetGameAction<FoulOnModel>(_ => _.ParentId == foul.Id && !_.IsDisabled);
        if (foulOn is not null)
        {
            foulOn.CopyCommonAttributes(foul, true, false);
            foulOn.Metadata.UpdatedUtc = @event.UtcEventTime;
            foulOn.Metadata.EditedUtc = @event.UtcEventTime;
        }

        // Notifications are raised only after the foul and both children are changed, so each
        // listener sees the full edit. The foul's update comes first, followed by the children's.
        _aggregator.RaiseActionUpdated(@event.FixtureId, @event.GetCorrelationId(), foul, @event.UtcEventTime);
        if (offensiveFoulTurnover is not null)
        {
            _aggregator.RaiseActionUpdated(@event.FixtureId, @event.GetCorrelationId(), offensiveFoulTurnover!, @event.UtcEventTime);
        }

        if (foulOn is not null)
        {
            _aggregator.RaiseActionUpdated(@event.FixtureId, @event.GetCorrelationId(), foulOn!, @event.UtcEventTime);
        }
    }

    private void HandleEvent(FoulOnRegisteredEventDto @event)
    {
        ActionLogValue value = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        FoulModel foul = value.GetGameAction<FoulModel>(@event.FoulId)!;
        // The fouled player belongs to the opponent of the committing team. For example, a foul
        // charged to one team looks up the player on the other.
        PlayerModel player = value.GetPlayer(foul.TeamId.Opponent(), @event.PlayerId);
        FoulOnModel foulOn = new FoulOnModel(@event.GameActionId, foul, player)
        {
            Metadata = Metadata.FromRegisteredEvent(@event)
        };

        foul.FoulOn = foulOn;
        // Registering a foul-on clears any earlier no-foul-on marker, so the two states do not
        // both hold.
        foul.NoFoulOn = false;
        foul.Metadata.UpdatedUtc = @event.UtcEventTime;

        // Like the turnover, the foul-on sits right after its foul, and foul.Id is the anchor in
        // the added notification.
        value.AddAfter(foul.Id, foulOn);

        _aggregator.RaiseActionUpdated(@event.FixtureId, @event.GetCorrelationId(), foul, @event.UtcEventTime);
        _aggregator.RaiseActionAddedAfter(@event.FixtureId,
            @event.GetCorrelationId(),
            foulOn,
            @event.UtcEventTime,
            foul.Id);
    }

    private void HandleEvent(NoFoulOnRegisteredEventDto @event)
    {
        // There is no null check here: the foul named by GameActionId is expected to exist in the
        // log.
        FoulModel foul = _aggregator.GetOrCreateActionLogValue(@event.FixtureId).GetGameAction<FoulModel>(@event.GameActionId);
        // Only the flag and timestamp change; any FoulOn already attached to the foul is left as
        // it is.
        foul.NoFoulOn = true;
        foul.Metadata.UpdatedUtc = @event.UtcEventTime;
        _aggregator.RaiseActionUpdated(@event.FixtureId, @event.GetCorrelationId(), foul, @event.UtcEventTime);
    }

    private void HandleEvent(FoulOnEditedEventDto @event)
    {
        ActionLogValue value = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        FoulOnModel foulOn = value.GetGameAction<FoulOnModel>(@event.GameActionId);
        // The parent foul is reached through the foul-on's ParentId rather than an id on the
        // event.
        FoulModel foul = value.GetGameAction<FoulModel>(foulOn.ParentId);

        // The foul's shared attributes are copied in before the player lookup, which then uses the
        // foul-on's TeamId.
        foulOn.CopyCommonAttributes(foul, true, false);
        foulOn.Player = value.GetPlayer(foulOn.TeamId, @event.PlayerId);

        foulOn.Metadata.EditedUtc = @event.UtcEventTime;
        foulOn.Metadata.UpdatedUtc = @event.UtcEventTime;

        // The parent foul is stamped as edited too, but only the foul-on's update is raised here.
        foul.Metadata.EditedUtc = @event.UtcEventTime;
        foul.Metadata.UpdatedUtc = @event.UtcEventTime;

        _aggregator.RaiseActionUpdated(@event.FixtureId, @event.GetCorrelationId(), foulOn, @event.UtcEventTime);
    }

    private void HandleEvent(FoulDoubleRegisteredEventDto @event)
    {
        ActionLogValue value = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        // The first foul is expected to be present. The second foul takes its game time, location
        // and subtype, and is placed on the opposing team.
        FoulModel foul = value.GetGameAction<FoulModel>(@event.FirstFoulId);
        FoulModel secondFoul = new FoulModel(@event.GameActionId, foul.InGameTime.Copy(), foul.TeamId.Opponent(), foul.FieldLocation?.Copy())
        {
            Subtype = foul.Subtype,
            Player = value.GetPlayer(foul.TeamId.Opponent(), @event.PersonId),
            Metadata = Metadata.FromRegisteredEvent(@event)
        };
        // The second foul is appended like a registered one, not anchored after the first.
        value.AddGameAction(secondFoul, out int? order);
        _aggregator.RaiseActionAddedAfter(@event.FixtureId, @event.GetCorrelationId(), secondFoul, @event.UtcEventTime, order);
    }

    /// <summary>
    /// Maps a free throw count onto the awarded free throws value. A null count gives null, and 0,
    /// 1 and 3 map directly. A count of 2 gives OneAndOne when the missed attempt threshold is 1, and
    /// Two for any other threshold. For example, (2, 1) gives OneAndOne and (2, 2) gives Two. Any other
    /// count, such as 4 or -1, throws ArgumentOutOfRangeException.
    /// </summary>
    private static AwardedFreeThrows? GetAwardedFreeThrows(int? freeThrowCount, int missedAttemptThreshold) =>
        freeThrowCount switch
        {
            null => null,
            0 => AwardedFreeThrows.None,
            1 => AwardedFreeThrows.One,
            2 => missedAttemptThreshold == 1 ? AwardedFreeThrows.OneAndOne : AwardedFreeThrows.Two,
            3 => AwardedFreeThrows.Three,
            _ => throw new ArgumentOutOfRangeException(nameof(freeThrowCount), $"Unsupported number of free throws encountered: {freeThrowCount}.")
        };

    /// <summary>
    /// Unlike FoulAllocatedEventDto, this event sets Person instead of Player.
    /// </summary>
    private void HandleEvent(FoulAllocatedToPersonEventDto @event)
    {
        ActionLogValue value = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        FoulModel? foul = value.GetGameAction<FoulModel>(@event.GameActionId);
        if (foul is null)
        {
            return;
        }

        // The person is resolved on the foul's current team. If either role or id is missing, the
        // allocation is cleared.
        foul.Person = @event.Role.HasValue && @event.PersonId.HasValue ? value.GetPerson(foul.TeamId, @event.Role.Value, @event.PersonId.Value) : null;
        foul.Metadata.UpdatedUtc = @event.UtcEventTime;
        _aggregator.RaiseActionUpdated(@event.FixtureId, @event.GetCorrelationId(), foul, @event.UtcEventTime);
    }
}

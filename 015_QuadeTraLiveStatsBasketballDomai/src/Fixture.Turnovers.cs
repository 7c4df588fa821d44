using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Turnovers;
using QuadeTra.LiveStats.Basketball.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Domain.GameActions;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.Domain;

/// <summary>
/// The turnover and steal commands the handlers call and the events they publish, with what
/// applying those events does: written from the handlers, the events and UserTurnover's rules.
/// </summary>
public sealed partial class Fixture
{
    internal void AllocateTurnover(int turnoverId, long? playerId)
    {
        CheckCanRegisterGameActions();

        var turnover = GetGameAction<Turnover>(turnoverId);
        // A player id that does not change the turnover publishes nothing.
        if (!turnover.ValidatePlayerId(playerId))
        {
            return;
        }

        PublishEvent(new TurnoverAllocatedEventDto(Id, turnoverId, playerId));
    }

    private void ApplyEvent(TurnoverAllocatedEventDto @event) =>
        GetGameAction<Turnover>(@event.GameActionId).PlayerId = @event.PlayerId;

    internal void AssignTurnoverType(int turnoverId, ActionSubtypeDto turnoverType)
    {
        CheckCanRegisterGameActions();

        var turnover = GetGameAction<UserTurnover>(turnoverId);
        // An unchanged type publishes nothing.
        if (!turnover.ValidateTurnoverType(turnoverType))
        {
            return;
        }

        PublishEvent(new TurnoverTypeAssignedEventDto(Id, turnoverId, turnoverType));
        ValidatePreviousShotAndReboundRelation();
    }

    private void ApplyEvent(TurnoverTypeAssignedEventDto @event) =>
        GetGameAction<UserTurnover>(@event.GameActionId).TurnoverType = @event.TurnoverType;

    private void ApplyEvent(TurnoverRegisteredEventDto @event) =>
        AddGameAction(new UserTurnover(@event.GameActionId, @event.GameTime.ToDomain(), GetTeam(@event.TeamId), @event.Location?.ToDomain()));

    internal void InsertTurnover(GameActionRelativePosition position, InsertTime insertTime, TeamIdDto teamId, long? playerId,
        CourtLocation? location, ActionSubtypeDto turnoverType, long? stealPlayerId)
    {
        CheckIfTurnoverActionsAllowed();
        CheckCanInsertOrEditGameActions();
        ArgumentNullException.ThrowIfNull(insertTime);

        var target = GetGameAction(position.GameActionId);
        var team = GetTeam(teamId);
        if (playerId.HasValue)
        {
            team.CheckPlayerIsActive(playerId.Value);
        }

        // Time, type and steal are all checked before any event, so a refused insert leaves the
        // log untouched.
        ValidateInsertedActionTime(target, position.Order, insertTime);
        UserTurnover.ValidateTurnoverType(turnoverType, playerId.HasValue);
        if (stealPlayerId.HasValue)
        {
            UserTurnover.ValidateTurnoverTypeSupportsSteal(turnoverType);
            team.Opponent.CheckPlayerIsActive(stealPlayerId.Value);
        }

        var turnoverId = NextActionNo();
        PublishEvent(new TurnoverInsertedEventDto(Id, turnoverId, position.ToDto(), insertTime.GetActionTime(), teamId, playerId, location?.ToDto(), turnoverType));

        // The steal is numbered after its turnover.
        if (stealPlayerId.HasValue)
        {
            PublishEvent(new StealRegisteredEventDto(Id, NextActionNo(), turnoverId, stealPlayerId.Value));
        }

        UpdateQualifiersForFollowingShot(turnoverId);
        ReCalculatePossession();
    }

    private void ApplyEvent(TurnoverInsertedEventDto @event)
    {
        var turnover = new UserTurnover(@event.GameActionId, @event.GameTime.ToDomain(), GetTeam(@event.TeamId), @event.Location?.ToDomain())
        {
            PlayerId = @event.PlayerId,
            TurnoverType = @event.TurnoverType
        };
        InsertGameAction(@event.Position.ToDomain(), turnover);
    }

    internal void EditTurnover(int turnoverId, ClockTime clockTime, TeamIdDto teamId, long? playerId, CourtLocation? location,
        ActionSubtypeDto turnoverType, long? stealPlayerId)
    {
        CheckCanInsertOrEditGameActions();
        ArgumentNullException.ThrowIfNull(clockTime);

        var team = GetTeam(teamId);
        if (playerId.HasValue)
        {
            team.CheckPlayerIsActive(playerId.Value);
        }

        UserTurnover.ValidateTurnoverType(turnoverType, playerId.HasValue);

        var turnover = GetGameAction<UserTurnover>(turnoverId);
        if (clockTime.GameTime.HasValue)
        {
            turnover.ValidateGameClockTime(clockTime.GameTime.Value);
        }

        // The old time is read before the edit is applied; reordering compares against it.
        var originalTime = turnover.GameTime.InGameTime;

        // A new or changed steal is published after the turnover edit, so it attaches to the
        // edited turnover; a steal dropped from the edit is removed at once.
        EventDto stealEvent = null;
        if (stealPlayerId.HasValue)
        {
            UserTurnover.ValidateTurnoverTypeSupportsSteal(turnoverType);
            team.Opponent.CheckPlayerIsActive(stealPlayerId.Value);
            if (turnover.Steal == null)
            {
                stealEvent = new StealRegisteredEventDto(Id, NextActionNo(), turnoverId, stealPlayerId.Value);
            }
            else if (turnover.Steal.DoesPlayerDiffer(stealPlayerId.Value))
            {
                stealEvent = new StealEditedEventDto(Id, turnover.Steal.Id, stealPlayerId.Value);
            }
        }
        else if (turnover.Steal != null)
        {
            PublishEvent(new GameActionRemovedEventDto(Id, turnover.Steal.Id));
        }

        var time = turnover.Period.GetActionTime(clockTime);
        // Only a real change publishes an edit, so an edit that touches only the steal adds no
        // turnover event.
        if (turnover.DoAttributesDiffer(teamId, time.ToDomain(), playerId, location, turnoverType))
        {
            PublishEvent(new TurnoverEditedEventDto(Id, turnoverId, time, teamId, playerId, location?.ToDto(), turnoverType));
        }

        if (stealEvent != null)
        {
            PublishEvent(stealEvent);
        }

        if (GameRuleset.Game.ActionsWithGameTimeAutomaticOrderingEnabled && originalTime.HasValue)
        {
            MoveGameActionsIfNeeded(originalTime.Value, turnoverId);
        }

        ReCalculatePossession();
        UpdateQualifiersForFollowingShot(turnoverId);
    }

    private void ApplyEvent(TurnoverEditedEventDto @event)
    {
        var turnover = GetGameAction<UserTurnover>(@event.GameActionId);
        turnover.SetTeam(GetTeam(@event.TeamId));
        turnover.PlayerId = @event.PlayerId;
        turnover.SetGameClockTime(@event.GameTime.GameTime);
        turnover.Location = @event.Location?.ToDomain();
        turnover.TurnoverType = @event.TurnoverType;
    }

    internal void RegisterSteal(int turnoverId, long playerId)
    {
        CheckCanRegisterGameActions();

        var turnover = GetGameAction<UserTurnover>(turnoverId);
        // Checked before numbering, so a refused steal uses no action number.
        turnover.CheckStealCanBeAdded(playerId);

        PublishEvent(new StealRegisteredEventDto(Id, NextActionNo(), turnoverId, playerId));
    }

    private void ApplyEvent(StealRegisteredEventDto @event)
    {
        var turnover = GetGameAction<UserTurnover>(@event.TurnoverId);
        // The steal hangs on its turnover and is a game action of its own, with its own id.
        turnover.Steal = new Steal(@event.GameActionId, turnover) { PlayerId = @event.PlayerId };
        AddGameAction(turnover.Steal);
    }

    private void ApplyEvent(StealEditedEventDto @event) =>
        GetGameAction<Steal>(@event.GameActionId).PlayerId = @event.PlayerId;

    /// <summary>
    /// Marks that the turnover had no steal, like a missed shot marked with no rebound.
    /// </summary>
    internal void AssignNoSteal(int turnoverId)
    {
        CheckCanRegisterGameActions();
        var turnover = GetGameAction<UserTurnover>(turnoverId);
        PublishEvent(new NoStealAssignedEventDto(Id, turnover.Id));
    }
}

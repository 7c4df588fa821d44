/*
 * Shared helpers for the Fixture aggregate. They resolve teams, place game actions in the ordered
 * `_gameActions` collection, publish flag changes, check whether a shot has its rebound, and stamp
 * and dispatch events. Flag changes are not applied in place; they are published as
 * GameActionsFlagsModifiedEventDto through PublishEvent. PublishEvent fills the fixture id, the
 * UTC time and the current command's metadata before handing the event to EventDispatcher. The
 * positional helpers resolve a reference action by id. For "After" they step to the next primary
 * action, so a new action goes in front of an existing action or at the end.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Fouls;
using QuadeTra.LiveStats.Basketball.Domain.GameActions;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Synchronization;
using QuadeTra.LiveStats.Synchronization.Time;
using Events = QuadeTra.LiveStats.Basketball.DataContracts.Events;
using Properties = QuadeTra.LiveStats.Basketball.Domain.Properties;
using FoulEvents = QuadeTra.LiveStats.Basketball.DataContracts.Events.Fouls;
using flaggingEvents = QuadeTra.LiveStats.Basketball.DataContracts.Events.Flagging;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.FightingFouls;
using QuadeTra.LiveStats.Basketball.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Fouls;

namespace QuadeTra.LiveStats.Basketball.Domain;

public sealed partial class Fixture
{
    #region Common support methods

    /// <summary>
    ///     Gets the team or null if teamId == 0
    /// </summary>
    /// <param name="teamId">The team id.</param>
    /// <returns></returns>
    private Team GetTeamOptional(TeamIdDto teamId)
    {
        // TeamIdDto.Unspecified is the only value that maps to null; any other id is resolved by
        // GetTeam.
        if (teamId != TeamIdDto.Unspecified)
        {
            return GetTeam(teamId);
        }

        return null;
    }

    private void RegisterGameActionId(int gameActionId)
    {
        _gameActions.Add(gameActionId);
    }

    private void AddGameAction(GameAction gameAction)
    {
        _gameActions.Add(gameAction);
    }

    /// <summary>
    /// Any Order other than After is treated as Before. For After, the new action is placed in
    /// front of the reference's next primary action, not directly behind the reference.
    /// </summary>
    private void InsertGameAction(GameActionRelativePosition position, GameAction gameAction)
    {
        var referenceGameAction = GetGameAction(position.GameActionId);
        if (position.Order == DataContracts.Events.RelativeOrderDto.After)
        {
            referenceGameAction = _gameActions.NextPrimary(referenceGameAction);

            // If null, then we are inserting at the end so we don't need AddBefore()
            if (referenceGameAction == null)
            {
                AddGameAction(gameAction);
                return;
            }
        }

        InsertGameActionBefore(referenceGameAction, gameAction);
    }

    private void InsertGameActionBefore(GameAction target, GameAction gameAction)
    {
        _gameActions.AddBefore(target.Id, gameAction);
    }

    /// <summary>
    ///     Returns false if the in-order position is the latest game action
    /// </summary>
    private bool TryGetTargetGameAction(GameActionRelativePosition position, out GameAction targetGameAction)
    {
        var referenceGameAction = GetGameAction(position.GameActionId);
        var inOrderTargetGameAction = position.Order != DataContracts.Events.RelativeOrderDto.Before
            // Select next in-order game action if not Before
            ? _gameActions.NextPrimary(referenceGameAction)
            : referenceGameAction;

        targetGameAction = inOrderTargetGameAction;
        return targetGameAction != null;
    }

    /// <summary>
    /// Only actions whose flag state would change are kept, and a null collection counts as empty.
    /// No event is published when nothing changes. For example, with flag F, toFlag [A (has F), B]
    /// and toUnflag [C (has F)], A is skipped and one event carries C without F followed by B with
    /// F.
    /// </summary>
    private void FlagGameActions(GameActionFlagDto flag,
        IEnumerable<GameAction> gameActionsToFlag,
        IEnumerable<GameAction> gameActionsToUnflag)
    {
        var actionsToFlag = gameActionsToFlag?.Where(item => !item.Flags.Contains(flag)).ToArray() ?? [];
        var actionsToUnflag = gameActionsToUnflag?.Where(item => item.Flags.Contains(flag)).ToArray() ?? [];
        if (actionsToFlag.Length == 0 && actionsToUnflag.Length == 0)
        {
            return;
        }

        var gameActionFlagsModifiedEvent = new flaggingEvents.GameActionsFlagsModifiedEventDto()
        {
            GameActionsWithFlagsUpdated = actionsToUnflag
                .Select(item => new flaggingEvents.GameActionFlagsDto(item.Id, item.Flags.Remove(flag)))
                .Concat(
                    actionsToFlag.Select(item => new flaggingEvents.GameActionFlagsDto(item.Id, item.Flags.Add(flag))))
                .ToArray()
        };
        PublishEvent(gameActionFlagsModifiedEvent);
    }

    /// <summary>
    /// Each entry carries the action's complete new flag list, not just the added flag. No event is
    /// published when the flag is already present.
    /// </summary>
    private void FlagGameAction(GameAction action, GameActionFlagDto flag)
    {
        if (action.Flags.Contains(flag))
        {
            return;
        }

        var newFlags = action.Flags.ToList();
        newFlags.Add(flag);
        PublishEvent(
            new flaggingEvents.GameActionsFlagsModifiedEventDto(Id,
                new[]
                {
                    new flaggingEvents.GameActionFlagsDto(action.Id, newFlags)
                }));
    }

    private void UnflagGameAction(GameAction action, GameActionFlagDto flag)
    {
        if (!action.Flags.Contains(flag))
        {
            return;
        }

        // Where drops every occurrence of the flag, so duplicates in Flags are all removed.
        var newFlags = action.Flags.Where(f => f != flag).ToArray();
        PublishEvent(
            new flaggingEvents.GameActionsFlagsModifiedEventDto(Id,
                new[]
                {
                    new flaggingEvents.GameActionFlagsDto(action.Id, newFlags)
                }));
    }

    internal void UnflagGameAction(int actionId, GameActionFlagDto flag)
    {
        UnflagGameAction(GetGameAction(actionId), flag);
    }

    /// <summary>
    /// A null shot is accepted, so callers can pass an `as Shot` result directly. The check is
    /// skipped entirely when the ruleset has rebounds disabled.
    /// </summary>
    private void ValidateShotAndReboundRelation(Shot shot)
    {
        if (!GameRuleset.Game.AreReboundsEnabled || shot == null)
        {
            return;
        }

        var nextPrimaryGameAction = _gameActions.NextPrimary(shot);
        // The next primary action may be null when the shot is the latest action.
        // HandleMissingRebound returns an event or null, and only a non-null result is published.
        var flagDto = shot.HandleMissingRebound(Id, nextPrimaryGameAction);
        if (flagDto != null)
        {
            PublishEvent(flagDto);
        }
    }

    private void ValidatePreviousShotAndReboundRelation()
    {
        var lastPrimary = _gameActions.LastPrimary;
        // Checks the primary action just before the latest one. If it is not a Shot, the cast
        // yields null and nothing happens.
        var previousLastPrimary = _gameActions.PreviousPrimary(lastPrimary);
        var previousShot = previousLastPrimary as Shot;
        ValidateShotAndReboundRelation(previousShot);
    }

    private void ValidateLastShotAndReboundRelation()
    {
        var lastPrimary = _gameActions.LastPrimary;
        var lastShot = lastPrimary as Shot;
        ValidateShotAndReboundRelation(lastShot);
    }

    internal GameAction GetLastPrimaryAction()
    {
        return _gameActions.LastPrimary;
    }

    #region CQRS

    /// <summary>
    /// Overwrites FixtureId and AggregateId with this fixture's FixtureId, whatever the event was
    /// constructed with. The command context must be current, because the metadata is read from
    /// CommandExecutionContext.Current.
    /// </summary>
    private void PublishEvent(EventDto @event)
    {
        @event.FixtureId = FixtureId;
        @event.AggregateId = FixtureId;
        @event.UtcEventTime = SynchronizedDateTime.GetUtcNow();
        @event.Metadata = new EventMetadata
        {
            CommandId = CommandExecutionContext.Current.CommandId,
            CorrelationId = CommandExecutionContext.Current.CorrelationId,
            UserId = CommandExecutionContext.Current.UserId
        };
        EventDispatcher.Send(this, @event);
    }

    private void PublishEvents(IEnumerable<EventDto> events)
    {
        // Events go out one at a time in enumeration order, and each one gets its own UTC
        // timestamp.
        foreach (var @event in events)
        {
            PublishEvent(@event);
        }
    }

    #endregion

    private int NextActionNo()
    {
        // The number comes from the action collection before any event is published, so the event
        // can carry the id of the action it creates.
        return _gameActions.GetNextGameActionId();
    }

    private GameActionTimeInfoDto GetActionTime(ClockTime clockTime)
    {
        return CurrentPeriod.GetActionTime(clockTime);
    }

    #endregion
}

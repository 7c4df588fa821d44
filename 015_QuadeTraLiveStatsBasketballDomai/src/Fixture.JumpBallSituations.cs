/*
 * Records, inserts, edits and resolves jump ball situations for a basketball fixture, and turns
 * the resulting events into game actions. Each command method first validates the game state and
 * its inputs. It then derives the time, the possession arrow team and any follow-up data, and
 * publishes event DTOs. The ApplyEvent overloads build the matching domain objects from those
 * events. The methods share the `_possessionArrow`, `_ballPossession` and `_gameActions` state,
 * and each new action takes its number from `NextActionNo()` in the order the code calls it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.JumpBalls;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.MatchStateControl;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Turnovers;
using QuadeTra.LiveStats.Basketball.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Domain.GameActions;
using QuadeTra.LiveStats.Basketball.Domain.Properties;
using QuadeTra.LiveStats.Basketball.Domain.State;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Synchronization.Time;
using Boolean = System.Boolean;

namespace QuadeTra.LiveStats.Basketball.Domain;

public sealed partial class Fixture : AggregateRoot<String>
{
    /// <summary>
    /// Captures the possession before any event is published, so the later comparison sees who had
    /// the ball before this situation. The situation's number is drawn before the helpers run, so a
    /// rebound they create always gets a higher number than the situation.
    /// </summary>
    internal void RegisterJumpBallSituation(DateTime actualTimeUtc, ActionSubtypeDto reason)
    {
        JumpBallSituation.ValidateReason(reason);
        CheckGameIsInGameState();

        // Only a clock that is actually running is rejected; with `?.` a missing clock compares as
        // not running.
        if (GameClock?.IsRunning == true)
        {
            throw ErrorCode.JumpBallSituationCannotBeRegisteredWhileClockIsRunning.Exception(Resources.JumpBallSituationCannotBeRegisteredWhileClockIsRunning);
        }

        TeamIdDto lastKnownPossession = GetLastKnownPossession();
        // One time value is shared by the situation and any rebound, so both carry the same
        // period, remaining clock time and wall time.
        GameActionTimeInfoDto time = new(CurrentPeriod.ToDto(), GameClock.RemainingTime, actualTimeUtc);
        Int32 jumpBallSituationId = NextActionNo();

        ReboundRegisteredEventDto reboundRegisteredEvent = null;
        JumpBallSituationResolutionPlayerRequestDto playerRequestDto = null;
        // Each reason yields at most one product: a rebound event to publish at once, or a player
        // request stored with the situation for a later resolve call. Reasons not listed leave
        // both null.
        switch (reason)
        {
            case ActionSubtypeDto.LodgedBall:
                reboundRegisteredEvent = GetLodgedBall(time);
                break;
            case ActionSubtypeDto.SituationJumpBall_Steal:
            case ActionSubtypeDto.SituationJumpBall_Rejected:
                playerRequestDto = GetStealPlayerRequest();
                break;
            case ActionSubtypeDto.OutOfBoundsRebound:
                reboundRegisteredEvent = GetOutOfBoundsRebound(time);
                break;
            case ActionSubtypeDto.ContestedRebound:
                playerRequestDto = GetContestedPlayerRequest();
                break;
            case ActionSubtypeDto.BlockTieUp:
                reboundRegisteredEvent = GetBlockTieUp(time);
                break;
        }

        PublishEvent(new JumpBallSituationRegisteredEventDto(Id, jumpBallSituationId, time, reason, _possessionArrow, playerRequestDto));

        // The rebound is published after the situation so it follows it in the action list.
        if (reboundRegisteredEvent != null)
        {
            PublishEvent(reboundRegisteredEvent);
        }

        // A possession change is published only when possession tracking is on and either no
        // possession is known (0x0) or the arrow team differs from the possession captured
        // earlier. Example: last known possession is team A and the arrow points to B, so a change
        // to B is published.
        if (GameRuleset.Game.IsBallPossessionEnabled && (_ballPossession == 0x0 || _possessionArrow != lastKnownPossession))
        {
            PublishEvent(new BallPossessionChangedEventDto(Id, SynchronizedDateTime.GetUtcNow(), GameClock.RemainingTime, _possessionArrow));
        }
    }

    /// <summary>
    /// A lodged ball after a missed shot gives the arrow team a team rebound on that shot, with the
    /// dead-ball flag taken from the rules. A made shot, or a last primary action that is not a
    /// shot, gives no rebound.
    /// </summary>
    private ReboundRegisteredEventDto GetLodgedBall(GameActionTimeInfoDto time)
    {
        Shot shot = _gameActions.LastPrimary as Shot;
        return (shot == null || shot.Succeeded)
            ? null
            : new ReboundRegisteredEventDto(Id, NextActionNo(), time, shot.Id, _possessionArrow, GameRules.IsDeadBallAfterJumpBallTeamRebound);
    }

    /// <summary>
    /// Only a missed field goal or free throw produces a rebound. Other shot kinds, made shots or
    /// no shot at all give null.
    /// </summary>
    private ReboundRegisteredEventDto GetOutOfBoundsRebound(GameActionTimeInfoDto time)
    {
        Shot shot = _gameActions.LastPrimary as Shot;
        Boolean outOfBounds = shot == null || shot.Succeeded || shot is not (FieldGoal or FreeThrow);
        return outOfBounds
            ? null
            : new ReboundRegisteredEventDto(Id, NextActionNo(), time, shot.Id, _possessionArrow, GameRules.IsDeadBallAfterJumpBallTeamRebound);
    }

    /// <summary>
    /// A block tie-up produces a rebound only after a missed field goal; unlike the other rebound
    /// helpers, it is never flagged as a dead ball.
    /// </summary>
    private ReboundRegisteredEventDto GetBlockTieUp(GameActionTimeInfoDto time)
    {
        if (_gameActions.LastPrimary is not FieldGoal lastShot || lastShot.Succeeded)
        {
            return null;
        }

        // If the arrow favours the shooting team, the rebound is credited to the shooter;
        // otherwise it goes to the blocking player. Example: team A shoots, B blocks and the arrow
        // points to B, so the blocker gets the rebound.
        Int64? playerId = _possessionArrow == lastShot.Team.Id ? lastShot.PlayerId : lastShot.Block.PlayerId;

        return new ReboundRegisteredEventDto(Id, NextActionNo(), time, lastShot.Id, _possessionArrow, playerId, isDeadBall: false);
    }

    /// <summary>
    /// For a contested rebound after a missed shot, the request asks for a rebounder from the arrow
    /// team. Setting 0x0 for the turnover and steal teams marks them as not requested.
    /// </summary>
    private JumpBallSituationResolutionPlayerRequestDto GetContestedPlayerRequest()
    {
        Shot lastShot = _gameActions.LastPrimary as Shot;
        if (lastShot == null || lastShot.Succeeded)
        {
            return null;
        }

        return new JumpBallSituationResolutionPlayerRequestDto
        {
            ReboundTeamId = _possessionArrow,
            TurnoverTeamId = 0x0,
            StealTeamId = 0x0
        };
    }

    /// <summary>
    /// If the arrow team already had possession, nothing changed hands and no request is made.
    /// Otherwise the turnover is charged to the arrow team's opponent and the steal to the arrow
    /// team. Example: the last possession is A and the arrow points to B, so the turnover team is A
    /// and the steal team is B.
    /// </summary>
    private JumpBallSituationResolutionPlayerRequestDto GetStealPlayerRequest()
    {
        TeamIdDto lastPossession = GetLastKnownPossession();

        return _possessionArrow == lastPossession
            ? null
            : new JumpBallSituationResolutionPlayerRequestDto
            {
                ReboundTeamId = 0x0,
                TurnoverTeamId = GetTeam(_possessionArrow).Opponent.Id,
                StealTeamId = _possessionArrow
            };
    }

    /// <summary>
    /// A live situation marks the possession arrow for swapping before the action is added.
    /// </summary>
    private void ApplyEvent(JumpBallSituationRegisteredEventDto @event)
    {
        JumpBallSituation jumpBallSituation = new(@event.GameActionId, @event.GameTime.ToDomain(), @event.Reason, @event.PlayerRequest, @event.BallAwardedTeamId);
        _swapPossessionArrow = true;
        AddGameAction(jumpBallSituation);
    }

    /// <summary>
    /// Inserting into the history validates the time against the neighbouring action only when the
    /// ruleset requires game time. Possession is recalculated afterwards because the inserted
    /// action can change who held the ball in later actions.
    /// </summary>
    internal void InsertJumpBallSituation(GameActionRelativePosition position, InsertTime insertTime, ActionSubtypeDto reason)
    {
        CheckCanInsertOrEditGameActions();

        ArgumentNullException.ThrowIfNull(insertTime, nameof(insertTime));
        JumpBallSituation.ValidateReason(reason);

        if (GameRuleset.Game.IsGameTimeRequired)
        {
            ArgumentNullException.ThrowIfNull(insertTime.ClockTime.GameTime);

            GameAction insertPosition = GetGameAction(position.GameActionId);
            ValidateInsertedActionTime(insertPosition, position.Order, insertTime);
        }

        JumpBallSituationInsertedEventDto jumpBallSituationInserted = new()
        {
            FixtureId = FixtureId,
            GameActionId = NextActionNo(),
            Position = position.ToDto(),
            GameTime = insertTime.GetActionTime(),
            Reason = reason,
            BallAwardedTeamId = ResolveBallAwardedTeamForJumpBallSituationInsert(position)
        };

        PublishEvent(jumpBallSituationInserted);
        ReCalculatePossession();
    }

    /// <summary>
    /// Works out which team the arrow awarded at the insert point. If there is no target action,
    /// the current arrow team is used.
    /// </summary>
    private TeamIdDto ResolveBallAwardedTeamForJumpBallSituationInsert(GameActionRelativePosition position)
    {
        if (!TryGetTargetGameAction(position, out GameAction targetAction))
        {
            return _possessionArrow;
        }

        // In either order the target is the action that will follow the inserted one, so it is
        // skipped before searching.
        IEnumerable<GameAction> reverseEnumerateFrom = _gameActions.ReverseEnumerateFrom(targetAction.Id).Skip(1);

        // Finds the nearest earlier jump ball of either kind in the same period whose possession
        // is known. Null and 0x0 are both skipped, so actions without a possession do not stop the
        // search.
        TeamIdDto? teamWithPossessionArrow = reverseEnumerateFrom.Where(gameAction => gameAction.Period == targetAction.Period && gameAction is InitialJumpBall or JumpBallSituation)
                                                                 .Select(gameAction => gameAction.GetBallPossession())
                                                                 .Where(possession => possession is not (null or 0x0))
                                                                 .FirstOrDefault();

        if (teamWithPossessionArrow != null)
        {
            // The arrow alternates, so the inserted situation goes to the opponent. Example: an
            // earlier situation gave the ball to A, so this one gets B.
            return teamWithPossessionArrow.Value.Opponent();
        }

        // With no earlier jump ball in the period, the team opposite the period's starting arrow
        // is used. If that is unknown (0x0), 0x0 is returned.
        TeamIdDto possessionArrowAfterStart = PeriodAggregate.Get(targetAction.Period).PossessionArrowAfterStart;
        return possessionArrowAfterStart != 0x0 ? possessionArrowAfterStart.Opponent() : 0x0;
    }

    private void ApplyEvent(JumpBallSituationInsertedEventDto @event)
    {
        // Inserted situations carry no player request, unlike registered ones.
        JumpBallSituation jumpBallSituation = new(@event.GameActionId, @event.GameTime.ToDomain(), @event.Reason, null, @event.BallAwardedTeamId);
        InsertGameAction(@event.Position.ToDomain(), jumpBallSituation);
    }

    /// <summary>
    /// Only contested and out-of-bounds situations can be resolved with a rebound. The rebounding
    /// team comes from the request stored when the situation was registered.
    /// </summary>
    internal void ResolveJumpBallSituationRebound(DateTime actualTimeUtc, Int32 jumpBallSituationId, Int64? playerId)
    {
        CheckGameIsInGameState();

        JumpBallSituation jumpBallSituation = GetGameAction<JumpBallSituation>(jumpBallSituationId);
        if (jumpBallSituation.Reason.NotIn(ActionSubtypeDto.ContestedRebound, ActionSubtypeDto.OutOfBoundsRebound))
        {
            throw ErrorCode.JumpBallSituationDoesNotSupportResolvingWithRebound.Exception(Resources.JumpBallSituationDoesNotSupportResolvingWithRebound);
        }

        JumpBallSituationResolutionPlayerRequestDto requests = jumpBallSituation.PlayerResolutionRequest;

        // A null player means a team rebound, so the player check is skipped.
        if (playerId.HasValue)
        {
            GetTeam(requests.ReboundTeamId).CheckPlayerIsActive(playerId.Value);
        }

        // Searches backwards from the situation for the nearest shot of any kind, not only a
        // primary action. That shot must be a miss for a rebound to attach to it.
        Shot preJumpBallShot = _gameActions.ReverseEnumerateFrom(jumpBallSituationId).OfType<Shot>().FirstOrDefault();
        if (preJumpBallShot == null || preJumpBallShot.Succeeded)
        {
            throw ErrorCode.JumpBallSituationDoesNotSupportResolvingWithRebound.Exception(Resources.JumpBallSituationDoesNotSupportResolvingWithRebound);
        }

        GameActionTimeInfoDto time = new(CurrentPeriod.ToDto(), GameClock.RemainingTime, actualTimeUtc);
        // The shot-and-rebound relation is validated after the rebound is published, so the check
        // sees the new rebound.
        PublishEvent(new ReboundRegisteredEventDto(Id, NextActionNo(), time, preJumpBallShot.Id, requests.ReboundTeamId, playerId, false, false));
        ValidatePreviousShotAndReboundRelation();
    }

    /// <summary>
    /// Only steal and rejected situations can be resolved with a turnover, and only with the
    /// BadPass or LostBall types.
    /// </summary>
    internal void ResolveJumpBallSituationTurnover(DateTime actualTimeUtc, Int32 jumpBallSituationId, Int64 turnoverPlayerId, ActionSubtypeDto jumpBallTurnoverType, Int64? stealPlayerId)
    {
        CheckIfTurnoverActionsAllowed();

        JumpBallSituation jumpBallSituation = GetGameAction<JumpBallSituation>(jumpBallSituationId);
        if (jumpBallSituation.Reason.NotIn(ActionSubtypeDto.SituationJumpBall_Steal, ActionSubtypeDto.SituationJumpBall_Rejected))
        {
            throw ErrorCode.JumpBallSituationDoesNotSupportResolvingWithTurnover.Exception(Resources.JumpBallSituationDoesNotSupportResolvingWithTurnover);
        }

        if (jumpBallTurnoverType.NotIn(ActionSubtypeDto.BadPass, ActionSubtypeDto.LostBall))
        {
            throw ErrorCode.IncorrectTurnoverTypeForJumpBallSituation.Exception(Resources.IncorrectTurnoverTypeForJumpBallSituation);
        }

        if (stealPlayerId.HasValue)
        {
            if (jumpBallSituation.Reason.NotIn(ActionSubtypeDto.SituationJumpBall_Steal, ActionSubtypeDto.SituationJumpBall_Rejected))
            {
                throw ErrorCode.CannotRegisterStealForTurnoverOfSpecifiedType.Exception(Resources.CannotRegisterStealForTurnoverOfSpecifiedType);
            }
        }

        JumpBallSituationResolutionPlayerRequestDto requests = jumpBallSituation.PlayerResolutionRequest;
        // The turnover player must be active on the team named in the stored request.
        GetTeam(requests.TurnoverTeamId).CheckPlayerIsActive(turnoverPlayerId);

        GameActionTimeInfoDto time = new(CurrentPeriod.ToDto(), GameClock.RemainingTime, actualTimeUtc);
        CheckCanRegisterGameActions();
        // The registered, type-assigned and allocated events share one action number and are
        // published together in that order. Any steal gets the next number and points back to the
        // turnover through `turnoverId`.
        Int32 turnoverId = NextActionNo();
        TurnoverRegisteredEventDto turnoverRegisteredEventDto = new(Id, turnoverId, time, requests.TurnoverTeamId, null);
        TurnoverTypeAssignedEventDto turnoverTypeAssignedEventDto = new(Id, turnoverId, jumpBallTurnoverType);
        TurnoverAllocatedEventDto turnoverAllocatedEventDto = new(Id, turnoverId, turnoverPlayerId);

        PublishEvents(
        [
            turnoverRegisteredEventDto,
            turnoverTypeAssignedEventDto,
            turnoverAllocatedEventDto
        ]);

        if (stealPlayerId.HasValue)
        {
            Int32 stealRegisteredId = NextActionNo();
            StealRegisteredEventDto stealRegisteredEventDto = new(Id, stealRegisteredId, turnoverId, (Int64)stealPlayerId);
            PublishEvent(stealRegisteredEventDto);
        }

        // The new turnover, and any steal, can change possession, so possession is recalculated.
        ReCalculatePossession();
    }

    internal void EditJumpBallSituation(Int32 jumpBallSituationId, ClockTime clockTime, ActionSubtypeDto reason)
    {
        // When game time is required, a null time is rejected before any other check runs.
        if (GameRuleset.Game.IsGameTimeRequired)
        {
            ArgumentNullException.ThrowIfNull(clockTime.GameTime);
        }

        CheckCanInsertOrEditGameActions();
        JumpBallSituation jumpBallSituation = GetGameAction<JumpBallSituation>(jumpBallSituationId);
        if (clockTime.GameTime.HasValue)
        {
            jumpBallSituation.ValidateGameClockTime(clockTime.GameTime.Value);
        }

        // The old in-period time is read before the edit is published, so the reordering step can
        // compare the old time with the new one.
        TimeSpan? previousGameTimeInPeriod = jumpBallSituation.GameTime.InGameTime;
        JumpBallSituation.ValidateReason(reason);

        JumpBallSituationEditedEventDto @event = new()
        {
            FixtureId = Id,
            GameActionId = jumpBallSituationId,
            GameTime = jumpBallSituation.Period.GetActionTime(clockTime),
            Reason = reason
        };
        PublishEvent(@event);

        // Actions are reordered only when automatic ordering is enabled and the situation had a
        // time before the edit.
        if (GameRuleset.Game.ActionsWithGameTimeAutomaticOrderingEnabled && previousGameTimeInPeriod.HasValue)
        {
            MoveGameActionsIfNeeded(previousGameTimeInPeriod.Value, [jumpBallSituationId]);
        }
    }

    /// <summary>
    /// The reason is always replaced, but the clock time is changed only when the event carries
    /// one, so an edit without a time keeps the existing time.
    /// </summary>
    private void ApplyEvent(JumpBallSituationEditedEventDto @event)
    {
        JumpBallSituation jumpBallSituation = GetGameAction<JumpBallSituation>(@event.GameActionId);
        jumpBallSituation.SetReason(@event.Reason);

        if (@event.GameTime.GameTime != null)
        {
            jumpBallSituation.SetGameClockTime(@event.GameTime.GameTime.Value);
        }
    }

    /// <summary>
    /// Returns the current possession if one is set. Otherwise it scans from the newest action
    /// backwards for the first non-zero possession, treating null as 0x0; if none is found, the
    /// type's default is returned.
    /// </summary>
    private TeamIdDto GetLastKnownPossession()
    {
        return _ballPossession != 0x0
            ? _ballPossession
            : _gameActions.ReverseEnumerate()
                          .Select(gameAction => gameAction.GetBallPossession() ?? 0x0)
                          .FirstOrDefault(gameActionBallPossession => gameActionBallPossession != 0x0);
    }

    /// <summary>
    /// Links each match-state and initial jump ball event type to the matching ApplyEvent overload
    /// on this fixture.
    /// </summary>
    private void RegisterMatchStateHandlers()
    {
        EventDispatcher.Register<PregameStartedEventDto>(this, ApplyEvent);

        EventDispatcher.Register<PlayersForJumpBallSelectedEventDto>(this, ApplyEvent);
        EventDispatcher.Register<JumpBallRegisteredEventDto>(this, ApplyEvent);
        EventDispatcher.Register<JumpBallRecoveredEventDto>(this, ApplyEvent);
        EventDispatcher.Register<JumpBallEditedEventDto>(this, ApplyEvent);

        EventDispatcher.Register<MatchDelayedEventDto>(this, ApplyEvent);
        EventDispatcher.Register<MatchDelayCanceledEventDto>(this, ApplyEvent);
        EventDispatcher.Register<MatchStartedEventDto>(this, ApplyEvent);
        EventDispatcher.Register<MatchFinishedEventDto>(this, ApplyEvent);
        EventDispatcher.Register<MatchEarlyFinishedEventDto>(this, ApplyEvent);
        EventDispatcher.Register<MatchEarlyFinishEditedEventDto>(this, ApplyEvent);
        EventDispatcher.Register<MatchCompletedEventDto>(this, ApplyEvent);
        EventDispatcher.Register<MatchCancelledEventDto>(this, ApplyEvent);
    }

    private void ApplyEvent(JumpBallRegisteredEventDto @event)
    {
        // The initial jump ball becomes an `InitialJumpBall` action, one of the two action types
        // the insert-time arrow search looks for.
        InitialJumpBall jumpBall = new(@event.GameActionId, @event.GameTime.ToDomain());
        AddGameAction(jumpBall);
    }
}

/*
 * Turns live basketball events into data-warehouse action messages: period-end deletion, clock
 * start, stop, adjustment and mode, possession, score capture status, starters and on-court
 * players, review flags, assists, blocks and fouls. Each public method changes state shared across
 * the MatchValue class (`_clockState`, the store in `_gameActionMessages`, team on-court lists,
 * `_teamsMessage`) through helpers, and returns the resulting messages as an array, mostly built
 * with Wrap. The clock start, stop and adjust methods do nothing before the game or after
 * cancellation. Assists and blocks are linked to a parent shot by id and take their team and game
 * time from it. Foul edits clear the old qualifiers before adding new ones.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Clock;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Flagging;
using QuadeTra.LiveStats.Basketball.DataWarehouse.Extensions;
using QuadeTra.LiveStats.Basketball.DataWarehouse.LiveStream.DataContracts;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataWarehouse.LiveStream.DataContracts;
using QuadeTra.LiveStats.Models;
using QuadeTra.Logging;
using ActionSubtype = QuadeTra.LiveStats.Basketball.DataWarehouse.LiveStream.DataContracts.ActionSubtype;
using ActionType = QuadeTra.LiveStats.Basketball.DataWarehouse.LiveStream.DataContracts.ActionType;
using ActionQualifier = QuadeTra.LiveStats.Basketball.DataWarehouse.LiveStream.DataContracts.ActionQualifier;
using ActionSubtypeDto = QuadeTra.LiveStats.Basketball.DataContracts.ActionSubtypeDto;
using MatchStateDto = QuadeTra.LiveStats.Basketball.DataContracts.MatchStateDto;
using ClockStateDto = QuadeTra.LiveStats.Basketball.DataContracts.Events.Clock.ClockStateDto;
using Team = QuadeTra.LiveStats.Basketball.DataWarehouse.LiveStream.DataContracts.Team;
using static QuadeTra.LiveStats.Basketball.DataWarehouse.Extensions.GameActionInfoExtensions;

namespace QuadeTra.LiveStats.Basketball.DataWarehouse.Aggregators;

public sealed partial class MatchValue : AggregatedValueBase
{
    #region DeletePeriodEnd methods

    /// <summary>
    /// Reopens the period: it deletes the latest Period/End action, then adds a
    /// PeriodStatus/Started message and a Status/InProgress message. Both new messages use the
    /// in-game time derived from the same timestamp, and the three results are returned in that
    /// order.
    /// </summary>
    public IdMessageBase[] DeletePeriodEnd(DateTime timeStampUtc)
    {
        GameActionTimeInfoDto periodEndTime = GetPeriodEndTime(timeStampUtc);
        var lastPeriodEndActionMessage = _gameActionMessages.GetLastAction(ActionType.Period, ActionSubtype.End);
        return Wrap(
            AddDeletedActionMessage(lastPeriodEndActionMessage!, timeStampUtc),
            AddActionMessage(
                CreateActionMessage(periodEndTime, ActionType.PeriodStatus, ActionSubtype.Started, TeamIdDto.Unspecified, true),
                timeStampUtc),
            AddActionMessage(
                CreateActionMessage(periodEndTime, ActionType.Status, ActionSubtype.InProgress, TeamIdDto.Unspecified, true),
                timeStampUtc));
    }

    #endregion

    #region ChangeClockMode methods

    /// <summary>
    /// The result comes from ResumeInterruptedMatch applied to the Clock/Start message, not from
    /// the add call directly.
    /// </summary>
    public IdMessageBase[] StartClock(ClockStateDto clockStateDto)
    {
        // Before the game starts or after it is cancelled, clock events produce no messages and
        // leave `_clockState` unchanged.
        if (State is MatchStateDto.PreGame or MatchStateDto.Cancelled)
        {
            return _noMessages;
        }

        // The stored clock state is what ChangePossession later uses to derive the remaining time,
        // so it must be replaced on every accepted clock event.
        _clockState = ClockState.FromDto(clockStateDto);

        var clockStartTime = GetInGameTime(clockStateDto);

        var actionMessage = CreateActionMessage(clockStartTime, ActionType.Clock, ActionSubtype.Start, TeamIdDto.Unspecified, true);

        // The return value of the add call is discarded here, because the output comes from
        // ResumeInterruptedMatch below.
        AddActionMessage(actionMessage, clockStateDto.TimeStampUtc);

        return ResumeInterruptedMatch(actionMessage);
    }

    /// <summary>
    /// Same guard and state update as StartClock, but the added Clock/Stop message is returned
    /// directly.
    /// </summary>
    public IdMessageBase[] StopClock(ClockStateDto clockStateDto)
    {
        if (State is MatchStateDto.PreGame or MatchStateDto.Cancelled)
        {
            return _noMessages;
        }

        _clockState = ClockState.FromDto(clockStateDto);

        var clockStopTime = GetInGameTime(clockStateDto);

        return Wrap(
            AddActionMessage(
                CreateActionMessage(clockStopTime, ActionType.Clock, ActionSubtype.Stop, TeamIdDto.Unspecified, true),
                clockStateDto.TimeStampUtc));
    }

    /// <summary>
    /// Records a Clock/Adjustment action with the SecondPlus qualifier and the adjustment as text,
    /// so an adjustment of -5 stores Value "-5".
    /// </summary>
    public IdMessageBase[] AdjustClock(int? adjustmentInSeconds, ClockStateDto clockStateAfterAdjustment)
    {
        if (State is MatchStateDto.PreGame or MatchStateDto.Cancelled)
        {
            return _noMessages;
        }

        // The state after the adjustment is stored, so later remaining-time lookups start from the
        // corrected clock.
        _clockState = ClockState.FromDto(clockStateAfterAdjustment);

        var clockAdjustmentTime = GetInGameTime(clockStateAfterAdjustment);

        var gameActionMessage = CreateActionMessage(clockAdjustmentTime, ActionType.Clock, ActionSubtype.Adjustment, TeamIdDto.Unspecified, true);
        gameActionMessage.AddQualifier(ActionQualifier.SecondPlus);
        gameActionMessage.Value = adjustmentInSeconds.ToString();

        return Wrap(
            AddActionMessage(gameActionMessage, clockStateAfterAdjustment.TimeStampUtc));
    }

    /// <summary>
    /// Unlike the other clock methods, this has no match-state guard. True gives the Automatic
    /// subtype and false gives Manual, stamped with the event's actual time.
    /// </summary>
    public IdMessageBase[] ChangeClockMode(bool isAutomatic, GameActionTimeInfoDto gameTime)
    {
        var actionMessage = CreateActionMessage(
            gameTime,
            ActionType.ClockModeChange,
            isAutomatic ? ActionSubtype.Automatic : ActionSubtype.Manual,
            TeamIdDto.Unspecified, true);

        return Wrap(
            AddActionMessage(actionMessage, gameTime.ActualTimeUtc));
    }
    #endregion

    #region ChangePossession method
    /// <summary>
    /// The remaining game clock is computed from the stored `_clockState` at the given instant, so
    /// its accuracy depends on the most recent clock event having been applied.
    /// </summary>
    public IdMessageBase[] ChangePossession(DateTime timeActualUtc, TeamIdDto team)
    {
        var remainingTime = _clockState.GetRemainingTimeAt(timeActualUtc);
        var gameActionTime = GetInGameTime(timeActualUtc, remainingTime);
        return Wrap(
            AddActionMessage(CreateActionMessage(gameActionTime, ActionType.PossessionChange, team, true), timeActualUtc));
    }

    /// <summary>
    /// Takes the game clock time from the caller instead of deriving it from `_clockState`.
    /// </summary>
    public IdMessageBase[] ChangePossessionArrow(DateTime timeActualUtc, TimeSpan? gameClockTime, TeamIdDto team)
    {
        var gameActionTime = GetInGameTime(timeActualUtc, gameClockTime);
        return Wrap(
            AddActionMessage(CreateActionMessage(gameActionTime, ActionType.PossessionArrowChange, team, true), timeActualUtc));
    }
    #endregion

    #region ChangeScoreStatus method
    /// <summary>
    /// Only Reliable maps to the Reliable subtype, and every other status becomes Unreliable. The
    /// message is stamped with the time provider's current time, not the event time.
    /// </summary>
    public IdMessageBase[] ChangeScoreStatus(GameActionTimeInfoDto time, ScoreStatusDto eventStatus)
    {
        var status = eventStatus == ScoreStatusDto.Reliable ? ActionSubtype.Reliable : ActionSubtype.Unreliable;
        var actionMessage = CreateActionMessage(time, ActionType.CaptureStatus, status, TeamIdDto.Unspecified, true);
        return Wrap(AddActionMessage(actionMessage, _timeProvider.UtcNow()));
    }
    #endregion

    #region SetStartingFive methods
    /// <summary>
    /// Converts each person id to its team-specific pno, resets both teams' starters on court, and
    /// emits a clone of the teams message as a sequence message.
    /// </summary>
    public IdMessageBase[] SetStartingFive(long[] team1Starters, long[] team2Starters)
    {
        GetTeam(TeamIdDto.Team1).ResetOnCourtStarters(team1Starters.Select(x => GetPlayerPno(TeamIdDto.Team1, x)).ToArray());
        GetTeam(TeamIdDto.Team2).ResetOnCourtStarters(team2Starters.Select(x => GetPlayerPno(TeamIdDto.Team2, x)).ToArray());
        return Wrap(AddSequenceMessage(_teamsMessage.Clone()));
    }

    /// <summary>
    /// Same flow as SetStartingFive, but it calls UpdateStarters instead of resetting. Both teams
    /// are processed even when only one roster changed.
    /// </summary>
    [SuppressMessage("Usage", "PDM0009:Avoid unnecessary ToList usage")]
    public IdMessageBase[] EditStartingFive(long[] team1Starters, long[] team2Starters)
    {
        GetTeam(TeamIdDto.Team1).UpdateStarters(team1Starters.Select(x => GetPlayerPno(TeamIdDto.Team1, x)).ToArray());
        GetTeam(TeamIdDto.Team2).UpdateStarters(team2Starters.Select(x => GetPlayerPno(TeamIdDto.Team2, x)).ToArray());
        return Wrap(AddSequenceMessage(_teamsMessage.Clone()));
    }

    /// <summary>
    /// Only the given team's on-court list changes, yet the whole teams message is emitted.
    /// </summary>
    public IdMessageBase[] UpdatePlayersOnCourt(TeamIdDto teamId, long[] playerOnCourtIds)
    {
        GetTeam(teamId).UpdatePlayersOnCourt(playerOnCourtIds.Select(x => GetPlayerPno(teamId, x)).ToArray());
        return Wrap(AddSequenceMessage(_teamsMessage.Clone()));
    }
    #endregion

    /// <summary>
    /// An action counts as under review when it carries at least one flag. A message is emitted
    /// only for known actions whose review state actually flips, so unknown ids and repeated
    /// identical updates add nothing, and empty input returns an empty array.
    /// </summary>
    public IdMessageBase[] HandleGameActionsFlagsUpdates(DateTime timeActualUtc, IEnumerable<GameActionFlagsDto> actionsFlags)
    {
        var gameActionMessages = new List<IdMessageBase>();
        foreach (GameActionFlagsDto actionFlags in actionsFlags)
        {
            bool underReview = actionFlags.Flags.Length != 0;
            var actionMessage = GetActionMessage(actionFlags.GameActionId);
            if (actionMessage != null && actionMessage.UnderReview != underReview)
            {
                actionMessage.UnderReview = underReview;
                SetMessageEdited(actionMessage, timeActualUtc);
                gameActionMessages.Add(AddSequenceMessage(actionMessage));
            }
        }

        return [.. gameActionMessages];
    }

    #region Assist methods
    /// <summary>
    /// The assist is created as an action linked to the shot, takes the shot's team, and resolves
    /// the player's pno within that team.
    /// </summary>
    public IdMessageBase[] AddAssist(int assistId, int shotId, long playerId, DateTime timestampUtc)
    {
        var shotGameActionMessage = GetActionMessage(shotId);
        var linkedGameActionMessage = CreateLinkedActionMessage(shotGameActionMessage, ActionType.Assist, 1);
        linkedGameActionMessage.TeamNumber = shotGameActionMessage.TeamNumber;
        linkedGameActionMessage.PlayerId = GetPlayerPno(shotGameActionMessage.TeamNumber, playerId);
        return Wrap(
            AddLinkedActionMessage(linkedGameActionMessage, timestampUtc, assistId, shotId, 1));
    }

    /// <summary>
    /// Team and game time are taken again from the parent shot, so the assist follows any earlier
    /// edit of the shot's team or time.
    /// </summary>
    public IdMessageBase[] EditAssist(int assistId, long playerId, DateTime editedTimeUtc)
    {
        var assistGameActionMessage = GetActionMessage(assistId);
        var parentGameActionMessage = GetParentMessage(assistGameActionMessage);
        assistGameActionMessage.TeamNumber = parentGameActionMessage.TeamNumber;
        assistGameActionMessage.PlayerId = GetPlayerPno(parentGameActionMessage.TeamNumber, playerId);
        assistGameActionMessage.SetGameTime(parentGameActionMessage);

        return Wrap(
            AddEditedLinkedActionMessage(assistGameActionMessage, editedTimeUtc, assistId));
    }
    #endregion Assist methods

    #region Block methods
    /// <summary>
    /// The block goes to the opponent of the shooting team. The field goal also gets the Blocked
    /// qualifier, so the edited shot is emitted before the new linked block.
    /// </summary>
    public IdMessageBase[] AddBlock(int blockId, int fieldGoalId, long playerId, DateTime timeActualUtc)
    {
        var fieldGoalActionMessage = GetActionMessage(fieldGoalId);
        var blockLinkedGameActionMessage = CreateLinkedActionMessage(fieldGoalActionMessage, ActionType.Block, 1);
        blockLinkedGameActionMessage.TeamNumber = GetOpponentTeamNumber(fieldGoalActionMessage.TeamNumber);
        blockLinkedGameActionMessage.PlayerId = GetPlayerPno(blockLinkedGameActionMessage.TeamNumber, playerId);
        fieldGoalActionMessage.AddQualifier(ActionQualifier.Blocked);

        return Wrap(
            AddEditedActionMessage(fieldGoalActionMessage, timeActualUtc, fieldGoalId),
            AddLinkedActionMessage(blockLinkedGameActionMessage, timeActualUtc, blockId, fieldGoalId, 1));
    }

    /// <summary>
    /// As with EditAssist, the block's team is re-derived as the opponent of the parent shot, and
    /// its game time is copied from the shot.
    /// </summary>
    public IdMessageBase[] EditBlock(int blockId, long playerId, DateTime editedTimeUtc)
    {
        var blockGameActionMessage = GetActionMessage(blockId);
        var parentGameActionMessage = GetParentMessage(blockGameActionMessage);
        blockGameActionMessage.TeamNumber = GetOpponentTeamNumber(parentGameActionMessage.TeamNumber);
        blockGameActionMessage.PlayerId = GetPlayerPno(blockGameActionMessage.TeamNumber, playerId);
        blockGameActionMessage.SetGameTime(parentGameActionMessage);

        return Wrap(
            AddEditedLinkedActionMessage(blockGameActionMessage, editedTimeUtc, blockId));
    }
    #endregion Block methods

    #region Foul methods
    /// <summary>
    /// The foul is stored under `foulId` at the event's actual time, and the returned messages come
    /// from ResumeInterruptedMatch.
    /// </summary>
    public IdMessageBase[] AddFoul(int foulId, GameActionTimeInfoDto gameTime, TeamIdDto teamId, CourtLocationInfoDto location)
    {
        var foulGameActionMessage = CreateActionMessage(gameTime, ActionType.Foul, teamId, true);
        foulGameActionMessage.SetLocation(location);
        AddActionMessage(foulGameActionMessage, gameTime.ActualTimeUtc, foulId);

        return ResumeInterruptedMatch(foulGameActionMessage);
    }

    /// <summary>
    /// Builds the opposing team's half of a double foul by copying the first foul's subtype,
    /// coordinates, area, game time and qualifiers. The qualifiers are spread into a new array
    /// rather than sharing the same reference.
    /// </summary>
    public IdMessageBase[] AddFoulDouble(int gameActionId, int firstFoulId, long personId)
    {
        var firstFoul = GetActionMessage(firstFoulId);
        var opponentTeam = GetOpponentTeam(firstFoul.TeamNumber);
        var secondFoul = CreateActionMessage(ActionType.Foul, firstFoul.SubType, opponentTeam.TeamId, true);
        secondFoul.PlayerId = GetPlayerPno(secondFoul.TeamNumber, personId);
        secondFoul.X = firstFoul.X;
        secondFoul.Y = firstFoul.Y;
        secondFoul.Area = firstFoul.Area;
        secondFoul.SetGameTime(firstFoul);
        secondFoul.Qualifiers = [.. firstFoul.Qualifiers];
        // The second foul's timestamp is the CreatedAt of the first FoulOn action linked to the
        // first foul. First throws if there is no such linked action.
        var firstFoulCreatedAt = _gameActionMessages.GetLinkedActionMessages(firstFoulId).Values
            .First(a => a.ActionType == ActionType.FoulOn)
            .CreatedAt;
        // The new foul message itself is returned, not the result of the add call.
        AddActionMessage(secondFoul, firstFoulCreatedAt, gameActionId);
        return Wrap(
            secondFoul);
    }

    /// <summary>
    /// Rewrites the foul's free-throw qualifiers and emits the foul as an edited message.
    /// </summary>
    public IdMessageBase[] AwardFoulWithFreeThrows(int gameActionId, int? freeThrowCount, int missedAttemptThreshold, DateTime timeEditedUtc)
    {
        var foulGameActionMessage = GetActionMessage(gameActionId);
        SetFoulAwardedFreeThrowCount(foulGameActionMessage, freeThrowCount, missedAttemptThreshold);
        return Wrap(
            AddEditedActionMessage(foulGameActionMessage, timeEditedUtc, gameActionId));
    }

    /// <summary>
    /// Worked cases: a count of 1 gives FreeThrow1. A count of 2 with threshold 1 gives OneAndOne,
    /// with threshold 0 gives FreeThrow2, and with threshold 3 logs a warning and still gives
    /// FreeThrow2. Null or 0 only clears the qualifiers. A count of 4 logs a warning and adds
    /// nothing.
    /// </summary>
    private static void SetFoulAwardedFreeThrowCount(ActionMessage foul, int? freeThrowCount, int missedAttemptThreshold)
    {
        // Clear any existing free throw qualifiers
        foul.RemoveQualifier(ActionQualifier.FreeThrow1);
        foul.RemoveQualifier(ActionQualifier.FreeThrow2);
        foul.RemoveQualifier(ActionQualifier.FreeThrow3);
        foul.RemoveQualifier(ActionQualifier.OneAndOne);

        // Clearing happens before this check, so a null count still removes any earlier free-throw
        // qualifiers.
        if (freeThrowCount is not null)
        {
            switch (freeThrowCount)
            {
                case 0:
                    break;
                case 1:
                    foul.AddQualifier(ActionQualifier.FreeThrow1);
                    break;
                // The guarded case must stay above the plain case 2, because switch cases are
                // tested in order.
                case 2 when missedAttemptThreshold is 1:
                    foul.AddQualifier(ActionQualifier.OneAndOne);
                    break;
                case 2:
                    if (missedAttemptThreshold != 0)
                    {
                        _logger.Warn("Specified missed attempt threshold is not supported: {0}", missedAttemptThreshold);
                    }
                    foul.AddQualifier(ActionQualifier.FreeThrow2);
                    break;
                case 3:
                    foul.AddQualifier(ActionQualifier.FreeThrow3);
                    break;
                default:
                    _logger.Warn("Unexpected free throw count encountered: {0}", freeThrowCount);
                    break;
            }
        }
    }

    /// <summary>
    /// The subtype and the added qualifier are both derived from the same foul type. The reset runs
    /// first so a qualifier from a previous type is not left alongside the new one.
    /// </summary>
    public IdMessageBase[] AssignFoulType(int gameActionId, ActionSubtypeDto foulType, DateTime timeEditedUtc)
    {
        ActionMessage? foulGameActionMessage = GetActionMessage(gameActionId);
        foulGameActionMessage.SubType = foulType.ToDwhSubType();
        ResetFoulQualifiers(foulGameActionMessage);
        foulGameActionMessage.AddQualifier(foulType.ToDwhQualifier());
        return Wrap(
            AddEditedActionMessage(foulGameActionMessage, timeEditedUtc, gameActionId));
    }

    public IdMessageBase[] AllocateFoul(int gameActionId, long? playerId, DateTime timeEditedUtc)
    {
        var foulGameActionMessage = GetActionMessage(gameActionId);
        // A null player id, or one that does not resolve to a pno, stores 0.
        foulGameActionMessage.PlayerId = GetPlayerPno(foulGameActionMessage.TeamNumber, playerId) ?? 0;
        return Wrap(
            AddEditedActionMessage(foulGameActionMessage, timeEditedUtc, gameActionId));
    }

    /// <summary>
    /// Creates a foul positioned relative to `position.GameActionId` and fills in location, person,
    /// type and free throws before a single insert call. The person is resolved with their role
    /// through GetPersonPno, and a null result becomes 0.
    /// </summary>
    public IdMessageBase[] InsertFoul(GameActionRelativePositionDto position, int foulId, GameActionTimeInfoDto gameTime, CourtLocationInfoDto location, TeamIdDto teamId, long? personId, PersonRoleDto? personRole, ActionSubtypeDto foulType, int awardedFreeThrowCount, int missedAttemptThreshold)
    {
        var foulInsertedMessage = CreateInsertedActionMessage(ActionType.Foul, gameTime, teamId, position.GameActionId, true);

        // set values
        foulInsertedMessage.SetLocation(location);
        foulInsertedMessage.PlayerId = GetPersonPno(foulInsertedMessage.TeamNumber, personId, personRole) ?? 0;
        foulInsertedMessage.SubType = foulType.ToDwhSubType();

        // Resetting before the type qualifier is added keeps exactly one type qualifier. The
        // free-throw qualifiers are set afterwards by SetFoulAwardedFreeThrowCount, which clears
        // its own set first.
        ResetFoulQualifiers(foulInsertedMessage); // reset before adding

        foulInsertedMessage.AddQualifier(foulType.ToDwhQualifier());
        // The count here is a non-nullable int, so the null path in SetFoulAwardedFreeThrowCount
        // is never taken from this call.
        SetFoulAwardedFreeThrowCount(foulInsertedMessage, awardedFreeThrowCount, missedAttemptThreshold);

        return Wrap(
            AddInsertedActionMessage(position, foulId, foulInsertedMessage, gameTime.ActualTimeUtc)
        );
    }
    #endregion
}

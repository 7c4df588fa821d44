/*
 * Turns game and period control events for one match into outgoing messages. Each public method
 * takes a timestamp, works out a game time from the clock helpers, builds action messages, records
 * them through AddActionMessage, AddEditedActionMessage or AddDeletedActionMessage, and returns
 * them packed by Wrap in emission order. The methods share State, _clockState, _currentPeriod,
 * _isMatchInterrupted, _matchStartTimeUtc and _numberOfFlags, so call order matters. Several edit
 * and confirm methods change the last Game End or Period End action in place rather than creating
 * a new one, and CompleteGame and ConfirmPostGameEdits re-send the summary built from that shared
 * state.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.PeriodControl;
using QuadeTra.LiveStats.Basketball.DataWarehouse.Extensions;
using QuadeTra.LiveStats.Basketball.DataWarehouse.LiveStream.DataContracts;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Core.Serialization;
using QuadeTra.LiveStats.DataWarehouse.LiveStream.DataContracts;
using QuadeTra.LiveStats.Utils;
using QuadeTra.Logging;
using Newtonsoft.Json.Converters;

namespace QuadeTra.LiveStats.Basketball.DataWarehouse.Aggregators;

public sealed partial class MatchValue : AggregatedValueBase
{
    public IdMessageBase[] StartGame(DateTime timeStampUtc)
    {
        State = MatchStateDto.InGame;
        // Stored start time is the base for the summary durations; until it is set,
        // CreateSummaryMessage reports 0 minutes and a default TimeActualUtc.
        _matchStartTimeUtc = timeStampUtc;
        var gameTime = GetPeriodStartTime(timeStampUtc);


        var startAction = AddActionMessage(CreateActionMessage(
            gameTime,
            ActionType.Game,
            ActionSubtype.Start), timeStampUtc);

        // The summary goes out right after the start action, so consumers get an initial sequence
        // message with State already InGame and TimeEndActualUtc "Unfinished".
        return Wrap(startAction, AddSequenceMessage(CreateSummaryMessage()));
    }

    public IdMessageBase[] InterruptGame(DateTime timeStampUtc, TimeSpan? periodClockTime, TimeSpan delay, MatchInterruptionReasonDto reason)
    {
        // Interruptions shorter than the minimum produce no messages and leave _isMatchInterrupted
        // unchanged, so a later resume will not emit an InProgress status for them.
        if (delay < _minimumInterruptionTimeSpan)
        {
            return _noMessages;
        }

        _isMatchInterrupted = true;

        var gameTime = GetInGameTime(timeStampUtc, periodClockTime);
        var interruptionAction = CreateActionMessage(
            gameTime,
            ActionType.Status,
            ActionSubtype.Interrupted);
        // The cast truncates the delay to whole minutes, so a delay of 7 min 50 s is sent as "7".
        interruptionAction.Value = ((int)delay.TotalMinutes).ToString();

        // An unspecified reason adds no qualifier, and only the delay value is sent.
        if (reason != MatchInterruptionReasonDto.Unspecified)
        {
            interruptionAction.AddQualifier(reason.ToDwhQualifier());
        }

        return Wrap(AddActionMessage(interruptionAction, timeStampUtc));
    }

    private IdMessageBase[] ResumeInterruptedMatch(ActionMessage resumingAction)
    {
        // If no interruption was recorded, the resuming action is returned alone and no status
        // change is emitted.
        if (!_isMatchInterrupted)
        {
            return Wrap(resumingAction);
        }

        // Clearing the flag first means a second resume emits no second InProgress status.
        _isMatchInterrupted = false;

        var inProgressAction = CreateActionMessage(
            ActionType.Status,
            ActionSubtype.InProgress);
        // The InProgress status copies the resuming action's game time, but it is recorded with
        // the current time from _timeProvider rather than an event timestamp.
        inProgressAction.SetGameTime(resumingAction);
        AddActionMessage(inProgressAction, _timeProvider.UtcNow());

        return Wrap(resumingAction, inProgressAction);
    }

    internal void UpdateTeamShootingSide(LocationDto team1ShootingDirection, LocationDto team2ShootingDirection)
    {
        // Any direction other than Left, including unset values, maps to Right.
        _team1ShootingSide = team1ShootingDirection == LocationDto.Left ? Side.Left : Side.Right;
        _team2ShootingSide = team2ShootingDirection == LocationDto.Left ? Side.Left : Side.Right;
    }

    public IdMessageBase[] FinishGame(DateTime timeStampUtc)
    {
        // Game time is computed while State still holds its previous value, before the match is
        // marked Finished.
        var gameTime = GetPeriodEndTime(timeStampUtc);

        State = MatchStateDto.Finished;

        // Two messages go out in order: Game End with no team, then Status Finished, both at the
        // same game time.
        return Wrap(AddActionMessage(CreateActionMessage(
                    gameTime,
                    ActionType.Game,
                    ActionSubtype.End,
                    TeamIdDto.Unspecified), timeStampUtc),
                AddActionMessage(CreateActionMessage(
                    gameTime,
                    ActionType.Status,
                    ActionSubtype.Finished), timeStampUtc));
    }

    public IdMessageBase[] FinishGameEarly(DateTime timeStampUtc, TimeSpan? gameClockTime, string reason)
    {
        // A reported clock time takes precedence, and without one the current in-game time is
        // used.
        var gameTime = gameClockTime.HasValue
            ? GetInGameTime(timeStampUtc, gameClockTime)
            : GetInGameTime(timeStampUtc);

        State = MatchStateDto.Finished;
        // The clock state is pinned to the early-finish game time.
        _clockState = ClockState.FromGameActionTimeInfo(gameTime);

        var finishEarlyAction = CreateActionMessage(
            gameTime,
            ActionType.Game,
            ActionSubtype.End);
        // EndEarly marks this End as premature, and a null reason is sent as an empty value.
        finishEarlyAction.AddQualifier(ActionQualifier.EndEarly);
        finishEarlyAction.Value = reason ?? String.Empty;

        return Wrap(
            AddActionMessage(finishEarlyAction, timeStampUtc),
            AddActionMessage(CreateActionMessage(
                gameTime,
                ActionType.Status,
                ActionSubtype.Finished), timeStampUtc));
    }

    public IdMessageBase[] EditGameEarlyFinish(DateTime timeStampUtc, TimeSpan? gameClockTime, string reason)
    {
        var gameTime = gameClockTime.HasValue
            ? GetInGameTime(timeStampUtc, gameClockTime)
            : GetInGameTime(timeStampUtc);
        _clockState = ClockState.FromGameActionTimeInfo(gameTime);

        // Reuses the last Game End action from an earlier FinishGameEarly and rewrites its time
        // and reason in place. The change goes out as an edited message, not as a new action.
        var finishEarlyAction = _gameActionMessages.GetLastAction(ActionType.Game, ActionSubtype.End);
        finishEarlyAction.SetGameTime(gameTime);
        finishEarlyAction.Value = reason ?? String.Empty;

        return Wrap(AddEditedActionMessage(finishEarlyAction, timeStampUtc));
    }

    public IdMessageBase[] CancelGame(DateTime timeStampUtc)
    {
        // Same two-message pattern as FinishGame, but State becomes Cancelled and the status
        // subtype is Cancelled.
        var gameTime = GetPeriodEndTime(timeStampUtc);

        State = MatchStateDto.Cancelled;

        return Wrap(AddActionMessage(CreateActionMessage(
                    gameTime,
                    ActionType.Game,
                    ActionSubtype.End,
                    TeamIdDto.Unspecified), timeStampUtc),
                AddActionMessage(CreateActionMessage(
                    gameTime,
                    ActionType.Status,
                    ActionSubtype.Cancelled), timeStampUtc));
    }

    public IdMessageBase[] RescheduleGame(DateTime timeStampUtc)
    {
        // Only a status message is emitted, and State is left unchanged.
        var gameTime = GetPeriodEndTime(timeStampUtc);

        return Wrap(AddActionMessage(CreateActionMessage(
                gameTime,
                ActionType.Status,
                ActionSubtype.Rescheduled), timeStampUtc));
    }

    public IdMessageBase[] ProtestGameResult(DateTime timeStampUtc)
    {
        // Only a Protested status is emitted, and State is left unchanged.
        var gameTime = GetPeriodEndTime(timeStampUtc);

        return Wrap(AddActionMessage(CreateActionMessage(
                gameTime,
                ActionType.Status,
                ActionSubtype.Protested), timeStampUtc));
    }

    public IdMessageBase[] CompleteGame(DateTime timeStampUtc, int flagCount)
    {
        // A repeated call after completion emits nothing, so the End action is not confirmed twice
        // and no duplicate Complete status is sent.
        if (State == MatchStateDto.Completed)
        {
            return _noMessages;
        }

        // The flag count feeds HasFlaggedActions in the summary built below.
        _numberOfFlags = flagCount;

        // Marks the last Game End action as Confirmed and flags it as edited before it is re-sent.
        var finishGameAction = _gameActionMessages.GetLastAction(ActionType.Game, ActionSubtype.End);
        finishGameAction.AddQualifier(ActionQualifier.Confirmed);
        SetMessageEdited(finishGameAction, timeStampUtc, true);

        // State must be Completed before CreateSummaryMessage runs, or TimeEndActualUtc would read
        // "Unfinished" instead of the formatted end time.
        State = MatchStateDto.Completed;

        var sequenceMessage = CreateSummaryMessage();
        var gameTime = GetInGameTime(timeStampUtc);

        return Wrap(
            AddEditedActionMessage(finishGameAction, timeStampUtc, true),
            AddSequenceMessage(sequenceMessage),
            AddActionMessage(CreateActionMessage(
                    gameTime,
                    ActionType.Status,
                    ActionSubtype.Complete), timeStampUtc));
    }

    public IdMessageBase[] ConfirmPostGameEdits(int flagsCount)
    {
        // Only the flag count changes, and a fresh summary carrying the updated HasFlaggedActions
        // is sent.
        _numberOfFlags = flagsCount;

        return Wrap(AddSequenceMessage(CreateSummaryMessage()));
    }

    private SummaryMessage CreateSummaryMessage()
    {
        // The duration ends at the last Game End action if one exists, otherwise at the most
        // recent recorded action.
        var finishGameActionMessage = _gameActionMessages.GetLastAction(ActionType.Game, ActionSubtype.End);
        var lastActionMessage = _gameActionMessages.LastOrDefault();

        var durationAtLastActionInMinutes = 0;
        if (_matchStartTimeUtc is not null)
        {
            var matchEndTime = finishGameActionMessage == null
                ? lastActionMessage.TimeActualUtc
                : finishGameActionMessage.TimeActualUtc;
            // Rounding is half away from zero: a start of 18:00:00 and an end of 19:52:30 give
            // 112.5 minutes, which becomes 113.
            durationAtLastActionInMinutes = (int)Math.Round((matchEndTime - _matchStartTimeUtc.Value).TotalMinutes, MidpointRounding.AwayFromZero);
        }

        // Null until CompleteGame or ConfirmPostGameEdits sets a flag count, so the summary can
        // tell "unknown" apart from "no flags".
        bool? hasFlaggedActions = _numberOfFlags is not null ? _numberOfFlags.Value > 0 : null;

        // A negative result, for example an end action timestamped before the start, is logged and
        // clamped to 0.
        if (durationAtLastActionInMinutes < 0)
        {
            _logger.Warn($"Could not calculate correct match duration. Match duration calculated: {durationAtLastActionInMinutes}");
            durationAtLastActionInMinutes = 0; //This is to ensure we never send DH a negative number
        }

        return new SummaryMessage
        {
            Attendance = _gameInfo?.SpectatorsCount ?? 0,
            DurationInMinutes = durationAtLastActionInMinutes,
            DurationActualInMinutes = durationAtLastActionInMinutes,
            TemperatureInDegreesCelsius = 0,
            HasFlaggedActions = hasFlaggedActions,
            TimeActualUtc = _matchStartTimeUtc ?? default,
            TimeEndActualUtc = State == MatchStateDto.Completed
                ? finishGameActionMessage.TimeActualUtc.ToString(((IsoDateTimeConverter)new UtcDateTimeConverter()).DateTimeFormat)
                : "Unfinished"
        };
    }

    public IdMessageBase[] SetupPeriod(DateTime timeStampUtc, PeriodInfoDto period)
    {
        // The new period is stored before its start time is computed and the clock is reset.
        _currentPeriod = period;
        var gameTime = GetPeriodStartTime(timeStampUtc);
        var pendingAction = CreateActionMessage(
            gameTime,
            ActionType.PeriodStatus,
            ActionSubtype.Pending);
        _clockState = ClockState.FromGameActionTimeInfo(gameTime);

        // The first period setup before the game starts also announces Ready, sent ahead of the
        // Pending period status.
        if (State == MatchStateDto.PreGame)
        {
            var readyAction = CreateActionMessage(
                gameTime,
                ActionType.Status,
                ActionSubtype.Ready);
            return Wrap(
                AddActionMessage(readyAction, timeStampUtc),
                AddActionMessage(pendingAction, timeStampUtc));
        }

        return Wrap(AddActionMessage(pendingAction, timeStampUtc));
    }

    public IdMessageBase[] StartPeriod(DateTime timeStampUtc)
    {
        var gameTime = GetPeriodStartTime(timeStampUtc);

        // Three messages share one game time, in order: Period Start, PeriodStatus Started, then
        // match Status InProgress.
        return Wrap(AddActionMessage(CreateActionMessage(
                gameTime,
                ActionType.Period,
                ActionSubtype.Start), timeStampUtc),
            AddActionMessage(CreateActionMessage(
                gameTime,
                ActionType.PeriodStatus,
                ActionSubtype.Started), timeStampUtc),
            AddActionMessage(CreateActionMessage(
                gameTime,
                ActionType.Status,
                ActionSubtype.InProgress), timeStampUtc));
    }

    public IdMessageBase[] EndPeriod(DateTime timeStampUtc, TimeSpan? gameClockTime = null)
    {
        // A reported clock time overrides the computed period end, for example when a period is
        // ended before its clock runs out.
        var gameTime = gameClockTime.HasValue
            ? GetInGameTime(timeStampUtc, gameClockTime)
            : GetPeriodEndTime(timeStampUtc);
        _clockState = ClockState.FromGameActionTimeInfo(gameTime);

        return Wrap(AddActionMessage(CreateActionMessage(
                gameTime,
                ActionType.Period,
                ActionSubtype.End), timeStampUtc),
            AddActionMessage(CreateActionMessage(
                gameTime,
                ActionType.PeriodStatus,
                ActionSubtype.Ended), timeStampUtc),
            AddActionMessage(CreateActionMessage(
                gameTime,
                ActionType.Status,
                ActionSubtype.PeriodBreak), timeStampUtc));
    }

    public IdMessageBase[] EditPeriodEnd(DateTime timeStampUtc, TimeSpan? gameClockTime)
    {
        var gameTime = gameClockTime.HasValue
            ? GetInGameTime(timeStampUtc, gameClockTime)
            : GetPeriodEndTime(timeStampUtc);
        _clockState = ClockState.FromGameActionTimeInfo(gameTime);

        // Rewrites the last Period End action's game time in place and sends it as an edit, with
        // no new action.
        var finishPeriodAction = _gameActionMessages.GetLastAction(ActionType.Period, ActionSubtype.End);
        finishPeriodAction.SetGameTime(gameTime);

        return Wrap(AddEditedActionMessage(finishPeriodAction, timeStampUtc));
    }

    public IdMessageBase[] ConfirmPeriod(DateTime timeStampUtc)
    {
        var gameTime = GetInGameTime(timeStampUtc);

        // Confirms the last Period End action by adding a qualifier, then sends it as edited with
        // a PeriodStatus Confirmed status.
        var finishPeriodAction = _gameActionMessages.GetLastAction(ActionType.Period, ActionSubtype.End);
        finishPeriodAction.AddQualifier(ActionQualifier.Confirmed);

        return Wrap(AddEditedActionMessage(finishPeriodAction, timeStampUtc, true),
            AddActionMessage(CreateActionMessage(
                    gameTime,
                    ActionType.PeriodStatus,
                    ActionSubtype.Confirmed), timeStampUtc));
    }

    public IdMessageBase[] DeletePeriodSetup(DateTime timeStampUtc, PeriodInfoDto currentPeriod)
    {
        // Restores the caller-supplied period and emits a PeriodStatus Confirmed at its end time.
        // No message here deletes the earlier Pending status.
        _currentPeriod = currentPeriod;
        var gameTime = GetPeriodEndTime(timeStampUtc);
        _clockState = ClockState.FromGameActionTimeInfo(gameTime);

        var confirmPeriodAction = CreateActionMessage(
            gameTime,
            ActionType.PeriodStatus,
            ActionSubtype.Confirmed);

        return Wrap(AddActionMessage(confirmPeriodAction, timeStampUtc));
    }

    public IdMessageBase[] DeletePeriodStart(DateTime timeStampUtc)
    {
        var gameTime = GetPeriodStartTime(timeStampUtc);

        // The last Period Start is sent as deleted, and the period is reported back as Pending
        // with the match in PeriodBreak.
        var startPeriodMessage = _gameActionMessages.GetLastAction(ActionType.Period, ActionSubtype.Start);

        return Wrap(AddDeletedActionMessage(startPeriodMessage, timeStampUtc),
            AddActionMessage(CreateActionMessage(
                    gameTime,
                    ActionType.PeriodStatus,
                    ActionSubtype.Pending), timeStampUtc),
            AddActionMessage(CreateActionMessage(
                    gameTime,
                    ActionType.Status,
                    ActionSubtype.PeriodBreak), timeStampUtc));
    }
}

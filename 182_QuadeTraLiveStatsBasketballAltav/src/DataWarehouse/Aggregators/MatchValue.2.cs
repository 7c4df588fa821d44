/*
 * Builds and keeps the live-stream picture of one basketball match, turning each incoming command
 * into outbound messages. Setup data (rules, teams, officials) is kept in three setup messages,
 * game actions are kept in an ordered action log keyed by domain game-action id, and every message
 * produced is registered in a sequence log so it can be replayed later. Two per-team scorers hold
 * running totals, and these totals are stamped onto each action as it is added, edited, inserted
 * or removed. Time-based commands read the current period set by SetupPeriod, and ChangePossession
 * reads the clock snapshot set by SetupPeriod or the clock commands, so those must come first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.Logging;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Clock;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Flagging;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.PeriodControl;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Substitutions;
using QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.Extensions;
using QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.LiveStream.DataContracts;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Core.Extensions;
using QuadeTra.LiveStats.DataContracts.AggregationContracts;
using QuadeTra.LiveStats.Utils.Extensions;
using ActionMessage = QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.LiveStream.DataContracts.ActionMessage;
using ActionSubtype = QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.LiveStream.DataContracts.ActionSubtype;
using ActionType = QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.LiveStream.DataContracts.ActionType;
using IdMessageBase = QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.LiveStream.DataContracts.IdMessageBase;
using Player = QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.LiveStream.DataContracts.Player;
using ShirtNumber = QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common.ShirtNumber;
using Team = QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.LiveStream.DataContracts.Team;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.Aggregators;

/// <summary>
/// Each public command mutates shared state and returns the messages it produced, in the order a
/// consumer should see them; an empty array means nothing is to be streamed.
/// </summary>
public class MatchValue : AggregatedValueBase
{
    /// <summary>
    /// Written to only by RemoveAction, when asked to delete an id the action log does not hold.
    /// </summary>
    private static readonly ILogger Logger = LoggerManager.GetLogger(typeof(MatchValue));

    /// <summary>
    /// InterruptGame drops shorter pauses entirely: a delay of 4 minutes 59 seconds returns no
    /// messages and leaves the match not interrupted, while exactly 5 minutes is reported.
    /// </summary>
    private static readonly TimeSpan MinimumInterruptionTimeSpan = 5.Minutes();

    /// <summary>
    /// A single zero-length array returned by every command that has nothing to emit.
    /// </summary>
    private static readonly IdMessageBase[] NoMessages = Wrap([]);

    /// <summary>
    /// Rows are indexed by free-throw sequence length minus one and columns by position minus one;
    /// for example, length 3 and number 2 select SecondOf3.
    /// </summary>
    private static readonly ActionSubtype[][] FreeThrowTypeIndex =
    [
        [ActionSubtype.FirstOf1],
        [ActionSubtype.FirstOf2, ActionSubtype.SecondOf2],
        [ActionSubtype.FirstOf3, ActionSubtype.SecondOf3, ActionSubtype.ThirdOf3]
    ];

    /// <summary>
    /// Ordered store of game actions, looked up by domain game-action id; linked, inserted, edited,
    /// moved and removed actions are all resolved through it.
    /// </summary>
    private readonly ActionMessageLog gameActionMessages;
    /// <summary>
    /// Team 1's running score; GetTeamScorer sends team number 1 here and any other number to
    /// scorer2.
    /// </summary>
    private readonly Scorer scorer1 = new();
    private readonly Scorer scorer2 = new();
    /// <summary>
    /// Receives every outgoing message through AddSequenceMessage and supplies LastSequenceId,
    /// MatchCompleteMessageId and replay from a sequence id.
    /// </summary>
    private readonly MessageSequenceLog sequenceLog;

    /// <summary>
    /// Set by SetupPeriod and cleared by Clear; the period start-time helper reads its Length, so
    /// commands that use it need SetupPeriod to have run first.
    /// </summary>
    private PeriodInfoDto currentPeriod;
    /// <summary>
    /// Stored by SetJumpBallPlayers and read once by RecoverJumpball, which then clears both; a
    /// missing value becomes player id 0.
    /// </summary>
    private int? team1JumpballPlayerId;
    private int? team2JumpballPlayerId;
    /// <summary>
    /// Copied onto each new action by the create helpers; until UpdateTeamShootingSide runs they
    /// hold the default Side value, and Clear does not reset them.
    /// </summary>
    private Side team1ShootingSide;
    private Side team2ShootingSide;
    /// <summary>
    /// Needed by RegisterFreeThrowAutoRebound; null until SetLicenseOptions runs and again after
    /// Clear.
    /// </summary>
    private LicenseOptionsDto licenseOptions;
    private SetupMessage setupMessage;
    private SetupTeamsMessage teamsMessage;
    private SetupOfficialsMessage officialsMessage;
    /// <summary>
    /// Raised by InterruptGame and lowered by the first later call to ResumeInterruptedMatch, which
    /// is reached from clock start, foul, jump-ball situation, field goal and turnover.
    /// </summary>
    private bool isMatchInterrupted;
    /// <summary>
    /// Supplies ScheduledStartTimeUtc and the attendance written into the summary by CompleteGame.
    /// </summary>
    private GeneralGameInfoDto gameInfo;
    /// <summary>
    /// Set by StartGame; CompleteGame measures the match duration from it and uses 0 minutes when
    /// it is missing.
    /// </summary>
    private DateTime? matchStartTimeUtc;
    /// <summary>
    /// Last known game-clock snapshot: SetupPeriod sets it stopped at full period length, and
    /// Start/Stop/AdjustClock replace it from the DTO; Clear leaves it as it was.
    /// </summary>
    private ClockState clockState;

    /// <summary>
    /// Any value other than 1 selects scorer2.
    /// </summary>
    private Scorer GetTeamScorer(int teamId)
    {
        return teamId == 1 ? scorer1 : scorer2;
    }

    public DateTime? ScheduledStartTimeUtc => gameInfo?.ScheduledOn;
    public int LastSequenceId => sequenceLog.LastSequenceId;
    public int? MatchCompleteMessageId => sequenceLog.MatchCompleteMessageId;
    /// <summary>
    /// Besides the base condition, a message is ready only once setup, officials and both teams'
    /// details and rosters exist.
    /// </summary>
    public override bool IsMessageReady => base.IsMessageReady && IsSetupReady;
    private bool IsSetupReady => setupMessage != null && officialsMessage != null && IsTeamsSetupCompleted();
    public MatchStateDto State { get; private set; }

    #region Constructor

    public MatchValue()
    {
        sequenceLog = new MessageSequenceLog();
        gameActionMessages = new ActionMessageLog();
    }

    /// <summary>
    /// Four conditions must all hold: not rebootstrapping, a warehouse fixture key, a match past
    /// the Initial state, and complete setup; a fully set-up match still in Initial is not
    /// published.
    /// </summary>
    public bool CanPublishToLiveStream()
    {
        return !IsRebootstrapping &&
               FixtureId.IsDwhFixtureKey() &&
               (State != MatchStateDto.Initial) &&
               IsSetupReady;
    }

    /// <summary>
    /// Replays stored messages from the sequence log starting at the given sequence id,
    /// materialised into an array.
    /// </summary>
    public IdMessageBase[] GetActionMessagesFromSequenceId(int messageSequenceId)
    {
        return sequenceLog.GetMessagesBySequenceId(messageSequenceId).ToArray();
    }

    #endregion

    #region Commands

    /// <summary>
    /// State is wiped before the base call so that replayed events rebuild scores, logs and setup
    /// from nothing.
    /// </summary>
    public override void StartRebootstrapping()
    {
        Clear();
        base.StartRebootstrapping();
    }

    /// <summary>
    /// Counts teams that have both Detail and Players and is true only when that count is exactly
    /// 2; a missing teams message or Teams list counts as 0, so either gives false.
    /// </summary>
    private bool IsTeamsSetupCompleted()
    {
        return ((teamsMessage == null) ? ((int?)null) : teamsMessage.Teams?.Count(m => IsTeamSetupCompleted(m))).GetValueOrDefault() == 2;
    }

    private static bool IsTeamSetupCompleted(Team team)
    {
        return team.Detail != null && team.Players != null;
    }

    /// <summary>
    /// Returns the match to Initial with empty logs and zero scores; shooting sides and the clock
    /// snapshot are left as they were.
    /// </summary>
    public void Clear()
    {
        setupMessage = null;
        officialsMessage = null;
        teamsMessage = null;
        currentPeriod = null;

        gameActionMessages.Clear();
        sequenceLog.Clear();

        scorer1.Reset();
        scorer2.Reset();

        State = MatchStateDto.Initial;

        team1JumpballPlayerId = null;
        team2JumpballPlayerId = null;
        isMatchInterrupted = false;

        gameInfo = null;
        matchStartTimeUtc = null;
        licenseOptions = null;
    }

    /// <summary>
    /// Always starts from SetupMessage defaults; with null rules those defaults stay. Durations are
    /// read from TimeSpan component properties, so a 10-minute period gives 10 and a 24-second shot
    /// clock gives 24.
    /// </summary>
    public void CreateSetup(GameRulesInfoDto gameRules)
    {
        setupMessage = SetupMessage.ConstructDefault();

        if (gameRules is null)
        {
            return;
        }

        setupMessage.FoulsPersonal = gameRules.NumberOfAllowedPersonalFouls;
        setupMessage.FoulsBeforeBonus = gameRules.NumberOfTeamFoulsBeforeBonus;
        setupMessage.FoulsTechnical = gameRules.NumberOfAllowedTechnicalFouls;
        setupMessage.Periods.Number = gameRules.NumberOfPeriods;
        setupMessage.Periods.LengthInMinutes = gameRules.PeriodLength.Minutes;
        setupMessage.Periods.OvertimeLengthInMinutes = gameRules.OverTimePeriodLength.Minutes;
        setupMessage.Periods.PeriodBreakLengthInMinutes = gameRules.BreakPeriodLength.Minutes;
        setupMessage.Periods.HalfTimeBreakLengthInMinutes = gameRules.BreakHalfLength.Minutes;
        setupMessage.ShotClockLengthInSeconds = gameRules.ShotClockLength.Seconds;
        setupMessage.CustomEfficiencyFormula = gameRules.EfficiencyFormula;
        setupMessage.Timeouts.Extratime = gameRules.MaxTimeoutsCountOvertime;
        // Any counting style other than PerPeriod is mapped to PerHalf.
        setupMessage.Timeouts.Style = gameRules.TimeoutCountingStyle == TimeoutCountingStyleDto.PerPeriod
            ? TimeoutCountingStyle.PerPeriod
            : TimeoutCountingStyle.PerHalf;
        setupMessage.Timeouts.Period1 = gameRules.MaxTimeoutsCountPeriod1;
        setupMessage.Timeouts.Period2 = gameRules.MaxTimeoutsCountPeriod2;
        setupMessage.Timeouts.Period3 = gameRules.MaxTimeoutsCountPeriod3;
        setupMessage.Timeouts.Period4 = gameRules.MaxTimeoutsCountPeriod4;
        setupMessage.Timeouts.Half1 = gameRules.MaxTimeoutsCountHalf1;
        setupMessage.Timeouts.Half2 = gameRules.MaxTimeoutsCountHalf2;
    }

    /// <summary>
    /// GetTeam creates the team entry on first use. Before pregame nothing is emitted because
    /// StartPregame later publishes the whole teams message; afterwards each change publishes a
    /// clone of the entire teams message, not just this team.
    /// </summary>
    public IdMessageBase[] SetupTeamDetails(int teamNo, string name, string nick, string code, int dwhTeamId)
    {
        var team = GetTeam(teamNo);
        team.Detail = new Detail {TeamId = dwhTeamId, TeamCode = code, TeamName = name, TeamNickname = nick};

        return State == MatchStateDto.Initial ? NoMessages : Wrap(AddSequenceMessage(teamsMessage.Clone()));
    }

    /// <summary>
    /// Merges the incoming list into the current roster keyed by PlayerId: inactive entries remove
    /// that player, unknown ones are added, and known ones are overwritten field by field. If an id
    /// appears twice in the input, the later entry's values win.
    /// </summary>
    public IdMessageBase[] SetupTeamPlayers(int teamNo, PlayerInfoDto[] players)
    {
        var team = GetTeam(teamNo);
        // Building the dictionary from the existing roster throws if that roster already holds two
        // players with the same PlayerId.
        var currentPlayersById = team.Players?.ToDictionary(p => p.PlayerId) ?? new Dictionary<int, Player>();

        foreach (var player in players)
        {
            if (!player.IsActive)
            {
                currentPlayersById.Remove(player.PlayerId); continue;
            }
            var currentPlayer = default(Player);
            if (!currentPlayersById.TryGetValue(player.PlayerId, out currentPlayer))
            {
                currentPlayer = new Player(); currentPlayersById.Add(player.PlayerId, currentPlayer);
            }

            currentPlayer.IsCaptain = player.IsCaptain;
            currentPlayer.FirstName = player.Name;
            currentPlayer.FamilyName = player.Surname;
            currentPlayer.PlayerId = player.PlayerId;
            currentPlayer.PersonId = player.ExternalId;
            currentPlayer.ShirtNumber = (ShirtNumber)player.ShirtNumber;
            currentPlayer.PlayingPosition = player.Position;
            // A height the converter cannot provide becomes 0 centimetres.
            currentPlayer.Height = (int)UnitsConverter.GetHeightInCentimeters(player.Height).GetValueOrDefault();
        }
        // The roster is rebuilt in shirt-number order; for example, players numbered 23, 4 and 11
        // are stored as 4, 11, 23.
        team.Players = [.. currentPlayersById.Values.OrderBy(p => p.ShirtNumber)];

        return State == MatchStateDto.Initial ? NoMessages : Wrap(AddSequenceMessage(teamsMessage.Clone()));
    }

    /// <summary>
    /// Deleted members are ignored. The first remaining Coach becomes the coach, the first
    /// Ast1Coach becomes assistant 1, and the second Ast1Coach, if any, becomes assistant 2;
    /// further ones are dropped.
    /// </summary>
    public IdMessageBase[] SetupTeamCoaches(int teamNo, TeamMemberInfoDto[] members)
    {
        var team = GetTeam(teamNo);
        var undeleted = members.Where(m => !m.IsDeleted).ToArray();

        var coach = undeleted.FirstOrDefault(x => x.Type == TeamMemberTypeDto.Coach);
        team.Coach = coach.Translate();

        var asstCoach1 = undeleted.FirstOrDefault(x => x.Type == TeamMemberTypeDto.Ast1Coach);
        team.Assistcoach1 = asstCoach1.Translate();

        var asstCoach2 = undeleted.Where(x => x.Type == TeamMemberTypeDto.Ast1Coach).Skip(1).FirstOrDefault();
        team.Assistcoach2 = asstCoach2.Translate();

        return State == MatchStateDto.Initial ? NoMessages : Wrap(AddSequenceMessage(teamsMessage.Clone()));
    }

    /// <summary>
    /// Creates the officials message if needed and replaces its statistician list wholesale. Unlike
    /// the team setup commands, this publishes in every state, including Initial.
    /// </summary>
    public IdMessageBase[] SetupStatisticians(StatisticianInfoDto[] statisticians)
    {
        officialsMessage ??= new SetupOfficialsMessage();
        officialsMessage.Statisticians = statisticians.Select(s => new Statistician
        {
            StatisticianId = s.Id,
            FirstName = s.Name,
            FamilyName = s.Surname,
            StatisticianType = s.Role.Translate()
        }).ToList();
        return Wrap(AddSequenceMessage(officialsMessage.Clone()));
    }

    /// <summary>
    /// Reuses an existing officials message after calling CleanRefereesAndComissioner on it; the
    /// Statisticians list is not touched here. Deleted officials are skipped.
    /// </summary>
    public IdMessageBase[] SetupOfficials(OfficialInfoDto[] officials)
    {
        if (officialsMessage == null)
        {
            officialsMessage = new SetupOfficialsMessage();
        }
        else
        {
            officialsMessage.CleanRefereesAndComissioner();
        }

        var undeletedOfficials = officials.Where(o => !o.IsDeleted);

        // Becomes true once the Referee2 slot is filled, so later Referee2-type officials go to
        // Referee3.
        var hasFirstReferee = false;
        foreach (var official in undeletedOfficials)
        {
            PersonInfo personInfo = new()
            {
                FirstName = official.Name, FamilyName = official.Surname, PersonId = official.ExternalId, ExternalId = official.DwhExternalId
            };

            // A later Referee-type official overwrites an earlier one in Referee1, and the same
            // holds for Commissioner.
            if (official.OfficialType == OfficialTypeDto.Referee)
            {
                officialsMessage.Referee1 = personInfo;
            }

            if (official.OfficialType == OfficialTypeDto.Commissioner)
            {
                officialsMessage.Commissioner = personInfo;
            }

            // With Referee2-type entries A, B and C, Referee2 gets A and Referee3 ends as C,
            // because each later entry overwrites Referee3.
            if (official.OfficialType == OfficialTypeDto.Referee2)
            {
                if (!hasFirstReferee)
                {
                    officialsMessage.Referee2 = personInfo;
                    hasFirstReferee = true;
                }
                else
                {
                    officialsMessage.Referee3 = personInfo;
                }
            }
        }

        return Wrap(AddSequenceMessage(officialsMessage.Clone()));
    }

    #endregion

    #region Events

    // Pregame

    public IdMessageBase[] StartPregame()
    {
        // Moves the match to Pregame and emits setup, teams and officials in that order, so all
        // three must have been built beforehand.
        State = MatchStateDto.Pregame;
        return Wrap(AddSequenceMessage(setupMessage.Clone()), AddSequenceMessage(teamsMessage.Clone()), AddSequenceMessage(officialsMessage.Clone()));
    }

    /// <summary>
    /// The delay is stamped at the period start time, so SetupPeriod must have run. The minutes
    /// travel as text in Value, and a reason qualifier is added only when a reason is given.
    /// </summary>
    public IdMessageBase[] DelayGame(DateTime timeStampUtc, int delayMinutes, MatchStartDelayReasonDto reason)
    {
        var time = GetPeriodStartTime(timeStampUtc);
        var actionMessage = CreateActionMessage(time, ActionType.Status, ActionSubtype.Delayed);
        actionMessage.Value = delayMinutes.ToString();
        if (reason != MatchStartDelayReasonDto.None)
        {
            actionMessage.AddQualifier(reason.ToDwhQualifier());
        }

        var message = AddActionMessage(actionMessage, timeStampUtc);
        return Wrap(message);
    }

    public void SetLicenseOptions(LicenseOptionsSetEventDto @event)
    {
        licenseOptions = @event.Options;
    }

    // Game

    public IdMessageBase[] StartGame(DateTime timeStampUtc)
    {
        // Records the start instant for CompleteGame's duration and emits Game/Start followed by
        // Status/InProgress, both at the period start clock.
        State = MatchStateDto.InProgress;
        matchStartTimeUtc = timeStampUtc;

        var time = GetPeriodStartTime(timeStampUtc);
        return Wrap(AddActionMessage(CreateActionMessage(time, ActionType.Game, ActionSubtype.Start), timeStampUtc), AddActionMessage(CreateActionMessage(time, ActionType.Status, ActionSubtype.InProgress), timeStampUtc));
    }

    public IdMessageBase[] InterruptGame(DateTime timeStampUtc, TimeSpan periodClockTime, TimeSpan delay, MatchInterruptionReasonDto reason)
    {
        // Short pauses are ignored without touching isMatchInterrupted.
        if (delay < MinimumInterruptionTimeSpan) return NoMessages;

        isMatchInterrupted = true;

        var time = GetInGameTime(timeStampUtc, periodClockTime);
        var action = CreateActionMessage(time, ActionType.Status, ActionSubtype.Interrupted);

        // Whole minutes, truncated toward zero: a 7.9-minute delay is sent as "7".
        action.Value = ((int)delay.TotalMinutes).ToString();
        if (reason != MatchInterruptionReasonDto.None)
        {
            action.AddQualifier(reason.ToDwhQualifier());
        }

        return Wrap(AddActionMessage(action, timeStampUtc));
    }

    /// <summary>
    /// The caller has already logged resumingAction. If the match was interrupted, a
    /// Status/InProgress action with the same game time is created, logged with the current UTC
    /// time as its timestamp, and returned after the resuming action; otherwise only the resuming
    /// action is returned.
    /// </summary>
    private IdMessageBase[] ResumeInterruptedMatch(ActionMessage resumingAction)
    {
        if (!isMatchInterrupted)
        {
            return Wrap(resumingAction);
        }

        isMatchInterrupted = false;

        var resumingActionSTQMessage = CreateActionMessage(ActionType.Status, ActionSubtype.InProgress);
        resumingActionSTQMessage.SetGameTime(resumingAction);

        AddActionMessage(resumingActionSTQMessage, DateTime.UtcNow);

        return Wrap(resumingAction, resumingActionSTQMessage);
    }

    /// <summary>
    /// Any direction other than Right is treated as Left.
    /// </summary>
    internal void UpdateTeamShootingSide(LocationDto team1ShootingDirection, LocationDto team2ShootingDirection)
    {
        team1ShootingSide = team1ShootingDirection == LocationDto.Right ? Side.Right : Side.Left;
        team2ShootingSide = team2ShootingDirection == LocationDto.Right ? Side.Right : Side.Left;
    }

    /// <summary>
    /// Stamped at period end (clock zero). Emits Game/End then Status/Finished; CompleteGame later
    /// confirms the Game/End action.
    /// </summary>
    public IdMessageBase[] FinishGame(DateTime timeStampUtc)
    {
        var time = GetPeriodEndTime(timeStampUtc);
        State = MatchStateDto.FullTime;

        return Wrap(AddActionMessage(CreateActionMessage(time, ActionType.Game, ActionSubtype.End), timeStampUtc), AddActionMessage(CreateActionMessage(time, ActionType.Status, ActionSubtype.Finished), timeStampUtc));
    }

    /// <summary>
    /// Same shape as FinishGame, but the state becomes Abandoned and the status message is
    /// Cancelled.
    /// </summary>
    public IdMessageBase[] CancelGame(DateTime timeStampUtc)
    {
        var time = GetPeriodEndTime(timeStampUtc);
        State = MatchStateDto.Abandoned;

        return Wrap(AddActionMessage(CreateActionMessage(time, ActionType.Game, ActionSubtype.End), timeStampUtc), AddActionMessage(CreateActionMessage(time, ActionType.Status, ActionSubtype.Cancelled), timeStampUtc));
    }

    /// <summary>
    /// Only emits a status action at period end; the match state is not changed.
    /// </summary>
    public IdMessageBase[] RescheduleGame(DateTime timeStampUtc)
    {
        var time = GetPeriodEndTime(timeStampUtc);
        return Wrap(AddActionMessage(CreateActionMessage(time, ActionType.Status, ActionSubtype.Rescheduled), timeStampUtc));
    }

    public IdMessageBase[] ProtestGameResult(DateTime timeStampUtc)
    {
        var time = GetPeriodEndTime(timeStampUtc);
        return Wrap(AddActionMessage(CreateActionMessage(time, ActionType.Status, ActionSubtype.Protested), timeStampUtc));
    }

    /// <summary>
    /// Runs at most once: after it succeeds, State is LiveStatsComplete and later calls return
    /// nothing. It confirms the last Game/End action as a system edit and re-sequences it, then
    /// adds a summary and a Status/Complete action.
    /// </summary>
    public IdMessageBase[] CompleteGame(DateTime timeStampUtc)
    {
        if (State == MatchStateDto.LiveStatsComplete)
        {
            return NoMessages;
        }

        var action = gameActionMessages.GetLastAction(ActionType.Game, ActionSubtype.End);
        action.AddQualifier(ActionQualifier.Confirmed);
        SetMessageEdited(action, timeStampUtc, systemEdit: true);

        var durationInMinutes = 0;
        if (matchStartTimeUtc.HasValue)
        {
            // Minutes are rounded half away from zero; for example, a start at 19:00:00 and an end
            // at 20:52:30 give 112.5, which becomes 113.
            durationInMinutes = (int)Math.Round((action.TimeActualUtc - matchStartTimeUtc.Value).TotalMinutes, MidpointRounding.AwayFromZero);
        }

        // Temperature is always 0. Without a recorded start, TimeActualUtc is DateTime's default
        // and the duration is 0.
        var summaryMessage = new SummaryMessage
        {
            Attendance = gameInfo?.SpectatorsCount ?? 0,
            DurationInMinutes = durationInMinutes,
            DurationActualInMinutes = durationInMinutes,
            TemperatureInDegreesCelsius = 0,
            TimeActualUtc = matchStartTimeUtc ?? default,
            TimeEndActualUtc = action.TimeActualUtc
        };

        var time = GetPeriodEndTime(timeStampUtc);
        // The messages leave in this order: the re-sequenced end action, the summary, then the
        // complete status.
        var result = Wrap(
            AddSequenceMessage(action),
            AddSequenceMessage(summaryMessage),
            AddActionMessage(CreateActionMessage(time, ActionType.Status, ActionSubtype.Complete), timeStampUtc));

        // Set only after the messages are built, so the early-return check above cannot skip this
        // call's own output.
        State = MatchStateDto.LiveStatsComplete;
        return result;
    }

    // Period Control

    public IdMessageBase[] SetupPeriod(DateTime timeStampUtc, PeriodInfoDto period) //- Add pending STQ
    {
        // The period must be stored before GetPeriodStartTime reads its Length.
        currentPeriod = period;

        var time = GetPeriodStartTime(timeStampUtc);
        var statusAction = CreateActionMessage(time, ActionType.PeriodStatus, ActionSubtype.Pending);

        // The clock is recorded as stopped at the full period length, so ChangePossession before
        // any clock start reports the full length.
        clockState = ClockState.FromGameActionTimeInfo(time, false);

        // Only the first period set up during Pregame also emits Status/Ready, ahead of the
        // Pending period status. State is not changed here.
        if (State == MatchStateDto.Pregame)
        {
            var matchStatus = CreateActionMessage(time, ActionType.Status, ActionSubtype.Ready);
            return Wrap(AddActionMessage(matchStatus, timeStampUtc), AddActionMessage(statusAction, timeStampUtc));
        }

        return Wrap(AddActionMessage(statusAction, timeStampUtc));
    }

    /// <summary>
    /// Emits Period/Start then PeriodStatus/Started, both at the full-length clock.
    /// </summary>
    public IdMessageBase[] StartPeriod(DateTime timeStampUtc)
    {
        var time = GetPeriodStartTime(timeStampUtc);
        return Wrap(AddActionMessage(CreateActionMessage(time, ActionType.Period, ActionSubtype.Start), timeStampUtc), AddActionMessage(CreateActionMessage(time, ActionType.PeriodStatus, ActionSubtype.Started), timeStampUtc));
    }

    /// <summary>
    /// Emits three actions at clock zero: Period/End, PeriodStatus/Ended and Status/PeriodBreak.
    /// </summary>
    public IdMessageBase[] EndPeriod(DateTime timeStampUtc)
    {
        var time = GetPeriodEndTime(timeStampUtc);
        return Wrap(AddActionMessage(CreateActionMessage(time, ActionType.Period, ActionSubtype.End), timeStampUtc), AddActionMessage(CreateActionMessage(time, ActionType.PeriodStatus, ActionSubtype.Ended), timeStampUtc), AddActionMessage(CreateActionMessage(time, ActionType.Status, ActionSubtype.PeriodBreak), timeStampUtc));
    }

    /// <summary>
    /// Confirms the most recent Period/End as a system edit and re-sequences it together with a new
    /// PeriodStatus/Confirmed action.
    /// </summary>
    public IdMessageBase[] ConfirmPeriod(DateTime timeStampUtc)
    {
        var time = GetPeriodEndTime(timeStampUtc);
        var action = gameActionMessages.GetLastAction(ActionType.Period, ActionSubtype.End);
        action.AddQualifier(ActionQualifier.Confirmed);
        SetMessageEdited(action, timeStampUtc, true);

        return Wrap(AddSequenceMessage(action), AddActionMessage(CreateActionMessage(time, ActionType.PeriodStatus, ActionSubtype.Confirmed), timeStampUtc));
    }

    // Clocks

    public IdMessageBase[] StartClock(ClockStateDto clockStateDto)
    {
        // Clock commands are ignored before the game starts; in every later state, including
        // FullTime, they are processed.
        if (State == MatchStateDto.Initial || State == MatchStateDto.Pregame) return NoMessages;

        // The snapshot is replaced before anything is emitted, so ChangePossession extrapolates
        // from this point.
        clockState = ClockState.FromDto(clockStateDto);

        var gameTime = GetInGameTime(clockStateDto);
        var stq = CreateActionMessage(gameTime, ActionType.Clock, ActionSubtype.Start);
        AddActionMessage(stq, clockStateDto.TimeStampUtc);
        // A clock start is one of the actions that ends an interruption.
        return ResumeInterruptedMatch(stq);
    }

    public IdMessageBase[] StopClock(ClockStateDto clockStateDto)
    {
        if (State == MatchStateDto.Initial || State == MatchStateDto.Pregame) return NoMessages;

        clockState = ClockState.FromDto(clockStateDto);

        var gameTime = GetInGameTime(clockStateDto);
        return Wrap(AddActionMessage(CreateActionMessage(gameTime, ActionType.Clock, ActionSubtype.Stop), clockStateDto.TimeStampUtc));
    }

    public IdMessageBase[] AdjustClock(int adjustmentInSeconds, ClockStateDto clocStateAfterAdjustment)
    {
        if (State == MatchStateDto.Initial || State == MatchStateDto.Pregame) return NoMessages;

        // The stored clock reflects the state after the adjustment.
        clockState = ClockState.FromDto(clocStateAfterAdjustment);

        var gameTime = GetInGameTime(clocStateAfterAdjustment);
        var action = CreateActionMessage(gameTime, ActionType.Clock, ActionSubtype.Adjustment);
        // The adjustment in seconds is carried as text in Value with the SecondPlus qualifier.
        action.AddQualifier(ActionQualifier.SecondPlus);
        action.Value = adjustmentInSeconds.ToString();

        return Wrap(AddActionMessage(action, clocStateAfterAdjustment.TimeStampUtc));
    }

    // Possession

    public IdMessageBase[] ChangePossession(DateTime timeActualUtc, TeamIdDto team)
    {
        // The clock time is derived rather than supplied: with a running snapshot of 5:00 taken at
        // 20:00:00, a possession change at 20:00:12 is stamped 4:48.
        var gameClockTime = clockState.GetRemainingTimeAt(timeActualUtc);
        var gameTime = GetInGameTime(timeActualUtc, gameClockTime);
        return Wrap(AddActionMessage(CreateActionMessage(gameTime, ActionType.PossessionChange, team), timeActualUtc));
    }

    /// <summary>
    /// Unlike ChangePossession, the caller supplies the clock time directly.
    /// </summary>
    public IdMessageBase[] ChangePossessionArrow(DateTime timeActualUtc, TimeSpan gameClockTime, TeamIdDto team)
    {
        var time = GetInGameTime(timeActualUtc, gameClockTime);
        return Wrap(AddActionMessage(CreateActionMessage(time, ActionType.PossessionArrowChange, team), timeActualUtc));
    }

    // Score Button

    public IdMessageBase[] ChangeScoreStatus(GameActionTimeInfoDto time, ScoreStatusDto eventStatus)
    {
        //1. Create and send STA Q
        //a. STA- STATUS, STQ – Capture start
        //b.STA- STATUS, STQ– Capture stop

        var subType = eventStatus == ScoreStatusDto.Start ? ActionSubtype.CaptureStart : ActionSubtype.CaptureStop;
        // ScoreStatusDto.Start maps to CaptureStart and any other status to CaptureStop; the
        // action's timestamp is the current UTC time, not an event time.
        var action = CreateActionMessage(time, ActionType.CaptureStatus, subType);

        return Wrap(AddActionMessage(action, DateTime.UtcNow));
    }

    // Starting Five

    public IdMessageBase[] SetStartingFive(int[] team1Starters, int[] team2Starters)
    {
        // Both teams' starters are reset, and the whole teams message is published with no state
        // check.
        GetTeam(TeamIdDto.Team1).ResetOnCourtStarters(team1Starters);
        GetTeam(TeamIdDto.Team2).ResetOnCourtStarters(team2Starters);
        return Wrap(AddSequenceMessage(teamsMessage.Clone()));
    }

    public IdMessageBase[] EditStartingFive(int[] team1Starters, int[] team2Starters)
    {
        // Same as SetStartingFive but through UpdateStarters, again publishing the full teams
        // message.
        GetTeam(TeamIdDto.Team1).UpdateStarters(team1Starters);
        GetTeam(TeamIdDto.Team2).UpdateStarters(team2Starters);

        return Wrap(AddSequenceMessage(teamsMessage.Clone()));
    }

    public IdMessageBase[] UpdatePlayersOnCourt(TeamIdDto teamId, int[] playerOnCourtIds)
    {
        // Only the named team changes, yet the complete teams message is published.
        var team = GetTeam(teamId);
        team.UpdatePlayersOnCourt(playerOnCourtIds);

        return Wrap(AddSequenceMessage(teamsMessage.Clone()));
    }

    /// <summary>
    /// An action counts as under review when it carries at least one flag. Only actions whose
    /// review status actually changes are re-sequenced as user edits; unknown ids are skipped, so
    /// the result may be empty.
    /// </summary>
    public IdMessageBase[] HandleGameActionsFlagsUpdates(DateTime timeActualUtc, IEnumerable<GameActionFlagsDto> actionsFlags)
    {
        var messages = new List<IdMessageBase>();

        foreach (var actionFlags in actionsFlags)
        {
            var possibleFlagingChange = actionFlags.Flags.Length > 0;
            var action = GetActionMessage(actionFlags.GameActionId);
            if (action is not null && action.UnderReview != possibleFlagingChange)
            {
                action.UnderReview = possibleFlagingChange;

                SetMessageEdited(action, timeActualUtc, systemEdit: false);
                messages.Add(AddSequenceMessage(action));
            }
        }

        return messages.ToArray();
    }

    // Assist

    public IdMessageBase[] AddAssist(int assistId, int shotId, int playerId, DateTime timestampUtc)
    {
        // The assist is linked to the shot: it copies the shot's period, clocks and time, takes
        // the shooter's team, and gets the shot's order number plus 1.
        var shot = GetActionMessage(shotId);
        var assist = CreateLinkedActionMessage(shot, ActionType.Assist);
        assist.TeamNumber = shot.TeamNumber;
        assist.PlayerId = playerId;

        return Wrap(AddLinkedActionMessage(assist, timestampUtc, assistId));
    }

    /// <summary>
    /// The parent shot is found again through PreviousAction so that team and game time follow any
    /// edits made to the shot since the assist was added.
    /// </summary>
    public IdMessageBase[] EditAssist(int assistId, int playerId, DateTime editedTimeUtc)
    {
        var assist = GetActionMessage(assistId);
        var shot = GetParentMessage(assist);

        assist.TeamNumber = shot.TeamNumber;
        assist.PlayerId = playerId;
        assist.SetGameTime(shot);

        return Wrap(AddEditedLinkedActionMessage(assist, editedTimeUtc, assistId, systemEdit: false));
    }

    // Block

    public IdMessageBase[] AddBlock(int blockId, int fieldGoalId, int playerId, DateTime timeActualUtc)
    {
        // The block goes to the shooter's opponent. The shot gains Blocked and is re-sent as a
        // system edit before the block message; RemoveAction undoes the qualifier when the block
        // is deleted.
        var fieldgoal = GetActionMessage(fieldGoalId);
        var block = CreateLinkedActionMessage(fieldgoal, ActionType.Block);
        block.TeamNumber = GetOpponentTeamNumber(fieldgoal.TeamNumber);
        block.PlayerId = playerId;

        fieldgoal.AddQualifier(ActionQualifier.Blocked);

        return Wrap(AddEditedActionMessage(fieldgoal, timeActualUtc, fieldGoalId, systemEdit: true), AddLinkedActionMessage(block, timeActualUtc, blockId));
    }

    public IdMessageBase[] EditBlock(int blockId, int playerId, DateTime editedTimeUtc)
    {
        var block = GetActionMessage(blockId);
        var fieldGoal = GetParentMessage(block);
        // The team is recomputed from the current parent shot, so a shot moved to the other team
        // moves the block too.
        block.TeamNumber = GetOpponentTeamNumber(fieldGoal.TeamNumber);
        block.PlayerId = playerId;
        block.SetGameTime(fieldGoal);

        return Wrap(AddEditedLinkedActionMessage(block, editedTimeUtc, blockId, systemEdit: false));
    }

    // Foul

    public IdMessageBase[] AddFoul(int foulId, GameActionTimeInfoDto gameTime, TeamIdDto teamId, CourtLocationInfoDto location)
    {
        // Logged first, so that ResumeInterruptedMatch can place a resume status after it.
        var foul = CreateActionMessage(gameTime, ActionType.Foul, teamId);
        foul.SetLocation(location);
        AddActionMessage(foul, gameTime.ActualTimeUtc, foulId);
        return ResumeInterruptedMatch(foul);
    }

    public IdMessageBase[] AwardFoulWithFreeThrows(int gameActionId, int freeThrowCount, DateTime timeEditedUtc)
    {
        var foul = GetActionMessage(gameActionId);
        // Any earlier free-throw qualifier is replaced; a count of 0 leaves the foul with none.
        SetFoulAwardedFreeThrowCount(foul, freeThrowCount);

        return Wrap(AddEditedActionMessage(foul, timeEditedUtc, gameActionId, systemEdit: true));
    }

    /// <summary>
    /// The three qualifiers are removed before the check, so a count of 2 leaves only Freethrow2. A
    /// count outside 0 to 3 throws after the old qualifiers have already been removed.
    /// </summary>
    private void SetFoulAwardedFreeThrowCount(ActionMessage foul, int freeThrowCount)
    {
        foul.RemoveQualifier(ActionQualifier.Freethrow1);
        foul.RemoveQualifier(ActionQualifier.Freethrow2);
        foul.RemoveQualifier(ActionQualifier.Freethrow3);

        if (freeThrowCount != 0)
        {
            foul.AddQualifier(FreeThrowCountToFoulQualifier(freeThrowCount));
        }
    }

    public IdMessageBase[] AssignFoulType(int gameActionId, ActionSubtypeDto foulType, DateTime timeEditedUtc)
    {
        var foul = GetActionMessage(gameActionId);
        foul.SubType = foulType.ToDwhSubType();
        // Shooting is present exactly when the foul type is Free and is removed otherwise.
        foul.UpdateQualifier(ActionQualifier.Shooting, foulType == ActionSubtypeDto.Free);
        return Wrap(AddEditedActionMessage(foul, timeEditedUtc, gameActionId, systemEdit: true));
    }

    /// <summary>
    /// Linked to the foul with the fouling team and player and subtype Offensive; EditFoul finds it
    /// again through PreviousAction.
    /// </summary>
    public IdMessageBase[] RegisterOffensiveFoulTurnover(int gameActionId, int foulId, DateTime timestampUtc)
    {
        var foul = GetActionMessage(foulId);
        var turnover = CreateLinkedActionMessage(foul, ActionType.Turnover);
        turnover.TeamNumber = foul.TeamNumber;
        turnover.SubType = ActionSubtype.Offensive;
        turnover.PlayerId = foul.PlayerId;
        return Wrap(AddLinkedActionMessage(turnover, timestampUtc, gameActionId));
    }

    public IdMessageBase[] AllocateFoul(int gameActionId, int? playerId, DateTime timeEditedUtc)
    {
        var foul = GetActionMessage(gameActionId);
        // A missing player is stored as 0.
        foul.PlayerId = playerId ?? 0;
        return Wrap(AddEditedActionMessage(foul, timeEditedUtc, gameActionId, systemEdit: true));
    }

    /// <summary>
    /// Builds the complete foul in one step and places it relative to the given action; shooting
    /// sides come from that reference action when it exists.
    /// </summary>
    public IdMessageBase[] InsertFoul(GameActionRelativePositionDto position, int foulId, GameActionTimeInfoDto gameTime, CourtLocationInfoDto location, TeamIdDto teamId, int? playerId, ActionSubtypeDto foulType, int awardedFreeThrowCount)
    {
        var foul = CreateInsertedActionMessage(ActionType.Foul, gameTime, teamId, position.GameActionId);
        foul.SetLocation(location);
        foul.PlayerId = playerId ?? 0;
        foul.SubType = foulType.ToDwhSubType();
        foul.UpdateQualifier(ActionQualifier.Shooting, foulType == ActionSubtypeDto.Free);

        SetFoulAwardedFreeThrowCount(foul, awardedFreeThrowCount);

        var aux = new List<IdMessageBase>
        {
            AddInsertedActionMessage(position, foulId, foul, gameTime.ActualTimeUtc),
        };
        return Wrap([.. aux]);
    }

    public IdMessageBase[] EditFoul(int foulId, GameActionTimeInfoDto gameTime, CourtLocationInfoDto location, TeamIdDto teamId, int? playerId, ActionSubtypeDto foulType, int awardedFreeThrowCount)
    {
        var foul = GetActionMessage(foulId);
        // Clock, location, team, player, type, Shooting and free-throw qualifiers are all
        // overwritten from the arguments.
        foul.Clock = gameTime.GameTime.ToDwhGameTime();
        foul.SetLocation(location);
        foul.TeamNumber = (int)teamId;
        foul.PlayerId = playerId ?? 0;
        foul.SubType = foulType.ToDwhSubType();
        foul.UpdateQualifier(ActionQualifier.Shooting, foulType == ActionSubtypeDto.Free);

        SetFoulAwardedFreeThrowCount(foul, awardedFreeThrowCount);

        var aux = new List<IdMessageBase>
        {
            AddEditedActionMessage(foul, gameTime.ActualTimeUtc, foulId, systemEdit: false)
        };
        // Only the first turnover linked to this foul is kept in step: it takes the foul's player,
        // team and game time and is emitted after the foul.
        var turnover = gameActionMessages.FirstOrDefault(p => p.ActionType == ActionType.Turnover && p.PreviousAction == foul.Id);
        if (turnover is null)
        {
            return Wrap([.. aux]);
        }

        turnover.PlayerId = foul.PlayerId;
        turnover.SetGameTime(foul);
        turnover.TeamNumber = (int)teamId;
        aux.Add(AddEditedLinkedActionMessage(turnover, gameTime.ActualTimeUtc, GetMessageDomainId(turnover), systemEdit: false));
        return Wrap([.. aux]);
    }

    // Foul Provoked

    public IdMessageBase[] AddFoulOn(int foulOnId, int foulId, int playerId, DateTime timestampUtc)
    {
        var foul = GetActionMessage(foulId);
        var foulOn = CreateLinkedActionMessage(foul, ActionType.FoulOn);
        // The fouled player is on the other team from the one that committed the foul.
        foulOn.TeamNumber = GetOpponentTeamNumber(foul.TeamNumber);
        foulOn.PlayerId = playerId;

        return Wrap(AddLinkedActionMessage(foulOn, timestampUtc, foulOnId));
    }

    public IdMessageBase[] EditFoulOn(int foulOnId, int playerId, DateTime editedTimeUtc)
    {
        // The team is recomputed from the current foul, so a foul reassigned to the other team
        // carries its FoulOn with it.
        var foulOn = GetActionMessage(foulOnId);
        var foul = GetParentMessage(foulOn);
        foulOn.TeamNumber = GetOpponentTeamNumber(foul.TeamNumber);
        foulOn.PlayerId = playerId;
        foulOn.SetGameTime(foul);

        return Wrap(AddEditedLinkedActionMessage(foulOn, editedTimeUtc, foulOnId, systemEdit: false));
    }

    // Free Throw

    public IdMessageBase[] AddFreeThrow(
        int freeThrowId,
        GameActionTimeInfoDto gameTime,
        int sequenceLength,
        int sequenceNumber,
        TeamIdDto teamId,
        int playerId,
        bool succeeded,
        bool secondChancePoints,
        bool fastBreak,
        bool pointsFromTurnover)
    {
        // The subtype comes from the sequence position; for example, number 1 of 2 becomes
        // FirstOf2, and lengths or numbers outside range throw.
        var ft = CreateActionMessage(gameTime, ActionType.FreeThrow, teamId, succeeded);
        ft.SubType = GetFreeThrowType(sequenceNumber, sequenceLength);
        ft.PlayerId = playerId;
        if (secondChancePoints)
        {
            ft.AddQualifier(ActionQualifier.SecondChance);
        }

        if (fastBreak)
        {
            ft.AddQualifier(ActionQualifier.FastBreak);
        }

        if (pointsFromTurnover)
        {
            ft.AddQualifier(ActionQualifier.FromTurnover);
        }

        // Only made free throws count, as 1 point keyed by freeThrowId; scoring the same id twice
        // throws inside the scorer.
        if (succeeded)
        {
            GetTeamScorer((int)teamId).AddShot(freeThrowId, 1);
        }

        return Wrap(AddActionMessage(ft, gameTime.ActualTimeUtc, freeThrowId));
    }

    /// <summary>
    /// Requires SetLicenseOptions to have run. When the option is off, nothing is produced.
    /// </summary>
    public IdMessageBase[] RegisterFreeThrowAutoRebound(int gameActionId, int freeThrowId, DateTime timestampUtc)
    {
        if (!licenseOptions.ApplyAutoDeadReboundsForFreeThrows)
        {
            return NoMessages;
        }

        var freeThrow = GetActionMessage(freeThrowId);
        // The rebound has no team or player set here and is linked to the free throw.
        var rebound = CreateLinkedActionMessage(freeThrow, ActionType.Rebound);
        return Wrap(AddLinkedActionMessage(rebound, timestampUtc, gameActionId));
    }

    /// <summary>
    /// The team comes from the stored action. A made result adds 1 point under this id and a miss
    /// removes it; removing an id that is not scored does nothing.
    /// </summary>
    public IdMessageBase[] UpdateFreeThrowResult(int freeThrowId, bool succeeded, DateTime editedTimeUtc)
    {
        var freeThrow = GetActionMessage(freeThrowId);
        freeThrow.IsSuccessful = succeeded;
        var scorer = GetTeamScorer(freeThrow.TeamNumber);
        if (succeeded)
        {
            scorer.AddShot(freeThrowId, 1);
        }
        else
        {
            scorer.RemoveShot(freeThrowId);
        }
        return Wrap(AddEditedActionMessage(freeThrow, editedTimeUtc, freeThrowId, systemEdit: true));
    }

    /// <summary>
    /// Same building rules as AddFreeThrow, but the action is placed relative to another action
    /// instead of appended.
    /// </summary>
    public IdMessageBase[] InsertFreeThrow(
        GameActionRelativePositionDto position,
        int freeThrowId,
        GameActionTimeInfoDto gameTime,
        TeamIdDto teamId,
        int sequenceNumber,
        int sequenceLength,
        int playerId,
        bool succeeded,
        bool secondChancePoints,
        bool fastBreak,
        bool pointsFromTurnover)
    {
        var freeThrow = CreateInsertedActionMessage(ActionType.FreeThrow, gameTime, teamId, position.GameActionId, succeeded);
        freeThrow.PlayerId = playerId;
        freeThrow.SubType = GetFreeThrowType(sequenceNumber, sequenceLength);
        if (secondChancePoints)
        {
            freeThrow.AddQualifier(ActionQualifier.SecondChance);
        }

        if (fastBreak)
        {
            freeThrow.AddQualifier(ActionQualifier.FastBreak);
        }

        if (pointsFromTurnover)
        {
            freeThrow.AddQualifier(ActionQualifier.FromTurnover);
        }

        if (succeeded)
        {
            GetTeamScorer((int)teamId).AddShot(freeThrowId, 1);
        }

        var aux = new List<IdMessageBase>
        {
            AddInsertedActionMessage(position, freeThrowId, freeThrow, gameTime.ActualTimeUtc)
        };
        return Wrap([.. aux]);
    }

    /// <summary>
    /// Both scorers drop the id first because the team may have changed, then the new team is
    /// credited only for a made throw. Fast break is always overwritten, while null second-chance
    /// or turnover flags leave those qualifiers unchanged.
    /// </summary>
    public IdMessageBase[] EditFreeThrow(int freeThrowId, GameActionTimeInfoDto gameTime, int sequenceLength, int shotSequenceNo, TeamIdDto teamId, int playerId, bool succeeded, bool fastBreak, bool? secondChancePoints, bool? pointsFromTurnover)
    {
        var freeThrow = GetActionMessage(freeThrowId);

        scorer1.RemoveShot(freeThrowId);
        scorer2.RemoveShot(freeThrowId);
        if (succeeded)
        {
            GetTeamScorer((int)teamId).AddShot(freeThrowId, 1);
        }

        freeThrow.Clock = gameTime.GameTime.ToDwhGameTime();
        freeThrow.IsSuccessful = succeeded;
        freeThrow.TeamNumber = (int)teamId;
        freeThrow.PlayerId = playerId;
        freeThrow.SubType = GetFreeThrowType(shotSequenceNo, sequenceLength);
        freeThrow.UpdateQualifier(ActionQualifier.FastBreak, fastBreak);
        if (secondChancePoints.HasValue)
        {
            freeThrow.UpdateQualifier(ActionQualifier.SecondChance, secondChancePoints.Value);
        }

        if (pointsFromTurnover.HasValue)
        {
            freeThrow.UpdateQualifier(ActionQualifier.FromTurnover, pointsFromTurnover.Value);
        }

        return Wrap(AddEditedActionMessage(freeThrow, gameTime.ActualTimeUtc, freeThrowId, systemEdit: false));
    }

    // Jump Ball

    public void SetJumpBallPlayers(int team1PlayerId, int team2PlayerId)
    {
        // Read by the next RecoverJumpball call.
        team1JumpballPlayerId = team1PlayerId;
        team2JumpballPlayerId = team2PlayerId;
    }

    /// <summary>
    /// Starts a jump ball with no team; RecoverJumpball later links the won and lost entries to it
    /// by its domain id.
    /// </summary>
    public IdMessageBase[] AddJumpBall(int jumpBallId, GameActionTimeInfoDto gameTime)
    {
        var action = CreateActionMessage(gameTime, ActionType.JumpBall);
        action.SubType = ActionSubtype.StartPeriod;
        return Wrap(AddActionMessage(action, gameTime.ActualTimeUtc, jumpBallId));
    }

    /// <summary>
    /// Both outcomes are linked to the original jump ball with the given game time. The loser's
    /// team comes from the teams message, so both teams must exist there.
    /// </summary>
    public IdMessageBase[] RecoverJumpball(int gameActionId, GameActionTimeInfoDto gameTime, int jumpBallWonId, int jumpBallLostId, TeamIdDto winnerTeamId)
    {
        var jumpBall = GetActionMessage(gameActionId);
        var jumpBallWon = CreateLinkedActionMessage(jumpBall, ActionType.JumpBall, gameTime);
        jumpBallWon.TeamNumber = GetTeam((int)winnerTeamId).TeamNumber;
        jumpBallWon.SubType = ActionSubtype.Won;

        var jumpBallLost = CreateLinkedActionMessage(jumpBall, ActionType.JumpBall, gameTime);
        jumpBallLost.TeamNumber = GetOpponentTeamNumber((int)winnerTeamId);
        jumpBallLost.SubType = ActionSubtype.Lost;

        // Players are taken from SetJumpBallPlayers and swapped according to the winner; any other
        // winner value leaves both player ids unset.
        switch (winnerTeamId)
        {
            case TeamIdDto.Team1:
                jumpBallWon.PlayerId = team1JumpballPlayerId ?? 0;
                jumpBallLost.PlayerId = team2JumpballPlayerId ?? 0;
                break;
            case TeamIdDto.Team2:
                jumpBallWon.PlayerId = team2JumpballPlayerId ?? 0;
                jumpBallLost.PlayerId = team1JumpballPlayerId ?? 0;
                break;
        }

        // Cleared so that a later recovery without new players records 0 rather than stale ids.
        team1JumpballPlayerId = null;
        team2JumpballPlayerId = null;

        return Wrap(AddLinkedActionMessage(jumpBallWon, gameTime.ActualTimeUtc, jumpBallWonId), AddLinkedActionMessage(jumpBallLost, gameTime.ActualTimeUtc, jumpBallLostId, 2));
    }

    public IdMessageBase[] EditJumpBall(int gameActionId, int team1PlayerId, int team2PlayerId, TeamIdDto winnerTeamId, DateTime editedTimeUtc)
    {
        // Both children are found by PreviousAction plus Won or Lost subtype, and First throws if
        // either is missing. Each child is stamped with the current score before being re-sent as
        // a user edit.
        var jumpBall = gameActionMessages.GetByDomainId(gameActionId);
        var jumpBallWon = gameActionMessages.First(m => m.PreviousAction == jumpBall.Id && m.SubType == ActionSubtype.Won);
        jumpBallWon.TeamNumber = (int)winnerTeamId;
        jumpBallWon.PlayerId = winnerTeamId == TeamIdDto.Team1 ? team1PlayerId : team2PlayerId;

        SetCurrentScore(jumpBallWon);

        var jumpBallLostIndex = gameActionMessages.First(m => m.PreviousAction == jumpBall.Id && m.SubType == ActionSubtype.Lost);
        jumpBallLostIndex.TeamNumber = (int)winnerTeamId.Opponent();
        jumpBallLostIndex.PlayerId = winnerTeamId == TeamIdDto.Team1 ? team2PlayerId : team1PlayerId;

        SetCurrentScore(jumpBallLostIndex);

        return Wrap(AddEditedLinkedActionMessage(jumpBallWon, editedTimeUtc, GetMessageDomainId(jumpBallWon), systemEdit: false), AddEditedLinkedActionMessage(jumpBallLostIndex, editedTimeUtc, GetMessageDomainId(jumpBallLostIndex), systemEdit: false));
    }

    /// <summary>
    /// The reason maps to the jump-ball subtype, and the action can end an interruption.
    /// </summary>
    public IdMessageBase[] AddJumpBallSituation(int jumpBallId, ActionSubtypeDto jumpBallReason, GameActionTimeInfoDto gameTime, TeamIdDto teamId)
    {
        var action = CreateActionMessage(gameTime, ActionType.JumpBall, jumpBallReason.ToDwhSubType(), teamId);
        AddActionMessage(action, gameTime.ActualTimeUtc, jumpBallId);

        return ResumeInterruptedMatch(action);
    }

    /// <summary>
    /// Only subtype and clock change; the team set at creation stays.
    /// </summary>
    public IdMessageBase[] EditJumpBallSituation(int jumpBallId, ActionSubtypeDto jumpBallReason, GameActionTimeInfoDto gameTime)
    {
        var action = GetActionMessage(jumpBallId);
        action.SubType = jumpBallReason.ToDwhSubType();
        action.Clock = gameTime.GameTime.ToDwhGameTime();
        return Wrap(AddEditedActionMessage(action, gameTime.ActualTimeUtc, jumpBallId, systemEdit: false));
    }

    // Rebound

    public IdMessageBase[] AddRebound(int reboundId, GameActionTimeInfoDto gameTime, int shotId, TeamIdDto teamId, int? playerId)
    {
        // The subtype compares teams: a team-1 shot rebounded by team 2 is Defensive, and by team
        // 1 it is Offensive. Without a player the rebound is a team rebound with player 0.
        var shot = GetActionMessage(shotId);
        var rebound = CreateLinkedActionMessage(shot, ActionType.Rebound, gameTime);
        rebound.TeamNumber = GetTeam((int)teamId).TeamNumber;
        rebound.SubType = shot.TeamNumber == rebound.TeamNumber ? ActionSubtype.Offensive : ActionSubtype.Defensive;
        rebound.PlayerId = playerId ?? 0;

        if (!playerId.HasValue)
        {
            rebound.AddQualifier(ActionQualifier.Team);
        }

        return Wrap(AddLinkedActionMessage(rebound, gameTime.ActualTimeUtc, reboundId, 2));
    }

    public IdMessageBase[] EditRebound(int reboundId, GameActionTimeInfoDto gameTime, TeamIdDto teamId, int? playerId)
    {
        var rebound = GetActionMessage(reboundId);
        rebound.Clock = gameTime.GameTime.ToDwhGameTime();
        rebound.TeamNumber = GetTeam((int)teamId).TeamNumber;
        rebound.PlayerId = playerId ?? 0;
        // The Team qualifier stays in step with whether a player is given.
        rebound.UpdateQualifier(ActionQualifier.Team, !playerId.HasValue);
        rebound.EditedUtc = gameTime.ActualTimeUtc.ToUniversalTime();

        return Wrap(AddEditedLinkedActionMessage(rebound, gameTime.ActualTimeUtc, reboundId, systemEdit: false));
    }

    // Substitution

    public IdMessageBase[] AddSubstitution(Guid substitutionGroupId, GameActionTimeInfoDto gameTime, TeamIdDto teamId, PlayerSubstitutionDto[] playerSubstitutions)
    {
        // Creates one substitution per entry, all sharing the group id. Wrap's ToArray runs the
        // lazy Select, so each one is logged at this point in array order.
        return Wrap(playerSubstitutions.Select(ps => AddActionMessage(CreateSubstitution(substitutionGroupId, gameTime, teamId, ps), gameTime.ActualTimeUtc, ps.SubstitutionId)));
    }

    public IdMessageBase[] InsertSubstitution(
        GameActionRelativePositionDto position,
        Guid substitutionGroupId,
        GameActionTimeInfoDto gameTime,
        TeamIdDto teamId,
        PlayerSubstitutionDto[] playerSubstitutions)
    {
        // Each substitution is inserted relative to the position. For Before, the anchor becomes
        // the substitution just inserted, so the caller's position object is changed.
        var result = new IdMessageBase[playerSubstitutions.Length];
        var i = 0;

        foreach (var playerSubstitution in playerSubstitutions)
        {
            var substitution = CreateSubstitution(substitutionGroupId, gameTime, teamId, playerSubstitution);
            result[i++] = AddInsertedActionMessage(position, playerSubstitution.SubstitutionId, substitution, gameTime.ActualTimeUtc);

            if (position.Order == RelativeOrderDto.Before)
            {
                position.GameActionId = playerSubstitution.SubstitutionId;
            }
        }

        return Wrap(result);
    }

    /// <summary>
    /// Handles the group in a fixed order: modify, delete, then add. The group's last substitution
    /// and the action after it are looked up before any deletion, so deletions cannot change where
    /// the additions are placed.
    /// </summary>
    public IdMessageBase[] EditSubstitutionGroup(
        Guid substitutionGroupId,
        TeamIdDto teamId,
        GameActionTimeInfoDto gameTime,
        PlayerSubstitutionDto[] modifiedSubstitutions,
        PlayerSubstitutionDto[] addedSubstitutions,
        int[] deletedSubstitutionIds)
    {
        ActionMessage addedSubstitutionBeforeStatusMessage = null;
        ActionMessage statusMessageAfterSubstitutions = null;
        if (addedSubstitutions != null && addedSubstitutions.Length > 0)
        {
            addedSubstitutionBeforeStatusMessage = gameActionMessages.Last(item => item.ActionType == ActionType.Substitution && item.SubstitutionGroupId == substitutionGroupId);
            statusMessageAfterSubstitutions = gameActionMessages.GetNextAction(addedSubstitutionBeforeStatusMessage.Id);
        }

        var aux = new List<IdMessageBase>();

        if (modifiedSubstitutions != null)
        {
            foreach (var substitution in modifiedSubstitutions)
            {
                // Each modified entry takes the new player and the group's new game time and is
                // re-sent as a user edit.
                var martchComplementarysubstitution = GetActionMessage(substitution.SubstitutionId);
                martchComplementarysubstitution.PlayerId = substitution.PlayerId;
                martchComplementarysubstitution.SetGameTime(gameTime);
                aux.Add(AddEditedActionMessage(martchComplementarysubstitution, gameTime.ActualTimeUtc, substitution.SubstitutionId, systemEdit: false));
            }
        }

        if (deletedSubstitutionIds != null)
        {
            foreach (var gameActionId in deletedSubstitutionIds)
            {
                // Deletions go through RemoveAction, so their messages, and any follow-ups it
                // produces, appear in the result.
                var result = RemoveAction(gameActionId, gameTime.ActualTimeUtc);
                aux.AddRange(result);
            }
        }

        if (addedSubstitutions != null && addedSubstitutions.Length > 0)
        {
            // When another action follows the group, new substitutions are inserted Before the
            // group's last substitution as found earlier, with the current UTC time as the insert
            // time.
            if (statusMessageAfterSubstitutions != null)
            {
                var position = new GameActionRelativePositionDto
                {
                    GameActionId = gameActionMessages.GetDomainId(addedSubstitutionBeforeStatusMessage),
                    Order = RelativeOrderDto.Before
                };

                foreach (var ps in addedSubstitutions)
                {
                    var substitution = CreateSubstitution(substitutionGroupId, gameTime, teamId, ps);
                    aux.Add(AddInsertedActionMessage(position, ps.SubstitutionId, substitution, DateTime.UtcNow));
                }
            }
            else
            {
                // When the group ends the log, new substitutions are appended and marked as
                // inserted at the event time.
                foreach (var ps in addedSubstitutions)
                {
                    var substitution = CreateSubstitution(substitutionGroupId, gameTime, teamId, ps);
                    substitution.InsertedUtc = gameTime.ActualTimeUtc.ToUniversalTime();

                    aux.Add(AddActionMessage(substitution, gameTime.ActualTimeUtc, ps.SubstitutionId));
                }
            }
        }

        return Wrap(aux);
    }

    private ActionMessage CreateSubstitution(Guid substitutionGroupId, GameActionTimeInfoDto gameTime, TeamIdDto teamId, PlayerSubstitutionDto playerSubstitution)
    {
        var substitution = CreateActionMessage(gameTime, ActionType.Substitution, teamId);
        // Type In gives subtype In, and any other type gives Out.
        substitution.SubType = playerSubstitution.Type == SubstitutionTypeDto.In ? ActionSubtype.In : ActionSubtype.Out;
        substitution.PlayerId = playerSubstitution.PlayerId;
        substitution.SubstitutionGroupId = substitutionGroupId;

        return substitution;
    }

    // Field Goal

    public IdMessageBase[] AddFieldGoal(int shotId, GameActionTimeInfoDto gameTime, CourtLocationInfoDto location, TeamIdDto teamId, bool succeeded, bool secondChancePoints, bool pointsFromTurnover)
    {
        // Only TwoPointer makes a two-point shot; every other points value becomes ThreePoints,
        // and a made shot credits 2 or 3 points under shotId.
        var actionType = location.Points == ScoringPointsDto.TwoPointer ? ActionType.TwoPoints : ActionType.ThreePoints;
        var shot = CreateActionMessage(gameTime, actionType, teamId, succeeded);

        shot.SetLocation(location);
        if (secondChancePoints)
        {
            shot.AddQualifier(ActionQualifier.SecondChance);
        }

        if (pointsFromTurnover)
        {
            shot.AddQualifier(ActionQualifier.FromTurnover);
        }

        // Runs after success is set, since the paint qualifier depends on it.
        ProcessPointsInPaint(shot, location);

        if (succeeded)
        {
            GetTeamScorer((int)teamId).AddShot(shotId, actionType == ActionType.TwoPoints ? 2 : 3);
        }

        AddActionMessage(shot, gameTime.ActualTimeUtc, shotId);
        // Logged first, then ResumeInterruptedMatch may append a resume status.
        return ResumeInterruptedMatch(shot);
    }

    public IdMessageBase[] AllocateFieldGoal(int gameActionId, int playerId, DateTime editedTimeUtc)
    {
        var fg = GetActionMessage(gameActionId);
        fg.PlayerId = playerId;
        // Only the player changes; this is marked as a system edit.
        return Wrap(AddEditedActionMessage(fg, editedTimeUtc, gameActionId, systemEdit: true));
    }

    public IdMessageBase[] AssignFieldGoalShotType(int gameActionId, ShotTypeDto shotType, bool isFastBreak, DateTime editedTimeUtc)
    {
        var fg = GetActionMessage(gameActionId);
        fg.SubType = shotType.ToDwhSubType();
        // Fast break is set or cleared to match the argument.
        fg.UpdateQualifier(ActionQualifier.FastBreak, isFastBreak);
        return Wrap(AddEditedActionMessage(fg, editedTimeUtc, gameActionId, systemEdit: true));
    }

    /// <summary>
    /// Builds the complete shot in one step, including points in the scorer, and places it relative
    /// to another action.
    /// </summary>
    public IdMessageBase[] InsertFieldGoal(GameActionRelativePositionDto position, int shotId, GameActionTimeInfoDto gameTime, CourtLocationInfoDto location, TeamIdDto teamId, int playerId,
        bool succeeded, ShotTypeDto shotType, bool secondChancePoints, bool isFastBreak, bool pointsFromTurnover)
    {
        var actionType = location.Points == ScoringPointsDto.TwoPointer ? ActionType.TwoPoints : ActionType.ThreePoints;
        var fg = CreateInsertedActionMessage(actionType, gameTime, teamId, position.GameActionId, succeeded);

        fg.SetLocation(location);
        fg.PlayerId = playerId;
        fg.SubType = shotType.ToDwhSubType();
        if (secondChancePoints)
        {
            fg.AddQualifier(ActionQualifier.SecondChance);
        }

        if (isFastBreak)
        {
            fg.AddQualifier(ActionQualifier.FastBreak);
        }

        if (pointsFromTurnover)
        {
            fg.AddQualifier(ActionQualifier.FromTurnover);
        }

        ProcessPointsInPaint(fg, location);

        if (succeeded)
        {
            GetTeamScorer((int)teamId).AddShot(shotId, actionType == ActionType.TwoPoints ? 2 : 3);
        }

        return Wrap(AddInsertedActionMessage(position, shotId, fg, gameTime.ActualTimeUtc));
    }

    /// <summary>
    /// The shot type can switch between two and three points when the location changes. The id is
    /// removed from both scorers first, so a team change or a miss leaves no stale points.
    /// </summary>
    public IdMessageBase[] EditFieldGoal(int shotId, GameActionTimeInfoDto gameTime, CourtLocationInfoDto location, TeamIdDto teamId, int playerId, bool succeeded, ShotTypeDto shotType, bool isFastBreak,
        bool? secondChancePoints, bool? pointsFromTurnover)
    {
        var actionType = location.Points == ScoringPointsDto.TwoPointer ? ActionType.TwoPoints : ActionType.ThreePoints;
        var shot = GetActionMessage(shotId);

        scorer1.RemoveShot(shotId);
        scorer2.RemoveShot(shotId);
        if (succeeded)
        {
            GetTeamScorer((int)teamId).AddShot(shotId, actionType == ActionType.TwoPoints ? 2 : 3);
        }

        shot.Clock = gameTime.GameTime.ToDwhGameTime();
        shot.SetLocation(location);
        shot.IsSuccessful = succeeded;
        shot.ActionType = actionType;
        shot.TeamNumber = (int)teamId;
        shot.PlayerId = playerId;
        shot.SubType = shotType.ToDwhSubType();
        shot.UpdateQualifier(ActionQualifier.FastBreak, isFastBreak);
        if (secondChancePoints.HasValue)
        {
            shot.UpdateQualifier(ActionQualifier.SecondChance, secondChancePoints.Value);
        }

        if (pointsFromTurnover.HasValue)
        {
            shot.UpdateQualifier(ActionQualifier.FromTurnover, pointsFromTurnover.Value);
        }

        // Runs after IsSuccessful and ActionType are updated, since it reads both.
        ProcessPointsInPaint(shot, location);

        return Wrap(AddEditedActionMessage(shot, gameTime.ActualTimeUtc, shotId, systemEdit: false));
    }

    /// <summary>
    /// Sets PointsInThePaint only for a made two-pointer in either paint area; for example, a made
    /// 2 in InThePaintLeft sets it, while a made 3 or a miss there clears it.
    /// </summary>
    private static void ProcessPointsInPaint(ActionMessage shot, CourtLocationInfoDto location)
    {
        var pointsInPaint = shot.ActionType == ActionType.TwoPoints && shot.IsSuccessful &&
                            (location.Area == CourtAreaDto.InThePaintRight || location.Area == CourtAreaDto.InThePaintLeft);

        shot.UpdateQualifier(ActionQualifier.PointsInThePaint, pointsInPaint);
    }

    // Timeout

    public IdMessageBase[] AddTimeout(int timeoutId, GameActionTimeInfoDto gameTime, ActionSubtypeDto timeoutType, TeamIdDto teamId)
    {
        // Only the subtype is set here; blood-rule and call-review qualifiers are added by
        // InsertTimeout and EditTimeout.
        var action = CreateActionMessage(gameTime, ActionType.TimeOut, teamId);

        action.SubType = timeoutType.ToDwhSubType();

        return Wrap(AddActionMessage(action, gameTime.ActualTimeUtc, timeoutId));
    }

    public IdMessageBase[] InsertTimeout(
        GameActionRelativePositionDto position,
        int timeoutId,
        GameActionTimeInfoDto gameTime,
        ActionSubtypeDto timeoutType,
        TeamIdDto teamId,
        bool isBloodRule,
        bool isCallReview)
    {
        var action = CreateInsertedActionMessage(ActionType.TimeOut, gameTime, teamId, position.GameActionId);

        action.SubType = timeoutType.ToDwhSubType();

        if (isBloodRule)
        {
            action.AddQualifier(ActionQualifier.BloodRule);
        }

        if (isCallReview)
        {
            action.AddQualifier(ActionQualifier.CallReview);
        }

        return Wrap(AddInsertedActionMessage(position, timeoutId, action, gameTime.ActualTimeUtc));
    }

    public IdMessageBase[] EditTimeout(int timeoutId, GameActionTimeInfoDto gameTime, ActionSubtypeDto timeoutType, TeamIdDto teamId, bool isBloodRule, bool isCallReview)
    {
        var action = GetActionMessage(timeoutId);

        action.Clock = gameTime.GameTime.ToDwhGameTime();
        action.TeamNumber = (int)teamId;
        action.SubType = timeoutType.ToDwhSubType();

        // Both qualifiers are set or cleared to match the arguments.
        action.UpdateQualifier(ActionQualifier.BloodRule, isBloodRule);
        action.UpdateQualifier(ActionQualifier.CallReview, isCallReview);

        return Wrap(AddEditedActionMessage(action, gameTime.ActualTimeUtc, timeoutId, systemEdit: false));
    }

    // Turnover

    public IdMessageBase[] AddTurnover(int turnoverId, GameActionTimeInfoDto gameTime, CourtLocationInfoDto location, TeamIdDto teamId)
    {
        // Logged first so that a following resume status, if any, comes after it.
        var turnover = CreateActionMessage(gameTime, ActionType.Turnover, teamId);
        turnover.SetLocation(location);
        AddActionMessage(turnover, gameTime.ActualTimeUtc, turnoverId);
        return ResumeInterruptedMatch(turnover);
    }

    public IdMessageBase[] AllocateTurnover(int gameActionId, int? playerId, DateTime editedTimeActual)
    {
        var to = GetActionMessage(gameActionId);
        // A missing player is stored as 0.
        to.PlayerId = playerId ?? 0;
        return Wrap(AddEditedActionMessage(to, editedTimeActual, gameActionId, systemEdit: true));
    }

    public IdMessageBase[] AssignTurnoverType(int gameActionId, ActionSubtypeDto turnoverType, DateTime editedTimeActual)
    {
        var to = GetActionMessage(gameActionId);
        to.SubType = turnoverType.ToDwhSubType();
        return Wrap(AddEditedActionMessage(to, editedTimeActual, gameActionId, systemEdit: true));
    }

    /// <summary>
    /// Builds the full turnover and places it relative to another action.
    /// </summary>
    public IdMessageBase[] InsertTurnover(GameActionRelativePositionDto position, int turnoverId, GameActionTimeInfoDto gameTime, CourtLocationInfoDto location, TeamIdDto teamId, int? playerId, ActionSubtypeDto turnoverType)
    {
        var turnover = CreateInsertedActionMessage(ActionType.Turnover, gameTime, teamId, position.GameActionId);
        turnover.SetLocation(location);
        turnover.PlayerId = playerId ?? 0;
        turnover.SubType = turnoverType.ToDwhSubType();
        return Wrap(AddInsertedActionMessage(position, turnoverId, turnover, gameTime.ActualTimeUtc));
    }

    public IdMessageBase[] EditTurnover(int turnoverId, GameActionTimeInfoDto gameTime, CourtLocationInfoDto location, TeamIdDto teamId, int? playerId, ActionSubtypeDto turnoverType)
    {
        var to = GetActionMessage(turnoverId);
        to.Clock = gameTime.GameTime.ToDwhGameTime();
        to.SetLocation(location);
        to.TeamNumber = (int)teamId;
        to.PlayerId = playerId ?? 0;
        to.SubType = turnoverType.ToDwhSubType();
        return Wrap(AddEditedActionMessage(to, gameTime.ActualTimeUtc, turnoverId, systemEdit: false));
    }

    // Steal

    public IdMessageBase[] AddSteal(int stealId, int turnoverId, int? playerId, DateTime timestampUtc)
    {
        // The steal belongs to the turnover's opponent; without a player it is stored with player
        // 0.
        var turnover = GetActionMessage(turnoverId);
        var steal = CreateLinkedActionMessage(turnover, ActionType.Steal);
        steal.TeamNumber = GetOpponentTeamNumber(turnover.TeamNumber);
        steal.PlayerId = playerId ?? 0;
        return Wrap(AddLinkedActionMessage(steal, timestampUtc, stealId));
    }

    /// <summary>
    /// Team and game time are taken again from the parent turnover so that they follow any edits
    /// made to it.
    /// </summary>
    public IdMessageBase[] EditSteal(int stealId, int playerId, DateTime editedTimeUtc)
    {
        var steal = GetActionMessage(stealId);
        var turnover = GetParentMessage(steal);
        steal.TeamNumber = GetOpponentTeamNumber(turnover.TeamNumber);
        steal.PlayerId = playerId;
        steal.SetGameTime(turnover);

        return Wrap(AddEditedLinkedActionMessage(steal, editedTimeUtc, stealId, systemEdit: false));
    }

    // Generic

    public IdMessageBase[] RemoveAction(int gameActionId, DateTime deletedTimeUtc)
    {
        // An unknown id is logged and produces nothing. Otherwise the action leaves the log, shot
        // points are withdrawn, and the deletion message carries the score after that withdrawal.
        var action = GetActionMessage(gameActionId);
        if (action == null)
        {
            Logger.Error("Trying to remove game action which is not being registered/logged. Action ID: {0}", gameActionId);
            return NoMessages;
        }

        gameActionMessages.Remove(action.Id);

        action.DeletedUtc = deletedTimeUtc.ToUniversalTime();

        //^If the deleted Action was a FG or FT we remove the corresponding points from the MP
        if (action.ActionType.In(ActionType.TwoPoints, ActionType.ThreePoints, ActionType.FreeThrow))
        {
            GetTeamScorer(action.TeamNumber).RemoveShot(gameActionId);
        }

        // Stamped after RemoveShot, so deleting a made two-pointer from 50 sends 48.
        SetCurrentScore(action);
        action.CreatedAt = deletedTimeUtc;
        AddSequenceMessage(action);

        switch (action.ActionType)
        {
            // Deleting a block also removes Blocked from the parent shot; if the qualifier was
            // present, the shot is re-sent as a system edit after the deletion message.
            case ActionType.Block:
            {
                var fieldGoal = GetParentMessage(action);
                if (fieldGoal.RemoveQualifier(ActionQualifier.Blocked))
                {
                    SetMessageEdited(fieldGoal, deletedTimeUtc, systemEdit: true);
                    return Wrap(action, AddActionMessage(fieldGoal, deletedTimeUtc, GetMessageDomainId(fieldGoal)));
                }
                break;
            }
        }

        return Wrap(action);
    }

    public IdMessageBase[] UpdateGameActionTime(int gameActionId, TimeSpan gameClockTime, DateTime timeEditedUtc)
    {
        // Only the clock changes; the current score is stamped again by the edit helper.
        var action = GetActionMessage(gameActionId);
        action.Clock = gameClockTime.ToDwhGameTime();

        return Wrap(AddEditedActionMessage(action, timeEditedUtc, gameActionId, systemEdit: false));
    }

    /// <summary>
    /// Location changes apply to any action. For field goals, the new location can switch between
    /// two and three points.
    /// </summary>
    public IdMessageBase[] UpdateLocation(DateTime timeStampUtc, int gameActionId, CourtLocationInfoDto location)
    {
        var action = GetActionMessage(gameActionId);
        action.SetLocation(location);

        if (action.ActionType.In(ActionType.TwoPoints, ActionType.ThreePoints))
        {
            var newType = location.Points == ScoringPointsDto.TwoPointer ? ActionType.TwoPoints : ActionType.ThreePoints;
            if (newType != action.ActionType)
            {
                action.ActionType = newType;
                // Only a made shot changes the score: moving made shot 40 beyond the arc replaces
                // 2 with 3, adding 1 to the team total.
                if (action.IsSuccessful)
                {
                    var scorer = GetTeamScorer(action.TeamNumber);
                    scorer.RemoveShot(gameActionId);
                    scorer.AddShot(gameActionId, newType == ActionType.TwoPoints ? 2 : 3);
                }
            }

            // Recomputed for every field goal because the area or the type may have changed.
            ProcessPointsInPaint(action, location);
        }

        return Wrap(AddEditedActionMessage(action, timeStampUtc, gameActionId, systemEdit: false));
    }

    public void SetGeneralInfo(GeneralGameDetailsUpdatedEventDto @event)
    {
        gameInfo = @event.GameDetails;
    }

    /// <summary>
    /// Until a match-complete message id exists, everything passes. Afterwards messages with a
    /// higher id are held back; for example, with 900, message 901 is dropped. The filter is lazy.
    /// </summary>
    public IEnumerable<IdMessageBase> FilterMessagesAllowedToBeStreamed(IEnumerable<IdMessageBase> inMessages)
    {
        if (!MatchCompleteMessageId.HasValue)
        {
            return inMessages;
        }

        var matchCompleteMessageId = MatchCompleteMessageId.Value;
        return inMessages.Where(m => m.MessageId <= matchCompleteMessageId);
    }

    #endregion

    /// <summary>
    /// Each event is moved after the target in the order given, and everything MoveAfter reports as
    /// changed is stamped as a system edit at the current UTC time and re-sequenced.
    /// </summary>
    public IdMessageBase[] MoveGameEvents(int eventTargetEventIdToInsertAfter, int[] eventGameEventIds)
    {
        List<ActionMessage> changed = [];
        foreach (var eventGameEventId in eventGameEventIds)
        {
            var gameActionMessage = gameActionMessages.GetByDomainId(eventGameEventId);
            changed.AddRange(gameActionMessages.MoveAfter(gameActionMessage, eventTargetEventIdToInsertAfter));
        }

        foreach (var actionMessage in changed)
        {
            SetMessageEdited(actionMessage, DateTime.UtcNow, systemEdit: true);
            AddSequenceMessage(actionMessage);
        }

        return Wrap(changed);
    }

    /// <summary>
    /// Returns the same array it was given, so callers pass single messages without building a
    /// list.
    /// </summary>
    private static IdMessageBase[] Wrap(params IdMessageBase[] messages)
    {
        return messages;
    }

    /// <summary>
    /// Materialises the sequence, which also runs any lazy Select such as the one in
    /// AddSubstitution.
    /// </summary>
    private static IdMessageBase[] Wrap(IEnumerable<IdMessageBase> messages)
    {
        return messages.ToArray();
    }

    private int GetMessageDomainId(ActionMessage message)
    {
        return gameActionMessages.GetDomainId(message);
    }

    /// <summary>
    /// The opponent is the first team that is not the same object as the given team; if either
    /// lookup fails, First throws InvalidOperationException.
    /// </summary>
    private Team GetOpponentTeam(int teamNumber)
    {
        var teams = teamsMessage.Teams;
        var team = teams.First(t => t.TeamNumber == teamNumber);
        return teams.First(t => !ReferenceEquals(t, team));
    }

    private int GetOpponentTeamNumber(int teamNumber)
    {
        return GetOpponentTeam(teamNumber).TeamNumber;
    }

    /// <summary>
    /// Scores are taken at stamping time, so an edited old action carries the current totals, not
    /// those at the moment the action happened.
    /// </summary>
    private void SetCurrentScore(ActionMessage actionMessage)
    {
        actionMessage.Score1 = scorer1.CurrentScore.ToString();
        actionMessage.Score2 = scorer2.CurrentScore.ToString();
    }

    private ActionMessage GetActionMessage(int gameActionDomainId)
    {
        return gameActionMessages.GetByDomainId(gameActionDomainId);
    }

    private ActionMessage GetParentMessage(ActionMessage actionMessage)
    {
        return gameActionMessages.Get(actionMessage.PreviousAction);
    }

    /// <summary>
    /// Creates the teams message and the team on first use, so any number passed here becomes a
    /// team entry.
    /// </summary>
    private Team GetTeam(int teamNo)
    {
        teamsMessage ??= new SetupTeamsMessage { Teams = [] };

        var team = teamsMessage.Teams.FirstOrDefault(t => t.TeamNumber == teamNo);

        if (team == null)
        {
            team = new Team {TeamNumber = teamNo};
            teamsMessage.Teams.Add(team);
        }

        return team;
    }

    private Team GetTeam(TeamIdDto teamId)
    {
        return GetTeam((int)teamId);
    }

    /// <summary>
    /// Edit time is normalised to UTC and the current score is stamped on the message.
    /// </summary>
    private void SetMessageEdited(ActionMessage actionMessage, DateTime timeEditedUtc, bool systemEdit)
    {
        actionMessage.EditedUtc = timeEditedUtc.ToUniversalTime();
        actionMessage.IsSystemEdit = systemEdit;
        SetCurrentScore(actionMessage);
    }

    private void SetMessageInserted(ActionMessage actionMessage, DateTime timeInserted)
    {
        actionMessage.InsertedUtc = timeInserted.ToUniversalTime();
        SetCurrentScore(actionMessage);
    }

    /// <summary>
    /// Every outgoing message funnels through here into the sequence log.
    /// </summary>
    private IdMessageBase AddSequenceMessage(IdMessageBase message)
    {
        sequenceLog.RegisterMessage(message);
        return message;
    }

    /// <summary>
    /// The score is stamped before the message is registered in the sequence log; the action log
    /// then stores it under the optional domain id, and edit marks a replacement of an existing
    /// entry.
    /// </summary>
    private ActionMessage AddActionMessage(ActionMessage actionMessage, DateTime timestampUtc, int? gameActionId = null, bool edit = false)
    {
        SetCurrentScore(actionMessage);
        AddSequenceMessage(actionMessage);
        actionMessage.CreatedAt = timestampUtc;
        return gameActionMessages.Add(actionMessage, gameActionId, edit);
    }

    /// <summary>
    /// Same as AddActionMessage but stored through AddLinked, which receives the order-number
    /// offset.
    /// </summary>
    private ActionMessage AddLinkedActionMessage(ActionMessage actionMessage, DateTime timestampUtc, int gameActionId, int orderNumberOffset = 1)
    {
        SetCurrentScore(actionMessage);
        AddSequenceMessage(actionMessage);
        actionMessage.CreatedAt = timestampUtc;
        return gameActionMessages.AddLinked(actionMessage, gameActionId, orderNumberOffset);
    }

    /// <summary>
    /// Marks the insert time and stamps the score, then places the action relative to the anchor in
    /// the log.
    /// </summary>
    private IdMessageBase AddInsertedActionMessage(GameActionRelativePositionDto position, int gameActionId, ActionMessage actionMessage, DateTime timeInsertedUtc)
    {
        SetMessageInserted(actionMessage, timeInsertedUtc);
        AddSequenceMessage(actionMessage);
        actionMessage.CreatedAt = timeInsertedUtc;
        return gameActionMessages.Insert(actionMessage, gameActionId, position.GameActionId, position.Order);
    }

    /// <summary>
    /// Stamps the edit, then stores the message again under its original domain id as an edit.
    /// </summary>
    private IdMessageBase AddEditedActionMessage(ActionMessage actionMessage, DateTime timeEditedUtc, int originalDomainActionId, bool systemEdit)
    {
        SetMessageEdited(actionMessage, timeEditedUtc, systemEdit);

        return AddActionMessage(actionMessage, timeEditedUtc, originalDomainActionId, edit: true);
    }

    /// <summary>
    /// The linked form of an edit; the log resolves the entry through EditLinked.
    /// </summary>
    private IdMessageBase AddEditedLinkedActionMessage(ActionMessage actionMessage, DateTime timeEditedUtc, int gameActionId, bool systemEdit)
    {
        SetMessageEdited(actionMessage, timeEditedUtc, systemEdit);
        AddSequenceMessage(actionMessage);
        actionMessage.CreatedAt = timeEditedUtc;
        return gameActionMessages.EditLinked(actionMessage, gameActionId);
    }

    /// <summary>
    /// A period starts with the clock at the period's full length, which requires currentPeriod to
    /// be set.
    /// </summary>
    private GameActionTimeInfoDto GetPeriodStartTime(DateTime timeStampUtc)
    {
        return new GameActionTimeInfoDto {Period = currentPeriod, GameTime = currentPeriod.Length, ActualTimeUtc = timeStampUtc};
    }

    private GameActionTimeInfoDto GetInGameTime(ClockStateDto clockStateDto)
    {
        return GetInGameTime(clockStateDto.TimeStampUtc, clockStateDto.RemainingTime);
    }

    private GameActionTimeInfoDto GetInGameTime(DateTime timeStampUtc, TimeSpan gameClockTime)
    {
        return new GameActionTimeInfoDto {Period = currentPeriod, ActualTimeUtc = timeStampUtc, GameTime = gameClockTime};
    }

    /// <summary>
    /// A period ends with the clock at zero.
    /// </summary>
    private GameActionTimeInfoDto GetPeriodEndTime(DateTime timeStampUtc)
    {
        return new GameActionTimeInfoDto {Period = currentPeriod, GameTime = TimeSpan.Zero, ActualTimeUtc = timeStampUtc};
    }

    private ActionMessage CreateActionMessage(GameActionTimeInfoDto gameTime, ActionType actionType)
    {
        return CreateActionMessage(gameTime, actionType, ActionSubtype.None, TeamIdDto.None);
    }

    private ActionMessage CreateActionMessage(GameActionTimeInfoDto gameTime, ActionType actionType, TeamIdDto teamId, bool succeeded = true)
    {
        return CreateActionMessage(gameTime, actionType, ActionSubtype.None, teamId, succeeded);
    }

    private ActionMessage CreateActionMessage(GameActionTimeInfoDto gameTime, ActionType actionType, ActionSubtype subType, TeamIdDto teamId = TeamIdDto.None, bool succeeded = true)
    {
        var stq = CreateActionMessage(actionType, subType, teamId, succeeded);
        stq.SetGameTime(gameTime);
        return stq;
    }

    /// <summary>
    /// Every new action gets a zero shot clock, the current shooting sides, and a team only when
    /// one is given.
    /// </summary>
    private ActionMessage CreateActionMessage(ActionType actionType, ActionSubtype subType = ActionSubtype.None, TeamIdDto teamId = TeamIdDto.None, bool succeeded = true)
    {
        var result = new ActionMessage
        {
            ActionType = actionType,
            SubType = subType,
            ShotClock = TimeSpan.Zero.ToDwhGameTime(),
            IsSuccessful = succeeded,
        };
        result.SetShootingSides(team1ShootingSide, team2ShootingSide);

        if (teamId != TeamIdDto.None)
        {
            result.TeamNumber = (int)teamId;
        }

        return result;
    }

    /// <summary>
    /// Shooting sides come from the reference action when it exists, so an inserted action matches
    /// its neighbours; otherwise the current sides remain.
    /// </summary>
    private ActionMessage CreateInsertedActionMessage(ActionType actionType, GameActionTimeInfoDto gameTime, TeamIdDto teamId, int realtiveToActionId, bool succeeded = true)
    {
        var result = CreateActionMessage(gameTime, actionType, ActionSubtype.None, teamId, succeeded);

        var relativeAction = GetActionMessage(realtiveToActionId);
        if (relativeAction != null)
        {
            result.SetShootingSides(relativeAction.Team1ShootingSide, relativeAction.Team2ShootingSide);
        }

        if (teamId != TeamIdDto.None)
        {
            result.TeamNumber = (int)teamId;
        }

        return result;
    }

    /// <summary>
    /// Copies period, clocks and actual time from the parent. When the parent was inserted, the
    /// child takes the same insert time.
    /// </summary>
    private ActionMessage CreateLinkedActionMessage(ActionMessage parent, ActionType actionType, int orderNumberShift = 1)
    {
        var result = new ActionMessage
        {
            ActionType = actionType,
            PreviousAction = parent.Id,
            PeriodType = parent.PeriodType,
            Period = parent.Period,
            TimeActualUtc = parent.TimeActualUtc,
            ShotClock = parent.ShotClock,
            Clock = parent.Clock,
            IsSuccessful = true,
            OrderNumber = parent.OrderNumber + orderNumberShift,
        };

        result.SetShootingSides(team1ShootingSide, team2ShootingSide);

        if (parent.WasInserted)
        {
            result.InsertedUtc = parent.InsertedUtc;
        }

        return result;
    }

    /// <summary>
    /// Takes the game time from the argument instead of the parent, resets the shot clock, and does
    /// not copy the insert time.
    /// </summary>
    private ActionMessage CreateLinkedActionMessage(ActionMessage parent, ActionType actionType, GameActionTimeInfoDto gameTime, int orderNumberShift = 1)
    {
        var result = new ActionMessage
        {
            ActionType = actionType,
            PreviousAction = parent.Id,
            ShotClock = TimeSpan.Zero.ToDwhGameTime(),
            IsSuccessful = true,
            OrderNumber = parent.OrderNumber + orderNumberShift,
        };

        result.SetShootingSides(team1ShootingSide, team2ShootingSide);

        result.SetGameTime(gameTime);
        return result;
    }

    /// <summary>
    /// Any count other than 1, 2 or 3 throws ArgumentOutOfRangeException.
    /// </summary>
    private static ActionQualifier FreeThrowCountToFoulQualifier(int freeThrowCount)
    {
        switch (freeThrowCount)
        {
            case 1: return ActionQualifier.Freethrow1;
            case 2: return ActionQualifier.Freethrow2;
            case 3: return ActionQualifier.Freethrow3;
            default: throw new ArgumentOutOfRangeException(nameof(freeThrowCount));
        }
    }

    /// <summary>
    /// Length must be 1 to 3 and number 1 to length; for example, (2, 2) gives SecondOf2, while (3,
    /// 2) is rejected.
    /// </summary>
    private static ActionSubtype GetFreeThrowType(int sequenceNumber, int sequenceLength)
    {
        Guard.ArgumentWithinRange(sequenceLength, 1, 3, nameof(sequenceLength));
        Guard.ArgumentWithinRange(sequenceNumber, 1, sequenceLength, nameof(sequenceNumber));

        return FreeThrowTypeIndex[sequenceLength - 1][sequenceNumber - 1];
    }

    /// <summary>
    /// Points per scoring action are keyed by game-action id, and the total is the sum of all
    /// entries, so removing one id subtracts exactly that shot.
    /// </summary>
    private class Scorer
    {
        private readonly Dictionary<int, int> scoredPoints = [];

        public int CurrentScore { get; private set; }

        public void Reset()
        {
            scoredPoints.Clear();
            CurrentScore = 0;
        }

        public void AddShot(int gameActionId, int points)
        {
            // Dictionary.Add throws for an id that is already scored, so the edit paths remove an
            // id before adding it again.
            scoredPoints.Add(gameActionId, points);
            Recalculate();
        }

        public void RemoveShot(int gameActionId)
        {
            // Removing an id that is not present does nothing, which lets edits call this on both
            // scorers.
            if (scoredPoints.Remove(gameActionId))
            {
                Recalculate();
            }
        }

        private void Recalculate()
        {
            CurrentScore = scoredPoints.Values.Sum();
        }
    }

    /// <summary>
    /// Immutable snapshot of the game clock at one instant, from which the remaining time at a
    /// later instant is derived.
    /// </summary>
    private class ClockState
    {
        public DateTime TimeStamp { get; }
        public TimeSpan RemainingTime { get; }
        public bool IsRunning { get; }

        private ClockState(DateTime clockTimeStamp, TimeSpan clockRemainingTime, bool clockIsRunning)
        {
            TimeStamp = clockTimeStamp;
            RemainingTime = clockRemainingTime;
            IsRunning = clockIsRunning;
        }

        public static ClockState FromDto(ClockStateDto dto)
        {
            return new ClockState(dto.TimeStampUtc, dto.RemainingTime, dto.IsRunning);
        }

        public static ClockState FromGameActionTimeInfo(GameActionTimeInfoDto actionTime, bool isRunning)
        {
            return new ClockState(actionTime.ActualTimeUtc, actionTime.GameTime, isRunning);
        }

        /// <summary>
        /// A stopped clock returns its stored value. A running clock subtracts the time elapsed
        /// since the snapshot and stops at zero: 0:10 remaining and 15 seconds later gives 0:00.
        /// </summary>
        public TimeSpan GetRemainingTimeAt(DateTime actualTimeUtc)
        {
            if (!IsRunning)
            {
                return RemainingTime;
            }

            var deltaLapsedTime = actualTimeUtc - TimeStamp;
            var deltaRemaining = RemainingTime - deltaLapsedTime;

            return deltaRemaining >= TimeSpan.Zero ? deltaRemaining : TimeSpan.Zero;
        }
    }
}

/*
 * Builds the live-stream message state for one basketball match from incoming match events: setup
 * rules, teams, officials, period and clock changes, and game actions with their edits, inserts,
 * moves and removals. Each public handler updates in-memory state and returns the messages it
 * produced. That state covers the setup messages, an ordered action log, two per-team scorers, the
 * current period and a clock snapshot. Each produced message is also registered in a sequence log
 * so it can be replayed from a sequence id. Action messages carry both teams' running scores,
 * stamped when they are added, edited, inserted or removed, so scorer changes are made before the
 * message is added. SetupPeriod must run before any handler that derives game time, because those
 * helpers read the current period. Clear and StartRebootstrapping return the instance to an empty
 * NotStarted match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Clock;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Substitutions;
using QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.Extensions;
using QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.LiveStream.DataContracts;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataWarehouse.LiveStream.DataContracts;
using QuadeTra.LiveStats.Utils.Extensions;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.PeriodControl;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Flagging;
using QuadeTra.Logging;
using UnitsConverter = QuadeTra.LiveStats.Basketball.Aggregators.Common.UnitsConverter;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.Aggregators
{
    public class MatchValue : AggregatedValueBase
    {
        private static readonly ILogger Logger = LoggerManager.GetLogger(typeof(MatchValue));
        /// <summary>
        /// InterruptGame emits an interruption only when the reported delay is at least this long;
        /// a shorter pause produces no message and leaves isMatchInterrupted unchanged.
        /// </summary>
        private static readonly TimeSpan MinimumInterruptionTimeSpan = 5.Minutes();
        /// <summary>
        /// Shared zero-length result for handlers that emit nothing; Wrap with no arguments returns
        /// the empty params array.
        /// </summary>
        private static readonly IdMessageBase[] NoMessages = Wrap();
        /// <summary>
        /// Ordered log of the current game action messages; edits, linked children, inserts, moves
        /// and removals all find their targets here by domain game action id or by internal message
        /// id.
        /// </summary>
        private readonly ActionMessageLog gameActionMessages;
        /// <summary>
        /// Every message handed back to callers is registered here through AddSequenceMessage,
        /// which backs LastSequenceId, MatchCompleteMessageId and replay through
        /// GetActionMessagesFromSequenceId.
        /// </summary>
        private readonly MessageSequenceLog sequenceLog;

        /// <summary>
        /// scorer1 holds team number 1; GetTeamScorer sends every other team number to scorer2.
        /// </summary>
        private readonly Scorer scorer1 = new Scorer();
        private readonly Scorer scorer2 = new Scorer();

        /// <summary>
        /// Set by SetupPeriod and read by every period start, period end and in-game time helper;
        /// GetPeriodStartTime also reads its Length.
        /// </summary>
        private PeriodInfoDto currentPeriod;
        /// <summary>
        /// Filled by SetJumpBallPlayers and consumed by RecoverJumpball, which clears both
        /// afterwards; a missing value becomes player id 0 on the won or lost message.
        /// </summary>
        private int? team1JumpballPlayerId;
        private int? team2JumpballPlayerId;
        /// <summary>
        /// Stamped onto each newly created action message and changed only by
        /// UpdateTeamShootingSide; inserted actions take the sides from their anchor action instead
        /// when that anchor is found.
        /// </summary>
        private Side team1ShootingSide;
        private Side team2ShootingSide;
        private LicenseOptionsDto licenseOptions;
        private SetupMessage setupMessage;
        private SetupTeamsMessage teamsMessage;
        private SetupOfficialsMessage officialsMessage;
        /// <summary>
        /// Set by a long enough InterruptGame and cleared by the next action routed through
        /// ResumeInterruptedMatch, which then also emits an in-progress status.
        /// </summary>
        private bool isMatchInterrupted;
        private GeneralGameInfoDto gameInfo;
        /// <summary>
        /// Recorded by StartGame; CompleteGame measures the match duration from it and reports a
        /// duration of 0 when it was never set.
        /// </summary>
        private DateTime? matchStartTimeUtc;
        /// <summary>
        /// Last known game clock snapshot, taken from SetupPeriod (stopped at the full period
        /// length) or from clock start, stop and adjust events; ChangePossession extrapolates the
        /// game clock from it.
        /// </summary>
        private ClockState clockState;

        public MatchValue()
        {
            sequenceLog = new MessageSequenceLog();
            gameActionMessages = new ActionMessageLog();
        }

        /// <summary>
        /// Team number 1 selects scorer1; any other value, including 2, selects scorer2.
        /// </summary>
        private Scorer GetTeamScorer(int teamId)
        {
            return teamId == 1 ? scorer1 : scorer2;
        }

        public DateTime? ScheduledStartTimeUtc
        {
            // Null until SetGeneralInfo supplies game details, and again after Clear.
            get { return gameInfo?.ScheduledOn; }
        }

        public int LastSequenceId
        {
            get { return sequenceLog.LastSequenceId; }
        }

        public int? MatchCompleteMessageId
        {
            get { return sequenceLog.MatchCompleteMessageId; }
        }

        public MatchStateDto State { get; private set; }

        public override bool IsMessageReady
        {
            // Base readiness is not enough on its own; the setup message, the officials message
            // and both complete teams must also be present.
            get { return base.IsMessageReady && IsSetupReady; }
        }

        private bool IsSetupReady
        {
            get
            {
                // setupMessage is only created by CreateSetup, while officialsMessage is created
                // by either SetupStatisticians or SetupOfficials.
                return setupMessage != null && officialsMessage != null && IsTeamsSetupCompleted();
            }
        }

        public bool CanPublishToLiveStream()
        {
            // All four conditions must hold: not rebootstrapping, a fixture key accepted by
            // IsDwhFixtureKey, a state past NotStarted (PreGame counts) and a ready setup.
            return !IsRebootstrapping &&
                   FixtureId.IsDwhFixtureKey() &&
                   State != MatchStateDto.NotStarted &&
                   IsSetupReady;
        }

        public IdMessageBase[] GetActionMessagesFromSequenceId(int messageSequenceId)
        {
            // Returns whatever the sequence log yields for the given sequence id, collected into
            // an array.
            return sequenceLog.GetMessagesBySequenceId(messageSequenceId).ToArray();
        }

        public override void StartRebootstrapping()
        {
            // Local state is wiped before the base class begins rebootstrapping, so replayed
            // events rebuild scores and logs from empty rather than on top of the old ones.
            Clear();
            base.StartRebootstrapping();
        }

        private bool IsTeamsSetupCompleted()
        {
            SetupTeamsMessage teamsSetupMessage = teamsMessage;
            if (teamsSetupMessage == null)
            {
                return false;
            }

            // Count is null when Teams is null, and null == 2 is false, so a missing team list
            // counts as incomplete; a list with only one complete team also fails.
            int? teamsSetupCompletedCount = teamsSetupMessage.Teams?.Count(IsTeamSetupCompleted);
            return teamsSetupCompletedCount == 2;
        }

        private static bool IsTeamSetupCompleted(Team team)
        {
            // A team is complete once both its detail and its player array exist; an empty player
            // array still counts.
            return team.Detail != null && team.Players != null;
        }

        /// <summary>
        /// Returns match-level state to a fresh NotStarted match; the shooting sides and the clock
        /// snapshot are not touched here.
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
            State = MatchStateDto.NotStarted;
            team1JumpballPlayerId = null;
            team2JumpballPlayerId = null;
            isMatchInterrupted = false;
            gameInfo = null;
            matchStartTimeUtc = null;
            licenseOptions = null;
        }

        public void CreateSetup(GameRulesInfoDto gameRules)
        {
            // The setup always starts from the default; with null rules those defaults are kept,
            // and the setup still counts as present for IsSetupReady.
            setupMessage = SetupMessage.ConstructDefault();
            if (gameRules == null)
            {
                return;
            }

            setupMessage.FoulsPersonal = gameRules.NumberOfAllowedPersonalFouls;
            setupMessage.FoulsBeforeBonus = gameRules.NumberOfTeamFoulsBeforeBonus;
            setupMessage.FoulsTechnical = gameRules.NumberOfAllowedTechnicalFouls;

            setupMessage.Periods.Number = gameRules.NumberOfPeriods;
            // Only the Minutes component of each TimeSpan is copied, so a 10:30 length gives 10,
            // and a span of exactly one hour gives 0.
            setupMessage.Periods.LengthInMinutes = gameRules.PeriodLength.Minutes;
            setupMessage.Periods.OvertimeLengthInMinutes = gameRules.OverTimePeriodLength.Minutes;
            setupMessage.Periods.PeriodBreakLengthInMinutes = gameRules.BreakPeriodLength.Minutes;
            setupMessage.Periods.HalfTimeBreakLengthInMinutes = gameRules.BreakHalfLength.Minutes;
            // Only the Seconds component is copied: 24 seconds gives 24, while a one-minute shot
            // clock would give 0.
            setupMessage.ShotClockLengthInSeconds = gameRules.ShotClockLength.Seconds;

            setupMessage.CustomEfficiencyFormula = gameRules.EfficiencyFormula;

            setupMessage.Timeouts.Extratime = gameRules.MaxTimeoutsCountOvertime;
            // Only Half maps to Half; every other counting style maps to Period.
            setupMessage.Timeouts.Style = gameRules.TimeoutCountingStyle == TimeoutCountingStyleDto.Half ? TimeoutCountingStyle.Half : TimeoutCountingStyle.Period;
            setupMessage.Timeouts.Period1 = gameRules.MaxTimeoutsCountPeriod1;
            setupMessage.Timeouts.Period2 = gameRules.MaxTimeoutsCountPeriod2;
            setupMessage.Timeouts.Period3 = gameRules.MaxTimeoutsCountPeriod3;
            setupMessage.Timeouts.Period4 = gameRules.MaxTimeoutsCountPeriod4;
            setupMessage.Timeouts.Half1 = gameRules.MaxTimeoutsCountHalf1;
            setupMessage.Timeouts.Half2 = gameRules.MaxTimeoutsCountHalf2;
        }

        /// <summary>
        /// GetTeam creates the teams message and this team's entry on first use. Before the match
        /// leaves NotStarted nothing is emitted. Afterwards a clone of the whole teams message is
        /// registered and returned.
        /// </summary>
        public IdMessageBase[] SetupTeamDetails(int teamNo, string name, string nick, string code, int dwhTeamId)
        {
            GetTeam(teamNo).Detail = new Detail
            {
                TeamId = dwhTeamId,
                TeamCode = code,
                TeamName = name,
                TeamNickname = nick
            };

            return State != MatchStateDto.NotStarted
                ? Wrap(AddSequenceMessage(teamsMessage.Clone()))
                : NoMessages;
        }

        public IdMessageBase[] SetupTeamPlayers(int teamNo, PlayerInfoDto[] players)
        {
            var team = GetTeam(teamNo);
            // Existing players are keyed by PlayerId, so repeated calls merge into the roster
            // instead of replacing it; entries not mentioned in this call are kept.
            var existingPlayers = team.Players?.ToDictionary(p => p.PlayerId) ?? new Dictionary<int, Player>();

            // Null entries are skipped, inactive entries drop that player, and every other entry
            // creates the player if needed and then overwrites its fields.
            foreach (var p in players)
            {
                if (p == null)
                {
                    continue;
                }

                if (!p.IsActive)
                {
                    // Removing an id that is not in the roster does nothing, because
                    // Dictionary.Remove just returns false.
                    existingPlayers.Remove(p.PlayerId);
                    continue;
                }

                if (!existingPlayers.TryGetValue(p.PlayerId, out Player player))
                {
                    player = new Player();
                    existingPlayers.Add(p.PlayerId, player);
                }

                player.IsCaptain = p.IsCaptain;
                player.FirstName = p.Name;
                player.FamilyName = p.Surname;
                player.PlayerId = p.PlayerId;
                player.PersonId = p.ExternalId;
                player.ShirtNumber = (ShirtNumber)p.ShirtNumber;
                player.PlayingPosition = p.Position;
                // A height the converter cannot give comes back without a value and becomes 0; any
                // fractional centimetres are truncated by the int cast.
                player.Height = (int)UnitsConverter.GetHeightInCentimeters(p.Height).GetValueOrDefault();
            }

            // The roster is rebuilt in shirt-number order, so the published order does not depend
            // on the order in which players arrived.
            team.Players = existingPlayers.Values.OrderBy(p => p.ShirtNumber).ToArray();

            return State != MatchStateDto.NotStarted
                ? Wrap(AddSequenceMessage(teamsMessage.Clone()))
                : NoMessages;
        }

        /// <summary>
        /// Deleted members are ignored. The head coach is the first Coach entry, and the two
        /// assistants are the first and second AssistantCoach entries. When no such entry exists,
        /// Translate receives null for that slot.
        /// </summary>
        public IdMessageBase[] SetupTeamCoaches(int teamNo, TeamMemberInfoDto[] members)
        {
            var team = GetTeam(teamNo);
            var membersNotDeleted = members.Where(m => !m.IsDeleted).ToArray();

            var head = membersNotDeleted.FirstOrDefault(x => x.Type == TeamMemberTypeDto.Coach);
            team.Coach = head.Translate();

            var assistant1 = membersNotDeleted.FirstOrDefault(x => x.Type == TeamMemberTypeDto.AssistantCoach);
            team.Assistcoach1 = assistant1.Translate();

            var assistant2 = membersNotDeleted.Where(x => x.Type == TeamMemberTypeDto.AssistantCoach).Skip(1).FirstOrDefault();
            team.Assistcoach2 = assistant2.Translate();

            return State != MatchStateDto.NotStarted
                ? Wrap(AddSequenceMessage(teamsMessage.Clone()))
                : NoMessages;
        }

        /// <summary>
        /// Replaces the whole statistician list. Unlike the team setup handlers, this one registers
        /// and returns a clone of the officials message whatever the match state.
        /// </summary>
        public IdMessageBase[] SetupStatisticians(StatisticianInfoDto[] statisticians)
        {
            if (officialsMessage == null)
            {
                officialsMessage = new SetupOfficialsMessage();
            }

            officialsMessage.Statisticians = statisticians.Select(s => new Statistician()
            {
                StatisticianId = s.Id,
                FirstName = s.Name,
                FamilyName = s.Surname,
                StatisticianType = s.Role.Translate()
            }).ToList();

            return Wrap(AddSequenceMessage(officialsMessage.Clone()));
        }

        /// <summary>
        /// An existing officials message is cleaned with CleanRefereesAndComissioner before being
        /// refilled from this list; a new message starts empty.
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

            var officialsNotDeleted = officials.Where(o => !o.IsDeleted);
            // Tracks whether Referee2 has been taken by an umpire. For example, umpires A, B and C
            // in that order leave Referee2 = A and Referee3 = C.
            bool refereeChiefSet = false;

            foreach (OfficialInfoDto official in officialsNotDeleted)
            {
                var person = new PersonInfo()
                {
                    FirstName = official.Name,
                    FamilyName = official.Surname,
                    PersonId = official.ExternalId,
                    ExternalId = official.DwhExternalId
                };

                // The referee goes to Referee1 and the first umpire to Referee2. Every later umpire
                // overwrites Referee3, and the last commissioner wins.
                if (official.OfficialType == OfficialTypeDto.Referee)
                {
                    officialsMessage.Referee1 = person;
                }

                if (official.OfficialType == OfficialTypeDto.Commissioner)
                {
                    officialsMessage.Commissioner = person;
                }

                if (official.OfficialType == OfficialTypeDto.Umpire)
                {
                    if (!refereeChiefSet)
                    {
                        officialsMessage.Referee2 = person;
                        refereeChiefSet = true;
                    }
                    else
                    {
                        officialsMessage.Referee3 = person;
                    }
                }
            }

            return Wrap(AddSequenceMessage(officialsMessage.Clone()));
        }

        /// <summary>
        /// Moves the match to PreGame and re-emits all three setup messages as clones in a fixed
        /// order: setup, teams, officials. From now on, team setup changes are published as they
        /// happen.
        /// </summary>
        public IdMessageBase[] StartPregame()
        {
            State = MatchStateDto.PreGame;
            return Wrap(
                    AddSequenceMessage(setupMessage.Clone()),
                    AddSequenceMessage(teamsMessage.Clone()),
                    AddSequenceMessage(officialsMessage.Clone()));
        }

        public IdMessageBase[] DelayGame(DateTime timeStampUtc, int delayMinutes, MatchStartDelayReasonDto reason)
        {
            // The delay is stamped at period start time, that is the full period length on the
            // clock; Value holds the delay in whole minutes as text.
            var delayActionMessage = CreateActionMessage(GetPeriodStartTime(timeStampUtc),
                                                    LiveStream.DataContracts.ActionType.Status,
                                                    LiveStream.DataContracts.ActionSubtype.Delayed);

            delayActionMessage.Value = delayMinutes.ToString();
            if (reason != MatchStartDelayReasonDto.Unspecified)
            {
                delayActionMessage.AddQualifier(reason.ToDwhQualifier());
            }

            return Wrap(
                AddActionMessage(delayActionMessage, timeStampUtc));
        }

        public void SetLicenseOptions(LicenseOptionsSetEventDto @event)
        {
            licenseOptions = @event.Options;
        }

        /// <summary>
        /// Records the start time that CompleteGame later uses for the duration, then emits
        /// Game/Start followed by Status/InProgress, both at the period start time.
        /// </summary>
        public IdMessageBase[] StartGame(DateTime timeStampUtc)
        {
            State = MatchStateDto.InGame;
            matchStartTimeUtc = timeStampUtc;
            var periodStartTime = GetPeriodStartTime(timeStampUtc);
            return Wrap(AddActionMessage(CreateActionMessage(periodStartTime, LiveStream.DataContracts.ActionType.Game, LiveStream.DataContracts.ActionSubtype.Start), timeStampUtc),
                        AddActionMessage(CreateActionMessage(periodStartTime, LiveStream.DataContracts.ActionType.Status, LiveStream.DataContracts.ActionSubtype.InProgress), timeStampUtc));
        }

        public IdMessageBase[] InterruptGame(DateTime timeStampUtc, TimeSpan periodClockTime, TimeSpan delay, MatchInterruptionReasonDto reason)
        {
            // Example: a 4:59 delay returns nothing; a 7:45 delay marks the match interrupted and
            // sets Value to "7", because TotalMinutes is truncated by the int cast.
            if (delay >= MinimumInterruptionTimeSpan)
            {
                isMatchInterrupted = true;
                var interruptionStartTime = GetInGameTime(timeStampUtc, periodClockTime);
                var interruptionActionMessage = CreateActionMessage(interruptionStartTime,
                    LiveStream.DataContracts.ActionType.Status,
                    LiveStream.DataContracts.ActionSubtype.Interrupted);

                interruptionActionMessage.Value = ((int)delay.TotalMinutes).ToString();
                if (reason != MatchInterruptionReasonDto.Unspecified)
                {
                    interruptionActionMessage.AddQualifier(reason.ToDwhQualifier());
                }

                return Wrap(AddActionMessage(interruptionActionMessage, timeStampUtc));
            }

            return NoMessages;
        }

        /// <summary>
        /// Callers have already added resumingAction to the logs; this method only adds the extra
        /// status. When no interruption is pending, the action is returned alone.
        /// </summary>
        private IdMessageBase[] ResumeInterruptedMatch(ActionMessage resumingAction)
        {
            if (!isMatchInterrupted)
            {
                return Wrap(resumingAction);
            }
            isMatchInterrupted = false;
            // The in-progress status copies the resuming action's game time but is registered with
            // DateTime.UtcNow as its creation time; it is returned after the action.
            var resumingInterruptionActionMessage = CreateActionMessage(
                                                        LiveStream.DataContracts.ActionType.Status,
                                                        LiveStream.DataContracts.ActionSubtype.InProgress);

            resumingInterruptionActionMessage.SetGameTime(resumingAction);
            AddActionMessage(resumingInterruptionActionMessage, DateTime.UtcNow);
            return Wrap(
                        resumingAction,
                        resumingInterruptionActionMessage
                        );
        }

        internal void UpdateTeamShootingSide(LocationDto team1ShootingDirection, LocationDto team2ShootingDirection)
        {
            // Any location other than Right, including unspecified values, becomes Left.
            team1ShootingSide = team1ShootingDirection == LocationDto.Right ? Side.Right : Side.Left;
            team2ShootingSide = team2ShootingDirection == LocationDto.Right ? Side.Right : Side.Left;
        }

        public IdMessageBase[] FinishGame(DateTime timeStampUtc)
        {
            // The end time (clock at zero) is built before the state changes. Game/End is emitted
            // first so that CompleteGame can later find and confirm it.
            var periodEndTime = GetPeriodEndTime(timeStampUtc);
            State = MatchStateDto.Finished;
            return Wrap(AddActionMessage(CreateActionMessage(periodEndTime, LiveStream.DataContracts.ActionType.Game, LiveStream.DataContracts.ActionSubtype.End), timeStampUtc),
                        AddActionMessage(CreateActionMessage(periodEndTime, LiveStream.DataContracts.ActionType.Status, LiveStream.DataContracts.ActionSubtype.Finished), timeStampUtc));
        }

        public IdMessageBase[] CancelGame(DateTime timeStampUtc)
        {
            // Has the same shape as FinishGame but with a Cancelled status. It also adds a
            // Game/End action, which a later CompleteGame would confirm.
            var periodEndTime = GetPeriodEndTime(timeStampUtc);
            State = MatchStateDto.Cancelled;
            return Wrap(AddActionMessage(CreateActionMessage(periodEndTime, LiveStream.DataContracts.ActionType.Game, LiveStream.DataContracts.ActionSubtype.End), timeStampUtc),
                AddActionMessage(CreateActionMessage(periodEndTime, LiveStream.DataContracts.ActionType.Status, LiveStream.DataContracts.ActionSubtype.Cancelled), timeStampUtc));
        }

        public IdMessageBase[] RescheduleGame(DateTime timeStampUtc)
        {
            // Only a status is emitted; the match state is left unchanged.
            var periodEndTime = GetPeriodEndTime(timeStampUtc);
            return Wrap(AddActionMessage(CreateActionMessage(periodEndTime, LiveStream.DataContracts.ActionType.Status, LiveStream.DataContracts.ActionSubtype.Rescheduled), timeStampUtc));
        }

        public IdMessageBase[] ProtestGameResult(DateTime timeStampUtc)
        {
            var periodEndTime = GetPeriodEndTime(timeStampUtc);
            return Wrap(AddActionMessage(CreateActionMessage(periodEndTime, LiveStream.DataContracts.ActionType.Status, LiveStream.DataContracts.ActionSubtype.Protested), timeStampUtc));
        }

        public IdMessageBase[] CompleteGame(DateTime timeStampUtc)
        {
            // A second completion is a no-op that returns no messages.
            if (State == MatchStateDto.Completed)
            {
                return NoMessages;
            }

            // The last Game/End action is confirmed, marked as a system edit and re-stamped with
            // current scores. It is then re-registered only in the sequence log, because it
            // already sits in the action log.
            var gameEndAction = gameActionMessages.GetLastAction(LiveStream.DataContracts.ActionType.Game, LiveStream.DataContracts.ActionSubtype.End);
            gameEndAction.AddQualifier(LiveStream.DataContracts.ActionQualifier.Confirmed);
            SetMessageEdited(gameEndAction, timeStampUtc, true);

            int totalMatchDurationMinutes = 0;

            if (matchStartTimeUtc.HasValue)
            {
                // Minutes are rounded half away from zero: a start and end 107.5 minutes apart
                // give 108. Without a recorded start, the duration stays 0.
                totalMatchDurationMinutes = (int)Math.Round((gameEndAction.TimeActualUtc - matchStartTimeUtc.Value).TotalMinutes, MidpointRounding.AwayFromZero);
            }

            // Attendance falls back to 0 without game info, and TimeActualUtc falls back to the
            // default DateTime when no start was recorded.
            var summaryMessagebase = new SummaryMessage
            {
                Attendance = gameInfo?.SpectatorsCount ?? 0,
                DurationInMinutes = totalMatchDurationMinutes,
                DurationActualInMinutes = totalMatchDurationMinutes,
                TemperatureInDegreesCelsius = 0,
                TimeActualUtc = matchStartTimeUtc.GetValueOrDefault(),
                TimeEndActualUtc = gameEndAction.TimeActualUtc
            };

            var periodEndTime = GetPeriodEndTime(timeStampUtc);

            var messages = Wrap(AddSequenceMessage(gameEndAction),
                                AddSequenceMessage(summaryMessagebase),
                                AddActionMessage(CreateActionMessage(periodEndTime, LiveStream.DataContracts.ActionType.Status, LiveStream.DataContracts.ActionSubtype.Complete), timeStampUtc));

            // The state is set only after the messages are built, so the Completed guard affects
            // later calls only.
            State = MatchStateDto.Completed;
            return messages;
        }

        /// <summary>
        /// Must precede every handler that derives game time. It resets the clock snapshot to a
        /// stopped clock at the full period length.
        /// </summary>
        public IdMessageBase[] SetupPeriod(DateTime timeStampUtc, PeriodInfoDto period)
        {
            currentPeriod = period;
            var periodStartTime = GetPeriodStartTime(timeStampUtc);
            var periodPendingMessage = CreateActionMessage(periodStartTime, LiveStream.DataContracts.ActionType.PeriodStatus, LiveStream.DataContracts.ActionSubtype.Pending);

            clockState = ClockState.FromGameActionTimeInfo(periodStartTime, false);

            // SetupPeriod does not change State, so every period set up before StartGame also
            // emits Status/Ready ahead of PeriodStatus/Pending.
            if (State == MatchStateDto.PreGame)
            {
                var periodReadyMessage = CreateActionMessage(periodStartTime, LiveStream.DataContracts.ActionType.Status, LiveStream.DataContracts.ActionSubtype.Ready);
                return Wrap(AddActionMessage(periodReadyMessage, timeStampUtc), AddActionMessage(periodPendingMessage, timeStampUtc));
            }

            return Wrap(AddActionMessage(periodPendingMessage, timeStampUtc));
        }

        public IdMessageBase[] StartPeriod(DateTime timeStampUtc)
        {
            var periodStartTime = GetPeriodStartTime(timeStampUtc);
            return Wrap(AddActionMessage(CreateActionMessage(periodStartTime, LiveStream.DataContracts.ActionType.Period, LiveStream.DataContracts.ActionSubtype.Start), timeStampUtc),
                        AddActionMessage(CreateActionMessage(periodStartTime, LiveStream.DataContracts.ActionType.PeriodStatus, LiveStream.DataContracts.ActionSubtype.Started), timeStampUtc));
        }

        public IdMessageBase[] EndPeriod(DateTime timeStampUtc)
        {
            // Three messages are emitted at clock zero: Period/End, PeriodStatus/Ended and
            // Status/PeriodBreak.
            var periodEndTime = GetPeriodEndTime(timeStampUtc);
            return Wrap(AddActionMessage(CreateActionMessage(periodEndTime, LiveStream.DataContracts.ActionType.Period, LiveStream.DataContracts.ActionSubtype.End), timeStampUtc),
                        AddActionMessage(CreateActionMessage(periodEndTime, LiveStream.DataContracts.ActionType.PeriodStatus, LiveStream.DataContracts.ActionSubtype.Ended), timeStampUtc),
                        AddActionMessage(CreateActionMessage(periodEndTime, LiveStream.DataContracts.ActionType.Status, LiveStream.DataContracts.ActionSubtype.PeriodBreak), timeStampUtc));
        }

        public IdMessageBase[] ConfirmPeriod(DateTime timeStampUtc)
        {
            var time = GetPeriodEndTime(timeStampUtc);
            // The last Period/End action gets the Confirmed qualifier as a system edit and is
            // re-registered in the sequence log only; then a PeriodStatus/Confirmed action is
            // added.
            var lastPeriodEnd = gameActionMessages.GetLastAction(LiveStream.DataContracts.ActionType.Period, LiveStream.DataContracts.ActionSubtype.End);
            lastPeriodEnd.AddQualifier(LiveStream.DataContracts.ActionQualifier.Confirmed);
            SetMessageEdited(lastPeriodEnd, timeStampUtc, true);

            return Wrap(AddSequenceMessage(lastPeriodEnd),
                        AddActionMessage(CreateActionMessage(time, LiveStream.DataContracts.ActionType.PeriodStatus, LiveStream.DataContracts.ActionSubtype.Confirmed), timeStampUtc));
        }

        public IdMessageBase[] StartClock(ClockStateDto clockStateDto)
        {
            // Clock events are ignored only while the match is NotStarted or PreGame; every later
            // state, including Finished, is still processed.
            if (State == MatchStateDto.NotStarted || State == MatchStateDto.PreGame)
            {
                return NoMessages;
            }

            clockState = ClockState.FromDto(clockStateDto);

            var inGameTime = GetInGameTime(clockStateDto);
            var clockStartAction = CreateActionMessage(inGameTime, LiveStream.DataContracts.ActionType.Clock, LiveStream.DataContracts.ActionSubtype.Start);
            // The clock start is added to the logs before resumption is checked, so it comes ahead
            // of any in-progress status in the result.
            AddActionMessage(clockStartAction, clockStateDto.TimeStampUtc);
            return ResumeInterruptedMatch(clockStartAction);
        }

        public IdMessageBase[] StopClock(ClockStateDto clockStateDto)
        {
            if (State == MatchStateDto.NotStarted || State == MatchStateDto.PreGame)
            {
                return NoMessages;
            }

            clockState = ClockState.FromDto(clockStateDto);

            var time = GetInGameTime(clockStateDto);
            return Wrap(AddActionMessage(CreateActionMessage(time, LiveStream.DataContracts.ActionType.Clock, LiveStream.DataContracts.ActionSubtype.Stop), clockStateDto.TimeStampUtc));
        }

        public IdMessageBase[] AdjustClock(int adjustmentInSeconds, ClockStateDto clocStateAfterAdjustment)
        {
            if (State == MatchStateDto.NotStarted || State == MatchStateDto.PreGame)
            {
                return NoMessages;
            }

            clockState = ClockState.FromDto(clocStateAfterAdjustment);

            var inGameTime = GetInGameTime(clocStateAfterAdjustment);
            var clockAdjAction = CreateActionMessage(inGameTime, LiveStream.DataContracts.ActionType.Clock, LiveStream.DataContracts.ActionSubtype.Adjustment);
            // The SecondPlus qualifier is always added, whatever the sign of the adjustment; Value
            // is the signed count, for example "-3".
            clockAdjAction.AddQualifier(LiveStream.DataContracts.ActionQualifier.SecondPlus);
            clockAdjAction.Value = adjustmentInSeconds.ToString();

            return Wrap(AddActionMessage(clockAdjAction, clocStateAfterAdjustment.TimeStampUtc));
        }

        public IdMessageBase[] ChangePossession(DateTime timeActualUtc, TeamIdDto team)
        {
            // The event has no game clock, so the time is estimated from the last snapshot.
            // Example: a running clock showed 5:00, and a change 12 seconds later gets 4:48. A
            // stopped clock gives 5:00.
            var gameClockTimeAtAction = clockState.GetRemainingTimeAt(timeActualUtc);

            var timeAtPossessionChange = GetInGameTime(timeActualUtc, gameClockTimeAtAction);
            return Wrap(AddActionMessage(CreateActionMessage(timeAtPossessionChange, LiveStream.DataContracts.ActionType.PossessionChange, team), timeActualUtc));
        }
      
        public IdMessageBase[] ChangePossessionArrow(DateTime timeActualUtc, TimeSpan gameClockTime, TeamIdDto team)
        {
            var timeOfPossessionArrowChange = GetInGameTime(timeActualUtc, gameClockTime);
            return Wrap(AddActionMessage(CreateActionMessage(timeOfPossessionArrowChange, LiveStream.DataContracts.ActionType.PossessionArrowChange, team), timeActualUtc));
        }

        public IdMessageBase[] ChangeScoreStatus(GameActionTimeInfoDto time, ScoreStatusDto eventStatus)
        {
            // Any status other than Reliable maps to Unreliable. The message is registered with
            // DateTime.UtcNow rather than with the event time.
            var isReliable = eventStatus == ScoreStatusDto.Reliable;
            var subtype = isReliable
                ? LiveStream.DataContracts.ActionSubtype.Reliable
                : LiveStream.DataContracts.ActionSubtype.Unreliable;

            var scoreStatusActionMessage = CreateActionMessage(time, LiveStream.DataContracts.ActionType.CaptureStatus, subtype);
            return Wrap(AddActionMessage(scoreStatusActionMessage, DateTime.UtcNow));
        }

        /// <summary>
        /// Unlike the team setup handlers, both starting-five handlers emit the teams clone
        /// whatever the match state.
        /// </summary>
        public IdMessageBase[] SetStartingFive(int[] team1Starters, int[] team2Starters)
        {
            GetTeam(TeamIdDto.Team1).ResetOnCourtStarters(team1Starters);
            GetTeam(TeamIdDto.Team2).ResetOnCourtStarters(team2Starters);
            return Wrap(AddSequenceMessage(teamsMessage.Clone()));
        }

        public IdMessageBase[] EditStartingFive(int[] team1Starters, int[] team2Starters)
        {
            GetTeam(TeamIdDto.Team1).UpdateStarters(team1Starters);
            GetTeam(TeamIdDto.Team2).UpdateStarters(team2Starters);
            return Wrap(AddSequenceMessage(teamsMessage.Clone()));
        }

        public IdMessageBase[] UpdatePlayersOnCourt(TeamIdDto teamId, int[] playerOnCourtIds)
        {
            GetTeam(teamId).UpdatePlayersOnCourt(playerOnCourtIds);
            return Wrap(AddSequenceMessage(teamsMessage.Clone()));
        }

        public IdMessageBase[] HandleGameActionsFlagsUpdates(DateTime timeActualUtc, IEnumerable<GameActionFlagsDto> actionsFlags)
        {
            var messages = new List<IdMessageBase>();
            foreach (GameActionFlagsDto actionFlags in actionsFlags)
            {
                // An action is under review while it has at least one flag. For example, an empty
                // flag list on an action now under review clears the mark.
                var shouldBeUnderReview = actionFlags.Flags.Length > 0;
                var actionMessage = GetActionMessage(actionFlags.GameActionId);

                // Unknown ids and actions whose review state would not change are skipped. Changed
                // actions become non-system edits and are re-registered in the sequence log only.
                if (actionMessage != null && actionMessage.UnderReview != shouldBeUnderReview)
                {
                    actionMessage.UnderReview = shouldBeUnderReview;
                    SetMessageEdited(actionMessage, timeActualUtc, false);
                    messages.Add(AddSequenceMessage(actionMessage));
                }
            }

            return messages.ToArray();
        }

        /// <summary>
        /// The assist takes the shot's team and clock. It is linked to the shot with an order
        /// number one above it.
        /// </summary>
        public IdMessageBase[] AddAssist(int assistId, int shotId, int playerId, DateTime timestampUtc)
        {
            var shotMessage = GetActionMessage(shotId);
            var assistMessage = CreateLinkedActionMessage(shotMessage, LiveStream.DataContracts.ActionType.Assist);
            assistMessage.TeamNumber = shotMessage.TeamNumber;
            assistMessage.PlayerId = playerId;
            return Wrap(AddLinkedActionMessage(assistMessage, timestampUtc, assistId, shotId));
        }

        public IdMessageBase[] EditAssist(int assistId, int playerId, DateTime editedTimeUtc)
        {
            var assistMessage = GetActionMessage(assistId);
            var parentMessage = GetParentMessage(assistMessage);
            assistMessage.TeamNumber = parentMessage.TeamNumber;
            assistMessage.PlayerId = playerId;
            assistMessage.SetGameTime(parentMessage);
            return Wrap(AddEditedLinkedActionMessage(assistMessage, editedTimeUtc, assistId, false));
        }

        /// <summary>
        /// The block belongs to the opponent of the shooting team. The shot gets the Blocked
        /// qualifier and is re-sent as a system edit ahead of the block; RemoveAction of the block
        /// removes that qualifier again.
        /// </summary>
        public IdMessageBase[] AddBlock(int blockId, int fieldGoalId, int playerId, DateTime timeActualUtc)
        {
            var parentFieldGoal = GetActionMessage(fieldGoalId);
            var blockMessage = CreateLinkedActionMessage(parentFieldGoal, LiveStream.DataContracts.ActionType.Block);
            blockMessage.TeamNumber = GetOpponentTeamNumber(parentFieldGoal.TeamNumber);
            blockMessage.PlayerId = playerId;

            parentFieldGoal.AddQualifier(LiveStream.DataContracts.ActionQualifier.Blocked);

            return Wrap(AddEditedActionMessage(parentFieldGoal, timeActualUtc, fieldGoalId, true),
                        AddLinkedActionMessage(blockMessage, timeActualUtc, blockId, fieldGoalId));
        }

        public IdMessageBase[] EditBlock(int blockId, int playerId, DateTime editedTimeUtc)
        {
            var blockMessage = GetActionMessage(blockId);
            var parentMessage = GetParentMessage(blockMessage);
            blockMessage.TeamNumber = GetOpponentTeamNumber(parentMessage.TeamNumber);
            blockMessage.PlayerId = playerId;
            blockMessage.SetGameTime(parentMessage);
            return Wrap(AddEditedLinkedActionMessage(blockMessage, editedTimeUtc, blockId, false));
        }

        public IdMessageBase[] AddFoul(int foulId, GameActionTimeInfoDto gameTime, TeamIdDto teamId,
                                        CourtLocationInfoDto location)
        {
            var foulMessage = CreateActionMessage(gameTime, LiveStream.DataContracts.ActionType.Foul, teamId);
            foulMessage.SetLocation(location);
            // The foul is added before resumption is checked, so it precedes any in-progress
            // status in the result.
            AddActionMessage(foulMessage, gameTime.ActualTimeUtc, foulId);
            return ResumeInterruptedMatch(foulMessage);
        }

        public IdMessageBase[] AwardFoulWithFreeThrows(int gameActionId, int freeThrowCount, DateTime timeEditedUtc)
        {
            var foul = GetActionMessage(gameActionId);
            SetFoulAwardedFreeThrowCount(foul, freeThrowCount);

            return Wrap(AddEditedActionMessage(foul, timeEditedUtc, gameActionId, true));
        }

        /// <summary>
        /// Any earlier free-throw qualifier is removed first. For example, a count of 2 leaves only
        /// Freethrow2 and 0 leaves none; a count above 3 throws after the removal.
        /// </summary>
        private void SetFoulAwardedFreeThrowCount(ActionMessage foul, int freeThrowCount)
        {
            foul.RemoveQualifier(LiveStream.DataContracts.ActionQualifier.Freethrow1);
            foul.RemoveQualifier(LiveStream.DataContracts.ActionQualifier.Freethrow2);
            foul.RemoveQualifier(LiveStream.DataContracts.ActionQualifier.Freethrow3);
            if (freeThrowCount != 0)
            {
                foul.AddQualifier(FreeThrowCountToFoulQualifier(freeThrowCount));
            }
        }

        public IdMessageBase[] AssignFoulType(int gameActionId, ActionSubtypeDto foulType, DateTime timeEditedUtc)
        {
            var foul = GetActionMessage(gameActionId);
            // The foul subtype is replaced by its mapped value.
            foul.SubType = foulType.ToDwhSubType();
            // The Shooting qualifier tracks whether the foul type is a shooting foul and is removed
            // otherwise.
            foul.UpdateQualifier(LiveStream.DataContracts.ActionQualifier.Shooting, foulType.In(ActionSubtypeDto.Shooting, ActionSubtypeDto.UnsportsmanlikeShooting, ActionSubtypeDto.DisqualifyingShooting));
            return Wrap(AddEditedActionMessage(foul, timeEditedUtc, gameActionId, true));
        }

        /// <summary>
        /// The turnover is linked to the foul and copies its team and player; EditFoul later finds
        /// it through PreviousAction and keeps it in step.
        /// </summary>
        public IdMessageBase[] RegisterOffensiveFoulTurnover(int gameActionId, int foulId, DateTime timestampUtc)
        {
            var offensiveFoul = GetActionMessage(foulId);
            var turnoverMessage = CreateLinkedActionMessage(offensiveFoul, LiveStream.DataContracts.ActionType.Turnover);
            turnoverMessage.TeamNumber = offensiveFoul.TeamNumber;
            turnoverMessage.SubType = LiveStream.DataContracts.ActionSubtype.Offensive;
            turnoverMessage.PlayerId = offensiveFoul.PlayerId;
            return Wrap(AddLinkedActionMessage(turnoverMessage, timestampUtc, gameActionId, foulId));
        }

        public IdMessageBase[] AllocateFoul(int gameActionId, int? playerId, DateTime timeEditedUtc)
        {
            var foul = GetActionMessage(gameActionId);
            // A null player is stored as player id 0.
            foul.PlayerId = playerId ?? 0;

            return Wrap(AddEditedActionMessage(foul, timeEditedUtc, gameActionId, true));
        }

        public IdMessageBase[] InsertFoul(GameActionRelativePositionDto position, int foulId, GameActionTimeInfoDto gameTime,
                                                              CourtLocationInfoDto location, TeamIdDto teamId,
                                                              int? playerId, ActionSubtypeDto foulType, int awardedFreeThrowCount)
        {
            // The foul is placed relative to position.GameActionId and copies its shooting sides
            // from that anchor when the anchor is found.
            var foul = CreateInsertedActionMessage(LiveStream.DataContracts.ActionType.Foul, gameTime, teamId, position.GameActionId);
            foul.SetLocation(location);
            foul.PlayerId = playerId ?? 0;
            foul.SubType = foulType.ToDwhSubType();
            foul.UpdateQualifier(LiveStream.DataContracts.ActionQualifier.Shooting, foulType.In(ActionSubtypeDto.Shooting, ActionSubtypeDto.UnsportsmanlikeShooting, ActionSubtypeDto.DisqualifyingShooting));
            SetFoulAwardedFreeThrowCount(foul, awardedFreeThrowCount);

            return Wrap(AddInsertedActionMessage(position, foulId, foul, gameTime.ActualTimeUtc));
        }

        public IdMessageBase[] EditFoul(int foulId, GameActionTimeInfoDto gameTime, CourtLocationInfoDto location,
                                                            TeamIdDto teamId, int? playerId, ActionSubtypeDto foulType, int awardedFreeThrowCount)
        {
            var foul = GetActionMessage(foulId);
            var clock = gameTime.GameTime.ToDwhGameTime();
            // Computed before any field changes: it is true when either the team or the clock
            // differs from the stored foul.
            var timeChanged = foul.TeamNumber != (int)teamId || foul.Clock != clock;

            foul.Clock = clock;
            foul.SetLocation(location);
            foul.TeamNumber = (int)teamId;
            foul.PlayerId = playerId ?? 0;
            foul.SubType = foulType.ToDwhSubType();
            foul.UpdateQualifier(LiveStream.DataContracts.ActionQualifier.Shooting, foulType.In(ActionSubtypeDto.Shooting, ActionSubtypeDto.UnsportsmanlikeShooting, ActionSubtypeDto.DisqualifyingShooting));
            SetFoulAwardedFreeThrowCount(foul, awardedFreeThrowCount);

            var messages = new List<IdMessageBase>() { AddEditedActionMessage(foul, gameTime.ActualTimeUtc, foulId) };

            if (timeChanged)
            {
                // Linked steals, fouls-on, assists and blocks are realigned to the foul's new team
                // and clock, and their edits follow the foul edit.
                IdMessageBase[] childsUpdateMessages = UpdateAndAddToSequenceLogChildsTeamAndClockByParent(foul, foulId);

                messages.AddRange(childsUpdateMessages);
            }

            // The turnover is matched by PreviousAction against the foul's internal message id,
            // not its domain id; it is resynced on every edit, whether or not the time changed.
            var turnoverMessage = gameActionMessages.FirstOrDefault(p => p.ActionType == LiveStream.DataContracts.ActionType.Turnover && p.PreviousAction == foul.Id);

            if (turnoverMessage == null)
            {
                return Wrap(messages.ToArray());
            }

            turnoverMessage.PlayerId = foul.PlayerId;
            turnoverMessage.SetGameTime(foul);
            turnoverMessage.TeamNumber = (int)teamId;
            messages.Add(AddEditedLinkedActionMessage(turnoverMessage, gameTime.ActualTimeUtc, GetMessageDomainId(turnoverMessage)));

            return Wrap(messages.ToArray());
        }

        /// <summary>
        /// The fouled player's action belongs to the opponent of the fouling team.
        /// </summary>
        public IdMessageBase[] AddFoulOn(int foulOnId, int foulId, int playerId, DateTime timestampUtc)
        {
            var foul = GetActionMessage(foulId);
            var foulOnMessage = CreateLinkedActionMessage(foul, LiveStream.DataContracts.ActionType.FoulOn);
            foulOnMessage.TeamNumber = GetOpponentTeamNumber(foul.TeamNumber);
            foulOnMessage.PlayerId = playerId;
            return Wrap(AddLinkedActionMessage(foulOnMessage, timestampUtc, foulOnId, foulId));
        }

        public IdMessageBase[] EditFoulOn(int foulOnId, int playerId, DateTime editedTimeUtc)
        {
            var foulOnMessage = GetActionMessage(foulOnId);
            var parentMessage = GetParentMessage(foulOnMessage);
            foulOnMessage.TeamNumber = GetOpponentTeamNumber(parentMessage.TeamNumber);
            foulOnMessage.PlayerId = playerId;
            foulOnMessage.SetGameTime(parentMessage);
            return Wrap(AddEditedLinkedActionMessage(foulOnMessage, editedTimeUtc, foulOnId, false));
        }

        public IdMessageBase[] AddFreeThrow(int freeThrowId, GameActionTimeInfoDto gameTime, int sequenceLength, int sequenceNumber,
            TeamIdDto teamId, int playerId, bool succeeded, bool secondChancePoints, bool fastBreak,
            bool pointsFromTurnover)
        {
            // The subtype comes from the sequence position; for example, number 2 of length 3
            // gives SecondOf3.
            var ftMessage = CreateActionMessage(gameTime, LiveStream.DataContracts.ActionType.FreeThrow, teamId, succeeded);
            ftMessage.SubType = GetFreeThrowType(sequenceNumber, sequenceLength);
            ftMessage.PlayerId = playerId;

            if (secondChancePoints)
            {
                ftMessage.AddQualifier(LiveStream.DataContracts.ActionQualifier.SecondChance);
            }

            if (fastBreak)
            {
                ftMessage.AddQualifier(LiveStream.DataContracts.ActionQualifier.FastBreak);
            }

            if (pointsFromTurnover)
            {
                ftMessage.AddQualifier(LiveStream.DataContracts.ActionQualifier.FromTurnover);
            }

            // The scorer is updated before the message is added, so the free throw message already
            // carries its own point in the stamped score.
            if (succeeded)
            {
                GetTeamScorer((int)teamId).AddShot(freeThrowId, 1);
            }

            return Wrap(AddActionMessage(ftMessage, gameTime.ActualTimeUtc, freeThrowId));
        }

        public IdMessageBase[] RegisterFreeThrowAutoRebound(int gameActionId, int freeThrowId, DateTime timestampUtc)
        {
            // Auto rebounds are emitted only when the license options enable them. The rebound has
            // no team or player and copies the free throw's time.
            if (!licenseOptions.ApplyAutoDeadReboundsForFreeThrows)
            {
                return NoMessages;
            }
            var parentFreeThrow = GetActionMessage(freeThrowId);
            var reboundMessage = CreateLinkedActionMessage(parentFreeThrow, LiveStream.DataContracts.ActionType.Rebound);
            return Wrap(AddLinkedActionMessage(reboundMessage, timestampUtc, gameActionId, freeThrowId));
        }

        public IdMessageBase[] UpdateFreeThrowResult(int freeThrowId, bool succeeded, DateTime editedTimeUtc)
        {
            var ftMessage = GetActionMessage(freeThrowId);
            ftMessage.IsSuccessful = succeeded;

            // The scorer is chosen by the team already stored on the message; a miss removes the
            // throw's point, and RemoveShot ignores ids it does not hold.
            Scorer freeThrowTeamScorer = GetTeamScorer(ftMessage.TeamNumber);
            if (succeeded)
            {
                freeThrowTeamScorer.AddShot(freeThrowId, 1);
            }
            else
            {
                freeThrowTeamScorer.RemoveShot(freeThrowId);
            }

            return Wrap(AddEditedActionMessage(ftMessage, editedTimeUtc, freeThrowId, true));
        }

        public IdMessageBase[] InsertFreeThrow(GameActionRelativePositionDto position, int freeThrowId, GameActionTimeInfoDto gameTime, TeamIdDto teamId,
            int sequenceNumber, int sequenceLength, int playerId, bool succeeded, bool secondChancePoints, bool fastBreak,
            bool pointsFromTurnover)
        {
            // Placement and shooting sides come from the anchor at position.GameActionId; the
            // point is scored before the insert stamps the scores.
            var ftMessage = CreateInsertedActionMessage(LiveStream.DataContracts.ActionType.FreeThrow, gameTime, teamId, position.GameActionId, succeeded);
            ftMessage.PlayerId = playerId;
            ftMessage.SubType = GetFreeThrowType(sequenceNumber, sequenceLength);

            if (secondChancePoints)
            {
                ftMessage.AddQualifier(LiveStream.DataContracts.ActionQualifier.SecondChance);
            }

            if (fastBreak)
            {
                ftMessage.AddQualifier(LiveStream.DataContracts.ActionQualifier.FastBreak);
            }

            if (pointsFromTurnover)
            {
                ftMessage.AddQualifier(LiveStream.DataContracts.ActionQualifier.FromTurnover);
            }

            if (succeeded)
            {
                GetTeamScorer((int)teamId).AddShot(freeThrowId, 1);
            }


            return Wrap(AddInsertedActionMessage(position, freeThrowId, ftMessage, gameTime.ActualTimeUtc));
        }

        public IdMessageBase[] EditFreeThrow(int freeThrowId, GameActionTimeInfoDto gameTime, int sequenceLength, int shotSequenceNo,
                                            TeamIdDto teamId, int playerId, bool succeeded, bool fastBreak,
                                            bool? secondChancePoints, bool? pointsFromTurnover)
        {
            var ftMessage = GetActionMessage(freeThrowId);
            var newClockTime = gameTime.GameTime.ToDwhGameTime();
            // Compared before any mutation, so child realignment runs only when the team or the
            // clock really changes.
            var timeChanged = ftMessage.TeamNumber != (int)teamId || ftMessage.Clock != newClockTime;

            // The throw is removed from both scorers because the team may change. For example,
            // moving a made throw from team 1 to team 2 lowers score 1 by one and raises score 2
            // by one.
            scorer1.RemoveShot(freeThrowId);
            scorer2.RemoveShot(freeThrowId);
            if (succeeded)
            {
                GetTeamScorer((int)teamId).AddShot(freeThrowId, 1);
            }

            ftMessage.Clock = gameTime.GameTime.ToDwhGameTime();
            ftMessage.IsSuccessful = succeeded;
            ftMessage.TeamNumber = (int)teamId;
            ftMessage.PlayerId = playerId;
            ftMessage.SubType = GetFreeThrowType(shotSequenceNo, sequenceLength);
            // FastBreak is always set or cleared. A null second-chance or from-turnover value
            // leaves that qualifier as it is.
            ftMessage.UpdateQualifier(LiveStream.DataContracts.ActionQualifier.FastBreak, fastBreak);

            if (secondChancePoints.HasValue)
            {
                ftMessage.UpdateQualifier(LiveStream.DataContracts.ActionQualifier.SecondChance, secondChancePoints.Value);
            }

            if (pointsFromTurnover.HasValue)
            {
                ftMessage.UpdateQualifier(LiveStream.DataContracts.ActionQualifier.FromTurnover, pointsFromTurnover.Value);
            }

            var ftMessageEdit = AddEditedActionMessage(ftMessage, gameTime.ActualTimeUtc, freeThrowId);

            if (timeChanged)
            {
                IdMessageBase[] childsUpdateMessages = UpdateAndAddToSequenceLogChildsTeamAndClockByParent(ftMessage, freeThrowId);

                var messages = new List<IdMessageBase> { ftMessageEdit };
                messages.AddRange(childsUpdateMessages);

                return Wrap(messages.ToArray());
            }

            return Wrap(ftMessageEdit);
        }

        public void SetJumpBallPlayers(int team1PlayerId, int team2PlayerId)
        {
            team1JumpballPlayerId = team1PlayerId;
            team2JumpballPlayerId = team2PlayerId;
        }

        public IdMessageBase[] AddJumpBall(int jumpBallId, GameActionTimeInfoDto gameTime)
        {
            // The opening jump ball has the StartPeriod subtype and no team.
            var jumpballMessage = CreateActionMessage(gameTime, LiveStream.DataContracts.ActionType.JumpBall);
            jumpballMessage.SubType = LiveStream.DataContracts.ActionSubtype.StartPeriod;
            return Wrap(AddActionMessage(jumpballMessage, gameTime.ActualTimeUtc, jumpBallId));
        }

        public IdMessageBase[] RecoverJumpball(int gameActionId, GameActionTimeInfoDto gameTime, int jumpBallWonId, int jumpBallLostId,
                                               TeamIdDto winnerTeamId)
        {
            var parentJumpBall = GetActionMessage(gameActionId);

            // The won and lost entries are linked to the parent with order offsets 1 and 2, so
            // they follow it in that order and take their time from the event.
            var jumpBallWonMessage = CreateLinkedActionMessage(parentJumpBall, LiveStream.DataContracts.ActionType.JumpBall, gameTime);
            jumpBallWonMessage.TeamNumber = GetTeam((int)winnerTeamId).TeamNumber;
            jumpBallWonMessage.SubType = LiveStream.DataContracts.ActionSubtype.Won;

            var jumpBallLostMessage = CreateLinkedActionMessage(parentJumpBall, LiveStream.DataContracts.ActionType.JumpBall, gameTime);
            jumpBallLostMessage.TeamNumber = GetOpponentTeamNumber((int)winnerTeamId);
            jumpBallLostMessage.SubType = LiveStream.DataContracts.ActionSubtype.Lost;

            // A winner value other than Team1 or Team2 leaves both player ids at their default;
            // the stored jump ball players are cleared in every case.
            switch (winnerTeamId)
            {
                case TeamIdDto.Team1:
                    jumpBallWonMessage.PlayerId = team1JumpballPlayerId ?? 0;
                    jumpBallLostMessage.PlayerId = team2JumpballPlayerId ?? 0;
                    break;
                case TeamIdDto.Team2:
                    jumpBallWonMessage.PlayerId = team2JumpballPlayerId ?? 0;
                    jumpBallLostMessage.PlayerId = team1JumpballPlayerId ?? 0;
                    break;
            }

            team1JumpballPlayerId = null;
            team2JumpballPlayerId = null;

            return Wrap(AddLinkedActionMessage(jumpBallWonMessage, gameTime.ActualTimeUtc, jumpBallWonId, gameActionId),
                        AddLinkedActionMessage(jumpBallLostMessage, gameTime.ActualTimeUtc, jumpBallLostId, gameActionId, 2));
        }

        public IdMessageBase[] EditJumpBall(int gameActionId, int team1PlayerId, int team2PlayerId, TeamIdDto winnerTeamId, DateTime editedTimeUtc)
        {
            var jumpBall = gameActionMessages.GetByDomainId(gameActionId);

            // The won and lost children are found by parent id and subtype; First throws if either
            // one is missing.
            var jumpBallWonMessage = gameActionMessages.First(m => m.PreviousAction == jumpBall.Id && m.SubType == LiveStream.DataContracts.ActionSubtype.Won);
            jumpBallWonMessage.TeamNumber = (int)winnerTeamId;
            jumpBallWonMessage.PlayerId = winnerTeamId == TeamIdDto.Team1 ? team1PlayerId : team2PlayerId;
            // Scores are stamped with the current totals, not the totals from the time of the jump
            // ball.
            SetCurrentScore(jumpBallWonMessage);

            var jumpBallLostMessage = gameActionMessages.First(m => m.PreviousAction == jumpBall.Id && m.SubType == LiveStream.DataContracts.ActionSubtype.Lost);
            jumpBallLostMessage.TeamNumber = (int)winnerTeamId.Opponent();
            jumpBallLostMessage.PlayerId = winnerTeamId == TeamIdDto.Team1 ? team2PlayerId : team1PlayerId;
            SetCurrentScore(jumpBallLostMessage);

            return Wrap(AddEditedLinkedActionMessage(jumpBallWonMessage, editedTimeUtc, GetMessageDomainId(jumpBallWonMessage)),
                        AddEditedLinkedActionMessage(jumpBallLostMessage, editedTimeUtc, GetMessageDomainId(jumpBallLostMessage)));
        }

        public IdMessageBase[] AddJumpBallSituation(int jumpBallId, ActionSubtypeDto jumpBallReason, GameActionTimeInfoDto gameTime, TeamIdDto teamId)
        {
            // The reason is mapped to the subtype. The action is added before resumption, so it
            // precedes any in-progress status.
            var jumpBallActionMessage = CreateActionMessage(gameTime, LiveStream.DataContracts.ActionType.JumpBall, jumpBallReason.ToDwhSubType(), teamId);
            AddActionMessage(jumpBallActionMessage, gameTime.ActualTimeUtc, jumpBallId);
            return ResumeInterruptedMatch(jumpBallActionMessage);
        }

        public IdMessageBase[] EditJumpBallSituation(int jumpBallId, ActionSubtypeDto jumpBallReason, GameActionTimeInfoDto gameTime)
        {
            var jumpBallActionMessage = GetActionMessage(jumpBallId);
            jumpBallActionMessage.SubType = jumpBallReason.ToDwhSubType();
            jumpBallActionMessage.Clock = gameTime.GameTime.ToDwhGameTime();
            return Wrap(AddEditedActionMessage(jumpBallActionMessage, gameTime.ActualTimeUtc, jumpBallId));
        }

        public IdMessageBase[] AddRebound(int reboundId, GameActionTimeInfoDto gameTime, int shotId, TeamIdDto teamId, int? playerId)
        {
            var parentShot = GetActionMessage(shotId);
            var reboundMessage = CreateLinkedActionMessage(parentShot, LiveStream.DataContracts.ActionType.Rebound, gameTime);
            reboundMessage.TeamNumber = GetTeam((int)teamId).TeamNumber;
            // The subtype compares the rebound team with the shooter's team. For example, a team 1
            // shot rebounded by team 1 is Offensive, and by team 2 Defensive.
            reboundMessage.SubType = parentShot.TeamNumber == reboundMessage.TeamNumber
                ? LiveStream.DataContracts.ActionSubtype.Offensive
                : LiveStream.DataContracts.ActionSubtype.Defensive;
            reboundMessage.PlayerId = playerId ?? 0;
            // A rebound without a player is a team rebound: player id 0 plus the Team qualifier.
            if (playerId == null)
            {
                reboundMessage.AddQualifier(LiveStream.DataContracts.ActionQualifier.Team);
            }

            return Wrap(AddLinkedActionMessage(reboundMessage, gameTime.ActualTimeUtc, reboundId, shotId, 2));
        }

        public IdMessageBase[] EditRebound(int reboundId, GameActionTimeInfoDto gameTime, TeamIdDto teamId, int? playerId)
        {
            var reboundMessage = GetActionMessage(reboundId);
            reboundMessage.Clock = gameTime.GameTime.ToDwhGameTime();
            reboundMessage.TeamNumber = GetTeam((int)teamId).TeamNumber;
            reboundMessage.PlayerId = playerId ?? 0;
            // The Team qualifier follows whether a player is given; the offensive or defensive
            // subtype is not recomputed here.
            reboundMessage.UpdateQualifier(LiveStream.DataContracts.ActionQualifier.Team, playerId == null);
            reboundMessage.EditedUtc = gameTime.ActualTimeUtc.ToUniversalTime();
            return Wrap(AddEditedLinkedActionMessage(reboundMessage, gameTime.ActualTimeUtc, reboundId));
        }

        public IdMessageBase[] AddSubstitution(Guid substitutionGroupId, GameActionTimeInfoDto gameTime, TeamIdDto teamId, PlayerSubstitutionDto[] playerSubstitutions)
        {
            // One substitution message per player entry, all sharing the group id, game time and
            // team; Wrap collects them into an array.
            return Wrap(playerSubstitutions.Select(ps => AddActionMessage(CreateSubstitution(substitutionGroupId, gameTime, teamId, ps), gameTime.ActualTimeUtc, ps.SubstitutionId)));
        }

        public IdMessageBase[] InsertSubstitution(GameActionRelativePositionDto position, Guid substitutionGroupId, GameActionTimeInfoDto gameTime, TeamIdDto teamId, PlayerSubstitutionDto[] playerSubstitutions)
        {
            // Example: inserting substitutions 61 and 62 after action 50 places 61 after 50 and
            // then 62 after 61. The caller's position object is changed along the way.
            var messages = new IdMessageBase[playerSubstitutions.Length];
            int count = 0;
            foreach (PlayerSubstitutionDto playerSubstitution in playerSubstitutions)
            {
                ActionMessage insertSubstitutionMessage = CreateSubstitution(substitutionGroupId, gameTime, teamId, playerSubstitution);
                messages[count++] = AddInsertedActionMessage(position, playerSubstitution.SubstitutionId, insertSubstitutionMessage, gameTime.ActualTimeUtc);

                if (position.Order == RelativeOrderDto.After)
                {
                    // When inserting multiple substitution "after", rebind next substitution order "after"
                    position.GameActionId = playerSubstitution.SubstitutionId;
                }
            }

            return Wrap(messages);
        }
        public IdMessageBase[] EditSubstitutionGroup(Guid substitutionGroupId, TeamIdDto teamId, GameActionTimeInfoDto gameTime,
                                                        PlayerSubstitutionDto[] modifiedSubstitutions, PlayerSubstitutionDto[] addedSubstitutions,
                                                        int[] deletedSubstitutionIds)
        {
            // The last substitution of the group and the action following it are captured before
            // any edit or deletion, and only when something will be added; Last throws if the
            // group has no substitution in the log.
            ActionMessage lastSubstitution = null;
            ActionMessage addPivot = null;

            if (addedSubstitutions != null && addedSubstitutions.Length > 0)
            {
                lastSubstitution = gameActionMessages.Last(item => item.ActionType == LiveStream.DataContracts.ActionType.Substitution && item.SubstitutionGroupId == substitutionGroupId);
                addPivot = gameActionMessages.GetNextAction(lastSubstitution.Id);
            }

            var messages = new List<IdMessageBase>();

            // Changes are applied in a fixed order: modified substitutions first, then deletions,
            // then additions.
            if (modifiedSubstitutions != null)
            {
                foreach (PlayerSubstitutionDto substitution in modifiedSubstitutions)
                {
                    var editSubstitution = GetActionMessage(substitution.SubstitutionId);
                    editSubstitution.PlayerId = substitution.PlayerId;
                    editSubstitution.SetGameTime(gameTime);
                    messages.Add(AddEditedActionMessage(editSubstitution, gameTime.ActualTimeUtc, substitution.SubstitutionId));
                }
            }

            if (deletedSubstitutionIds != null)
            {
                foreach (int substitutionId in deletedSubstitutionIds)
                {
                    IdMessageBase[] removedMessages = RemoveAction(substitutionId, gameTime.ActualTimeUtc);
                    messages.AddRange(removedMessages);
                }
            }

            if (addedSubstitutions != null && addedSubstitutions.Length > 0)
            {
                // When another action follows the group, additions are inserted after the group's
                // last substitution, with DateTime.UtcNow as insert time. Otherwise they are
                // appended with the event time as InsertedUtc.
                if (addPivot != null)
                {
                    var relativePosition = new GameActionRelativePositionDto
                    {
                        GameActionId = gameActionMessages.GetDomainId(lastSubstitution),
                        Order = RelativeOrderDto.After
                    };

                    foreach (PlayerSubstitutionDto playerSubstitution in addedSubstitutions)
                    {
                        var insertSubstitution = CreateSubstitution(substitutionGroupId, gameTime, teamId, playerSubstitution);
                        messages.Add(AddInsertedActionMessage(relativePosition, playerSubstitution.SubstitutionId, insertSubstitution, DateTime.UtcNow));
                    }
                }
                else
                {
                    foreach (PlayerSubstitutionDto playerSubstitution in addedSubstitutions)
                    {
                        var insertSubstitution = CreateSubstitution(substitutionGroupId, gameTime, teamId, playerSubstitution);
                        insertSubstitution.InsertedUtc = gameTime.ActualTimeUtc.ToUniversalTime();

                        messages.Add(AddActionMessage(insertSubstitution, gameTime.ActualTimeUtc, playerSubstitution.SubstitutionId));
                    }
                }
            }

            return Wrap(messages);
        }

        private ActionMessage CreateSubstitution(Guid substitutionGroupId, GameActionTimeInfoDto gameTime, TeamIdDto teamId, PlayerSubstitutionDto playerSubstitution)
        {
            var substitution = CreateActionMessage(gameTime, LiveStream.DataContracts.ActionType.Substitution, teamId);
            // Any type other than In becomes Out.
            substitution.SubType = playerSubstitution.Type == SubstitutionTypeDto.In
                ? LiveStream.DataContracts.ActionSubtype.In
                : LiveStream.DataContracts.ActionSubtype.Out;
            substitution.PlayerId = playerSubstitution.PlayerId;
            substitution.SubstitutionGroupId = substitutionGroupId;
            return substitution;
        }

        public IdMessageBase[] AddFieldGoal(int shotId, GameActionTimeInfoDto gameTime, CourtLocationInfoDto location, TeamIdDto teamId,
                                                bool succeeded, bool secondChancePoints, bool pointsFromTurnover)
        {
            // Two points map to TwoPoints and every other value to ThreePoints.
            var actionType = location.Points == ScoringPointsDto.Two
                ? LiveStream.DataContracts.ActionType.TwoPoints
                : LiveStream.DataContracts.ActionType.ThreePoints;
            var fgMessage = CreateActionMessage(gameTime, actionType, teamId, succeeded);
            fgMessage.SetLocation(location);

            if (secondChancePoints)
            {
                fgMessage.AddQualifier(LiveStream.DataContracts.ActionQualifier.SecondChance);
            }

            if (pointsFromTurnover)
            {
                fgMessage.AddQualifier(LiveStream.DataContracts.ActionQualifier.FromTurnover);
            }

            // The paint qualifier is settled before scoring, and the points are added before the
            // message is stamped, so a made shot's own points appear in its score.
            ProcessPointsInPaint(fgMessage, location);

            if (succeeded)
            {
                GetTeamScorer((int)teamId).AddShot(shotId, actionType == LiveStream.DataContracts.ActionType.TwoPoints ? 2 : 3);
            }

            AddActionMessage(fgMessage, gameTime.ActualTimeUtc, shotId);
            return ResumeInterruptedMatch(fgMessage);
        }

        public IdMessageBase[] AllocateFieldGoal(int gameActionId, int playerId, DateTime editedTimeUtc)
        {
            var fg = GetActionMessage(gameActionId);
            fg.PlayerId = playerId;

            // Changing the shooter is a system edit.
            return Wrap(AddEditedActionMessage(fg, editedTimeUtc, gameActionId, true));
        }

        public IdMessageBase[] AssignFieldGoalShotType(int gameActionId, ShotTypeDto shotType, bool isFastBreak, DateTime editedTimeUtc)
        {
            var fg = GetActionMessage(gameActionId);
            fg.SubType = shotType.ToDwhSubType();
            // FastBreak is set or cleared to match the request.
            fg.UpdateQualifier(LiveStream.DataContracts.ActionQualifier.FastBreak, isFastBreak);

            return Wrap(AddEditedActionMessage(fg, editedTimeUtc, gameActionId, true));
        }

        public IdMessageBase[] InsertFieldGoal(GameActionRelativePositionDto position, int shotId, GameActionTimeInfoDto gameTime,
                                               CourtLocationInfoDto location, TeamIdDto teamId, int playerId,
                                               bool succeeded, ShotTypeDto shotType, bool secondChancePoints,
                                               bool isFastBreak, bool pointsFromTurnover)
        {
            var actionType = location.Points == ScoringPointsDto.Two
                ? LiveStream.DataContracts.ActionType.TwoPoints
                : LiveStream.DataContracts.ActionType.ThreePoints;
            // The action type comes from the location points; placement and shooting sides come
            // from the anchor action.
            var fgMessage = CreateInsertedActionMessage(actionType, gameTime, teamId, position.GameActionId, succeeded);
            fgMessage.SetLocation(location);
            fgMessage.PlayerId = playerId;
            fgMessage.SubType = shotType.ToDwhSubType();

            if (secondChancePoints)
            {
                fgMessage.AddQualifier(LiveStream.DataContracts.ActionQualifier.SecondChance);
            }

            if (isFastBreak)
            {
                fgMessage.AddQualifier(LiveStream.DataContracts.ActionQualifier.FastBreak);
            }

            if (pointsFromTurnover)
            {
                fgMessage.AddQualifier(LiveStream.DataContracts.ActionQualifier.FromTurnover);
            }

            ProcessPointsInPaint(fgMessage, location);

            if (succeeded)
            {
                GetTeamScorer((int)teamId).AddShot(shotId, actionType == LiveStream.DataContracts.ActionType.TwoPoints ? 2 : 3);
            }

            return Wrap(AddInsertedActionMessage(position, shotId, fgMessage, gameTime.ActualTimeUtc));
        }

        public IdMessageBase[] EditFieldGoal(int shotId, GameActionTimeInfoDto gameTime,
                                                                CourtLocationInfoDto location, TeamIdDto teamId, int playerId,
                                                                bool succeeded, ShotTypeDto shotType, bool isFastBreak,
                                                                bool? secondChancePoints, bool? pointsFromTurnover)
        {
            var actionType = location.Points == ScoringPointsDto.Two
                ? LiveStream.DataContracts.ActionType.TwoPoints
                : LiveStream.DataContracts.ActionType.ThreePoints;
            var fgMessage = GetActionMessage(shotId);
            var clockTime = gameTime.GameTime.ToDwhGameTime();
            // Compared before any mutation, so only a real team or clock change realigns the
            // linked assist, block, steal or foul-on.
            var timeChanged = fgMessage.TeamNumber != (int)teamId || fgMessage.Clock != clockTime;

            // Removed from both scorers because team and points may change. For example, a made
            // two edited into a made three takes 2 off and adds 3.
            scorer1.RemoveShot(shotId);
            scorer2.RemoveShot(shotId);
            if (succeeded)
            {
                GetTeamScorer((int)teamId).AddShot(shotId, actionType == LiveStream.DataContracts.ActionType.TwoPoints ? 2 : 3);
            }

            fgMessage.Clock = gameTime.GameTime.ToDwhGameTime();
            fgMessage.SetLocation(location);
            fgMessage.IsSuccessful = succeeded;
            // The action type is recomputed from the location, so an edit can turn a two into a
            // three or back.
            fgMessage.ActionType = actionType;
            fgMessage.TeamNumber = (int)teamId;
            fgMessage.PlayerId = playerId;
            fgMessage.SubType = shotType.ToDwhSubType();
            fgMessage.UpdateQualifier(LiveStream.DataContracts.ActionQualifier.FastBreak, isFastBreak);

            if (secondChancePoints.HasValue)
            {
                fgMessage.UpdateQualifier(LiveStream.DataContracts.ActionQualifier.SecondChance, secondChancePoints.Value);
            }

            if (pointsFromTurnover.HasValue)
            {
                fgMessage.UpdateQualifier(LiveStream.DataContracts.ActionQualifier.FromTurnover, pointsFromTurnover.Value);
            }

            ProcessPointsInPaint(fgMessage, location);

            var fgMessageEdit = AddEditedActionMessage(fgMessage, gameTime.ActualTimeUtc, shotId);

            if (timeChanged)
            {
                IdMessageBase[] childsUpdateMessages = UpdateAndAddToSequenceLogChildsTeamAndClockByParent(fgMessage, shotId);

                var messages = new List<IdMessageBase> { fgMessageEdit };
                messages.AddRange(childsUpdateMessages);

                return Wrap(messages.ToArray());
            }

            return Wrap(fgMessageEdit);
        }

        private static void ProcessPointsInPaint(
            ActionMessage shot,
            CourtLocationInfoDto location)
        {
            // Points in the paint apply only to made twos from under the basket or in the paint.
            // Any edit that turns a shot into a miss or a three clears the qualifier.
            bool shouldSetPointsInThePaintQualifier =
                shot.ActionType == LiveStream.DataContracts.ActionType.TwoPoints &&
                shot.IsSuccessful &&
                (location.Area == CourtAreaDto.UnderBasket || location.Area == CourtAreaDto.InThePaint);

            shot.UpdateQualifier(LiveStream.DataContracts.ActionQualifier.PointsInThePaint, shouldSetPointsInThePaintQualifier);
        }

        public IdMessageBase[] AddTimeout(int timeoutId, GameActionTimeInfoDto gameTime, ActionSubtypeDto timeoutType, TeamIdDto teamId)
        {
            var timeoutMessage = CreateActionMessage(gameTime, LiveStream.DataContracts.ActionType.TimeOut, teamId);
            timeoutMessage.SubType = timeoutType.ToDwhSubType();
            // A timeout does not clear a pending interruption; adding it sets only the subtype,
            // with no qualifiers.
            return Wrap(AddActionMessage(timeoutMessage, gameTime.ActualTimeUtc, timeoutId));
        }

        public IdMessageBase[] InsertTimeout(GameActionRelativePositionDto position, int timeoutId, GameActionTimeInfoDto gameTime,
                                                              ActionSubtypeDto timeoutType, TeamIdDto teamId, bool isBloodRule, bool isCallReview)
        {
            // Blood-rule and call-review qualifiers are added only when requested.
            var timeoutMessage = CreateInsertedActionMessage(LiveStream.DataContracts.ActionType.TimeOut, gameTime, teamId, position.GameActionId);
            timeoutMessage.SubType = timeoutType.ToDwhSubType();
            if (isBloodRule)
            {
                timeoutMessage.AddQualifier(LiveStream.DataContracts.ActionQualifier.BloodRule);
            }

            if (isCallReview)
            {
                timeoutMessage.AddQualifier(LiveStream.DataContracts.ActionQualifier.CallReview);
            }

            return Wrap(AddInsertedActionMessage(position, timeoutId, timeoutMessage, gameTime.ActualTimeUtc));
        }

        public IdMessageBase[] EditTimeout(int timeoutId, GameActionTimeInfoDto gameTime, ActionSubtypeDto timeoutType, TeamIdDto teamId,
                                                            bool isBloodRule, bool isCallReview)
        {
            var timeoutMessage = GetActionMessage(timeoutId);
            timeoutMessage.Clock = gameTime.GameTime.ToDwhGameTime();
            timeoutMessage.TeamNumber = (int)teamId;
            timeoutMessage.SubType = timeoutType.ToDwhSubType();
            // Both qualifiers are set or cleared to match the request.
            timeoutMessage.UpdateQualifier(LiveStream.DataContracts.ActionQualifier.BloodRule, isBloodRule);
            timeoutMessage.UpdateQualifier(LiveStream.DataContracts.ActionQualifier.CallReview, isCallReview);
            return Wrap(AddEditedActionMessage(timeoutMessage, gameTime.ActualTimeUtc, timeoutId));
        }

        public IdMessageBase[] AddTurnover(int turnoverId, GameActionTimeInfoDto gameTime, CourtLocationInfoDto location, TeamIdDto teamId)
        {
            var turnoverMessage = CreateActionMessage(gameTime, LiveStream.DataContracts.ActionType.Turnover, teamId);
            turnoverMessage.SetLocation(location);
            // Added before resumption is checked, so the turnover precedes any in-progress status.
            AddActionMessage(turnoverMessage, gameTime.ActualTimeUtc, turnoverId);
            return ResumeInterruptedMatch(turnoverMessage);
        }

        public IdMessageBase[] AllocateTurnover(int gameActionId, int? playerId, DateTime editedTimeActual)
        {
            var turnover = GetActionMessage(gameActionId);
            // A null player leaves the turnover unallocated with player id 0.
            turnover.PlayerId = playerId ?? 0;

            return Wrap(AddEditedActionMessage(turnover, editedTimeActual, gameActionId, true));
        }

        public IdMessageBase[] AssignTurnoverType(int gameActionId, ActionSubtypeDto turnoverType, DateTime editedTimeActual)
        {
            var turnover = GetActionMessage(gameActionId);
            turnover.SubType = turnoverType.ToDwhSubType();

            return Wrap(AddEditedActionMessage(turnover, editedTimeActual, gameActionId, true));
        }

        public IdMessageBase[] InsertTurnover(GameActionRelativePositionDto position, int turnoverId, GameActionTimeInfoDto gameTime, CourtLocationInfoDto location, TeamIdDto teamId, int? playerId, ActionSubtypeDto turnoverType)
        {
            var turnoverMessage = CreateInsertedActionMessage(LiveStream.DataContracts.ActionType.Turnover, gameTime, teamId, position.GameActionId);
            turnoverMessage.SetLocation(location);
            turnoverMessage.PlayerId = playerId ?? 0;
            turnoverMessage.SubType = turnoverType.ToDwhSubType();
            return Wrap(AddInsertedActionMessage(position, turnoverId, turnoverMessage, gameTime.ActualTimeUtc));
        }

        public IdMessageBase[] EditTurnover(int turnoverId, GameActionTimeInfoDto gameTime, CourtLocationInfoDto location, TeamIdDto teamId, int? playerId, ActionSubtypeDto turnoverType)
        {
            var turnoverMessage = GetActionMessage(turnoverId);
            var newClockTime = gameTime.GameTime.ToDwhGameTime();
            // Compared before mutation; only a team or clock change realigns linked steals and
            // other children.
            var timeChanged = turnoverMessage.TeamNumber != (int)teamId || turnoverMessage.Clock != newClockTime;

            turnoverMessage.Clock = newClockTime;
            turnoverMessage.SetLocation(location);
            turnoverMessage.TeamNumber = (int)teamId;
            turnoverMessage.PlayerId = playerId ?? 0;
            turnoverMessage.SubType = turnoverType.ToDwhSubType();

            var turnoverMessageEdit = AddEditedActionMessage(turnoverMessage, gameTime.ActualTimeUtc, turnoverId);

            if (timeChanged)
            {
                IdMessageBase[] childsUpdateMessages = UpdateAndAddToSequenceLogChildsTeamAndClockByParent(turnoverMessage, turnoverId);

                // With no linked children, only the turnover edit is returned.
                if (!childsUpdateMessages.Any())
                {
                    return Wrap(turnoverMessageEdit);
                }

                var messages = new List<IdMessageBase> { turnoverMessageEdit };
                messages.AddRange(childsUpdateMessages);

                return Wrap(messages.ToArray());
            }

            return Wrap(turnoverMessageEdit);
        }

        public IdMessageBase[] AddSteal(int stealId, int turnoverId, int? playerId, DateTime timestampUtc)
        {
            var turnoverParent = GetActionMessage(turnoverId);
            var stealMessage = CreateLinkedActionMessage(turnoverParent, LiveStream.DataContracts.ActionType.Steal);
            // The steal belongs to the opponent of the team that lost the ball; a null player
            // becomes 0.
            stealMessage.TeamNumber = GetOpponentTeamNumber(turnoverParent.TeamNumber);
            stealMessage.PlayerId = playerId ?? 0;
            return Wrap(AddLinkedActionMessage(stealMessage, timestampUtc, stealId, turnoverId));
        }

        public IdMessageBase[] EditSteal(int stealId, int playerId, DateTime editedTimeUtc)
        {
            var stealMessage = GetActionMessage(stealId);
            var parentMessage = GetParentMessage(stealMessage);
            // The team is recomputed from the parent turnover, and the clock is copied from it.
            stealMessage.TeamNumber = GetOpponentTeamNumber(parentMessage.TeamNumber);
            stealMessage.PlayerId = playerId;
            stealMessage.SetGameTime(parentMessage);
            return Wrap(AddEditedLinkedActionMessage(stealMessage, editedTimeUtc, stealId));
        }

        public IdMessageBase[] RemoveAction(int gameActionId, DateTime deletedTimeUtc)
        {
            var actionMessage = GetActionMessage(gameActionId);
            // An unknown id is logged as an error and produces no messages.
            if (actionMessage == null)
            {
                Logger.Error("Trying to remove game action which is not being registered/logged. Action ID: {0}", gameActionId);
                return NoMessages;
            }

            // The action leaves the action log but is still sent once more, carrying its deletion
            // time. A deleted shot leaves the scorer before the score is stamped, so this message
            // no longer includes that shot's points.
            gameActionMessages.Remove(actionMessage.Id);

            actionMessage.DeletedUtc = deletedTimeUtc.ToUniversalTime();
            // Only scoring actions touch the scorer, using the message's team; RemoveShot ignores
            // a missed shot that never scored.
            if (actionMessage.ActionType.In(LiveStream.DataContracts.ActionType.TwoPoints, LiveStream.DataContracts.ActionType.ThreePoints,
                    LiveStream.DataContracts.ActionType.FreeThrow))
            {
                GetTeamScorer(actionMessage.TeamNumber).RemoveShot(gameActionId);
            }

            SetCurrentScore(actionMessage);
            // The deletion message carries the deletion time as CreatedAt and is registered in the
            // sequence log only.
            actionMessage.CreatedAt = deletedTimeUtc;
            AddSequenceMessage(actionMessage);

            switch (actionMessage.ActionType)
            {
                case LiveStream.DataContracts.ActionType.Block:
                {
                    var parentMessage = GetParentMessage(actionMessage);
                    // The parent shot is re-sent only when it actually had the Blocked qualifier.
                    // It is re-added as a system edit under its own domain id and follows the
                    // deletion in the result.
                    if (parentMessage.RemoveQualifier(LiveStream.DataContracts.ActionQualifier.Blocked))
                    {
                        SetMessageEdited(parentMessage, deletedTimeUtc, true);
                        return Wrap(actionMessage, AddActionMessage(parentMessage, deletedTimeUtc, GetMessageDomainId(parentMessage)));
                    }
                    break;
                }
            }

            return Wrap(actionMessage);
        }

        public IdMessageBase[] UpdateGameActionTime(int gameActionId, TimeSpan gameClockTime, DateTime timeEditedUtc)
        {
            var actionMessage = GetActionMessage(gameActionId);
            // Only the clock changes here; linked children keep their old clock.
            actionMessage.Clock = gameClockTime.ToDwhGameTime();

            return Wrap(AddEditedActionMessage(actionMessage, timeEditedUtc, gameActionId));
        }

        public IdMessageBase[] UpdateLocation(DateTime timeStampUtc, int gameActionId, CourtLocationInfoDto location)
        {
            var actionMessage = GetActionMessage(gameActionId);
            actionMessage.SetLocation(location);

            // For shots, the location decides two or three points. For example, a made two moved
            // beyond the arc becomes ThreePoints, and its scorer entry goes from 2 to 3. A missed
            // shot only changes type.
            if (actionMessage.ActionType.In(LiveStream.DataContracts.ActionType.TwoPoints,
                                            LiveStream.DataContracts.ActionType.ThreePoints))
            {
                var updatedActionType = location.Points == ScoringPointsDto.Two
                    ? LiveStream.DataContracts.ActionType.TwoPoints
                    : LiveStream.DataContracts.ActionType.ThreePoints;

                if (updatedActionType != actionMessage.ActionType)
                {
                    actionMessage.ActionType = updatedActionType;

                    if (actionMessage.IsSuccessful)
                    {
                        //Replace shot by new shot with updated type
                        var teamScorer = GetTeamScorer(actionMessage.TeamNumber);
                        teamScorer.RemoveShot(gameActionId);
                        teamScorer.AddShot(gameActionId, updatedActionType == LiveStream.DataContracts.ActionType.TwoPoints ? 2 : 3);
                    }
                }

                // Runs for every shot, so a location change can add or clear the paint qualifier
                // even when the type stays the same.
                ProcessPointsInPaint(actionMessage, location);
            }

            return Wrap(AddEditedActionMessage(actionMessage, timeStampUtc, gameActionId));
        }

        public void SetGeneralInfo(GeneralGameDetailsUpdatedEventDto @event)
        {
            gameInfo = @event.GameDetails;
        }

        public IEnumerable<IdMessageBase> FilterMessagesAllowedToBeStreamed(IEnumerable<IdMessageBase> inMessages)
        {
            // Before the match-complete message is known, everything passes.
            if (!MatchCompleteMessageId.HasValue)
            {
                return inMessages;
            }

            int matchCompleteMessageId = MatchCompleteMessageId.Value;

            // Once it is known, later messages are dropped. For example, with the complete message
            // at 900, a message with id 901 is filtered out.
            return inMessages.Where(m => m.MessageId <= matchCompleteMessageId);
        }

        public IdMessageBase[] MoveGameEvents(int eventTargetEventIdToInsertAfter, int[] eventGameEventIds)
        {
            var movedMessages = new List<ActionMessage>();
            // Each event is moved after the target in turn, and every message that MoveAfter
            // reports as moved is collected.
            foreach (int gameEventId in eventGameEventIds)
            {
                var actionMessage = gameActionMessages.GetByDomainId(gameEventId);
                movedMessages.AddRange(gameActionMessages.MoveAfter(actionMessage, eventTargetEventIdToInsertAfter));
            }

            foreach (ActionMessage movedMessage in movedMessages)
            {
                // Moved messages become system edits at DateTime.UtcNow, with rescored stamps, and
                // are re-registered in the sequence log only.
                SetMessageEdited(movedMessage, DateTime.UtcNow, true);
                AddSequenceMessage(movedMessage);
            }

            return Wrap(movedMessages);
        }

        private static IdMessageBase[] Wrap(params IdMessageBase[] messages)
        {
            // Returns the params array itself, so a single argument gives a one-element array.
            return messages;
        }

        private static IdMessageBase[] Wrap(IEnumerable<IdMessageBase> messages)
        {
            // Collects a lazy sequence, such as the Select in AddSubstitution, into an array,
            // which runs it at this point.
            return messages.ToArray();
        }

        private int GetMessageDomainId(ActionMessage message)
        {
            return gameActionMessages.GetDomainId(message);
        }

        /// <summary>
        /// Finds the team with the given number and returns the first other team. With teams 1 and
        /// 2, number 1 gives team 2. First throws when either team is missing.
        /// </summary>
        private Team GetOpponentTeam(int teamNumber)
        {
            var teams = teamsMessage.Teams;
            var team = teams.First(t => t.TeamNumber == teamNumber);
            return teams.First(t => t != team);
        }

        private int GetOpponentTeamNumber(int teamNumber)
        {
            return GetOpponentTeam(teamNumber).TeamNumber;
        }

        /// <summary>
        /// Stamps the running totals at the moment of the call, not the totals at the action's own
        /// game time.
        /// </summary>
        private void SetCurrentScore(ActionMessage actionMessage)
        {
            actionMessage.Score1 = scorer1.CurrentScore.ToString();
            actionMessage.Score2 = scorer2.CurrentScore.ToString();
        }

        private IdMessageBase[] UpdateAndAddToSequenceLogChildsTeamAndClockByParent(ActionMessage parent, int parentGameActionId)
        {
            //If the parent action time has changed then update linked actions based in their parent new time
            var childMessages = new List<IdMessageBase>();

            // Only steals, fouls-on, assists and blocks are realigned. Assists keep the parent's
            // team, while the other three take the opponent. Each gets the parent's clock and
            // becomes a system edit at the parent's actual time.
            var linkedActionMessages = gameActionMessages.GetLinkedActionMessages(parentGameActionId);

            foreach (KeyValuePair<int, ActionMessage> linkedActionMessage in linkedActionMessages)
            {
                int id = linkedActionMessage.Key;
                ActionMessage message = linkedActionMessage.Value;

                switch (message.ActionType)
                {
                    case LiveStream.DataContracts.ActionType.Steal:
                        message.TeamNumber = GetOpponentTeamNumber(parent.TeamNumber);
                        message.Clock = parent.Clock;
                        childMessages.Add(AddEditedLinkedActionMessage(message, parent.TimeActualUtc, id, true));
                        break;
                    case LiveStream.DataContracts.ActionType.FoulOn:
                        message.TeamNumber = GetOpponentTeamNumber(parent.TeamNumber);
                        message.Clock = parent.Clock;
                        childMessages.Add(AddEditedLinkedActionMessage(message, parent.TimeActualUtc, id, true));
                        break;
                    case LiveStream.DataContracts.ActionType.Assist:
                        message.TeamNumber = parent.TeamNumber;
                        message.Clock = parent.Clock;
                        childMessages.Add(AddEditedLinkedActionMessage(message, parent.TimeActualUtc, id, true));
                        break;
                    case LiveStream.DataContracts.ActionType.Block:
                        message.TeamNumber = GetOpponentTeamNumber(parent.TeamNumber);
                        message.Clock = parent.Clock;
                        childMessages.Add(AddEditedLinkedActionMessage(message, parent.TimeActualUtc, id, true));
                        break;
                }
            }

            return childMessages.ToArray();
        }

        private ActionMessage GetActionMessage(int gameActionDomainId)
        {
            // Looks up by the external domain game action id given in the incoming events.
            return gameActionMessages.GetByDomainId(gameActionDomainId);
        }

        private ActionMessage GetParentMessage(ActionMessage actionMessage)
        {
            // Looks up by the parent's internal message id stored in PreviousAction, not by its
            // domain id.
            return gameActionMessages.Get(actionMessage.PreviousAction);
        }

        private Team GetTeam(int teamNo)
        {
            // The teams message and a team entry are created on first use, so any team number
            // asked for gets its own entry.
            if (teamsMessage == null)
            {
                teamsMessage = new SetupTeamsMessage { Teams = new List<Team>() };
            }

            var team = teamsMessage.Teams.FirstOrDefault(t => t.TeamNumber == teamNo);
            if (team == null)
            {
                team = new Team { TeamNumber = teamNo };
                teamsMessage.Teams.Add(team);
            }

            return team;
        }

        private Team GetTeam(TeamIdDto teamId)
        {
            return GetTeam((int)teamId);
        }

        private void SetMessageEdited(ActionMessage actionMessage, DateTime timeEditedUtc, bool systemEdit)
        {
            // Marks the edit time, whether the system made the edit, and the current scores,
            // without registering the message anywhere.
            actionMessage.EditedUtc = timeEditedUtc.ToUniversalTime();
            actionMessage.IsSystemEdit = systemEdit;

            SetCurrentScore(actionMessage);
        }

        private void SetMessageInserted(ActionMessage actionMessage, DateTime timeInserted)
        {
            // Marks the insert time and the current scores, without registering the message
            // anywhere.
            actionMessage.InsertedUtc = timeInserted.ToUniversalTime();

            SetCurrentScore(actionMessage);
        }

        private IdMessageBase AddSequenceMessage(IdMessageBase message)
        {
            sequenceLog.RegisterMessage(message);
            return message;
        }

        private ActionMessage AddActionMessage(ActionMessage actionMessage, DateTime timestampUtc, int? gameActionId = null, bool edit = false)
        {
            // Scores are stamped and the message is registered in the sequence log before it goes
            // into the action log; edit true lets the same domain id be added again as an edit.
            SetCurrentScore(actionMessage);
            AddSequenceMessage(actionMessage);
            actionMessage.CreatedAt = timestampUtc;

            return gameActionMessages.Add(actionMessage, gameActionId, edit);
        }

        private ActionMessage AddLinkedActionMessage(ActionMessage actionMessage, DateTime timestampUtc, int gameActionId, int parentActionDomainId, int orderNumberOffset = 1)
        {
            SetCurrentScore(actionMessage);
            AddSequenceMessage(actionMessage);
            actionMessage.CreatedAt = timestampUtc;

            // The child gets the given domain id, is tied to the parent's domain id, and is placed
            // by the order offset.
            return gameActionMessages.AddLinked(actionMessage, gameActionId, parentActionDomainId, orderNumberOffset);
        }

        private IdMessageBase AddInsertedActionMessage(GameActionRelativePositionDto position, int gameActionId, ActionMessage actionMessage, DateTime timeInsertedUtc)
        {
            SetMessageInserted(actionMessage, timeInsertedUtc);
            AddSequenceMessage(actionMessage);
            actionMessage.CreatedAt = timeInsertedUtc;

            // Placement is given by the anchor domain id and the before or after order from
            // position.
            return gameActionMessages.Insert(actionMessage, gameActionId, position.GameActionId, position.Order);
        }

        private IdMessageBase AddEditedActionMessage(ActionMessage actionMessage, DateTime timeEditedUtc, int originalDomainActionId, bool systemEdit = false)
        {
            SetMessageEdited(actionMessage, timeEditedUtc, systemEdit);

            // Edits reuse the add path with edit true, after the edit time, system flag and scores
            // are set.
            return AddActionMessage(actionMessage, timeEditedUtc, originalDomainActionId, true);
        }

        private IdMessageBase AddEditedLinkedActionMessage(ActionMessage actionMessage, DateTime timeEditedUtc, int gameActionId, bool systemEdit = false)
        {
            SetMessageEdited(actionMessage, timeEditedUtc, systemEdit);

            AddSequenceMessage(actionMessage);
            actionMessage.CreatedAt = timeEditedUtc;

            // Linked edits are recorded through EditLinked instead of the plain add path.
            return gameActionMessages.EditLinked(actionMessage, gameActionId);
        }

        private GameActionTimeInfoDto GetPeriodStartTime(DateTime timeStampUtc)
        {
            // Period start puts the clock at the current period's full length.
            return new GameActionTimeInfoDto { Period = currentPeriod, GameTime = currentPeriod.Length, ActualTimeUtc = timeStampUtc };
        }

        private GameActionTimeInfoDto GetInGameTime(ClockStateDto clockStateDto)
        {
            return GetInGameTime(clockStateDto.TimeStampUtc, clockStateDto.RemainingTime);
        }

        private GameActionTimeInfoDto GetInGameTime(DateTime timeStampUtc, TimeSpan gameClockTime)
        {
            return new GameActionTimeInfoDto { Period = currentPeriod, ActualTimeUtc = timeStampUtc, GameTime = gameClockTime };
        }

        private GameActionTimeInfoDto GetPeriodEndTime(DateTime timeStampUtc)
        {
            // Period end puts the clock at zero.
            return new GameActionTimeInfoDto { Period = currentPeriod, GameTime = TimeSpan.Zero, ActualTimeUtc = timeStampUtc };
        }

        private ActionMessage CreateActionMessage(GameActionTimeInfoDto gameTime, LiveStream.DataContracts.ActionType actionType)
        {
            return CreateActionMessage(gameTime, actionType, LiveStream.DataContracts.ActionSubtype.None, TeamIdDto.Unspecified);
        }

        private ActionMessage CreateActionMessage(GameActionTimeInfoDto gameTime, LiveStream.DataContracts.ActionType actionType, TeamIdDto teamId, bool succeeded = true)
        {
            return CreateActionMessage(gameTime, actionType, LiveStream.DataContracts.ActionSubtype.None, teamId, succeeded);
        }

        private ActionMessage CreateActionMessage(GameActionTimeInfoDto gameTime, LiveStream.DataContracts.ActionType actionType, LiveStream.DataContracts.ActionSubtype subType, TeamIdDto teamId = TeamIdDto.Unspecified, bool succeeded = true)
        {
            var actionMessage = CreateActionMessage(actionType, subType, teamId, succeeded);
            actionMessage.SetGameTime(gameTime);
            return actionMessage;
        }

        private ActionMessage CreateActionMessage(LiveStream.DataContracts.ActionType actionType, LiveStream.DataContracts.ActionSubtype subType = LiveStream.DataContracts.ActionSubtype.None, TeamIdDto teamId = TeamIdDto.Unspecified, bool succeeded = true)
        {
            // The shot clock is always zero. The team is set only when one is specified, so
            // team-less actions such as the opening jump ball keep the default team number.
            var actionMessage = new ActionMessage
            {
                ActionType = actionType,
                SubType = subType,
                ShotClock = TimeSpan.Zero.ToDwhGameTime(), //CORE games does not support shot clock
                IsSuccessful = succeeded
            };

            actionMessage.SetShootingSides(team1ShootingSide, team2ShootingSide);

            if (teamId != TeamIdDto.Unspecified)
            {
                actionMessage.TeamNumber = (int)teamId;
            }
            return actionMessage;
        }

        private ActionMessage CreateInsertedActionMessage(LiveStream.DataContracts.ActionType actionType, GameActionTimeInfoDto gameTime, TeamIdDto teamId, int realtiveToActionId, bool succeeded = true)
        {
            // Shooting sides start from the current sides and are replaced by the anchor's sides
            // when the anchor is found.
            var actionMessage = CreateActionMessage(gameTime, actionType, LiveStream.DataContracts.ActionSubtype.None, teamId, succeeded);

            ActionMessage relativeActionMessage = GetActionMessage(realtiveToActionId);
            if (relativeActionMessage != null)
            {
                actionMessage.SetShootingSides(relativeActionMessage.Team1ShootingSide, relativeActionMessage.Team2ShootingSide);
            }

            if (teamId != TeamIdDto.Unspecified)
            {
                actionMessage.TeamNumber = (int)teamId;
            }

            return actionMessage;
        }

        private ActionMessage CreateLinkedActionMessage(ActionMessage parent, LiveStream.DataContracts.ActionType actionType, int orderNumberShift = 1)
        {
            // The child copies the parent's period, time and clocks, and its order number is the
            // parent's plus the shift; it has no team or player until the caller sets them.
            var sub = new ActionMessage
            {
                ActionType = actionType,
                PreviousAction = parent.Id,
                PeriodType = parent.PeriodType,
                Period = parent.Period,
                TimeActualUtc = parent.TimeActualUtc,
                ShotClock = parent.ShotClock,
                Clock = parent.Clock,
                IsSuccessful = true,
                OrderNumber = parent.OrderNumber + orderNumberShift
            };

            sub.SetShootingSides(team1ShootingSide, team2ShootingSide);

            // A child of an inserted action carries the same insert time.
            if (parent.WasInserted)
            {
                sub.InsertedUtc = parent.InsertedUtc;
            }

            return sub;
        }

        private ActionMessage CreateLinkedActionMessage(ActionMessage parent, LiveStream.DataContracts.ActionType actionType, GameActionTimeInfoDto gameTime, int orderNumberShift = 1)
        {
            // Unlike the other overload, the time comes from the event, not from the parent, and
            // insert time is not inherited.
            var sub = new ActionMessage
            {
                ActionType = actionType,
                PreviousAction = parent.Id,
                ShotClock = TimeSpan.Zero.ToDwhGameTime(),
                IsSuccessful = true,
                OrderNumber = parent.OrderNumber + orderNumberShift,
            };

            sub.SetShootingSides(team1ShootingSide, team2ShootingSide);
            sub.SetGameTime(gameTime);
            return sub;
        }

        private static LiveStream.DataContracts.ActionQualifier FreeThrowCountToFoulQualifier(int freeThrowCount)
        {
            switch (freeThrowCount)
            {
                case 1: return LiveStream.DataContracts.ActionQualifier.Freethrow1;
                case 2: return LiveStream.DataContracts.ActionQualifier.Freethrow2;
                case 3: return LiveStream.DataContracts.ActionQualifier.Freethrow3;
            }

            throw new ArgumentOutOfRangeException(nameof(freeThrowCount));
        }

        /// <summary>
        /// Row is sequence length minus one, column is sequence number minus one. For example, the
        /// second throw of three reads [2][1], which is SecondOf3.
        /// </summary>
        private static readonly LiveStream.DataContracts.ActionSubtype[][] FreeThrowTypeIndex =
        {
            new[] {LiveStream.DataContracts.ActionSubtype.FirstOf1},
            new[] {LiveStream.DataContracts.ActionSubtype.FirstOf2, LiveStream.DataContracts.ActionSubtype.SecondOf2},
            new[] {LiveStream.DataContracts.ActionSubtype.FirstOf3, LiveStream.DataContracts.ActionSubtype.SecondOf3, LiveStream.DataContracts.ActionSubtype.ThirdOf3}
        };

        private static LiveStream.DataContracts.ActionSubtype GetFreeThrowType(int sequenceNumber, int sequenceLength)
        {
            // The length must be 1 to 3 and the number 1 to the length; for example, number 3 with
            // length 2 is rejected.
            Guard.ArgumentWithinRange(sequenceLength, 1, 3, nameof(sequenceLength));
            Guard.ArgumentWithinRange(sequenceNumber, 1, sequenceLength, nameof(sequenceNumber));

            return FreeThrowTypeIndex[sequenceLength - 1][sequenceNumber - 1];
        }

        /// <summary>
        /// Keeps the points of each scored action by domain id and re-sums them on every change.
        /// For example, shots 10:2, 11:3 and 12:1 give 6.
        /// </summary>
        private class Scorer
        {
            private readonly Dictionary<int, int> scoredPoints = new Dictionary<int, int>();
            public int CurrentScore { get; private set; }

            public void Reset()
            {
                scoredPoints.Clear();
                CurrentScore = 0;
            }

            public void AddShot(int gameActionId, int points)
            {
                // Dictionary.Add throws when the id is already present, so each action scores at
                // most once.
                scoredPoints.Add(gameActionId, points);
                Recalculate();
            }

            public void RemoveShot(int gameActionId)
            {
                // Removing an id that never scored leaves the total unchanged and skips the
                // re-sum.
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
        /// Immutable snapshot of the game clock: the remaining time at a moment, and whether the
        /// clock was running then.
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

            public TimeSpan GetRemainingTimeAt(DateTime actualTimeUtc)
            {
                if (!IsRunning)
                {
                    // A stopped clock keeps reporting the remaining time from the snapshot.
                    return RemainingTime;
                }

                // Elapsed real time is taken off the snapshot and clamped at zero. For example,
                // 0:05 left and 8 seconds later gives 0:00.
                var elapsed = actualTimeUtc - TimeStamp;
                var estimatedRemainingTime = RemainingTime - elapsed;
                return estimatedRemainingTime >= TimeSpan.Zero
                    ? estimatedRemainingTime
                    : TimeSpan.Zero;

            }
        }
    }
}

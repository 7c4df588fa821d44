/*
 * Keeps a live, lock-protected cache of the TV feed for one basketball match and updates it from
 * game events and data warehouse fixtures. Every public Apply method takes the shared lock and
 * changes the cached status, setup, teams, officials, summary and box score messages. For game
 * actions it also builds an ActionMessage and passes it to RegisterActionMessage. That method
 * stamps the current team scores on the message, stores it in the action log (linked to a parent
 * action when one is given) and rebuilds the play-by-play from the log. Readers get results
 * through GetActionMessages and GetLastMessageClone under the same lock. Scoring events first
 * update the per-team Scorer, keyed by game action id, and then register the message, so each
 * message carries the score after itself. Edits to a parent action push its new team and clock
 * down to the linked steal, foul-on, assist and block messages.
 */
#region using directives

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.Altavel.BoxScore.Model;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Clock;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Fouls;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.PeriodControl;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Shots;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Substitutions;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Timeouts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Turnovers;
using QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.RestClients.DataContracts;
using QuadeTra.LiveStats.Basketball.TvFeed.DataContracts;
using MatchStatus = QuadeTra.LiveStats.Basketball.TvFeed.DataContracts.MatchStatus;
using QuadeTra.LiveStats.Basketball.Altavel.TvFeed.Extensions;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Basketball.Altavel.BoxScore;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.JumpBalls;
using QuadeTra.LiveStats.Basketball.Altavel.ScoreAggregator.Models;
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Altavel.Countries;
using QuadeTra.LiveStats.Utils.Extensions;

#endregion using directives

namespace QuadeTra.LiveStats.Basketball.Altavel.TvFeed.Aggregators
{
    /// <summary>
    /// Holds per-match state between calls. IsRebootstrapping and StartRebootstrapping come from
    /// AggregatedValueBase. The private helpers take no lock, so they must be called from code that
    /// already holds sync.
    /// </summary>
    public class TvFeedAggregatedValue : AggregatedValueBase
    {
        #region instance fields

        /// <summary>
        /// The store of every registered action message. RegisterActionMessage writes to it, and it
        /// is read by domain id (the event's game action id), by tv-feed action id, by sequence id
        /// and through parent-child links. RebuildPlayByPlayMessage walks it from tv-feed id 1 up
        /// to LastTvFeedId.
        /// </summary>
        private readonly ActionMessageLog actionMessageLog;
        /// <summary>
        /// The one lock guarding all mutable fields below. Readers and almost all Apply methods
        /// take it. Private helpers assume the caller already holds it and never take it
        /// themselves.
        /// </summary>
        private readonly object sync;

        /// <summary>
        /// Running score per team. Shots are added, edited and removed by game action id, and
        /// CurrentScore is copied into the status message and onto each registered action message.
        /// Clear resets these objects in place because the fields are readonly.
        /// </summary>
        private readonly Scorer team1Scorer;
        private readonly Scorer team2Scorer;
        /// <summary>
        /// Set only by ApplyPeriodStatusChanged and null until the first period event. It becomes
        /// the Period of every game-time DTO built here, and it selects the period box score that
        /// supplies the foul counts in the status message.
        /// </summary>
        private PeriodInfoDto currentPeriodInfoDto;
        /// <summary>
        /// The last game rules received. It is passed to every SetGameTime call that takes rules,
        /// and it stays null until ApplyGameRulesChanged runs.
        /// </summary>
        private GameRulesInfoDto currentRules;
        /// <summary>
        /// Cached snapshots, one per feed message type. The Apply methods mutate them in place or
        /// replace them, and GetLastMessageClone hands out their Clone() results.
        /// </summary>
        private BoxScoreMessage lastBoxScoreMessage;
        private MatchInformationMessage lastMatchInformationMessage;
        private OfficialsMessage lastOfficialsMessage;
        private SetupMessage lastSetupMessage;
        private StatusMessage lastStatusMessage;
        private SummaryMessage lastSummaryMessage;
        private TeamsMessage lastTeamsMessage;
        private PlayByPlayMessage lastPlayByPlayMessage;

        /// <summary>
        /// Stays null until ApplyCompetitionStats runs. For this type, and for standings and
        /// schedule below, GetLastMessageClone returns null instead of throwing.
        /// </summary>
        private CompetitionStatisticsMessage competitionStatisticsMessage;

        private StandingsMessage standingsMessage;

        private ScheduleMessage scheduleMessage;

        /// <summary>
        /// The current shooting direction of each team. CreateActionMessage stamps it onto every
        /// new action. It stays Unspecified until ApplyTeamShootingDirectionUpdated runs.
        /// </summary>
        private ActionSide team1ShootingDirection = ActionSide.Unspecified;
        private ActionSide team2ShootingDirection = ActionSide.Unspecified;

        /// <summary>
        /// The time of the first InProgress status. It is set once per match (reset by Clear) and
        /// is the base for the actual-duration minutes in the summary.
        /// </summary>
        private DateTime? matchStartTimeUtc;
        /// <summary>
        /// Set only by ApplyLicensOptionsSet. ApplyFreeThrowAutoReboundRegistered reads its
        /// auto-rebound flag.
        /// </summary>
        private LicenseOptionsDto licenseOptions;

        /// <summary>
        /// The last clock snapshot: RemainingTime as of TimeStampUtc, plus whether the clock was
        /// running then. GetCurrentGameTime works out the clock at any later moment from it. The
        /// clock events and a Pending period status replace it.
        /// </summary>
        private ClockStateDto clockState;

        #endregion instance fields

        /// <summary>
        /// Reads the log's last sequence id under the lock. A caller that later passes this value
        /// to GetActionMessages only gets actions registered after the read, because each call
        /// takes the lock separately.
        /// </summary>
        public int LatestActionSequenceId
        {
            get
            {
                lock (sync)
                {
                    return actionMessageLog.LastSequenceId;
                }
            }
        }

        /// <summary>
        /// Starts the eight core messages as empty instances, so GetLastMessageClone never returns
        /// null for them. The three data-warehouse messages start null and are only filled by their
        /// Apply methods.
        /// </summary>
        public TvFeedAggregatedValue()
        {
            actionMessageLog = new ActionMessageLog();
            lastStatusMessage = new StatusMessage();
            lastSetupMessage = new SetupMessage();
            lastMatchInformationMessage = new MatchInformationMessage();
            lastTeamsMessage = new TeamsMessage();
            lastOfficialsMessage = new OfficialsMessage();
            lastSummaryMessage = new SummaryMessage();
            lastBoxScoreMessage = new BoxScoreMessage();
            lastPlayByPlayMessage = new PlayByPlayMessage();

            competitionStatisticsMessage = null;

            standingsMessage = null;

            scheduleMessage = null;

            team1Scorer = new Scorer();
            team2Scorer = new Scorer();

            sync = new object();
        }

        /// <summary>
        /// Clears all cached state before the base class starts rebootstrapping, so replayed events
        /// rebuild the feed from empty instead of adding onto old actions and scores. While
        /// IsRebootstrapping is true, UpdateLastStatusMessageFouls does nothing.
        /// </summary>
        public override void StartRebootstrapping()
        {
            Clear();

            base.StartRebootstrapping();
        }

        /// <summary>
        /// Resets every message and the per-match state to the value it had when constructed. This
        /// method takes the lock itself. clockState and the running Duration totals in the
        /// summary are rebuilt by fresh messages or by later events.
        /// </summary>
        public void Clear()
        {
            lock (sync)
            {
                lastStatusMessage = new StatusMessage();
                lastSetupMessage = new SetupMessage();
                lastMatchInformationMessage = new MatchInformationMessage();
                lastTeamsMessage = new TeamsMessage();
                lastOfficialsMessage = new OfficialsMessage();
                lastSummaryMessage = new SummaryMessage();
                lastBoxScoreMessage = new BoxScoreMessage();
                lastPlayByPlayMessage = new PlayByPlayMessage();
                competitionStatisticsMessage = null;

                standingsMessage = null;

                scheduleMessage = null;

                // Reset is used instead of new instances because the scorer fields are readonly.
                team1Scorer.Reset();
                team2Scorer.Reset();

                // Emptying the log also resets what LatestActionSequenceId and
                // RebuildPlayByPlayMessage will see, since both read from it.
                actionMessageLog.Clear();
                currentPeriodInfoDto = null;
                currentRules = null;
                team1ShootingDirection = ActionSide.Unspecified;
                team2ShootingDirection = ActionSide.Unspecified;
                matchStartTimeUtc = null;
                licenseOptions = null;
            }
        }

        /// <summary>
        /// Returns the log entries that come after fromMessageIdExclusive, read under the lock so
        /// no Apply call can add to the log halfway through.
        /// </summary>
        public ActionMessage[] GetActionMessages(int fromMessageIdExclusive)
        {
            lock (sync)
            {
                return actionMessageLog.GetCloneMessages(fromMessageIdExclusive);
            }
        }

        /// <summary>
        /// Maps a feed message type to its cached message and returns its Clone() result, taken
        /// under the lock so that no Apply call changes the message during the clone. The cs, sd
        /// and sc types give null until their fixture data has been applied. Any type not in the
        /// switch throws.
        /// </summary>
        public QuadeTra.LiveStats.TvFeed.MessageBase GetLastMessageClone(MessageType type)
        {
            lock (sync)
            {
                switch (type)
                {
                    case MessageType.st:
                        return lastStatusMessage.Clone();
                    case MessageType.se:
                        return lastSetupMessage.Clone();
                    case MessageType.mi:
                        return lastMatchInformationMessage.Clone();
                    case MessageType.te:
                        return lastTeamsMessage.Clone();
                    case MessageType.of:
                        return lastOfficialsMessage.Clone();
                    case MessageType.su:
                        return lastSummaryMessage.Clone();
                    case MessageType.box:
                        return lastBoxScoreMessage.Clone();
                    case MessageType.pbp:
                        return lastPlayByPlayMessage.Clone();
                    case MessageType.cs:
                        return competitionStatisticsMessage?.Clone();
                    case MessageType.sd:
                        return standingsMessage?.Clone();
                    case MessageType.sc:
                        return scheduleMessage?.Clone();
                    default:
                        throw new InvalidOperationException($"Invalid message type requested: {type}");
                }
            }
        }

        #region apply general data methods

        /// <summary>
        /// Replaces the whole competition statistics message. If MatchInformation, Teams or
        /// TeamsCollection is null, the null-conditional chain stops before ToArray and Teams is
        /// set to null.
        /// </summary>
        public void ApplyCompetitionStats(Fixture dwhFixture)
        {
            lock (sync)
            {
                competitionStatisticsMessage = new CompetitionStatisticsMessage()
                {
                    Teams = dwhFixture.MatchInformation?.Teams?.TeamsCollection
                        ?.Select(t => t.ToTvFeedCompetitionStatistics()).ToArray()
                };
            }
        }

        /// <summary>
        /// Replaces the standings message. When the fixture has no standings, the Standings array
        /// becomes null instead of empty.
        /// </summary>
        public void ApplyStandings(Fixture dwhFixture)
        {
            lock (sync)
            {
                standingsMessage = new StandingsMessage
                {
                    Standings = dwhFixture.Standings?.Select(s => s.ToTvFeedStandings()).ToArray()
                };
            }
        }

        /// <summary>
        /// Replaces the schedule message. A fixture with no scheduled matches gives a null
        /// ScheduledMatches array.
        /// </summary>
        public void ApplySchedule(Fixture dwhFixture)
        {
            lock (sync)
            {
                scheduleMessage = new ScheduleMessage
                {
                    ScheduledMatches = dwhFixture.ScheduledMatches?.Select(m => m.ToTvFeedSchedule()).ToArray()
                };
            }
        }

        /// <summary>
        /// Updates the match information message in place. A null fixture or missing match
        /// information is passed straight to Update as null.
        /// </summary>
        public void ApplyGameDetailsData(Fixture dwhFixture)
        {
            lock (sync)
            {
                lastMatchInformationMessage.Update(dwhFixture?.MatchInformation);
            }
        }

        /// <summary>
        /// Both teams are updated from the same fixture. Each cached team picks its own entry by
        /// TeamNumber inside ApplyTeamDetails.
        /// </summary>
        public void ApplyTeamsData(Fixture dwFixture)
        {
            lock (sync)
            {
                ApplyTeamDetails(GetLastTeamsMessageTeam(1), dwFixture);
                ApplyTeamDetails(GetLastTeamsMessageTeam(2), dwFixture);
            }
        }

        /// <summary>
        /// Finds the fixture team whose TeamNumber equals the cached team's TeamNumber and copies
        /// its details. If no team matches, or any link in the chain is null, the cached team is
        /// left as it was. With duplicate team numbers, the first entry wins.
        /// </summary>
        private void ApplyTeamDetails(TeamsMessageTeam team, Fixture dwFixture)
        {
            var dataWarehouseDetailsForTeam = dwFixture?.MatchInformation?.Teams?.TeamsCollection?
                .FirstOrDefault(t => t.TeamNumber == team.TeamNumber)?.Details;

            if (dataWarehouseDetailsForTeam != null)
            {
                team.Detail.Update(dataWarehouseDetailsForTeam);
            }
        }

        /// <summary>
        /// Rebuilds both teams' totals, player lines and per-period box scores from the aggregated
        /// box score. Index 0 is team 1 and index 1 is team 2, each paired with that team's scoring
        /// statistics.
        /// </summary>
        public void ApplyBoxScoreUpdated(AdvancedBoxScore eventArgsBoxScore, ScoringStatistics scoringStats)
        {
            lock (sync)
            {
                lastBoxScoreMessage.Teams[0].Total.Team =
                    eventArgsBoxScore.Total.Team1BoxScore.ToBoxScoreMessageTeamStats(scoringStats.Team1);

                lastBoxScoreMessage.Teams[0].Total.Players = eventArgsBoxScore.Total.Team1BoxScore
                    .GetAllPlayersBoxScoreEntires().Select(e => e.ToBoxScoreMessagePlayerStats()).ToArray();

                lastBoxScoreMessage.Teams[0].Periods = eventArgsBoxScore.PeriodBoxScores
                    .Select(pbx => pbx.ToPeriodBoxScore(scoringStats, TeamIdDto.Team1)).ToArray();

                lastBoxScoreMessage.Teams[1].Total.Team =
                    eventArgsBoxScore.Total.Team2BoxScore.ToBoxScoreMessageTeamStats(scoringStats.Team2);

                lastBoxScoreMessage.Teams[1].Total.Players = eventArgsBoxScore.Total.Team2BoxScore
                    .GetAllPlayersBoxScoreEntires().Select(e => e.ToBoxScoreMessagePlayerStats()).ToArray();

                lastBoxScoreMessage.Teams[1].Periods = eventArgsBoxScore.PeriodBoxScores
                    .Select(pbx => pbx.ToPeriodBoxScore(scoringStats, TeamIdDto.Team2)).ToArray();

                // This runs last because the status message's foul counts are read from the period
                // box scores that were just written above.
                UpdateLastStatusMessageFouls();
            }
        }

        /// <summary>
        /// Only stores the options. Their one reader is the free-throw auto-rebound handler.
        /// </summary>
        public void ApplyLicensOptionsSet(LicenseOptionsSetEventDto eventDto)
        {
            licenseOptions = eventDto.Options;
        }

        #endregion apply general data methods

        #region internal helper functions

        /// <summary>
        /// Re-times and re-teams the linked child actions after their parent's clock or team has
        /// changed. Steal, foul-on and block take the opponent of the parent's team, and an assist
        /// keeps the parent's team. Each one gets the parent's game time. Children of any other
        /// type are left out of the result, so the callers never re-register them. Example: a
        /// turnover moved to team 2 gives its steal team 1.
        /// </summary>
        private ActionMessage[] UpdateChildEventsTeamAndClockByParent(GameActionTimeInfoDto parentClock, TeamIdDto parentTeamId, ActionMessage[] childs)
        {
            var result = new List<ActionMessage>();
            foreach (var c in childs)
            {
                switch (c.ActionType)
                {
                    case ActionType.Steal:
                        c.TeamNumber = parentTeamId.Opponent().ToDataContractFormat();
                        c.SetGameTime(parentClock, this.currentRules);
                        result.Add(c);
                        break;
                    case ActionType.FoulOn:
                        c.TeamNumber = parentTeamId.Opponent().ToDataContractFormat();
                        c.SetGameTime(parentClock, this.currentRules);
                        result.Add(c);
                        break;
                    case ActionType.Assist:
                        c.TeamNumber = parentTeamId.ToDataContractFormat();
                        c.SetGameTime(parentClock, this.currentRules);
                        result.Add(c);
                        break;
                    case ActionType.Block:
                        c.TeamNumber = parentTeamId.Opponent().ToDataContractFormat();
                        c.SetGameTime(parentClock, this.currentRules);
                        result.Add(c);
                        break;
                }
            }

            return result.ToArray();
        }

        /// <summary>
        /// Rebuilds the play-by-play from scratch on every non-administrative registration. It
        /// fetches tv-feed ids 1 to LastTvFeedId, drops deleted actions, sorts by MatchTime and
        /// converts each one. LINQ OrderBy is stable, so actions with equal MatchTime keep their
        /// tv-feed id order. Example: ids 1–3 with id 2 deleted give two actions. The cost grows
        /// with the size of the log.
        /// </summary>
        private void RebuildPlayByPlayMessage()
        {
            var messages = new List<ActionMessage>();
            for (var i = 1; i <= actionMessageLog.LastTvFeedId; i++)
            {
                messages.Add(actionMessageLog.GetCloneMessageByTvFeedActionId(i));
            }

            var newPbpActions = messages.Where(m => !m.IsDeleted).OrderBy(action => action.MatchTime).Select(action => action.ToPlayByPlayAction());
            lastPlayByPlayMessage = new PlayByPlayMessage() { Actions = newPbpActions.ToArray() };
        }

        /// <summary>
        /// Swaps team numbers 1 and 2. A null team fails the guard, and any other value throws
        /// ArgumentOutOfRangeException, so a message with an unset team cannot get an opponent.
        /// </summary>
        private int GetOponentTeam(int? teamId)
        {
            Guard.ArgumentNotNull(teamId, nameof(teamId));

            switch (teamId)
            {
                case 1: return 2;
                case 2: return 1;
                default:
                    throw new ArgumentOutOfRangeException(nameof(teamId));
            }
        }

        /// <summary>
        /// The guard only allows 1 or 2, so scoring events with an unspecified team throw here
        /// before any score changes.
        /// </summary>
        private Scorer GetTeamScorer(int teamId)
        {
            Guard.ArgumentWithinRange(teamId, 1, 2, nameof(teamId));

            return teamId == 1 ? team1Scorer : team2Scorer;
        }

        /// <summary>
        /// Team number 1 maps to index 0, and every other value, not only 2, maps to index 1.
        /// </summary>
        private TeamsMessageTeam GetLastTeamsMessageTeam(int teamId)
        {
            var index = teamId == 1 ? 0 : 1;
            var team = lastTeamsMessage.Teams[index];
            return team;
        }

        /// <summary>
        /// Sets each team's status foul count to the team fouls plus the personal fouls in the
        /// current period's box score. Example: 2 team fouls and 3 personal fouls give 5. Nothing
        /// changes during rebootstrapping or before any period is known. A team with no box score
        /// entry for the period keeps its old count.
        /// </summary>
        private void UpdateLastStatusMessageFouls()
        {
            if (!IsRebootstrapping && currentPeriodInfoDto != null)
            {
                var team1Stats = lastBoxScoreMessage.Teams[0].GetPeriodBoxScore(currentPeriodInfoDto);
                if (team1Stats != null)
                {
                    lastStatusMessage.Scores[0].Fouls = team1Stats.Team.FoulsTeam + team1Stats.Team.FoulsPersonal;
                }

                var team2Stats = lastBoxScoreMessage.Teams[1].GetPeriodBoxScore(currentPeriodInfoDto);
                if (team2Stats != null)
                {
                    lastStatusMessage.Scores[1].Fouls = team2Stats.Team.FoulsTeam + team2Stats.Team.FoulsPersonal;
                }
            }
        }

        /// <summary>
        /// Works out the game clock at the given moment from the last clock snapshot. With no
        /// snapshot yet, the status clock and running flag are left as they were.
        /// </summary>
        private void UpdateLastStatusMessageTime(DateTime atTimeUtc)
        {
            var gameClockTime = GetCurrentGameTime(atTimeUtc);
            if (gameClockTime != null)
            {
                UpdateLastStatusMessageTime(gameClockTime.Value);
            }
        }

        /// <summary>
        /// The running flag is written as false when no clock snapshot exists yet.
        /// </summary>
        private void UpdateLastStatusMessageTime(TimeSpan gameTime)
        {
            lastStatusMessage.Clock = gameTime.ToDataContractFormat();
            lastStatusMessage.ClockRunning = (clockState?.IsRunning ?? false).ToDataContractFormat();
        }

        /// <summary>
        /// Copies both scorers' totals into the status message. Every handler that changes a scorer
        /// calls this afterwards so the two stay in step.
        /// </summary>
        private void UpdateLastStatusMessageFromScorers()
        {
            lastStatusMessage.Scores[0].Score = team1Scorer.CurrentScore;
            lastStatusMessage.Scores[1].Score = team2Scorer.CurrentScore;
        }

        /// <summary>
        /// Builds game-time info from an explicit clock value, tied to the current period.
        /// </summary>
        private GameActionTimeInfoDto GetInGameTime(DateTime timeStampUtc, TimeSpan gameClockTime)
        {
            return new GameActionTimeInfoDto
            {
                Period = currentPeriodInfoDto,
                ActualTimeUtc = timeStampUtc,
                GameTime = gameClockTime,
            };
        }

        /// <summary>
        /// Used for status and period messages that come with no clock value. It reports the full
        /// period length while the period is Pending or Started and the match is not Complete,
        /// Cancelled, Finished or Protested, and zero in all other cases. Example: a 10-minute
        /// period that is Pending gives 10:00.
        /// </summary>
        private GameActionTimeInfoDto GetInGameTime(DateTime timeStampUtc)
        {
            var actualClockTime = TimeSpan.Zero;

            if (lastStatusMessage?.PeriodStatus == PeriodStatus.Pending ||
                lastStatusMessage?.PeriodStatus == PeriodStatus.Started)
            {
                if (lastStatusMessage?.Status != MatchStatus.Complete &&
                    lastStatusMessage?.Status != MatchStatus.Cancelled &&
                    lastStatusMessage?.Status != MatchStatus.Finished &&
                    lastStatusMessage?.Status != MatchStatus.Protested)
                {
                    actualClockTime = currentPeriodInfoDto.Length;
                }
            }

            return new GameActionTimeInfoDto
            {
                Period = currentPeriodInfoDto,
                ActualTimeUtc = timeStampUtc,
                GameTime = actualClockTime,
            };
        }

        /// <summary>
        /// Central registration path. It stamps the current scores, links the message to a parent
        /// when one is given, stores it under the optional domain id and rebuilds the play-by-play.
        /// Edits and deletions come back through here with the same domain id as the original
        /// action.
        /// </summary>
        private void RegisterActionMessage(ActionMessage message, int? domainId = null, ActionMessage masterActionMessage = null)
        {
            // The score is copied at registration time. Handlers update the scorer first, so a
            // scoring action carries the score that includes its own points.
            SetActionMessageCurrentScore(message);

            if (masterActionMessage != null)
            {
                // The link to the parent is its ActionNumber. CloneParentActionMessage later uses
                // this value as a tv-feed action id lookup.
                message.PreviousActionId = masterActionMessage.ActionNumber;
            }

            if (masterActionMessage == null)
            {
                actionMessageLog.AddMessage(message, domainId);
            }
            else
            {
                actionMessageLog.AddLinkedMessage(message, domainId, masterActionMessage);
            }

            // Messages flagged IsAdministrativeAction are logged but do not trigger a play-by-play
            // rebuild.
            if (!message.IsAdministrativeAction)
            {
                RebuildPlayByPlayMessage();
            }
        }

        /// <summary>
        /// This throws when the child is null or has no parent link. The Edited handlers only call
        /// it once the lookup has found the child.
        /// </summary>
        private ActionMessage CloneParentActionMessage(ActionMessage linkedChildActionMessage)
        {
            Guard.ArgumentNotNull(linkedChildActionMessage, nameof(linkedChildActionMessage));
            Guard.ArgumentGreaterThan(linkedChildActionMessage.PreviousActionId, 0,
                $"{nameof(linkedChildActionMessage)}.{nameof(ActionMessage.PreviousActionId)}");

            // PreviousActionId holds the parent's ActionNumber, which this lookup treats as the
            // tv-feed action id.
            return actionMessageLog.GetCloneMessageByTvFeedActionId(linkedChildActionMessage.PreviousActionId);
        }

        /// <summary>
        /// Looks up an action by the game action id it was registered with. Every caller treats a
        /// null result as an unknown action and does nothing.
        /// </summary>
        private ActionMessage CloneActionMessageByDomainId(int domainId)
        {
            return actionMessageLog.GetCloneMessageByDomainId(domainId);
        }

        /// <summary>
        /// Rows are indexed by sequence length minus one and columns by shot number minus one, so
        /// only the listed combinations exist.
        /// </summary>
        private static readonly ActionSubType[][] FreeThrowTypeIndex =
        {
            new [] { ActionSubType.OneOfOne },
            new []{ ActionSubType.OneOfTwo, ActionSubType.TwoOfTwo },
            new []{ ActionSubType.OneOfThree, ActionSubType.TwoOfThree, ActionSubType.ThreeOfThree }
        };

        /// <summary>
        /// The guards keep the length within 1 to 3 and the shot number within 1 to that length, so
        /// the array access cannot go out of range. Example: shot 2 of 3 reads row 2, column 1,
        /// which is TwoOfThree.
        /// </summary>
        private static ActionSubType GetFreeThrowType(int sequenceNumber, int sequenceLength)
        {
            Guard.ArgumentWithinRange(sequenceLength, 1, 3, nameof(sequenceLength));
            Guard.ArgumentWithinRange(sequenceNumber, 1, sequenceLength, nameof(sequenceNumber));

            return FreeThrowTypeIndex[sequenceLength - 1][sequenceNumber - 1];
        }

        /// <summary>
        /// Copies both teams' current totals onto the message. Only RegisterActionMessage calls
        /// this.
        /// </summary>
        private void SetActionMessageCurrentScore(ActionMessage message)
        {
            message.Score1 = team1Scorer.CurrentScore;
            message.Score2 = team2Scorer.CurrentScore;
        }

        /// <summary>
        /// A missing or zero player id marks the rebound as a team rebound. Any real player id
        /// removes that qualifier, which lets an edit that adds a player clear it.
        /// </summary>
        private static void SetActionMessageReboundQualifiers(ActionMessage reboundActionMessage, int? playerId)
        {
            if (playerId.GetValueOrDefault() == 0)
            {
                reboundActionMessage.AddQualifier(ActionQualifier.Team);
            }
            else
            {
                reboundActionMessage.RemoveQualifier(ActionQualifier.Team);
            }
        }

        /// <summary>
        /// Each flag is written both ways, adding or removing its qualifier, so a message reused
        /// for an edit does not keep stale qualifiers.
        /// </summary>
        private static void SetActionMessageFieldGoalQualifiers(
            ActionMessage fieldGoalMsg, bool secondChance, bool fastBreak, bool fromTurnover, CourtLocationInfoDto courtLocation)
        {
            if (secondChance)
            {
                fieldGoalMsg.AddQualifier(ActionQualifier.SecondChance);
            }
            else
            {
                fieldGoalMsg.RemoveQualifier(ActionQualifier.SecondChance);
            }

            if (fastBreak)
            {
                fieldGoalMsg.AddQualifier(ActionQualifier.FastBreak);
            }
            else
            {
                fieldGoalMsg.RemoveQualifier(ActionQualifier.FastBreak);
            }

            if (fromTurnover)
            {
                fieldGoalMsg.AddQualifier(ActionQualifier.FromTurnover);
            }
            else
            {
                fieldGoalMsg.RemoveQualifier(ActionQualifier.FromTurnover);
            }

            // Points in the paint need both a two-point value and a paint or under-basket area.
            // Example: a three-pointer tagged UnderBasket does not get the qualifier.
            if (courtLocation.Points == ScoringPointsDto.Two && (courtLocation.Area == CourtAreaDto.InThePaint || courtLocation.Area == CourtAreaDto.UnderBasket))
            {
                fieldGoalMsg.AddQualifier(ActionQualifier.PointsInThePaint);
            }
            else
            {
                fieldGoalMsg.RemoveQualifier(ActionQualifier.PointsInThePaint);
            }
        }

        /// <summary>
        /// Same handling as field goals but without the paint rule. Every qualifier is set or
        /// cleared from the given flags.
        /// </summary>
        private static void SetActionMessageFreeThrowQualifiers(
            ActionMessage freeThrowMsg, bool secondChance, bool fastBreak, bool fromTurnover)
        {
            if (secondChance)
            {
                freeThrowMsg.AddQualifier(ActionQualifier.SecondChance);
            }
            else
            {
                freeThrowMsg.RemoveQualifier(ActionQualifier.SecondChance);
            }

            if (fastBreak)
            {
                freeThrowMsg.AddQualifier(ActionQualifier.FastBreak);
            }
            else
            {
                freeThrowMsg.RemoveQualifier(ActionQualifier.FastBreak);
            }

            if (fromTurnover)
            {
                freeThrowMsg.AddQualifier(ActionQualifier.FromTurnover);
            }
            else
            {
                freeThrowMsg.RemoveQualifier(ActionQualifier.FromTurnover);
            }
        }

        /// <summary>
        /// Used for edits. Fast break is always applied. The nullable flags change their qualifier
        /// only when they have a value, and null keeps whatever the message already had.
        /// </summary>
        private static void EditActionMessageFreeThrowQualifiers(
            ActionMessage freeThrowMsg, bool fastBreak, bool? secondChancePoints, bool? pointsFromTurnover)
        {
            if (fastBreak)
            {
                freeThrowMsg.AddQualifier(ActionQualifier.FastBreak);
            }
            else
            {
                freeThrowMsg.RemoveQualifier(ActionQualifier.FastBreak);
            }

            if (secondChancePoints != null)
            {
                freeThrowMsg.RemoveQualifier(ActionQualifier.SecondChance);

                if (secondChancePoints == true)
                {
                    freeThrowMsg.AddQualifier(ActionQualifier.SecondChance);
                }
            }

            if (pointsFromTurnover != null)
            {
                freeThrowMsg.RemoveQualifier(ActionQualifier.FromTurnover);

                if (pointsFromTurnover == true)
                {
                    freeThrowMsg.AddQualifier(ActionQualifier.FromTurnover);
                }
            }
        }

        /// <summary>
        /// Only the Shooting subtype adds the Shooting qualifier. Any other type removes it, which
        /// covers a foul whose type is changed later.
        /// </summary>
        private static void SetActionMessageFoulTypeQualifiers(ActionMessage foulMessage, ActionSubtypeDto subTypeDto)
        {
            if (subTypeDto == ActionSubtypeDto.Shooting)
            {
                foulMessage.AddQualifier(ActionQualifier.Shooting);
            }
            else
            {
                foulMessage.RemoveQualifier(ActionQualifier.Shooting);
            }
        }

        /// <summary>
        /// All three free-throw qualifiers are cleared before one is added, so a changed count
        /// replaces the old one. Example: a foul marked TwoFreeThrow that is updated to 3 ends with
        /// only ThreeFreeThrow.
        /// </summary>
        private static void SetSetActionMessageFoulAwardedFreeThrows(ActionMessage foulMessage, int awardedFreeThrows)
        {
            foulMessage.RemoveQualifier(ActionQualifier.OneFreeThrow);
            foulMessage.RemoveQualifier(ActionQualifier.TwoFreeThrow);
            foulMessage.RemoveQualifier(ActionQualifier.ThreeFreeThrow);

            foulMessage.AddQualifier(awardedFreeThrows.ToFoulAwardedFreeThrowsQualifier());
        }

        #endregion internal helper functions

        #region apply ggi event methods

        /// <summary>
        /// Builds a new action with its type, subtype and success flag. The game time is optional:
        /// linked actions such as steals and assists copy it from their parent later. Shooting
        /// sides always come from the current team directions.
        /// </summary>
        private ActionMessage CreateActionMessage(
            ActionType actionType, ActionSubType subType, GameActionTimeInfoDto gameTime = null, bool succeeded = true)
        {
            var newMessage =
                new ActionMessage
                {
                    ActionType = actionType,
                    SubType = subType,
                    Success = succeeded.ToDataContractFormat()
                };

            if (gameTime != null)
            {
                newMessage.SetGameTime(gameTime, currentRules);
            }
                
            newMessage.SetShootingSides(team1ShootingDirection, team2ShootingDirection);

            return newMessage;
        }

        /// <summary>
        /// An inserted action takes the shooting sides of the action it is placed next to, found by
        /// that action's domain id, because the directions may have changed since then. When that
        /// action is not found, the current directions from CreateActionMessage stay.
        /// </summary>
        private ActionMessage CreateInsertedActionMessage(
            ActionType actionType,
            ActionSubType subType,
            int relativeToActionId,
            GameActionTimeInfoDto gameTime = null,
            bool succeeded = true)
        {
            var newMessage = CreateActionMessage(actionType, subType, gameTime, succeeded);

            var relativeToMessage = actionMessageLog.GetCloneMessageByDomainId(relativeToActionId);
            if (relativeToMessage != null)
            {
                newMessage.SetShootingSides(relativeToMessage.Team1ShootingSide, relativeToMessage.Team2ShootingSide);
                newMessage.UpdateShootingSide();
            }

            return newMessage;
        }

        private ActionMessage CreateActionMessage(
            ActionType actionType, GameActionTimeInfoDto gameTime = null, bool succeeded = true)
        {
            return CreateActionMessage(actionType, ActionSubType.Unspecified, gameTime, succeeded);
        }

        /// <summary>
        /// One message per player substitution. The subtype comes from the substitution type, and
        /// the team and player are set here.
        /// </summary>
        private ActionMessage CreateSubstitutionActionMessage(
            TeamIdDto team,
            GameActionTimeInfoDto gameTime,
            PlayerSubstitutionDto playerSubstitution)
        {
            var subType = playerSubstitution.Type.ToActionSubType();
            var newMessage = CreateActionMessage(ActionType.Substitution, subType, gameTime);

            newMessage.TeamNumber = team.ToDataContractFormat();
            newMessage.Pno = playerSubstitution.PlayerId;

            return newMessage;
        }

        /// <summary>
        /// Handles deletion by game action id. An unknown id does nothing.
        /// </summary>
        public void ApplyGameActionRemoved(GameActionRemovedEventDto eventDto)
        {
            lock (sync)
            {
                // Find the action message that corresponds to the newly deleted action
                var deletedActionMessage = CloneActionMessageByDomainId(eventDto.GameActionId);
                if (deletedActionMessage == null)
                {
                    // Not found
                    return;
                }

                // Update the score (if the deleted action was scoring)
                var type = deletedActionMessage.ActionType;
                // Scoring deletions take the shot out of the owning team's scorer and refresh the
                // status score and clock. Foul deletions refresh the foul counts, which come from
                // the box score. Other types only get marked as deleted.
                switch (type)
                {
                    case ActionType.FreeThrow:
                    case ActionType.TwoPoints:
                    case ActionType.ThreePoints:
                        // The team number of a scoring action is assumed to be set, since the shot
                        // was added to a scorer under that team.
                        GetTeamScorer(deletedActionMessage.TeamNumber.Value).RemoveShot(eventDto.GameActionId);
                        UpdateLastStatusMessageFromScorers();
                        UpdateLastStatusMessageTime(eventDto.UtcEventTime);
                        break;
                    case ActionType.Foul:
                        UpdateLastStatusMessageFouls();
                        UpdateLastStatusMessageTime(eventDto.UtcEventTime);
                        break;
                }

                // Delete the action
                deletedActionMessage.SetDeleted(eventDto.UtcEventTime, deletedActionMessage.MessageId);
                RegisterActionMessage(deletedActionMessage, eventDto.GameActionId);

                //Remove id from action
                if (deletedActionMessage.PreviousActionId != 0)
                {
                    actionMessageLog.DeleteLinkedActionIdFromChildMap(deletedActionMessage.ActionDomainId);
                }
            }
        }

        /// <summary>
        /// Moves an action's court location. It returns true only when a made field goal switches
        /// between two and three points and the score is changed. Example: a made two moved beyond
        /// the arc becomes ThreePoints and is re-scored at 3. A missed shot changes type without
        /// any score change and returns false.
        /// </summary>
        public bool ApplyGameActionCourtLocationChanged(GameActionFieldLocationModifiedEventDto eventDto)
        {
            lock (sync)
            {
                var oldScoringActionMessage = CloneActionMessageByDomainId(eventDto.GameActionId);
                if (oldScoringActionMessage == null)
                {
                    return false;
                }

                var edited = false;
                if (oldScoringActionMessage.ActionType.In(ActionType.TwoPoints, ActionType.ThreePoints))
                {
                    var newActionType = eventDto.Location.Points == ScoringPointsDto.Two
                        ? ActionType.TwoPoints
                        : ActionType.ThreePoints;
                    if (newActionType != oldScoringActionMessage.ActionType)
                    {
                        oldScoringActionMessage.ActionType = newActionType;

                        if (oldScoringActionMessage.Success == 1)
                        {
                            GetTeamScorer(oldScoringActionMessage.TeamNumber.Value).AddOrEditShot(
                                eventDto.GameActionId, eventDto.Location.Points == ScoringPointsDto.Two ? 2 : 3, true);
                            UpdateLastStatusMessageTime(eventDto.UtcEventTime);
                            UpdateLastStatusMessageFromScorers();
                            edited = true;
                        }
                    }
                }

                // The location is updated and the message re-registered whether or not the type or
                // score changed.
                oldScoringActionMessage.SetLocation(eventDto.Location);
                oldScoringActionMessage.SetEdited(eventDto.UtcEventTime, oldScoringActionMessage.MessageId);
                RegisterActionMessage(oldScoringActionMessage, eventDto.GameActionId);
                return edited;
            }
        }

        /// <summary>
        /// Marks a player as a starter exactly when their number is in startingPlayers. With
        /// putOnCourt set, the on-court flag is copied from the starter flag. Otherwise it is left
        /// alone.
        /// </summary>
        public void ApplyStartingFive(TeamIdDto teamId, int[] startingPlayers, bool putOnCourt)
        {
            lock (sync)
            {
                foreach (var player in GetLastTeamsMessageTeam((int)teamId).Players)
                {
                    player.IsStarter = startingPlayers.Contains(player.Pno).ToDataContractFormat();
                    if (putOnCourt)
                    {
                        player.IsOnCourt = player.IsStarter;
                    }
                }
            }
        }

        /// <summary>
        /// Every player on the team is set: those in the array go on court and all others go off
        /// court.
        /// </summary>
        public void ApplyPlayersOnCourt(TeamIdDto teamId, int[] playersOnCourt)
        {
            lock (sync)
            {
                foreach (var player in GetLastTeamsMessageTeam((int)teamId).Players)
                {
                    player.IsOnCourt = playersOnCourt.Contains(player.Pno).ToDataContractFormat();
                }
            }
        }

        /// <summary>
        /// Only actions created after this call pick up the new directions. Messages already in the
        /// log keep the sides they were stamped with.
        /// </summary>
        public void ApplyTeamShootingDirectionUpdated(TeamShootingDirectionUpdatedEventDto eventDto)
        {
            lock (sync)
            {
                team1ShootingDirection = eventDto.Team1ShootingDirection.ToActionSide();
                team2ShootingDirection = eventDto.Team2ShootingDirection.ToActionSide();
            }
        }

        /// <summary>
        /// Besides the match information, the attendance in the summary comes from the spectator
        /// count.
        /// </summary>
        public void ApplyMatchInfoChanged(GeneralGameInfoDto infoDto)
        {
            lock (sync)
            {
                lastMatchInformationMessage.Update(infoDto);
                lastSummaryMessage.Attendance = infoDto.SpectatorsCount;
            }
        }

        /// <summary>
        /// Active players are updated, or added when their number is not yet on the team. Inactive
        /// players are removed. Players not in the array are left untouched. An unspecified team
        /// throws before any change.
        /// </summary>
        public void ApplyTeamPlayersChanged(TeamIdDto teamId, PlayerInfoDto[] players)
        {
            lock (sync)
            {
                if (teamId == TeamIdDto.Unspecified)
                {
                    throw new ArgumentException(@"Unspecified TeamId", nameof(teamId));
                }

                // Update cachedMessage team with all player details
                var team = GetLastTeamsMessageTeam((int)teamId);
                foreach (var playerInfo in players)
                {
                    var playerMessage = team.Players
                        .FirstOrDefault(p => p.Pno == playerInfo.PlayerId);
                    // The match is by player number against the first cached player with that
                    // number.
                    if (playerInfo.IsActive)
                    {
                        if (playerMessage == null)
                        {
                            playerMessage = new TeamsMessagePlayer();
                            team.Players.Add(playerMessage);
                        }

                        playerMessage.UpdateFrom(playerInfo);
                    }
                    else
                    {
                        if (playerMessage != null)
                        {
                            team.Players.Remove(playerMessage);
                        }
                    }
                }
            }
        }

        public void ApplyTeamInfoChangedChanged(TeamIdDto teamId, TeamGeneralInfoDto info)
        {
            lock (sync)
            {
                if (teamId == TeamIdDto.Unspecified)
                {
                    throw new ArgumentException(@"Unspecified TeamId", nameof(teamId));
                }

                var team = GetLastTeamsMessageTeam((int)teamId);
                team.Detail.Update(info);
            }
        }

        /// <summary>
        /// Deleted members are ignored. The coach is the first remaining coach, or an empty member
        /// when there is none.
        /// </summary>
        public void ApplyTeamMembersChanged(TeamIdDto teamId, TeamMemberInfoDto[] members, ICountryRegistry countryRegistry)
        {
            lock (sync)
            {
                if (teamId == TeamIdDto.Unspecified)
                {
                    throw new ArgumentException(@"Unspecified TeamId", nameof(teamId));
                }

                // Update cachedMessage team with all team members details
                var validMembers = members.Where(m => !m.IsDeleted).ToArray();

                var team = GetLastTeamsMessageTeam((int)teamId);
                var coach = validMembers.FirstOrDefault(m => m.Type == TeamMemberTypeDto.Coach);
                team.Coach = coach?.ToTeamsMessageMember(countryRegistry) ?? new TeamsMessageMember();

                var assistantCoaches = validMembers.Where(m => m.Type == TeamMemberTypeDto.AssistantCoach).ToList();
                // Only the first two assistant coaches are used. When fewer are present, the
                // unfilled slots keep their previous values because they are not assigned.
                if (assistantCoaches.Count >= 1)
                {
                    team.AssistantCoach1 = assistantCoaches[0].ToTeamsMessageMember(countryRegistry);
                }
                if (assistantCoaches.Count >= 2)
                {
                    team.AssistantCoach2 = assistantCoaches[1].ToTeamsMessageMember(countryRegistry);
                }
            }
        }

        public void ApplyOfficialsChanged(OfficialInfoDto[] officials, ICountryRegistry countryRegistry)
        {
            lock (sync)
            {
                // Built again from scratch on every call. Only the first three referees are used,
                // the referee and the umpires fill them in order, and when there are several
                // commissioners the last one wins.
                lastOfficialsMessage = new OfficialsMessage();
                var refIndex = 0;
                // Deleted officials are skipped. Each remaining official is converted once and
                // then placed by type. Types other than referee, umpire and commissioner are
                // dropped.
                foreach (var official in officials.Where(o => !o.IsDeleted))
                {
                    var officialMessage = official.ToOfficialsMessageOfficial(countryRegistry);
                    if (official.OfficialType.In(OfficialTypeDto.Referee, OfficialTypeDto.Umpire))
                    {
                        if (refIndex == 0)
                        {
                            lastOfficialsMessage.Referee1 = officialMessage;
                            refIndex++;
                        }
                        else if (refIndex == 1)
                        {
                            lastOfficialsMessage.Referee2 = officialMessage;
                            refIndex++;
                        }
                        else if (refIndex == 2)
                        {
                            lastOfficialsMessage.Referee3 = officialMessage;
                            refIndex++;
                        }
                    }
                    else if (official.OfficialType == OfficialTypeDto.Commissioner)
                    {
                        lastOfficialsMessage.Commissioner = officialMessage;
                    }
                }
            }
        }

        /// <summary>
        /// Stores the rules for later game-time stamping and copies the limits into the setup
        /// message.
        /// </summary>
        public void ApplyGameRulesChanged(GameRulesInfoDto rulesDto)
        {
            lock (sync)
            {
                currentRules = rulesDto;

                // Update Cached messages
                lastSetupMessage.FoulsBeforeBonus = rulesDto.NumberOfTeamFoulsBeforeBonus;
                lastSetupMessage.FoulsPersonal = rulesDto.NumberOfAllowedPersonalFouls;
                lastSetupMessage.FoulsTechnical = rulesDto.NumberOfAllowedTechnicalFouls;
                lastSetupMessage.MaxFoulsPersonal = rulesDto.NumberOfAllowedPersonalFouls;
                lastSetupMessage.MaxFoulsTechnical = rulesDto.NumberOfAllowedTechnicalFouls;
                lastSetupMessage.Periods.Number = rulesDto.NumberOfPeriods;
                // Durations are cut to whole minutes. Example: a period length of 10:30 is written
                // as 10.
                lastSetupMessage.Periods.Length = (int)rulesDto.PeriodLength.TotalMinutes;
                // ExtraTime is always written as 1. Only the overtime length comes from the rules.
                lastSetupMessage.Periods.ExtraTime = 1;
                lastSetupMessage.Periods.ExtraTimeLength = (int)rulesDto.OverTimePeriodLength.TotalMinutes;
                lastSetupMessage.Periods.BreakPeriod = (int)rulesDto.BreakPeriodLength.TotalMinutes;
                lastSetupMessage.Periods.BreakHalfTime = (int)rulesDto.BreakHalfLength.TotalMinutes;
                lastSetupMessage.Timeouts.TimeoutsExtraTime = rulesDto.MaxTimeoutsCountOvertime;
                lastSetupMessage.Timeouts.TimeoutsHalf1 = rulesDto.MaxTimeoutsCountHalf1;
                lastSetupMessage.Timeouts.TimeoutsHalf2 = rulesDto.MaxTimeoutsCountHalf2;
                lastSetupMessage.Timeouts.TimeoutsPeriod1 = rulesDto.MaxTimeoutsCountPeriod1;
                lastSetupMessage.Timeouts.TimeoutsPeriod2 = rulesDto.MaxTimeoutsCountPeriod2;
                lastSetupMessage.Timeouts.TimeoutsPeriod3 = rulesDto.MaxTimeoutsCountPeriod3;
                lastSetupMessage.Timeouts.TimeoutsPeriod4 = rulesDto.MaxTimeoutsCountPeriod4;
                lastSetupMessage.Timeouts.TimeoutsStyle = rulesDto.TimeoutCountingStyle.ToTimeoutsStyle();
            }
        }

        /// <summary>
        /// Adds an automatic dead-ball rebound after a free throw, but only when the license
        /// options allow it. The rebound has no team or player. It takes its game time from the
        /// free throw, is linked to it, and is stored under the event's own game action id.
        /// </summary>
        public void ApplyFreeThrowAutoReboundRegistered(FreeThrowAutoReboundRegisteredEventDto eventDto)
        {
            lock (sync)
            {
                if (!licenseOptions.ApplyAutoDeadReboundsForFreeThrows)
                {
                    return;
                }

                var freeThrowMsg = CloneActionMessageByDomainId(eventDto.FreeThrowId);
                if (freeThrowMsg != null)
                {
                    var autoRebound = 
                        CreateActionMessage(ActionType.Rebound, succeeded: true);
                    autoRebound.SetGameTime(freeThrowMsg);
                    RegisterActionMessage(autoRebound, eventDto.GameActionId, freeThrowMsg);
                }
            }
        }

        /// <summary>
        /// Re-applies an edited free throw: the team, player, shot number, success, clock and
        /// qualifiers. The shot is moved between scorers when the team changes.
        /// </summary>
        public void ApplyFreeThrowEdited(FreeThrowEditedEventDto eventDto)
        {
            lock (sync)
            {
                UpdateLastStatusMessageTime(eventDto.UtcEventTime);

                var editedShot = CloneActionMessageByDomainId(eventDto.GameActionId);
                var foul = eventDto.FoulId != null ? CloneActionMessageByDomainId(eventDto.FoulId.Value) : null;
                // This is worked out before any field of the message changes. It is true when
                // either the clock or the team differs, and in that case the linked children are
                // re-timed below.
                var teamChanged = eventDto.GameTime.GameTime.ToDataContractFormat() != editedShot.Clock ||
                                  eventDto.TeamId.ToDataContractFormat() != editedShot.TeamNumber;

                // Update score
                GetTeamScorer(editedShot.TeamNumber.Value).RemoveShot(eventDto.GameActionId);
                GetTeamScorer(eventDto.TeamId.ToDataContractFormat()).AddOrEditShot(
                    eventDto.GameActionId,
                    1,
                    eventDto.Succeeded);
                UpdateLastStatusMessageFromScorers();

                editedShot.SubType = GetFreeThrowType(eventDto.ShotSequenceNo, eventDto.SequenceLength);
                editedShot.TeamNumber = eventDto.TeamId.ToDataContractFormat();
                editedShot.Pno = eventDto.PlayerId;
                editedShot.Success = eventDto.Succeeded.ToDataContractFormat();
                editedShot.SetGameTime(eventDto.GameTime, currentRules);
                editedShot.SetEdited(eventDto.GameTime.ActualTimeUtc, editedShot.MessageId);

                EditActionMessageFreeThrowQualifiers(
                    editedShot, eventDto.IsFastBreak, eventDto.SecondChancePoints, eventDto.PointsFromTurnover);

                // The free throw is re-linked to its foul when the event names one, and registered
                // unlinked otherwise.
                RegisterActionMessage(editedShot, eventDto.GameActionId, foul);

                // The children are fetched by the free throw's domain id and re-registered with
                // the edited shot as their parent.
                if (teamChanged)
                {
                    var childs = actionMessageLog.GetLinkedActionMessages(eventDto.GameActionId);
                    var updatedActionList = UpdateChildEventsTeamAndClockByParent(eventDto.GameTime, eventDto.TeamId, childs);
                    foreach (var item in updatedActionList)
                    {
                        RegisterActionMessage(item, item.ActionDomainId, editedShot);
                    }
                }
            }
        }

        /// <summary>
        /// Adds a free throw at an earlier place in the play. It is scored first, then built with
        /// the shooting sides of the action it is inserted next to, marked as inserted, and linked
        /// to its foul when one is given.
        /// </summary>
        public void ApplyFreeThrowInserted(FreeThrowInsertedEventDto eventDto)
        {
            lock (sync)
            {
                UpdateLastStatusMessageTime(eventDto.UtcEventTime);

                GetTeamScorer(eventDto.TeamId.ToDataContractFormat()).AddOrEditShot(
                    eventDto.GameActionId,
                    1,
                    eventDto.Succeeded);
                UpdateLastStatusMessageFromScorers();

                ActionMessage foul = null;
                if (eventDto.FoulId.HasValue)
                {
                    foul = CloneActionMessageByDomainId(eventDto.FoulId.Value);
                }

                var subType = GetFreeThrowType(eventDto.ShotSequenceNo, eventDto.SequenceLength);
                var insertedShotMsg = CreateInsertedActionMessage(
                    ActionType.FreeThrow, subType, eventDto.Position.GameActionId, eventDto.GameTime, eventDto.Succeeded);
                insertedShotMsg.TeamNumber = eventDto.TeamId.ToDataContractFormat();
                insertedShotMsg.Pno = eventDto.PlayerId;
                insertedShotMsg.SetInserted(eventDto.UtcEventTime);
                
                SetActionMessageFreeThrowQualifiers(insertedShotMsg,
                    eventDto.SecondChancePoints, eventDto.IsFastBreak, eventDto.PointsFromTurnover);

                RegisterActionMessage(insertedShotMsg, eventDto.GameActionId, foul);
            }
        }

        /// <summary>
        /// The event carries no team, so EditShot is called on both scorers with the same game
        /// action id. The status score is refreshed even when no message is found for the id.
        /// </summary>
        public void ApplyFreeThrowResultUpdated(FreeThrowResultUpdatedEventDto eventDto)
        {
            lock (sync)
            {
                // Update the score
                team1Scorer.EditShot(eventDto.GameActionId, eventDto.Succeeded);
                team2Scorer.EditShot(eventDto.GameActionId, eventDto.Succeeded);
                UpdateLastStatusMessageFromScorers();

                var editedShot = CloneActionMessageByDomainId(eventDto.GameActionId);
                if (editedShot != null)
                {
                    editedShot.Success = eventDto.Succeeded.ToDataContractFormat();
                    editedShot.SetEdited(eventDto.UtcEventTime, editedShot.MessageId);
                    RegisterActionMessage(editedShot, eventDto.GameActionId);
                }
            }
        }

        /// <summary>
        /// Records a new free throw. It is scored first so the registered message carries the
        /// updated score. The subtype comes from the shot's place in its sequence, and the message
        /// is linked to the foul when the event names one.
        /// </summary>
        public void ApplyFreeThrowRegistered(FreeThrowRegisteredEventDto eventDto)
        {
            lock (sync)
            {
                UpdateLastStatusMessageTime(eventDto.UtcEventTime);

                GetTeamScorer(eventDto.TeamId.ToDataContractFormat()).AddOrEditShot(
                    eventDto.GameActionId,
                    1,
                    eventDto.Succeeded);
                UpdateLastStatusMessageFromScorers();

                ActionMessage foul = null;
                if (eventDto.FoulId.HasValue)
                {
                    foul = CloneActionMessageByDomainId(eventDto.FoulId.Value);
                }

                var subType = GetFreeThrowType(eventDto.ShotSequenceNo, eventDto.SequenceLength);
                var registeredShotMsg = CreateActionMessage(ActionType.FreeThrow, subType, eventDto.GameTime, eventDto.Succeeded);
                registeredShotMsg.TeamNumber = eventDto.TeamId.ToDataContractFormat();
                registeredShotMsg.Pno = eventDto.PlayerId;

                SetActionMessageFreeThrowQualifiers(
                    registeredShotMsg, eventDto.SecondChancePoints, eventDto.IsFastBreak, eventDto.PointsFromTurnover);

                RegisterActionMessage(registeredShotMsg, eventDto.GameActionId, foul);
            }
        }

        /// <summary>
        /// Updates the possession in the status message and logs a possession-change action at the
        /// event's clock value.
        /// </summary>
        public void ApplyBallPossessionChanged(BallPossessionChangedEventDto eventDto)
        {
            lock (sync)
            {
                UpdateLastStatusMessageTime(eventDto.UtcEventTime);

                lastStatusMessage.Possession = eventDto.BallPossession.ToDataContractFormat();
                var possessionMessage =
                    CreateActionMessage(ActionType.PossessionChange, GetInGameTime(eventDto.TimeActualUtc, eventDto.GameTime));
                RegisterActionMessage(possessionMessage);
            }
        }

        /// <summary>
        /// Updates the possession arrow in the status message and logs an arrow-change action at
        /// the event's clock value.
        /// </summary>
        public void ApplyPossessionArrowChanged(PossessionArrowChangedEventDto eventDto)
        {
            lock (sync)
            {
                UpdateLastStatusMessageTime(eventDto.UtcEventTime);

                lastStatusMessage.PossessionArrow = eventDto.PossessionArrow.ToDataContractFormat();
                var possessionArrowMessage = CreateActionMessage(
                    ActionType.PossessionArrowChange, GetInGameTime(eventDto.TimeActualUtc, eventDto.GameTime));
                RegisterActionMessage(possessionArrowMessage);
            }
        }

        /// <summary>
        /// Changes only the shot subtype and the fast-break qualifier of an existing field goal.
        /// The score is not touched.
        /// </summary>
        public void ApplyFieldGoalShotTypeAssigned(FieldGoalShotTypeAssignedEventDto eventDto)
        {
            lock (sync)
            {
                var fieldGoalMsg = CloneActionMessageByDomainId(eventDto.GameActionId);
                if (fieldGoalMsg != null)
                {
                    // The qualifier is removed before it is added back, so a shot can lose fast
                    // break as well as gain it.
                    fieldGoalMsg.RemoveQualifier(ActionQualifier.FastBreak);
                    if (eventDto.IsFastBreak)
                    {
                        fieldGoalMsg.AddQualifier(ActionQualifier.FastBreak);
                    }
                    fieldGoalMsg.SubType = eventDto.ShotType.ToActionSubType();
                    fieldGoalMsg.SetEdited(eventDto.UtcEventTime, fieldGoalMsg.MessageId);
                    RegisterActionMessage(fieldGoalMsg, eventDto.GameActionId);
                }
            }
        }

        /// <summary>
        /// Attaches the player to an existing field goal. Registration only sets the team, so the
        /// player comes from this event.
        /// </summary>
        public void ApplyFieldGoalAllocated(FieldGoalAllocatedToPlayerEventDto eventDto)
        {
            lock (sync)
            {
                var fieldGoalMsg = CloneActionMessageByDomainId(eventDto.GameActionId);
                if (fieldGoalMsg != null)
                {
                    fieldGoalMsg.Pno = eventDto.PlayerId;
                    fieldGoalMsg.SetEdited(eventDto.UtcEventTime, fieldGoalMsg.MessageId);
                    RegisterActionMessage(fieldGoalMsg, eventDto.GameActionId);
                }
            }
        }

        /// <summary>
        /// Re-applies an edited field goal. The points, and with them the action type, come from
        /// the location. The shot is moved between scorers by its old and new team, and the linked
        /// children follow when the clock or team changes.
        /// </summary>
        public void ApplyFieldGoalEdited(FieldGoalEditedEventDto eventDto)
        {
            lock (sync)
            {
                UpdateLastStatusMessageTime(eventDto.UtcEventTime);

                var editedFieldGoal = CloneActionMessageByDomainId(eventDto.GameActionId);
                if (editedFieldGoal != null)
                {
                    // The points follow the location, not the old action type. Example: a Two
                    // location gives 2 points and TwoPoints. Any other point value gives 3.
                    var newScore = eventDto.Location.Points == ScoringPointsDto.Two ? 2 : 3;

                    // Update score
                    GetTeamScorer(editedFieldGoal.TeamNumber.Value).RemoveShot(eventDto.GameActionId);
                    GetTeamScorer(eventDto.TeamId.ToDataContractFormat()).AddOrEditShot(
                        eventDto.GameActionId,
                        newScore,
                        eventDto.Succeeded);
                    UpdateLastStatusMessageFromScorers();

                    // This is worked out before the message is changed. It compares the new clock
                    // and team with the values currently stored.
                    var teamChanged = eventDto.GameTime.GameTime.ToDataContractFormat() != editedFieldGoal.Clock || eventDto.TeamId.ToDataContractFormat() != editedFieldGoal.TeamNumber;

                    editedFieldGoal.ActionType = newScore == 2 ? ActionType.TwoPoints : ActionType.ThreePoints;
                    editedFieldGoal.SubType = eventDto.ShotType.ToActionSubType();
                    editedFieldGoal.TeamNumber = eventDto.TeamId.ToDataContractFormat();
                    editedFieldGoal.Pno = eventDto.PlayerId;
                    editedFieldGoal.Success = eventDto.Succeeded.ToDataContractFormat();
                    editedFieldGoal.SetGameTime(eventDto.GameTime, currentRules);
                    editedFieldGoal.SetEdited(eventDto.GameTime.ActualTimeUtc, editedFieldGoal.MessageId);
                    editedFieldGoal.RemoveQualifier(ActionQualifier.FastBreak);
                    if (eventDto.IsFastBreak)
                    {
                        editedFieldGoal.AddQualifier(ActionQualifier.FastBreak);
                    }
                    // Second-chance and from-turnover are only changed when the event supplies a
                    // value, while fast break is always reset from the event.
                    if (eventDto.SecondChancePoints!=null)
                    {
                        editedFieldGoal.RemoveQualifier(ActionQualifier.SecondChance);
                        if (eventDto.SecondChancePoints == true)
                        {
                            editedFieldGoal.AddQualifier(ActionQualifier.SecondChance);
                        }
                    }
                    if (eventDto.PointsFromTurnover != null)
                    {
                        editedFieldGoal.RemoveQualifier(ActionQualifier.FromTurnover);
                        if (eventDto.PointsFromTurnover == true)
                        {
                            editedFieldGoal.AddQualifier(ActionQualifier.FromTurnover);
                        }
                    }
                    RegisterActionMessage(editedFieldGoal, eventDto.GameActionId);
                    RegisterActionMessage(editedFieldGoal, eventDto.GameActionId);

                    if (teamChanged)
                    {
                        var childs = actionMessageLog.GetLinkedActionMessages(eventDto.GameActionId);

                        var updatedActionList = UpdateChildEventsTeamAndClockByParent(eventDto.GameTime, eventDto.TeamId, childs);
                        foreach (var item in updatedActionList)
                        {
                            RegisterActionMessage(item, item.ActionDomainId, editedFieldGoal);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds a field goal at an earlier place in the play. It is scored first, then built with
        /// the neighbouring action's shooting sides, and given its location, the inserted mark and
        /// a full set of qualifiers.
        /// </summary>
        public void ApplyFieldGoalInserted(FieldGoalInsertedEventDto eventDto)
        {
            lock (sync)
            {
                UpdateLastStatusMessageTime(eventDto.UtcEventTime);

                var newScore = eventDto.Location.Points == ScoringPointsDto.Two ? 2 : 3;
                GetTeamScorer(eventDto.TeamId.ToDataContractFormat()).AddOrEditShot(
                    eventDto.GameActionId,
                    newScore,
                    eventDto.Succeeded);
                UpdateLastStatusMessageFromScorers();

                var actionType = newScore == 2 ? ActionType.TwoPoints : ActionType.ThreePoints;

                var insertedFieldGoalMsg = CreateInsertedActionMessage(
                    actionType, eventDto.ShotType.ToActionSubType(), eventDto.Position.GameActionId, eventDto.GameTime, eventDto.Succeeded);
                insertedFieldGoalMsg.TeamNumber = eventDto.TeamId.ToDataContractFormat();
                insertedFieldGoalMsg.Pno = eventDto.PlayerId;
                insertedFieldGoalMsg.SetLocation(eventDto.Location);
                insertedFieldGoalMsg.SetInserted(eventDto.UtcEventTime);

                SetActionMessageFieldGoalQualifiers(
                    insertedFieldGoalMsg, eventDto.SecondChancePoints, eventDto.IsFastBreak, eventDto.PointsFromTurnover, eventDto.Location);

                RegisterActionMessage(insertedFieldGoalMsg, eventDto.GameActionId);
            }
        }

        /// <summary>
        /// Records a new field goal. It is scored first, then the message is built with team and
        /// location. The player is not set here, and fast break is passed as false;
        /// ApplyFieldGoalAllocated and ApplyFieldGoalShotTypeAssigned set those on the existing
        /// message.
        /// </summary>
        public void ApplyFieldGoalRegistered(FieldGoalRegisteredEventDto eventDto)
        {
            lock (sync)
            {
                UpdateLastStatusMessageTime(eventDto.UtcEventTime);

                var newScore = eventDto.Location.Points == ScoringPointsDto.Two ? 2 : 3;
                GetTeamScorer(eventDto.TeamId.ToDataContractFormat()).AddOrEditShot(
                    eventDto.GameActionId,
                    newScore,
                    eventDto.Succeeded);
                UpdateLastStatusMessageFromScorers();

                var actionType = newScore == 2 ? ActionType.TwoPoints : ActionType.ThreePoints;
                var registeredFieldGoalMsg = CreateActionMessage(actionType, eventDto.GameTime, eventDto.Succeeded);
                registeredFieldGoalMsg.TeamNumber = eventDto.TeamId.ToDataContractFormat();
                registeredFieldGoalMsg.SetLocation(eventDto.Location);

                SetActionMessageFieldGoalQualifiers(
                    registeredFieldGoalMsg, eventDto.SecondChancePoints, false, eventDto.PointsFromTurnover, eventDto.Location);

                RegisterActionMessage(registeredFieldGoalMsg, eventDto.GameActionId);

                // A field goal during an interruption sets the match back to in progress and logs
                // that status change after the shot.
                ResumeMatchAfterInterruption(eventDto.GameTime);
            }
        }

        /// <summary>
        /// Applies a period status change to the status message and logs up to two actions for it,
        /// depending on which subtypes the status maps to.
        /// </summary>
        public void ApplyPeriodStatusChanged(
            PeriodStatus status, PeriodInfoDto periodInfoDto, DateTime actualTime)
        {
            lock (sync)
            {
                // Pending starts a fresh clock snapshot at the full period length, so the clock
                // reads the whole period before it starts.
                if (status == PeriodStatus.Pending)
                {
                    clockState = new ClockStateDto
                    {
                        RemainingTime = periodInfoDto.Length,
                        TimeStampUtc = actualTime
                    };
                }

                // The period is stored before the actions are built, so they carry the new period.
                currentPeriodInfoDto = periodInfoDto;
                lastStatusMessage.PeriodStatus = status;
                lastStatusMessage.Period.Current = periodInfoDto.Number;
                lastStatusMessage.Period.PeriodType = periodInfoDto.IsOvertime.ToPeriodType();
                if (status == PeriodStatus.Confirmed)
                {
                    // A confirmed period adds its whole length in minutes to the summary duration.
                    // Example: two confirmed 10-minute periods add up to 20.
                    lastSummaryMessage.Duration += (int)periodInfoDto.Length.TotalMinutes;
                }

                // Add silk messages
                var inGameTimeAuthorize = GetInGameTime(actualTime);
                // An Unspecified subtype means this status has no matching action, and it is
                // skipped.
                var subType = status.ToActionAdministrativeSubType();
                if (subType != ActionSubType.Unspecified)
                {
                    var periodMsgAuthorize = CreateActionMessage(ActionType.PeriodStatus, subType, inGameTimeAuthorize);
                    RegisterActionMessage(periodMsgAuthorize);
                }
                var gameSubtype = status.ToActionGameSubType();
                if (gameSubtype != ActionSubType.Unspecified)
                {
                    var periodMsgStart = CreateActionMessage(ActionType.Period, gameSubtype, inGameTimeAuthorize);
                    if (status == PeriodStatus.Confirmed)
                    {
                        periodMsgStart.AddQualifier(ActionQualifier.Confirmed);
                    }
                    RegisterActionMessage(periodMsgStart);
                }
            }
        }

        /// <summary>
        /// Sets the match status, fills the summary times and logs the matching actions.
        /// </summary>
        public void ApplyMatchStatusChanged(MatchStatus status, DateTime actualTime)
        {
            lock (sync)
            {
                lastStatusMessage.Status = status;
                switch (status)
                {
                    // Only the first InProgress status sets the actual start time, so resuming
                    // after an interruption keeps the original start.
                    case MatchStatus.InProgress:
                        if (matchStartTimeUtc == null)
                        {
                            lastSummaryMessage.TimeActual = actualTime.ToDataContractFormat();
                            matchStartTimeUtc = actualTime;
                        }

                        break;

                    case MatchStatus.Complete:
                        lastSummaryMessage.TimeEndActual = actualTime.ToDataContractFormat();
                        break;
                }

                // The actual duration is refreshed on every status change once the match has
                // started.
                UpdateMatchDuration(actualTime);
                var inGameTime = GetInGameTime(actualTime);

                // Add silk message
                var subType = status.ToActionAdministrativeSubType();
                if (subType != ActionSubType.Unspecified)
                {
                    var matchMsg = CreateActionMessage(ActionType.Status, subType, inGameTime);
                    RegisterActionMessage(matchMsg);
                }
                var gameSubtype = status.ToActionGameSubType();
                if (gameSubtype != ActionSubType.Unspecified)
                {
                    var matchMsg = CreateActionMessage(ActionType.Game, gameSubtype, inGameTime);
                    RegisterActionMessage(matchMsg);
                }
            }
        }

        /// <summary>
        /// Whole minutes since the first InProgress status, cut rather than rounded. Example: 107.5
        /// minutes gives 107. Before the match starts nothing is written.
        /// </summary>
        private void UpdateMatchDuration(DateTime actualTime)
        {
            if (matchStartTimeUtc != null)
            {
                lastSummaryMessage.DurationActual = (int)(actualTime - matchStartTimeUtc.Value).TotalMinutes;
            }
        }

        /// <summary>
        /// A zero delay puts the match in progress, and any other delay marks it delayed. The
        /// logged action has no game time, and its value is the delay in whole minutes as text.
        /// Example: 12.5 minutes gives "12".
        /// </summary>
        public void ApplyMatchDelay(DateTime actualTime, TimeSpan delay, MatchStartDelayReasonDto reason)
        {
            lock (sync)
            {
                lastStatusMessage.Status = delay == TimeSpan.Zero ? MatchStatus.InProgress : MatchStatus.Delayed;
                UpdateMatchDuration(actualTime);

                var newMessage =
                    CreateActionMessage(
                        ActionType.Status, ActionSubType.Delayed);
                newMessage.Value = ((int)delay.TotalMinutes).ToString();

                // Each known reason adds its qualifier, Unspecified adds none, and any other value
                // throws before the message is registered.
                switch (reason)
                {
                    case MatchStartDelayReasonDto.PreviousGame:
                        newMessage.AddQualifier(ActionQualifier.PrevGame);
                        break;
                    case MatchStartDelayReasonDto.TeamLate:
                        newMessage.AddQualifier(ActionQualifier.TeamLate);
                        break;
                    case MatchStartDelayReasonDto.Early:
                        newMessage.AddQualifier(ActionQualifier.Early);
                        break;
                    case MatchStartDelayReasonDto.Unspecified:
                        break;
                    default:
                        throw new NotSupportedException($"Delay reason {reason} is not supported");
                }

                RegisterActionMessage(newMessage);
            }
        }

        /// <summary>
        /// Interruptions shorter than five minutes return before the lock and change nothing.
        /// </summary>
        public void ApplyMatchInterruption(DateTime actualTime, TimeSpan periodClockTime, TimeSpan duration, MatchInterruptionReasonDto reason)
        {
            if (duration < 5.Minutes())
            {
                return;
            }

            lock (sync)
            {
                // The status stays Interrupted until a made field goal, a turnover, a foul or a
                // clock start calls ResumeMatchAfterInterruption.
                lastStatusMessage.Status = MatchStatus.Interrupted;
                UpdateMatchDuration(actualTime);

                var inGameTime = GetInGameTime(actualTime, periodClockTime);
                var newMessage = CreateActionMessage(ActionType.Status, ActionSubType.Interrupted, inGameTime);
                switch (reason)
                {
                    case MatchInterruptionReasonDto.Equipment:
                        newMessage.AddQualifier(ActionQualifier.Equipment);
                        break;

                    case MatchInterruptionReasonDto.Venue:
                        newMessage.AddQualifier(ActionQualifier.Venue);
                        break;

                    case MatchInterruptionReasonDto.Weather:
                        newMessage.AddQualifier(ActionQualifier.Weather);
                        break;

                    case MatchInterruptionReasonDto.Spectator:
                        newMessage.AddQualifier(ActionQualifier.Spectator);
                        break;

                    case MatchInterruptionReasonDto.Medical:
                        newMessage.AddQualifier(ActionQualifier.Medical);
                        break;

                    case MatchInterruptionReasonDto.Unspecified:
                        break;

                    default:
                        throw new NotSupportedException($"Delay reason {reason} is not supported");
                }

                RegisterActionMessage(newMessage);
            }
        }

        /// <summary>
        /// Logs a capture-status action with the given game time. No other state changes.
        /// </summary>
        public void ApplyScoreStatusChanged(ScoreStatusDto status, GameActionTimeInfoDto actionTime)
        {
            lock (sync)
            {
                var newMessage = CreateActionMessage(ActionType.CaptureStatus, status.ToActionGameSubtype(), actionTime);
                RegisterActionMessage(newMessage);
            }
        }

        /// <summary>
        /// Works out the clock at a given moment from the last snapshot. A running clock loses the
        /// time passed since the snapshot, floored at zero, and a stopped clock keeps its remaining
        /// time. Example: 5:00 left and running, asked 20 seconds later, gives 4:40. With no
        /// snapshot it returns null.
        /// </summary>
        private TimeSpan? GetCurrentGameTime(DateTime atTimeUtc)
        {
            if (clockState == null)
            {
                return null;
            }

            var time = clockState.RemainingTime;
            if (clockState.IsRunning)
            {
                time = time - (atTimeUtc - clockState.TimeStampUtc);
                if (time < TimeSpan.Zero)
                {
                    time = TimeSpan.Zero;
                }
            }

            return time;
        }

        /// <summary>
        /// Builds game-time info from a clock snapshot: its timestamp and its remaining time.
        /// </summary>
        private GameActionTimeInfoDto GetInGameTime(ClockStateDto clock)
        {
            return GetInGameTime(clock.TimeStampUtc, clock.RemainingTime);
        }

        /// <summary>
        /// Replaces the clock snapshot, shows the new time in the status message and logs the
        /// adjustment. The value is the total seconds in invariant culture, for example "1.5".
        /// </summary>
        public void ApplyClockAdjusted(ClockStateDto time, TimeSpan adjustment)
        {
            lock (sync)
            {
                clockState = time;
                UpdateLastStatusMessageTime(time.RemainingTime);
                var adjustmentMsg =
                    CreateActionMessage(ActionType.Clock, ActionSubType.Adjustment, GetInGameTime(time));
                adjustmentMsg.Value = adjustment.TotalSeconds.ToString(CultureInfo.InvariantCulture);

                // The qualifier is chosen from the seconds part first and the minutes part second.
                // Example: +30 s gives SecondPlus, +1:00 gives MinutePlus, and +1:30 gives
                // SecondPlus because its seconds part is 30.
                if (adjustment.Seconds > 0)
                {
                    adjustmentMsg.AddQualifier(ActionQualifier.SecondPlus);
                }
                else if (adjustment.Seconds < 0)
                {
                    adjustmentMsg.AddQualifier(ActionQualifier.SecondMinus);
                }
                else if (adjustment.Minutes > 0)
                {
                    adjustmentMsg.AddQualifier(ActionQualifier.MinutePlus);
                }
                else if (adjustment.Minutes < 0)
                {
                    adjustmentMsg.AddQualifier(ActionQualifier.MinuteMinus);
                }
                RegisterActionMessage(adjustmentMsg);
            }
        }

        /// <summary>
        /// Stores the stopped clock, shows its remaining time in the status message and logs a stop
        /// action at that time.
        /// </summary>
        public void ApplyClockStopped(ClockStateDto time)
        {
            lock (sync)
            {
                clockState = time;
                UpdateLastStatusMessageTime(time.RemainingTime);
                var stopMessage = CreateActionMessage(ActionType.Clock, ActionSubType.Stop, GetInGameTime(time));
                RegisterActionMessage(stopMessage);
            }
        }

        /// <summary>
        /// Stores the started clock and shows its time in the status message. Any interruption is
        /// resolved first, so the in-progress status action comes before the clock start action in
        /// the log.
        /// </summary>
        public void ApplyClockStarted(ClockStateDto time)
        {
            lock (sync)
            {
                clockState = time;
                UpdateLastStatusMessageTime(time.RemainingTime);

                // If match status was INTERRUPTED, set it to PLAYING
                ResumeMatchAfterInterruption(GetInGameTime(clockState));

                var startMessage = CreateActionMessage(ActionType.Clock, ActionSubType.Start, GetInGameTime(time));
                RegisterActionMessage(startMessage);
            }
        }

        /// <summary>
        /// Only an Interrupted match is changed. Any other status is left as it was and nothing is
        /// logged.
        /// </summary>
        private void ResumeMatchAfterInterruption(GameActionTimeInfoDto gameTime)
        {
            // If match status was INTERRUPTED, t is changed to PLAYING
            if (lastStatusMessage.Status == MatchStatus.Interrupted)
            {
                lastStatusMessage.Status = MatchStatus.InProgress;
                var resumeMatchMessage = CreateActionMessage(ActionType.Status, ActionSubType.InProgress, gameTime);
                RegisterActionMessage(resumeMatchMessage);
            }
        }

        /// <summary>
        /// Each player substitution in the group becomes its own action, stored under its
        /// SubstitutionId. A null list does nothing.
        /// </summary>
        public void ApplySubstitutionRegistered(SubstitutionGroupRegisteredEventDto eventDto)
        {
            lock (sync)
            {
                if (eventDto.PlayerSubstitutions != null)
                {
                    foreach (var sub in eventDto.PlayerSubstitutions)
                    {
                        var substitutionMsg = CreateSubstitutionActionMessage(eventDto.TeamId, eventDto.GameTime, sub);
                        RegisterActionMessage(substitutionMsg, sub.SubstitutionId);
                    }
                }
            }
        }

        /// <summary>
        /// Applies a group edit in three steps: deletions, then changes, then additions. Each list
        /// is optional, and ids that cannot be found are skipped.
        /// </summary>
        public void ApplySubstitutionEdited(SubstitutionGroupEditedEventDto eventDto)
        {
            lock (sync)
            {
                // Deleted substitutions
                if (eventDto.DeletedSubstitutionIds != null)
                {
                    foreach (var substitutionId in eventDto.DeletedSubstitutionIds)
                    {
                        var deletedMsg = CloneActionMessageByDomainId(substitutionId);
                        if (deletedMsg != null)
                        {
                            deletedMsg.SetDeleted(eventDto.GameTime.ActualTimeUtc, deletedMsg.MessageId);
                            RegisterActionMessage(deletedMsg, substitutionId);
                        }
                    }
                }

                // Modified substitutions
                if (eventDto.ModifiedSubstitutions != null)
                {
                    foreach (var sub in eventDto.ModifiedSubstitutions)
                    {
                        var modifiedMsg = CloneActionMessageByDomainId(sub.SubstitutionId);
                        if (modifiedMsg != null)
                        {
                            // A changed substitution gets a new player, type and game time. The
                            // team stays as it was registered.
                            modifiedMsg.Pno = sub.PlayerId;
                            modifiedMsg.SubType = sub.Type.ToActionSubType();
                            modifiedMsg.SetEdited(eventDto.GameTime.ActualTimeUtc, modifiedMsg.MessageId);
                            modifiedMsg.SetGameTime(eventDto.GameTime, currentRules);
                            RegisterActionMessage(modifiedMsg, sub.SubstitutionId);
                        }
                    }
                }

                // Added substitutions
                if (eventDto.AddedSubstitutions != null)
                {
                    foreach (var sub in eventDto.AddedSubstitutions)
                    {
                        var substitutionMsg = CreateSubstitutionActionMessage(eventDto.TeamId, eventDto.GameTime, sub);
                        substitutionMsg.SetInserted(eventDto.GameTime.ActualTimeUtc);
                        RegisterActionMessage(substitutionMsg, sub.SubstitutionId);
                    }
                }
            }
        }

        /// <summary>
        /// Adds each substitution of an inserted group as its own action, marked as inserted and
        /// stored under its SubstitutionId.
        /// </summary>
        public void ApplySubstitutionInserted(SubstitutionGroupInsertedEventDto eventDto)
        {
            lock (sync)
            {
                if (eventDto.PlayerSubstitutions != null)
                {
                    foreach (var sub in eventDto.PlayerSubstitutions)
                    {
                        var substitutionMsg = CreateSubstitutionActionMessage(eventDto.TeamId, eventDto.GameTime, sub);
                        substitutionMsg.SetInserted(eventDto.GameTime.ActualTimeUtc);
                        RegisterActionMessage(substitutionMsg, sub.SubstitutionId);
                    }
                }
            }
        }

        /// <summary>
        /// Re-applies an edited turnover. A missing player is stored as 0. When the clock or team
        /// changes, the linked steal is re-timed and given the opponent team.
        /// </summary>
        public void ApplyTurnoverEdited(TurnoverEditedEventDto eventDto)
        {
            lock (sync)
            {
                // Find the action message that corresponds to the edited action
                var editedTurnover = CloneActionMessageByDomainId(eventDto.GameActionId);
                if (editedTurnover != null)
                {
                    var teamChanged = eventDto.GameTime.GameTime.ToDataContractFormat() != editedTurnover.Clock || eventDto.TeamId.ToDataContractFormat() != editedTurnover.TeamNumber;

                    editedTurnover.SubType = eventDto.TurnoverType.ToActionSubType();
                    editedTurnover.TeamNumber = eventDto.TeamId.ToDataContractFormat();
                    editedTurnover.Pno = eventDto.PlayerId ?? 0;
                    editedTurnover.SetLocation(eventDto.Location);
                    editedTurnover.SetGameTime(eventDto.GameTime, currentRules);
                    editedTurnover.SetEdited(eventDto.GameTime.ActualTimeUtc, editedTurnover.MessageId);
                    RegisterActionMessage(editedTurnover, eventDto.GameActionId);

                    if (teamChanged)
                    {
                        var childs = actionMessageLog.GetLinkedActionMessages(eventDto.GameActionId);

                        var updatedActionList = UpdateChildEventsTeamAndClockByParent(eventDto.GameTime, eventDto.TeamId, childs);
                        foreach (var item in updatedActionList)
                        {
                            RegisterActionMessage(item, item.ActionDomainId, editedTurnover);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds a turnover at an earlier place in the play, with the shooting sides of the action
        /// it is placed next to. A missing player is stored as 0.
        /// </summary>
        public void ApplyTurnoverInserted(TurnoverInsertedEventDto eventDto)
        {
            lock (sync)
            {
                // Create the new action message
                var actionType = ActionType.Turnover;
                var subType = ActionSubType.Unspecified;
                var insertedTurnover = CreateInsertedActionMessage(actionType, subType,
                    eventDto.Position.GameActionId,
                    eventDto.GameTime);
                insertedTurnover.TeamNumber = eventDto.TeamId.ToDataContractFormat();
                insertedTurnover.Pno = eventDto.PlayerId ?? 0;
                insertedTurnover.SubType = eventDto.TurnoverType.ToActionSubType();
                insertedTurnover.SetLocation(eventDto.Location);
                insertedTurnover.SetInserted(eventDto.GameTime.ActualTimeUtc);

                RegisterActionMessage(insertedTurnover, eventDto.GameActionId);
            }
        }

        /// <summary>
        /// Changes only the subtype of an existing turnover.
        /// </summary>
        public void ApplyTurnoverTypeAssigned(TurnoverTypeAssignedEventDto eventDto)
        {
            lock (sync)
            {
                // Find the action message that corresponds to the edited action
                var editedTurnover = CloneActionMessageByDomainId(eventDto.GameActionId);
                if (editedTurnover != null)
                {
                    editedTurnover.SubType = eventDto.TurnoverType.ToActionSubType();
                    editedTurnover.SetEdited(eventDto.UtcEventTime, editedTurnover.MessageId);

                    RegisterActionMessage(editedTurnover, eventDto.GameActionId);
                }
            }
        }

        /// <summary>
        /// Sets or clears the player of an existing turnover. A null player becomes 0.
        /// </summary>
        public void ApplyTurnoverAllocated(TurnoverAllocatedEventDto eventDto)
        {
            lock (sync)
            {
                // Find the action message that corresponds to the edited action
                var editedTurnover = CloneActionMessageByDomainId(eventDto.GameActionId);
                if (editedTurnover != null)
                {
                    editedTurnover.Pno = eventDto.PlayerId ?? 0;
                    editedTurnover.SetEdited(eventDto.UtcEventTime, editedTurnover.MessageId);
                    RegisterActionMessage(editedTurnover, eventDto.GameActionId);
                }
            }
        }

        /// <summary>
        /// Records a new turnover with team and location only. It also ends an interruption when
        /// one is active.
        /// </summary>
        public void ApplyTurnoverRegistered(TurnoverRegisteredEventDto eventDto)
        {
            lock (sync)
            {
                var turnover = CreateActionMessage(ActionType.Turnover, eventDto.GameTime);
                turnover.TeamNumber = eventDto.TeamId.ToDataContractFormat();
                turnover.SetLocation(eventDto.Location);

                RegisterActionMessage(turnover, eventDto.GameActionId);

                ResumeMatchAfterInterruption(eventDto.GameTime);
            }
        }

        /// <summary>
        /// Creates the offensive turnover that comes with an offensive foul. It copies the foul's
        /// team, time, location and player, and is linked to the foul. An unknown foul id does
        /// nothing.
        /// </summary>
        public void ApplyOffensiveFoulTurnoverRegistered(OffensiveFoulTurnoverRegisteredEventDto eventDto)
        {
            lock (sync)
            {
                var relatedFoul = CloneActionMessageByDomainId(eventDto.FoulId);
                if (relatedFoul != null)
                {
                    var steal =
                        CreateActionMessage(ActionType.Turnover, ActionSubType.Offensive);
                    steal.TeamNumber = relatedFoul.TeamNumber;
                    steal.SetGameTime(relatedFoul);
                    steal.SetLocation(relatedFoul);
                    steal.Pno = relatedFoul.Pno;

                    RegisterActionMessage(steal, eventDto.GameActionId, relatedFoul);
                }
            }
        }

        /// <summary>
        /// Re-reads the parent turnover so that an edited steal always sits on the opponent of the
        /// turnover's team at the turnover's time. Only the player comes from the event.
        /// </summary>
        public void ApplyStealEdited(StealEditedEventDto eventDto)
        {
            lock (sync)
            {
                var steal = CloneActionMessageByDomainId(eventDto.GameActionId);
                var turnover = steal != null ? CloneParentActionMessage(steal) : null;
                if (steal != null && turnover != null)
                {
                    steal.TeamNumber = GetOponentTeam(turnover.TeamNumber);
                    steal.Pno = eventDto.PlayerId;
                    steal.SetGameTime(turnover);
                    steal.SetEdited(eventDto.UtcEventTime, steal.MessageId);
                    RegisterActionMessage(steal, eventDto.GameActionId);
                }
            }
        }

        /// <summary>
        /// A steal goes to the opponent of the turnover's team, copies its time and is linked to
        /// it. An unknown turnover id does nothing.
        /// </summary>
        public void ApplyStealRegistered(StealRegisteredEventDto eventDto)
        {
            lock (sync)
            {
                var relatedTurnover = CloneActionMessageByDomainId(eventDto.TurnoverId);
                if (relatedTurnover != null)
                {
                    var steal = CreateActionMessage(ActionType.Steal);
                    steal.TeamNumber = GetOponentTeam(relatedTurnover.TeamNumber);
                    steal.Pno = eventDto.PlayerId;
                    steal.SetGameTime(relatedTurnover);
                    RegisterActionMessage(steal, eventDto.GameActionId, relatedTurnover);
                }
            }
        }

        /// <summary>
        /// Both timeout qualifiers are cleared and then set again from the event, so an edit can
        /// remove them.
        /// </summary>
        public void ApplyTimeoutEdited(TimeoutEditedEventDto eventDto)
        {
            lock (sync)
            {
                // Find the action message that corresponds to the edited action
                var editedMsg = CloneActionMessageByDomainId(eventDto.GameActionId);
                if (editedMsg != null)
                {
                    // Update the message contents
                    editedMsg.SubType = eventDto.TimeoutType.ToActionSubType();
                    editedMsg.TeamNumber = eventDto.TeamId.ToDataContractFormat();
                    editedMsg.SetGameTime(eventDto.GameTime, currentRules);
                    editedMsg.SetEdited(eventDto.GameTime.ActualTimeUtc, editedMsg.MessageId);
                    editedMsg.RemoveQualifier(ActionQualifier.BloodRule);
                    editedMsg.RemoveQualifier(ActionQualifier.CallReview);
                    if (eventDto.IsBloodRule)
                    {
                        editedMsg.AddQualifier(ActionQualifier.BloodRule);
                    }

                    if (eventDto.IsCallReview)
                    {
                        editedMsg.AddQualifier(ActionQualifier.CallReview);
                    }

                    RegisterActionMessage(editedMsg, eventDto.GameActionId);
                }
            }
        }

        /// <summary>
        /// Adds a timeout at an earlier place in the play. Unlike the other insert handlers, it
        /// uses the current shooting directions, not those of a neighbouring action.
        /// </summary>
        public void ApplyTimeoutInserted(TimeoutInsertedEventDto eventDto)
        {
            lock (sync)
            {
                // Create the new action message
                var insertedMsg = CreateActionMessage(
                    ActionType.Timeout, eventDto.TimeoutType.ToActionSubType(), eventDto.GameTime);
                insertedMsg.TeamNumber = eventDto.TeamId.ToDataContractFormat();
                insertedMsg.SetInserted(eventDto.UtcEventTime);
                if (eventDto.IsBloodRule)
                {
                    insertedMsg.AddQualifier(ActionQualifier.BloodRule);
                }

                if (eventDto.IsCallReview)
                {
                    insertedMsg.AddQualifier(ActionQualifier.CallReview);
                }

                RegisterActionMessage(insertedMsg, eventDto.GameActionId);
            }
        }

        /// <summary>
        /// Records a new timeout with its type, team and game time. No qualifiers are added here.
        /// </summary>
        public void ApplyTimeoutRegistered(TimeoutRegisteredEventDto eventDto)
        {
            lock (sync)
            {
                var timeoutMsg = CreateActionMessage(
                    ActionType.Timeout, eventDto.TimeoutType.ToActionSubType(), eventDto.GameTime);
                timeoutMsg.TeamNumber = eventDto.TeamId.ToDataContractFormat();

                RegisterActionMessage(timeoutMsg, eventDto.GameActionId);
            }
        }

        /// <summary>
        /// Writes both teams' remaining timeouts into the status message and refreshes the clock.
        /// No action is logged.
        /// </summary>
        public void ApplyTimeoutsCountChanged(AvailableTimeoutsCountChangedEventDto eventDto)
        {
            lock (sync)
            {
                UpdateLastStatusMessageTime(eventDto.UtcEventTime);
                lastStatusMessage.Scores[0].TimeoutsRemaining = eventDto.Team1TimeoutsCount;
                lastStatusMessage.Scores[1].TimeoutsRemaining = eventDto.Team2TimeoutsCount;
            }
        }

        /// <summary>
        /// An edited foul-on stays on the opponent of its parent foul's team and at the foul's
        /// time. Only the player comes from the event.
        /// </summary>
        public void ApplyFoulOnEdited(FoulOnEditedEventDto eventDto)
        {
            lock (sync)
            {
                var foulOn = CloneActionMessageByDomainId(eventDto.GameActionId);
                var foul = foulOn != null ? CloneParentActionMessage(foulOn) : null;
                if (foulOn != null && foul != null)
                {
                    foulOn.TeamNumber = GetOponentTeam(foul.TeamNumber);
                    foulOn.Pno = eventDto.PlayerId;
                    foulOn.SetGameTime(foul);
                    foulOn.SetEdited(eventDto.UtcEventTime, foulOn.MessageId);
                    RegisterActionMessage(foulOn, eventDto.GameActionId);
                }
            }
        }

        /// <summary>
        /// The player fouled goes to the opponent of the foul's team, copies the foul's time and is
        /// linked to the foul.
        /// </summary>
        public void ApplyFoulOnRegistered(FoulOnRegisteredEventDto eventDto)
        {
            lock (sync)
            {
                var relatedFoul = CloneActionMessageByDomainId(eventDto.FoulId);
                if (relatedFoul != null)
                {
                    var foulOn = CreateActionMessage(ActionType.FoulOn);
                    foulOn.TeamNumber = GetOponentTeam(relatedFoul.TeamNumber);
                    foulOn.Pno = eventDto.PlayerId;
                    foulOn.SetGameTime(relatedFoul);

                    RegisterActionMessage(foulOn, eventDto.GameActionId, relatedFoul);
                }
            }
        }

        /// <summary>
        /// Re-applies an edited foul, refreshes its qualifiers and free-throw count, and then
        /// updates the turnover and children linked to it.
        /// </summary>
        public void ApplyFoulEdited(FoulEditedEventDto eventDto)
        {
            lock (sync)
            {
                UpdateLastStatusMessageTime(eventDto.UtcEventTime);
                // The foul counts are refreshed from the box score as it is now. New counts arrive
                // through ApplyBoxScoreUpdated.
                UpdateLastStatusMessageFouls();

                var foulMsg = CloneActionMessageByDomainId(eventDto.GameActionId);
                if (foulMsg != null)
                {
                    var teamChanged = eventDto.GameTime.GameTime.ToDataContractFormat() != foulMsg.Clock ||
                                      eventDto.TeamId.ToDataContractFormat() != foulMsg.TeamNumber;

                    // Update the message contents
                    foulMsg.SubType = eventDto.FoulType.ToActionSubType();
                    foulMsg.Pno = eventDto.PlayerId ?? 0;
                    foulMsg.TeamNumber = eventDto.TeamId.ToDataContractFormat();
                    foulMsg.SetLocation(eventDto.Location);
                    foulMsg.SetGameTime(eventDto.GameTime, currentRules);
                    foulMsg.SetEdited(eventDto.GameTime.ActualTimeUtc, foulMsg.MessageId);

                    SetActionMessageFoulTypeQualifiers(foulMsg, eventDto.FoulType);
                    SetSetActionMessageFoulAwardedFreeThrows(foulMsg, eventDto.AwardedFreeThrowCount);

                    RegisterActionMessage(foulMsg, eventDto.GameActionId);

                    // update linked turnover
                    var turnover = actionMessageLog.GetCloneMessages(foulMsg.ActionNumber)
                        .FirstOrDefault(m => m.PreviousActionId == foulMsg.ActionNumber && m.ActionType == ActionType.Turnover);

                    if (turnover != null)
                    {
                        turnover.Pno = foulMsg.Pno;
                        turnover.TeamNumber = foulMsg.TeamNumber;
                        turnover.SetGameClockTime(eventDto.GameTime.GameTime);
                        turnover.SetEdited(eventDto.GameTime.ActualTimeUtc, turnover.MessageId);
                        RegisterActionMessage(turnover, turnover.ActionDomainId, foulMsg);
                    }

                    if (teamChanged)
                    {
                        var childs = actionMessageLog.GetLinkedActionMessages(eventDto.GameActionId);
                        var updatedActionList = UpdateChildEventsTeamAndClockByParent(eventDto.GameTime, eventDto.TeamId, childs);
                        foreach (var item in updatedActionList)
                        {
                            RegisterActionMessage(item, item.ActionDomainId, foulMsg);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds a foul at an earlier place in the play, with the neighbouring action's shooting
        /// sides, the type qualifier and the awarded free-throw count.
        /// </summary>
        public void ApplyFoulInserted(FoulInsertedEventDto eventDto)
        {
            lock (sync)
            {
                UpdateLastStatusMessageTime(eventDto.UtcEventTime);
                UpdateLastStatusMessageFouls();
                var actionType = ActionType.Foul;
                var subType = eventDto.FoulType.ToActionSubType();
                var insertedFoul = CreateInsertedActionMessage(actionType, subType, eventDto.Position.GameActionId, eventDto.GameTime);
                insertedFoul.Pno = eventDto.PlayerId ?? 0;
                insertedFoul.TeamNumber = eventDto.TeamId.ToDataContractFormat();
                insertedFoul.SetLocation(eventDto.Location);
                insertedFoul.SetInserted(eventDto.UtcEventTime);
                SetActionMessageFoulTypeQualifiers(insertedFoul, eventDto.FoulType);
                SetSetActionMessageFoulAwardedFreeThrows(insertedFoul, eventDto.AwardedFreeThrowCount);
                RegisterActionMessage(insertedFoul, eventDto.GameActionId);
            }
        }

        /// <summary>
        /// Replaces only the awarded free-throw qualifier of an existing foul.
        /// </summary>
        public void ApplyFoulAwarded(FoulAwardedWithFreeThrowsEventDto eventDto)
        {
            lock (sync)
            {
                var foulMsg = CloneActionMessageByDomainId(eventDto.GameActionId);
                if (foulMsg != null)
                {
                    // Update the message contents
                    foulMsg.SetEdited(eventDto.UtcEventTime, foulMsg.MessageId);
                    SetSetActionMessageFoulAwardedFreeThrows(foulMsg, eventDto.FreeThrowCount);
                    RegisterActionMessage(foulMsg, eventDto.GameActionId);
                }
            }
        }

        /// <summary>
        /// Changes the foul type and the Shooting qualifier that goes with it.
        /// </summary>
        public void ApplyFoulTypeAssigned(FoulTypeAssignedEventDto eventDto)
        {
            lock (sync)
            {
                UpdateLastStatusMessageTime(eventDto.UtcEventTime);
                UpdateLastStatusMessageFouls();

                var foulMsg = CloneActionMessageByDomainId(eventDto.GameActionId);
                if (foulMsg != null)
                {
                    // Update the message contents
                    foulMsg.SubType = eventDto.FoulType.ToActionSubType();
                    foulMsg.SetEdited(eventDto.UtcEventTime, foulMsg.MessageId);
                    SetActionMessageFoulTypeQualifiers(foulMsg, eventDto.FoulType);

                    RegisterActionMessage(foulMsg, eventDto.GameActionId);
                }
            }
        }

        /// <summary>
        /// Sets or clears the player of an existing foul. A null player becomes 0.
        /// </summary>
        public void ApplyFoulAllocated(FoulAllocatedEventDto eventDto)
        {
            lock (sync)
            {
                UpdateLastStatusMessageTime(eventDto.UtcEventTime);
                UpdateLastStatusMessageFouls();

                // Find the action message that corresponds to the edited action
                var editedMsg = CloneActionMessageByDomainId(eventDto.GameActionId);
                if (editedMsg != null)
                {
                    // Update the message contents
                    editedMsg.Pno = eventDto.PlayerId ?? 0;
                    editedMsg.SetEdited(eventDto.UtcEventTime, editedMsg.MessageId);
                    RegisterActionMessage(editedMsg, eventDto.GameActionId);
                }
            }
        }

        /// <summary>
        /// Records a new foul with type, team, location and the Shooting qualifier. The player and
        /// free throws come from later events. It also ends an interruption when one is active.
        /// </summary>
        public void ApplyFoulRegistered(FoulRegisteredEventDto eventDto)
        {
            lock (sync)
            {
                UpdateLastStatusMessageTime(eventDto.UtcEventTime);
                UpdateLastStatusMessageFouls();

                var actionMsg = CreateActionMessage(
                    ActionType.Foul, eventDto.FoulType.ToActionSubType(), eventDto.GameTime);
                actionMsg.TeamNumber = eventDto.TeamId.ToDataContractFormat();
                actionMsg.SetLocation(eventDto.Location);
                SetActionMessageFoulTypeQualifiers(actionMsg, eventDto.FoulType);
                RegisterActionMessage(actionMsg, eventDto.GameActionId);

                ResumeMatchAfterInterruption(eventDto.GameTime);
            }
        }

        public void ApplyReboundEdited(ReboundEditedEventDto eventDto)
        {
            lock (sync)
            {
                var editedRebound = CloneActionMessageByDomainId(eventDto.ShotId);
                var editedReboundAction = CloneActionMessageByDomainId(eventDto.GameActionId);
                if (editedReboundAction != null && editedRebound != null)
                {
                    // A rebound by the shooting team counts as offensive, and one by the other side
                    // as defensive.
                    editedReboundAction.SubType = editedRebound.TeamNumber == eventDto.TeamId.ToDataContractFormat() ? 
                        ActionSubType.Offensive : 
                        ActionSubType.Defensive;

                    editedReboundAction.TeamNumber = eventDto.TeamId.ToDataContractFormat();
                    editedReboundAction.Pno = eventDto.PlayerId ?? 0;
                    editedReboundAction.SetGameTime(eventDto.GameTime, currentRules);
                    editedReboundAction.SetEdited(eventDto.GameTime.ActualTimeUtc, editedReboundAction.MessageId);

                    SetActionMessageReboundQualifiers(editedReboundAction, eventDto.PlayerId);

                    // The rebound is linked again to the shot named in the event.
                    RegisterActionMessage(editedReboundAction, eventDto.GameActionId, editedRebound);
                }
            }
        }

        /// <summary>
        /// Example: after a shot by team 1, a rebound by team 1 is Offensive and one by team 2 is
        /// Defensive. The rebound is linked to the shot, and an unknown shot id does nothing.
        /// </summary>
        public void ApplyReboundRegistered(ReboundRegisteredEventDto eventDto)
        {
            lock (sync)
            {
                var relatedShot = CloneActionMessageByDomainId(eventDto.ShotId);
                if (relatedShot != null)
                {
                    var reboundMsg = CreateActionMessage(
                        ActionType.Rebound,
                        relatedShot.TeamNumber == eventDto.TeamId.ToDataContractFormat() ? ActionSubType.Offensive : ActionSubType.Defensive,
                        eventDto.GameTime);
                    reboundMsg.TeamNumber = eventDto.TeamId.ToDataContractFormat();
                    reboundMsg.Pno = eventDto.PlayerId ?? 0;

                    SetActionMessageReboundQualifiers(reboundMsg, eventDto.PlayerId);

                    RegisterActionMessage(reboundMsg, eventDto.GameActionId, relatedShot);
                }
            }
        }

        /// <summary>
        /// An edited block stays on the opponent of its field goal's team and at the field goal's
        /// time. Only the player comes from the event.
        /// </summary>
        public void ApplyBlockEdited(BlockEditedEventDto eventDto)
        {
            lock (sync)
            {
                var block = CloneActionMessageByDomainId(eventDto.GameActionId);
                var fieldGoal = block != null ? CloneParentActionMessage(block) : null;
                if (block != null && fieldGoal != null)
                {
                    block.TeamNumber = GetOponentTeam(fieldGoal.TeamNumber);
                    block.Pno = eventDto.PlayerId;
                    block.SetGameTime(fieldGoal);
                    block.SetEdited(eventDto.UtcEventTime, block.MessageId);
                    RegisterActionMessage(block, eventDto.GameActionId);
                }
            }
        }

        /// <summary>
        /// Logs the block on the opponent team, linked to the field goal. The field goal then gets
        /// the Blocked qualifier and is re-registered under its own id.
        /// </summary>
        public void ApplyBlockRegistered(BlockRegisteredEventDto eventDto)
        {
            lock (sync)
            {
                // Block for this field goal registered
                var relatedFieldGoal = CloneActionMessageByDomainId(eventDto.FieldGoalId);
                if (relatedFieldGoal != null)
                {
                    var blockMsg = CreateActionMessage(ActionType.Block);
                    blockMsg.TeamNumber = GetOponentTeam(relatedFieldGoal.TeamNumber);
                    blockMsg.Pno = eventDto.PlayerId;
                    blockMsg.SetGameTime(relatedFieldGoal);

                    RegisterActionMessage(blockMsg, eventDto.GameActionId, relatedFieldGoal);

                    relatedFieldGoal.AddQualifier(ActionQualifier.Blocked);
                    relatedFieldGoal.SetEdited(eventDto.UtcEventTime, relatedFieldGoal.MessageId);
                    RegisterActionMessage(relatedFieldGoal, eventDto.FieldGoalId);
                }
            }
        }

        /// <summary>
        /// An edited assist keeps its field goal's team and time. Only the player comes from the
        /// event.
        /// </summary>
        public void ApplyAssistEdited(AssistEditedEventDto eventDto)
        {
            lock (sync)
            {
                // Get the associated field goal message
                var assist = CloneActionMessageByDomainId(eventDto.GameActionId);
                var fieldGoal = assist != null ? CloneParentActionMessage(assist) : null;
                if (assist != null && fieldGoal != null)
                {
                    assist.TeamNumber = fieldGoal.TeamNumber;
                    assist.Pno = eventDto.PlayerId;
                    assist.SetGameTime(fieldGoal);

                    assist.SetEdited(eventDto.UtcEventTime, assist.MessageId);
                    RegisterActionMessage(assist, eventDto.GameActionId);
                }
            }
        }

        /// <summary>
        /// The assist goes to the shooting team, copies the shot's time and is linked to it.
        /// </summary>
        public void ApplyAssistRegistered(AssistRegisteredEventDto eventDto)
        {
            lock (sync)
            {
                var relatedFieldGoal = CloneActionMessageByDomainId(eventDto.ShotId);
                if (relatedFieldGoal != null)
                {
                    var assistMsg = CreateActionMessage(ActionType.Assist);
                    assistMsg.TeamNumber = relatedFieldGoal.TeamNumber;
                    assistMsg.Pno = eventDto.PlayerId;
                    assistMsg.SetGameTime(relatedFieldGoal);

                    RegisterActionMessage(assistMsg, eventDto.GameActionId, relatedFieldGoal);
                }
            }
        }

        /// <summary>
        /// Changes the reason subtype and game time of an existing jump-ball situation.
        /// </summary>
        public void ApplyJumpBallSituationEdited(JumpBallSituationEditedEventDto eventDto)
        {
            lock (sync)
            {
                var editedMsg = CloneActionMessageByDomainId(eventDto.GameActionId);
                if (editedMsg != null)
                {
                    editedMsg.SubType = eventDto.Reason.ToActionSubType();
                    editedMsg.SetGameTime(eventDto.GameTime, currentRules);
                    editedMsg.SetEdited(eventDto.GameTime.ActualTimeUtc, editedMsg.MessageId);

                    RegisterActionMessage(editedMsg, eventDto.GameActionId);
                }
            }
        }

        /// <summary>
        /// Logs a jump-ball situation with the reason as its subtype.
        /// </summary>
        public void ApplyJumpBallSituationRegistered(JumpBallSituationRegisteredEventDto eventDto)
        {
            lock (sync)
            {
                var jumpBallMsg = CreateActionMessage(ActionType.JumpBall, eventDto.Reason.ToActionSubType(), eventDto.GameTime);

                RegisterActionMessage(jumpBallMsg, eventDto.GameActionId);
            }
        }

        /// <summary>
        /// Logs two actions linked to the situation, each under its own id: Won for the winning
        /// team and Lost for the other team. The loser is taken from the won message's team number.
        /// </summary>
        public void ApplyJumpBallRecovered(JumpBallRecoveredEventDto eventDto)
        {
            lock (sync)
            {
                var relatedSituation = CloneActionMessageByDomainId(eventDto.GameActionId);
                if (relatedSituation != null)
                {
                    var wonJumpBall = CreateActionMessage(ActionType.JumpBall, ActionSubType.Won, eventDto.GameTime);
                    wonJumpBall.TeamNumber = eventDto.WinnerTeamId.ToDataContractFormat();
                    RegisterActionMessage(wonJumpBall, eventDto.JumpBallWonId, relatedSituation);

                    var lostJumpBall = CreateActionMessage(ActionType.JumpBall, ActionSubType.Lost, eventDto.GameTime);
                    lostJumpBall.TeamNumber = GetOponentTeam(wonJumpBall.TeamNumber);
                    RegisterActionMessage(lostJumpBall, eventDto.JumpBallLostId, relatedSituation);
                }
            }
        }

        /// <summary>
        /// Logs the jump ball that starts a period, with the StartPeriod subtype.
        /// </summary>
        public void ApplyJumpBallRegistered(JumpBallRegisteredEventDto eventDto)
        {
            lock (sync)
            {
                var jumpBallMsg = CreateActionMessage(ActionType.JumpBall, ActionSubType.StartPeriod, eventDto.GameTime);

                RegisterActionMessage(jumpBallMsg, eventDto.GameActionId);
            }
        }

        #endregion apply ggi event methods
    }
}

/*
 * Turns live basketball scoring events and data-warehouse fixture data into the broadcast feed's
 * messages for one game, all held in TvFeedAggregatedValue. Most public Apply methods take the
 * sync lock and then update some of the shared state: the per-team scorers, the timeouts
 * calculator, the clock snapshot or the cached last messages. Most of them also build or change an
 * ActionMessage and store it through RegisterActionMessage, which stamps the current score on it
 * and rebuilds the play-by-play. Edit, remove and linked events (steal, block, assist, rebound,
 * fouled-on) find earlier actions again by domain id, so the parent action must be registered
 * first. Readers get clones through GetLastMessageClone and GetActionMessages.
 */
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.BoxScore.Model;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Clock;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Fouls;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.JumpBalls;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.PeriodControl;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Substitutions;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Timeouts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Turnovers;
using QuadeTra.LiveStats.Basketball.DataWarehouse.RestClients.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.Countries;
using QuadeTra.LiveStats.Basketball.ScoreAggregator.Models;
using QuadeTra.LiveStats.Basketball.TvFeed.DataContracts;
using QuadeTra.LiveStats.Basketball.TvFeed.Extensions;
using QuadeTra.LiveStats.Utils.Extensions;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.TvFeed;
using ActionSubType = QuadeTra.LiveStats.Basketball.TvFeed.DataContracts.ActionSubType;
using Fixture = QuadeTra.LiveStats.Basketball.DataWarehouse.RestClients.DataContracts.Fixture;
using MatchStatus = QuadeTra.LiveStats.Basketball.TvFeed.DataContracts.MatchStatus;
using Period = QuadeTra.LiveStats.Basketball.Aggregators.Common.Period;
using PeriodStatus = QuadeTra.LiveStats.Basketball.TvFeed.DataContracts.PeriodStatus;
using Timeout = QuadeTra.LiveStats.Basketball.Aggregators.Common.Timeout;

namespace QuadeTra.LiveStats.Basketball.TvFeed.Aggregators
{
    /// <summary>
    /// Holds the live broadcast-feed state of one game: the latest copy of each feed message, the
    /// numbered action log, the per-team scorers, the clock and the timeout counts. Public entry
    /// points that read or change this state take the sync lock.
    /// </summary>
    public class TvFeedAggregatedValue : AggregatedValueBase
    {
        /// <summary>
        /// Numbered store of every registered action, readable by domain id (an event's
        /// GameActionId) and by feed action number. Both RebuildPlayByPlayMessage and the
        /// parent/child lookups read from it; being readonly, it is emptied in place by Clear
        /// rather than replaced.
        /// </summary>
        private readonly ActionMessageLog actionMessageLog;
        /// <summary>
        /// Lock object for all the mutable fields below. None of the private helpers take it
        /// themselves; each relies on the public method that calls it already holding the lock.
        /// </summary>
        private readonly object sync;
        /// <summary>
        /// Running score per team. Shots are added, edited and removed by their domain id, so a
        /// correction to one shot changes CurrentScore without a recount of the log. CurrentScore
        /// feeds the status message and the Score1/Score2 that RegisterActionMessage stamps on
        /// every action.
        /// </summary>
        private readonly Scorer team1Scorer;
        private readonly Scorer team2Scorer;

        /// <summary>
        /// Period last reported by ApplyPeriodStatusChanged. While it is null,
        /// UpdateLastStatusMessageFouls does nothing and GetInGameTime puts a null Period on new
        /// actions.
        /// </summary>
        private PeriodInfoDto currentPeriodInfoDto;
        /// <summary>
        /// Rules from ApplyGameRulesChanged. They are passed to every SetGameTime call, so action
        /// clocks are computed against the latest rules; the field is null until the first rules
        /// event.
        /// </summary>
        private GameRulesInfoDto currentRules;
        /// <summary>
        /// Latest state of each feed message, served as clones by GetLastMessageClone. The
        /// constructor and Clear create empty instances of the first eight and nothing assigns them
        /// null. The competition statistics, standings and schedule messages below stay null until
        /// their Apply method runs.
        /// </summary>
        private BoxScoreMessage lastBoxScoreMessage;
        private MatchInformationMessage lastMatchInformationMessage;
        private OfficialsMessage lastOfficialsMessage;
        private SetupMessage lastSetupMessage;
        private StatusMessage lastStatusMessage;
        private SummaryMessage lastSummaryMessage;
        private TeamsMessage lastTeamsMessage;
        private PlayByPlayMessage lastPlayByPlayMessage;
        private CompetitionStatisticsMessage competitionStatisticsMessage;
        private StandingsMessage standingsMessage;
        private ScheduleMessage scheduleMessage;

        /// <summary>
        /// Current shooting sides, copied by CreateActionMessage into each new action. They stay
        /// Unspecified until ApplyTeamShootingDirectionUpdated, and a change affects only actions
        /// created afterwards.
        /// </summary>
        private ActionSide team1ShootingDirection = ActionSide.Unspecified;
        private ActionSide team2ShootingDirection = ActionSide.Unspecified;
        /// <summary>
        /// Set only by the first InProgress match status and never moved after that;
        /// UpdateMatchDuration measures the actual duration from it.
        /// </summary>
        private DateTime? matchStartTimeUtc;

        /// <summary>
        /// Created by the first ApplyGameRulesChanged and updated by later ones. The
        /// Pending-period, timeout and timeout-removal paths use it without a null check, so rules
        /// must be applied before any of those events.
        /// </summary>
        private TimeoutsCalculator timeoutsCalculator;
        /// <summary>
        /// Last clock snapshot (remaining time, timestamp, running flag), taken from clock events
        /// or from a Pending period. GetCurrentGameTime projects the clock forward from it.
        /// </summary>
        private ClockStateDto clockState;

        public int LatestActionSequenceId
        {
            get 
            { 
                // Read under the lock so the value is consistent with a registration happening on
                // another thread.
                lock (sync)
                {
                    return actionMessageLog.LastSequenceId;
                }
            }
        }

        /// <summary>
        /// Starts with empty messages rather than nulls for the eight always-present feed messages,
        /// so GetLastMessageClone can call Clone on them at once. The three data-warehouse messages
        /// and the timeouts calculator stay null until their data arrives.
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
            timeoutsCalculator = null;
        }

        /// <summary>
        /// The aggregated state is cleared first and the base class is told to start
        /// rebootstrapping afterwards.
        /// </summary>
        public override void StartRebootstrapping()
        {
            Clear();
            base.StartRebootstrapping();
        }

        /// <summary>
        /// Resets every piece of state to the same starting values the constructor sets, except
        /// clockState, which keeps its last value. The scorers and the log are reset in place
        /// because they are readonly. This method takes the lock itself.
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
                timeoutsCalculator = null;
                team1Scorer.Reset();
                team2Scorer.Reset();
                actionMessageLog.Clear();
                currentPeriodInfoDto = null;
                currentRules = null;
                team1ShootingDirection = ActionSide.Unspecified;
                team2ShootingDirection = ActionSide.Unspecified;
                matchStartTimeUtc = null;
            }
        }

        /// <summary>
        /// Returns what the log yields for actions after the given id. The call is made under the
        /// lock so it cannot interleave with a registration.
        /// </summary>
        public ActionMessage[] GetActionMessages(int fromMessageIdExclusive)
        {
            lock (sync)
            {
                return actionMessageLog.GetCloneMessages(fromMessageIdExclusive);
            }
        }

        /// <summary>
        /// Maps the requested message type to its cached field and returns the result of Clone, not
        /// the field itself, so callers do not share the instance the handlers keep changing. Types
        /// with no case throw InvalidOperationException.
        /// </summary>
        public MessageBase GetLastMessageClone(MessageType type)
        {
            lock(sync)
            {
                switch (type)
                {
                    case MessageType.st: return lastStatusMessage.Clone();
                    case MessageType.se: return lastSetupMessage.Clone();
                    case MessageType.mi: return lastMatchInformationMessage.Clone();
                    case MessageType.te: return lastTeamsMessage.Clone();
                    case MessageType.of: return lastOfficialsMessage.Clone();
                    case MessageType.su: return lastSummaryMessage.Clone();
                    case MessageType.box: return lastBoxScoreMessage.Clone();
                    case MessageType.pbp: return lastPlayByPlayMessage.Clone();
                    // These three use ?. because their messages stay null until
                    // ApplyCompetitionStats, ApplyStandings or ApplySchedule has run; in that case
                    // the caller gets null.
                    case MessageType.cs: return competitionStatisticsMessage?.Clone();
                    case MessageType.sd: return standingsMessage?.Clone();
                    case MessageType.sc: return scheduleMessage?.Clone();
                                        
                    default: throw new InvalidOperationException($"Invalid message type requested: {type}");
                }
            }
        }

        /// <summary>
        /// Replaces the competition statistics message wholesale on each call instead of merging.
        /// If the fixture has no match information, teams or team collection, Teams becomes null.
        /// dwhFixture itself is dereferenced directly, so a null fixture throws
        /// NullReferenceException.
        /// </summary>
        public void ApplyCompetitionStats(Fixture dwhFixture)
        {
            lock (sync)
            {
                competitionStatisticsMessage =
                  new CompetitionStatisticsMessage
                  {
                      Teams = dwhFixture.MatchInformation?.Teams?.TeamsCollection?.Select(t => t.ToTvFeedCompetitionStatistics()).ToArray()
                  };
            }
        }

        /// <summary>
        /// Replaces the standings message each time; a fixture without standings yields a message
        /// whose Standings is null.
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
        /// Replaces the schedule message each time; a fixture without scheduled matches yields a
        /// message whose ScheduledMatches is null.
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
        /// Unlike the other fixture handlers, this updates the existing match information message
        /// in place, and it passes dwhFixture?.MatchInformation, so a null fixture sends null to
        /// Update.
        /// </summary>
        public void ApplyGameDetailsData(Fixture dwhFixture)
        {
            lock (sync)
            {
                this.lastMatchInformationMessage.Update(dwhFixture?.MatchInformation); 
            }
        }

        /// <summary>
        /// Takes the cached teams at positions 1 and 2 and hands each to ApplyTeamDetails, which
        /// matches them to fixture teams by TeamNumber.
        /// </summary>
        public void ApplyTeamsData(Fixture dwFixture)
        {
            lock(sync)
            {
                ApplyTeamDetails(GetLastTeamsMessageTeam(1), dwFixture);
                ApplyTeamDetails(GetLastTeamsMessageTeam(2), dwFixture);
            }
        }

        /// <summary>
        /// Matches on the cached team's TeamNumber, not on its position in the message. If any link
        /// in the chain is null or no fixture team has that number, the team detail is left
        /// unchanged.
        /// </summary>
        private void ApplyTeamDetails(TeamsMessageTeam team, Fixture dwFixture)
        {
            var details = dwFixture?.MatchInformation?.Teams?.TeamsCollection?.FirstOrDefault(t => t.TeamNumber == team.TeamNumber)?.Details;
            if (details != null)
                team.Detail.Update(details);
        }

        /// <summary>
        /// Overwrites, for both teams, the team totals, the per-player lines and the per-period box
        /// scores; index 0 is team 1 and index 1 is team 2. The status fouls are refreshed last
        /// because UpdateLastStatusMessageFouls reads the period box scores written here.
        /// </summary>
        public void ApplyBoxScoreUpdated(BoxScoreWithPeriodBoxScores eventArgsBoxScore, ScoringStatistics scoringStats)
        {
            lock (sync)
            {
                lastBoxScoreMessage.Teams[0].Total.Team = eventArgsBoxScore.Total.Team1BoxScore.ToBoxScoreMessageTeamStats(scoringStats.Team1);
                lastBoxScoreMessage.Teams[0].Total.Players = eventArgsBoxScore.Total.Team1BoxScore.GetAllPlayersBoxScoreEntries().Select(e => e.ToBoxScoreMessagePlayerStats()).ToArray();
                lastBoxScoreMessage.Teams[0].Periods = eventArgsBoxScore.PeriodBoxScores.Select(pbx => pbx.ToPeriodBoxScore(scoringStats, TeamIdDto.Team1)).ToArray();

                lastBoxScoreMessage.Teams[1].Total.Team = eventArgsBoxScore.Total.Team2BoxScore.ToBoxScoreMessageTeamStats(scoringStats.Team2);
                lastBoxScoreMessage.Teams[1].Total.Players = eventArgsBoxScore.Total.Team2BoxScore.GetAllPlayersBoxScoreEntries().Select(e => e.ToBoxScoreMessagePlayerStats()).ToArray();
                lastBoxScoreMessage.Teams[1].Periods = eventArgsBoxScore.PeriodBoxScores.Select(pbx => pbx.ToPeriodBoxScore(scoringStats, TeamIdDto.Team2)).ToArray();

                UpdateLastStatusMessageFouls();
            }
        }

        public void ApplyLicenseOptionsSet(LicenseOptionsSetEventDto eventDto)
        {
            // nothing to do here...
        }

        /// <summary>
        /// Used after an edit of a parent action changes its clock or team. Steals, blocks and
        /// fouled-on entries go to the opponent of the parent's team, assists stay with the
        /// parent's team, and each takes the parent's clock. Turnovers and all other types are left
        /// out of the result, so only the returned children are registered again. Example: a field
        /// goal edited to team 2 moves its linked block to team 1 and its assist to team 2.
        /// </summary>
        private ActionMessage[] UpdateChildEventsTeamAndClockByParent(GameActionTimeInfoDto parentClock, TeamIdDto parentTeamId, ActionMessage[] childs)
        {
            var result = new List<ActionMessage>();
            foreach (var eventItem in childs)
            {
                switch (eventItem.ActionType)
                {
                    case ActionType.Turnover:
                        // turnover is always parent himself, so ignore
                        break;
                    case ActionType.Steal:
                        eventItem.TeamNumber = parentTeamId.Opponent().ToDataContractFormat();
                        eventItem.SetGameTime(parentClock, currentRules);
                        result.Add(eventItem);
                        break;
                    case ActionType.Block:
                        eventItem.TeamNumber = parentTeamId.Opponent().ToDataContractFormat();
                        eventItem.SetGameTime(parentClock, currentRules);
                        result.Add(eventItem);
                        break;
                    case ActionType.FoulOn:
                        eventItem.TeamNumber = parentTeamId.Opponent().ToDataContractFormat();
                        eventItem.SetGameTime(parentClock, currentRules);
                        result.Add(eventItem);
                        break;
                    case ActionType.Assist:
                        eventItem.TeamNumber = parentTeamId.ToDataContractFormat();
                        eventItem.SetGameTime(parentClock, currentRules);
                        result.Add(eventItem);
                        break;
                    default:
                        // the other actions cannot be updated in this way
                        break;
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// Rebuilds the play-by-play message from scratch after each non-administrative
        /// registration. It fetches every action from the log, drops deleted ones and sorts the
        /// rest by MatchTime, so the work grows with the length of the game. OrderBy is stable, so
        /// actions with equal MatchTime keep their feed-id order.
        /// </summary>
        private void RebuildPlayByPlayMessage()
        {
            var actions = new List<ActionMessage>();
            // Feed action ids are walked from 1 up to LastTvFeedId, and whatever the log returns
            // for each id is collected.
            for (var ixPbp = 1; ixPbp <= actionMessageLog.LastTvFeedId; ixPbp++)
            {
                actions.Add(actionMessageLog.GetCloneMessageByTvFeedActionId(ixPbp));
            }

            var pbpActions = actions
                .Where(m => !m.IsDeleted)
                .OrderBy(action => action.MatchTime)
                .Select(action => action.ToPlayByPlayAction());

            lastPlayByPlayMessage = new PlayByPlayMessage
            {
                Actions = pbpActions.ToArray()
            };
        }

        /// <summary>
        /// Maps feed team 1 to 2 and 2 to 1. Null, or any number other than 1 and 2, throws, so a
        /// linked handler whose parent action has no team fails instead of guessing.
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
        /// The guard rejects team numbers outside 1..2 before a scorer is chosen, so an unassigned
        /// team never silently scores for team 2.
        /// </summary>
        private Scorer GetTeamScorer(int teamId)
        {
            Guard.ArgumentWithinRange(teamId, 1, 2, nameof(teamId));
            return teamId == 1 ? team1Scorer : team2Scorer;
        }

        /// <summary>
        /// Maps 1 to index 0 and any other value to index 1. A caller passing an unexpected number
        /// therefore gets the second team, not an error.
        /// </summary>
        private TeamsMessageTeam GetLastTeamsMessageTeam(int teamId)
        {
            var teamIx = teamId == 1 ? 0 : 1;
            return lastTeamsMessage.Teams[teamIx];
        }

        /// <summary>
        /// Status fouls per team are the team fouls plus the personal fouls from the box-score
        /// period that matches the current period; for example 2 team fouls and 3 personal fouls
        /// show 5. Nothing is written while rebootstrapping or before any period is known. A team
        /// with no matching period box score keeps its previous count.
        /// </summary>
        private void UpdateLastStatusMessageFouls()
        {
            if (!IsRebootstrapping && currentPeriodInfoDto != null)
            {
                // The counts come from the last applied box score, not from the action log, so
                // they change only when ApplyBoxScoreUpdated has delivered new totals.
                var team1PbxTeam = lastBoxScoreMessage.Teams[0].GetPeriodBoxScore(currentPeriodInfoDto);
                if (team1PbxTeam != null)
                {
                    lastStatusMessage.Scores[0].Fouls = team1PbxTeam.Team.FoulsTeam + team1PbxTeam.Team.FoulsPersonal;
                }

                var team2PbxTeam = lastBoxScoreMessage.Teams[1].GetPeriodBoxScore(currentPeriodInfoDto);
                if (team2PbxTeam != null)
                {
                    lastStatusMessage.Scores[1].Fouls = team2PbxTeam.Team.FoulsTeam + team2PbxTeam.Team.FoulsPersonal;
                }
            }
        }

        /// <summary>
        /// Projects the clock to the event time. Before any clock snapshot exists nothing is
        /// written, and the status clock keeps its previous value.
        /// </summary>
        private void UpdateLastStatusMessageTime(DateTime atTimeUtc)
        {
            var clockTime = GetCurrentGameTime(atTimeUtc);
            if (clockTime != null)
                UpdateLastStatusMessageTime(clockTime.Value);
        }

        /// <summary>
        /// Writes the given time and the running flag; when there is no clock snapshot the status
        /// reports the clock as stopped.
        /// </summary>
        private void UpdateLastStatusMessageTime(TimeSpan gameTime)
        {
            lastStatusMessage.Clock = gameTime.ToDataContractFormat();
            lastStatusMessage.ClockRunning = (clockState != null && clockState.IsRunning).ToDataContractFormat();
        }

        /// <summary>
        /// Copies both running totals into the status message; it is called right after each scorer
        /// change.
        /// </summary>
        private void UpdateLastStatusMessageFromScorers()
        {
            lastStatusMessage.Scores[0].Score = team1Scorer.CurrentScore;
            lastStatusMessage.Scores[1].Score = team2Scorer.CurrentScore;
        }

        /// <summary>
        /// Stamps an action with the current period and the clock value supplied by the event,
        /// which may be null.
        /// </summary>
        private GameActionTimeInfoDto GetInGameTime(DateTime timeStampUtc, TimeSpan? gameClockTime)
        {
            return new GameActionTimeInfoDto
            {
                Period = currentPeriodInfoDto, 
                ActualTimeUtc = timeStampUtc, 
                GameTime = gameClockTime
            };
        }

        /// <summary>
        /// Builds the time for period and match status actions, which come with no game clock. The
        /// clock reads the full period length while the period is Pending or Started and the match
        /// is not Complete, Cancelled, Finished or Protested; it reads zero otherwise. Example: a
        /// 10-minute period moving to Started gives 10:00, while a period that has Ended gives
        /// 0:00.
        /// </summary>
        private GameActionTimeInfoDto GetInGameTime(DateTime timeStampUtc)
        {
            var clockValue = TimeSpan.Zero;

            // The callers update PeriodStatus and Status before calling this, so the check sees
            // the status that is being announced.
            if (lastStatusMessage?.PeriodStatus == TvFeed.DataContracts.PeriodStatus.Pending 
                || lastStatusMessage?.PeriodStatus == TvFeed.DataContracts.PeriodStatus.Started)
            {
                if (lastStatusMessage?.Status != TvFeed.DataContracts.MatchStatus.Complete
                    && lastStatusMessage?.Status != TvFeed.DataContracts.MatchStatus.Cancelled
                    && lastStatusMessage?.Status != TvFeed.DataContracts.MatchStatus.Finished
                    && lastStatusMessage?.Status != TvFeed.DataContracts.MatchStatus.Protested)
                {
                    clockValue = currentPeriodInfoDto.Length; 
                }
            }

            return new GameActionTimeInfoDto
            {
                Period = currentPeriodInfoDto,
                ActualTimeUtc = timeStampUtc,
                GameTime = clockValue
            };
        }

        /// <summary>
        /// Every action is stored through here. It is stamped with the score at the time of
        /// registration, then stored either on its own or linked to a master action. Edits and
        /// deletions are stored by registering the changed action again under the same domain id.
        /// Administrative actions skip the play-by-play rebuild.
        /// </summary>
        private void RegisterActionMessage(ActionMessage message, int? domainId = null, ActionMessage masterActionMessage = null)
        {
            // Handlers update the scorer before registering, so a shot carries a score that
            // already includes its own points. Example: at 10-8, a made team-1 two is stamped
            // 12-8.
            SetActionMessageCurrentScore(message);
            if (masterActionMessage != null)
            {
                // The child records the master's feed ActionNumber. CloneParentActionMessage and
                // the linked-turnover search in ApplyFoulEdited follow this link back to the
                // parent.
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

            if (!message.IsAdministrativeAction)
            {
                RebuildPlayByPlayMessage();
            }
        }

        /// <summary>
        /// Throws when the child is null or has no parent id that is greater than zero. The Edited
        /// handlers only call it once the lookup has found the child.
        /// </summary>
        private ActionMessage CloneParentActionMessage(ActionMessage linkedChildActionMessage)
        {
            Guard.ArgumentNotNull(linkedChildActionMessage, nameof(linkedChildActionMessage));
            Guard.ArgumentGreaterThan(linkedChildActionMessage.PreviousActionId, 0, $"{nameof(linkedChildActionMessage)}.{nameof(linkedChildActionMessage.PreviousActionId)}");
            // The parent is fetched by feed action number, not by domain id, because
            // PreviousActionId holds the master's ActionNumber.
            var parentMessage = this.actionMessageLog.GetCloneMessageByTvFeedActionId(linkedChildActionMessage.PreviousActionId);
            return parentMessage;
        }

        /// <summary>
        /// Domain ids are the GameActionId values carried by scoring events. Most edit, remove and
        /// link handlers start here and return without any change when the result is null.
        /// </summary>
        private ActionMessage CloneActionMessageByDomainId(int domainId)
        {
            var message = this.actionMessageLog.GetCloneMessageByDomainId(domainId);
            return message;
        }

        /// <summary>
        /// Picks the row by sequence length and the entry by shot number. Example: shot 2 of a
        /// 3-shot sequence reads FreeThrowTypeIndex[2][1], which is TwoOfThree. A length outside
        /// 1..3, or a shot number above the length, fails the guards.
        /// </summary>
        private static ActionSubType GetFreeThrowType(int sequenceNumber, int sequenceLength)
        {
            Guard.ArgumentWithinRange(sequenceLength, 1, 3, nameof(sequenceLength));
            Guard.ArgumentWithinRange(sequenceNumber, 1, sequenceLength, nameof(sequenceNumber));
            return FreeThrowTypeIndex[sequenceLength - 1][sequenceNumber - 1];
        }

        /// <summary>
        /// Row n-1 holds the subtypes for an n-shot sequence, in shot order.
        /// </summary>
        private static readonly ActionSubType[][] FreeThrowTypeIndex = new[]
        {
            new [] {ActionSubType.OneOfOne},
            new [] {ActionSubType.OneOfTwo, ActionSubType.TwoOfTwo},
            new [] {ActionSubType.OneOfThree, ActionSubType.TwoOfThree, ActionSubType.ThreeOfThree},
        };

        /// <summary>
        /// Uses the scorers' current totals, not the totals at the action's game time, so an
        /// inserted or edited action carries the score as it stands when it is registered.
        /// </summary>
        private void SetActionMessageCurrentScore(ActionMessage message)
        {
            message.Score1 = team1Scorer.CurrentScore;
            message.Score2 = team2Scorer.CurrentScore;
        }

        /// <summary>
        /// Dead-ball rebounds get DeadBall and never Team. Live-ball rebounds with no player (a
        /// null or 0 id) get Team. Every qualifier that is not wanted is removed, so a reused
        /// message loses stale flags.
        /// </summary>
        private static void SetActionMessageReboundQualifiers(ActionMessage reboundActionMessage, long? playerId, bool isDeadBall = false)
        {
            if (isDeadBall)
            {
                reboundActionMessage.AddQualifier(ActionQualifier.DeadBall);
            }
            else
            {
                reboundActionMessage.RemoveQualifier(ActionQualifier.DeadBall);
            }

            if (playerId.GetValueOrDefault() == 0 && isDeadBall == false)
            {
                reboundActionMessage.AddQualifier(ActionQualifier.Team);
            }
            else
            {
                reboundActionMessage.RemoveQualifier(ActionQualifier.Team);
            }
        }

        /// <summary>
        /// Each flag is either added or removed, so the result is the same whether the message is
        /// new or reused. PointsInThePaint needs both a two-point location and the InThePaint area,
        /// so a three-pointer never gets it.
        /// </summary>
        private static void SetActionMessageFieldGoalQualifiers(
            ActionMessage fieldGoalMsg, 
            bool secondChance, 
            bool fastBreak, 
            bool fromTurnover, 
            CourtLocationInfoDto courtLocation)
        {
            if (secondChance)
                fieldGoalMsg.AddQualifier(ActionQualifier.SecondChance);
            else
                fieldGoalMsg.RemoveQualifier(ActionQualifier.SecondChance);

            if (fastBreak)
                fieldGoalMsg.AddQualifier(ActionQualifier.FastBreak);
            else
                fieldGoalMsg.RemoveQualifier(ActionQualifier.FastBreak);

            if (fromTurnover)
                fieldGoalMsg.AddQualifier(ActionQualifier.FromTurnover);
            else
                fieldGoalMsg.RemoveQualifier(ActionQualifier.FromTurnover);

            if (courtLocation.Points == ScoringPointsDto.Two && courtLocation.Area == CourtAreaDto.InThePaint)
                fieldGoalMsg.AddQualifier(ActionQualifier.PointsInThePaint);
            else
                fieldGoalMsg.RemoveQualifier(ActionQualifier.PointsInThePaint);
        }

        /// <summary>
        /// Same add-or-remove pattern as for field goals, without a location rule.
        /// </summary>
        private static void SetActionMessageFreeThrowQualifiers(
            ActionMessage freeThrowMsg, 
            bool secondChance, 
            bool fastBreak, 
            bool fromTurnover)
        {
            if (secondChance)
                freeThrowMsg.AddQualifier(ActionQualifier.SecondChance);
            else 
                freeThrowMsg.RemoveQualifier(ActionQualifier.SecondChance);

            if (fastBreak)
                freeThrowMsg.AddQualifier(ActionQualifier.FastBreak);
            else
                freeThrowMsg.RemoveQualifier(ActionQualifier.FastBreak);

            if (fromTurnover)
                freeThrowMsg.AddQualifier(ActionQualifier.FromTurnover);
            else
                freeThrowMsg.RemoveQualifier(ActionQualifier.FromTurnover);
        }

        /// <summary>
        /// Unlike the Set variant, a null second-chance or from-turnover value leaves that
        /// qualifier as it was. Only FastBreak, a plain bool, is rewritten on every call.
        /// </summary>
        private static void EditActionMessageFreeThrowQualifiers(
            ActionMessage freeThrowMsg, 
            bool fastBreak, 
            bool? secondChancePoints, 
            bool? pointsFromTurnover)
        {
            if (fastBreak)
                freeThrowMsg.AddQualifier(ActionQualifier.FastBreak);
            else
                freeThrowMsg.RemoveQualifier(ActionQualifier.FastBreak);

            if (secondChancePoints != null)
            {
                freeThrowMsg.RemoveQualifier(ActionQualifier.SecondChance);
                if (secondChancePoints.Value)
                    freeThrowMsg.AddQualifier(ActionQualifier.SecondChance);
            }

            if (pointsFromTurnover != null)
            {
                freeThrowMsg.RemoveQualifier(ActionQualifier.FromTurnover);
                if (pointsFromTurnover.Value)
                    freeThrowMsg.AddQualifier(ActionQualifier.FromTurnover);
            }
        }

        /// <summary>
        /// Only the Shooting qualifier is handled here; the other foul kinds are carried only by
        /// SubType.
        /// </summary>
        private static void SetActionMessageFoulTypeQualifiers(ActionMessage foulMessage, ActionSubtypeDto subTypeDto)
        {
            if (subTypeDto == ActionSubtypeDto.Shooting)
                foulMessage.AddQualifier(ActionQualifier.Shooting);
            else 
                foulMessage.RemoveQualifier(ActionQualifier.Shooting);
        }

        /// <summary>
        /// All four award qualifiers are removed before one is added, so the last call decides. Two
        /// shots become OneAndOne when missedAttemptThreshold is 1 and TwoFreeThrow otherwise; for
        /// example, count 2 with threshold 1 gives OneAndOne. A null count, or one outside 1..3,
        /// leaves no award qualifier.
        /// </summary>
        private static void SetSetActionMessageFoulAwardedFreeThrows(ActionMessage foulMessage, int? freeThrowCount, int missedAttemptThreshold)
        {
            foulMessage.RemoveQualifier(ActionQualifier.OneFreeThrow);
            foulMessage.RemoveQualifier(ActionQualifier.TwoFreeThrow);
            foulMessage.RemoveQualifier(ActionQualifier.ThreeFreeThrow);
            foulMessage.RemoveQualifier(ActionQualifier.OneAndOne);
            switch (freeThrowCount)
            {
                case 1:
                    foulMessage.AddQualifier(ActionQualifier.OneFreeThrow);
                    break;
                case 2:
                    foulMessage.AddQualifier(missedAttemptThreshold == 1 ? ActionQualifier.OneAndOne : ActionQualifier.TwoFreeThrow);
                    break;
                case 3:
                    foulMessage.AddQualifier(ActionQualifier.ThreeFreeThrow);
                    break;
            }
        }

        /// <summary>
        /// Base factory for new actions. Success is converted to the feed format, game time is
        /// applied against the current rules only when it is given, and the shooting sides are the
        /// current directions. Actions created without a time, such as steals, blocks, assists and
        /// fouled-on entries, copy their time from the parent immediately afterwards.
        /// </summary>
        private ActionMessage CreateActionMessage(ActionType actionType, ActionSubType subType, GameActionTimeInfoDto gameTime = null, bool succeeded = true)
        {
            var message = new ActionMessage {ActionType = actionType, SubType = subType, Success = succeeded.ToDataContractFormat()};
            if (gameTime != null)
            {
                message.SetGameTime(gameTime, currentRules);
            }
            message.SetShootingSides(team1ShootingDirection, team2ShootingDirection);
            return message;
        }

        /// <summary>
        /// An inserted action takes the shooting sides of the action identified by
        /// relativeToActionId, a domain id, instead of the current directions. If that action is
        /// not in the log, the current directions from CreateActionMessage remain.
        /// </summary>
        private ActionMessage CreateInsertedActionMessage(ActionType actionType, ActionSubType subType, int relativeToActionId, GameActionTimeInfoDto gameTime = null, bool succeeded = true)
        {
            var message = CreateActionMessage(actionType, subType, gameTime, succeeded);
            var relativeToMessage = actionMessageLog.GetCloneMessageByDomainId(relativeToActionId);
            if (relativeToMessage != null)
            {
                message.SetShootingSides(relativeToMessage.Team1ShootingSide, relativeToMessage.Team2ShootingSide);
                message.UpdateShootingSide(); 
            }
            return message;

        }

        private ActionMessage CreateActionMessage(ActionType actionType, GameActionTimeInfoDto gameTime = null, bool succeeded = true)
        {
            return CreateActionMessage(actionType, ActionSubType.Unspecified, gameTime, succeeded);
        }

        /// <summary>
        /// Pno is the substituted player and the subtype comes from the substitution type; Clear
        /// does not affect this mapping.
        /// </summary>
        private ActionMessage CreateSubstitutionActionMessage(TeamIdDto team, GameActionTimeInfoDto gameTime, PlayerSubstitutionDto playerSubstitution)
        {
            var subType = playerSubstitution.Type.ToActionSubType();
            var message = CreateActionMessage(ActionType.Substitution, subType, gameTime);
            message.TeamNumber = team.ToDataContractFormat();
            message.Pno = playerSubstitution.PlayerId;
            return message;
        }

        /// <summary>
        /// Undoes the removed action's side effects by type before marking it deleted: shots leave
        /// their team's scorer, timeouts leave the calculator, and fouls refresh the status counts.
        /// The deleted action is registered again under the same id, and RebuildPlayByPlayMessage
        /// filters out deleted actions. Unknown ids are ignored.
        /// </summary>
        public void ApplyGameActionRemoved(GameActionRemovedEventDto eventDto)
        {
            lock (sync)
            {
                var clone = CloneActionMessageByDomainId(eventDto.GameActionId);
                if (clone == null)
                {
                    return;
                }

                switch (clone.ActionType)
                {
                    case ActionType.FreeThrow:
                    case ActionType.TwoPoints:
                    case ActionType.ThreePoints:
                        // TeamNumber.Value requires the stored shot to have a team; the scorer
                        // removes the entry by domain id.
                        GetTeamScorer(clone.TeamNumber.Value).RemoveShot(eventDto.GameActionId);
                        UpdateLastStatusMessageFromScorers();
                        UpdateLastStatusMessageTime(eventDto.UtcEventTime);
                        break;
                    case ActionType.Foul:
                        UpdateLastStatusMessageFouls();
                        UpdateLastStatusMessageTime(eventDto.UtcEventTime);
                        break;
                    case ActionType.Timeout:
                        // Needs the timeouts calculator, which exists only once game rules have
                        // been applied.
                        timeoutsCalculator.RemoveTimeout(eventDto.GameActionId);
                        UpdateTimeoutsRemaining(eventDto.UtcEventTime);
                        break;
                    default:
                        break;
                }
                clone.SetDeleted(eventDto.UtcEventTime, clone.MessageId);
                RegisterActionMessage(clone, eventDto.GameActionId);

                // PreviousActionId is set only for actions registered with a master, so only those
                // are taken out of the log's parent-to-child map.
                if (clone.PreviousActionId != 0)
                {
                    actionMessageLog.DeleteLinkedActionIdFromChildMap(clone.ActionDomainId);
                }
            }
        }

        /// <returns>True, if the court location change translates into shot type change</returns>
        public bool ApplyGameActionCourtLocationChanged(GameActionFieldLocationModifiedEventDto eventDto)
        {
            lock (sync)
            {
                var clone = CloneActionMessageByDomainId(eventDto.GameActionId);
                if (clone == null)
                {
                    return false;
                }

                bool wasChangeToShotType = false; 
                // Only two- and three-point actions can change type; every other action just
                // receives the new location. The type flips whenever the location's points differ
                // from the stored type. The scorer, the status and the return value change only
                // for a made shot. Example: a made two moved behind the arc becomes ThreePoints,
                // its scorer entry becomes 3 and the method returns true.
                if (clone.ActionType.In(ActionType.TwoPoints, ActionType.ThreePoints))
                {
                    var scoringShotType = eventDto.Location.Points == ScoringPointsDto.Two
                                    ? ActionType.TwoPoints
                                    : ActionType.ThreePoints;
                    if (scoringShotType != clone.ActionType)
                    {
                        clone.ActionType = scoringShotType;
                        if (clone.Success == 1)
                        {
                            GetTeamScorer(clone.TeamNumber.Value).AddOrEditShot(eventDto.GameActionId, eventDto.Location.Points == ScoringPointsDto.Two ? 2 : 3, true);
                            UpdateLastStatusMessageTime(eventDto.UtcEventTime);
                            UpdateLastStatusMessageFromScorers();
                            wasChangeToShotType = true; 
                        }
                    }
                }

                clone.SetLocation(eventDto.Location);
                clone.SetEdited(eventDto.UtcEventTime, clone.MessageId);
                RegisterActionMessage(clone, eventDto.GameActionId);

                return wasChangeToShotType;
            }
        }

        /// <summary>
        /// Marks the listed players as starters and unmarks the others. With putOnCourt set, the
        /// on-court flags follow the starter flags; without it they are left alone.
        /// </summary>
        public void ApplyStartingFive(TeamIdDto teamId, long[] startingPlayers, bool putOnCourt)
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
        /// Every player not in the list is marked off court, so the list has to be the complete set
        /// of players on court.
        /// </summary>
        public void ApplyPlayersOnCourt(TeamIdDto teamId, long[] playersOnCourt)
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
        /// Only actions created after this call use the new sides; stored actions keep the sides
        /// they were created with.
        /// </summary>
        public void ApplyTeamShootingDirectionUpdated(TeamShootingDirectionUpdatedEventDto eventDto)
        {
            lock (sync)
            {
                team1ShootingDirection = eventDto.Team1ShootingDirection.ToActionSide();
                team2ShootingDirection = eventDto.Team2ShootingDirection.ToActionSide();
            }
        }

        public void ApplyMatchInfoChanged(GeneralGameInfoDto infoDto)
        {
            lock (sync)
            {
                lastMatchInformationMessage.Update(infoDto);

                // The spectator count also goes into the summary message, not only into the match
                // information.
                lastSummaryMessage.Attendance = infoDto.SpectatorsCount;
            }
        }

        /// <summary>
        /// Merges by player id: active players are added or updated and inactive ones removed.
        /// Players missing from the list are left untouched, so a partial list is enough.
        /// </summary>
        public void ApplyTeamPlayersChanged(TeamIdDto teamId, PlayerInfoDto[] players)
        {
            lock (sync)
            {
                if (teamId == TeamIdDto.Unspecified)
                {
                    throw new ArgumentException("Unspecified TeamId", nameof(teamId));
                }

                var team = GetLastTeamsMessageTeam((int)teamId);
                foreach (var playerInfo in players)
                {
                    var lastPlayer = team.Players.FirstOrDefault(p => p.Pno == playerInfo.PlayerId);
                    if (playerInfo.IsActive)
                    {
                        if (lastPlayer == null)
                        {
                            lastPlayer = new TeamsMessagePlayer();
                            team.Players.Add(lastPlayer);
                        }
                        lastPlayer.UpdateFrom(playerInfo);
                    }
                    else
                    {
                        if (lastPlayer != null)
                        {
                            team.Players.Remove(lastPlayer);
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
                    throw new ArgumentException("Unspecified TeamId", nameof(teamId));
                }

                var team = GetLastTeamsMessageTeam((int)teamId);
                team.Detail.Update(info);
            }
        }

        /// <summary>
        /// Deleted members are dropped first. The first coach in the list wins, and when there is
        /// none Coach is reset to an empty member. The first two assistant coaches fill the two
        /// slots in input order, and a slot with no assistant in the list keeps its previous value.
        /// </summary>
        public void ApplyTeamMembersChanged(TeamIdDto teamId, TeamMemberInfoDto[] members, ICountryRegistry countryRegistry)
        {
            lock (sync)
            {
                if (teamId == TeamIdDto.Unspecified)
                {
                    throw new ArgumentException("Unspecified TeamId", nameof(teamId));
                }

                var team = GetLastTeamsMessageTeam((int)teamId);

                var activeMembers = members.Where(m => !m.IsDeleted).ToArray();

                var coach = activeMembers.FirstOrDefault(m => m.Type == TeamMemberTypeDto.Coach);
                team.Coach = coach?.ToTeamsMessageMember(countryRegistry) ?? new TeamsMessageMember();

                var assistantCoaches = activeMembers.Where(m => m.Type == TeamMemberTypeDto.AssistantCoach).ToList();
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

        /// <summary>
        /// Rebuilds the officials message from scratch. Non-deleted referees fill Referee1 to
        /// Referee3 in input order and any further referees are ignored. When several commissioners
        /// or technical delegates appear, the last one wins, and other official types are skipped.
        /// </summary>
        public void ApplyOfficialsChanged(OfficialInfoDto[] officials, ICountryRegistry countryRegistry)
        {
            lock (sync)
            {
                lastOfficialsMessage = new OfficialsMessage();
                var refereesCount = 0;
                foreach (var official in officials.Where(o => !o.IsDeleted))
                {
                    var officialsMessageOfficial = official.ToOfficialsMessageOfficial(countryRegistry);
                    if (official.OfficialType.In(OfficialTypeDto.Referee))
                    {
                        if (refereesCount == 0)
                        {
                            lastOfficialsMessage.Referee1 = officialsMessageOfficial;
                            refereesCount++;
                        }
                        else if (refereesCount == 1)
                        {
                            lastOfficialsMessage.Referee2 = officialsMessageOfficial;
                            refereesCount++;
                        }
                        else if (refereesCount == 2)
                        {
                            lastOfficialsMessage.Referee3 = officialsMessageOfficial;
                            refereesCount++;
                        }
                    }
                    else if (official.OfficialType == OfficialTypeDto.Commissioner)
                    {
                        lastOfficialsMessage.Commissioner = officialsMessageOfficial;
                    }
                    else if (official.OfficialType == OfficialTypeDto.TechnicalDelegate)
                    {
                        lastOfficialsMessage.TechnicalDelegate = officialsMessageOfficial;
                    }
                }
            }
        }

        /// <summary>
        /// Stores the rules for later SetGameTime calls. The timeouts calculator is created on the
        /// first call and given the new rules on later ones, so timeouts already counted are kept.
        /// The limits are then copied into the setup message.
        /// </summary>
        public void ApplyGameRulesChanged(GameRulesInfoDto rulesDto)
        {
            lock (sync)
            {
                currentRules = rulesDto;
                if (timeoutsCalculator == null)
                {
                    timeoutsCalculator = new TimeoutsCalculator(currentRules);
                }
                else
                {
                    timeoutsCalculator.SetRules(currentRules);
                }

                // The personal and technical limits are written to both the allowed fields and the
                // max fields.
                lastSetupMessage.FoulsBeforeBonus = rulesDto.NumberOfTeamFoulsBeforeBonus;
                lastSetupMessage.FoulsPersonal = rulesDto.NumberOfAllowedPersonalFouls;
                lastSetupMessage.FoulsTechnical = rulesDto.NumberOfAllowedTechnicalFouls;
                lastSetupMessage.MaxFoulsPersonal = rulesDto.NumberOfAllowedPersonalFouls;
                lastSetupMessage.MaxFoulsTechnical = rulesDto.NumberOfAllowedTechnicalFouls;
                
                lastSetupMessage.Periods.Number = rulesDto.NumberOfPeriods;
                // Durations are truncated to whole minutes, so a 12.5-minute period shows 12;
                // ExtraTime is always set to 1.
                lastSetupMessage.Periods.Length = (int)rulesDto.PeriodLength.TotalMinutes;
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
        /// Applies a full free-throw edit. The shot moves from the old team's scorer to the new
        /// team's with the new result, the message fields are rewritten, and the action is
        /// re-registered, linked to the foul when a FoulId is given. If the clock or team changed,
        /// linked children are reassigned and re-timed. The free throw must already be in the log.
        /// </summary>
        public void ApplyFreeThrowEdited(FreeThrowEditedEventDto eventDto)
        {
            lock (sync)
            {
                UpdateLastStatusMessageTime(eventDto.UtcEventTime);

                var freeThrowMsg = CloneActionMessageByDomainId(eventDto.GameActionId);
                ActionMessage foulMessage = null;
                if (eventDto.FoulId != null)
                {
                    foulMessage = CloneActionMessageByDomainId(eventDto.FoulId.Value);
                }
                
                // Compared before the fields below are overwritten, since afterwards the old clock
                // and team are gone. When clock and team are both unchanged, the children are left
                // alone.
                bool isChildClockOrTeamUpdateNeeded = !(eventDto.GameTime.GameTime?.ToDataContractFormat() == freeThrowMsg.Clock && eventDto.TeamId.ToDataContractFormat() == freeThrowMsg.TeamNumber);

                // Removing from the old team and adding to the new one covers a team switch; when
                // the team is unchanged, the entry is simply replaced with the new result.
                GetTeamScorer(freeThrowMsg.TeamNumber.Value).RemoveShot(eventDto.GameActionId);
                GetTeamScorer(eventDto.TeamId.ToDataContractFormat()).AddOrEditShot(eventDto.GameActionId, 1, eventDto.Succeeded);
                UpdateLastStatusMessageFromScorers();

                freeThrowMsg.SubType = GetFreeThrowType(eventDto.ShotSequenceNo, eventDto.SequenceLength);
                freeThrowMsg.TeamNumber = eventDto.TeamId.ToDataContractFormat();
                freeThrowMsg.Pno = eventDto.PlayerId;
                freeThrowMsg.Success = eventDto.Succeeded.ToDataContractFormat();
                freeThrowMsg.SetGameTime(eventDto.GameTime, currentRules);
                // The edit time is the actual time inside GameTime, not UtcEventTime.
                freeThrowMsg.SetEdited(eventDto.GameTime.ActualTimeUtc, freeThrowMsg.MessageId);

                EditActionMessageFreeThrowQualifiers(freeThrowMsg, eventDto.IsFastBreak, eventDto.SecondChancePoints, eventDto.PointsFromTurnover);
                
                RegisterActionMessage(freeThrowMsg, eventDto.GameActionId, foulMessage);

                if (isChildClockOrTeamUpdateNeeded)
                {
                    var childActions = actionMessageLog.GetLinkedActionMessages(eventDto.GameActionId);
                    var updatedChildActions = UpdateChildEventsTeamAndClockByParent(eventDto.GameTime, eventDto.TeamId, childActions);
                    foreach (var item in updatedChildActions)
                    {
                        RegisterActionMessage(item, item.ActionDomainId, freeThrowMsg);
                    }
                }
            }
        }

        /// <summary>
        /// The shot is scored before the message is built, so the registered action includes its
        /// own point. The message takes its shooting sides from the action at Position, is flagged
        /// as inserted, and is linked to the foul when a FoulId is given.
        /// </summary>
        public void ApplyFreeThrowInserted(FreeThrowInsertedEventDto eventDto)
        {
            lock (sync)
            {
                UpdateLastStatusMessageTime(eventDto.UtcEventTime);

                GetTeamScorer(eventDto.TeamId.ToDataContractFormat()).AddOrEditShot(eventDto.GameActionId, 1, eventDto.Succeeded);
                UpdateLastStatusMessageFromScorers();

                ActionMessage foulMessage = null;
                if (eventDto.FoulId != null)
                {
                    foulMessage = CloneActionMessageByDomainId(eventDto.FoulId.Value);
                }

                var subType = GetFreeThrowType(eventDto.ShotSequenceNo, eventDto.SequenceLength);
                var freeThrowMsg = CreateInsertedActionMessage(ActionType.FreeThrow, subType, eventDto.Position.GameActionId, eventDto.GameTime, eventDto.Succeeded);
                freeThrowMsg.TeamNumber = eventDto.TeamId.ToDataContractFormat();
                freeThrowMsg.Pno = eventDto.PlayerId;
                freeThrowMsg.SetInserted(eventDto.UtcEventTime);
                SetActionMessageFreeThrowQualifiers(freeThrowMsg, eventDto.SecondChancePoints, eventDto.IsFastBreak,  eventDto.PointsFromTurnover);
                RegisterActionMessage(freeThrowMsg, eventDto.GameActionId, foulMessage);
            }
        }

        /// <summary>
        /// The event names no team, so the edit is sent to both scorers by shot id. The scorer
        /// update happens even when the action is not found in the log.
        /// </summary>
        public void ApplyFreeThrowResultUpdated(FreeThrowResultUpdatedEventDto eventDto)
        {
            lock (sync)
            {
                team1Scorer.EditShot(eventDto.GameActionId, eventDto.Succeeded);
                team2Scorer.EditShot(eventDto.GameActionId, eventDto.Succeeded);
                UpdateLastStatusMessageFromScorers();

                var clone = CloneActionMessageByDomainId(eventDto.GameActionId);
                if (clone != null)
                {
                    clone.Success = eventDto.Succeeded.ToDataContractFormat();
                    clone.SetEdited(eventDto.UtcEventTime, clone.MessageId);
                    RegisterActionMessage(clone, eventDto.GameActionId);
                }
            }
        }

        /// <summary>
        /// Scores the shot, builds the free throw with the subtype for its place in the sequence,
        /// and links it to the awarding foul when one is given.
        /// </summary>
        public void ApplyFreeThrowRegistered(FreeThrowRegisteredEventDto eventDto)
        {
            lock (sync)
            {
                UpdateLastStatusMessageTime(eventDto.UtcEventTime);

                GetTeamScorer(eventDto.TeamId.ToDataContractFormat()).AddOrEditShot(eventDto.GameActionId, 1, eventDto.Succeeded);
                UpdateLastStatusMessageFromScorers();

                ActionMessage foulMessage = null;
                if(eventDto.FoulId != null)
                {
                    foulMessage = CloneActionMessageByDomainId(eventDto.FoulId.Value);
                }

                var subType = GetFreeThrowType(eventDto.ShotSequenceNo, eventDto.SequenceLength);
                var freeThrowMsg = CreateActionMessage(ActionType.FreeThrow, subType, eventDto.GameTime, eventDto.Succeeded);
                freeThrowMsg.TeamNumber = eventDto.TeamId.ToDataContractFormat();
                freeThrowMsg.Pno = eventDto.PlayerId;

                SetActionMessageFreeThrowQualifiers(freeThrowMsg, eventDto.SecondChancePoints, eventDto.IsFastBreak, eventDto.PointsFromTurnover);

                RegisterActionMessage(freeThrowMsg, eventDto.GameActionId, foulMessage);
            }
        }

        /// <summary>
        /// Possession is recorded in the status message and also logged as an action carrying the
        /// event's own clock value.
        /// </summary>
        public void ApplyBallPossessionChanged(BallPossessionChangedEventDto eventDto)
        {
            lock (sync)
            {
                UpdateLastStatusMessageTime(eventDto.UtcEventTime);

                lastStatusMessage.Possession = eventDto.BallPossession.ToDataContractFormat();

                var pcMsg = CreateActionMessage(ActionType.PossessionChange, GetInGameTime(eventDto.TimeActualUtc, eventDto.GameTime));

                RegisterActionMessage(pcMsg);
            }
        }

        /// <summary>
        /// The possession arrow is recorded in the status message and logged as an action at the
        /// event's clock value.
        /// </summary>
        public void ApplyPossessionArrowChanged(PossessionArrowChangedEventDto eventDto)
        {
            lock (sync)
            {
                UpdateLastStatusMessageTime(eventDto.UtcEventTime);

                lastStatusMessage.PossessionArrow = eventDto.PossessionArrow.ToDataContractFormat();

                var pcMsg = CreateActionMessage(ActionType.PossessionArrowChange, GetInGameTime(eventDto.TimeActualUtc, eventDto.GameTime));

                RegisterActionMessage(pcMsg);
            }
        }

        /// <summary>
        /// Only the FastBreak flag and the shot subtype change; the score is untouched because the
        /// points depend on location, not on shot type.
        /// </summary>
        public void ApplyFieldGoalShotTypeAssigned(FieldGoalShotTypeAssignedEventDto eventDto)
        {
            lock (sync)
            {
                var fieldGoalMsg = CloneActionMessageByDomainId(eventDto.GameActionId);
                if (fieldGoalMsg != null)
                {
                    fieldGoalMsg.RemoveQualifier(ActionQualifier.FastBreak);
                    if (eventDto.IsFastBreak)
                        fieldGoalMsg.AddQualifier(ActionQualifier.FastBreak);
                    fieldGoalMsg.SubType = eventDto.ShotType.ToActionSubType();
                    fieldGoalMsg.SetEdited(eventDto.UtcEventTime, fieldGoalMsg.MessageId);
                    RegisterActionMessage(fieldGoalMsg, eventDto.GameActionId);
                }
            }
        }

        /// <summary>
        /// Only the player changes; team, time and score stay as stored.
        /// </summary>
        public void ApplyFieldGoalAllocated(FieldGoalAllocatedToPlayerEventDto eventDto)
        {
            lock (sync)
            {
                var clone = CloneActionMessageByDomainId(eventDto.GameActionId);
                if (clone != null)
                {
                    clone.Pno = eventDto.PlayerId;
                    clone.SetEdited(eventDto.UtcEventTime, clone.MessageId);
                    RegisterActionMessage(clone, eventDto.GameActionId);
                }
            }
        }

        /// <summary>
        /// Full field-goal edit. Points come from the new location, the scorer entry moves from the
        /// old team to the new one, every field is rewritten, and children are re-timed when clock
        /// or team changed. A null second-chance or from-turnover value leaves that qualifier as it
        /// was. An unknown id changes nothing but the status clock.
        /// </summary>
        public void ApplyFieldGoalEdited(FieldGoalEditedEventDto eventDto)
        {
            lock (sync)
            {
                UpdateLastStatusMessageTime(eventDto.UtcEventTime);

                var fgMsg = CloneActionMessageByDomainId(eventDto.GameActionId);

                if (fgMsg != null)
                {
                    // A two-point location gives 2 points; any other location gives 3.
                    var scoringPoints = eventDto.Location.Points == ScoringPointsDto.Two ? 2 : 3;

                    GetTeamScorer(fgMsg.TeamNumber.Value).RemoveShot(eventDto.GameActionId);
                    GetTeamScorer(eventDto.TeamId.ToDataContractFormat()).AddOrEditShot(eventDto.GameActionId, scoringPoints, eventDto.Succeeded);
                    UpdateLastStatusMessageFromScorers();

                    // the parent and child updates do not always come in the same event
                    bool isChildClockOrTeamUpdateNeeded = !(eventDto.GameTime.GameTime?.ToDataContractFormat() == fgMsg.Clock && eventDto.TeamId.ToDataContractFormat() == fgMsg.TeamNumber);

                    fgMsg.ActionType = scoringPoints == 2 ? ActionType.TwoPoints : ActionType.ThreePoints;
                    fgMsg.SubType = eventDto.ShotType.ToActionSubType();
                    fgMsg.TeamNumber = eventDto.TeamId.ToDataContractFormat();
                    fgMsg.Pno = eventDto.PlayerId;
                    fgMsg.Success = eventDto.Succeeded.ToDataContractFormat();
                    fgMsg.SetGameTime(eventDto.GameTime, currentRules);
                    fgMsg.SetEdited(eventDto.GameTime.ActualTimeUtc, fgMsg.MessageId);
                    fgMsg.RemoveQualifier(ActionQualifier.FastBreak);
                    if (eventDto.IsFastBreak)
                        fgMsg.AddQualifier(ActionQualifier.FastBreak);
                    if (eventDto.SecondChancePoints != null)
                    {
                        fgMsg.RemoveQualifier(ActionQualifier.SecondChance);
                        if (eventDto.SecondChancePoints.Value)
                        {
                            fgMsg.AddQualifier(ActionQualifier.SecondChance);
                        }
                    }
                    if (eventDto.PointsFromTurnover != null)
                    {
                        fgMsg.RemoveQualifier(ActionQualifier.FromTurnover);
                        if (eventDto.PointsFromTurnover.Value)
                        {
                            fgMsg.AddQualifier(ActionQualifier.FromTurnover);
                        }
                    }

                    RegisterActionMessage(fgMsg, eventDto.GameActionId);
                    RegisterActionMessage(fgMsg, eventDto.GameActionId);

                    if (isChildClockOrTeamUpdateNeeded)
                    {
                        var childActions = actionMessageLog.GetLinkedActionMessages(eventDto.GameActionId);
                        var updatedChildActions = UpdateChildEventsTeamAndClockByParent(eventDto.GameTime, eventDto.TeamId, childActions);
                        foreach (var item in updatedChildActions)
                        {
                            RegisterActionMessage(item, item.ActionDomainId, fgMsg);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Scores the shot, then builds the field goal with the shooting sides of the action at
        /// Position, its location, player, qualifiers and the inserted flag.
        /// </summary>
        public void ApplyFieldGoalInserted(FieldGoalInsertedEventDto eventDto)
        {
            lock (sync)
            {
                UpdateLastStatusMessageTime(eventDto.UtcEventTime);

                var scoringPoints = eventDto.Location.Points == ScoringPointsDto.Two ? 2 : 3;
                GetTeamScorer(eventDto.TeamId.ToDataContractFormat()).AddOrEditShot(eventDto.GameActionId, scoringPoints, eventDto.Succeeded);
                UpdateLastStatusMessageFromScorers();

                var actionType = scoringPoints == 2 ? ActionType.TwoPoints : ActionType.ThreePoints;
                var fgMsg = CreateInsertedActionMessage(actionType, eventDto.ShotType.ToActionSubType(), eventDto.Position.GameActionId, eventDto.GameTime, eventDto.Succeeded);
                fgMsg.TeamNumber = eventDto.TeamId.ToDataContractFormat();
                fgMsg.Pno = eventDto.PlayerId;
                fgMsg.SetLocation(eventDto.Location);
                fgMsg.SetInserted(eventDto.UtcEventTime);
                SetActionMessageFieldGoalQualifiers(fgMsg, eventDto.SecondChancePoints, eventDto.IsFastBreak, eventDto.PointsFromTurnover, eventDto.Location);
                RegisterActionMessage(fgMsg, eventDto.GameActionId);
            }
        }

        /// <summary>
        /// Registration carries no player (Pno is set later by ApplyFieldGoalAllocated) and no
        /// subtype. If the match was interrupted, the shot puts it back in progress.
        /// </summary>
        public void ApplyFieldGoalRegistered(FieldGoalRegisteredEventDto eventDto)
        {
            lock (sync)
            {
                UpdateLastStatusMessageTime(eventDto.UtcEventTime);

                var scoringPoints = eventDto.Location.Points == ScoringPointsDto.Two ? 2 : 3;
                GetTeamScorer(eventDto.TeamId.ToDataContractFormat()).AddOrEditShot(eventDto.GameActionId, scoringPoints, eventDto.Succeeded);
                UpdateLastStatusMessageFromScorers();

                var actionType = scoringPoints == 2 ? ActionType.TwoPoints : ActionType.ThreePoints;
                var fgMsg = CreateActionMessage(actionType, eventDto.GameTime, eventDto.Succeeded);
                fgMsg.TeamNumber = eventDto.TeamId.ToDataContractFormat();
                fgMsg.SetLocation(eventDto.Location);
                // a field goal registration can't directly ascribe fastbreak
                SetActionMessageFieldGoalQualifiers(fgMsg, eventDto.SecondChancePoints, false, eventDto.PointsFromTurnover, eventDto.Location);
                RegisterActionMessage(fgMsg, eventDto.GameActionId);
                // Called after the shot is registered, so the InProgress status action follows the
                // shot in the log.
                ResumeMatchAfterInterruption(eventDto.GameTime);
            }
        }

        /// <summary>
        /// A Pending period resets the clock snapshot to the full period length, moves the timeouts
        /// calculator to that period and refreshes the remaining timeouts. The status message then
        /// shows the period, and a Confirmed period adds its length to the summary duration. Up to
        /// two actions are logged, an administrative PeriodStatus action and a game Period action,
        /// each only when the status maps to a subtype.
        /// </summary>
        public void ApplyPeriodStatusChanged(PeriodStatus status, PeriodInfoDto periodInfoDto, DateTime actualTime)
        {
            lock (sync)
            {
                if (status == PeriodStatus.Pending)
                {
                    clockState = new ClockStateDto {RemainingTime = periodInfoDto.Length, TimeStampUtc = actualTime};
                    // Needs the timeouts calculator, so game rules must be applied before the
                    // first Pending period.
                    timeoutsCalculator.SetNextPeriod(new Period(periodInfoDto.Number, periodInfoDto.IsOvertime));
                    UpdateTimeoutsRemaining(actualTime);
                }

                currentPeriodInfoDto = periodInfoDto;

                lastStatusMessage.PeriodStatus = status;
                lastStatusMessage.Period.Current = periodInfoDto.Number;
                lastStatusMessage.Period.PeriodType = periodInfoDto.IsOvertime.ToPeriodType();

                if (status == PeriodStatus.Confirmed)
                {
                    // Whole minutes are added per confirmation; for example, confirming a
                    // 10-minute period adds 10.
                    lastSummaryMessage.Duration += (int) periodInfoDto.Length.TotalMinutes;
                }

                // Taken after PeriodStatus is updated above, so Pending and Started give the full
                // period length and other statuses give zero.
                var inGameTime = GetInGameTime(actualTime);
                var periodAdministrativeActionType = status.ToActionAdministrativeSubType();
                if (periodAdministrativeActionType != ActionSubType.Unspecified)
                {
                    var pMsg = CreateActionMessage(ActionType.PeriodStatus, periodAdministrativeActionType, inGameTime);
                    RegisterActionMessage(pMsg);
                }

                var periodActionType = status.ToActionGameSubType();
                if (periodActionType != ActionSubType.Unspecified)
                {
                    var pMsg = CreateActionMessage(ActionType.Period, periodActionType, inGameTime);
                    if (status == PeriodStatus.Confirmed)
                        pMsg.AddQualifier(ActionQualifier.Confirmed);
                    RegisterActionMessage(pMsg);
                }
            }
        }

        /// <summary>
        /// The first InProgress fixes the start time and the summary's actual start; a later
        /// InProgress, for example after a delay, does not move it. Complete records the end time.
        /// The duration is then recomputed, and status actions are logged in the same two-step way
        /// as for periods.
        /// </summary>
        public void ApplyMatchStatusChanged(MatchStatus status, DateTime actualTime)
        {
            lock (sync)
            {
                lastStatusMessage.Status = status;

                switch (status)
                {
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

                UpdateMatchDuration(actualTime);


                var inGameTime = GetInGameTime(actualTime);
                var statusAdministrativeActionType = status.ToActionAdministrativeSubType();
                if (statusAdministrativeActionType != ActionSubType.Unspecified)
                {
                    var sMsg = CreateActionMessage(ActionType.Status, statusAdministrativeActionType, inGameTime);
                    RegisterActionMessage(sMsg);
                }
                var statusActionType = status.ToActionGameSubType();
                if (statusActionType != ActionSubType.Unspecified)
                {
                    var sMsg = CreateActionMessage(ActionType.Game, statusActionType, inGameTime);
                    RegisterActionMessage(sMsg);
                }
            }
        }

        /// <summary>
        /// Whole minutes since the first InProgress, truncated; 95 minutes 50 seconds gives 95.
        /// Before the match has started nothing is written.
        /// </summary>
        private void UpdateMatchDuration(DateTime actualTime)
        {
            if (matchStartTimeUtc != null)
            {
                lastSummaryMessage.DurationActual = (int)(actualTime - matchStartTimeUtc.Value).TotalMinutes;
            }
        }

        /// <summary>
        /// A zero delay puts the status back to InProgress and any other delay sets Delayed. In
        /// both cases a Delayed status action is logged, with the delay in whole minutes as its
        /// value, the reason as a qualifier and no game time. An unknown reason throws before the
        /// action is registered.
        /// </summary>
        public void ApplyMatchDelay(DateTime actualTime, TimeSpan delay, MatchStartDelayReasonDto reason)
        {
            lock (sync)
            {
                lastStatusMessage.Status = delay != TimeSpan.Zero ? TvFeed.DataContracts.MatchStatus.Delayed : TvFeed.DataContracts.MatchStatus.InProgress;
                UpdateMatchDuration(actualTime);

                var sMsg = CreateActionMessage(ActionType.Status, ActionSubType.Delayed);
                sMsg.Value = ((int) delay.TotalMinutes).ToString();

                switch (reason)
                {
                    case MatchStartDelayReasonDto.Unspecified:
                        break;
                    case MatchStartDelayReasonDto.PreviousGame:
                        sMsg.AddQualifier(ActionQualifier.PrevGame);
                        break;
                    case MatchStartDelayReasonDto.Early:
                        sMsg.AddQualifier(ActionQualifier.Early);
                        break;
                    case MatchStartDelayReasonDto.TeamLate:
                        sMsg.AddQualifier(ActionQualifier.TeamLate);
                        break;
                    default:
                        throw new NotSupportedException($"Delay reason {reason} is not supported");
                }

                RegisterActionMessage(sMsg);
            }
        }

        public void ApplyMatchInterruption(DateTime actualTime, TimeSpan? periodClockTime, TimeSpan duration, MatchInterruptionReasonDto reason)
        {
            // Interruptions shorter than five minutes are dropped before the lock is taken, so
            // they leave no trace in the status or the log.
            if (duration < TimespanExtensions.Minutes(5))
            {
                return;
            }

            lock (sync)
            {
                // The status stays Interrupted until ResumeMatchAfterInterruption runs from a
                // clock start or a field-goal, turnover or foul registration, or until a new match
                // status arrives.
                lastStatusMessage.Status = TvFeed.DataContracts.MatchStatus.Interrupted;
                UpdateMatchDuration(actualTime);

                var inGameTime = GetInGameTime(actualTime, periodClockTime);
                var sMsg = CreateActionMessage(ActionType.Status, ActionSubType.Interrupted, inGameTime);

                switch (reason)
                {
                    case MatchInterruptionReasonDto.Equipment:
                        sMsg.AddQualifier(ActionQualifier.Equipment);
                        break;
                    case MatchInterruptionReasonDto.Venue:
                        sMsg.AddQualifier(ActionQualifier.Venue);
                        break;
                    case MatchInterruptionReasonDto.Weather:
                        sMsg.AddQualifier(ActionQualifier.Weather);
                        break;
                    case MatchInterruptionReasonDto.Spectator:
                        sMsg.AddQualifier(ActionQualifier.Spectator);
                        break;
                    case MatchInterruptionReasonDto.Medical:
                        sMsg.AddQualifier(ActionQualifier.Medical);
                        break;
                    case MatchInterruptionReasonDto.Unspecified:
                        break;
                    default:
                        throw new NotSupportedException($"Delay reason {reason} is not supported");
                }

                RegisterActionMessage(sMsg);
            }
        }

        public void ApplyScoreStatusChanged(ScoreStatusDto status, GameActionTimeInfoDto actionTime)
        {
            lock (sync)
            {
                // Logs a CaptureStatus action at the given time; no other state changes.
                var sMsg = CreateActionMessage(ActionType.CaptureStatus, status.ToActionGameSubtype(), actionTime);
                RegisterActionMessage(sMsg);
            }
        }

        /// <summary>
        /// Counts down from the last snapshot only while the clock runs, and clamps at zero.
        /// Example: with 5:00 left in a running snapshot taken at time T, asking at T+30s gives
        /// 4:30, and asking at T+10min gives 0:00. A stopped clock returns the snapshot unchanged,
        /// and no snapshot returns null.
        /// </summary>
        private TimeSpan? GetCurrentGameTime(DateTime atTimeUtc)
        {
            if (clockState == null)
            {
                return null;
            }

            var gameTime = clockState.RemainingTime;
            if (clockState.IsRunning)
            {
                gameTime -= atTimeUtc - clockState.TimeStampUtc;
                if (gameTime < TimeSpan.Zero)
                {
                    gameTime = TimeSpan.Zero;
                }
            }

            return gameTime;
        }

        private GameActionTimeInfoDto GetInGameTime(ClockStateDto clock)
        {
            // Uses the snapshot's own timestamp and remaining time, so clock actions are stamped
            // at the moment the clock event happened.
            return GetInGameTime(clock.TimeStampUtc, clock.RemainingTime);
        }

        /// <summary>
        /// The new snapshot replaces the old one. The action's value is the adjustment in seconds,
        /// formatted with the invariant culture, for example -1.5.
        /// </summary>
        public void ApplyClockAdjusted(ClockStateDto time, TimeSpan adjustment)
        {
            lock (sync)
            {
                clockState = time;
                UpdateLastStatusMessageTime(time.RemainingTime);

                var inGameTime = GetInGameTime(time);
                var cMsg = CreateActionMessage(ActionType.Clock, ActionSubType.Adjustment, inGameTime);
                cMsg.Value = adjustment.TotalSeconds.ToString(CultureInfo.InvariantCulture);
                // The seconds component decides first and minutes only when it is zero: +1:30 gets
                // SecondPlus, +2:00 gets MinutePlus, and -0.5 s (zero seconds and zero minutes)
                // gets no qualifier.
                if (adjustment.Seconds > 0)
                {
                    cMsg.AddQualifier(ActionQualifier.SecondPlus);
                }
                else if (adjustment.Seconds < 0)
                {
                    cMsg.AddQualifier(ActionQualifier.SecondMinus);
                }
                else if (adjustment.Minutes > 0)
                {
                    cMsg.AddQualifier(ActionQualifier.MinutePlus);
                }
                else if (adjustment.Minutes < 0)
                {
                    cMsg.AddQualifier(ActionQualifier.MinuteMinus);
                }

                RegisterActionMessage(cMsg);
            }
        }

        /// <summary>
        /// Later projections by GetCurrentGameTime start from this snapshot.
        /// </summary>
        public void ApplyClockStopped(ClockStateDto time)
        {
            lock (sync)
            {
                clockState = time;
                UpdateLastStatusMessageTime(time.RemainingTime);

                var inGameTime = GetInGameTime(time);
                var cMsg = CreateActionMessage(ActionType.Clock, ActionSubType.Stop, inGameTime);

                RegisterActionMessage(cMsg);
            }
        }
        
        /// <summary>
        /// The match is resumed before the Start action is created, so any InProgress status action
        /// comes before the clock start in the log.
        /// </summary>
        public void ApplyClockStarted(ClockStateDto time)
        {
            lock (sync)
            {
                clockState = time;
                UpdateLastStatusMessageTime(time.RemainingTime);

                ResumeMatchAfterInterruption(GetInGameTime(clockState));

                var inGameTime = GetInGameTime(time);
                var sMsg = CreateActionMessage(ActionType.Clock, ActionSubType.Start, inGameTime);

                RegisterActionMessage(sMsg);
            }
        }

        /// <summary>
        /// Acts only when the status is Interrupted, so Delayed and every other status are left
        /// alone. It sets InProgress and logs a matching status action at the given time.
        /// </summary>
        private void ResumeMatchAfterInterruption(GameActionTimeInfoDto gameTime)
        {
            if (lastStatusMessage.Status == TvFeed.DataContracts.MatchStatus.Interrupted)
            {
                lastStatusMessage.Status = TvFeed.DataContracts.MatchStatus.InProgress;
                var actionMessage = CreateActionMessage(ActionType.Status, ActionSubType.InProgress, gameTime);
                RegisterActionMessage(actionMessage);
            }
        }

        /// <summary>
        /// Logs one action per player substitution, each under its own SubstitutionId so later
        /// edits and deletions can find it; a null list logs nothing.
        /// </summary>
        public void ApplySubstitutionRegistered(SubstitutionGroupRegisteredEventDto eventDto)
        {
            lock (sync)
            {
                if (eventDto.PlayerSubstitutions != null)
                {
                    foreach (var sub in eventDto.PlayerSubstitutions)
                    {
                        var snMsg = CreateSubstitutionActionMessage(eventDto.TeamId, eventDto.GameTime, sub);
                        RegisterActionMessage(snMsg, sub.SubstitutionId);
                    }
                }
            }
        }

        /// <summary>
        /// Handles the three parts of a group edit in order (deletions, then modifications, then
        /// additions), all at the event's game time. Ids not found in the log are skipped, and
        /// added entries are flagged as inserted.
        /// </summary>
        public void ApplySubstitutionEdited(SubstitutionGroupEditedEventDto eventDto)
        {
            lock (sync)
            {
                if (eventDto.DeletedSubstitutionIds != null)
                {
                    foreach (var domainId in eventDto.DeletedSubstitutionIds)
                    {
                        var sn = CloneActionMessageByDomainId(domainId);
                        if (sn != null)
                        {
                            sn.SetDeleted(eventDto.GameTime.ActualTimeUtc, sn.MessageId);
                            RegisterActionMessage(sn, domainId);
                        }
                    }
                }

                if (eventDto.ModifiedSubstitutions != null)
                {
                    foreach (var sub in eventDto.ModifiedSubstitutions)
                    {
                        var sn = CloneActionMessageByDomainId(sub.SubstitutionId);
                        if (sn != null)
                        {
                            sn.Pno = sub.PlayerId;
                            sn.SubType = sub.Type.ToActionSubType();
                            sn.SetEdited(eventDto.GameTime.ActualTimeUtc, sn.MessageId);
                            sn.SetGameTime(eventDto.GameTime, currentRules);
                            RegisterActionMessage(sn, sub.SubstitutionId);
                        }
                    }
                }

                if (eventDto.AddedSubstitutions != null)
                {
                    foreach (var sub in eventDto.AddedSubstitutions)
                    {
                        var snMsg = CreateSubstitutionActionMessage(eventDto.TeamId, eventDto.GameTime, sub);
                        snMsg.SetInserted(eventDto.GameTime.ActualTimeUtc);
                        RegisterActionMessage(snMsg, sub.SubstitutionId);
                    }
                }
            }
        }

        /// <summary>
        /// Each substitution is logged under its own id and flagged as inserted at the event's
        /// actual time.
        /// </summary>
        public void ApplySubstitutionInserted(SubstitutionGroupInsertedEventDto eventDto)
        {
            lock (sync)
            {
                if (eventDto.PlayerSubstitutions != null)
                {
                    foreach (var sub in eventDto.PlayerSubstitutions)
                    {
                        var snMsg = CreateSubstitutionActionMessage(eventDto.TeamId, eventDto.GameTime, sub);
                        snMsg.SetInserted(eventDto.GameTime.ActualTimeUtc);
                        RegisterActionMessage(snMsg, sub.SubstitutionId);
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern as the field-goal edit: the change is detected first, the fields are
        /// rewritten, and then linked children such as steals move to the opponent of the new team
        /// and take the new clock. A missing player becomes 0.
        /// </summary>
        public void ApplyTurnoverEdited(TurnoverEditedEventDto eventDto)
        {
            lock (sync)
            {
                var toMsg = CloneActionMessageByDomainId(eventDto.GameActionId);
                if (toMsg != null)
                {
                    bool isChildClockOrTeamUpdateNeeded = !(eventDto.GameTime.GameTime?.ToDataContractFormat() == toMsg.Clock && eventDto.TeamId.ToDataContractFormat() == toMsg.TeamNumber);

                    toMsg.SubType = eventDto.TurnoverType.ToActionSubType();
                    toMsg.TeamNumber = eventDto.TeamId.ToDataContractFormat();
                    toMsg.Pno = eventDto.PlayerId ?? 0;
                    toMsg.SetLocation(eventDto.Location);
                    toMsg.SetGameTime(eventDto.GameTime, currentRules);
                    toMsg.SetEdited(eventDto.GameTime.ActualTimeUtc, toMsg.MessageId);
                    RegisterActionMessage(toMsg, eventDto.GameActionId);

                    if (isChildClockOrTeamUpdateNeeded)
                    {
                        var childActions = actionMessageLog.GetLinkedActionMessages(eventDto.GameActionId);
                        var updatedChildActions = UpdateChildEventsTeamAndClockByParent(eventDto.GameTime, eventDto.TeamId, childActions);
                        foreach (var item in updatedChildActions)
                        {
                            RegisterActionMessage(item, item.ActionDomainId, toMsg);
                        }
                    }


                }
            }
        }
        /// <summary>
        /// Built with the shooting sides of the action at Position and flagged as inserted; a
        /// missing player becomes 0.
        /// </summary>
        public void ApplyTurnoverInserted(TurnoverInsertedEventDto eventDto)
        {
            lock (sync)
            {
                var toMsg = CreateInsertedActionMessage(ActionType.Turnover, ActionSubType.Unspecified, eventDto.Position.GameActionId, eventDto.GameTime, true);
                toMsg.TeamNumber = eventDto.TeamId.ToDataContractFormat();
                toMsg.Pno = eventDto.PlayerId ?? 0;
                toMsg.SubType = eventDto.TurnoverType.ToActionSubType();
                toMsg.SetLocation(eventDto.Location);
                toMsg.SetInserted(eventDto.GameTime.ActualTimeUtc);
                RegisterActionMessage(toMsg, eventDto.GameActionId);
            }
        }

        public void ApplyTurnoverTypeAssigned(TurnoverTypeAssignedEventDto eventDto)
        {
            lock (sync)
            {
                var clone = CloneActionMessageByDomainId(eventDto.GameActionId);
                if (clone != null)
                {
                    clone.SubType = eventDto.TurnoverType.ToActionSubType();
                    clone.SetEdited(eventDto.UtcEventTime, clone.MessageId);
                    RegisterActionMessage(clone, eventDto.GameActionId);
                }
            }
        }

        public void ApplyTurnoverAllocated(TurnoverAllocatedEventDto eventDto)
        {
            lock (sync)
            {
                var clone = CloneActionMessageByDomainId(eventDto.GameActionId);
                if (clone != null)
                {
                    clone.Pno = eventDto.PlayerId ?? 0;
                    clone.SetEdited(eventDto.UtcEventTime, clone.MessageId);
                    RegisterActionMessage(clone, eventDto.GameActionId);
                }
            }
        }

        /// <summary>
        /// Registration sets no player and no subtype; ApplyTurnoverAllocated and
        /// ApplyTurnoverTypeAssigned fill them in later.
        /// </summary>
        public void ApplyTurnoverRegistered(TurnoverRegisteredEventDto eventDto)
        {
            lock (sync)
            {
                var toMsg = CreateActionMessage(ActionType.Turnover, eventDto.GameTime);
                toMsg.TeamNumber = eventDto.TeamId.ToDataContractFormat();
                toMsg.SetLocation(eventDto.Location);
                RegisterActionMessage(toMsg, eventDto.GameActionId);
                ResumeMatchAfterInterruption(eventDto.GameTime);
            }
        }

        /// <summary>
        /// Builds the Offensive turnover entirely from the stored foul (same team, player, clock
        /// and location) and links it as the foul's child, which is how ApplyFoulEdited finds it
        /// again. Nothing happens when the foul is unknown.
        /// </summary>
        public void ApplyOffensiveFoulTurnoverRegistered(OffensiveFoulTurnoverRegisteredEventDto eventDto)
        {
            lock (sync)
            {
                var foulMsg = CloneActionMessageByDomainId(eventDto.FoulId);
                if (foulMsg != null)
                {
                    var toMsg = CreateActionMessage(ActionType.Turnover, ActionSubType.Offensive);
                    toMsg.TeamNumber = foulMsg.TeamNumber;
                    toMsg.SetGameTime(foulMsg);
                    toMsg.SetLocation(foulMsg);
                    toMsg.Pno = foulMsg.Pno;
                    RegisterActionMessage(toMsg, eventDto.GameActionId, foulMsg);
                }
            }
        }

        /// <summary>
        /// The steal's team is always recomputed as the opponent of its parent turnover, and its
        /// clock is copied from that turnover; only the player comes from the event.
        /// CloneParentActionMessage throws if the steal has no parent link.
        /// </summary>
        public void ApplyStealEdited(StealEditedEventDto eventDto)
        {
            lock (sync)
            {
                var stealMessage = CloneActionMessageByDomainId(eventDto.GameActionId);
                var turnoverMessage = stealMessage != null ? CloneParentActionMessage(stealMessage) : null;
                if (stealMessage != null && turnoverMessage != null)
                {
                    stealMessage.TeamNumber = GetOponentTeam(turnoverMessage.TeamNumber);
                    stealMessage.Pno = eventDto.PlayerId;
                    stealMessage.SetGameTime(turnoverMessage);
                    stealMessage.SetEdited(eventDto.UtcEventTime, stealMessage.MessageId);
                    RegisterActionMessage(stealMessage, eventDto.GameActionId);
                }
            }
        }

        /// <summary>
        /// The steal belongs to the team opposite the turnover, takes the turnover's time and is
        /// linked as its child.
        /// </summary>
        public void ApplyStealRegistered(StealRegisteredEventDto eventDto)
        {
            lock (sync)
            {
                var toMessage = CloneActionMessageByDomainId(eventDto.TurnoverId);
                if (toMessage != null)
                {
                    var stealMessage = CreateActionMessage(ActionType.Steal);
                    stealMessage.TeamNumber = GetOponentTeam(toMessage.TeamNumber);
                    stealMessage.Pno = eventDto.PlayerId;
                    stealMessage.SetGameTime(toMessage);
                    RegisterActionMessage(stealMessage, eventDto.GameActionId, toMessage);
                }
            }
        }
        
        /// <summary>
        /// Rewrites the timeout action and its two flags, then replaces the calculator's entry for
        /// this id and refreshes both teams' remaining timeouts.
        /// </summary>
        public void ApplyTimeoutEdited(TimeoutEditedEventDto eventDto)
        {
            lock (sync)
            {
                var toMsg = CloneActionMessageByDomainId(eventDto.GameActionId);
                if (toMsg != null)
                {
                    toMsg.SubType = eventDto.TimeoutType.ToActionSubType();
                    toMsg.TeamNumber = eventDto.TeamId.ToDataContractFormat();
                    toMsg.SetGameTime(eventDto.GameTime, currentRules);
                    toMsg.SetEdited(eventDto.GameTime.ActualTimeUtc, toMsg.MessageId);
                    toMsg.RemoveQualifier(ActionQualifier.BloodRule);
                    toMsg.RemoveQualifier(ActionQualifier.CallReview);
                    if (eventDto.IsBloodRule)
                    {
                        toMsg.AddQualifier(ActionQualifier.BloodRule);
                    }
                    if (eventDto.IsCallReview)
                    {
                        toMsg.AddQualifier(ActionQualifier.CallReview);
                    }

                    RegisterActionMessage(toMsg, eventDto.GameActionId);

                    timeoutsCalculator.EditTimeout(eventDto.GameActionId, new Timeout(eventDto.GameActionId, eventDto.TeamId, new Period(eventDto.GameTime.Period.Number, eventDto.GameTime.Period.IsOvertime), eventDto.TimeoutType));
                    UpdateTimeoutsRemaining(eventDto.UtcEventTime);
                }
            }
        }

        /// <summary>
        /// Logged as inserted, then added to the calculator by insertion so it is counted for the
        /// period given in the event.
        /// </summary>
        public void ApplyTimeoutInserted(TimeoutInsertedEventDto eventDto)
        {
            lock (sync)
            {
                var toMsg = CreateActionMessage(ActionType.Timeout, eventDto.TimeoutType.ToActionSubType(), eventDto.GameTime);
                toMsg.TeamNumber = eventDto.TeamId.ToDataContractFormat();
                toMsg.SetInserted(eventDto.UtcEventTime);
                if (eventDto.IsBloodRule)
                {
                    toMsg.AddQualifier(ActionQualifier.BloodRule);
                }
                if (eventDto.IsCallReview)
                {
                    toMsg.AddQualifier(ActionQualifier.CallReview);
                }
                RegisterActionMessage(toMsg, eventDto.GameActionId);

                timeoutsCalculator.InsertTimeout(new Timeout(eventDto.GameActionId, eventDto.TeamId, new Period(eventDto.GameTime.Period.Number, eventDto.GameTime.Period.IsOvertime), eventDto.TimeoutType));
                UpdateTimeoutsRemaining(eventDto.UtcEventTime);
            }
        }

        /// <summary>
        /// Logged at the event's game time and added to the calculator for that period before the
        /// remaining counts are refreshed.
        /// </summary>
        public void ApplyTimeoutRegistered(TimeoutRegisteredEventDto eventDto)
        {
            lock (sync)
            {
                var toMsg = CreateActionMessage(ActionType.Timeout, eventDto.TimeoutType.ToActionSubType(), eventDto.GameTime);
                toMsg.TeamNumber = eventDto.TeamId.ToDataContractFormat();
                RegisterActionMessage(toMsg, eventDto.GameActionId);

                timeoutsCalculator.AddTimeout(new Timeout(eventDto.GameActionId, eventDto.TeamId, new Period(eventDto.GameTime.Period.Number, eventDto.GameTime.Period.IsOvertime), eventDto.TimeoutType));
                UpdateTimeoutsRemaining(eventDto.UtcEventTime);
            }
        }

        /// <summary>
        /// Only full timeouts are shown, with status index 0 for team 1 and index 1 for team 2. The
        /// calculator must already exist.
        /// </summary>
        private void UpdateTimeoutsRemaining(DateTime time)
        {
            UpdateLastStatusMessageTime(time);
            lastStatusMessage.Scores[0].TimeoutsRemaining = timeoutsCalculator.TeamDetails[TeamIdDto.Team1].FullTimeoutsLeft;
            lastStatusMessage.Scores[1].TimeoutsRemaining = timeoutsCalculator.TeamDetails[TeamIdDto.Team2].FullTimeoutsLeft;
        }

        /// <summary>
        /// Team and clock are taken from the parent foul; only the player comes from the event.
        /// </summary>
        public void ApplyFoulOnEdited(FoulOnEditedEventDto eventDto)
        {
            lock (sync)
            {
                var foulOnMessage = CloneActionMessageByDomainId(eventDto.GameActionId);
                var foulMessage = foulOnMessage != null ? CloneParentActionMessage(foulOnMessage) : null;
                if (foulOnMessage != null && foulMessage != null)
                {
                    foulOnMessage.TeamNumber = GetOponentTeam(foulMessage.TeamNumber);
                    foulOnMessage.Pno = eventDto.PlayerId;
                    foulOnMessage.SetGameTime(foulMessage);
                    foulOnMessage.SetEdited(eventDto.UtcEventTime, foulOnMessage.MessageId);
                    RegisterActionMessage(foulOnMessage, eventDto.GameActionId);
                }
            }
        }

        /// <summary>
        /// The fouled player is on the other team, so TeamNumber is the opponent of the foul's
        /// team; the entry is linked to the foul.
        /// </summary>
        public void ApplyFoulOnRegistered(FoulOnRegisteredEventDto eventDto)
        {
            lock (sync)
            {
                var foulMessage = CloneActionMessageByDomainId(eventDto.FoulId);
                if (foulMessage != null)
                {
                    var foulOnMessage = CreateActionMessage(ActionType.FoulOn);
                    foulOnMessage.TeamNumber = GetOponentTeam(foulMessage.TeamNumber);
                    foulOnMessage.Pno = eventDto.PlayerId;
                    foulOnMessage.SetGameTime(foulMessage);
                    RegisterActionMessage(foulOnMessage, eventDto.GameActionId, foulMessage);
                }
            }
        }

        /// <summary>
        /// Full foul edit. After the foul is re-registered, its linked offensive turnover gets the
        /// foul's player, team and clock. The remaining children are re-timed only when clock or
        /// team changed.
        /// </summary>
        public void ApplyFoulEdited(FoulEditedEventDto eventDto)
        {
            lock (sync)
            {
                UpdateLastStatusMessageTime(eventDto.UtcEventTime);
                UpdateLastStatusMessageFouls();

                var foulMsg = CloneActionMessageByDomainId(eventDto.GameActionId);

                if (foulMsg != null)
                {
                    // the parent and child updates do not always come in the same event
                    bool isChildClockOrTeamUpdateNeeded = !(eventDto.GameTime.GameTime?.ToDataContractFormat() == foulMsg.Clock && eventDto.TeamId.ToDataContractFormat() == foulMsg.TeamNumber);

                    foulMsg.SubType = eventDto.FoulType.ToActionSubType();
                    foulMsg.Pno = eventDto.PlayerId ?? 0;
                    foulMsg.TeamNumber = eventDto.TeamId.ToDataContractFormat();
                    foulMsg.SetLocation(eventDto.Location);
                    foulMsg.SetGameTime(eventDto.GameTime, currentRules);
                    foulMsg.SetEdited(eventDto.GameTime.ActualTimeUtc, foulMsg.MessageId);
                    SetActionMessageFoulTypeQualifiers(foulMsg, eventDto.FoulType);
                    SetSetActionMessageFoulAwardedFreeThrows(foulMsg, eventDto.AwardedFreeThrowCount, eventDto.MissedAttemptThreshold);
                    RegisterActionMessage(foulMsg, eventDto.GameActionId);

                    // find the turnover linked to the foul
                    var foulTurnOver = this.actionMessageLog
                                        .GetCloneMessages(foulMsg.ActionNumber)
                                        .FirstOrDefault(m => m.PreviousActionId == foulMsg.ActionNumber && m.ActionType == ActionType.Turnover);
                    if (foulTurnOver != null)
                    {
                        foulTurnOver.Pno = foulMsg.Pno;
                        foulTurnOver.TeamNumber = foulMsg.TeamNumber;
                        foulTurnOver.SetGameClockTime(eventDto.GameTime.GameTime);
                        foulTurnOver.SetEdited(eventDto.GameTime.ActualTimeUtc, foulTurnOver.MessageId);
                        RegisterActionMessage(foulTurnOver, foulTurnOver.ActionDomainId, foulMsg);
                    }

                    if (isChildClockOrTeamUpdateNeeded)
                    {
                        var childActions = actionMessageLog.GetLinkedActionMessages(eventDto.GameActionId);
                        var updatedChildActions = UpdateChildEventsTeamAndClockByParent(eventDto.GameTime, eventDto.TeamId, childActions);
                        foreach (var item in updatedChildActions)
                        {
                            RegisterActionMessage(item, item.ActionDomainId, foulMsg);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Built with the shooting sides of the action at Position, with type, award qualifiers and
        /// the inserted flag set. A missing player becomes 0.
        /// </summary>
        public void ApplyFoulInserted(FoulInsertedEventDto eventDto)
        {
            lock (sync)
            {
                UpdateLastStatusMessageTime(eventDto.UtcEventTime);
                UpdateLastStatusMessageFouls();

                var foulMsg = CreateInsertedActionMessage(ActionType.Foul, eventDto.FoulType.ToActionSubType(), eventDto.Position.GameActionId, eventDto.GameTime);
                foulMsg.Pno = eventDto.PlayerId ?? 0;
                foulMsg.TeamNumber = eventDto.TeamId.ToDataContractFormat();
                foulMsg.SetLocation(eventDto.Location);
                foulMsg.SetInserted(eventDto.UtcEventTime);
                SetActionMessageFoulTypeQualifiers(foulMsg, eventDto.FoulType);
                SetSetActionMessageFoulAwardedFreeThrows(foulMsg, eventDto.AwardedFreeThrowCount, eventDto.MissedAttemptThreshold);
                RegisterActionMessage(foulMsg, eventDto.GameActionId);
            }
        }

        /// <summary>
        /// Only the award qualifiers change; type, team and time are kept.
        /// </summary>
        public void ApplyFoulAwarded(FoulAwardedWithFreeThrowsEventDto eventDto)
        {
            lock (sync)
            {
                var foulMsg = CloneActionMessageByDomainId(eventDto.GameActionId);

                if (foulMsg != null)
                {
                    foulMsg.SetEdited(eventDto.UtcEventTime, foulMsg.MessageId);
                    SetSetActionMessageFoulAwardedFreeThrows(foulMsg, eventDto.FreeThrowCount, eventDto.MissedAttemptThreshold);
                    RegisterActionMessage(foulMsg, eventDto.GameActionId);
                }
            }
        }

        /// <summary>
        /// Sets the new subtype and the Shooting qualifier. The status clock and fouls are
        /// refreshed even when the foul is unknown.
        /// </summary>
        public void ApplyFoulTypeAssigned(FoulTypeAssignedEventDto eventDto)
        {
            lock (sync)
            {
                UpdateLastStatusMessageTime(eventDto.UtcEventTime);
                UpdateLastStatusMessageFouls();

                var foulMsg = CloneActionMessageByDomainId(eventDto.GameActionId);
                if (foulMsg == null)
                {
                    return;
                }

                foulMsg.SubType = eventDto.FoulType.ToActionSubType();
                foulMsg.SetEdited(eventDto.UtcEventTime, foulMsg.MessageId);
                SetActionMessageFoulTypeQualifiers(foulMsg, eventDto.FoulType);
                RegisterActionMessage(foulMsg, eventDto.GameActionId);
            }
        }

        /// <summary>
        /// Only the player changes, and a missing player becomes 0.
        /// </summary>
        public void ApplyFoulAllocated(FoulAllocatedEventDto eventDto)
        {
            lock (sync)
            {
                UpdateLastStatusMessageTime(eventDto.UtcEventTime);
                UpdateLastStatusMessageFouls();

                var foulMsg = CloneActionMessageByDomainId(eventDto.GameActionId);

                if (foulMsg != null)
                {
                    foulMsg.Pno = eventDto.PlayerId ?? 0;
                    foulMsg.SetEdited(eventDto.UtcEventTime, foulMsg.MessageId);
                    RegisterActionMessage(foulMsg, eventDto.GameActionId);
                }
            }
        }

        /// <summary>
        /// Registration sets the type, team and location but no player or award; ApplyFoulAllocated
        /// and ApplyFoulAwarded add those later. If the match was interrupted, the foul puts it
        /// back in progress.
        /// </summary>
        public void ApplyFoulRegistered(FoulRegisteredEventDto eventDto)
        {
            lock (sync)
            {
                UpdateLastStatusMessageTime(eventDto.UtcEventTime);
                UpdateLastStatusMessageFouls();

                var foulMsg = CreateActionMessage(ActionType.Foul, eventDto.FoulType.ToActionSubType(), eventDto.GameTime);
                foulMsg.TeamNumber = eventDto.TeamId.ToDataContractFormat();
                foulMsg.SetLocation(eventDto.Location);
                SetActionMessageFoulTypeQualifiers(foulMsg, eventDto.FoulType);
                RegisterActionMessage(foulMsg, eventDto.GameActionId);
                ResumeMatchAfterInterruption(eventDto.GameTime);
            }
        }

        /// <summary>
        /// The second foul of a double foul copies the first foul's subtype, qualifiers, clock and
        /// location, adds Double, and goes to the opposing team with the event's person. It is
        /// registered on its own, not linked to the first foul.
        /// </summary>
        public void ApplyFoulDoubleRegistered(FoulDoubleRegisteredEventDto eventDto)
        {
            lock (sync)
            {
                UpdateLastStatusMessageTime(eventDto.UtcEventTime);
                UpdateLastStatusMessageFouls();

                var foulMsg = CloneActionMessageByDomainId(eventDto.FirstFoulId);
                if (foulMsg != null)
                {
                    var dfMsg = CreateActionMessage(ActionType.Foul);
                    dfMsg.SubType = foulMsg.SubType;
                    foulMsg.Qualifiers?.ForEach(dfMsg.AddQualifier);
                    dfMsg.AddQualifier(ActionQualifier.Double);
                    dfMsg.TeamNumber = GetOponentTeam(foulMsg.TeamNumber);
                    dfMsg.Pno = eventDto.PersonId;
                    dfMsg.SetGameTime(foulMsg);
                    dfMsg.SetLocation(foulMsg);
                    RegisterActionMessage(dfMsg, eventDto.GameActionId);
                }
            }
        }

        /// <summary>
        /// The rebound is Offensive when the rebounding team is the shot's team and Defensive
        /// otherwise; for example, team 1 misses and team 2 rebounds gives Defensive. Both the
        /// rebound and the shot must be in the log, and the rebound is re-linked to the shot.
        /// </summary>
        public void ApplyReboundEdited(ReboundEditedEventDto eventDto)
        {
            lock (sync)
            {
                var shotMessage = CloneActionMessageByDomainId(eventDto.ShotId);
                var reboundMsg = CloneActionMessageByDomainId(eventDto.GameActionId);
                if (reboundMsg != null && shotMessage != null)
                {
                    reboundMsg.SubType = shotMessage.TeamNumber == eventDto.TeamId.ToDataContractFormat() ? ActionSubType.Offensive : ActionSubType.Defensive;
                    reboundMsg.TeamNumber = eventDto.TeamId.ToDataContractFormat();
                    reboundMsg.Pno = eventDto.PlayerId ?? 0;
                    reboundMsg.SetGameTime(eventDto.GameTime, currentRules);
                    reboundMsg.SetEdited(eventDto.GameTime.ActualTimeUtc, reboundMsg.MessageId);
                    SetActionMessageReboundQualifiers(reboundMsg, eventDto.PlayerId);
                    RegisterActionMessage(reboundMsg, eventDto.GameActionId, shotMessage);
                }
            }
        }

        /// <summary>
        /// Typed against the shooter's team in the same way as edits, given dead-ball and team
        /// qualifiers, and linked to the shot.
        /// </summary>
        public void ApplyReboundRegistered(ReboundRegisteredEventDto eventDto)
        {
            lock (sync)
            {
                var shotMessage = CloneActionMessageByDomainId(eventDto.ShotId);
                if (shotMessage != null)
                {
                    var reboundMsg = CreateActionMessage(ActionType.Rebound, shotMessage.TeamNumber == eventDto.TeamId.ToDataContractFormat() ? ActionSubType.Offensive : ActionSubType.Defensive, eventDto.GameTime);
                    reboundMsg.TeamNumber = eventDto.TeamId.ToDataContractFormat();
                    reboundMsg.Pno = eventDto.PlayerId ?? 0;
                    SetActionMessageReboundQualifiers(reboundMsg, eventDto.PlayerId, eventDto.IsDeadBall);
                    RegisterActionMessage(reboundMsg, eventDto.GameActionId, shotMessage);
                }
            }
        }

        /// <summary>
        /// Logs a rebound with no team, player or subtype, timed like the free throw and linked to
        /// it.
        /// </summary>
        public void ApplyFreeThrowAutoReboundRegistered(FreeThrowAutoReboundRegisteredEventDto eventDto)
        {
            lock (sync)
            {
                var freeThrowMessage = CloneActionMessageByDomainId(eventDto.FreeThrowId);
                if (freeThrowMessage == null)
                {
                    return;
                }

                var reboundMsg = CreateActionMessage(ActionType.Rebound);
                reboundMsg.SetGameTime(freeThrowMessage);
                RegisterActionMessage(reboundMsg, eventDto.GameActionId, freeThrowMessage);
            }
        }

        /// <summary>
        /// The block's team is the opponent of the parent field goal and its clock is copied from
        /// it; only the player comes from the event.
        /// </summary>
        public void ApplyBlockEdited(BlockEditedEventDto eventDto)
        {
            lock (sync)
            {
                var blockMsg = CloneActionMessageByDomainId(eventDto.GameActionId);
                var fieldGoalMsg = blockMsg != null ? CloneParentActionMessage(blockMsg) : null;
                if (blockMsg != null && fieldGoalMsg != null)
                {
                    blockMsg.TeamNumber = GetOponentTeam(fieldGoalMsg.TeamNumber);
                    blockMsg.Pno = eventDto.PlayerId;
                    blockMsg.SetGameTime(fieldGoalMsg);
                    blockMsg.SetEdited(eventDto.UtcEventTime, blockMsg.MessageId);
                    RegisterActionMessage(blockMsg, eventDto.GameActionId);
                }
            }
        }

        /// <summary>
        /// The block goes to the shooter's opponent and is linked to the field goal. The field goal
        /// is then tagged Blocked and re-registered as an edit under its own id.
        /// </summary>
        public void ApplyBlockRegistered(BlockRegisteredEventDto eventDto)
        {
            lock (sync)
            {
                var fieldGoalMsg = CloneActionMessageByDomainId(eventDto.FieldGoalId);
                if (fieldGoalMsg != null)
                {
                    var blockMsg = CreateActionMessage(ActionType.Block);
                    blockMsg.TeamNumber = GetOponentTeam(fieldGoalMsg.TeamNumber);
                    blockMsg.Pno = eventDto.PlayerId;
                    blockMsg.SetGameTime(fieldGoalMsg);
                    RegisterActionMessage(blockMsg, eventDto.GameActionId, fieldGoalMsg);
                    fieldGoalMsg.AddQualifier(ActionQualifier.Blocked);
                    fieldGoalMsg.SetEdited(eventDto.UtcEventTime, fieldGoalMsg.MessageId);
                    RegisterActionMessage(fieldGoalMsg, eventDto.FieldGoalId);
                }
            }
        }

        /// <summary>
        /// The assist stays with the shooting team and its clock is copied from the field goal.
        /// </summary>
        public void ApplyAssistEdited(AssistEditedEventDto eventDto)
        {
            lock (sync)
            {
                var assistMsg = CloneActionMessageByDomainId(eventDto.GameActionId);
                var fieldGoalMsg = assistMsg != null ? CloneParentActionMessage(assistMsg) : null;
                if (assistMsg != null && fieldGoalMsg != null)
                {
                    assistMsg.TeamNumber = fieldGoalMsg.TeamNumber;
                    assistMsg.Pno = eventDto.PlayerId;
                    assistMsg.SetGameTime(fieldGoalMsg);
                    assistMsg.SetEdited(eventDto.UtcEventTime, assistMsg.MessageId);
                    RegisterActionMessage(assistMsg, eventDto.GameActionId);
                }
            }
        }

        /// <summary>
        /// The assist takes the field goal's team and time and is linked to the field goal as its
        /// child.
        /// </summary>
        public void ApplyAssistRegistered(AssistRegisteredEventDto eventDto)
        {
            lock (sync)
            {
                var fieldGoalMsg = CloneActionMessageByDomainId(eventDto.ShotId);
                if (fieldGoalMsg != null)
                {
                    var assistMsg = CreateActionMessage(ActionType.Assist);
                    assistMsg.TeamNumber = fieldGoalMsg.TeamNumber;
                    assistMsg.Pno = eventDto.PlayerId;
                    assistMsg.SetGameTime(fieldGoalMsg);
                    RegisterActionMessage(assistMsg, eventDto.GameActionId, fieldGoalMsg);
                }
            }
        }

        /// <summary>
        /// Only the reason subtype and the time change.
        /// </summary>
        public void ApplyJumpBallSituationEdited(JumpBallSituationEditedEventDto eventDto)
        {
            lock (sync)
            {
                var jumpBallMessage = CloneActionMessageByDomainId(eventDto.GameActionId);
                if (jumpBallMessage != null)
                {
                    jumpBallMessage.SubType = eventDto.Reason.ToActionSubType();
                    jumpBallMessage.SetGameTime(eventDto.GameTime, currentRules);
                    jumpBallMessage.SetEdited(eventDto.GameTime.ActualTimeUtc, jumpBallMessage.MessageId);
                    RegisterActionMessage(jumpBallMessage, eventDto.GameActionId);
                }
            }
        }

        /// <summary>
        /// The reason for the jump ball becomes the subtype, logged at the event's game time.
        /// </summary>
        public void ApplyJumpBallSituationRegistered(JumpBallSituationRegisteredEventDto eventDto)
        {
            lock (sync)
            {
                var jumpBallMessage = CreateActionMessage(ActionType.JumpBall, eventDto.Reason.ToActionSubType(), eventDto.GameTime);
                RegisterActionMessage(jumpBallMessage, eventDto.GameActionId);
            }
        }

        /// <summary>
        /// Adds Won and Lost entries as children of the jump-ball situation, each under its own
        /// domain id. The loser is the winner's opponent, so WinnerTeamId must map to 1 or 2 or
        /// GetOponentTeam throws.
        /// </summary>
        public void ApplyJumpBallRecovered(JumpBallRecoveredEventDto eventDto)
        {
            lock (sync)
            {
                var jumpBallMessage = CloneActionMessageByDomainId(eventDto.GameActionId);
                if (jumpBallMessage != null)
                {
                    var jumpBallWonMessage = CreateActionMessage(ActionType.JumpBall, ActionSubType.Won, eventDto.GameTime);
                    jumpBallWonMessage.TeamNumber = eventDto.WinnerTeamId.ToDataContractFormat();
                    RegisterActionMessage(jumpBallWonMessage, eventDto.JumpBallWonId, jumpBallMessage);

                    var jumpBallLostMessage = CreateActionMessage(ActionType.JumpBall, ActionSubType.Lost, eventDto.GameTime);
                    jumpBallLostMessage.TeamNumber = GetOponentTeam(jumpBallWonMessage.TeamNumber);
                    RegisterActionMessage(jumpBallLostMessage, eventDto.JumpBallLostId, jumpBallMessage);
                }
            }
        }

        /// <summary>
        /// A plain jump ball is always logged as StartPeriod.
        /// </summary>
        public void ApplyJumpBallRegistered(JumpBallRegisteredEventDto eventDto)
        {
            lock (sync)
            {
                var jumpBallMessage = CreateActionMessage(ActionType.JumpBall, ActionSubType.StartPeriod, eventDto.GameTime);
                RegisterActionMessage(jumpBallMessage, eventDto.GameActionId);
            }
        }
    }
}

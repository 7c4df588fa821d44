/*
 * Tracks penalties and numerical advantage for one fixture by keeping game actions in order and
 * rebuilding all power-play state from them. Callers feed in actions, periods and the ruleset,
 * then call RecalculatePowerPlays, which clears the foul dictionaries and opportunities and
 * replays every action by OrderNumber. During replay, penalty and foul-serve actions change each
 * player's fouls. Players on ice are derived from the fouls still being served, and opportunities
 * and their durations are opened, suspended or closed as the advantage changes. Other actions add
 * shots, goals and face-offs to the running duration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.IceHockey.Domain.Shared;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Extensions;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Penalties;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.PowerPlay.Models;
using Foul = QuadeTra.LiveStats.IceHockey.SharedAggregators.PowerPlay.Models.Foul;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.PowerPlay
{
    public partial class PowerPlayValue : AggregatedValueBase
    {
        /// <summary>
        /// Supplies period lengths, penalty durations and the goalie and goal rules. Initialize
        /// replaces it with a new Ruleset, so UpdateRuleset must run again after construction or
        /// StartRebootstrapping.
        /// </summary>
        private Ruleset ruleset;
        /// <summary>
        /// All known actions keyed by id in game order, each paired with the participation recorded
        /// for it. Only AddAction and DeleteAction change which actions are present;
        /// RecalculatePowerPlays keeps them.
        /// </summary>
        private KeyedList<Guid, GameActionWithParticipation> actions = new KeyedList<Guid, GameActionWithParticipation>();
        /// <summary>
        /// Period type by period sequence number; GetTeamPlayersOnIce reads the type of the highest
        /// sequence number to decide whether shootout counting applies.
        /// </summary>
        private Dictionary<int, PeriodType> periodTypes = new Dictionary<int, PeriodType>();
        /// <summary>
        /// Rebuilt from scratch on each RecalculatePowerPlays. New opportunities are added when a
        /// foul serve starts or when a goal ends a major power play.
        /// </summary>
        private List<Models.PowerPlayOpportunity> powerPlayOpportunities = new List<Models.PowerPlayOpportunity>();
        /// <summary>
        /// Backing cache for ActivePowerPlayOpportunity. A null search result is stored as null, so
        /// the next read searches again and only a found opportunity stays cached.
        /// </summary>
        private Models.PowerPlayOpportunity powerPlayOpportunity;

        /// <summary>
        /// Initialize runs here, so all collections exist immediately and the ruleset is a newly
        /// created Ruleset until UpdateRuleset is called.
        /// </summary>
        public PowerPlayValue(string fixtureId)
        {
            FixtureId = fixtureId;
            Initialize();
        }

        /// <summary>
        /// Key is the PlayerId.
        /// Value is the list of Fouls of the player.
        /// If an entry is in the list, it means that the player has penalty minutes.  If any of the fouls
        /// in the value list are not ended, then the player is currently in the penalty box.
        /// </summary>
        public Dictionary<Guid, List<Foul>> TeamOnePlayerFouls { get; private set; }
        /// <summary>
        /// Key is the PlayerId.
        /// Value is the list of Fouls of the player.
        /// If an entry is in the list, it means that the player has penalty minutes.  If any of the fouls
        /// in the value list are not ended, then the player is currently in the penalty box.
        /// </summary>
        public Dictionary<Guid, List<Foul>> TeamTwoPlayerFouls { get; private set; }

        /// <summary>
        /// Key is the PlayerId.
        /// Value is the list of Fouls of the player.
        /// Entry is added when the start action is inserted marking the player waiting to be served a major foul on the ice.
        /// Entry is removed when the start foul serve action marking the player is served a major foul within the penalty box.
        /// </summary>
        public Dictionary<Guid, List<Foul>> TeamOneWaitingPlayerFouls { get; private set; }
        /// <summary>
        /// Key is the PlayerId.
        /// Value is the list of Fouls of the player.
        /// Entry is added when the start action is inserted marking the player waiting to be served a major foul on the ice.
        /// Entry is removed when the start foul serve action marking the player is served a major foul within the penalty box.
        /// </summary>
        public Dictionary<Guid, List<Foul>> TeamTwoWaitingPlayerFouls { get; private set; }
        /// <summary>
        /// Ids of deleted foul-serve actions. AddAction takes an id out again when an action with
        /// that id is re-added, and RecalculatePowerPlays does not clear these lists.
        /// </summary>
        public List<Guid> DeletedFoulServeStarts { get; private set; }
        public List<Guid> DeletedFoulServeEnds { get; private set; }

        /// <summary>
        /// Clock and period id of the last end written by EndPowerPlay. Both stay null until a
        /// duration is ended and are reset only by Initialize.
        /// </summary>
        public TimeSpan? LastPlayerLeftOnGameClock { get; private set; }
        public Guid? LastPlayerLeftOnPeriodId { get; private set; }

        /// <summary>
        /// Scheduled end of the next foul whose expiry would change either team's player count, or
        /// null when no foul would; recomputed through GetPowerPlayChangingFoul on every read.
        /// </summary>
        public TimeSpan? PowerPlayEndGameClock => GetPowerPlayChangeTime();
        public int? PowerPlayEndPeriodSequenceNumber => GetPowerPlayChangePeriodSequenceNumber();
        /// <summary>
        /// Period number of that change within regular time or overtime. For example, sequence 4
        /// with three regular periods gives 1. It is null when no change is pending.
        /// </summary>
        public int? PowerPlayEndPeriodNumber =>
            PowerPlayEndPeriodSequenceNumber != null
                ? GetPeriodNumberFromPeriodSequenceNumber(PowerPlayEndPeriodSequenceNumber.Value)
                : (int?) null;
        public bool? PowerPlayEndPeriodIsOvertime => PowerPlayEndPeriodSequenceNumber != null
            ? IsPeriodSequenceNumberOvertime(PowerPlayEndPeriodSequenceNumber.Value)
            : (bool?)null;

        /// <summary>
        /// Recomputed from the foul dictionaries on every read, so each read reflects the fouls
        /// currently being served.
        /// </summary>
        public int TeamOnePlayersOnIce => GetTeamPlayersOnIce(TeamOnePlayerFouls, TeamTwoPlayerFouls);
        public int TeamTwoPlayersOnIce => GetTeamPlayersOnIce(TeamTwoPlayerFouls, TeamOnePlayerFouls);

        /// <summary>
        /// Team with more players on ice, or null when the counts are equal. For example, TeamOne
        /// with 4 against TeamTwo with 5 gives TeamTwo.
        /// </summary>
        public TeamId? TeamWithAdvantage
        {
            get
            {
                return TeamOnePlayersOnIce < TeamTwoPlayersOnIce
                    ? TeamId.TeamTwo
                    : TeamTwoPlayersOnIce < TeamOnePlayersOnIce
                        ? TeamId.TeamOne
                        : (TeamId?) null;
            }
        }

        /// <summary>
        /// First opportunity for which IsActive(TeamWithAdvantage) holds: non-major, Started, and
        /// with an advantaged team different from the argument. When TeamWithAdvantage is null, any
        /// Started non-major opportunity matches. The result is cached, so code sets this property
        /// to null whenever player counts may have changed, which forces a new search.
        /// </summary>
        private Models.PowerPlayOpportunity ActivePowerPlayOpportunity
        {
            get
            {
                return powerPlayOpportunity ?? (powerPlayOpportunity = powerPlayOpportunities.FirstOrDefault(x => x.IsActive(TeamWithAdvantage)));
            }
            set
            {
                powerPlayOpportunity = value;
            }
        }

        /// <summary>
        /// After the base reset, discards all stored actions, periods, fouls and opportunities, and
        /// the ruleset.
        /// </summary>
        public override void StartRebootstrapping()
        {
            base.StartRebootstrapping();
            Initialize();
        }

        /// <summary>
        /// Reads the participation stored when the action was added or last replayed; the indexer
        /// is used directly, so the id must be present.
        /// </summary>
        public Participation GetParticipationAtTimeOfAction(Guid actionId)
        {
            return actions[actionId].Participation;
        }

        /// <summary>
        /// Replaces the ruleset used for durations, period lengths, goalie counting and goal rules
        /// from the next recalculation or derived read on.
        /// </summary>
        public void UpdateRuleset(Ruleset ruleset)
        {
            this.ruleset = ruleset;
        }

        /// <summary>
        /// Records or overwrites the type of a period; the highest sequence number added decides
        /// whether shootout player counts apply.
        /// </summary>
        public void AddPeriod(int periodSequenceNumber, PeriodType periodType)
        {
            periodTypes[periodSequenceNumber] = periodType;
        }

        /// <summary>
        /// Inserts the action after afterActionId, or first when that is null, and attaches a
        /// participation snapshot. An action that ends up last, or is put first, gets the current
        /// player counts. One inserted between others takes a participation built from the action
        /// that follows it. Re-adding an id recorded as a deleted foul-serve action removes that
        /// record.
        /// </summary>
        public void AddAction(Guid? afterActionId, IGameAction action)
        {
            if (afterActionId != null)
            {
                var actionWithParticipation = new GameActionWithParticipation(action);
                actions.AddAfter(afterActionId.Value, actionWithParticipation);

                if (actions.Last.Id == actionWithParticipation.Id)
                {
                    actionWithParticipation.Participation =
                        new Participation(TeamOnePlayersOnIce, TeamTwoPlayersOnIce);
                }
                else
                {
                    var nextAction = actions.Next(actionWithParticipation.Id);
                    // A new Participation is built from the following action's, so the inserted
                    // action has its own instance.
                    actionWithParticipation.Participation = new Participation(nextAction.Participation);
                }
            }
            else
            {
                var actionWithParticipation = new GameActionWithParticipation(action,
                    new Participation(TeamOnePlayersOnIce, TeamTwoPlayersOnIce));
                actions.AddFirst(actionWithParticipation);
            }

            if (action.Type == ActionType.FoulServeStart && DeletedFoulServeStarts.Contains(action.Id))
            {
                DeletedFoulServeStarts.Remove(action.Id);
            }

            if (action.Type == ActionType.FoulServeEnd && DeletedFoulServeEnds.Contains(action.Id))
            {
                DeletedFoulServeEnds.Remove(action.Id);
            }
        }

        /// <summary>
        /// Replaces the action in place; its position and stored participation stay as they were.
        /// </summary>
        public void UpdateAction(IGameAction action)
        {
            actions[action.Id].Action = action;
        }

        /// <summary>
        /// Removes the action and, for foul-serve starts and ends, records the id in the matching
        /// deleted list.
        /// </summary>
        public void DeleteAction(IGameAction action)
        {
            actions.Remove(action.Id);

            if (action.Type == ActionType.FoulServeStart)
            {
                DeletedFoulServeStarts.Add(action.Id);
            }

            if (action.Type == ActionType.FoulServeEnd)
            {
                DeletedFoulServeEnds.Add(action.Id);
            }
        }

        /// <summary>
        /// Rebuilds every foul, waiting foul and opportunity by replaying all stored actions in
        /// OrderNumber order. Actions, periods, the ruleset and the deleted-id lists are kept. Each
        /// action's participation is overwritten during the replay.
        /// </summary>
        public void RecalculatePowerPlays()
        {
            TeamOnePlayerFouls.Clear();
            TeamTwoPlayerFouls.Clear();
            TeamOneWaitingPlayerFouls.Clear();
            TeamTwoWaitingPlayerFouls.Clear();
            powerPlayOpportunities.Clear();

            foreach (var gameAction in actions.OrderBy(x => x.Action.OrderNumber))
            {
                // Outputs of the serve handlers, passed on to UpdatePowerPlay; they stay null or
                // false for every other action type.
                TeamId? playerServedPowerPlayFoulForTeam = null;
                TeamId? playerStartedServingPowerPlayFoulForTeam = null;
                bool playerLeftPenaltyBox = false;

                // Taken before the action is handled, so it shows the players on ice just before
                // this action.
                gameAction.Participation = new Participation(TeamOnePlayersOnIce, TeamTwoPlayersOnIce);

                if (gameAction.Action.Type == ActionType.Penalty)
                {
                    HandlePenaltyAction((PenaltyAction) gameAction.Action);
                }
                else if (gameAction.Action.Type == ActionType.FoulServeEnd)
                {
                    HandleFoulServeEndAction((FoulServeEndAction) gameAction.Action, out playerServedPowerPlayFoulForTeam, out playerLeftPenaltyBox);
                }
                else if (gameAction.Action.Type == ActionType.FoulServeStart)
                {
                    HandleFoulServeStartAction((FoulServeStartAction) gameAction.Action, out playerStartedServingPowerPlayFoulForTeam);
                }
                else
                {
                    // Cleared so the active opportunity is searched again with the current counts
                    // before statistics are added to its open duration.
                    ActivePowerPlayOpportunity = null;
                    PowerPlayDuration activePowerPlay = ActivePowerPlayOpportunity?.ActivePowerPlayDuration;

                    if (activePowerPlay != null)
                    {
                        IncreasePowerPlayStatistics(gameAction, activePowerPlay);
                    }
                }

                // Face-offs only feed statistics. Every other action, penalties and serve actions
                // included, may start, end, suspend or resume a power play, and it runs after that
                // action's foul changes so TeamWithAdvantage reflects them.
                if (gameAction.Action.Type != ActionType.FaceOff)
                {
                    ActivePowerPlayOpportunity = null;

                    UpdatePowerPlay(gameAction.Action, playerServedPowerPlayFoulForTeam,
                        playerStartedServingPowerPlayFoulForTeam, playerLeftPenaltyBox);
                }
            }
        }

        /// <summary>
        /// Returns only opportunities with at least one duration. They are ordered by the first
        /// duration's end period and elapsed end clock, or by its start values while that duration
        /// is still open.
        /// </summary>
        public Models.PowerPlayOpportunity[] GetPowerPlayOpportunities()
        {
            return powerPlayOpportunities
                .Where(x => x.Durations.Any())
                .OrderBy(x => x.Durations.First().EndPeriodSequenceNumber ?? x.Durations.First().StartPeriodSequenceNumber)
                .ThenBy(x => x.Durations.First().EndGameClockElapsed ?? x.Durations.First().StartGameClockElapsed)
                .ToArray();
        }

        /// <summary>
        /// Returns the team's players that have any foul not yet Ended, read from the waiting
        /// dictionary when getWaitingPlayers is true. Open fouls are ordered by scheduled end
        /// period, then by descending clock. The clock counts down, since a scheduled end is the
        /// start clock minus the duration, so the foul expiring first comes first. Period numbers
        /// and overtime flags are derived from the ruleset.
        /// </summary>
        internal PenaltyBoxPlayer[] GetPenaltyBoxPlayers(TeamId teamId, bool getWaitingPlayers = false)
        {
            return (teamId == TeamId.TeamOne ? (getWaitingPlayers ? TeamOneWaitingPlayerFouls : TeamOnePlayerFouls) : (getWaitingPlayers ? TeamTwoWaitingPlayerFouls : TeamTwoPlayerFouls))
                .Where(x => x.Value.Any(y => y.FoulStatus != FoulStatus.Ended))
                .Select(x =>
                    new PenaltyBoxPlayer
                    {
                        PlayerId = x.Key,
                        TeamId = teamId,
                        Fouls = x.Value
                        .Where(y => y.FoulStatus != FoulStatus.Ended)
                        .OrderBy(y => y.ScheduledFoulEndPeriodSequenceNumber)
                        .ThenByDescending(y => y.ScheduledFoulEndGameClock)
                        .Select(y =>
                            new PenaltyBoxPlayerFoul
                            {
                                FoulServeEndId = y.FoulServeEndId,
                                FoulServeStartId = y.FoulServeStartId,
                                PenaltyId = y.PenaltyId,
                                PenaltyType = y.PenaltyType,
                                FoulType = y.FoulType,
                                FoulStatus = y.FoulStatus,
                                StartsPowerPlay = y.StartsPowerPlay,
                                IsInserted = y.IsInserted,
                                // foul start
                                FoulStartGameClock = y.FoulStartGameClock,
                                FoulStartPeriodSequenceNumber = y.FoulStartPeriodSequenceNumber,
                                FoulStartPeriodNumber = GetPeriodNumberFromPeriodSequenceNumber(y.FoulStartPeriodSequenceNumber),
                                FoulStartPeriodIsOvertime = IsPeriodSequenceNumberOvertime(y.FoulStartPeriodSequenceNumber),
                                // foul end
                                ScheduledFoulEndGameClock = y.ScheduledFoulEndGameClock,
                                ScheduledFoulEndPeriodSequenceNumber = y.ScheduledFoulEndPeriodSequenceNumber,
                                ScheduledFoulEndPeriodNumber = GetPeriodNumberFromPeriodSequenceNumber(y.ScheduledFoulEndPeriodSequenceNumber),
                                ScheduledFoulEndPeriodIsOvertime = IsPeriodSequenceNumberOvertime(y.ScheduledFoulEndPeriodSequenceNumber)
                            }).ToArray()
                    }).ToArray();
        }

        /// <summary>
        /// Replaces every collection with a new empty one, so references handed out earlier keep
        /// their old contents, and clears the last-end markers.
        /// </summary>
        private void Initialize()
        {
            ruleset = new Ruleset();
            actions = new KeyedList<Guid, GameActionWithParticipation>();
            periodTypes = new Dictionary<int, PeriodType>();
            powerPlayOpportunities = new List<Models.PowerPlayOpportunity>();
            DeletedFoulServeStarts = new List<Guid>();
            DeletedFoulServeEnds = new List<Guid>();
            TeamOnePlayerFouls = new Dictionary<Guid, List<Foul>>();
            TeamTwoPlayerFouls = new Dictionary<Guid, List<Foul>>();
            TeamOneWaitingPlayerFouls = new Dictionary<Guid, List<Foul>>();
            TeamTwoWaitingPlayerFouls = new Dictionary<Guid, List<Foul>>();
            LastPlayerLeftOnGameClock = null;
            LastPlayerLeftOnPeriodId = null;
        }

        /// <summary>
        /// Ignored unless there is a winner and both face-off players are set. Otherwise the id
        /// goes to the advantaged team's list when that team won, and to the opposition list when
        /// it did not.
        /// </summary>
        private void HandleFaceOffAction(FaceOffAction action, PowerPlayDuration activePowerPlay)
        {
            if (action.WinnerTeamId == null || !action.TeamOnePlayerId.HasValue || !action.TeamTwoPlayerId.HasValue)
            {
                return;
            }

            if (action.WinnerTeamId == activePowerPlay.TeamWithAdvantage)
            {
                activePowerPlay.FaceOffIds.Add(action.Id);
            }
            else
            {
                activePowerPlay.OppositionFaceOffIds.Add(action.Id);
            }
        }

        /// <summary>
        /// Shootout actions add nothing. Otherwise the shots come from the shooting team's side of
        /// ShotsOnGoalDelta and are credited to the advantaged side or to the opposition.
        /// </summary>
        private void HandleShootingAction(IShootingGameAction action, PowerPlayDuration activePowerPlay)
        {
            if (action.Type == ActionType.Shootout)
            {
                // not counted in power play shots on goal
                return;
            }

            // For example, a TeamOne delta of 2 while TeamOne has the advantage adds 2 to
            // ShotsOnGoal and lists the action id once; a zero or negative delta adds nothing.
            int shotCount = action.TeamId == TeamId.TeamOne ? action.ShotsOnGoalDelta.TeamOneScore : action.ShotsOnGoalDelta.TeamTwoScore;

            if (shotCount <= 0)
            {
                return;
            }

            if (activePowerPlay.TeamWithAdvantage == action.TeamId)
            {
                activePowerPlay.ShotsOnGoal = activePowerPlay.ShotsOnGoal + shotCount;
                activePowerPlay.ShotsOnGoalIds.Add(action.Id);
            }
            else
            {
                activePowerPlay.OppositionShotsOnGoal = activePowerPlay.OppositionShotsOnGoal + shotCount;
                activePowerPlay.OppositionShotsOnGoalIds.Add(action.Id);
            }
        }

        /// <summary>
        /// Follows the same rules as shots but uses ScoreDelta: shootout goals and non-positive
        /// deltas are skipped, and the count goes to the side that matches the scoring team.
        /// </summary>
        private void HandleScoringAction(IScoringGameAction action, PowerPlayDuration activePowerPlay)
        {
            if (action.Type == ActionType.Shootout)
            {
                // not counted in power play goals
                return;
            }

            int goalCount = action.TeamId == TeamId.TeamOne ? action.ScoreDelta.TeamOneScore : action.ScoreDelta.TeamTwoScore;

            if (goalCount <= 0)
            {
                return;
            }

            if (activePowerPlay.TeamWithAdvantage == action.TeamId)
            {
                activePowerPlay.Goals = activePowerPlay.Goals + goalCount;
                activePowerPlay.GoalIds.Add(action.Id);
            }
            else
            {
                activePowerPlay.OppositionGoals = activePowerPlay.OppositionGoals + goalCount;
                activePowerPlay.OppositionGoalIds.Add(action.Id);
            }
        }

        /// <summary>
        /// Ends the player's foul whose FoulServeEndId is this action's id and records the actual
        /// end. The out values report whether that foul started a power play and whether the player
        /// left the box. Nothing changes when the player or the foul is not found.
        /// </summary>
        private void HandleFoulServeEndAction(FoulServeEndAction foulServeEndAction, out TeamId? playerServedPowerPlayFoulForTeam, out bool playerLeftPenaltyBox)
        {
            playerLeftPenaltyBox = false;
            playerServedPowerPlayFoulForTeam = null;
            var teamPenalties = foulServeEndAction.TeamId == TeamId.TeamOne ? (TeamOnePlayerFouls.ContainsKey(foulServeEndAction.PlayerId) ? TeamOnePlayerFouls[foulServeEndAction.PlayerId] : null) : (TeamTwoPlayerFouls.ContainsKey(foulServeEndAction.PlayerId) ? TeamTwoPlayerFouls[foulServeEndAction.PlayerId] : null);
            var foul = teamPenalties?.FirstOrDefault(x => x.FoulServeEndId == foulServeEndAction.Id);

            if (foul == null)
            {
                return;
            }

            // if fouls other than the one ending was still being served it means the player didn't leave the penalty box
            // and things don't need to be calculated
            var playerStillServesAnotherFoul = !teamPenalties
                .Any(x => x.FoulStatus != FoulStatus.Ended && x.StartsPowerPlay);

            foul.FoulStatus = FoulStatus.Ended;
            foul.ActualFoulEndGameClock = foulServeEndAction.GameClock;
            foul.ActualFoulEndPeriodSequenceNumber = foulServeEndAction.PeriodSequenceNumber;

            // if there is another foul started or scheduled to be served that starts a power play
            // then the player hasn't left the penalty box
            playerLeftPenaltyBox = !playerStillServesAnotherFoul && !teamPenalties
                .Any(x => x.FoulStatus != FoulStatus.Ended && x.StartsPowerPlay);

            if (foul.StartsPowerPlay)
            {
                playerServedPowerPlayFoulForTeam = foulServeEndAction.TeamId;
            }

            // if a foul ends earlier than scheduled all other foul durations need to be adjusted to start and end earlier,
            // because otherwise there is a gap in the duration of penalties because if the penalty would not have been
            // interrupted the penalties duration need to match
            if (foul.ActualFoulEndGameClock != foul.ScheduledFoulEndGameClock ||
                foul.ActualFoulEndPeriodSequenceNumber != foul.ScheduledFoulEndPeriodSequenceNumber)
            {
                var foulShortenedDuration = GetFoulShortenedDuration(foul);
                PushFoulsDurationBackwards(teamPenalties, foulShortenedDuration, foul.ScheduledFoulEndGameClock, foul.ScheduledFoulEndPeriodSequenceNumber);
            }
        }

        /// <summary>
        /// Marks the foul whose FoulServeStartId matches this action as Started. It then adds an
        /// opportunity for the other team, keyed by that id, so StartAndEndPowerPlay can prefer the
        /// pending opportunity created by this action. A foul waiting for the player is first
        /// re-timed from the action's clock, and all of the player's waiting fouls then move into
        /// the served dictionary.
        /// </summary>
        private void HandleFoulServeStartAction(FoulServeStartAction foulServeStartAction, out TeamId? playerStartedServingPowerPlayFoulForTeam)
        {
            playerStartedServingPowerPlayFoulForTeam = null;
            var teamFouls = foulServeStartAction.TeamId == TeamId.TeamOne ? TeamOnePlayerFouls : TeamTwoPlayerFouls;
            var teamWaitingFouls = foulServeStartAction.TeamId == TeamId.TeamOne ? TeamOneWaitingPlayerFouls : TeamTwoWaitingPlayerFouls;

            // check if a major foul is being started in the penalty box from a waiting state
            if (teamWaitingFouls.ContainsKey(foulServeStartAction.PlayerId))
            {
                var playerWaitingFouls = teamWaitingFouls[foulServeStartAction.PlayerId];
                var waitingFoul = playerWaitingFouls.FirstOrDefault(x => x.FoulServeStartId == foulServeStartAction.Id);

                // An unmatched waiting foul leaves the player's waiting entries untouched.
                if (waitingFoul == null)
                {
                    return;
                }

                // Duration comes from the ruleset; a penalty type missing there gives zero, so the
                // scheduled end equals the start.
                var originalDuration = GetPenaltyDurationByPenaltyType(waitingFoul.PenaltyType);

                waitingFoul.FoulStartPeriodSequenceNumber = foulServeStartAction.PeriodSequenceNumber;
                waitingFoul.ScheduledFoulEndPeriodSequenceNumber = foulServeStartAction.PeriodSequenceNumber;
                waitingFoul.FoulStartGameClock = foulServeStartAction.GameClock;
                // The end is the start minus the duration: starting at 15:00 with a 5-minute
                // duration ends at 10:00. An end below zero is moved into the next period by
                // CalculateFoulPeriods.
                waitingFoul.ScheduledFoulEndGameClock = foulServeStartAction.GameClock - originalDuration;
                waitingFoul.FoulStatus = FoulStatus.Started;
                waitingFoul.FoulStartOrderNumber = foulServeStartAction.OrderNumber;

                if (waitingFoul.StartsPowerPlay)
                {
                    playerStartedServingPowerPlayFoulForTeam = waitingFoul.TeamId;
                }

                // need to add to power play opportunities for the durations and short handed faceoffs to be calculated
                powerPlayOpportunities.Add(new Models.PowerPlayOpportunity(waitingFoul.FoulServeStartId)
                {
                    FoulEndId = waitingFoul.FoulServeEndId,
                    TeamWithAdvantage = waitingFoul.TeamId.GetOppositeTeam(),
                    PenaltyType = waitingFoul.PenaltyType
                });

                CalculateFoulPeriods(waitingFoul);

                // Shifts the player's other waiting fouls by the same duration so that they are
                // re-timed relative to this foul's new start and end.
                PushFoulsDurationForward(playerWaitingFouls, originalDuration, waitingFoul.FoulStartGameClock,
                    waitingFoul.FoulStartPeriodSequenceNumber, waitingFoul.ScheduledFoulEndGameClock,
                    waitingFoul.ScheduledFoulEndPeriodSequenceNumber);

                // The whole waiting list, this foul included, is appended to the player's served
                // list or becomes that list; the waiting entry is then removed.
                if (teamFouls.ContainsKey(foulServeStartAction.PlayerId))
                {
                    teamFouls[foulServeStartAction.PlayerId].AddRange(playerWaitingFouls);
                }
                else
                {
                    teamFouls.Add(foulServeStartAction.PlayerId, playerWaitingFouls);
                }

                teamWaitingFouls.Remove(foulServeStartAction.PlayerId);
            }
            // normal start of a foul
            else if (teamFouls.ContainsKey(foulServeStartAction.PlayerId))
            {
                // A foul already in the served dictionary only has its status and order number
                // changed; its times stay as scheduled.
                var playerFouls = teamFouls[foulServeStartAction.PlayerId];
                var foul = playerFouls.FirstOrDefault(x => x.FoulServeStartId == foulServeStartAction.Id);

                if (foul == null)
                {
                    return;
                }

                foul.FoulStatus = FoulStatus.Started;
                foul.FoulStartOrderNumber = foulServeStartAction.OrderNumber;

                if (foul.StartsPowerPlay)
                {
                    playerStartedServingPowerPlayFoulForTeam = foul.TeamId;
                }

                // need to add to power play opportunities for the durations and short handed faceoffs to be calculated
                powerPlayOpportunities.Add(new Models.PowerPlayOpportunity(foul.FoulServeStartId)
                {
                    FoulEndId = foul.FoulServeEndId,
                    TeamWithAdvantage = foul.TeamId.GetOppositeTeam(),
                    PenaltyType = foul.PenaltyType
                });
            }
        }

        /// <summary>
        /// Returns how much earlier than scheduled the foul ended on the countdown clock. In the
        /// same period this is the actual clock minus the scheduled clock. Otherwise it is the
        /// scheduled period's length minus the scheduled clock plus the actual clock: with
        /// 20-minute periods, a scheduled 19:00 and an actual 0:30 one period earlier give 20:00 -
        /// 19:00 + 0:30 = 1:30. ActualFoulEndGameClock must already be set.
        /// </summary>
        private TimeSpan GetFoulShortenedDuration(Foul foul)
        {
            if (foul.ScheduledFoulEndPeriodSequenceNumber == foul.ActualFoulEndPeriodSequenceNumber)
            {
                return foul.ActualFoulEndGameClock.Value - foul.ScheduledFoulEndGameClock;
            }

            // if the foul ended in another period is calculates the difference from the end clock in that period
            // to the start period scheduled end time and the time in the period that it ended that overflown to the next period
            return GetPeriodLength(foul.ScheduledFoulEndPeriodSequenceNumber) - foul.ScheduledFoulEndGameClock + foul.ActualFoulEndGameClock.Value;
        }

        /// <summary>
        /// Applies one replayed action to the opportunities. It first handles a power-play foul
        /// ending, then either lets the current advantage start, continue or end a duration, or,
        /// when the teams are even, handles a foul serve that starts.
        /// </summary>
        private void UpdatePowerPlay(IGameAction action, TeamId? playerServedPowerPlayFoulForTeam, TeamId? playerStartedServingPowerPlayFoulForTeam, bool playerLeftPenaltyBox)
        {
            // Computed first, before any opportunity status below is changed.
            bool powerPlayGoalEndsPowerPlay = DoesPowerPlayGoalEndPowerPlay(action);

            if (playerServedPowerPlayFoulForTeam != null)
            {
                // Lookup order: an opportunity active for the opposite-team argument whose
                // FoulEndId is this action, then a suspended one with that FoulEndId, then any
                // active one.
                var powerPlay = powerPlayOpportunities.FirstOrDefault(x => x.IsActive(playerServedPowerPlayFoulForTeam.Value.GetOppositeTeam()) && x.FoulEndId == action.Id) ??
                                powerPlayOpportunities.FirstOrDefault(x => x.IsSuspended(playerServedPowerPlayFoulForTeam.Value.GetOppositeTeam()) && x.FoulEndId == action.Id) ??
                                powerPlayOpportunities.FirstOrDefault(x => x.IsActive(playerServedPowerPlayFoulForTeam.Value.GetOppositeTeam()));

                if (powerPlay != null &&
                    (powerPlay.ActivePowerPlayDuration != null ||
                     powerPlay.Status.In(PowerPlayStatus.Started, PowerPlayStatus.Suspended)))
                {
                    // Only the opportunity tied to this serve end is finished; a fallback match
                    // only has its open duration closed.
                    if (powerPlay.FoulEndId == action.Id)
                    {
                        powerPlay.Status = PowerPlayStatus.Finished;
                    }
                    
                    if (powerPlay.ActivePowerPlayDuration != null)
                    {
                        EndPowerPlay(powerPlay, action);
                    }
                }
                
                // When the player's box time is over, a suspended opportunity for the serving team
                // resumes. If there is none and the counts are now even, the active opportunity is
                // suspended and its duration closed.
                if (playerLeftPenaltyBox)
                {
                    var powerPlayOfLeftPlayer =
                        powerPlayOpportunities.FirstOrDefault(x =>
                            x.IsSuspended(playerServedPowerPlayFoulForTeam.Value));
                    
                    if (powerPlayOfLeftPlayer != null)
                    {
                        powerPlayOfLeftPlayer.Status = PowerPlayStatus.Started;
                    }
                    else if (TeamWithAdvantage == null)
                    {
                        powerPlay = powerPlayOpportunities.FirstOrDefault(x =>
                            x.IsActive(playerServedPowerPlayFoulForTeam.Value.GetOppositeTeam()));

                        if (powerPlay != null)
                        {
                            powerPlay.Status = PowerPlayStatus.Suspended;

                            if (powerPlay.ActivePowerPlayDuration != null)
                            {
                                EndPowerPlay(powerPlay, action);
                            }
                        }
                    }
                }
            }

            TeamId? currentTeamWithAdvantage = TeamWithAdvantage;

            // Shootout actions never start or end durations, even while a team has the advantage.
            if (currentTeamWithAdvantage != null && action.Type != ActionType.Shootout)
            {
                StartAndEndPowerPlay(action, currentTeamWithAdvantage.Value, playerStartedServingPowerPlayFoulForTeam, powerPlayGoalEndsPowerPlay);
            }
            // teams are even: end the active power play of the team whose player started serving a foul
            else if (playerStartedServingPowerPlayFoulForTeam != null)
            {
                var activePowerPlay = powerPlayOpportunities.FirstOrDefault(x => x.IsActive(playerStartedServingPowerPlayFoulForTeam.Value));

                if (activePowerPlay != null && activePowerPlay.ActivePowerPlayDuration != null)
                {
                    // if it was a minor, the foul in a power play in a powerplay will merge the powerplays; for a major
                    // we start/end a new power play at the time of the fouls starting
                    if (activePowerPlay.PenaltyType == PenaltyType.Minor)
                    {
                        activePowerPlay.Status = PowerPlayStatus.Finished;
                    }
                    
                    // A major keeps its status here, and only its open duration is closed.
                    EndPowerPlay(activePowerPlay, action);
                }

                // Only the pending opportunity created by this serve start, keyed by the action
                // id, is suspended.
                var pendingPowerPlay =
                    powerPlayOpportunities.FirstOrDefault(
                        x => x.IsPending(playerStartedServingPowerPlayFoulForTeam.Value.GetOppositeTeam()) && x.PowerPlayId == action.Id);

                if (pendingPowerPlay != null)
                {
                    pendingPowerPlay.Status = PowerPlayStatus.Suspended;
                }
            }
        }

        /// <summary>
        /// Closes the opportunity's open duration at the action's clock and period and records that
        /// point as the last end. Callers ensure an open duration exists, since it is used without
        /// a check. A duration whose start clock and period id equal its end is removed instead of
        /// kept.
        /// </summary>
        private void EndPowerPlay(Models.PowerPlayOpportunity powerPlayOpportunity, IGameAction action)
        {
            var activePowerPlayDuration = powerPlayOpportunity.ActivePowerPlayDuration;
            activePowerPlayDuration.EndGameClock = action.GameClock;
            activePowerPlayDuration.EndGameClockElapsed = action.GameClockElapsed;
            activePowerPlayDuration.EndPeriodId = action.PeriodId;
            activePowerPlayDuration.EndPeriodSequenceNumber = action.PeriodSequenceNumber;
            activePowerPlayDuration.EndActionId = action.Id;

            LastPlayerLeftOnGameClock = activePowerPlayDuration.EndGameClock;
            LastPlayerLeftOnPeriodId = action.PeriodId;

            // if during a quick change the teams changes and back at the same time just remove the entry
            // because insrting a zero duration is not possible
            if (activePowerPlayDuration.StartGameClock == activePowerPlayDuration.EndGameClock.Value &&
                activePowerPlayDuration.StartPeriodId == activePowerPlayDuration.EndPeriodId.Value)
            {
                powerPlayOpportunity.Durations.Remove(activePowerPlayDuration);
            }
        }

        /// <summary>
        /// Picks the first matching case, preferring a pending opportunity created by this action:
        /// start a pending one when none is active; open a duration on an active one that has none;
        /// react to a foul serve during an active power play; or restart a major after a goal. Each
        /// new duration takes the action's clock, elapsed clock, period and current player counts.
        /// action.PeriodId must be set, since its Value is read.
        /// </summary>
        private void StartAndEndPowerPlay(IGameAction action, TeamId currentTeamWithAdvantage, TeamId? playerStartedServingPowerPlayFoulForTeam, bool powerPlayGoalEndsPowerPlay)
        {
            var powerPlay = powerPlayOpportunities.FirstOrDefault(x => x.IsPending(TeamWithAdvantage) && x.PowerPlayId == action.Id) ?? powerPlayOpportunities.FirstOrDefault(x => x.IsPending(TeamWithAdvantage));

            // if there is no power play started yet and there is a pending one in a queue
            // then just mark the pending one as started, when the penatly end it would be ended
            if (ActivePowerPlayOpportunity == null && powerPlay != null && powerPlay.ActivePowerPlayDuration == null)
            {
                powerPlay.Status = PowerPlayStatus.Started;
                powerPlay.Durations.Add(new PowerPlayDuration(powerPlay.PowerPlayId)
                {
                    StartGameClock = action.GameClock,
                    StartGameClockElapsed = action.GameClockElapsed,
                    StartPeriodId = action.PeriodId.Value,
                    StartPeriodSequenceNumber = action.PeriodSequenceNumber,
                    TeamWithAdvantage = currentTeamWithAdvantage,
                    StartActionId = action.Id,
                    Participation = new Participation(TeamOnePlayersOnIce, TeamTwoPlayersOnIce)
                });
            }
            // power play is already active but has no running duration
            else if (ActivePowerPlayOpportunity != null && ActivePowerPlayOpportunity.ActivePowerPlayDuration == null)
            {
                ActivePowerPlayOpportunity.Durations.Add(new PowerPlayDuration(ActivePowerPlayOpportunity.PowerPlayId)
                {
                    StartGameClock = action.GameClock,
                    StartGameClockElapsed = action.GameClockElapsed,
                    StartPeriodId = action.PeriodId.Value,
                    StartPeriodSequenceNumber = action.PeriodSequenceNumber,
                    TeamWithAdvantage = currentTeamWithAdvantage,
                    StartActionId = action.Id,
                    Participation = new Participation(TeamOnePlayersOnIce, TeamTwoPlayersOnIce)
                });
            }
            // a player started serving a foul while a power play is active
            else if (ActivePowerPlayOpportunity != null && playerStartedServingPowerPlayFoulForTeam != null)
            {
                // When the fouling team is the one without the advantage, the pending opportunity
                // created by this serve start gets its own duration, and First requires such an
                // opportunity to exist; otherwise the active duration is closed.
                if (ActivePowerPlayOpportunity.TeamWithAdvantage ==
                    playerStartedServingPowerPlayFoulForTeam.Value.GetOppositeTeam())
                {
                    var firstPendingPowerPlay =
                        powerPlayOpportunities.First(x => x.IsPending(TeamWithAdvantage) && x.PowerPlayId == action.Id);

                    firstPendingPowerPlay.Status = PowerPlayStatus.Started;
                    firstPendingPowerPlay.Durations.Add(new PowerPlayDuration(firstPendingPowerPlay.PowerPlayId)
                    {
                        StartGameClock = action.GameClock,
                        StartGameClockElapsed = action.GameClockElapsed,
                        StartPeriodId = action.PeriodId.Value,
                        StartPeriodSequenceNumber = action.PeriodSequenceNumber,
                        TeamWithAdvantage = currentTeamWithAdvantage,
                        StartActionId = action.Id,
                        Participation = new Participation(TeamOnePlayersOnIce, TeamTwoPlayersOnIce)
                    });
                }
                else
                {
                    // Reaching this branch means the active opportunity has an open duration,
                    // because the previous branch handles the case without one.
                    EndPowerPlay(ActivePowerPlayOpportunity, action);
                }
            }
            // if there is an active power play opportunity and the goal ended the power play (only goal for major
            // penalties) then finish the power play start a new one
            else if (ActivePowerPlayOpportunity != null && powerPlayGoalEndsPowerPlay)
            {
                Models.PowerPlayOpportunity activePowerPlayOpportunity = ActivePowerPlayOpportunity;
                activePowerPlayOpportunity.Status = PowerPlayStatus.Finished;

                // An open duration exists here for the same reason as in the previous branch.
                EndPowerPlay(activePowerPlayOpportunity, action);

                // a new opportunity with the same penalties needs to be opened because the end is
                // changed later on if the penalty changes
                var newPowerPlayOpportunity = new Models.PowerPlayOpportunity(action.Id)
                {
                    PenaltyType = activePowerPlayOpportunity.PenaltyType,
                    TeamWithAdvantage = activePowerPlayOpportunity.TeamWithAdvantage,
                    Status = PowerPlayStatus.Started,
                    FoulEndId = activePowerPlayOpportunity.FoulEndId
                };

                // The new opportunity joins the list that ActivePowerPlayOpportunity searches once
                // its cache is cleared.
                powerPlayOpportunities.Add(newPowerPlayOpportunity);

                ActivePowerPlayOpportunity = null;
                ActivePowerPlayOpportunity.Durations.Add(new PowerPlayDuration(newPowerPlayOpportunity.PowerPlayId)
                {
                    StartGameClock = action.GameClock,
                    StartGameClockElapsed = action.GameClockElapsed,
                    StartPeriodId = action.PeriodId.Value,
                    StartPeriodSequenceNumber = action.PeriodSequenceNumber,
                    TeamWithAdvantage = currentTeamWithAdvantage,
                    StartActionId = action.Id,
                    Participation = new Participation(TeamOnePlayersOnIce, TeamTwoPlayersOnIce)
                });
            }
        }

        /// <summary>
        /// Looks up the penalty type's duration in minutes, so 2 gives 2:00; a type missing from
        /// the ruleset gives TimeSpan.Zero.
        /// </summary>
        private TimeSpan GetPenaltyDurationByPenaltyType(PenaltyType penaltyType)
        {
            var durationByPenaltyType = ruleset.PenaltyDurations.FirstOrDefault(x => x.PenaltyType == penaltyType);
            return durationByPenaltyType != null ? TimeSpan.FromMinutes((double) durationByPenaltyType.Duration) : TimeSpan.Zero;
        }

        /// <summary>
        /// Walks the player's not-ended fouls by scheduled end and moves the chain that follows a
        /// newly timed foul down the clock by duration. A foul stays in the chain while it starts
        /// at a higher clock than the previous start in that period, starts in an earlier period,
        /// or starts exactly at the previous foul's original end; it must also end at a lower clock
        /// in that period or end in a later period. The first foul that fails stops the walk.
        /// </summary>
        private void PushFoulsDurationForward(List<Foul> fouls, TimeSpan duration, TimeSpan lastStartGameClock, int lastStartPeriodSequenceNumber, TimeSpan latestFoulEndGameClock, int latestFoulEndPeriodSequenceNumber)
        {
            bool firstRun = true;
            TimeSpan currentFoulEndGameClock = latestFoulEndGameClock;
            int currentFoulEndPeriodSequenceNumber = latestFoulEndPeriodSequenceNumber;

            foreach (var foul in fouls
                .Where(x => x.FoulStatus != FoulStatus.Ended)
                .OrderBy(x => x.ScheduledFoulEndPeriodSequenceNumber)
                .ThenByDescending(x => x.ScheduledFoulEndGameClock))
            {
                bool startsLaterInPeriod = foul.FoulStartGameClock > lastStartGameClock && foul.FoulStartPeriodSequenceNumber == lastStartPeriodSequenceNumber;
                bool startsEarlierInPeriod = foul.FoulStartPeriodSequenceNumber < lastStartPeriodSequenceNumber;
                bool hasSameEnd = foul.FoulStartGameClock == currentFoulEndGameClock && foul.FoulStartPeriodSequenceNumber == currentFoulEndPeriodSequenceNumber;
                bool endsInsidePeriod = foul.ScheduledFoulEndGameClock < lastStartGameClock && foul.ScheduledFoulEndPeriodSequenceNumber == lastStartPeriodSequenceNumber;
                bool endsInNextPeriod = foul.ScheduledFoulEndPeriodSequenceNumber > lastStartPeriodSequenceNumber;

                if (!((startsLaterInPeriod || startsEarlierInPeriod || hasSameEnd) && (endsInsidePeriod || endsInNextPeriod)))
                {
                    break;
                }

                // first foul shouldn't be moved
                if (!firstRun)
                {
                    // The first matched foul keeps its start, but every matched foul's end moves:
                    // with duration 2:00, a later foul at 10:00–8:00 becomes 8:00–6:00.
                    foul.FoulStartGameClock = foul.FoulStartGameClock - duration;
                }
                else
                {
                    firstRun = false;
                }

                // from foul start the end time is known, so that it can be used if multiple starts of fouls have the same end time
                currentFoulEndGameClock = foul.ScheduledFoulEndGameClock;
                currentFoulEndPeriodSequenceNumber = foul.ScheduledFoulEndPeriodSequenceNumber;

                foul.ScheduledFoulEndGameClock = foul.ScheduledFoulEndGameClock - duration;

                lastStartGameClock = foul.FoulStartGameClock;
                lastStartPeriodSequenceNumber = foul.FoulStartPeriodSequenceNumber;

                // Renormalizes clocks that dropped below zero into the next period.
                CalculateFoulPeriods(foul);
            }
        }

        /// <summary>
        /// After a foul ended early, moves the player's open fouls up the clock by duration. A foul
        /// that starts at a higher clock than the reference in that period, or in an earlier
        /// period, and ends lower in that period, or in a later one, has only its end moved. A foul
        /// starting exactly at the reference has both its start and end moved. Each moved foul's
        /// old end becomes the next reference, and non-matching fouls are skipped without stopping
        /// the walk.
        /// </summary>
        private void PushFoulsDurationBackwards(List<Foul> fouls, TimeSpan duration, TimeSpan foulServedGameClock, int foulServedPeriodSequenceNumber)
        {
            TimeSpan currentFoulEndGameClock = foulServedGameClock;
            int currentFoulEndPeriodSequenceNumber = foulServedPeriodSequenceNumber;

            foreach (var foul in fouls
                .Where(x => x.FoulStatus != FoulStatus.Ended)
                .OrderBy(x => x.ScheduledFoulEndPeriodSequenceNumber)
                .ThenByDescending(x => x.ScheduledFoulEndGameClock))
            {
                bool startsInsidePeriod = foul.FoulStartGameClock > currentFoulEndGameClock && foul.FoulStartPeriodSequenceNumber == currentFoulEndPeriodSequenceNumber;
                bool startsInAnotherPeriod = foul.FoulStartPeriodSequenceNumber < currentFoulEndPeriodSequenceNumber;
                bool endsInsidePeriod = foul.ScheduledFoulEndGameClock < currentFoulEndGameClock && foul.ScheduledFoulEndPeriodSequenceNumber == currentFoulEndPeriodSequenceNumber;
                bool endsInNextPeriod = foul.ScheduledFoulEndPeriodSequenceNumber > currentFoulEndPeriodSequenceNumber;

                if ((startsInsidePeriod || startsInAnotherPeriod) &&
                    (endsInsidePeriod || endsInNextPeriod))
                {
                    // after adjusting to the foul being served earlier, the new schedule end period is known
                    currentFoulEndGameClock = foul.ScheduledFoulEndGameClock;
                    currentFoulEndPeriodSequenceNumber = foul.ScheduledFoulEndPeriodSequenceNumber;

                    foul.ScheduledFoulEndGameClock = foul.ScheduledFoulEndGameClock + duration;

                    CalculateFoulPeriods(foul);
                }
                // because the player left the box the fouls after each other have overlapped and duration needs to be shorter
                else if (foul.FoulStartGameClock == currentFoulEndGameClock && foul.FoulStartPeriodSequenceNumber == currentFoulEndPeriodSequenceNumber)
                {
                    currentFoulEndGameClock = foul.ScheduledFoulEndGameClock;
                    currentFoulEndPeriodSequenceNumber = foul.ScheduledFoulEndPeriodSequenceNumber;

                    // For example, with duration 1:30, a foul at 10:00–8:00 that starts at the
                    // ended foul's scheduled 10:00 becomes 11:30–9:30.
                    foul.FoulStartGameClock += duration;
                    foul.ScheduledFoulEndGameClock += duration;
                    
                    CalculateFoulPeriods(foul);
                }
            }
        }

        /// <summary>
        /// Counts each player with at least one Started power-play foul, and Scheduled ones too
        /// when includeScheduled is true. Outside a shootout-type last period, players on ice are 5
        /// minus that count, never below 3: 0 gives 5, 1 gives 4, and 3 gives 3. One is added when
        /// the ruleset counts the goalie.
        /// </summary>
        private int GetTeamPlayersOnIce(Dictionary<Guid, List<Foul>> fouls, Dictionary<Guid, List<Foul>> oppositeTeamFouls, bool includeScheduled = false)
        {
            int playersOnIce;
            // Type of the period with the highest sequence number added; with no periods added, it
            // is the default PeriodType value.
            PeriodType periodType = periodTypes.OrderByDescending(x => x.Key).FirstOrDefault().Value;

            // Shootout counting starts at 3 and rises with the opposing team's penalized players.
            // With only the opponent penalized, 1 gives 4 and more than 2 gives 5. With both sides
            // penalized, the opponent's excess over this team's count is added to 3, capped at 5,
            // and no excess gives 3.
            if (periodType == PeriodType.Shootout)
            {
                int teamCountWithNetEmptyDueToMajorPenalty = oppositeTeamFouls
                    .Count(x => x.Value.Any(y => (y.FoulStatus == FoulStatus.Started || includeScheduled && y.FoulStatus == FoulStatus.Scheduled) && y.StartsPowerPlay));
                int teamCountWithoutAnyPenaltyMinimusOneMinor = fouls
                    .Count(x => x.Value.Any(y => (y.FoulStatus == FoulStatus.Started || includeScheduled && y.FoulStatus == FoulStatus.Scheduled) && y.StartsPowerPlay));

                // if both teams have a foul playing
                if (teamCountWithNetEmptyDueToMajorPenalty > 0 && teamCountWithoutAnyPenaltyMinimusOneMinor > 0)
                {
                    int teamDifference = teamCountWithNetEmptyDueToMajorPenalty - teamCountWithoutAnyPenaltyMinimusOneMinor;

                    // if team has any players on the ice
                    if (teamDifference > 0)
                    {
                        playersOnIce = teamDifference + 3;
                        playersOnIce = playersOnIce > 5 ? 5 : playersOnIce;
                    }
                    else
                    {
                        playersOnIce = 3;
                    }
                }
                else
                {
                    playersOnIce = teamCountWithNetEmptyDueToMajorPenalty > 2 ? 5 : 3 + teamCountWithNetEmptyDueToMajorPenalty;
                }
            }
            else
            {
                int teamPlayerMinorCount = fouls.Count(x => x.Value.Any(y => (y.FoulStatus == FoulStatus.Started || includeScheduled && y.FoulStatus == FoulStatus.Scheduled) && y.StartsPowerPlay));

                playersOnIce = teamPlayerMinorCount > 2 ? 3 : 5 - teamPlayerMinorCount;
            }

            if (ruleset.IsGoalieCountedAsPlayerOnIce)
            {
                playersOnIce++;
            }

            return playersOnIce;
        }

        /// <summary>
        /// Scheduled end clock of the foul found by GetPowerPlayChangingFoul, or null when there is
        /// none.
        /// </summary>
        private TimeSpan? GetPowerPlayChangeTime()
        {
            return GetPowerPlayChangingFoul()?.ScheduledFoulEndGameClock;
        }

        private int? GetPowerPlayChangePeriodSequenceNumber()
        {
            return GetPowerPlayChangingFoul()?.ScheduledFoulEndPeriodSequenceNumber;
        }

        // when teh fouls are pushed around this two cloned dictionaries make it easy to calculate when a PP will change so 
        // it doesn't need to mess with stuff being pushed around at that time
        private Foul GetPowerPlayChangingFoul()
        {
            // Copies each dictionary with new lists so fouls can be removed from the copies; the
            // Foul objects themselves are the same instances. The baseline counts include only
            // Started fouls, while the recounts below also include Scheduled ones.
            var teamOneTeamTwoPlayerFouls = TeamOnePlayerFouls.ToDictionary(x => x.Key, x => x.Value.ToList());
            var teamTwoTeamOnePlayerFouls = TeamTwoPlayerFouls.ToDictionary(x => x.Key, x => x.Value.ToList());

            int currentTeamOnePlayerCount = GetTeamPlayersOnIce(teamOneTeamTwoPlayerFouls, teamTwoTeamOnePlayerFouls);
            int currentTeamTwoPlayerCount = GetTeamPlayersOnIce(teamTwoTeamOnePlayerFouls, teamOneTeamTwoPlayerFouls);

            // Removes open power-play fouls of both teams one at a time, earliest expiry first on
            // the countdown clock, and returns the first foul whose removal changes either team's
            // count. Removals accumulate, so of two fouls expiring together only the second may
            // show the change.
            foreach (Foul foul in teamOneTeamTwoPlayerFouls.Values
                .SelectMany(x => x)
                .Concat(teamTwoTeamOnePlayerFouls.Values.SelectMany(x => x))
                .Where(x => x.FoulStatus != FoulStatus.Ended && x.StartsPowerPlay)
                .OrderBy(x => x.ScheduledFoulEndPeriodSequenceNumber)
                .ThenByDescending(x => x.ScheduledFoulEndGameClock)
                .ToArray())
            {
                if (foul.TeamId == TeamId.TeamOne)
                {
                    teamOneTeamTwoPlayerFouls[foul.PlayerId].Remove(foul);
                }
                else
                {
                    teamTwoTeamOnePlayerFouls[foul.PlayerId].Remove(foul);
                }

                var newTeamOnePlayer = GetTeamPlayersOnIce(teamOneTeamTwoPlayerFouls, teamTwoTeamOnePlayerFouls, true);
                var newTeamTwoPlayer = GetTeamPlayersOnIce(teamTwoTeamOnePlayerFouls, teamOneTeamTwoPlayerFouls, true);

                if (currentTeamOnePlayerCount != newTeamOnePlayer || currentTeamTwoPlayerCount != newTeamTwoPlayer)
                {
                    return foul;
                }
            }

            return null;
        }

        /// <summary>
        /// Moves start and scheduled end into the right period. A negative clock gets the next
        /// period's length added and its sequence number raised; a clock above the period length
        /// gets that length subtracted and its sequence number lowered. This repeats until nothing
        /// changes: with 20-minute periods, an end of -1:00 in sequence 1 becomes 19:00 in sequence
        /// 2. Both lengths come from the scheduled end's period, and the start is normalized with
        /// them too.
        /// </summary>
        private void CalculateFoulPeriods(Foul foul)
        {
            bool anySequenceChange;
            
            do
            {
                anySequenceChange = false;
                
                var periodLength = GetPeriodLength(foul.ScheduledFoulEndPeriodSequenceNumber);
                var nextPeriodLength = GetPeriodLength(foul.ScheduledFoulEndPeriodSequenceNumber + 1);

                if (foul.FoulStartGameClock < TimeSpan.Zero)
                {
                    foul.FoulStartGameClock += nextPeriodLength;
                    foul.FoulStartPeriodSequenceNumber++;

                    anySequenceChange = true;
                }

                if (foul.ScheduledFoulEndGameClock < TimeSpan.Zero)
                {
                    foul.ScheduledFoulEndGameClock += nextPeriodLength;
                    foul.ScheduledFoulEndPeriodSequenceNumber++;
                    anySequenceChange = true;
                }

                if (foul.FoulStartGameClock > periodLength)
                {
                    foul.FoulStartGameClock = foul.FoulStartGameClock - periodLength;
                    foul.FoulStartPeriodSequenceNumber--;
                    anySequenceChange = true;
                }

                if (foul.ScheduledFoulEndGameClock > periodLength)
                {
                    foul.ScheduledFoulEndGameClock = foul.ScheduledFoulEndGameClock - periodLength;
                    foul.ScheduledFoulEndPeriodSequenceNumber--;
                    anySequenceChange = true;
                }
            } while (anySequenceChange);
        }

        /// <summary>
        /// Uses the overtime length for sequence numbers beyond the regular periods and the regular
        /// length otherwise; with three regular periods, sequence 4 uses OvertimeLengthMinutes.
        /// </summary>
        private TimeSpan GetPeriodLength(int periodSequenceNumber)
        {
            return TimeSpan.FromMinutes(
                periodSequenceNumber > ruleset.NumberOfRegularPeriods
                    ? ruleset.OvertimeLengthMinutes
                    : ruleset.PeriodLengthMinutes);
        }

        /// <summary>
        /// Sequence numbers after the regular periods start again at 1 for overtime, so with three
        /// regular periods sequence 5 gives 2.
        /// </summary>
        private int GetPeriodNumberFromPeriodSequenceNumber(int periodSequenceNumber)
        {
            return periodSequenceNumber <= ruleset.NumberOfRegularPeriods
                ? periodSequenceNumber
                : periodSequenceNumber - ruleset.NumberOfRegularPeriods;
        }

        private bool IsPeriodSequenceNumberOvertime(int periodSequenceNumber)
        {
            return periodSequenceNumber > ruleset.NumberOfRegularPeriods;
        }

        /// <summary>
        /// An action that is both shooting and scoring goes through both handlers; face-offs are
        /// cast to FaceOffAction based on their type.
        /// </summary>
        private void IncreasePowerPlayStatistics(GameActionWithParticipation gameAction, PowerPlayDuration activePowerPlay)
        {
            if (gameAction.Action is IShootingGameAction shootingGameAction)
            {
                HandleShootingAction(shootingGameAction, activePowerPlay);
            }
            
            if (gameAction.Action is IScoringGameAction scoringGameAction)
            {
                HandleScoringAction(scoringGameAction, activePowerPlay);
            }
            
            if (gameAction.Action.Type == ActionType.FaceOff)
            {
                HandleFaceOffAction((FaceOffAction) gameAction.Action, activePowerPlay);
            }
        }

        /// <summary>
        /// True only for a Goal by the active opportunity's advantaged team when that opportunity
        /// is a major and the ruleset says goals end power plays. The cast to IScoringGameAction
        /// runs last, after the type and the other checks.
        /// </summary>
        private Boolean DoesPowerPlayGoalEndPowerPlay(IGameAction action)
        {
            return action.Type == ActionType.Goal && ActivePowerPlayOpportunity != null && ActivePowerPlayOpportunity.PenaltyType == PenaltyType.Major && ruleset.GoalEndsPowerPlay && ActivePowerPlayOpportunity.TeamWithAdvantage == ((IScoringGameAction) action).TeamId;
        }
    }
}

/*
 * Builds an ordered play-by-play list for one fixture from stored game actions, a ruleset and
 * power-play durations. Actions are kept by id through the add, update and delete calls, and the
 * other inputs are replaced whole. Each GetPlays call stores the box score and goalie data, then
 * rebuilds Plays from scratch. The rebuild first emits starting-goalie substitutions, then walks
 * the actions by OrderNumber, turning each into zero or more plays followed by any power-play end
 * and start plays. A running counter gives sequential play ids, and the power-play advantage
 * passed to later plays changes only when a power-play start or end play is made.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.PlayByPlay.Models;
using QuadeTra.LiveStats.IceHockey.Domain.Shared;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Extensions;
using QuadeTra.LiveStats.IceHockey.SharedAggregators;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.BoxScore;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.BoxScore.Models;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.GoaliesOnIce;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.GoalTypes.Models;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.PowerPlay.Models;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.PlayByPlay
{
    public class PlayByPlayValue : AggregatedValueBase
    {
        /// <summary>
        /// Keyed by action id, so AddOrUpdateAction with an existing id replaces that action and
        /// DeleteAction removes it.
        /// </summary>
        private readonly KeyedList<Guid, IGameAction> actions = new KeyedList<Guid, IGameAction>();
        private Ruleset ruleset;
        private PowerPlayDuration[] powerPlayDurations;
        /// <summary>
        /// A private copy made on each GetPlays call; shot and penalty-shot plays look up their
        /// goalies here by action id.
        /// </summary>
        private Dictionary<Guid, GoaliesOnIce> actionGoaliesOnIce;
        /// <summary>
        /// Set on each GetPlays call and read by every play builder to resolve teams, so the
        /// builders run only after it is assigned.
        /// </summary>
        private BoxScore boxScore;

        public PlayByPlayValue(string fixtureId)
        {
            FixtureId = fixtureId;
            // Initialize gives empty defaults, so a refresh before any update sees no actions and
            // no power plays rather than null fields.
            Initialize();
        }

        public AggregatedPlayBase[] Plays { get; private set; }

        public override void StartRebootstrapping()
        {
            // Runs after the base reset and clears every action, the ruleset, the power plays and
            // the plays, so all data has to be sent again.
            base.StartRebootstrapping();
            Initialize();
        }

        public void UpdateRuleset(Ruleset ruleset) => this.ruleset = ruleset;

        public void AddOrUpdateAction(IGameAction action) => actions[action.Id] = action;

        public void DeleteAction(Guid actionId) => actions.Remove(actionId);

        /// <summary>
        /// The whole array is replaced, not merged, and it is searched on every refresh, so it must
        /// not be null.
        /// </summary>
        public void UpdatePowerPlayDurations(PowerPlayDuration[] powerPlayDurations) => this.powerPlayDurations = powerPlayDurations;

        /// <summary>
        /// Recomputes the full list on every call rather than patching it, and returns the same
        /// array that Plays then exposes.
        /// </summary>
        public IReadOnlyList<AggregatedPlayBase> GetPlays(BoxScore boxScore, IReadOnlyDictionary<Guid, GoaliesOnIce> actionGoaliesOnIce, IReadOnlyDictionary<Guid, GoalTypeInfo> goalTypes, IReadOnlyDictionary<Guid, Score> actionScores)
        {
            this.boxScore = boxScore;
            // Copied so the stored lookup does not depend on the caller's dictionary after this
            // call.
            this.actionGoaliesOnIce = actionGoaliesOnIce.ToDictionary(x => x.Key, x => x.Value);
            RefreshPlays(goalTypes, actionScores);
            return Plays;
        }

        private void RefreshPlays(IReadOnlyDictionary<Guid, GoalTypeInfo> goalTypeInfos, IReadOnlyDictionary<Guid, Score> actionScores)
        {
            var plays = new List<AggregatedPlayBase>();
            // Ids restart at 0 on each refresh, so a play's id is its slot in the rebuilt sequence
            // and can shift when earlier actions are added or removed.
            var playByPlayId = 0;
            // Starting-goalie plays always come before the first play built from an action.
            if (TryGetSubstitutionPlays(ref playByPlayId, out var substitutionPlays))
            {
                plays.AddRange(substitutionPlays);
            }
            // Stays null until the first power-play start or end play, and each action's own plays
            // get the value that held before that action.
            TeamAdvantage? powerPlayTeamAdvantage = null;
            // OrderBy is a stable sort, so actions with equal OrderNumber keep the order in which
            // the keyed list enumerates them.
            foreach (var action in actions.OrderBy(x => x.OrderNumber))
            {
                // An action with no entry in the score map gets a null score.
                var score = actionScores.ContainsKey(action.Id) ? actionScores[action.Id] : null;

                // Action types not matched here make no play of their own, but they are still
                // checked below as power-play boundaries.
                switch (action)
                {
                    case FaceOffAction faceOffAction:
                        // A period-start face-off that also has a winner gives two plays, the
                        // period start first and then the face-off.
                        if (TryGetPeriodStartPlay(faceOffAction, score, powerPlayTeamAdvantage, ref playByPlayId, out var periodStartPlay))
                        {
                            plays.Add(periodStartPlay);
                        }
                        if (TryGetFaceOffPlay(faceOffAction, score, powerPlayTeamAdvantage, ref playByPlayId, out var faceOffPlay))
                        {
                            plays.Add(faceOffPlay);
                        }
                        break;
                    case FoulServeEndAction foulServeEndAction:
                        if (TryGetReturnPlay(foulServeEndAction, score, powerPlayTeamAdvantage, ref playByPlayId, out var returnPlay))
                        {
                            plays.Add(returnPlay);
                        }
                        break;
                    case GoalAction goalAction:
                        // A goal with no goal-type entry is still turned into a play, with null
                        // type info.
                        var goalTypeInfo = goalTypeInfos.ContainsKey(goalAction.Id) ? goalTypeInfos[goalAction.Id] : null;
                        if (TryGetGoalPlay(goalAction, score, powerPlayTeamAdvantage, goalTypeInfo, ref playByPlayId, out var goalPlay))
                        {
                            plays.Add(goalPlay);
                        }
                        break;
                    case PenaltyAction penaltyAction:
                        if (TryGetPenaltyPlays(penaltyAction, score, powerPlayTeamAdvantage, ref playByPlayId, out var penaltyPlays))
                        {
                            plays.AddRange(penaltyPlays);
                        }

                        break;
                    case PenaltyShotAction penaltyShotAction:
                        if (TryGetPenaltyShotPlay(penaltyShotAction, score, powerPlayTeamAdvantage, ref playByPlayId, out var penaltyShotPlay))
                        {
                            plays.Add(penaltyShotPlay);
                        }

                        break;
                    case PeriodEndAction periodEndAction:
                        if (TryGetPeriodEndPlay(periodEndAction, score, powerPlayTeamAdvantage, ref playByPlayId, out var periodEndPlay))
                        {
                            plays.Add(periodEndPlay);
                        }
                        break;
                    case ShotAction shotAction:
                        if (TryGetShotPlay(shotAction, score, powerPlayTeamAdvantage, ref playByPlayId, out var shotPlay))
                        {
                            plays.Add(shotPlay);
                        }
                        break;
                    case SubstitutionAction substitutionAction:
                        if (TryGetSubstitutionPlay(substitutionAction, score, powerPlayTeamAdvantage, ref playByPlayId, out var substitutionPlay))
                        {
                            plays.Add(substitutionPlay);
                        }

                        break;
                    case TimeoutAction timeoutAction:
                        if (TryGetTimeoutPlay(timeoutAction, score, powerPlayTeamAdvantage, ref playByPlayId, out var timeoutPlay))
                        {
                            plays.Add(timeoutPlay);
                        }

                        break;
                }

                // End is checked before start, so when one action closes one power play and opens
                // another, the end play comes first and the advantage left afterwards is the new
                // power play's.
                if (TryGetPowerPlayEndPlay(action, score, ref playByPlayId, out var powerPlayEndPlay))
                {
                    powerPlayTeamAdvantage = powerPlayEndPlay.PowerPlayTeamAdvantage;
                    plays.Add(powerPlayEndPlay);
                }

                if (TryGetPowerPlayStartPlay(action, score, ref playByPlayId, out var powerPlayStartPlay))
                {
                    powerPlayTeamAdvantage = powerPlayStartPlay.PowerPlayTeamAdvantage;
                    plays.Add(powerPlayStartPlay);
                }
            }

            Plays = plays.ToArray();
        }

        private bool TryGetPeriodStartPlay(FaceOffAction faceOffAction, Score score, TeamAdvantage? powerPlayTeamAdvantage, ref int playByPlayId, out AggregatedPlayBase play)
        {
            play = null;
            // Only face-offs whose reason is PeriodStart mark a period start; other face-offs give
            // at most the face-off play.
            if (faceOffAction.Reason == FaceOffReason.PeriodStart)
            {
                play = new AggregatedPeriodStartPlay(playByPlayId++, score, powerPlayTeamAdvantage, faceOffAction);
                IncreasePlayByPlayIdIfNeeded(play, ref playByPlayId);
                return true;
            }

            return false;
        }

        private bool TryGetFaceOffPlay(FaceOffAction faceOffAction, Score score, TeamAdvantage? powerPlayTeamAdvantage, ref int playByPlayId, out AggregatedPlayBase play)
        {
            play = null;
            // A face-off with no winner team gives no face-off play.
            if (faceOffAction.WinnerTeamId.HasValue)
            {
                play = new AggregatedFaceOffPlay(playByPlayId++, score, powerPlayTeamAdvantage, boxScore.HomeTeam, boxScore.AwayTeam, faceOffAction);
                IncreasePlayByPlayIdIfNeeded(play, ref playByPlayId);
                return true;
            }

            return false;
        }

        private bool TryGetReturnPlay(FoulServeEndAction foulServeEndAction, Score score, TeamAdvantage? powerPlayTeamAdvantage, ref int playByPlayId, out AggregatedPlayBase play)
        {
            play = null;
            // If the box score has no team for the action's team id, the return is dropped.
            var team = boxScore.Teams[foulServeEndAction.TeamId];
            if (team != null)
            {
                // The linked penalty is found by a linear search, and null is passed when no
                // action has that id or the match is not a PenaltyAction.
                play = new AggregatedReturnPlay(playByPlayId++, score, powerPlayTeamAdvantage, team, foulServeEndAction, actions.FirstOrDefault(x => x.Id == foulServeEndAction.PenaltyId) as PenaltyAction);
                IncreasePlayByPlayIdIfNeeded(play, ref playByPlayId);
                return true;
            }

            return false;
        }

        private bool TryGetGoalPlay(GoalAction goalAction, Score score, TeamAdvantage? powerPlayTeamAdvantage, GoalTypeInfo goalTypeInfo, ref int playByPlayId, out AggregatedPlayBase play)
        {
            play = null;
            // Unconfirmed goals are skipped, and they appear on a later refresh once confirmed.
            if (goalAction.IsScoreConfirmed)
            {
                var scoringTeam = boxScore.Teams[goalAction.TeamId];
                // Both sides must resolve in the box score, or no goal play is made.
                var otherTeam = boxScore.Teams[goalAction.TeamId.GetOppositeTeam()];

                if (scoringTeam != null && otherTeam != null)
                {
                    play = new AggregatedGoalPlay(playByPlayId++, score, powerPlayTeamAdvantage, scoringTeam, otherTeam, goalTypeInfo, goalAction);
                    IncreasePlayByPlayIdIfNeeded(play, ref playByPlayId);
                    return true;
                }
            }

            return false;
        }

        private bool TryGetPenaltyPlays(PenaltyAction penaltyAction, Score score, TeamAdvantage? powerPlayTeamAdvantage, ref int playByPlayId, out List<AggregatedPlayBase> plays)
        {
            // The out list is never null, even when false is returned.
            plays = new List<AggregatedPlayBase>();
            if (penaltyAction.Fouls == null)
            {
                return false;
            }
            // Each foul gets its own play and id; fouls whose team is missing are skipped, and
            // false is returned only when none is left.
            foreach (var foul in penaltyAction.Fouls)
            {
                var team = boxScore.Teams[foul.TeamId];
                if (team != null)
                {
                    var play = new AggregatedPenaltyPlay(playByPlayId++, score, powerPlayTeamAdvantage, team, foul, ruleset, penaltyAction);
                    IncreasePlayByPlayIdIfNeeded(play, ref playByPlayId);
                    plays.Add(play);
                }
            }

            return plays.Count > 0;
        }

        private bool TryGetPenaltyShotPlay(PenaltyShotAction penaltyShotAction, Score score, TeamAdvantage? powerPlayTeamAdvantage, ref int playByPlayId, out AggregatedPlayBase play)
        {
            play = null;
            // A shot with no outcome yet gives no play, and a goal outcome is also held back until
            // the goal is confirmed; other outcomes are emitted at once.
            if (penaltyShotAction.Outcome.HasValue)
            {
                if (penaltyShotAction.Outcome == PenaltyShotOutcome.Goal && !penaltyShotAction.IsGoalConfirmed)
                {
                    return false;
                }

                var takenTeam = boxScore.Teams[penaltyShotAction.TeamId];
                var onIceTeam = boxScore.Teams[penaltyShotAction.TeamId.GetOppositeTeam()];
                // Goalie data is optional, and a missing entry gives a null value to the play.
                var goaliesOnIce = actionGoaliesOnIce.ContainsKey(penaltyShotAction.Id) ? actionGoaliesOnIce[penaltyShotAction.Id] : null;
                if (takenTeam != null && onIceTeam != null)
                {
                    play = new AggregatedPenaltyShotPlay(playByPlayId++, score, powerPlayTeamAdvantage, takenTeam, onIceTeam, goaliesOnIce, penaltyShotAction);
                    IncreasePlayByPlayIdIfNeeded(play, ref playByPlayId);
                    return true;
                }
            }

            return false;
        }

        private bool TryGetPeriodEndPlay(PeriodEndAction periodEndAction, Score score, TeamAdvantage? powerPlayTeamAdvantage, ref int playByPlayId, out AggregatedPlayBase play)
        {
            // Every period end gives a play, so this builder never returns false.
            play = new AggregatedPeriodEndPlay(playByPlayId++, score, powerPlayTeamAdvantage, periodEndAction);
            IncreasePlayByPlayIdIfNeeded(play, ref playByPlayId);
            return true;
        }

        private bool TryGetShotPlay(ShotAction shotAction, Score score, TeamAdvantage? powerPlayTeamAdvantage, ref int playByPlayId, out AggregatedPlayBase play)
        {
            play = null;
            // Shots give a play only once they have an outcome and both teams resolve.
            if (shotAction.Outcome.HasValue)
            {
                var takenTeam = boxScore.Teams[shotAction.TeamId];
                var onIceTeam = boxScore.Teams[shotAction.TeamId.GetOppositeTeam()];
                var goaliesOnIce = actionGoaliesOnIce.ContainsKey(shotAction.Id) ? actionGoaliesOnIce[shotAction.Id] : null;
                if (takenTeam != null && onIceTeam != null)
                {
                    play = new AggregatedShotPlay(playByPlayId++, score, powerPlayTeamAdvantage, takenTeam, onIceTeam, goaliesOnIce, shotAction);
                    IncreasePlayByPlayIdIfNeeded(play, ref playByPlayId);
                    return true;
                }
            }

            return false;
        }

        private bool TryGetSubstitutionPlays(ref int playByPlayId, out List<AggregatedPlayBase> plays)
        {
            plays = new List<AggregatedPlayBase>();
            // Away is handled before home, so the away starter gets the lower id; a team with no
            // goalie flagged as starter adds no play.
            if (TryGetStartersSubstitutionPlay(boxScore.AwayTeam, ref playByPlayId, out var awayPlay))
            {
                plays.Add(awayPlay);
            }
            if (TryGetStartersSubstitutionPlay(boxScore.HomeTeam, ref playByPlayId, out var homePlay))
            {
                plays.Add(homePlay);
            }

            return plays.Count > 0;
        }

        private bool TryGetSubstitutionPlay(SubstitutionAction substitutionAction, Score score, TeamAdvantage? powerPlayTeamAdvantage, ref int playByPlayId, out AggregatedPlayBase play)
        {
            play = null;
            var team = boxScore.Teams[substitutionAction.TeamId];
            if (team != null)
            {
                play = new AggregatedSubstitutionPlay(playByPlayId++, score, powerPlayTeamAdvantage, team, substitutionAction);
                IncreasePlayByPlayIdIfNeeded(play, ref playByPlayId);
                return true;
            }

            return false;
        }

        private bool TryGetTimeoutPlay(TimeoutAction timeoutAction, Score score, TeamAdvantage? powerPlayTeamAdvantage, ref int playByPlayId, out AggregatedPlayBase play)
        {
            Team team = null;
            // A team is resolved only for team timeouts that carry a team id; any other timeout
            // still gives a play, with a null team.
            if (timeoutAction.TimeoutType == TimeoutType.Team)
            {
                if (timeoutAction.TeamId.HasValue)
                {
                    team = boxScore.Teams[timeoutAction.TeamId.Value];
                }
            }
            play = new AggregatedTimeoutPlay(playByPlayId++, score, powerPlayTeamAdvantage, team, timeoutAction);
            IncreasePlayByPlayIdIfNeeded(play, ref playByPlayId);
            return true;
        }

        private bool TryGetPowerPlayEndPlay(IGameAction endingAction, Score score, ref int playByPlayId, out AggregatedPlayBase play)
        {
            play = null;
            // Matched on EndActionId, so the action that closes a power play gets the end play;
            // only the first matching duration is used.
            var powerPlay = powerPlayDurations.FirstOrDefault(x => x.EndActionId == endingAction.Id);
            if (powerPlay != null)
            {
                // The team looked up here is the one holding the advantage, and the new play's
                // PowerPlayTeamAdvantage is what RefreshPlays carries forward.
                var awayTeam = boxScore.Teams[powerPlay.TeamWithAdvantage];
                if (awayTeam != null)
                {
                    play = new AggregatedPowerPlayEndPlay(playByPlayId++, score, awayTeam, endingAction);
                    IncreasePlayByPlayIdIfNeeded(play, ref playByPlayId);
                    return true;
                }
            }

            return false;
        }

        private bool TryGetPowerPlayStartPlay(IGameAction startingAction, Score score, ref int playByPlayId, out AggregatedPlayBase play)
        {
            play = null;
            // Matched on StartActionId, so the action that opens a power play gets the start play;
            // only the first matching duration is used.
            var powerPlay = powerPlayDurations.FirstOrDefault(x => x.StartActionId == startingAction.Id);
            if (powerPlay != null)
            {
                var awayTeam = boxScore.Teams[powerPlay.TeamWithAdvantage];
                if (awayTeam != null)
                {
                    play = new AggregatedPowerPlayStartPlay(playByPlayId++, score, awayTeam, startingAction);
                    IncreasePlayByPlayIdIfNeeded(play, ref playByPlayId);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Leaves one id unused after a play that shows its game clock as a separate play, e.g. a
        /// play given id 3 makes the next play get 5 instead of 4.
        /// </summary>
        private void IncreasePlayByPlayIdIfNeeded(AggregatedPlayBase play, ref int playByPlayId)
        {
            if (play != null && play.IsGameClockIncludedAsSeparatePlay)
            {
                playByPlayId++;
            }
        }

        private void Initialize()
        {
            // Also called from the constructor, where the list is already empty; on rebootstrap it
            // drops every stored action.
            actions.Clear();
            ruleset = new Ruleset();
            powerPlayDurations = new PowerPlayDuration[0];
            actionGoaliesOnIce = new Dictionary<Guid, GoaliesOnIce>();
            Plays = new AggregatedPlayBase[0];
        }

        private bool TryGetStartersSubstitutionPlay(Team team, ref int playId, out AggregatedPlayBase play)
        {
            play = null;
            // The first goalie flagged as a starter is used, if the team has more than one.
            var startingGoalie = team.Goalies.Values.FirstOrDefault(x => x.Player.IsStarter);
            if (startingGoalie != null)
            {
                // The clock is a full period from the ruleset, e.g. PeriodLengthMinutes 20 gives
                // 20:00 in a regulation period; no score or power-play advantage is passed.
                play = new AggregatedSubstitutionPlay(playId++, team, startingGoalie.Player, TimeSpan.FromMinutes(ruleset.PeriodLengthMinutes), PeriodType.Regulation);
                IncreasePlayByPlayIdIfNeeded(play, ref playId);
                return true;
            }

            return false;
        }
    }
}

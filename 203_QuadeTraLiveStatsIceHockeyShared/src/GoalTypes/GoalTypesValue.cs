/*
 * Rebuilds, on demand, the confirmed goals and penalty-shot goals of one fixture, together with
 * the goal types each one earned. Actions arrive through AddOrUpdateAction and DeleteAction and
 * are kept by id, and UpdateRuleset supplies the period rules. RefreshAndGetGoalTypes replays the
 * stored actions in OrderNumber order, combining them with power-play opportunities and the
 * goalies on ice for each goal. It stores the result, which GetGoalTypes then returns.
 * Game-winning or game-tying types are added only after a game-end action marks the game
 * finalized.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.IceHockey.Domain.Shared;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.GoaliesOnIce;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.GoalTypes.Models;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.PowerPlay.Models;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.GoalTypes
{
    public class GoalTypesValue : AggregatedValueBase
    {
        /// <summary>
        /// Keyed by action id, so re-sending an action replaces its earlier version instead of
        /// adding a duplicate.
        /// </summary>
        private readonly KeyedList<Guid, IGameAction> actions = new KeyedList<Guid, IGameAction>();
        /// <summary>
        /// Holds the result of the latest refresh; each refresh replaces it with a new dictionary,
        /// but Initialize clears it in place.
        /// </summary>
        private Dictionary<Guid, GoalTypeInfo> currentScoringActions = new Dictionary<Guid, GoalTypeInfo>();
        /// <summary>
        /// Supplies the regular-period count and the sudden-death switch; a default Ruleset is used
        /// until UpdateRuleset is called.
        /// </summary>
        private Ruleset ruleset;

        public GoalTypesValue(string fixtureId)
        {
            FixtureId = fixtureId;
            Initialize();
        }

        public override void StartRebootstrapping()
        {
            base.StartRebootstrapping();
            // Clears stored actions, results and ruleset so the next replay starts from nothing;
            // UpdateRuleset must be called again afterwards.
            Initialize();
        }

        public void AddOrUpdateAction(IGameAction action)
        {
            actions[action.Id] = action;
        }

        public void DeleteAction(Guid actionId)
        {
            actions.Remove(actionId);
        }

        public void UpdateRuleset(Ruleset ruleset)
        {
            this.ruleset = ruleset;
        }

        public void RefreshAndGetGoalTypes(PowerPlayOpportunity[] powerPlayOpportunities,
            GoaliesOnIceAggregator goaliesOnIceAggregator)
        {
            // Only the first game-end action found is used; if there is none, the game counts as
            // active.
            var gameEndAction = actions.FirstOrDefault(x => x.Type == ActionType.GameEnd);

            var isDelayedPenaltyGoal = false;
            var gameState = ((GameEndAction) gameEndAction)?.GameFinalized != null
                ? GameState.Finalized
                : GameState.Active;

            var dictionary = new Dictionary<Guid, GoalTypeInfo>();
            // Replay order matters because the delayed-penalty flag and the hat-trick count both
            // depend on earlier actions having been processed first.
            foreach (var action in actions.OrderBy(x => x.OrderNumber))
            {
                switch (action.Type)
                {
                    // The delayed-penalty flag stays set for every confirmed goal until a
                    // Penalty or PenaltyShot action clears it.
                    case ActionType.DelayedPenalty:
                        isDelayedPenaltyGoal = true;
                        break;
                    case ActionType.Penalty:
                        isDelayedPenaltyGoal = false;
                        break;
                    case ActionType.Goal:
                        var goal = (GoalAction) action;
                        // Unconfirmed goals are skipped entirely. The object initializer runs
                        // SetGoalTypes before Add, so the dictionary passed in holds only earlier
                        // goals.
                        if (goal.IsScoreConfirmed)
                            dictionary.Add(goal.Id,
                                new GoalTypeInfo(goal.Id, goal.Type, goal.PlayerId, goal.TeamId)
                                {
                                    GoalTypes = SetGoalTypes(goal,
                                        powerPlayOpportunities,
                                        goaliesOnIceAggregator.GetGoaliesOnIceForAction(FixtureId, goal.Id).Goalies,
                                        isDelayedPenaltyGoal,
                                        dictionary)
                                });
                        break;
                    case ActionType.PenaltyShot:
                        isDelayedPenaltyGoal = false;
                        var penaltyShot = (PenaltyShotAction) action;
                        // Penalty-shot goals get a narrower set of types, with no strength,
                        // empty-net, delayed-penalty or assist checks.
                        if (penaltyShot.IsGoalConfirmed)
                            dictionary.Add(penaltyShot.Id,
                                new GoalTypeInfo(penaltyShot.Id, penaltyShot.Type, penaltyShot.PlayerId,
                                    penaltyShot.TeamId)
                                {
                                    GoalTypes = SetGoalTypes(penaltyShot, dictionary)
                                });
                        break;
                }
            }

            // Until the game is finalized, no goal carries a winning or tying type.
            if (gameState == GameState.Finalized) SetGameWinningOrTyingGoal(dictionary);

            currentScoringActions = new Dictionary<Guid, GoalTypeInfo>(dictionary);
        }

        /// <summary>
        /// Returns the stored dictionary itself, so changes made by the caller alter the stored
        /// result.
        /// </summary>
        internal Dictionary<Guid, GoalTypeInfo> GetGoalTypes()
        {
            return currentScoringActions;
        }

        private void SetGameWinningOrTyingGoal(Dictionary<Guid, GoalTypeInfo> scoringActions)
        {
            var scoringActionList = scoringActions.Values;
            // TeamOne is counted as home and TeamTwo as away.
            var homeScore = scoringActionList.Count(x => x.TeamId == TeamId.TeamOne);
            var awayScore = scoringActionList.Count(x => x.TeamId == TeamId.TeamTwo);

            if (!scoringActionList.Any())
                return;
            // A tie marks the last entry of Values as GameTying. Otherwise the winner's goal at
            // the index equal to the loser's total is the winning one: with a 4–2 score, the
            // winner's third goal (index 2) is the goal that put them ahead for good.
            if (homeScore == awayScore)
                scoringActionList.Last().GoalTypes.Add(GoalType.GameTying);
            else if (homeScore > awayScore)
                scoringActionList.Where(x => x.TeamId == TeamId.TeamOne).ElementAt(awayScore).GoalTypes.Add(
                    GoalType.GameWinning);
            else
                scoringActionList.Where(x => x.TeamId == TeamId.TeamTwo).ElementAt(homeScore).GoalTypes.Add(
                    GoalType.GameWinning);
        }

        /// <summary>
        /// Several types can apply to one goal at once, for example a power-play goal that is also
        /// the first of the match and completes a hat trick.
        /// </summary>
        private List<GoalType> SetGoalTypes(GoalAction goal, PowerPlayOpportunity[] powerPlayOpportunities,
            IReadOnlyDictionary<TeamId, Guid?> goaliesOnIce, bool isDelayedPenalty,
            Dictionary<Guid, GoalTypeInfo> scoringActions)
        {
            var goalTypes = new List<GoalType>();
            if (IsEvenStrengthGoal(goal, powerPlayOpportunities, goaliesOnIce))
                goalTypes.Add(GoalType.EvenStrength);
            if (IsPowerPlayGoal(goal, powerPlayOpportunities))
                goalTypes.Add(GoalType.PowerPlay);
            if (IsShortHandedGoal(goal, powerPlayOpportunities))
                goalTypes.Add(GoalType.ShortHanded);
            if (IsEmptyNetGoal(goal, goaliesOnIce))
                goalTypes.Add(GoalType.EmptyNet);
            if (isDelayedPenalty)
                goalTypes.Add(GoalType.DelayedPenalty);
            if (IsExtraAttackerGoal(goal, goaliesOnIce))
                goalTypes.Add(GoalType.ExtraAttacker);
            if (IsFirstMatchGoal(goal))
                goalTypes.Add(GoalType.FirstMatch);
            // The filter sees only this player's earlier confirmed goals, so exactly two of them
            // makes this the third goal; a fourth goal is not marked again.
            if (IsHatTrickGoal(scoringActions.Values.Where(x => x.ScoringPlayerId == goal.PlayerId)))
                goalTypes.Add(GoalType.HatTrick);
            if (IsUnassistedGoal(goal))
                goalTypes.Add(GoalType.Unassisted);
            if (IsOvertimeGoal(goal))
                goalTypes.Add(GoalType.Overtime);
            if (isSuddenDeathGoal(goal))
                goalTypes.Add(GoalType.SuddenDeath);

            return goalTypes;
        }

        /// <summary>
        /// Applies the reduced set of checks used for penalty shots; the hat-trick count includes
        /// the player's earlier regular goals and penalty-shot goals alike.
        /// </summary>
        private List<GoalType> SetGoalTypes(PenaltyShotAction penaltyShot, Dictionary<Guid, GoalTypeInfo> scoringActions)
        {
            var goalTypes = new List<GoalType>();
            if (IsFirstMatchGoal(penaltyShot))
                goalTypes.Add(GoalType.FirstMatch);
            if (IsHatTrickGoal(scoringActions.Values.Where(x => x.ScoringPlayerId == penaltyShot.PlayerId).ToList()))
                goalTypes.Add(GoalType.HatTrick);
            if (IsPenaltyShotGoal(penaltyShot))
                goalTypes.Add(GoalType.PenaltyShot);
            if (isSuddenDeathGoal(penaltyShot))
                goalTypes.Add(GoalType.SuddenDeath);

            return goalTypes;
        }

        private bool IsEvenStrengthGoal(IScoringGameAction action, PowerPlayOpportunity[] powerPlayOpportunities,
            IReadOnlyDictionary<TeamId, Guid?> goalies)
        {
            // Even strength needs the goal to appear in no power-play or short-handed list and
            // both goalies to be in net or both pulled; one pulled goalie rules it out. The
            // indexer expects entries for both teams.
            return !IsPowerPlayGoal(action, powerPlayOpportunities) &&
                   !IsShortHandedGoal(action, powerPlayOpportunities) &&
                   (goalies[TeamId.TeamOne].HasValue && goalies[TeamId.TeamTwo].HasValue ||
                    !goalies[TeamId.TeamOne].HasValue && !goalies[TeamId.TeamTwo].HasValue);
        }

        private bool IsEmptyNetGoal(IScoringGameAction action, IReadOnlyDictionary<TeamId, Guid?> goalies)
        {
            // Any team other than TeamOne is handled as TeamTwo. The net is empty when the
            // conceding team's goalie entry has no value.
            return action.TeamId == TeamId.TeamOne
                ? !goalies[TeamId.TeamTwo].HasValue
                : !goalies[TeamId.TeamOne].HasValue;
        }

        private bool IsExtraAttackerGoal(IScoringGameAction action, IReadOnlyDictionary<TeamId, Guid?> goalies)
        {
            // The scoring team's own goalie was pulled, so a goal can count as both extra attacker
            // and empty net.
            return action.TeamId == TeamId.TeamOne
                ? !goalies[TeamId.TeamOne].HasValue
                : !goalies[TeamId.TeamTwo].HasValue;
        }

        private bool IsFirstMatchGoal(IScoringGameAction action)
        {
            // Looks at every stored goal and penalty-shot action, confirmed or not, so an
            // unconfirmed earlier goal keeps a later confirmed one from being first. First always
            // finds a match because the checked action is itself one of these stored types.
            var firstAction = actions.OrderBy(x => x.OrderNumber).First(x =>
                x.Type == ActionType.Goal || x.Type == ActionType.PenaltyShot);
            return firstAction.Id == action.Id;
        }

        private bool IsHatTrickGoal(IEnumerable<GoalTypeInfo> playerScoringActions)
        {
            return playerScoringActions.Count() == 2;
        }

        private bool IsPenaltyShotGoal(IScoringGameAction action)
        {
            return action.Type == ActionType.PenaltyShot;
        }

        private bool IsOvertimeGoal(IScoringGameAction action)
        {
            // With three regular periods, period sequence 4 and above counts as overtime.
            return action.PeriodSequenceNumber > ruleset.NumberOfRegularPeriods;
        }

        private bool IsPowerPlayGoal(IScoringGameAction action, PowerPlayOpportunity[] powerPlayOpportunities)
        {
            // A goal id listed in any duration of any opportunity makes it a power-play goal;
            // OppositionGoalIds mark short-handed goals the same way.
            return powerPlayOpportunities.SelectMany(x => x.Durations).SelectMany(x => x.GoalIds).Contains(action.Id);
        }

        private bool IsShortHandedGoal(IScoringGameAction action, PowerPlayOpportunity[] powerPlayOpportunities)
        {
            return powerPlayOpportunities.SelectMany(x => x.Durations).SelectMany(x => x.OppositionGoalIds)
                .Contains(action.Id);
        }

        private bool IsUnassistedGoal(GoalAction action)
        {
            return action.PrimaryAssistingPlayerId.Value == null && action.SecondaryAssistingPlayerId.Value == null;
        }

        private bool isSuddenDeathGoal(IScoringGameAction action)
        {
            // Shootout periods are excluded even though they fall beyond the regular periods.
            return ruleset.IsOvertimeSuddenDeathGoalEnabled && IsOvertimeGoal(action) &&
                   action.PeriodType != PeriodType.Shootout;
        }

        private void Initialize()
        {
            currentScoringActions.Clear();
            actions.Clear();
            ruleset = new Ruleset();
        }
    }
}

/*
 * Builds the list of scored goals for a fixture by replaying stored game actions against a roster
 * of teams and players. Callers first feed it team details, then players and starting goalies, and
 * add, update or delete actions as they arrive. Each GetGoals call resets all scores, in-game
 * counters and current goalies, then replays every action in OrderNumber order. Goal actions add
 * to scores and player counters and produce a snapshot goal, penalty shots add only to scores, and
 * substitutions change the current goalie. Because each call starts from reset state, repeated
 * calls give the same result and never double-count.
 */
namespace QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.Goals
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using QuadeTra.LiveStats.Aggregation;
    using QuadeTra.LiveStats.Core;
    using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.Goals.Models;
    using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.PlayByPlay.Models;
    using QuadeTra.LiveStats.IceHockey.Domain.Shared;
    using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
    using QuadeTra.LiveStats.IceHockey.Domain.Shared.Extensions;
    using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions;
    using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions.Interfaces;
    using QuadeTra.LiveStats.IceHockey.SharedAggregators.GoalTypes.Models;
    using ActionType = QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums.ActionType;

    public class GoalsValue : AggregatedValueBase
    {
        /// <summary>
        /// Actions are stored by id and only read during a replay, so an added, updated or deleted
        /// action changes Goals only at the next GetGoals call.
        /// </summary>
        private KeyedList<Guid, IGameAction> actions;

        /// <summary>
        /// At most one Team per TeamId; it holds the players and the running score and goalie that
        /// a replay mutates.
        /// </summary>
        private Dictionary<TeamId, Team> teams;

        public GoalsValue(string fixtureId)
        {
            FixtureId = fixtureId;
            this.Initialize();
        }

        /// <summary>
        /// Result of the last replay; starts as an empty array so it is never null before the first
        /// GetGoals.
        /// </summary>
        public AggregatedGoal[] Goals { get; private set; }

        /// <summary>
        /// Picks the first team whose advantage is Home, or null if no team details with that
        /// advantage have arrived.
        /// </summary>
        private Team HomeTeam => this.teams.Values.FirstOrDefault(x => x.TeamAdvantage == TeamAdvantage.Home);

        private Team AwayTeam => this.teams.Values.FirstOrDefault(x => x.TeamAdvantage == TeamAdvantage.Away);

        /// <summary>
        /// Clears actions, teams and goals, so team details and players must be sent again before
        /// later goals can be built.
        /// </summary>
        public override void StartRebootstrapping()
        {
            base.StartRebootstrapping();
            this.Initialize();
        }

        public void AddOrUpdateAction(IGameAction action)
        {
            this.actions[action.Id] = action;
        }

        public void DeleteAction(Guid actionId)
        {
            this.actions.Remove(actionId);
        }

        /// <summary>
        /// Recomputes from scratch on every call rather than returning a cached list; plays are
        /// matched to goals by action id and goalTypes by goal action id.
        /// </summary>
        public AggregatedGoal[] GetGoals(
            IReadOnlyCollection<AggregatedPlayBase> plays,
            IReadOnlyDictionary<Guid, GoalTypeInfo> goalTypes)
        {
            this.RefreshGoals(plays, goalTypes);
            return this.Goals;
        }

        public void UpdateTeamDetails(TeamDetails details)
        {
            // A new team starts with an empty player map; an existing team keeps its players and
            // only has its name, code and advantage overwritten.
            if (!this.teams.ContainsKey(details.TeamId))
            {
                this.teams[details.TeamId] = new Team { TeamId = details.TeamId };
            }
            this.teams[details.TeamId].Name = details.Name;
            this.teams[details.TeamId].ShortCode = details.ShortCode;
            this.teams[details.TeamId].TeamAdvantage = details.TeamAdvantage;
        }

        /// <summary>
        /// Ignored if team details for this team have not been received yet. Existing players keep
        /// their in-game counters; a missing season record counts as zero.
        /// </summary>
        public void UpdateTeamPlayers(TeamId teamId, QuadeTra.LiveStats.IceHockey.Domain.Shared.Player[] teamPlayers)
        {
            var team = this.teams.GetValueOrDefault(teamId);

            if (team == null)
                return;

            foreach (var player in teamPlayers)
            {
                if (!team.Players.ContainsKey(player.Id))
                {
                    team.Players[player.Id] = new Models.Player { Id = player.Id };
                }
                team.Players[player.Id].FirstName = player.FirstName;
                team.Players[player.Id].LastName = player.LastName;
                team.Players[player.Id].TeamId = teamId;
                team.Players[player.Id].JerseyNumber = player.JerseyNumber;
                team.Players[player.Id].Position = player.Position;
                team.Players[player.Id].SeasonAssists = player.SeasonStatistics?.Assists ?? 0;
                team.Players[player.Id].SeasonGoals = player.SeasonStatistics?.Goals ?? 0;
            }
        }

        /// <summary>
        /// Only the first goalie found among the starting ids is marked; all other players lose the
        /// starting flag even if no goalie is found. Ignored if the team has no details yet.
        /// </summary>
        public void UpdateStartingGoalies(TeamId teamId, Guid[] startingPlayerIds)
        {
            var team = this.teams.GetValueOrDefault(teamId);

            if (team == null)
                return;

            var startingGoalie = team.Players.Values.FirstOrDefault(x => x.Position == PlayerPosition.Goalie && startingPlayerIds.Contains(x.Id));
            foreach (var player in team.Players.Values)
            {
                player.StartingPlayer = false;
            }

            if (startingGoalie != null)
            {
                startingGoalie.StartingPlayer = true;
                team.CurrentGoaliePlayerId = startingGoalie.Id;
            }
        }

        /// <summary>
        /// Resetting first lets the replay rebuild scores and goalies from zero, and each team's
        /// current goalie returns to its marked starting goalie.
        /// </summary>
        private void RefreshGoals(IReadOnlyCollection<AggregatedPlayBase> plays, IReadOnlyDictionary<Guid, GoalTypeInfo> goalTypes)
        {
            foreach (var team in this.teams.Values)
            {
                team.ResetStats();
            }

            var goals = new List<AggregatedGoal>();
           
            // Order matters: a substitution with a lower order number changes the goalie recorded
            // on every later goal, and each goal snapshot sees only the scores from earlier
            // actions.
            foreach (var action in this.actions.OrderBy(x => x.OrderNumber))
            {
                switch (action.Type)
                {
                    case ActionType.Goal:
                        // A goal with no entry in goalTypes still produces a goal, passed a null
                        // type info.
                        var goalTypeInfo = goalTypes.ContainsKey(action.Id) ? goalTypes[action.Id] : null;
                        var goal = HandleGoalAction((GoalAction)action, plays, goalTypeInfo);
                        if (goal != null)
                        {
                            goals.Add(goal);
                        }

                        break;

                    case ActionType.PenaltyShot:
                        HandlePenaltyShotAction((PenaltyShotAction)action);
                        break;

                    case ActionType.Substitution:
                        HandleSubstitutionAction((SubstitutionAction)action);
                        break;
                }
            }

            this.Goals = goals.ToArray();
        }

        private AggregatedGoal HandleGoalAction(GoalAction goalAction, IReadOnlyCollection<AggregatedPlayBase> plays, GoalTypeInfo goalTypeInfo)
        {
            // Unconfirmed goals add nothing to scores or counters and produce no entry in Goals.
            if (!goalAction.IsScoreConfirmed)
            {
                return null;
            }

            var team = this.teams[goalAction.TeamId];

            var opposingTeam = this.teams[goalAction.TeamId.GetOppositeTeam()];

            if (team == null || opposingTeam == null)
                return null;

            // Takes only the delta of the scoring side; for example, a TeamTwo goal with deltas 0
            // and 1 adds 1 to TeamTwo's score and 1 to the scorer's GoalsThisGame.
            var score = goalAction.TeamId == TeamId.TeamOne
                ? goalAction.ScoreDelta.TeamOneScore
                : goalAction.ScoreDelta.TeamTwoScore;
            team.Score += score;

            // A scorer or assister not found in the scoring team's player map is skipped, but the
            // goal is still counted and returned.
            if (goalAction.PlayerId.HasValue)
            {
                if (team.Players.ContainsKey(goalAction.PlayerId.Value))
                {
                    team.Players[goalAction.PlayerId.Value].GoalsThisGame += score;
                }
            }

            if (goalAction.PrimaryAssistingPlayerId.Value.HasValue)
            {
                if (team.Players.ContainsKey(goalAction.PrimaryAssistingPlayerId.Value.Value))
                {
                    team.Players[goalAction.PrimaryAssistingPlayerId.Value.Value].AssistsThisGame++;
                }
            }

            if (goalAction.SecondaryAssistingPlayerId.Value.HasValue)
            {
                if (team.Players.ContainsKey(goalAction.SecondaryAssistingPlayerId.Value.Value))
                {
                    team.Players[goalAction.SecondaryAssistingPlayerId.Value.Value].AssistsThisGame++;
                }
            }

            // Built after the score update, so a goal's home and away scores include this goal;
            // for example, the first home goal reads home 1, away 0.
            return new AggregatedGoal(
                this.HomeTeam,
                this.AwayTeam,
                team.TeamAdvantage,
                goalAction,
                plays.FirstOrDefault(x => x.ActionId == goalAction.Id),
                goalTypeInfo);
        }

        /// <summary>
        /// Penalty shot goals raise the team score and the shooter's goal count but add no assists
        /// and no entry to Goals, though later goal snapshots include the score.
        /// </summary>
        private void HandlePenaltyShotAction(PenaltyShotAction goalAction)
        {
            if (!goalAction.IsGoalConfirmed)
            {
                return;
            }

            var team = this.teams[goalAction.TeamId];

            if (team == null)
                return;

            var score = goalAction.TeamId == TeamId.TeamOne
                ? goalAction.ScoreDelta.TeamOneScore
                : goalAction.ScoreDelta.TeamTwoScore;
            team.Score += score;
            
            if (goalAction.PlayerId.HasValue)
            {
                if (team.Players.ContainsKey(goalAction.PlayerId.Value))
                {
                    team.Players[goalAction.PlayerId.Value].GoalsThisGame += score;
                }
            }
        }

        /// <summary>
        /// Only PlayerIn is used: it becomes the current goalie recorded on later goals, with no
        /// check that this player is a goalie.
        /// </summary>
        private void HandleSubstitutionAction(SubstitutionAction substitutionAction)
        {
            var team = this.teams[substitutionAction.TeamId];

            if (team == null)
                return;

            team.CurrentGoaliePlayerId = substitutionAction.PlayerIn;
        }

        /// <summary>
        /// Shared by the constructor and StartRebootstrapping so both begin from the same empty
        /// state.
        /// </summary>
        private void Initialize()
        {
            this.actions = new KeyedList<Guid, IGameAction>();
            this.teams = new Dictionary<TeamId, Team>();
            this.Goals = new AggregatedGoal[0];
        }
    }
}

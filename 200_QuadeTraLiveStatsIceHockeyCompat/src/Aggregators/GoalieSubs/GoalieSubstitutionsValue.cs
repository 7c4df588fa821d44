/*
 * Holds one fixture's goalie substitution state and turns it into an ordered list on request.
 * Setters fill dictionaries of periods, teams, goalie rosters, starting goalies and substitution
 * actions. GetGoalieSubstitutions then adds a synthetic starting entry per team at the first
 * period and maps every entry to an AggregatedGoalieSubstitution using those dictionaries.
 * Initialize clears all state, both on construction and when rebootstrapping starts, so a replay
 * rebuilds from empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.IceHockey.Domain.Shared;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.GoalieSubs
{
    public class GoalieSubstitutionsValue : AggregatedValueBase
    {
        /// <summary>
        /// Used as the game clock of the starting entries; it stays TimeSpan.Zero until a ruleset
        /// is set.
        /// </summary>
        private TimeSpan firstPeriodLength;

        /// <summary>
        /// Keyed by period id; the sequence number inside each entry reflects arrival order,
        /// starting at 1.
        /// </summary>
        private Dictionary<Guid, Period> periods;

        private Dictionary<TeamId, Team> teams;
        private Dictionary<TeamId, Dictionary<Guid, Goalie>> goalies;
        private Dictionary<TeamId, Guid> startingGoalies;
        private Dictionary<Guid, GoalieSubItem> goalieSubstitutions;

        public GoalieSubstitutionsValue(string fixtureId)
        {
            FixtureId = fixtureId;
            Initialize();
        }
        
        /// <summary>
        /// Both properties rely on one stored team being Away and one Home; FirstOrDefault returns
        /// null when no team matches.
        /// </summary>
        private Team AwayTeam => teams.Values.FirstOrDefault(x => x.TeamAdvantage == TeamAdvantage.Away);
        private Team HomeTeam => teams.Values.FirstOrDefault(x => x.TeamAdvantage == TeamAdvantage.Home);

        private void Initialize()
        {
            periods = new Dictionary<Guid, Period>();
            teams = new Dictionary<TeamId, Team>();
            goalies = new Dictionary<TeamId, Dictionary<Guid, Goalie>>();
            startingGoalies = new Dictionary<TeamId, Guid>();
            goalieSubstitutions = new Dictionary<Guid, GoalieSubItem>();
        }
        
        public void AddOrUpdateSubstitution(Guid actionId, SubstitutionAction action)
        {
            // Keyed by action id, so a repeated id replaces the earlier entry; PeriodId.Value
            // requires the action to carry a period.
            goalieSubstitutions[actionId] = new GoalieSubItem
            {
                Id = action.Id,
                TeamId = action.TeamId,
                PlayerInId = action.PlayerIn,
                PeriodId = action.PeriodId.Value,
                GameClock = action.GameClock,
                GameClockElapsed = action.GameClockElapsed,
                ActionOrderNumber = action.OrderNumber
            };
        }

        public void RemoveSubstitution(Guid actionId)
        {
            goalieSubstitutions.Remove(actionId);
        }

        public void AddPeriod(Guid periodId)
        {
            var period = new Period
            {
                Id = periodId,
                SequenceNumber = periods.Count + 1
            };

            periods.Add(periodId, period);
        }

        public void SetFirstPeriodLength(TimeSpan length)
        {
            firstPeriodLength = length;
        }

        public void UpdateTeamDetails(TeamDetails details)
        {
            var team = new Team
            {
                TeamAdvantage = details.TeamAdvantage,
                TeamId = details.TeamId,
                ShortCode = details.ShortCode
            };
            teams[team.TeamId] = team;
        }

        public void UpdateTeamGoalies(TeamId teamId, IEnumerable<Player> players)
        {
            var goals = players
                .Where(x => x.Position == PlayerPosition.Goalie)
                .ToDictionary(x => x.Id, x => new Goalie
                {
                    Id = x.Id,
                    FirstName = x.FirstName,
                    LastName = x.LastName,
                    JerseyNumber = x.JerseyNumber
                });
            goalies[teamId] = goals;
        }

        public void SetStartingLineup(TeamId teamId, IEnumerable<Guid> lineup)
        {
            // Takes the first lineup entry found in the team's goalie roster. This needs
            // UpdateTeamGoalies to have run for the team, and First throws when the lineup has no
            // goalie.
            var starterId = lineup.First(x => goalies[teamId].ContainsKey(x));
            startingGoalies[teamId] = starterId;
        }

        public override void StartRebootstrapping()
        {
            base.StartRebootstrapping();
            // State is cleared after the base call, so events replayed afterwards start from empty
            // dictionaries.
            Initialize();
        }

        public IReadOnlyList<AggregatedGoalieSubstitution> GetGoalieSubstitutions()
        {
            // Both teams and both starters must be known; until then the result is an empty array.
            if (teams.Count != 2 || startingGoalies.Count != 2)
            {
                return new AggregatedGoalieSubstitution[0];
            }

            var startingAwaySub = CreateStarterSub(AwayTeam.TeamId);
            var startingHomeSub = CreateStarterSub(HomeTeam.TeamId);

            // Starter entries have ActionOrderNumber 0 and sort ahead of actions with higher
            // numbers; OrderBy is stable, so away precedes home among equal numbers. Null
            // starters, which come from a missing first period, are dropped before ordering.
            return new[] { startingAwaySub, startingHomeSub }
                .Concat(goalieSubstitutions.Values)
                .Where(x => x != null)
                .OrderBy(x => x.ActionOrderNumber)
                .Select(GetGoalieSubstitution)
                .ToArray();
        }

        private AggregatedGoalieSubstitution GetGoalieSubstitution(GoalieSubItem item)
        {
            var period = periods[item.PeriodId];
            var team = teams[item.TeamId];
            // A null PlayerInId gives a null goalie, so the player fields come out null while team
            // and period are still filled.
            var goalie = item.PlayerInId == null ? null : goalies[item.TeamId][item.PlayerInId.Value];
            return new AggregatedGoalieSubstitution(
                item.Id,
                team.TeamId,
                team.TeamAdvantage,
                team.ShortCode,
                goalie?.JerseyNumber,
                goalie?.FirstName,
                goalie?.LastName,
                goalie?.Id,
                period.Id,
                period.SequenceNumber,
                item.GameClock,
                item.GameClockElapsed);
        }
        
        private GoalieSubItem CreateStarterSub(TeamId teamId)
        {
            // The first period is the one added first; without it no starter entry is made.
            var firstPeriod = periods.Values.FirstOrDefault(x => x.SequenceNumber == 1);
            var startingGoalieId = startingGoalies[teamId];
            if (firstPeriod == null)
            {
                return null;
            }
            
            return new GoalieSubItem
            {
                Id = Guid.Empty,
                TeamId = teamId,
                PlayerInId = startingGoalieId,
                PeriodId = firstPeriod.Id,
                GameClock = firstPeriodLength,
                GameClockElapsed = TimeSpan.Zero,
                ActionOrderNumber = 0
            };
        }
        
        private class Period
        {
            public Guid Id { get; set; }
            public int SequenceNumber { get; set; }
        }

        private class Team
        {
            public TeamAdvantage TeamAdvantage { get; set; }
            public TeamId TeamId { get; set; }
            public string ShortCode { get; set; }
        }
        
        private class Goalie
        {
            public Guid Id { get; set; }
            public string JerseyNumber { get; set; }
            public string FirstName { get; set; }
            public string LastName { get; set; }
        }

        private class GoalieSubItem : IIdentifiable<Guid>
        {
            public Guid Id { get; set; }
            public TeamId TeamId { get; set; }
            
            public Guid? PlayerInId { get; set; }
            public Guid PeriodId { get; set; }
            
            public TimeSpan GameClock { get; set; }
            public TimeSpan GameClockElapsed { get; set; }
            public int ActionOrderNumber { get; set; }
        }
    }
}

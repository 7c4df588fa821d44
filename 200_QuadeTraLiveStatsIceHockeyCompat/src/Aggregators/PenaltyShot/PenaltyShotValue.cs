/*
 * Stores, for one fixture, the latest team details, rosters and penalty shots, and turns them into
 * AggregatedPenaltyShot results on request. Shots keep only ids for the shooter and goalie; names,
 * jersey numbers and goal counts are looked up from the rosters at read time, so a roster update
 * changes how earlier shots read. Team details and rosters are replaced wholesale on each update,
 * and StartRebootstrapping clears all three stores.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Extensions;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.BoxScore;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.GoaliesOnIce;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.GoalTypes.Models;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.PenaltyShot
{
    public class PenaltyShotValue : AggregatedValueBase
    {
        private Dictionary<TeamId, TeamInfo> teams;
        /// <summary>
        /// Roster per team keyed by player id; the goalie of a shot is looked up in the opposing
        /// team's entry.
        /// </summary>
        private Dictionary<TeamId, Dictionary<Guid, PlayerInfo>> teamPlayers;
        private Dictionary<Guid, PenaltyShotInfo> penaltyShots;

        public PenaltyShotValue(string fixtureId)
        {
            FixtureId = fixtureId;
            Initialize();
        }

        public void UpdateTeamDetails(Domain.Shared.TeamDetails details)
        {
            // Overwrites any earlier details for the same team.
            teams[details.TeamId] = new TeamInfo
            {
                TeamId = details.TeamId,
                ShortCode = details.ShortCode,
                TeamAdvantage = details.TeamAdvantage
            };
        }

        public void UpdateTeamPlayers(TeamId teamId, IEnumerable<Domain.Shared.Player> newPlayers, BoxScore boxScore)
        {
            // A roster for a team the box score does not hold yet (no team details) is ignored,
            // as the box score ignores it.
            if (!boxScore.Teams.ContainsKey(teamId))
                return;

            // Builds a fresh dictionary that replaces the team's whole roster. Duplicate player
            // ids make ToDictionary throw, and each player must already be in the box score for
            // this team or the indexer throws.
            var players = newPlayers.ToDictionary(x => x.Id, x => new PlayerInfo
            {
                Id = x.Id,
                JerseyNumber = x.JerseyNumber,
                FirstName = x.FirstName,
                LastName = x.LastName,
                Goals = boxScore.Teams[teamId].Players[x.Id].Goals,
                SeasonGoals = x.SeasonStatistics?.Goals ?? 0,
                Assists = boxScore.Teams[teamId].Players[x.Id].SeasonStatistics.Goals,
                SeasonAssists = x.SeasonStatistics?.Assists ?? 0
            });
            teamPlayers[teamId] = players;
        }

        public void AddOrUpdatePenaltyShot(PenaltyShotAction penaltyShot, GoaliesOnIce goaliesOnIce, GoalTypeInfo goalTypeInfo)
        {
            var opposingTeamId = penaltyShot.TeamId.GetOppositeTeam();

            // The goalie comes from the opposing team's slot. It is null when no goalie is on
            // ice or that team has no entry yet (no starting lineup and no substitution).
            Guid? goalieId = goaliesOnIce.Goalies.GetValueOrDefault(opposingTeamId);

            // Keyed by action id, so an update to the same action replaces the earlier entry
            // instead of adding a second one.
            penaltyShots[penaltyShot.Id] = new PenaltyShotInfo()
            {
                Id = penaltyShot.Id,
                GameClock = penaltyShot.GameClock,
                GameClockElapsed = penaltyShot.GameClockElapsed,
                TeamId = penaltyShot.TeamId,
                ShootingPlayerId = penaltyShot.PlayerId,
                GoalieId = goalieId,
                PeriodSequenceNumber = penaltyShot.PeriodSequenceNumber,
                Outcome = penaltyShot.Outcome,
                ActionOrderNumber = penaltyShot.OrderNumber,
                GoalTypeInfo = goalTypeInfo
            };
        }

        /// <summary>
        /// Dictionary.Remove returns false for an unknown id, so deleting a shot that was never
        /// stored does nothing.
        /// </summary>
        public void DeleteAction(Guid penaltyShotId) => penaltyShots.Remove(penaltyShotId);

        public IReadOnlyList<AggregatedPenaltyShot> GetPenaltyShots()
        {
            // Sorts by action order, e.g. stored shots with orders 7 and 3 come back as 3 then 7,
            // and builds new result objects on every call.
            return penaltyShots.Values
                .OrderBy(x => x.ActionOrderNumber)
                .Select(CreatePenaltyShot).ToArray();
        }

        private AggregatedPenaltyShot CreatePenaltyShot(PenaltyShotInfo penaltyShotInfo)
        {
            // The shooting team's details must have arrived before any read, or this lookup throws
            // KeyNotFoundException.
            var team = teams[penaltyShotInfo.TeamId];
            
            // A shooter id needs that player in the shooting team's roster; a null id yields null
            // names and 0 goals.
            var shootingPlayer = penaltyShotInfo.ShootingPlayerId == null 
                ? null 
                : teamPlayers[penaltyShotInfo.TeamId][penaltyShotInfo.ShootingPlayerId.Value];

            var goalie = penaltyShotInfo.GoalieId == null
                ? null
                : teamPlayers[penaltyShotInfo.TeamId.GetOppositeTeam()][penaltyShotInfo.GoalieId.Value];

            return new AggregatedPenaltyShot(
                penaltyShotInfo.Id,
                team.TeamId,
                team.TeamAdvantage,
                team.ShortCode,
                shootingPlayer?.Id,
                shootingPlayer?.JerseyNumber,
                shootingPlayer?.FirstName,
                shootingPlayer?.LastName,
                goalie?.Id,
                goalie?.JerseyNumber,
                goalie?.FirstName,
                goalie?.LastName,
                penaltyShotInfo.PeriodSequenceNumber,
                penaltyShotInfo.GameClock,
                penaltyShotInfo.GameClockElapsed,
                penaltyShotInfo.Outcome,
                penaltyShotInfo.ActionOrderNumber,
                penaltyShotInfo.GoalTypeInfo,
                shootingPlayer?.Goals ?? 0,
                shootingPlayer?.SeasonGoals ?? 0);
        }

        private void Initialize()
        {
            penaltyShots = new Dictionary<Guid, PenaltyShotInfo>();            
            teams = new Dictionary<TeamId, TeamInfo>();
            teamPlayers = new Dictionary<TeamId, Dictionary<Guid, PlayerInfo>>();
        }
        
        /// <summary>
        /// Empties all stores after the base call so rebuilt data does not mix with what was held
        /// before.
        /// </summary>
        public override void StartRebootstrapping()
        {
            base.StartRebootstrapping();
            Initialize();
        }

        /// <summary>
        /// Raw shot data without names, resolved later by CreatePenaltyShot.
        /// </summary>
        private class PenaltyShotInfo
        {
            public Guid Id { get; set; }
            public TeamId TeamId { get; set; }
            public Guid? ShootingPlayerId { get; set; }
            public Guid? GoalieId { get; set; }
            public int PeriodSequenceNumber { get; set; }
            public TimeSpan GameClock { get; set; }
            public TimeSpan GameClockElapsed { get; set; }
            public PenaltyShotOutcome? Outcome { get; set; }
            public int ActionOrderNumber { get; set; }
            public GoalTypeInfo GoalTypeInfo { get; set; }
        }
        
        private class TeamInfo
        {
            public TeamAdvantage TeamAdvantage { get; set; }
            public TeamId TeamId { get; set; }
            public string ShortCode { get; set; }
        }

        private class PlayerInfo
        {
            public Guid Id { get; set; }
            public string JerseyNumber { get; set; }
            public string FirstName { get; set; }
            public string LastName { get; set; }
            public int Goals { get; set; }
            public int SeasonGoals { get; set; }
            /// <summary>
            /// Computed sum, e.g. 1 game goal and 9 season goals gives 10.
            /// </summary>
            public int TotalGoals => Goals + SeasonGoals;
            public int Assists { get; set; }
            public int SeasonAssists { get; set; }
            public int TotalAssists { get; set; }
        }
    }
}

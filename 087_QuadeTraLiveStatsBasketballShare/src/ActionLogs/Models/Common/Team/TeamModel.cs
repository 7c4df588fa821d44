/*
 * In-memory container for one team: its ids, scoreboard, players, staff members and a link to the
 * opposing team. It has no data contract of its own.
 */
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Utils;
using System.Collections.Generic;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Team
{
    public sealed class TeamModel
    {
        /// <summary>
        /// Two identifiers are held: Id is the TeamIdDto shared with the scoreboard, and TeamId is
        /// an aggregation Id that can be reassigned.
        /// </summary>
        public TeamIdDto Id { get; }
        public Id TeamId { get; set; }
        public TeamScoreboardModel Scoreboard { get; }
        public List<PlayerModel> Players { get; }
        public List<TeamMemberModel> Members { get; }
        /// <summary>
        /// Null until assigned after construction, since the constructor cannot link two teams to
        /// each other.
        /// </summary>
        public TeamModel? Opponent { get; set; }

        public TeamModel(TeamIdDto id)
        {
            Id = id;
            // The scoreboard takes the same TeamIdDto as the team, so the two always start out
            // matched.
            Scoreboard = new TeamScoreboardModel { Id = id };
            Players = new List<PlayerModel>();
            Members = new List<TeamMemberModel>();
        }

        /// <summary>
        /// Sorts the Players list in place with PlayerShirtNumberComparer. List.Sort is not stable,
        /// so players that compare equal may change order.
        /// </summary>
        public void SortPlayers()
        {
            Players.Sort(new PlayerShirtNumberComparer());
        }
    }
}

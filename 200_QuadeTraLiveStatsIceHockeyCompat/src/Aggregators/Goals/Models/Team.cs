/*
 * Holds a team's roster, keyed by player id, plus its running score and the goalie currently in
 * net, all of which the goal replay changes. The player map is created empty with each new team.
 */
namespace QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.Goals.Models
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

    public class Team
    {
        public Team()
        {
            this.Players = new Dictionary<Guid, Player>();
        }

        public TeamAdvantage TeamAdvantage { get; set; }

        public TeamId TeamId { get; set; }

        public Dictionary<Guid, Player> Players { get; set; }

        public Guid? CurrentGoaliePlayerId { get; set; }

        public int Score { get; set; }

        public string Name { get; set; }

        public string ShortCode { get; set; }

        /// <summary>
        /// Returns the current goalie to the first player who is both a goalie and marked as
        /// starting, or null if none is, so substitutions are replayed from the start of the game.
        /// </summary>
        public void ResetStats()
        {
            this.Score = 0;
            this.CurrentGoaliePlayerId = this.Players.Values.FirstOrDefault(x => x.StartingPlayer && x.Position == PlayerPosition.Goalie)?.Id;
            foreach (var player in this.Players.Values)
            {
                player.ResetStats();
            }
        }
    }
}

/*
 * One side of a fixture for starting-lineup purposes. Equality compares only TeamAdvantage and
 * TeamId, so two teams with different lineups still compare equal.
 */
namespace QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.StartingLineup.Models
{
    using System.Collections.Generic;
    using QuadeTra.LiveStats.Core;
    using Domain.Shared;
    using Domain.Shared.Enums;

    public class Team : Equatable
    {
        public Team()
        {
            // Starts empty so StartingLineupValue.SetLineup can append without a null check.
            Lineup = new List<Player>();
        }

        public TeamAdvantage TeamAdvantage { get; set; }

        public TeamId TeamId { get; set; }

        public List<Player> Lineup { get; set; }

        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return this.TeamAdvantage;
            yield return this.TeamId;
        }
    }
}

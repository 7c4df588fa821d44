/*
 * Holds the number of players each team has on ice, as an immutable value compared by its two
 * counts.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.PowerPlay.Models
{
    public class Participation : Equatable
    {
        public Participation(int teamOnePlayersOnIce, int teamTwoPlayersOnIce)
        {
            TeamOnePlayersOnIce = teamOnePlayersOnIce;
            TeamTwoPlayersOnIce = teamTwoPlayersOnIce;
        }

        /// <summary>
        /// Makes a copy with the same counts, which compares equal to the source: new
        /// Participation(new Participation(5, 4)) equals new Participation(5, 4).
        /// </summary>
        public Participation(Participation participation)
            : this(participation.TeamOnePlayersOnIce, participation.TeamTwoPlayersOnIce)
        {          
        }

        public int TeamOnePlayersOnIce { get; }

        public int TeamTwoPlayersOnIce { get; }

        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return TeamOnePlayersOnIce;
            yield return TeamTwoPlayersOnIce;
        }
    }
}

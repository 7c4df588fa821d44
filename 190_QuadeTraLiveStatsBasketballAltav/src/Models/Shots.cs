/*
 * Groups the shot sequences of both teams, stored by reference as given, with no copying or null
 * checks.
 */
using System.Collections.Generic;

namespace QuadeTra.LiveStats.Basketball.Altavel.ScoreAggregator.Models
{
    public class Shots
    {
        public IEnumerable<ShotInfo> Team1Shots { get; set; }

        public IEnumerable<ShotInfo> Team2Shots { get; set; }

        public Shots(IEnumerable<ShotInfo> team1Shots, IEnumerable<ShotInfo> team2Shots)
        {
            this.Team1Shots = team1Shots;
            this.Team2Shots = team2Shots;
        }
    }
}

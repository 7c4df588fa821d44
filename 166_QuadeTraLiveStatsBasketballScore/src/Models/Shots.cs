/*
 * Carries exported shot data: Shots pairs one sequence of ShotInfo per team, and each ShotInfo
 * holds the team, court location, points, made flag and an optional player.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.ScoreAggregator.Models
{
    /// <summary>
    /// Structure for grouping all shots info within a fixture
    /// </summary>
    public class Shots
    {
        public IEnumerable<ShotInfo> Team1Shots { get; set; }
        public IEnumerable<ShotInfo> Team2Shots { get; set; }

        public Shots(IEnumerable<ShotInfo> team1Shots, IEnumerable<ShotInfo> team2Shots)
        {
            Team1Shots = team1Shots;
            Team2Shots = team2Shots;
        }
    }

    public class ShotInfo
    {
        public TeamIdDto TeamId { get; set; }
        public CourtLocationInfoDto Location { get; set; }
        /// <summary>
        /// Points and IsMade are set independently here, while Shot.ToShotInfo derives IsMade from
        /// Points &gt; 0.
        /// </summary>
        public int Points { get; set; }
        public bool IsMade { get; set; }
        public long? PlayerId { get; set; }

        /// <summary>
        /// This overload leaves PlayerId null.
        /// </summary>
        public ShotInfo(TeamIdDto teamId, bool isMade, int points, CourtLocationInfoDto location)
        {
            TeamId = teamId;
            IsMade = isMade;
            Points = points;
            Location = location;
        }

        public ShotInfo(TeamIdDto teamId, bool isMade, int points, CourtLocationInfoDto location, long? playerId)
        {
            TeamId = teamId;
            IsMade = isMade;
            Points = points;
            Location = location;
            PlayerId = playerId;
        }
    }
}

/*
 * Describes a shot for output: team, court location, points, whether it was made and an optional
 * player id. All properties stay settable after construction.
 */
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.ScoreAggregator.Models
{
    public class ShotInfo
    {
        public TeamIdDto TeamId { get; set; }

        public CourtLocationInfoDto Location { get; set; }

        public int Points { get; set; }

        /// <summary>
        /// When built by Shot.ToShotInfo, this is true exactly when Points is above zero.
        /// </summary>
        public bool IsMade { get; set; }

        public int? PlayerId { get; set; }

        /// <summary>
        /// Leaves PlayerId null; use the overload below to set it.
        /// </summary>
        public ShotInfo(TeamIdDto teamId, bool isMade, int points, CourtLocationInfoDto location)
        {
            this.TeamId = teamId;
            this.IsMade = isMade;
            this.Points = points;
            this.Location = location;
        }

        public ShotInfo(TeamIdDto teamId, bool isMade, int points, CourtLocationInfoDto location, int? playerId)
        {
            this.TeamId = teamId;
            this.IsMade = isMade;
            this.Points = points;
            this.Location = location;
            this.PlayerId = playerId;
        }
    }
}

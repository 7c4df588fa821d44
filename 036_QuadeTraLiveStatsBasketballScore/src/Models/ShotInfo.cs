/*
 * Snapshot of one shot for callers: team, court location, points scored, made flag and an optional
 * player id. All properties are settable after construction.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using ActionPosition = QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.ActionPositionModel;

namespace QuadeTra.LiveStats.Basketball.ScoreCalculation.Models
{
    public class ShotInfo
    {
        public TeamIdDto TeamId { get; set; }
        public ActionPosition Location { get; set; }
        public int Points { get; set; }
        public bool IsMade { get; set; }
        public long? PlayerId { get; set; }

        /// <summary>
        /// This overload leaves PlayerId null.
        /// </summary>
        public ShotInfo(TeamIdDto teamId, bool isMade, int points, ActionPosition location)
        {
            TeamId = teamId;
            IsMade = isMade;
            Points = points;
            Location = location;
        }

        public ShotInfo(TeamIdDto teamId, bool isMade, int points, ActionPosition location, long? playerId)
        {
            TeamId = teamId;
            IsMade = isMade;
            Points = points;
            Location = location;
            PlayerId = playerId;
        }
    }
}

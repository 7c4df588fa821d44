/*
 * A translated scoring action carrying team, optional player, court location and the points it is
 * worth if made. Points gives 0 for a miss, so code that sums Points counts only made shots. Apply
 * adds those points to a running Score, and ToShotInfo exports the shot for callers.
 */
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.ScoreCalculation.Models;
using ActionPosition = QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.ActionPositionModel;

namespace QuadeTra.LiveStats.Basketball.ScoreCalculation
{
    internal class Shot : GameAction
    {
        private readonly ActionPosition _location;
        public TeamIdDto TeamId { get; }
        public long? PlayerId { get; }

        public int Points
        {
            get
            {
                // A miss is worth nothing, whatever PointsIfMade holds.
                if (!Succeeded)
                {
                    return 0;
                }
                return PointsIfMade;
            }
        }
        public bool Succeeded { get; }
        public int PointsIfMade { get; }
        public Period Period => Time.PeriodTime.Period;

        public Shot(int id, SharedAggregators.ActionLogs.Models.Common.Time.InGameTimeModel time, TeamIdDto teamId, int points,
            GameRulesInfoDto gameRules, bool succeeded, ActionPosition location, long? playerId) : base(id, time, gameRules)
        {
            TeamId = teamId;
            Succeeded = succeeded;
            PointsIfMade = points;
            SetTime(time, gameRules);
            _location = location;
            PlayerId = playerId;
        }

        public void Apply(Score score)
        {
            // Any team other than Team1, including Unspecified, is added to Team2.
            if (TeamId == TeamIdDto.Team1)
            {
                score.Team1Score += Points;
            }
            else
            {
                score.Team2Score += Points;
            }
        }

        public ShotInfo ToShotInfo()
        {
            // IsMade is taken from Points > 0, so a made shot worth 0 points is reported as
            // missed.
            return new ShotInfo(TeamId, Points > 0, Points, _location, PlayerId);
        }
    }
}

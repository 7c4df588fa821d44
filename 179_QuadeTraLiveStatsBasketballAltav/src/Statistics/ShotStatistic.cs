/*
 * Base for FieldGoalStatistic and FreeThrowStatistic. It holds whether the shot was made and the
 * three context flags. Those flags decide which extra shot buckets an attempt is filed under when
 * the subclass applies it.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Altavel.BoxScore.Statistics
{
    internal abstract class ShotStatistic : BoxScoreStatistic
    {
        public bool IsMade { get; set; }
        public bool IsSecondChancePoints { get; set; }
        public bool IsPointFromTurnover { get; set; }
        public bool IsFastBreak { get; set; }

        protected ShotStatistic(int gameActionId, TeamIdDto teamId, int? playerId, GameTime time, bool isMade, bool secondChance, bool fromTurnover, bool isFastBreak)
            : base(gameActionId, teamId, time)
        {
            IsMade = isMade;
            PlayerId = playerId;
            IsSecondChancePoints = secondChance;
            IsPointFromTurnover = fromTurnover;
            IsFastBreak = isFastBreak;
        }
    }
}

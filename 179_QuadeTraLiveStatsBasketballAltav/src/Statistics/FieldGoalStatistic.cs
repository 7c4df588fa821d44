/*
 * Records a two- or three-point field goal attempt with its context flags. Apply goes through
 * every entry FindEntries returns for the team and player and always records the attempt in
 * FieldGoals. Points are added only on a make, and the attempt is also filed under each bucket
 * whose flag is set: two- or three-point, in the paint, fast break, from turnover or second
 * chance. A dunk also raises DunksCount.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Altavel.BoxScore.Statistics
{
    internal class FieldGoalStatistic : ShotStatistic
    {
        /// <summary>
        /// Derived, so each field goal counts as exactly one of two or three points.
        /// </summary>
        public bool IsTwoPoints => !IsThreePoints;

        public bool IsThreePoints { get; set; }
        public bool IsPointsInThePaint { get; set; }
        public bool IsDunk { get; set; }

        public FieldGoalStatistic(int gameActionId,
            TeamIdDto teamId,
            GameTime time,
            bool isThreePoints,
            bool isMade,
            bool pointsInThePaint,
            bool secondChance,
            bool fastBreak,
            bool fromTurnover,
            int? playerId = null,
            bool isDunk = false)
            : base(gameActionId, teamId, playerId, time, isMade, secondChance, fromTurnover, fastBreak)
        {
            IsThreePoints = isThreePoints;
            IsPointsInThePaint = pointsInThePaint;
            IsSecondChancePoints = secondChance;
            IsFastBreak = fastBreak;
            IsPointFromTurnover = fromTurnover;
            PlayerId = playerId;
            IsDunk = isDunk;
        }

        public override void Apply(Model.BoxScore boxScore)
        {
            foreach (var entry in boxScore.FindEntries(TeamId, PlayerId))
            {
                // A made three-pointer adds 3 to Points and records a made attempt worth 3 in
                // FieldGoals and ThreePointShots. A missed two records a missed attempt worth 2 in
                // FieldGoals and TwoPointShots only, with no change to Points.
                var points = IsThreePoints ? 3 : 2;

                entry.FieldGoals.AddAttempt(IsMade, points);

                if (IsMade) entry.Points += points;
                if (IsTwoPoints) entry.TwoPointShots.AddAttempt(IsMade, points);
                if (IsThreePoints) entry.ThreePointShots.AddAttempt(IsMade, points);
                if (IsPointsInThePaint) entry.InThePaintShots.AddAttempt(IsMade, points);
                if (IsFastBreak) entry.FastBreakShots.AddAttempt(IsMade, points);
                if (IsPointFromTurnover) entry.TurnoverShots.AddAttempt(IsMade, points);
                if (IsSecondChancePoints) entry.SecondChanceShots.AddAttempt(IsMade, points);
                if (IsDunk) entry.DunksCount++;
            }
            
        }
    }
}

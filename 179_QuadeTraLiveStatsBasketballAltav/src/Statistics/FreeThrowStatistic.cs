/*
 * Records one free throw. Apply adds a one-point attempt to FreeThrows on every entry FindEntries
 * returns and adds 1 to Points on a make. The same attempt is also filed under the second-chance,
 * turnover and fast-break buckets whose flags are set. FieldGoals is never touched.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Core.Extensions;

namespace QuadeTra.LiveStats.Basketball.Altavel.BoxScore.Statistics
{
    internal class FreeThrowStatistic : ShotStatistic
    {
        public FreeThrowStatistic(int gameActionId,
            TeamIdDto teamId,
            int playerId,
            GameTime time,
            bool isMade,
            bool secondChance,
            bool fromTurnover,
            bool isFastBreak)
            : base(gameActionId, teamId, playerId, time, isMade, secondChance, fromTurnover, isFastBreak)
        {
            PlayerId = playerId;
            IsSecondChancePoints = secondChance;
            IsPointFromTurnover = fromTurnover;
            IsFastBreak = isFastBreak;
        }

        public override void Apply(Model.BoxScore boxScore)
        {
            boxScore.FindEntries(TeamId, PlayerId).ForEach(e =>
            {
                // Every free throw is worth 1, so a made one adds 1 to FreeThrows and to Points,
                // while a miss only raises the attempt count.
                e.FreeThrows.AddAttempt(IsMade, 1);

                if (IsMade)
                    e.Points += 1;

                if (IsSecondChancePoints)
                    e.SecondChanceShots.AddAttempt(IsMade, 1);

                if (IsPointFromTurnover)
                    e.TurnoverShots.AddAttempt(IsMade, 1);

                if (IsFastBreak)
                    e.FastBreakShots.AddAttempt(IsMade, 1);
            });
        }
    }
}

/*
 * Base for box score entries such as the team entry. Shot counters are created once in the
 * constructor and filled through their own methods. Plain counts are set by code in this assembly
 * through internal setters. Totals such as rebounds, plus-minus and points by shot type are
 * computed on every read, so they always match their source counts.
 */
using System;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;

namespace QuadeTra.LiveStats.Basketball.BoxScore.Model
{
    public abstract class Entry
    {
        public int Points { get; internal set; }
        public PointsCounter FreeThrows { get; }
        public PointsCounter FreeThrowsAfterOffensiveTechnicalFouls { get; }
        public PointsCounter FieldGoals { get; }
        public PointsCounter ThreePointShots { get; }
        public PointsCounter TwoPointShots { get; }
        public PointsCounter InThePaintShots { get; }
        /// <summary>
        /// Points in the paint, and likewise second-chance, fast-break and turnover points below,
        /// are the made points of the matching counter, not separate counts.
        /// </summary>
        public int PointsInThePaint => InThePaintShots.MadePointsCount;
        public PointsCounter FastBreakShots { get; }
        public PointsCounter SecondChanceShots { get; }
        public PointsCounter TurnoverShots { get; }
        public PointsCounter FastBreakShotsFromTurnovers { get; }
        public int SecondChancePoints => SecondChanceShots.MadePointsCount;
        public int FastBreakPoints => FastBreakShots.MadePointsCount;
        public int PointsFromTurnover => TurnoverShots.MadePointsCount;
        public int FastBreakPointsFromTurnovers => FastBreakShotsFromTurnovers.MadePointsCount;
        public int DunksCount { get; internal set; }
        public int BlocksCount { get; internal set; }
        public int BlocksReceivedCount { get; internal set; }
        public int AssistsCount { get; internal set; }
        public int OffensiveReboundsCount { get; internal set; }
        public int DefensiveReboundsCount { get; internal set; }
        public int ReboundsCount => OffensiveReboundsCount + DefensiveReboundsCount;
        public int TotalFoulsCount { get; internal set; }
        public int OffensiveFoulsCount { get; internal set; }
        public int TechnicalFoulsCount { get; internal set; }
        public int PersonalFoulsCount { get; internal set; }
        public int OtherFoulsCount { get; internal set; }
        public int FoulOnCount { get; internal set; }
        public int TurnoversCount { get; internal set; }
        public int StealsCount { get; internal set; }
        public double? Efficiency { get; internal set; }
        public double? OffensiveEfficiency { get; internal set; }
        public TimeSpan PlayingTime { get; internal set; }
        public int PlusMinus => Plus - Minus;
        public int Plus { get; internal set; }
        public int Minus { get; internal set; }

        /// <summary>
        /// Weights made threes by an extra half: 5 made field goals, 2 of them threes, on 10
        /// attempts give (5 + 0.5*2) / 10 * 100 = 60. With no attempts it returns 0 instead of
        /// dividing by zero.
        /// </summary>
        public double EffectiveFieldGoalPercentage
        {
            get
            {
                if (FieldGoals.AttemptedShotsCount > 0)
                {
                    return (FieldGoals.MadeShotsCount + 0.5 * ThreePointShots.MadeShotsCount) /
                        FieldGoals.AttemptedShotsCount * 100;
                }
                
                return 0;
            }
        }
        /// <summary>
        /// Divides points by fractional minutes, so 12 points in 24 minutes give 0.5. Zero or
        /// negative playing time returns 0 rather than dividing.
        /// </summary>
        public double PointsPerMinute
        {
            get
            {
                if (PlayingTime > TimeSpan.Zero)
                {
                    return Points / PlayingTime.TotalMinutes;
                }
                
                return 0;
            }
        }

        /// <summary>
        /// Every counter is created here, and the counter properties have no setter, so each entry
        /// keeps the same non-null counter instances for its whole lifetime.
        /// </summary>
        protected Entry()
        {
            FreeThrows = new PointsCounter();
            FieldGoals = new PointsCounter();
            ThreePointShots = new PointsCounter();
            TwoPointShots = new PointsCounter();
            InThePaintShots = new PointsCounter();
            FastBreakShots = new PointsCounter();
            SecondChanceShots = new PointsCounter();
            TurnoverShots = new PointsCounter();
            FastBreakShotsFromTurnovers = new PointsCounter();
            FreeThrowsAfterOffensiveTechnicalFouls = new PointsCounter();
        }
    }
}

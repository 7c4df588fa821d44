/*
 * Counters shared by team and player rows of a box score: points, shot counters by shot type and
 * situation, rebounds, fouls, turnovers, steals, playing time and efficiency values. The shot
 * counters are created once and changed in place. Situational points such as paint or fast-break
 * points are not stored separately; they are read from the made points of the matching counter.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.BoxScore.Model
{
    public abstract class Entry
    {
        public int Points { get; internal set; }

        public PointsCounter FreeThrows { get; }

        public PointsCounter FieldGoals { get; }

        public PointsCounter ThreePointShots { get; }

        public PointsCounter TwoPointShots { get; }

        public PointsCounter InThePaintShots { get; }

        public PointsCounter FastBreakShots { get; }

        public PointsCounter SecondChanceShots { get; }

        public PointsCounter TurnoverShots { get; }

        /// <summary>
        /// Derived from the counter, so removing a made attempt there also lowers these points; the
        /// same holds for the next three properties.
        /// </summary>
        public int PointsInThePaint => InThePaintShots.MadePointsCount;

        public int SecondChancePoints => SecondChanceShots.MadePointsCount;

        public int FastBreakPoints => FastBreakShots.MadePointsCount;

        public int PointsFromTurnover => TurnoverShots.MadePointsCount;

        public int DunksCount { get; internal set; }

        public int BlocksCount { get; internal set; }

        public int BlocksRecievedCount { get; internal set; }

        public int AssistsCount { get; internal set; }

        public int OffensiveReboundsCount { get; internal set; }

        public int DefensiveReboundsCount { get; internal set; }

        /// <summary>
        /// Never stored; always the sum of offensive and defensive rebounds.
        /// </summary>
        public int ReboundsCount => OffensiveReboundsCount + DefensiveReboundsCount;

        public int TotalFoulsCount { get; internal set; }

        public int OffensiveFoulsCount { get; internal set; }

        public int TechnicalFoulsCount { get; internal set; }

        public int PersonalFoulsCount { get; internal set; }

        public int OtherFoulsCount { get; internal set; }

        public int FoulOnCount { get; internal set; }

        public int TurnoversCount { get; internal set; }

        public int StealsCount { get; internal set; }

        /// <summary>
        /// Null when no efficiency could be calculated for this entry.
        /// </summary>
        public double? Efficiency { get; internal set; }

        public double? OffensiveEfficiency { get; internal set; }

        public TimeSpan PlayingTime { get; internal set; }

        public int PlusMinus { get; internal set; }

        public Entry()
        {
            // All eight counters are created here, so no counter property is ever null.
            FreeThrows = new PointsCounter();
            FieldGoals = new PointsCounter();
            ThreePointShots = new PointsCounter();
            TwoPointShots = new PointsCounter();
            InThePaintShots = new PointsCounter();
            FastBreakShots = new PointsCounter();
            SecondChanceShots = new PointsCounter();
            TurnoverShots = new PointsCounter();
        }

        /// <summary>
        /// Returns 0 when no time was played, which avoids dividing by zero; e.g. 12 points in 24
        /// minutes gives 0.5.
        /// </summary>
        public double CaclulatePointsPerMinnute()
        {
            if (PlayingTime <= TimeSpan.Zero)
            {
                return 0;
            }

            return Points / PlayingTime.TotalMinutes;
        }
    }
}

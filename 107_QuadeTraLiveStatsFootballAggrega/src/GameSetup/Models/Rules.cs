/*
 * Holds a competition's match rules: the number and length of halves, extra-time, penalty and
 * golden-goal switches, players on the field, the break, sin-bin and warm-up durations, the
 * efficiency formula text and the clock direction.
 */
using System;

namespace QuadeTra.LiveStats.Football.Aggregators.GameSetup.Models
{
    public class Rules
    {
        public int NumberOfHalves { get; set; }

        public TimeSpan HalfLength { get; set; }

        public TimeSpan ExtraTimeHalfLength { get; set; }

        public bool CanGameGoToExtraTime { get; set; }

        public bool CanUsePenaltyShootOuts { get; set; }

        public int NumberOfPlayersOnField { get; set; }

        public TimeSpan HalfTimeBreakLength { get; set; }

        public TimeSpan SinBinTime { get; set; }

        public TimeSpan WarmupTime { get; set; }

        public string EfficiencyFormula { get; set; }

        public bool IsClockRunningDownwards { get; set; }

        public bool IsGoldenGoalEnabled { get; set; }
    }
}

/*
 * Maps a match phase to a period number, a period label and the match-clock time at which the
 * phase ends, under the given rules. Regular periods keep their own number, extra-time periods are
 * numbered after the regular halves, and the shootout comes after all of them.
 */
using System;
using QuadeTra.LiveStats.Football.Aggregators;
using QuadeTra.LiveStats.Football.Aggregators.GameSetup.Models;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;
using Phase = QuadeTra.LiveStats.Football.Aggregators.Phase;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Soccer.Extensions
{
    public static class PhaseExtensions
    {
        public static int GetPeriodNumber(this Phase phase, Rules rules)
        {
            switch (phase.Type)
            {
                case PhaseType.Regular:
                    return phase.Number;

                case PhaseType.ExtraTime:
                    return phase.Number + rules.NumberOfHalves;

                case PhaseType.Shootout:
                    // With two halves the shootout is period 5 when extra time is allowed (2 * 2 +
                    // 1) and period 3 when it is not.
                    return (rules.NumberOfHalves * (rules.CanGameGoToExtraTime ? 2 : 1)) + 1;

                default:
                    throw new ArgumentOutOfRangeException(nameof(phase.Type), phase.Type, null);
            }
        }

        public static string GetPeriodNumberString(this Phase phase, Rules rules)
        {
            switch (phase.Type)
            {
                case PhaseType.Regular:
                    return phase.Number.ToString();

                case PhaseType.ExtraTime:
                    return (phase.Number + rules.NumberOfHalves).ToString();

                case PhaseType.Shootout:
                    // Unlike GetPeriodNumber, the shootout gets a text label here instead of a
                    // number.
                    return "SO";

                default:
                    throw new ArgumentOutOfRangeException(nameof(phase.Type), phase.Type, null);
            }
        }

        /// <summary>
        /// Returns the total elapsed clock at the phase's end; with 45-minute halves, regular phase
        /// 2 ends at 90:00, and with 15-minute extra halves, extra-time phase 1 ends at 105:00.
        /// </summary>
        public static TimeSpan GetPhaseEndTime(this Phase phase, Rules rules)
        {
            switch (phase.Type)
            {
                case PhaseType.Regular:
                    return rules.HalfLength.MultiplyBy(phase.Number);

                case PhaseType.ExtraTime:
                    return rules.HalfLength.MultiplyBy(rules.NumberOfHalves) +
                           rules.ExtraTimeHalfLength.MultiplyBy(phase.Number);

                // Shootout and any other type land here instead of throwing; with two halves this
                // gives 90 + 30 + 15 = 135 minutes.
                default:
                    return rules.HalfLength.MultiplyBy(rules.NumberOfHalves) +
                           rules.ExtraTimeHalfLength.MultiplyBy(rules.NumberOfHalves) + rules.ExtraTimeHalfLength;

            }
        }
    }
}

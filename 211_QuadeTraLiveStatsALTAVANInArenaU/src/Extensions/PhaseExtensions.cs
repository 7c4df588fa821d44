using System;
using QuadeTra.LiveStats.Football.Aggregators;
using QuadeTra.LiveStats.Football.Aggregators.GameSetup.Models;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;
using Phase = QuadeTra.LiveStats.Football.Aggregators.Phase;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Soccer.Extensions
{
    /// <summary>
    /// Period numbers and end times of match phases as the ALTAVAN feed counts them: extra-time
    /// periods continue after regulation, and the shootout takes the slot after the last possible period.
    /// </summary>
    internal static class PhaseExtensions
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
                    return (rules.NumberOfHalves * (rules.CanGameGoToExtraTime ? 2 : 1)) + 1;
                default:
                    throw new ArgumentOutOfRangeException(nameof(phase.Type), phase.Type, null);
            }
        }

        public static string GetPeriodNumberString(this Phase phase, Rules rules)
            => phase.Type == PhaseType.Shootout ? "SO" : phase.GetPeriodNumber(rules).ToString();

        /// <summary>
        /// Game clock at which the phase ends; phases after extra time end past every extra-time period.
        /// </summary>
        public static TimeSpan GetPhaseEndTime(this Phase phase, Rules rules)
        {
            var regulation = rules.HalfLength * rules.NumberOfHalves;
            switch (phase.Type)
            {
                case PhaseType.Regular:
                    return rules.HalfLength * phase.Number;
                case PhaseType.ExtraTime:
                    return regulation + rules.ExtraTimeHalfLength * phase.Number;
                default:
                    return regulation + rules.ExtraTimeHalfLength * (rules.NumberOfHalves + 1);
            }
        }
    }
}

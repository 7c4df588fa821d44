/*
 * Precomputes the elapsed game time at which each phase ends and looks it up by phase. Both
 * constructors lead into InitEndTimes. It walks the regular halves, then the optional extra-time
 * halves, then an optional shootout, adding each half's length to a running total.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Football.Aggregators.GameSetup.Models;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;

namespace QuadeTra.LiveStats.Football.Aggregators.GameSetup
{
    public sealed class PhaseEndTimesProvider
    {
        private Dictionary<Phase, TimeSpan> _phaseEndTimes;

        public PhaseEndTimesProvider(Rules rules) : this(
            numberOfHalves: rules.NumberOfHalves,
            halveLength: rules.HalfLength,
            canGoExtraTime: rules.CanGameGoToExtraTime,
            extraTimeHalfLength: rules.ExtraTimeHalfLength,
            canUsePenaltyShootout: rules.CanUsePenaltyShootOuts)
        {
        }

        public PhaseEndTimesProvider(
            int numberOfHalves,
            TimeSpan halveLength,
            bool canGoExtraTime,
            TimeSpan extraTimeHalfLength,
            bool canUsePenaltyShootout)
        {
            InitEndTimes(
                numberOfHalves: numberOfHalves,
                halveLength: halveLength,
                canGoExtraTime: canGoExtraTime,
                extraTimeHalfLength: extraTimeHalfLength,
                canUsePenaltyShootout: canUsePenaltyShootout);
        }

        private void InitEndTimes(
            int numberOfHalves,
            TimeSpan halveLength,
            bool canGoExtraTime,
            TimeSpan extraTimeHalfLength,
            bool canUsePenaltyShootout)
        {
            _phaseEndTimes = new Dictionary<Phase, TimeSpan>();

            // Running total across all phases. With two 45-minute halves and two 15-minute
            // extra-time halves, the ends are 45, 90, 105 and 120 minutes, and a shootout also
            // maps to 120.
            var elapsed = TimeSpan.Zero;
            for (int i = 1; i <= numberOfHalves; i++)
            {
                elapsed += halveLength;
                _phaseEndTimes.Add(new Phase(i, PhaseType.Regular), elapsed);
            }

            if (canGoExtraTime)
            {
                // Extra time has as many halves as regular time.
                for (int i = 1; i <= numberOfHalves; i++)
                {
                    elapsed += extraTimeHalfLength;
                    _phaseEndTimes.Add(new Phase(i, PhaseType.ExtraTime), elapsed);
                }
            }

            // The shootout adds no time, so its end equals the end of the last half.
            if (canUsePenaltyShootout)
                _phaseEndTimes.Add(new Phase(1, PhaseType.Shootout), elapsed);
        }

        /// <summary>
        /// Dictionary lookup: a phase that was not built above, such as extra time when it is
        /// disabled, throws KeyNotFoundException.
        /// </summary>
        public TimeSpan GetPhaseEndTime(Phase phase) =>
            _phaseEndTimes[phase];

        /// <summary>
        /// Builds a Phase from its parts; it finds an entry only if the new Phase compares equal to
        /// the stored key.
        /// </summary>
        public TimeSpan GetPhaseEndTime(PhaseType phaseType, int phaseNumber) =>
            GetPhaseEndTime(new Phase(phaseNumber, phaseType));
    }
}

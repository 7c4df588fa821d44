/*
 * Immutable match configuration with value equality, validated when it is built. The constructor
 * checks the number of halves and of players on the field, copies the settings, and then builds an
 * ordered list of periods. The list holds the regular halves, then the extra-time halves if
 * allowed, then a zero-length penalty shootout if allowed, and each entry starts where the earlier
 * ones end. The navigation methods find a period in that list by its phase and step to the next or
 * previous entry, returning null past either end.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.State;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Shared.Exceptions;
using System;
using QuadeTra.LiveStats.Football.Domain.Properties;
using Period = QuadeTra.LiveStats.Football.Domain.State.Period;

namespace QuadeTra.LiveStats.Football.Domain.Setup
{
    internal sealed class Rules : ValueObjectBase
    {
        /// <summary>
        /// Inclusive bounds for NumberOfPlayersOnField: the constructor rejects any value outside 7
        /// to 11.
        /// </summary>
        public const int MaxNumberOfPlayers = 11;
        public const int MinimumPlayersOnPitch = 7;

        /// <summary>
        /// Filled only in the constructor. AvailablePeriods exposes it to callers as a read-only
        /// list.
        /// </summary>
        private readonly List<Period> _availableGamePeriods;

        public int NumberOfHalves { get; }
        public TimeSpan HalfLength { get; }
        public TimeSpan ExtraTimeHalfLength { get; }
        public bool CanGameGoToExtraTime { get; }
        public bool CanUsePenaltyShootOuts { get; }
        public int NumberOfPlayersOnField { get; }
        public TimeSpan HalfTimeBreakLength { get; }
        public TimeSpan SinBinTime { get; }
        public TimeSpan WarmUpTime { get; }
        public string EfficiencyFormula { get; }
        public int NumberOfSubstitutions { get; }
        public bool IsClockRunningDownwards { get; }
        public bool IsGoldenGoalEnabled { get; }

        public IReadOnlyList<Period> AvailablePeriods => _availableGamePeriods;

        public Rules(
            int numberOfHalves,
            TimeSpan halfLength,
            TimeSpan extraTimeHalfLength,
            bool canGameGoToExtraTime,
            bool canUsePenaltyShootOuts,
            int numberOfPlayersOnField,
            int numberOfSubstitutions,
            TimeSpan halfTimeBreakLength,
            TimeSpan sinBinTime,
            TimeSpan warmUpTime,
            string efficiencyFormula,
            bool isClockRunningDownwards,
            bool isGoldenGoalEnabled)
        {
            // Rejects zero or negative halves, which also ensures the period list is never empty.
            if (numberOfHalves < 1)
            {
                throw ErrorCodes.Rules.InvalidNumberOfHalves.Exception(Resources.InvalidNumberOfHalves, ExceptionType.ConfigurationError);
            }
            // Example: 6 or 12 players throw a configuration error whose message names the limits
            // 7 and 11.
            if (numberOfPlayersOnField < MinimumPlayersOnPitch || numberOfPlayersOnField > MaxNumberOfPlayers)
            {
                throw ErrorCodes.Rules.InvalidNumberOfPlayersOnField.Exception(string.Format(Resources.InvalidNumberOfPlayersOnField, MinimumPlayersOnPitch, MaxNumberOfPlayers), ExceptionType.ConfigurationError);
            }
        
            NumberOfHalves = numberOfHalves;
            HalfLength = halfLength;
            ExtraTimeHalfLength = extraTimeHalfLength;
            CanGameGoToExtraTime = canGameGoToExtraTime;
            CanUsePenaltyShootOuts = canUsePenaltyShootOuts;
            NumberOfPlayersOnField = numberOfPlayersOnField;
            HalfTimeBreakLength = halfTimeBreakLength;
            SinBinTime = sinBinTime;
            WarmUpTime = warmUpTime;
            EfficiencyFormula = efficiencyFormula;
            NumberOfSubstitutions = numberOfSubstitutions;
            IsClockRunningDownwards = isClockRunningDownwards;
            IsGoldenGoalEnabled = isGoldenGoalEnabled;

            // The periods are built after the properties are set because the builders read them.
            // The order matters because each later step sums the lengths already in the list.
            // Example: 2 halves of 45 min, 15 min extra-time halves and shootouts enabled give
            // Regular 1 at 0, Regular 2 at 45, ExtraTime 1 at 90, ExtraTime 2 at 105, and
            // PenaltyShootout at 120 with zero length.
            _availableGamePeriods = new List<Period>();
            AddHalvesPeriods();
            AddExtraTimePeriods();
            AddPenaltyShootoutPeriod();
        }

        private void AddHalvesPeriods()
        {
            _availableGamePeriods.AddRange(CreatePeriods(PhaseType.Regular, TimeSpan.Zero, HalfLength));
        }

        private void AddExtraTimePeriods()
        {
            if (!CanGameGoToExtraTime) return;

            var lastPeriodEndTime = TimeSpan.Zero;
            // Extra time starts at the total length of the regular periods already added.
            _availableGamePeriods.ForEach(p => lastPeriodEndTime += p.Length);
            _availableGamePeriods.AddRange(CreatePeriods(PhaseType.ExtraTime, lastPeriodEndTime, ExtraTimeHalfLength));
        }

        private void AddPenaltyShootoutPeriod()
        {
            if (!CanUsePenaltyShootOuts) return;

            var lastPeriodEndTime = TimeSpan.Zero;
            // Sums every period so far, so the shootout follows extra time when it exists and the
            // last regular half otherwise.
            _availableGamePeriods.ForEach(p => lastPeriodEndTime += p.Length);
            _availableGamePeriods.Add(new Period(State.Phase.PenaltyShootout, lastPeriodEndTime, TimeSpan.Zero));
        }

        /// <summary>
        /// Produces NumberOfHalves periods, numbered from 1, each starting at the end of the one
        /// before. It builds both regular time and extra time, so extra time has as many halves as
        /// regular play.
        /// </summary>
        private IEnumerable<Period> CreatePeriods(PhaseType phaseType, TimeSpan start, TimeSpan phaseLength)
        {
            for (var number = 0; number < NumberOfHalves; number++)
            {
                var periodPhase = new State.Phase(number + 1, phaseType);
                yield return new Period(periodPhase, start, phaseLength);
                start = start + phaseLength;
            }
        }

        /// <summary>
        /// The period list is left out because it follows entirely from the halves, lengths and the
        /// two enable flags, which are already compared.
        /// </summary>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return NumberOfHalves;
            yield return HalfLength;
            yield return ExtraTimeHalfLength;
            yield return CanGameGoToExtraTime;
            yield return CanUsePenaltyShootOuts;
            yield return NumberOfPlayersOnField;
            yield return HalfTimeBreakLength;
            yield return SinBinTime;
            yield return WarmUpTime;
            yield return EfficiencyFormula;
            yield return NumberOfSubstitutions;
            yield return IsClockRunningDownwards;
            yield return IsGoldenGoalEnabled;
        }

        /// <summary>
        /// Returns null when the phase is not configured, for example an extra-time phase when
        /// CanGameGoToExtraTime is false.
        /// </summary>
        public Period GetPeriod(State.Phase phase)
        {
            return _availableGamePeriods.FirstOrDefault(p => p.Id == phase);
        }

        public Period GetFirstPeriod()
        {
            // Index 0 always exists because the constructor requires at least one half.
            return _availableGamePeriods[0];
        }

        public Period GetNextValidPeriod(Period currentPeriod)
        {
            // A null current period returns the first configured period.
            if (currentPeriod == null) return _availableGamePeriods[0];

            var currentPeriodDefinition = _availableGamePeriods.FirstOrDefault(p => p.Id == currentPeriod.Id);
            // Throws when the period is not part of this configuration. A null return after the
            // last period marks the end of the configured sequence.
            if (currentPeriodDefinition == null) throw new InvalidOperationException($"Current game configuration does not allow to the game to be in supplied period {currentPeriod.Id}");

            var currentPeriodIndex = _availableGamePeriods.IndexOf(currentPeriodDefinition);
            var nextPeriodIndex = currentPeriodIndex + 1;
            if (nextPeriodIndex >= _availableGamePeriods.Count) return null;

            return _availableGamePeriods[nextPeriodIndex];
        }

        public Period GetPreviousPeriod(Period currentPeriod)
        {
            // Uses First, so a period that is not configured throws InvalidOperationException. The
            // first period has no predecessor and yields null.
            var currentPeriodDefinition = _availableGamePeriods.First(p => p.Id == currentPeriod.Id);
            var currentPeriodIndex = _availableGamePeriods.IndexOf(currentPeriodDefinition);
            var previousPeriodIndex = currentPeriodIndex - 1;

            if (previousPeriodIndex >= 0)
                return _availableGamePeriods[previousPeriodIndex];

            return null;
        }
    }
}

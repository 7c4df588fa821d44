using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;
using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;
using QuadeTra.LiveStats.Football.Shared;

namespace QuadeTra.LiveStats.Football.Aggregators.ActivePeriod
{
    /// <summary>
    /// Aggregated state of the match periods, kept in phase order. The last period in the list is
    /// the current one, and at most one period is expected to be in the Started state.
    /// </summary>
    public sealed class PhaseValue : AggregatedValueBase
    {
        private static readonly TeamsValue<AttackDirection> _undefinedTeamAttackDirections =
            TeamsValue.Of(AttackDirection.Undefined);

        /// <summary>
        /// Seeded with the first half so that CurrentPeriod and FirstPeriod always have an item to
        /// return, even before any event arrives.
        /// </summary>
        private readonly KeyedList<Phase, Period> _phases = new KeyedList<Phase, Period>
        {
            new Period(Phase.FirstHalf)
        };

        private DateTime? _startedAtUtc;
        private DateTime? _finishedAtUtc;
        private int _numberOfHalves;
        private GameAbandonType? _gameAbandonType;

        public Period CurrentPeriod => _phases.Last;

        public bool IsGameEnded => _finishedAtUtc.HasValue;

        public bool IsGameAbandoned => _gameAbandonType == GameAbandonType.Abandon;

        /// <summary>
        /// Returns null when no period is in the Started state, for example between halves or
        /// before kick-off.
        /// </summary>
        public Period GetActivePeriod() => _phases.SingleOrDefault(p => p.State == PeriodState.Started);

        /// <summary>
        /// It is possible the active phase is the <see cref="CurrentPeriod"/>, i.e. <see cref="Phase.FirstHalf"/>,
        /// but in fact hasn't yet started because one of the aggregated event has an action Id that is still in error.
        /// </summary>
        public Period FirstPeriod => _phases.First;

        /// <summary>
        /// An unknown phase yields Undefined for both teams rather than null.
        /// </summary>
        public TeamsValue<AttackDirection> GetAttackDirectionsInPhase(Phase phase)
        {
            _phases.TryGetItem(phase, out var period);
            return period?.TeamsAttackDirections ?? _undefinedTeamAttackDirections;
        }

        public Period GetPreviousPeriod(Phase current) => _phases.Previous(current);

        /// <summary>
        /// While the game is still running, the duration is measured up to the current time. Before
        /// the game starts it is zero.
        /// </summary>
        public TimeSpan GetGameDuration() =>
            _startedAtUtc.HasValue
                ? (_finishedAtUtc ?? DateTime.UtcNow) - _startedAtUtc.Value
                : TimeSpan.Zero;

        public DateTime? GetGameEndTime() => _finishedAtUtc;

        public IReadOnlyDictionary<Phase, TeamsValue<AttackDirection>> GetAttackDirections() =>
            _phases.ToDictionary(v => v.Id, v => v.TeamsAttackDirections);

        public Phase[] GetPhases() => _phases.Select(p => p.Id).ToArray();

        public Period[] GetPeriods() => _phases.Select(p => p).ToArray();

        public Period GetPeriod(Phase phase) => _phases.SingleOrDefault(p => p.Id == phase);

        public HalvesProvider GetHalvesProvider() => new HalvesProvider(_numberOfHalves);

        public bool HasPenaltyShootout() => _phases.Contains(Phase.PenaltyShootout);

        internal void UpdateRules(Rules newRules)
        {
            _numberOfHalves = newRules.NumberOfHalves;
            RecalculatePeriodsStartTime(newRules.HalfLength, newRules.ExtraTimeHalfLength);
        }

        internal void SetupPhase(Phase phase, TimeSpan startTime)
        {
            var period = GetOrCreatePhase(phase);
            period.Setup(startTime);
            if (period.IsPenaltyShootout)
            {
                // For penalty shootout, we default to the home team kicking off.
                // Penalty shootout does not have a case where home and away take it in turns to kick off.
                period.ChooseTeamToKickOff(TeamId.TeamOne);
            }
        }

        /// <summary>
        /// Removes whichever period is last, which may be one this object created when SetupPhase
        /// was given an unknown phase.
        /// </summary>
        internal void DeletePhaseSetup() => _phases.Remove(_phases.Last.Id);

        internal void StartGame(Phase phase, int phaseStartActionId, DateTime startTimeUtc)
        {
            StartPhase(phase, phaseStartActionId);
            _startedAtUtc = startTimeUtc;
        }

        internal void StartPhase(Phase phase, int phaseStartActionId)
        {
            var period = GetOrCreatePhase(phase);
            // An explicitly chosen kick-off team takes precedence. Otherwise the kick-off team is
            // derived from the previous period.
            if (period.IsKickOffTeamChosen)
            {
                period.Start(phaseStartActionId);
                return;
            }

            // The KickOffTeam for the second half, should always be the opposite to the first half.
            // This is a safeguard against scenario of changing the team attack direction for first half
            // after cancelling the team to kick off for the second half
            var previousPeriodKickOffTeam = GetPreviousPeriodKickOffTeam(period);
            period.StartWithTeam(previousPeriodKickOffTeam.Opponent(), phaseStartActionId);
        }

        internal void EndPhase(int actionId, Phase phase, TimeSpan endTime) =>
            GetOrCreatePhase(phase).End(actionId, endTime);

        internal void EditPhaseEnd(int id, TimeSpan endTime) =>
            GetPeriods().First(p => p.PhaseEndActionId == id).EditEnd(endTime);

        internal void ConfirmPhase(Phase phase) => GetOrCreatePhase(phase).Confirm();

        internal void DeletePeriodStart() => GetOrCreatePhase(CurrentPeriod.Id).DeleteStart();

        internal void DeletePeriodEnd() => GetOrCreatePhase(CurrentPeriod.Id).DeleteEnd();

        internal void FinishGame(DateTime finishTimeUtc) => SetFinishTime(finishTimeUtc);

        /// <summary>
        /// Clearing the finish time makes IsGameEnded false again. The abandon type is left as it
        /// was.
        /// </summary>
        internal void DeleteGameFinish() => SetFinishTime(default);

        /// <summary>
        /// Game is ended with an Abandoned action.
        /// Note the AbandonType is always Abandoned; Incomplete and Suspended are only used in FinalGameStatus
        /// Incomplete --> the game ended for normal reasons, i.e. 90 minutes + Full time neutralised.
        /// Suspended  --> the game ended early, but is expected to be reopened.
        /// </summary>
        internal void AbandonGame(DateTime abandonTimeUtc, GameAbandonType newGameAbandonType)
        {
            _gameAbandonType = newGameAbandonType;
            SetFinishTime(abandonTimeUtc);
        }

        private void SetFinishTime(DateTime? finishTimeUtc) => _finishedAtUtc = finishTimeUtc;

        internal void UpdateCurrentPeriodTeamsAttackDirection(
            AttackDirection teamOneAttackDirection,
            AttackDirection teamTwoAttackDirection)
        {
            var directions = TeamsValue.Of(teamOneAttackDirection, teamTwoAttackDirection);
            _phases[CurrentPeriod.Id].TeamsAttackDirections = directions;
        }

        internal void ChooseCurrentPeriodKickOffTeam(TeamId kickingOffTeam) =>
            CurrentPeriod.ChooseTeamToKickOff(kickingOffTeam);

        internal void UpdatePeriodKickOffTeam(Phase phase, TeamId kickOffTeam)
        {
            _phases[phase].UpdateKickOffTeam(kickOffTeam);
            RecalculateNextPhasesKickOffTeams(phase);
        }

        private Period GetOrCreatePhase(Phase phaseId) => _phases.GetOrCreateItem(phaseId, p => new Period(p));

        /// <summary>
        /// The first period has no previous period, so it falls back to TeamOne; its opponent then
        /// kicks off.
        /// </summary>
        private TeamId GetPreviousPeriodKickOffTeam(Period period) =>
            _phases.Previous(period.Id)?.KickOffTeam ?? TeamId.TeamOne;

        /// <summary>
        /// Only periods that have kicked off with a derived kick-off team follow the edited period.
        /// The walk stops at the first period that had its team chosen or has not yet kicked off.
        /// </summary>
        private void RecalculateNextPhasesKickOffTeams(Phase fromPhaseExclusive)
        {
            foreach (var periodAfterEdited in _phases.EnumerateFrom(fromPhaseExclusive)
                .Skip(1) // skip, we don't want to change the edited period, only the ones that have already started
                .TakeWhile(p => p.IsKickedOff && !p.IsKickOffTeamChosen))
            {
                // The previous period has already been updated by the time this runs, so the
                // alternation cascades forward: team one, team two, team one, and so on.
                var newTeamKickOffTeam = _phases.Previous(periodAfterEdited.Id).KickOffTeam.Opponent();
                periodAfterEdited.UpdateKickOffTeam(newTeamKickOffTeam);
            }
        }

        /// <summary>
        /// Each period after the first starts one period-length after the previous one. The length
        /// depends on whether the previous period is regular time or extra time. With 45-minute
        /// halves and a first half starting at 0, the second half starts at 45:00.
        /// </summary>
        private void RecalculatePeriodsStartTime(TimeSpan regularPhaseLength, TimeSpan extraTimePhaseLength)
        {
            foreach (var period in _phases.Skip(1))
            {
                var previousPeriod = _phases.Previous(period.Id);
                var lengthToAdd = previousPeriod.IsRegular ? regularPhaseLength : extraTimePhaseLength;
                period.StartTime = previousPeriod.StartTime + lengthToAdd;
            }
        }
    }
}

/*
 * Wraps one in-game shot for the shot chart: its running number, the player, and a pitch location
 * mapped onto a single attacking half. The constructor takes a fixed penalty spot for penalty
 * shots and otherwise uses where the shot was taken. It then mirrors and stretches that location.
 * Most other members read from the stored shot when accessed. GetBasedOnOutcome lets callers pick
 * a value per outcome, with goals checked first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using QuadeTra.LiveStats.Football.Aggregators;
using QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Shots;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Persons;
using QuadeTra.LiveStats.Football.ReportingService.Properties;
using Location = QuadeTra.LiveStats.Football.Aggregators.Location;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.ShotChartReport
{
    public sealed class ShotReportModel
    {
        /// <summary>
        /// Kept so the outcome, time and phase properties read from the shot itself.
        /// </summary>
        private readonly IInGameShot _shot;

        public ShotReportModel(
            int number,
            AttackDirection attackDirection,
            Player player,
            IInGameShot shot)
        {

            _shot = shot;
            // GetPenaltyLocation throws InvalidEnumArgumentException for any direction other than
            // ToLeft or ToRight.
            var attackedZoneLocation = shot.IsShotFromPenaltyAction
                ? GetPenaltyLocation(attackDirection)
                : shot.ShotTakenFrom;

            // A null location stays null.
            PitchLocation = TranslateFullPitchLocationToHalfPitch(attackDirection, attackedZoneLocation);
            Player = player;
            Number = number;
        }

        public int Number { get; }

        public Location PitchLocation { get; }

        public bool ResultsInGoal => _shot.ResultsInGoal;

        public ShotOutcomeZone? OutcomeZone => _shot.OutcomeZone;

        public ShotOutcome? Outcome => _shot.Outcome;

        public Location LocationWithinOutcomeZone => _shot.LocationWithinOutcomeZone;

        /// <summary>
        /// Time and Phase are read through IAction, so the shot must also implement it or the cast
        /// throws InvalidCastException.
        /// </summary>
        public TimeSpan Time => ((IAction)_shot).Time;

        public Phase Phase => ((IAction)_shot).Phase;

        public Player Player { get; }

        /// <summary>
        /// True when the shooter's team differs from the shot's team; a null shooter gives false.
        /// </summary>
        public bool IsOwnShot => _shot.Shooter != null && _shot.TeamId != _shot.Shooter.TeamId;

        public string GetLabel()
        {
            return _shot.ResultsInGoal ? Resources.ShotChartGoalLabel : Resources.ShotChartShotLabel;
        }

        public IEnumerable<string> GetDescriptions()
        {
            // The shot must implement ICanBeSaved or this cast throws.
            if (((ICanBeSaved)_shot).WasSaved)
            {
                yield return Resources.ShotChartDescriptionSaved;
            }

            if (_shot.Outcome == ShotOutcome.Blocked)
            {
                yield return Resources.ShotChartDescriptionBlocked;
            }

            // Yields zero to three strings; only a ScoringAction with a non-empty description adds
            // that description.
            if (_shot is ScoringAction scoringAction && !string.IsNullOrEmpty(scoringAction.Description))
            {
                yield return scoringAction.Description;
            }
        }

        public T GetBasedOnOutcome<T>(
            Func<T> onGoal,
            Func<T> onOnTargetShot,
            Func<T> onOffTargetShot,
            Func<T> onBlockedShot,
            Func<T> onDefault)
        {
            // Goals are checked before Outcome, so a goal always uses onGoal. A null or unlisted
            // Outcome falls through to onDefault.
            if (ResultsInGoal)
            {
                return onGoal();
            }

            switch (Outcome)
            {
                case ShotOutcome.OnTarget:
                    return onOnTargetShot();
                case ShotOutcome.OffTarget:
                    return onOffTargetShot();
                case ShotOutcome.Blocked:
                    return onBlockedShot();
            }
            return onDefault();
        }

        private static Location TranslateFullPitchLocationToHalfPitch(AttackDirection attackDirection, Location location)
        {
            if (location == null)
            {
                return null;
            }

            Location translatedLocation = location;

            if (attackDirection == AttackDirection.ToRight)
            {
                // ToRight mirrors both axes, e.g. (80, 30) becomes (20, 70).
                translatedLocation = new Location(100 - location.X, 100 - location.Y);
            }

            // Doubles X and caps it at 100, so X in 0–50 fills 0–100 and anything past half
            // becomes 100. For example, X 20 gives 40 and X 70 gives 100.
            return new Location(Math.Min(translatedLocation.X * 2, 100), translatedLocation.Y);
        }

        private static Location GetPenaltyLocation(AttackDirection attackDirection)
        {
            switch (attackDirection)
            {
                case AttackDirection.ToLeft:
                    // Both spots end up at (20, 50) after translation: ToLeft (10, 50) is only
                    // doubled, while ToRight (90, 50) is mirrored to (10, 50) and then doubled.
                    return new Location(10, 50);

                case AttackDirection.ToRight:
                    return new Location(90, 50);

                default:
                    throw new InvalidEnumArgumentException(nameof(attackDirection), (int)attackDirection, typeof(AttackDirection));
            }
        }
    }
}

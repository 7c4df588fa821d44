/*
 * Derives possession figures for a fixture from the ball possessions supplied by the ball movement
 * aggregator, for the first regular phase, a chosen phase or the whole match. Each public method
 * takes the fixture's possessions, optionally keeps only those starting in a phase, and reduces
 * them to minutes through per-zone totals. Those minutes become team percentages that sum to 100,
 * per-team time spans, or one team's per-zone percentages. Possessions whose zone is Unspecified
 * are left out of every figure, because all minutes are summed through the zone dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Football.Aggregators.PitchState;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.BallHandling;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;
using QuadeTra.LiveStats.Football.Shared;

namespace QuadeTra.LiveStats.Football.Aggregators.Possession
{
    public class PossessionCalculator
    {
        /// <summary>
        /// Seeds the minutes dictionary so each of the four zones has an entry even when it has no
        /// possessions, which CreatePossessionZones needs when it indexes all four keys.
        /// </summary>
        private static readonly DangerZone[] OrderedZones = { DangerZone.DefensiveThird, DangerZone.MidfieldLeft, DangerZone.MidfieldRight, DangerZone.AttackingThird };

        private readonly BallMovementAggregator ballMovementAggregator;

        public PossessionCalculator(BallMovementAggregator ballMovementAggregator)
        {
            this.ballMovementAggregator = ballMovementAggregator;
        }

        public ZonesPossession GetHalfTimeZonesPossession(string fixtureId, TeamId team)
        {
            return GetTeamZonesPossession(GetHalfTimeBallPossessions(fixtureId), team);
        }

        public ZonesPossession GetFullTimeZonesPossession(string fixtureId, TeamId team)
        {
            return GetTeamZonesPossession(ballMovementAggregator.GetAllBallPossessions(fixtureId), team);
        }

        public ZonesPossession GetPhaseZonesPossession(string fixtureId, TeamId team, Phase phase)
        {
            return GetTeamZonesPossession(GetPhaseBallPossessions(fixtureId, phase), team);
        }

        public TeamsValue<int> GetHalfTimePossession(string fixtureId)
        {
            return CalculatePossessionPercentage(GetHalfTimeBallPossessions(fixtureId));
        }

        public TeamsValue<int> GetFullTimePossession(string fixtureId)
        {
            return CalculatePossessionPercentage(ballMovementAggregator.GetAllBallPossessions(fixtureId));
        }

        public TeamsValue<int> GetPhasePossession(string fixtureId, Phase phase)
        {
            return CalculatePossessionPercentage(GetPhaseBallPossessions(fixtureId, phase));
        }

        public TeamsValue<TimeSpan> GetFullTimeBallInPlay(string fixtureId)
        {
            return CalculateBallInPlay(ballMovementAggregator.GetAllBallPossessions(fixtureId));
        }

        public TeamsValue<TimeSpan> GetHalfTimeBallInPlay(string fixtureId)
        {
            return CalculateBallInPlay(GetHalfTimeBallPossessions(fixtureId));
        }

        public TeamsValue<TimeSpan> GetPhaseBallInPlay(string fixtureId, Phase phase)
        {
            return CalculateBallInPlay(GetPhaseBallPossessions(fixtureId, phase));
        }

        private static TeamsValue<TimeSpan> CalculateBallInPlay(IEnumerable<BallPossession> ballPossessions)
        {
            // Ball in play per team is the possession minutes turned back into a TimeSpan, e.g.
            // 45.5 minutes becomes 00:45:30.
            var minutesInPossession = GetMinutesInPossession(ballPossessions);
            return minutesInPossession.Map<TimeSpan>(TimeSpan.FromMinutes);
        }

        private static TeamsValue<int> CalculatePossessionPercentage(IEnumerable<BallPossession> ballPossessions)
        {
            var minutesInPossession = GetMinutesInPossession(ballPossessions);
            var possessionSum = minutesInPossession.TeamOneValue + minutesInPossession.TeamTwoValue;
            // A near-zero total (no possessions, or all in Unspecified zones) returns 0 and 0
            // instead of dividing by zero.
            if (Math.Abs(possessionSum) < 0.01)
            {
                return TeamsValue.Of(0, 0);
            }

            var teamOneRoundedPossession = (int)Math.Round(minutesInPossession.TeamOneValue / possessionSum * 100);
            // Team two takes the remainder, so the pair always sums to 100; e.g. 20 and 25 minutes
            // give 44.4, rounded to 44, and 56.
            var teamTwoRoundedPossession = 100 - teamOneRoundedPossession;
            return new TeamsValue<int>(teamOneRoundedPossession, teamTwoRoundedPossession);
        }

        private static ZonesPossession GetTeamZonesPossession(IEnumerable<BallPossession> ballPossessions, TeamId team)
        {
            var teamBallPossessions = ballPossessions.Where(p => p.TeamId == team);
            return GetZonesPossession(teamBallPossessions);
        }

        private static ZonesPossession GetZonesPossession(IEnumerable<BallPossession> ballPossessions)
        {
            var minutesInZones = GetMinutesInZones(ballPossessions);
            return GetRoundedPossessionInZones(minutesInZones);
        }

        private static Dictionary<DangerZone, double> GetMinutesInZones(IEnumerable<BallPossession> ballPossessions)
        {
            var minutesInZones = OrderedZones.ToDictionary(z => z, z => 0.0);
            // Unspecified possessions are skipped because that zone has no key, and the indexer
            // below would throw for it.
            foreach (var possession in ballPossessions.Where(p => p.Zone != DangerZone.Unspecified))
            {
                minutesInZones[possession.Zone] += possession.GetPossessionTimeSpan().TotalMinutes;
            }

            return minutesInZones;
        }

        private static ZonesPossession GetRoundedPossessionInZones(Dictionary<DangerZone, double> minutesInZones)
        {
            var totalMinutesInPossession = minutesInZones.Values.Sum();
            // With no zoned minutes every zone reports 0 rather than dividing by zero.
            if (Math.Abs(totalMinutesInPossession) < 0.01)
            {
                return new ZonesPossession();
            }

            var possessionPercentagesInZones = minutesInZones.ToDictionary(kvp => kvp.Key, kvp => kvp.Value / totalMinutesInPossession * 100);
            var roundedPercentagesInZones = possessionPercentagesInZones.ToDictionary(kvp => kvp.Key, kvp => (int)Math.Round(kvp.Value));

            // Rounding each zone separately can leave the total off 100, e.g. 33.3, 33.3, 33.4 and
            // 0 round to 33, 33, 33 and 0, so 1 is missing.
            var sumToAdd = 100 - roundedPercentagesInZones.Values.Sum();
            if (sumToAdd == 0)
            {
                return CreatePossessionZones(roundedPercentagesInZones);
            }

            // The zone whose rounding moved it furthest absorbs the whole correction; in the
            // example the 33.4 zone (difference 0.4) becomes 34, giving 100.
            var percentageToModify = possessionPercentagesInZones.MaxBy(kvp => Math.Abs(kvp.Value - roundedPercentagesInZones[kvp.Key]));
            roundedPercentagesInZones[percentageToModify.Key] += sumToAdd;
            return CreatePossessionZones(roundedPercentagesInZones);
        }

        private static ZonesPossession CreatePossessionZones(IReadOnlyDictionary<DangerZone, int> minutesInZones)
        {
            return new ZonesPossession(
                minutesInZones[DangerZone.DefensiveThird],
                minutesInZones[DangerZone.MidfieldLeft],
                minutesInZones[DangerZone.MidfieldRight],
                minutesInZones[DangerZone.AttackingThird]);
        }

        private static TeamsValue<double> GetMinutesInPossession(IEnumerable<BallPossession> ballPossessions)
        {
            // Runs once per team: keep that team's possessions, total them per zone, then sum the
            // zone totals into one minutes value.
            return TeamsValue.Teams
                .Map(tId => ballPossessions.Where(p => p.TeamId == tId))
                .Map<Dictionary<DangerZone, double>>(GetMinutesInZones)
                .Map(minutesInZones => minutesInZones.Values.Sum());
        }

        private IEnumerable<BallPossession> GetHalfTimeBallPossessions(string fixtureId)
        {
            // Half time means possessions that start in the first regular phase; a possession is
            // chosen by its start, so one that begins in phase 1 is included even if it ends
            // later.
            return ballMovementAggregator.GetAllBallPossessions(fixtureId).Where(p => p.StartsInPhase(new Phase(1, PhaseType.Regular)));
        }

        private IEnumerable<BallPossession> GetPhaseBallPossessions(string fixtureId, Phase phase)
        {
            return ballMovementAggregator.GetAllBallPossessions(fixtureId).Where(p => p.StartsInPhase(phase));
        }
    }
}

/*
 * Per-fixture state for the power-play compatibility view. It holds the home or away advantage of
 * each team and the latest converted list of power plays. PowerPlayAggregator writes the
 * advantages from team details events and replaces the list on each query. Rebootstrapping resets
 * the list but keeps the stored advantages.
 */
namespace QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.PowerPlay
{
    using System;
    using System.Collections.Generic;
    using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.PowerPlay.Models;
    using QuadeTra.LiveStats.IceHockey.Domain.Shared;
    using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
    using SharedModels = SharedAggregators.PowerPlay.Models;
    using QuadeTra.LiveStats.Aggregation;

    public class PowerPlayValue : AggregatedValueBase
    {
        public TeamAdvantage TeamOneAdvantage { get; private set; }

        public TeamAdvantage TeamTwoAdvantage { get; private set; }

        public List<AggregatedPowerPlay> PowerPlays { get; private set; }

        public PowerPlayValue(string fixtureId)
        {
            FixtureId = fixtureId;

            this.Initialize();
        }

        /// <summary>
        /// Until the first UpdatePowerPlays, PowerPlays holds one default AggregatedPowerPlay
        /// rather than being empty.
        /// </summary>
        public void Initialize()
        {
            PowerPlays = new List<AggregatedPowerPlay> { new AggregatedPowerPlay() };
        }

        public override void StartRebootstrapping()
        {
            base.StartRebootstrapping();

            Initialize();
        }

        /// <summary>
        /// Any TeamId other than TeamOne is written to TeamTwoAdvantage.
        /// </summary>
        public void UpdateTeamDetails(TeamDetails teamDetails)
        {
            if (teamDetails.TeamId == TeamId.TeamOne)
            {
                TeamOneAdvantage = teamDetails.TeamAdvantage;
            }
            else
            {
                TeamTwoAdvantage = teamDetails.TeamAdvantage;
            }
        }

        /// <summary>
        /// Builds a fresh list and swaps it in whole. An empty input array therefore leaves an
        /// empty list, not the default placeholder.
        /// </summary>
        public void UpdatePowerPlays(SharedModels.PowerPlayDuration[] powerPlayDurations)
        {
            var newPowerPlays = new List<AggregatedPowerPlay>();
            foreach (var powerPlayDuration in powerPlayDurations)
            {
                // Maps the team that has the man advantage to the home or away side it was given
                // in team details.
                var teamAdvantage = powerPlayDuration.TeamWithAdvantage == TeamId.TeamOne
                    ? TeamOneAdvantage
                    : TeamTwoAdvantage;

                // Open durations, those with a null end period or null end clock, are stored as 0
                // and TimeSpan.Zero. Opposition goals and shots map to the short-handed fields.
                var powerPlay = new AggregatedPowerPlay(
                    teamAdvantage,
                    powerPlayDuration.StartPeriodSequenceNumber,
                    powerPlayDuration.EndPeriodSequenceNumber ?? 0, 
                    powerPlayDuration.StartGameClock,
                    powerPlayDuration.EndGameClock ?? TimeSpan.Zero,
                    powerPlayDuration.Goals,
                    powerPlayDuration.ShotsOnGoal,
                    powerPlayDuration.OppositionGoals,
                    powerPlayDuration.OppositionShotsOnGoal);

                newPowerPlays.Add(powerPlay);
            }

            PowerPlays = newPowerPlays;
        }
    }
}

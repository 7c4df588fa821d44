/*
 * Specialises the shared box-stats calculation for soccer. It hands all of its collaborators to
 * the base class and changes only how a free-kick offence is counted.
 */
using QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions;
using QuadeTra.LiveStats.Football.Aggregators.GameSetup;
using QuadeTra.LiveStats.Football.Aggregators.PlayByPlay;
using QuadeTra.LiveStats.Football.Aggregators.PlayerOnPitchTimeCalculator;
using QuadeTra.LiveStats.Football.Aggregators.PlayersOnPitchCalculator;
using QuadeTra.LiveStats.Football.Domain.Events;

namespace QuadeTra.LiveStats.Football.Aggregators.BoxStats
{
    public class SoccerBoxStatsCalculator : BoxStatsCalculator
    {
        public SoccerBoxStatsCalculator(
            PlayByPlayCalculator playByPlayCalculator,
            PlayersOnPitchAggregator playersOnPitchAggregator,
            PlayerPlayTimeCalculator playerPlayTimeCalculator,
            GameSetupAggregator gameSetupAggregator
        ) : base(playByPlayCalculator, playersOnPitchAggregator, playerPlayTimeCalculator, gameSetupAggregator)
        {
        }

        /// <summary>
        /// Every free-kick offence is recorded through the base foul handling, so it adds to the
        /// foul counts.
        /// </summary>
        protected override void ApplyOffense(FreeKick freeKick, BoxStats boxStats)
        {
            ApplyFoul(freeKick, boxStats);
        }
    }
}

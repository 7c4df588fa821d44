/*
 * Concrete box-stats calculator that passes its dependencies straight to the base class and
 * supplies the free-kick offence rule.
 */
using QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions;
using QuadeTra.LiveStats.Football.Aggregators.GameSetup;
using QuadeTra.LiveStats.Football.Aggregators.PlayByPlay;
using QuadeTra.LiveStats.Football.Aggregators.PlayerOnPitchTimeCalculator;
using QuadeTra.LiveStats.Football.Aggregators.PlayersOnPitchCalculator;

namespace QuadeTra.LiveStats.Football.Aggregators.BoxStats;

public class FootballBoxStatsCalculator : BoxStatsCalculator
{
    public FootballBoxStatsCalculator(
        PlayByPlayCalculator playByPlayCalculator,
        PlayersOnPitchAggregator playersOnPitchAggregator,
        PlayerPlayTimeCalculator playerPlayTimeCalculator,
        GameSetupAggregator gameSetupAggregator)
        : base(playByPlayCalculator, playersOnPitchAggregator, playerPlayTimeCalculator, gameSetupAggregator)
    {
    }

    /// <summary>
    /// Free kicks with reason Offence leave all team and player stats unchanged.
    /// </summary>
    protected override void ApplyOffense(FreeKick freeKick, BoxStats boxStats)
    {
    }
}

using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Totals.StatisticsModels
{
    /// <summary>
    /// Running totals of one kind of play statistics for one player or team; a null PlayerOrTeam
    /// stands for the whole team.
    /// </summary>
    public abstract class BaseStatisticsModel<TStatistics>
    {
        public PlayerOrTeam PlayerOrTeam { get; }

        protected BaseStatisticsModel(PlayerOrTeam playerOrTeam)
        {
            PlayerOrTeam = playerOrTeam;
        }

        public abstract void AppendStatistics(TStatistics statistics);
    }
}

/*
 * Counts pass break-ups for one team or player: every AppendStatistics call adds one, whatever the
 * record holds, so each break-up must be appended exactly once.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Totals.StatisticsModels
{
	public class PassBreakUpStatisticsModel : BaseStatisticsModel<PassBreakUpStatistics>
	{
		public int BreakUps { get; private set; }

		public PassBreakUpStatisticsModel(PlayerOrTeam playerOrTeam = null) : base(playerOrTeam)
		{
		}

		public override void AppendStatistics(PassBreakUpStatistics statistics)
		{
			this.BreakUps++;
		}
	}
}

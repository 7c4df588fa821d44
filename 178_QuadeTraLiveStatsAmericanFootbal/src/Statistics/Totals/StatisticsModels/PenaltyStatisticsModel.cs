/*
 * Totals penalties for one team or player: each AppendStatistics call adds one to Count and the
 * record's yards to Yards, so two 5-yard penalties give Count 2, Yards 10.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Totals.StatisticsModels
{
	public class PenaltyStatisticsModel : BaseStatisticsModel<PenaltyStatistics>
	{
		public int Yards { get; private set; }
		public int Count { get; private set; }

		public PenaltyStatisticsModel(PlayerOrTeam playerOrTeam = null) : base(playerOrTeam)
		{
		}

		public override void AppendStatistics(PenaltyStatistics statistics)
		{
			this.Yards += statistics.Yards;
			this.Count++;
		}
	}
}

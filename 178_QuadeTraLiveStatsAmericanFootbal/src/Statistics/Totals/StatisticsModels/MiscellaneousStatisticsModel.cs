/*
 * Sums the yards of miscellaneous play records for one team or player; each AppendStatistics call
 * adds one record's yards, and the touchdown flag is not tallied.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Totals.StatisticsModels
{
	public class MiscellaneousStatisticsModel : BaseStatisticsModel<MiscellaneousStatistics>
	{
		public int Yards { get; private set; }

		public MiscellaneousStatisticsModel(PlayerOrTeam playerOrTeam = null) : base(playerOrTeam)
		{
		}

		public override void AppendStatistics(MiscellaneousStatistics statistics)
		{
			this.Yards = this.Yards + statistics.Yards;
		}
	}
}

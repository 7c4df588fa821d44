/*
 * Counts quarterback hurries for one team or player: each AppendStatistics call adds one
 * regardless of the record's content, so appending a record twice counts it twice.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Totals.StatisticsModels
{
	public class PassQbHurryStatisticsModel : BaseStatisticsModel<PassQbHurryStatistics>
	{
		public int QbHurries { get; private set; }

		public PassQbHurryStatisticsModel(PlayerOrTeam playerOrTeam = null) : base(playerOrTeam)
		{
		}

		public override void AppendStatistics(PassQbHurryStatistics statistics)
		{
			this.QbHurries++;
		}
	}
}

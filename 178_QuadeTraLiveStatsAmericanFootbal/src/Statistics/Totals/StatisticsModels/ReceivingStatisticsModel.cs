/*
 * Sums receiving records for one team or player, one AppendStatistics call per play.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Totals.StatisticsModels
{
	public class ReceivingStatisticsModel : BaseStatisticsModel<ReceivingStatistics>
	{
		public int Targets { get; private set; }
		public int Receptions { get; private set; }
		public int Yards { get; private set; }
		public int YardsAfterCatch { get; private set; }
		public int Touchdowns { get; private set; }
		public int Longest { get; private set; }

		public ReceivingStatisticsModel(PlayerOrTeam playerOrTeam = null) : base(playerOrTeam)
		{
		}

		public override void AppendStatistics(ReceivingStatistics receivingStatistics)
		{
			// Targets and receptions are counted separately from their own flags, so a play can
			// add to one without the other.
			if (receivingStatistics.Target)
			{
				this.Targets++;
			}

			if (receivingStatistics.Reception)
			{
				this.Receptions++;
			}

			// Distance and yards after catch add for every record, catch or not; Longest starts at
			// 0, so a play of negative distance never sets it.
			this.Yards += receivingStatistics.Distance;
			this.YardsAfterCatch += receivingStatistics.YardsAfterCatch;

			if (receivingStatistics.Touchdown)
			{
				this.Touchdowns++;
			}

			if (receivingStatistics.Distance > this.Longest)
			{
				this.Longest = receivingStatistics.Distance;
			}
		}
	}
}

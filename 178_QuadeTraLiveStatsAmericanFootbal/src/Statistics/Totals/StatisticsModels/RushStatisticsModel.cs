/*
 * Sums rushing records for one team or player, keeping gains and losses apart and deriving the net
 * and average from them on read.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Totals.StatisticsModels
{
	public class RushStatisticsModel : BaseStatisticsModel<RushStatistics>
	{
		public int Rushes { get; private set; }
		public int Touchdowns { get; private set; }
		public int Gain { get; private set; }
		public int Loss { get; private set; }
		public int Longest { get; private set; }

		/// <summary>
		/// Net over started rushes, rounded to one decimal, 0 with none; e.g. runs of +7, -3 and 0
		/// give Gain 7, Loss 3, Net 4, Average 1.3.
		/// </summary>
		public double Average => this.Rushes > 0 ? System.Math.Round((double)this.Net / this.Rushes, 1) : 0;

		public int Net => this.Gain - this.Loss;

		public RushStatisticsModel(PlayerOrTeam playerOrTeam = null) : base(playerOrTeam)
		{
		}

		public override void AppendStatistics(RushStatistics rushStatistics)
		{
			if (rushStatistics.Touchdown)
			{
				this.Touchdowns++;
			}

			if (rushStatistics.StartedRush)
			{
				this.Rushes++;
			}

			if (rushStatistics.Distance > 0)
			{
				this.Gain += rushStatistics.Distance;
			}
			else
			{
				// Distance is zero or negative here, so subtracting it adds its size to Loss; a
				// 3-yard loss adds 3.
				this.Loss -= rushStatistics.Distance;
			}

			if (rushStatistics.Distance > this.Longest)
			{
				this.Longest = rushStatistics.Distance;
			}
		}
	}
}

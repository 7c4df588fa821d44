/*
 * Accumulates punt totals for one team or player, one AppendStatistics call per punt record; gross
 * and net averages are derived on read from the summed distances.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Totals.StatisticsModels
{
	public class PuntStatisticsModel : BaseStatisticsModel<PuntStatistics>
	{
		public int Count { get; private set; }

		/// <summary>
		/// Rounded to one decimal and 0 with no punts; e.g. 130 yards over 3 punts gives 43.3.
		/// AverageNetYards below works the same way on NetYards.
		/// </summary>
		public double AverageYards => this.Count > 0 ? System.Math.Round((double)this.Yards / this.Count, 1) : 0;

		public int Yards { get; private set; }

		public double AverageNetYards => this.Count > 0 ? System.Math.Round((double)this.NetYards / this.Count, 1) : 0;

		public int NetYards { get; private set; }

		public int Touchbacks { get; private set; }

		public int FairCatches { get; private set; }

		public int Longest { get; private set; }

		public int InsideTwenty { get; private set; }

		public int LongerThanFifty { get; private set; }

		public int Blocks { get; private set; }
		public int OutOfBounds { get; private set; }

		public PuntStatisticsModel(PlayerOrTeam playerOrTeam = null) : base(playerOrTeam)
		{
		}

		public override void AppendStatistics(PuntStatistics statistics)
		{
			// Every record, blocked ones included, adds to Count and to both yard sums.
			this.Count++;
			this.Yards += statistics.Distance;
			this.NetYards += statistics.NetDistance;

			if (statistics.Blocked)
			{
				this.Blocks++;
			}

			if (statistics.Touchback)
			{
				this.Touchbacks++;
			}

			if (statistics.FairCatch)
			{
				this.FairCatches++;
			}

			// A 50-yard punt counts as longer than fifty, since the test is inclusive.
			if (statistics.Distance >= 50)
			{
				this.LongerThanFifty++;
			}

			if (statistics.Distance > this.Longest)
			{
				this.Longest = statistics.Distance;
			}

			if (statistics.IsInsideTwenty)
			{
				this.InsideTwenty++;
			}

			if (statistics.OutOfBounds)
			{
				this.OutOfBounds++;
			}
		}
	}
}

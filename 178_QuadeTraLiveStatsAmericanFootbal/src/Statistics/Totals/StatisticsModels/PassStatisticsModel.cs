/*
 * Accumulates passing totals for one team or player from pass records, one AppendStatistics call
 * per play; the two averages are derived from these totals when read.
 */
using System;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Totals.StatisticsModels
{
	public class PassStatisticsModel : BaseStatisticsModel<PassStatistics>
	{
		public int Attempted { get; private set; }
		public int Completed { get; private set; }
		public int Intercepted { get; private set; }
		public int Yards { get; private set; }
		public int AirTravelYards { get; private set; }
		public int Touchdowns { get; private set; }
		public int Longest { get; private set; }
		public int Sacked { get; private set; }
		public int SackedYards { get; private set; }

		private int totalAttempted;

		/// <summary>
		/// Both averages divide all of Yards, sack plays included, and return 0 when the divisor is
		/// 0; e.g. 25 yards over 3 attempts gives 8.3.
		/// </summary>
		public double AveragePerAttempt => this.Attempted > 0 ? Math.Round((double)this.Yards / this.Attempted, 1) : 0;
		public double AveragePerCompletion => this.Completed > 0 ? Math.Round((double)this.Yards / this.Completed, 1) : 0;

		public PassStatisticsModel(PlayerOrTeam playerOrTeam = null) : base(playerOrTeam)
		{
		}

		public override void AppendStatistics(PassStatistics passStatistics)
		{
			// Counts every time a pass was attempted, including when a pass is sacked.
			this.totalAttempted++;

			// Sacked plays do not raise Attempted, the divisor of AveragePerAttempt.
			if (!passStatistics.Sacked)
			{
				this.Attempted++;
			}

			this.AirTravelYards += passStatistics.AirTravelDistance;

			if (passStatistics.Completed)
			{
				this.Completed++;
			}

			if (passStatistics.Intercepted)
			{
				this.Intercepted++;
			}

			if (passStatistics.Sacked)
			{
				this.Sacked++;
				this.SackedYards += passStatistics.SackedYards;
			}

			if (passStatistics.Touchdown)
			{
				this.Touchdowns++;
			}

			// Distance is added for every play, whatever its flags; Longest starts at 0, so only
			// positive distances can set it.
			this.Yards += passStatistics.Distance;

			if (passStatistics.Distance > this.Longest)
			{
				this.Longest = passStatistics.Distance;
			}
		}
	}
}

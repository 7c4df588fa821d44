/*
 * Sums kick return records for one team or player, one AppendStatistics call per return, and
 * derives the average on read.
 */
using System;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Totals.StatisticsModels
{
	public class KickReturnStatisticsModel : BaseStatisticsModel<KickReturnStatistics>
	{
		public int Attempts { get; private set; }
		public int Yards { get; private set; }
		public int Longest { get; private set; }
		public int Touchdowns { get; private set; }
		private int totalReturns;

		/// <summary>
		/// 0 with no attempts, avoiding division by zero; otherwise rounded to one decimal, e.g. 45
		/// yards over 2 attempts gives 22.5.
		/// </summary>
		public double AverageYards => this.Attempts > 0 ? Math.Round((double)this.Yards / this.Attempts, 1) : 0;

		public KickReturnStatisticsModel(PlayerOrTeam playerOrTeam = null) : base(playerOrTeam)
		{
		}

		public override void AppendStatistics(KickReturnStatistics kickReturnStats)
		{
			this.totalReturns++;

			// NoAttempt returns skip Attempts but still add yards and can set Longest.
			if (!kickReturnStats.NoAttempt)
			{
				this.Attempts++;
			}

			this.Yards += kickReturnStats.Distance;

			if (kickReturnStats.Distance > this.Longest)
			{
				this.Longest = kickReturnStats.Distance;
			}

			if (kickReturnStats.Touchdown)
			{
				this.Touchdowns++;
			}
		}
	}
}

/*
 * Tallies point-after tries for one team or player by kind, kick, rush or pass, each with an
 * attempts count and a made count.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Totals.StatisticsModels
{
	public class PatStatisticsModel : BaseStatisticsModel<PatStatistics>
	{
		public int KickAttempts { get; set; }

		public int KicksMade { get; set; }

		public int RushAttempts { get; set; }

		public int RushesMade { get; set; }

		public int PassAttempts { get; set; }

		public int PassesMade { get; set; }

		public PatStatisticsModel(PlayerOrTeam playerOrTeam = null) : base(playerOrTeam)
		{
		}

		public override void AppendStatistics(PatStatistics statistics)
		{
			// Each case counts the attempt first and a make only when PatResult is Good, so
			// through AppendStatistics made never exceeds attempts; a type not listed leaves all
			// counts unchanged.
			switch (statistics.PatType)
			{
				case PatType.Kick:
					this.KickAttempts++;
					if (statistics.PatResult == PatResult.Good)
					{
						this.KicksMade++;
					}
					break;

				case PatType.Rush:
					this.RushAttempts++;
					if (statistics.PatResult == PatResult.Good)
					{
						this.RushesMade++;
					}
					break;

				case PatType.Pass:
					this.PassAttempts++;
					if (statistics.PatResult == PatResult.Good)
					{
						this.PassesMade++;
					}
					break;
			}
		}
	}
}

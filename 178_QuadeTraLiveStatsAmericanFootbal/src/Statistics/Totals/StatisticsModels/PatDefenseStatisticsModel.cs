/*
 * Tallies point-after defensive returns for one team or player, splitting attempts from successful
 * ones by the record's return type.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Totals.StatisticsModels
{
	public class PatDefenseStatisticsModel : BaseStatisticsModel<PatDefenseStatistics>
	{
		public int BlockedKickReturnAttempts { get; set; }

		public int BlockedKickReturnsMade { get; set; }

		public int FumbleInterceptionReturnAttempts { get; set; }

		public int FumbleInterceptionReturnsMade { get; set; }

		public PatDefenseStatisticsModel(PlayerOrTeam playerOrTeam = null) : base(playerOrTeam)
		{
		}

		public override void AppendStatistics(PatDefenseStatistics statistics)
		{
			// Blocked kick returns get their own counters, while fumble and interception returns
			// share one pair; any other type value changes nothing. A success is counted only when
			// PatResult is Good, so through this method Made never exceeds the matching Attempts.
			switch (statistics.PatDefenseType)
			{
				case PatDefenseType.BlockedKickReturn:
					this.BlockedKickReturnAttempts++;

					if (statistics.PatResult == PatResult.Good)
					{
						this.BlockedKickReturnsMade++;
					}
					break;

				case PatDefenseType.FumbleReturn:
				case PatDefenseType.InterceptionReturn:
					this.FumbleInterceptionReturnAttempts++;

					if (statistics.PatResult == PatResult.Good)
					{
						this.FumbleInterceptionReturnsMade++;
					}
					break;
			}
		}
	}
}

/*
 * Tallies scoring plays for one team or player: every record adds its ScoreDelta to Score, and the
 * switch counts it under its scoring type.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Totals.StatisticsModels
{
	public class ScoreStatisticsModel : BaseStatisticsModel<ScoreStatistics>
	{
		public int Score { get; private set; }
		public int Touchdowns { get; private set; }
		public int FieldGoals { get; private set; }
		public int Safeties { get; private set; }
		public int ExtraPointKicks { get; private set; }
		public int PatRushes { get; private set; }
		public int PatPassReceptions { get; private set; }
		public int PatReturnFumblesInterceptions { get; private set; }
		public int PatReturnKicks { get; private set; }

		public ScoreStatisticsModel(PlayerOrTeam playerOrTeam = null) : base(playerOrTeam)
		{
		}

		public override void AppendStatistics(ScoreStatistics statistics)
		{
			// Score grows by the record's delta before the type is checked, so a type with no case
			// below still changes Score but no counter.
			this.Score += statistics.ScoreDelta;

			// Each case raises exactly one counter; e.g. a touchdown record with delta 6 adds 6 to
			// Score and 1 to Touchdowns.
			switch (statistics.ScoringType)
			{
				case ScoringType.Touchdown:
					this.Touchdowns++;
					break;

				case ScoringType.FieldGoal:
					this.FieldGoals++;
					break;

				case ScoringType.Safety:
					this.Safeties++;
					break;

				case ScoringType.ExtraPointKick:
					this.ExtraPointKicks++;
					break;

				case ScoringType.PatRush:
					this.PatRushes++;
					break;

				case ScoringType.PatPassReception:
					this.PatPassReceptions++;
					break;

				case ScoringType.PatReturnFumbleInterception:
					this.PatReturnFumblesInterceptions++;
					break;

				case ScoringType.PatReturnKick:
					this.PatReturnKicks++;
					break;
			}
		}
	}
}

/*
 * Tallies tackles for one team or player from tackle records, splitting solo and assisted work and
 * tracking sacks and tackles for loss with values and distances the record computes.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Totals.StatisticsModels
{
	public class TackleStatisticsModel : BaseStatisticsModel<TackleStatistics>
	{
		public int Solo { get; set; }
		public int SoloForLoss { get; set; }
		public int SoloSacks { get; set; }
		public int Assisted { get; set; }
		public int AssistedForLoss { get; set; }
		public int AssistedSacks { get; set; }
		public double TotalSacks { get; set; }
		public int SackedYards { get; set; }
		public double TackledForLoss { get; set; }
		public int TackleForLossYards { get; set; }

		public TackleStatisticsModel(PlayerOrTeam playerOrTeam = null) : base(playerOrTeam)
		{
		}

		public override void AppendStatistics(TackleStatistics statistics)
		{
			if (statistics.Solo)
			{
				this.Solo++;
			}

			if (statistics.Assisted)
			{
				this.Assisted++;
			}

			// Both values come from the record's own methods and are summed as given into the
			// totals below.
			var tackledDistance = statistics.GetTackledDistance();
			var tackleValue = statistics.GetTackleValue();

			// A sack also counts as a tackle for loss, so this branch raises both sets of totals;
			// the else keeps a sack from being counted twice through IsTackleForLoss.
			if (statistics.Sacked)
			{
				this.TackledForLoss += tackleValue;
				this.TotalSacks += tackleValue;
				this.SackedYards += tackledDistance;
				this.TackleForLossYards += tackledDistance;

				if (statistics.Solo)
				{
					this.SoloForLoss++;
					this.SoloSacks++;
				}

				if (statistics.Assisted)
				{
					this.AssistedForLoss++;
					this.AssistedSacks++;
				}
			}
			else if (statistics.IsTackleForLoss())
			{
				this.TackledForLoss += tackleValue;
				this.TackleForLossYards += tackledDistance;

				if (statistics.Solo)
				{
					this.SoloForLoss++;
				}

				if (statistics.Assisted)
				{
					this.AssistedForLoss++;
				}
			}
		}
	}
}

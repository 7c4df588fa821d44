/*
 * Plain settable record for one kickoff; unlike the play records around it, it does not derive
 * from BasePlayStatisticsModel and carries no game action id.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays
{
	public class KickoffStatistics
	{
		public TeamId TeamId { get; set; }
		public PlayerOrTeam PlayerOrTeam { get; set; }
		public int Distance { get; set; }
		public int NetDistance { get; set; }
		public bool Touchback { get; set; }
		public bool OutOfBounds { get; set; }
		public bool FairCatch { get; set; }
		public bool Onside { get; set; }
		public bool OnsideRecoveredByKickingTeam { get; set; }
	}
}

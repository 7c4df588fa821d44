/*
 * Stores the team and player-or-team that per-play statistics records share; only the constructor
 * and derived classes can assign them.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays
{
	public abstract class BasePlayStatisticsModel
	{
		public TeamId TeamId { get; protected set; }
		public PlayerOrTeam PlayerOrTeam { get; protected set; }

		protected BasePlayStatisticsModel(TeamId teamId, PlayerOrTeam playerOrTeam)
		{
			this.TeamId = teamId;
			this.PlayerOrTeam = playerOrTeam;
		}
	}
}

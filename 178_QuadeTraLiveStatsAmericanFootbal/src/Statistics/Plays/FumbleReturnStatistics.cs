/*
 * Records one fumble return for a team or player. The constructor sets only the action id and
 * identities; Distance and Touchdown stay 0 and false until assigned.
 */
using System;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays
{
	public class FumbleReturnStatistics : BasePlayStatisticsModel
	{
		public Guid GameActionId { get; set; }
		public bool Touchdown { get; set; }

		public int Distance { get; set; }

		public FumbleReturnStatistics(Guid gameActionId, TeamId teamId, PlayerOrTeam playerOrTeam) : base(teamId, playerOrTeam)
		{
			this.GameActionId = gameActionId;
		}
	}
}

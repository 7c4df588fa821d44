/*
 * Records a miscellaneous play's yards and touchdown flag. GameActionId is get-only, so it can be
 * set only in the constructor, while Yards and Touchdown stay mutable.
 */
using System;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays
{
	public class MiscellaneousStatistics : BasePlayStatisticsModel
	{
		public Guid GameActionId { get; }
		public int Yards { get; set; }
		public bool Touchdown { get; set; }

		public MiscellaneousStatistics(TeamId teamId, PlayerOrTeam playerOrTeam, Guid gameActionId) : base(teamId, playerOrTeam)
		{
			this.GameActionId = gameActionId;
		}
	}
}

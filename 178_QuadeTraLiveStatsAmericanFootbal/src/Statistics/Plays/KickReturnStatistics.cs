/*
 * Records one kick return. The longer constructor chains to the shorter one, which sets
 * identities, action id and distance, then adds the touchdown and no-attempt flags; through the
 * shorter one both flags stay false.
 */
using System;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays
{
	public class KickReturnStatistics : BasePlayStatisticsModel
	{
		public Guid GameActionId { get; set; }
		public int Distance { get; set; }
		public bool Touchdown { get; set; }
		public bool NoAttempt { get; set; }

		public KickReturnStatistics(TeamId teamId, PlayerOrTeam playerOrTeam, Guid gameActionId, int distance, bool touchdown, bool noAttempt)
			: this(teamId, playerOrTeam, gameActionId, distance)
		{
			this.Touchdown = touchdown;
			this.NoAttempt = noAttempt;
		}

		public KickReturnStatistics(TeamId teamId, PlayerOrTeam playerOrTeam, Guid gameActionId, int distance) : base(teamId, playerOrTeam)
		{
			this.GameActionId = gameActionId;
			this.Distance = distance;
		}
	}
}

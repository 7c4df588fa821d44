/*
 * Gives the opposing team of a TeamId; None maps to None.
 */
using System;

namespace QuadeTra.LiveStats.Football.Domain.Events
{
	public static class Extensions
	{
		public static TeamId Opponent(this TeamId teamId)
		{
			switch (teamId)
			{
				case TeamId.None:
					return TeamId.None;

				case TeamId.TeamOne:
					return TeamId.TeamTwo;

				case TeamId.TeamTwo:
					return TeamId.TeamOne;

				// Only a cast integer outside the three members reaches here and throws.
				default:
					throw new ArgumentOutOfRangeException(nameof(teamId), teamId, null);
			}
		}
	}
}

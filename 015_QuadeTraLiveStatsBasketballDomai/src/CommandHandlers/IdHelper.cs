/*
 * Fills in identifiers on game setup data. The LiveStatsId generators give each entry whose Id
 * reports IsNew the next value from fixture.GetNextLiveStatsId and leave existing ids untouched.
 * The Pno helpers number players, team members and officials that have no positive Pno, counting
 * up from the larger of the current maximum Pno and 1000.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands;
using QuadeTra.LiveStats.Basketball.Domain.Commands.GameSetup;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers
{
	using Official = Commands.GameSetup.Official;
	using Player = Commands.GameSetup.Player;
	using TeamMember = Commands.GameSetup.TeamMember;

	internal static class IdHelper
	{
		/// <summary>
		/// Floor for generated Pnos: for non-empty collections, newly assigned numbers always start
		/// above this value, even when the existing Pnos are smaller.
		/// </summary>
		private const int PnoStartOffset = 1000;

		internal static void GeneratePlayersLiveStatsId(Fixture fixture, IEnumerable<Player> people)
		{
			foreach (var person in people)
			{
				if (person.Id.IsNew())
				{
					person.Id.LiveStatsId = fixture.GetNextLiveStatsId();
				}
			}
		}

		internal static void GenerateTeamMembersLiveStatsId(Fixture fixture, IEnumerable<TeamMember> members)
		{
			foreach (var teamMember in members)
			{
				if (teamMember.Id.IsNew())
				{
					teamMember.Id.LiveStatsId = fixture.GetNextLiveStatsId();
				}
			}
		}

		internal static void GenerateOfficialsLiveStatsId(Fixture fixture, IEnumerable<Official> officials)
		{
			foreach (var official in officials)
			{
				if (official.Id.IsNew())
				{
					official.Id.LiveStatsId = fixture.GetNextLiveStatsId();
				}
			}
		}

		internal static void GenerateTeamLiveStatsId(Fixture fixture, TeamGeneralInfo teamInfo)
		{
			// A null teamInfo makes the comparison false, so nothing is generated. That is why
			// IsNew is compared with true.
			if (teamInfo?.TeamId.IsNew() == true)
			{
				teamInfo.TeamId.LiveStatsId = fixture.GetNextLiveStatsId();
			}
		}

		public static void GenerateGameLiveStatsId(Fixture fixture, GeneralGameInfo gameDetails)
		{
			if (gameDetails.Id.IsNew())
			{
				gameDetails.Id.LiveStatsId = fixture.GetNextLiveStatsId();
			}
		}

		internal static void GeneratePlayersPno(IReadOnlyCollection<Player>? players)
		{
			if (players == null || players.Count == 0)
			{
				return;
			}

			//This is a Fail Safe. Set's Pnos for the added/registered players when they are editted without a Pno.
			int pno = Math.Max(players.Max(p => p.Pno), PnoStartOffset);

			// Example: Pnos 5, 0 and -1 give a start of max(5, 1000) = 1000, so the two unset
			// players get 1001 and 1002 in enumeration order. Positive Pnos are never changed.
			foreach (var player in players)
			{
				if (player.Pno <= 0)
				{
					player.Pno = ++pno;
				}
			}
		}

		internal static void GenerateTeamMembersPno(IReadOnlyCollection<TeamMember>? teamMembers)
		{
			if (teamMembers == null || teamMembers.Count == 0)
			{
				return;
			}

			//This is a Fail Safe. Set's Pnos for the added/registered teamMembers when they are editted without a Pno.
			int pno = Math.Max(teamMembers.Max(p => p.Pno), PnoStartOffset);

			foreach (var teamMember in teamMembers)
			{
				if (teamMember.Pno <= 0)
				{
					teamMember.Pno = ++pno;
				}
			}
		}

		internal static int GetNextPno(int[] pnos)
		{
			// An empty array yields 1, not a number above the offset. Otherwise {3, 7} gives
			// max(7, 1000) + 1 = 1001, and {1200} gives 1201.
			return pnos.Length == 0 ? 1 : Math.Max(pnos.Max(), PnoStartOffset) + 1;
		}

		internal static void GenerateOfficialsPno(IReadOnlyCollection<Official>? officials)
		{
			if (officials == null || officials.Count == 0)
			{
				return;
			}

			//This is a Fail Safe. Set's Pnos for the added/registered officials when they are edited without a Pno.
			int pno = Math.Max(officials.Max(o => o.Pno), PnoStartOffset);

			foreach (var official in officials)
			{
				if (official.Pno <= 0)
				{
					official.Pno = ++pno;
				}
			}
		}
	}
}

/*
 * Converts V1 pre-game setup objects into their V2 counterparts through extension methods, one per
 * entity. The public Extract methods handle the top-level pieces and take caller-supplied
 * delegates that build each V2 Id from the V1 object, so identifier rules are decided by the
 * caller. Each method returns null for a null source, copies plain fields unchanged, and hands
 * names, countries, statistics and enums to private mappers. Team translation fans out to players
 * and staff, each with its own id delegate. Enum mappers throw ArgumentOutOfRangeException for any
 * value they do not list.
 */
using System;
using System.Linq;
using QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.V1;
using QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.V2;
using Competition = QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.V2.Competition;
using Country = QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.V2.Country;
using EntityName = QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.V2.EntityName;
using Gender = QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.V2.Gender;
using Id = QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.V2.Id;
using League = QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.V2.League;
using Match = QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.V2.Match;
using Official = QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.V2.Official;
using OfficialType = QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.V2.OfficialType;
using Player = QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.V2.Player;
using PlayingPosition = QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.V2.PlayingPosition;
using Rules = QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.V2.Rules;
using Team = QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.V2.Team;
using TeamMember = QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.V2.TeamMember;
using TeamMemberType = QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.V2.TeamMemberType;
using TeamStatistics = QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.V2.TeamStatistics;
using Venue = QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.V2.Venue;

namespace QuadeTra.eScoresheet.Volleyball.LocalStorage.Providers
{
	public static class SetupDataV1Translator
	{
		public static Competition? ExtractCompetition(this PreGameData.V1.Competition? source,
			Func<PreGameData.V1.Competition, Id> extractId)
		{
			// A missing V1 competition yields no V2 competition rather than an empty one, and
			// extractId is not called.
			if (source == null)
			{
				return null;
			}

			// Name and abbreviation become fresh V2 EntityName objects; gender goes through
			// MapGender, which throws on a value outside female, male and mixed.
			return new Competition
			{
				CompetitionId = extractId(source),
				Abbreviation = source.Abbreviation.MapEntityName(),
				Gender = source.Gender.MapGender(),
				Name = source.Name.MapEntityName()
			};
		}

		public static League? ExtractLeague(this PreGameData.V1.League? source,
			Func<PreGameData.V1.League, Id> extractId)
		{
			if (source == null)
			{
				return null;
			}

			// A null V1 country stays null through MapCountry; a set one is rebuilt as a new V2
			// Country.
			return new League
			{
				LeagueId = extractId(source),
				Name = source.Name.MapEntityName(),
				Abbreviation = source.Abbreviation.MapEntityName(),
				Country = source.Country.MapCountry()
			};
		}

		public static Venue? ExtractVenue(this PreGameData.V1.Venue? source,
			Func<PreGameData.V1.Venue, Id> extractId)
		{
			if (source == null)
			{
				return null;
			}

			// City and Court are copied directly, while Code, Name and NickName become new
			// EntityName objects.
			return new Venue
			{
				Id = extractId(source),
				City = source.City,
				Code = source.Code.MapEntityName(),
				Country = source.Country.MapCountry(),
				Name = source.Name.MapEntityName(),
				Court = source.Court,
				NickName = source.NickName.MapEntityName()
			};
		}

		public static Match? ExtractMatch(this PreGameData.V1.Match? source,
			Func<PreGameData.V1.Match, Id> extractId)
		{
			if (source == null)
			{
				return null;
			}

			// Only the Id comes from the delegate; every other field here is a plain value copied
			// unchanged.
			return new Match
			{
				Id = extractId(source),
				AtNeutralVenue = source.AtNeutralVenue,
				InConference = source.InConference,
				Name = source.Name,
				Number = source.Number,
				PhaseName = source.PhaseName,
				ScheduledTime = source.ScheduledTime,
				ScheduledTimeUtc = source.ScheduledTimeUtc
			};
		}

		public static Official? ExtractOfficial(this PreGameData.V1.Official? source,
			Func<PreGameData.V1.Official, Id> extractId)
		{
			if (source == null)
			{
				return null;
			}

			// OfficialType goes through ExtractOfficialType, so an official whose type is outside
			// the nine listed cases makes this call throw instead of returning.
			return new Official
			{
				Id = extractId(source),
				Name = source.Name.MapEntityName(),
				Surname = source.Surname.MapEntityName(),
				NationalityCode = source.NationalityCode,
				DateOfBirth = source.DateOfBirth,
				Nationality = source.Nationality.MapCountry(),
				NationalityCodeIoc = source.NationalityCodeIoc,
				ShirtNumber = source.ShirtNumber,
				TvName = source.TvName,
				OfficialType = source.ExtractOfficialType()
			};
		}

		/// <summary>
		/// Rules carry no Id, so this method takes no delegate and copies its seven fields one to
		/// one.
		/// </summary>
		public static Rules? ExtractRules(this PreGameData.V1.Rules? source)
		{
			if (source == null)
			{
				return null;
			}

			return new Rules
			{
				NumberOfSets = source.NumberOfSets,
				PointsForCourtSwitch = source.PointsForCourtSwitch,
				PointsForCourtSwitchOnTiebreak = source.PointsForCourtSwitchOnTiebreak,
				PointsToWinSet = source.PointsToWinSet,
				PointsToWinTiebreak = source.PointsToWinTiebreak,
				SubstitutionsAllowedPerSet = source.SubstitutionsAllowedPerSet,
				TimeoutsAllowedPerSet = source.TimeoutsAllowedPerSet
			};
		}

		public static Team? ExtractTeam(this PreGameData.V1.Team? source, Func<PreGameData.V1.Team, Id> extractTeamId, Func<PreGameData.V1.Player, Id> extractPlayerId, Func<PreGameData.V1.TeamMember, Id> extractStaffMemberId)
		{
			if (source == null)
			{
				return null;
			}

			// A null V1 Players or Members list becomes an empty array, but a null entry inside a
			// list stays a null entry, because ExtractPlayer and ExtractTeamMember return null for
			// null input; for example Players [p1, null] gives a two-element array whose second
			// element is null. Both statistics are set even when missing in the source, since
			// ExtractTeamStatistics returns a default object for null.
			var target = new Team
			{
				Id = extractTeamId(source),
				IsExhibition = source.IsExhibition,
				IsHomeCompetitor = source.IsHomeCompetitor,
				Name = source.Name.MapEntityName(),
				ShortCode = source.ShortCode.MapEntityName(),
				ShortName = source.ShortName.MapEntityName(),
				Players = source.Players?
					.Select(x => x.ExtractPlayer(extractPlayerId))
					.ToArray() ?? Array.Empty<Player>(),
				Members = source.Members?
					.Select(x => x.ExtractTeamMember(extractStaffMemberId))
					.ToArray() ?? Array.Empty<TeamMember>(),
				CompetitionStatistics = source.CompetitionStatistics.ExtractTeamStatistics(),
                ConferenceStatistics = source.ConferenceStatistics.ExtractTeamStatistics()
            };
			return target;
		}

		private static Player? ExtractPlayer(this PreGameData.V1.Player? source, Func<PreGameData.V1.Player, Id> extractId)
		{
			if (source == null)
			{
				return null;
			}

			// PlayingPosition is mapped by ExtractPlayerPosition, which throws for a position
			// outside its six cases; that exception passes up through ExtractTeam.
			return new Player
			{
				Id = extractId(source),
				Name = source.Name.MapEntityName(),
				Surname = source.Surname.MapEntityName(),
				IsStarter = source.IsStarter,
				NationalityCode = source.NationalityCode,
				Nationality = source.Nationality.MapCountry(),
				TvName = source.TvName,
				DateOfBirth = source.DateOfBirth,
				NationalityCodeIoc = source.NationalityCodeIoc,
				PositionOnGrid = source.PositionOnGrid,
				ShirtNumber = source.ShirtNumber,
				IsCaptain = source.IsCaptain,
				Pno = source.Pno,
				PlayingPosition = source.ExtractPlayerPosition()
			};
		}

		private static TeamMember? ExtractTeamMember(this PreGameData.V1.TeamMember? source, Func<PreGameData.V1.TeamMember, Id> extractId)
		{
			if (source == null)
			{
				return null;
			}

			// MemberType may stay null, because ExtractTeamStaffRole passes a null V1 member type
			// through as null.
			return new TeamMember
			{
				Id = extractId(source),
				Name = source.Name.MapEntityName(),
				Surname = source.Surname.MapEntityName(),
				ShirtNumber = source.ShirtNumber,
				NationalityCode = source.NationalityCode,
				DateOfBirth = source.DateOfBirth,
				Nationality = source.Nationality.MapCountry(),
				TvName = source.TvName,
				MemberType = source.ExtractTeamStaffRole(),
				NationalityCodeIoc = source.NationalityCodeIoc
			};
		}

		private static TeamStatistics ExtractTeamStatistics(this PreGameData.V1.TeamStatistics? source)
		{
			// Unlike the other mappers, a missing source gives a default TeamStatistics rather
			// than null, so a translated team always has statistics objects to read.
			if (source == null)
			{
				return new TeamStatistics();
			}
			return new TeamStatistics
			{
				Losses = source.Losses,
				Wins = source.Wins
			};
		}

        private static OfficialType ExtractOfficialType(this PreGameData.V1.Official source)
		{
			// Each of the nine V1 official types maps to the V2 member of the same name; any other
			// value, such as a number cast to the enum, reaches the discard arm and throws with
			// the whole official as the reported value.
			return source.OfficialType switch
			{
				PreGameData.V1.OfficialType.FirstReferee => OfficialType.FirstReferee,
				PreGameData.V1.OfficialType.SecondReferee => OfficialType.SecondReferee,
				PreGameData.V1.OfficialType.Scorer => OfficialType.Scorer,
				PreGameData.V1.OfficialType.Assistant => OfficialType.Assistant,
				PreGameData.V1.OfficialType.Challenge => OfficialType.Challenge,
				PreGameData.V1.OfficialType.FirstLineJudge => OfficialType.FirstLineJudge,
				PreGameData.V1.OfficialType.SecondLineJudge => OfficialType.SecondLineJudge,
				PreGameData.V1.OfficialType.ThirdLineJudge => OfficialType.ThirdLineJudge,
				PreGameData.V1.OfficialType.FourthLineJudge => OfficialType.FourthLineJudge,
				_ => throw new ArgumentOutOfRangeException(nameof(source), source, null)
			};
		}

		private static PlayingPosition ExtractPlayerPosition(this PreGameData.V1.Player source)
		{
			// Six V1 positions map by name; any other value throws ArgumentOutOfRangeException.
			return source.PlayingPosition switch
			{
				PreGameData.V1.PlayingPosition.Universal => PlayingPosition.Universal,
				PreGameData.V1.PlayingPosition.Libero => PlayingPosition.Libero,
				PreGameData.V1.PlayingPosition.OutsideHitter => PlayingPosition.OutsideHitter,
				PreGameData.V1.PlayingPosition.Opposite => PlayingPosition.Opposite,
				PreGameData.V1.PlayingPosition.MiddleBlocker => PlayingPosition.MiddleBlocker,
				PreGameData.V1.PlayingPosition.Setter => PlayingPosition.Setter,
				_ => throw new ArgumentOutOfRangeException(nameof(source), source, null)
			};
		}

		private static TeamMemberType? ExtractTeamStaffRole(this PreGameData.V1.TeamMember source)
		{
			// Unlike the official and position mappers, a null member type is accepted and yields
			// null; only a set value other than captain, assistant coach or coach throws.
			return source.MemberType switch
			{
				PreGameData.V1.TeamMemberType.Captain => TeamMemberType.Captain,
				PreGameData.V1.TeamMemberType.AssistantCoach => TeamMemberType.AssistantCoach,
				PreGameData.V1.TeamMemberType.Coach => TeamMemberType.Coach,
				null => null,
				_ => throw new ArgumentOutOfRangeException(nameof(source), source, null)
			};
		}

		private static EntityName? MapEntityName(this PreGameData.V1.EntityName? source)
		{
			// A null source stays null instead of becoming an empty name; otherwise both strings
			// are copied into a new V2 object.
			if (source == null)
			{
				return null;
			}

			return new EntityName
			{
				Local = source.Local,
				International = source.International
			};
		}

		private static Country? MapCountry(this PreGameData.V1.Country? source)
		{
			if (source == null)
			{
				return null;
			}

			// Copies the name, IOC code and two-letter code into a new V2 Country, so the result
			// shares no object with the source.
			return new Country
			{
				Name = source.Name,
				IocCode = source.IocCode,
				TwoLetterCode = source.TwoLetterCode
			};
		}

		private static Gender? MapGender(this PreGameData.V1.Gender? source)
		{
			// Null passes through as null, Female, Male and Mixed map by name, and any other value
			// throws.
			return source switch
			{
				PreGameData.V1.Gender.Female => Gender.Female,
				PreGameData.V1.Gender.Male => Gender.Male,
				PreGameData.V1.Gender.Mixed => Gender.Mixed,
				null => null,
				_ => throw new ArgumentOutOfRangeException(nameof(source), source, null)
			};
		}
	}
}

namespace QuadeTra.LiveStats.Basketball.Domain.Extensions
{
	using System;
	using System.Linq;
	using Basketball.Domain;
	using DataContracts;
	using DataContracts.Events;
	using DataContracts.Events.GameSetup;
	using DataContracts.Events.PeriodControl;

	internal static class DomainTranslationExtensions
	{
		public static GameActionTimeInfoDto ToDto(this GameTime value)
		{
			// The period is converted first, so the time info carries period number, length and
			// overtime flag alongside the in-game time and the UTC time.
			return new GameActionTimeInfoDto(value.Period.ToDto(), value.InGameTime, value.ActualTimeUtc);
		}

		public static PeriodInfoDto ToDto(this Period value)
		{
			return new PeriodInfoDto(value.Number, value.Length, value.IsOvertime);
		}

		public static CourtLocationInfoDto ToDto(CourtLocation value)
		{
			// A location with a point keeps its X and Y, and one without a point sends only area
			// and points. In both cases a missing Area or Points becomes the default value of its
			// type, so after translation an absent value and a default value look the same.
			if (value.Point != null)
			{
				return new CourtLocationInfoDto(value.Point.X, value.Point.Y, value.Area.GetValueOrDefault(), value.Points.GetValueOrDefault());
			}

			return new CourtLocationInfoDto(value.Area.GetValueOrDefault(), value.Points.GetValueOrDefault());
		}

		public static PlayerInfoDtoV2 ToDto(this Player value)
		{
			// Null in, null out, so an empty player slot translates without a check at the call
			// site.
			if (value == null)
			{
				return null;
			}

			return new PlayerInfoDtoV2
			{
				Id = value.Id.ToDto(),
				Pno = value.Pno,
				Name = value.Name,
				Surname = value.Surname,
				InternationalName = value.InternationalName,
				InternationalSurname = value.InternationalSurname,
				Position = value.Position,
				ShirtNumber = value.ShirtNumber,
				IsCaptain = value.IsCaptain,
				IsActive = value.IsActive,
				Height = value.Height,
				Classification = value.Classification,
				Gender = value.Gender,
				TvName = value.TvName,
				Dob = value.Dob,
				Year = value.Year,
				Nickname = value.Nickname,
				NationalityCode = value.NationalityCode,
				NationalityCodeIoc = value.NationalityCodeIoc,
				Nationality = value.Nationality,
				NamePronunciation = value.NamePronunciation,
				ScoreboardName = value.ScoreboardName,
				SportClass = value.SportClass,
				License = value.License
			};
		}

		public static OfficialInfoDtoV2 ToDto(this Official value)
		{
			if (value == null)
			{
				return null;
			}

			return new OfficialInfoDtoV2
			{
				Id = value.Id.ToDto(),
				Pno = value.Pno,
				Name = value.Name,
				Surname = value.Surname,
				InternationalName = value.InternationalName,
				InternationalSurname = value.InternationalSurname,
				OfficialType = value.OfficialType,
				ShirtNumber = value.ShirtNumber,
				TvName = value.TvName,
				Nickname = value.Nickname,
				NationalityCodeIoc = value.NationalityCodeIoc,
				NamePronunciation = value.NamePronunciation,
				IsDeleted = value.IsDeleted
			};
		}

		public static OperatingModeInfoDto ToDto(this OperatingMode value)
		{
			// Only the property name differs here: the domain spells it IsBackUpComputer and the
			// DTO spells it IsBackupComputer.
			return new OperatingModeInfoDto
			{
				IsBackupComputer = value.IsBackUpComputer,
				IsCapturingBackupLog = value.IsCapturingBackupLog
			};
		}

		public static TeamMemberInfoDtoV2 ToDto(this TeamMember entity)
		{
			if (entity == null)
			{
				return null;
			}

			// Two names change on the way. MemberType becomes Type, and NationalityCodeIoc becomes
			// Country, which the reverse translation reads back from the same DTO fields.
			return new TeamMemberInfoDtoV2
			{
				Id = entity.Id.ToDto(),
				Pno = entity.Pno,
				Type = entity.MemberType,
				Name = entity.Name,
				Surname = entity.Surname,
				InternationalName = entity.InternationalName,
				InternationalSurname = entity.InternationalSurname,
				Country = entity.NationalityCodeIoc,
				TvName = entity.TvName,
				Nickname = entity.Nickname,
				NamePronunciation = entity.NamePronunciation,
				IsDeleted = entity.IsDeleted,
				License = entity.License
			};
		}

		public static StatisticianInfoDto ToDto(this Statistician value)
		{
			if (value == null)
			{
				return null;
			}

			// Unlike the other person types, the statistician's Id is copied as it stands, without
			// going through the Id conversion.
			return new StatisticianInfoDto
			{
				Id = value.Id,
				Role = value.Role,
				Name = value.Name,
				Surname = value.Surname,
			};
		}

		public static GeneralGameInfoDtoV2 ToDto(this GeneralGameDetails value)
		{
			// Number is renamed to GameNumber and ScheduledOnUtc to ScheduledOn; the remaining
			// fields keep their names.
			return new GeneralGameInfoDtoV2
			{
				Id = value.Id.ToDto(),
				GameNumber = value.Number,
				CompetitionName = value.CompetitionName,
				ScheduledOn = value.ScheduledOnUtc,
				Country = value.Country,
				City = value.City,
				Venue = value.Venue,
				Court = value.Court,
				SpectatorsCount = value.SpectatorsCount,
				VenueNameInternational = value.VenueNameInternational,
				CompetitionNameInternational = value.CompetitionNameInternational,
				LeagueAbbreviation = value.LeagueAbbreviation,
				IsConferenceGame = value.IsConferenceGame,
				Gender = value.Gender,
				IsNeutralVenue = value.IsNeutralVenue,
				GameType = value.GameType,
				CourtType = value.CourtType,
				TimeZone = value.TimeZone
			};
		}

		public static GameRulesInfoDto ToDto(this GameRules value)
		{
			// AvailableTimeoutTypes is copied into a new array, so later changes to the rules'
			// collection don't reach the DTO. Properties are set by name, so their order here is
			// free. The reverse translation passes them positionally and has to follow the
			// GameRules constructor instead. Some flags are renamed, for example
			// IsDeadBallReboundsRegistrationEnabled becomes IsDeadBallRegistrationEnabled.
			return new GameRulesInfoDto
			{
				NumberOfPeriods = value.NumberOfPeriods,
				PeriodLength = value.PeriodLength,
				OverTimePeriodLength = value.OverTimePeriodLength,
				BreakPeriodLength = value.BreakPeriodLength,
				BreakHalfLength = value.BreakHalfLength,
				ShotClockLength = value.ShotClockLength,
				NumberOfAllowedPersonalFouls = value.NumberOfAllowedPersonalFouls,
				NumberOfTeamFoulsBeforeOneAndOne = value.NumberOfTeamFoulsBeforeOneAndOne,
				NumberOfTeamFoulsBeforeBonus = value.NumberOfTeamFoulsBeforeBonus,
				NumberOfAllowedTechnicalFouls = value.NumberOfAllowedTechnicalFouls,
				EfficiencyFormula = value.EfficiencyFormula,
				TimeoutCountingStyle = value.TimeoutCountingStyle,
				MaxTimeoutsCountPeriod1 = value.MaxTimeoutsCountPeriod1,
				MaxTimeoutsCountPeriod2 = value.MaxTimeoutsCountPeriod2,
				MaxTimeoutsCountPeriod3 = value.MaxTimeoutsCountPeriod3,
				MaxTimeoutsCountPeriod4 = value.MaxTimeoutsCountPeriod4,
				MaxTimeoutsCountHalf1 = value.MaxTimeoutsCountHalf1,
				MaxTimeoutsCountHalf2 = value.MaxTimeoutsCountHalf2,
				MaxTimeoutsCountOvertime = value.MaxTimeoutsCountOvertime,
				AvailableTimeoutTypes = value.AvailableTimeoutTypes.ToArray(),
				IsDeadBallRegistrationEnabled = value.IsDeadBallReboundsRegistrationEnabled,
				JumpBallStartsOvertimePeriods = value.JumpBallStartsOvertimePeriods,
				RegisterReboundForShotClockViolation = value.RegisterOffensiveReboundForShotClockViolation,
				PossessionHandling = value.PossessionHandling.ToDto(),
				IsDeadBallAfterJumpBallTeamRebound = value.IsDeadBallAfterJumpBallTeamRebound,
				IsDeadBallReboundAfterShotClockViolation = value.IsDeadBallReboundAfterShotClockViolation,
				IsCourtLocationForTurnoverSupported = value.IsCourtLocationForTurnoverSupported,
				IsCourtLocationForFoulSupported = value.IsCourtLocationForFoulSupported,
				IsCourtLocationForShotSupported = value.IsCourtLocationForShotSupported,
				IsTurnoverEnabled = value.IsTurnoverEnabled,
				IsBallPossessionEnabled = value.IsBallPossessionEnabled,
				IsShootingDirectionEnabled = value.IsShootingDirectionEnabled,
				IsTeamBenchLocationEnabled = value.IsTeamBenchLocationEnabled
			};
		}

		public static TeamGeneralInfoDtoV2 ToDto(this TeamGeneralDetails value)
		{
			// A null LongCode is sent as an empty string, while the other strings, including a
			// null ShortCode, pass through unchanged. The colours use an explicit conversion to
			// string that is defined by their domain type.
			return new TeamGeneralInfoDtoV2
			{
				Id = value.Id.ToDto(),
				Name = value.Name,
				ShortName = value.ShortName,
				LongCode = value.LongCode ?? string.Empty,
				ShortCode = value.ShortCode,
				PrimaryColor = (string)value.PrimaryColor,
				SecondaryColor = (string)value.SecondaryColor,
				NameInternational = value.NameInternational,
				ShortNameInternational = value.ShortNameInternational,
				CodeInternational = value.CodeInternational,
				Website = value.Website,
				CompetitionWins = value.CompetitionWins,
				CompetitionLosses = value.CompetitionLosses,
				ConferenceWins = value.ConferenceWins,
				ConferenceLosses = value.ConferenceLosses,
				TeamAdvantage = value.TeamAdvantage,
				IsExhibitionGame = value.IsExhibitionGame
			};
		}

		public static PossessionHandlingDto ToDto(this PossessionHandling value)
		{
			// Each domain member maps to the DTO member of the same name. A value without an arm,
			// such as an integer cast to the enum, throws ArgumentOutOfRangeException carrying
			// that value.
			return value switch
			{
				PossessionHandling.Fiba => PossessionHandlingDto.Fiba,
				PossessionHandling.Meltania => PossessionHandlingDto.Meltania,
				PossessionHandling.None => PossessionHandlingDto.None,
				_ => throw new ArgumentOutOfRangeException(nameof(value), value, null),
			};
		}

		public static PersonRoleDto ToDto(this PersonRole value)
		{
			// This is the same name-for-name mapping. A new PersonRole member needs an arm here
			// and another in the reverse PersonRoleDto mapping.
			return value switch
			{
				PersonRole.Player => PersonRoleDto.Player,
				PersonRole.TeamMember => PersonRoleDto.TeamMember,
				PersonRole.Official => PersonRoleDto.Official,
				_ => throw new ArgumentOutOfRangeException(nameof(value), value, null),
			};
		}

		public static GameActionRelativePositionDto ToDto(this GameActionRelativePosition value)
		{
			// The referenced action id and the order value are passed through unchanged.
			return new GameActionRelativePositionDto(value.GameActionId, value.Order);
		}

		public static LocationDto ToDto(this Location value)
		{
			// Undefined is kept as its own member rather than being folded into Left or Right.
			return value switch
			{
				Location.Undefined => LocationDto.Undefined,
				Location.Left => LocationDto.Left,
				Location.Right => LocationDto.Right,
				_ => throw new ArgumentOutOfRangeException(nameof(value), value, null),
			};
		}

		public static ShirtSetDto ToDto(this ShirtSet value)
		{
			// Unknown is a real member and maps across; only values outside the three listed
			// members throw.
			return value switch
			{
				ShirtSet.Unknown => ShirtSetDto.Unknown,
				ShirtSet.Home => ShirtSetDto.Home,
				ShirtSet.Away => ShirtSetDto.Away,
				_ => throw new ArgumentOutOfRangeException(nameof(value), value, null),
			};
		}

		/// <summary>
		/// This overload is private, so identifier conversion is reached only through the person,
		/// game and team overloads in this class. It copies all four identifier fields into a new
		/// contract Id.
		/// </summary>
		private static DataContracts.Id ToDto(this Basketball.Domain.Id value)
		{
			return new DataContracts.Id
			{
				LiveStatsId = value.LiveStatsId,
				QuadeTraId = value.QuadeTraId,
				StatsEngineId = value.StatsEngineId,
				StatsEngineExternalId = value.StatsEngineExternalId
			};
		}
	}
}

namespace QuadeTra.LiveStats.Basketball.Domain.Extensions
{
	using System;
	using System.Linq;
	using Basketball.Domain;
	using DataContracts;
	using DataContracts.Events;
	using DataContracts.Events.Clock;
	using DataContracts.Events.GameSetup;
	using DataContracts.Events.PeriodControl;

	internal static class EventTranslationExtensions
	{
		public static GameTime ToDomain(this GameActionTimeInfoDto dto)
		{
			return new GameTime(dto.Period.ToDomain(), dto.GameTime, dto.ActualTimeUtc);
		}

		public static Period ToDomain(this PeriodInfoDto info)
		{
			return new Period(info.Number, info.Length, info.IsOvertime);
		}

		public static CourtLocation ToDomain(this CourtLocationInfoDto info)
		{
			// A point is built only when both X and Y are present. A location with just one
			// coordinate loses it and keeps only area and points. Area and Points are passed as
			// they are here, whereas ToDto replaces missing ones with defaults.
			if (!info.X.HasValue || !info.Y.HasValue)
			{
				return new CourtLocation(info.Area, info.Points);
			}

			var point = new CourtPoint(info.X.Value, info.Y.Value);
			return new CourtLocation(point, info.Area, info.Points);
		}

		public static Player ToDomain(this PlayerInfoDtoV2 item)
		{
			// Arguments are positional, so their order must match the Player constructor. Swapping
			// two string fields such as Name and Surname would still compile and would silently
			// mix the two values.
			return new Player(
				item.Id.ToDomain(),
				item.Pno,
				item.Name,
				item.Surname,
				item.InternationalName,
				item.InternationalSurname,
				item.Position,
				item.ShirtNumber,
				item.IsCaptain,
				item.IsActive,
				item.Height,
				item.Classification,
				item.Gender,
				item.TvName,
				item.Dob,
				item.Year,
				item.Nickname,
				item.NationalityCode,
				item.NationalityCodeIoc,
				item.Nationality,
				item.NamePronunciation,
				item.ScoreboardName,
				item.SportClass,
				item.License
			);
		}

		public static Official ToDomain(this OfficialInfoDtoV2 entity)
		{
			return new Official(
				entity.Id.ToDomain(),
				entity.Pno,
				entity.Name,
				entity.Surname,
				entity.InternationalName,
				entity.InternationalSurname,
				entity.OfficialType,
				entity.ShirtNumber,
				entity.TvName,
				entity.Nickname,
				entity.NationalityCodeIoc,
				entity.NamePronunciation,
				entity.IsDeleted);
		}

		public static ClockState ToDomain(this ClockStateDto value)
		{
			// The clock is rebuilt from its timestamp, remaining time and running flag, in that
			// order.
			return new ClockState(value.TimeStampUtc, value.RemainingTime, value.IsRunning);
		}

		public static OperatingMode ToDomain(this OperatingModeInfoDto value)
		{
			return new OperatingMode(value.IsBackupComputer, value.IsCapturingBackupLog);
		}

		public static TeamMember ToDomain(this TeamMemberInfoDtoV2 entity)
		{
			// This delegates to the private overload with the DTO's own Id. That overload takes
			// the identifier as a separate argument instead of reading it from the DTO.
			return entity.ToDomain(entity.Id);
		}

		private static TeamMember ToDomain(this TeamMemberInfoDtoV2 entity, DataContracts.Id id)
		{
			// The empty initializer sets nothing, so all state comes from the constructor
			// arguments.
			return new TeamMember(
				id.ToDomain(),
				entity.Pno,
				entity.Name,
				entity.Surname,
				entity.InternationalName,
				entity.InternationalSurname,
				entity.Type,
				entity.TvName,
				entity.Nickname,
				entity.Country,
				entity.NamePronunciation,
				entity.IsDeleted,
				entity.License)
				{ };
		}

		public static Statistician ToDomain(this StatisticianInfoDto value)
		{
			// Id is passed as it stands, without the Id conversion, which matches the statistician
			// ToDto.
			return new Statistician(value.Id, value.Role, value.Name, value.Surname);
		}

		public static GeneralGameDetails ToDomain(this GeneralGameInfoDtoV2 value)
		{
			return new GeneralGameDetails(
				value.Id.ToDomain(),
				value.GameNumber,
				value.CompetitionName,
				value.ScheduledOn,
				value.Country,
				value.City,
				value.Venue,
				value.Court,
				value.SpectatorsCount,
				value.VenueNameInternational,
				value.CompetitionNameInternational,
				value.LeagueAbbreviation,
				value.IsConferenceGame,
				value.Gender,
				value.IsNeutralVenue,
				value.GameType,
				value.CourtType,
				value.TimeZone
			);
		}

		public static GameRules ToDomain(this GameRulesInfoDto value)
		{
			// These arguments follow the GameRules constructor rather than the DTO's property
			// order. That is why technical fouls and the efficiency formula come before the
			// personal and team foul counts. Moving a line changes which value lands in which
			// parameter.
			return new GameRules(
				value.NumberOfPeriods,
				value.PeriodLength,
				value.OverTimePeriodLength,
				value.BreakPeriodLength,
				value.BreakHalfLength,
				value.ShotClockLength,
				value.NumberOfAllowedTechnicalFouls,
				value.EfficiencyFormula,
				value.NumberOfAllowedPersonalFouls,
				value.NumberOfTeamFoulsBeforeOneAndOne,
				value.NumberOfTeamFoulsBeforeBonus,
				value.TimeoutCountingStyle,
				value.MaxTimeoutsCountPeriod1,
				value.MaxTimeoutsCountPeriod2,
				value.MaxTimeoutsCountPeriod3,
				value.MaxTimeoutsCountPeriod4,
				value.MaxTimeoutsCountHalf1,
				value.MaxTimeoutsCountHalf2,
				value.MaxTimeoutsCountOvertime,
				value.AvailableTimeoutTypes,
				value.IsDeadBallRegistrationEnabled,
				value.JumpBallStartsOvertimePeriods,
				value.RegisterReboundForShotClockViolation,
				value.PossessionHandling.ToDomain(),
				value.IsDeadBallAfterJumpBallTeamRebound,
				value.IsDeadBallReboundAfterShotClockViolation,
				value.IsCourtLocationForTurnoverSupported,
				value.IsCourtLocationForFoulSupported,
				value.IsCourtLocationForShotSupported,
				value.IsTurnoverEnabled,
				value.IsBallPossessionEnabled,
				value.IsShootingDirectionEnabled,
				value.IsTeamBenchLocationEnabled);
		}

		public static TeamGeneralDetails ToDomain(this TeamGeneralInfoDtoV2 value)
		{
			// LongCode is passed through even when it is null. Only ToDto turns a null LongCode
			// into an empty string.
			return new TeamGeneralDetails(
				value.Id.ToDomain(),
				value.Name,
				value.ShortName,
				value.LongCode,
				value.ShortCode,
				value.PrimaryColor,
				value.SecondaryColor,
				value.NameInternational,
				value.ShortNameInternational,
				value.CodeInternational,
				value.Website,
				value.CompetitionWins,
				value.CompetitionLosses,
				value.ConferenceWins,
				value.ConferenceLosses,
				value.TeamAdvantage,
				value.IsExhibitionGame
				);
		}

		public static PossessionHandling ToDomain(this PossessionHandlingDto value)
		{
			// This is a name-for-name mapping back into the domain enum; values that are not
			// listed throw ArgumentOutOfRangeException.
			return value switch
			{
				PossessionHandlingDto.Fiba => PossessionHandling.Fiba,
				PossessionHandlingDto.Meltania => PossessionHandling.Meltania,
				PossessionHandlingDto.None => PossessionHandling.None,
				_ => throw new ArgumentOutOfRangeException(nameof(value), value, null),
			};
		}

		public static PersonRole? ToDomain(this PersonRoleDto? value)
		{
			// A missing role stays null instead of throwing. Only a present value goes through the
			// strict non-nullable mapping below.
			if (value.HasValue)
			{
				return value.Value.ToDomain();
			}

			return null;
		}

		public static PersonRole ToDomain(this PersonRoleDto value)
		{
			return value switch
			{
				PersonRoleDto.Player => PersonRole.Player,
				PersonRoleDto.TeamMember => PersonRole.TeamMember,
				PersonRoleDto.Official => PersonRole.Official,
				_ => throw new ArgumentOutOfRangeException(nameof(value), value, null),
			};
		}

		public static GameActionRelativePosition ToDomain(this GameActionRelativePositionDto value)
		{
			return new GameActionRelativePosition(value.GameActionId, value.Order);
		}

		public static Location ToDomain(this LocationDto value)
		{
			// Undefined maps to its own member, and any value that is not listed throws.
			return value switch
			{
				LocationDto.Undefined => Location.Undefined,
				LocationDto.Left => Location.Left,
				LocationDto.Right => Location.Right,
				_ => throw new ArgumentOutOfRangeException(nameof(value), value, null),
			};
		}

		private static Basketball.Domain.Id ToDomain(this DataContracts.Id value)
		{
			// Copies the four identifier fields into a new domain Id. The method is private, so
			// callers reach it only through the person, game and team overloads.
			return new Basketball.Domain.Id
			{
				LiveStatsId = value.LiveStatsId,
				QuadeTraId = value.QuadeTraId,
				StatsEngineId = value.StatsEngineId,
				StatsEngineExternalId = value.StatsEngineExternalId,
			};
		}
	}
}

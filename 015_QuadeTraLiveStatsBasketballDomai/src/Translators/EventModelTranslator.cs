/*
 * Converts between domain objects and data-contract DTOs in both directions, with one static
 * Translate overload per type pair, chosen by the argument's static type. Composite translations
 * call the smaller ones. Game time goes through the period mapper. Players, officials, team
 * members, game details and team details route their identifiers through the private Id pair. Game
 * rules route possession handling through its enum switch. Most reference-type overloads return
 * null for null input, the court location pair throws, and a few, such as the outbound
 * GeneralGameDetails and GameRules overloads, dereference their argument without a check. Enum
 * switches map member by member and throw ArgumentOutOfRangeException for any value outside the
 * listed members.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Clock;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.PeriodControl;
using QuadeTra.LiveStats.Basketball.Domain.GameActions;
using QuadeTra.LiveStats.Basketball.Rulesets;
namespace QuadeTra.LiveStats.Basketball.Domain.Translators;

internal static class EventModelTranslator
{
    /// <summary>
    /// Null propagates here: a null GameTime gives null, and the nested period goes through the
    /// Period overload, which also passes null through.
    /// </summary>
    public static GameActionTimeInfoDto Translate(GameTime value) => 
        value == null ? 
            null : 
            new(
                Translate(value.Period),
                value.InGameTime,
                value.ActualTimeUtc);

    /// <summary>
    /// Inverse of the overload above: the DTO's GameTime field is passed as the domain object's
    /// in-game time, alongside the translated period and the UTC timestamp.
    /// </summary>
    public static GameTime Translate(GameActionTimeInfoDto dto) =>
        dto == null
            ? null
            : new GameTime(Translate(dto.Period), dto.GameTime, dto.ActualTimeUtc);

    /// <summary>
    /// Period and PeriodInfoDto map number, length and overtime flag field for field, and each
    /// direction returns null for null input.
    /// </summary>
    public static PeriodInfoDto Translate(Period period) => 
        period == null ? 
            null : 
            new(
                period.Number,
                period.Length,
                period.IsOvertime);

    public static Period Translate(PeriodInfoDto info) => 
        info == null ? 
            null : 
            new(
                info.Number,
                info.Length,
                info.IsOvertime);

    /// <summary>
    /// Unlike most overloads here, a null DTO throws ArgumentNullException instead of yielding
    /// null, so callers must check optional locations first.
    /// </summary>
    public static CourtLocation Translate(CourtLocationInfoDto info)
    {
        ArgumentNullException.ThrowIfNull(info);
        // The point is kept only when both coordinates are present. With X = 3 and Y missing, the
        // result carries just Area and Points, and the lone X is dropped.
        if (!info.X.HasValue || !info.Y.HasValue)
        {
            // Area and Points pass through unchanged whether or not a point is built.
            return new CourtLocation(info.Area, info.Points);
        }

        return new CourtLocation(new CourtPoint(info.X.Value, info.Y.Value), info.Area, info.Points);
    }
    
    /// <summary>
    /// Same mapping as CourtLocationExtensions.ToDto, except that a null location throws
    /// ArgumentNullException instead of returning null.
    /// </summary>
    public static CourtLocationInfoDto Translate(CourtLocation location)
    {
        ArgumentNullException.ThrowIfNull(location);
        // A missing Area or Points reaches the DTO as the default value of its type, not as null,
        // so the DTO cannot tell an absent area from a default one.
        return location.Point != null
            ? new CourtLocationInfoDto(location.Point.X, location.Point.Y, location.Area.GetValueOrDefault(), location.Points.GetValueOrDefault())
            : new CourtLocationInfoDto(location.Area.GetValueOrDefault(), location.Points.GetValueOrDefault());
    }

    /// <summary>
    /// Null stays null, and every other input must be one of the five listed members; any other
    /// numeric value cast into the enum throws ArgumentOutOfRangeException. Adding a member to
    /// either enum needs a matching arm here and in the inverse below.
    /// </summary>
    public static AwardedFreeThrows? Translate(AwardedFreeThrowsDto? awardedFreeThrows) => 
        awardedFreeThrows switch
        {
            null => null,
            AwardedFreeThrowsDto.None => AwardedFreeThrows.None,
            AwardedFreeThrowsDto.One => AwardedFreeThrows.One,
            AwardedFreeThrowsDto.Two => AwardedFreeThrows.Two,
            AwardedFreeThrowsDto.OneAndOne => AwardedFreeThrows.OneAndOne,
            AwardedFreeThrowsDto.Three => AwardedFreeThrows.Three,
            _ => throw new ArgumentOutOfRangeException(nameof(awardedFreeThrows), awardedFreeThrows, null)
        };

    /// <summary>
    /// Mirror of the switch above with the same five members, so the two stay symmetric, and null
    /// again maps to null.
    /// </summary>
    public static AwardedFreeThrowsDto? Translate(AwardedFreeThrows? awardedFreeThrows) => 
        awardedFreeThrows switch
        {
            null => null,
            AwardedFreeThrows.None => AwardedFreeThrowsDto.None,
            AwardedFreeThrows.One => AwardedFreeThrowsDto.One,
            AwardedFreeThrows.Two => AwardedFreeThrowsDto.Two,
            AwardedFreeThrows.OneAndOne => AwardedFreeThrowsDto.OneAndOne,
            AwardedFreeThrows.Three => AwardedFreeThrowsDto.Three,
            _ => throw new ArgumentOutOfRangeException(nameof(awardedFreeThrows), awardedFreeThrows, null)
        };
    
    /// <summary>
    /// Arguments are positional, so their order must match the Player constructor's parameter
    /// order; swapping two same-typed fields would still compile. The identifier goes through the
    /// private Id mapper.
    /// </summary>
    public static Player Translate(PlayerInfoDtoV2 item) => 
        item == null ? 
            null : 
            new Player(
                Translate(item.Id),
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
                item.License);

    /// <summary>
    /// Inverse of the Player overload, using an object initializer so fields are matched by name. A
    /// field added to both types needs a line here and a positional argument above.
    /// </summary>
    public static PlayerInfoDtoV2 Translate(Player entity) => 
        entity == null ? 
            null :
            new()
            {
                Id = Translate(entity.Id),
                Pno = entity.Pno,
                Name = entity.Name,
                Surname = entity.Surname,
                InternationalName = entity.InternationalName,
                InternationalSurname = entity.InternationalSurname,
                Position = entity.Position,
                ShirtNumber = entity.ShirtNumber,
                IsCaptain = entity.IsCaptain,
                IsActive = entity.IsActive,
                Height = entity.Height,
                Classification = entity.Classification,
                Gender = entity.Gender,
                TvName = entity.TvName,
                Dob = entity.Dob,
                Year = entity.Year,
                Nickname = entity.Nickname,
                NationalityCode = entity.NationalityCode, 
                NationalityCodeIoc = entity.NationalityCodeIoc, 
                Nationality = entity.Nationality, 
                NamePronunciation = entity.NamePronunciation,
                ScoreboardName =  entity.ScoreboardName,
                SportClass = entity.SportClass,
                License = entity.License
            };

    /// <summary>
    /// Officials carry a smaller field set than players, including IsDeleted. This direction fills
    /// the DTO by name, and the identifier goes through the private Id mapper.
    /// </summary>
    public static OfficialInfoDtoV2 Translate(Official entity) => 
        entity == null ? 
            null :
            new()
            {
                Id = Translate(entity.Id),
                Pno = entity.Pno,
                Name = entity.Name,
                Surname = entity.Surname,
                InternationalName = entity.InternationalName,
                InternationalSurname = entity.InternationalSurname,
                OfficialType = entity.OfficialType,
                ShirtNumber = entity.ShirtNumber,
                TvName =  entity.TvName,
                Nickname = entity.Nickname,
                NationalityCodeIoc = entity.NationalityCodeIoc,
                NamePronunciation = entity.NamePronunciation,
                IsDeleted = entity.IsDeleted
            };

    /// <summary>
    /// Positional like the Player overload, so argument order must follow the Official constructor,
    /// and the identifier is rebuilt through the private Id mapper.
    /// </summary>
    public static Official Translate(OfficialInfoDtoV2 entity) => 
        entity == null ? 
            null : 
            new Official(
                Translate(entity.Id),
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

    /// <summary>
    /// Unlike the null-propagating overloads, the DTO is read without a null check, so callers must
    /// pass a value.
    /// </summary>
    public static ClockState Translate(ClockStateDto value) => 
        new(
            value.TimeStampUtc,
            value.RemainingTime,
            value.IsRunning);

    /// <summary>
    /// Maps the enum written as Events.Location onto Location member by member, and an unlisted
    /// value throws ArgumentOutOfRangeException.
    /// </summary>
    public static Location Translate(Events.Location value) =>
        value switch
        {
            Events.Location.Undefined => Location.Undefined,
            Events.Location.Left => Location.Left,
            Events.Location.Right => Location.Right,
            _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
        };

    /// <summary>
    /// Null input gives null. The two flags are passed positionally, the backup-computer flag first
    /// and the backup-log capture flag second.
    /// </summary>
    public static OperatingMode Translate(OperatingModeInfoDto value) =>
        value == null ? 
            null : 
            new(
                value.IsBackupComputer,
                value.IsCapturingBackupLog);

    /// <summary>
    /// The DTO's IsBackupComputer is filled from the domain property IsBackUpComputer, which
    /// differs only in casing.
    /// </summary>
    public static OperatingModeInfoDto Translate(OperatingMode value) =>
        value == null ? 
            null : 
            new()
            {
                IsBackupComputer = value.IsBackUpComputer,
                IsCapturingBackupLog = value.IsCapturingBackupLog
            };
    
    /// <summary>
    /// The null check happens here, so the private overload below can assume a non-null entity.
    /// That overload receives the identifier separately and translates it through the Id mapper.
    /// </summary>
    public static TeamMember Translate(TeamMemberInfoDtoV2 entity) => 
        entity == null ? 
            null :
            Translate(entity, entity.Id);

    /// <summary>
    /// Positional arguments must follow the TeamMember constructor's parameter order, and the DTO's
    /// Type and Country are passed as they are.
    /// </summary>
    private static TeamMember Translate(TeamMemberInfoDtoV2 entity, DataContracts.Id id) =>
        new(
            Translate(id),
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
            entity.License);

    /// <summary>
    /// Field names differ between the two sides: the DTO's Type comes from MemberType and its
    /// Country from NationalityCodeIoc.
    /// </summary>
    public static TeamMemberInfoDtoV2 Translate(TeamMember entity) =>
        entity == null ? 
            null : 
            new()
            {
                Id = Translate(entity.Id),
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
    
    /// <summary>
    /// Statistician ids are passed straight through rather than via the private Id mapper, and both
    /// directions return null for null input.
    /// </summary>
    public static Statistician Translate(StatisticianInfoDto entity) => 
        entity == null ? null : new Statistician(entity.Id, entity.Role, entity.Name, entity.Surname);

    public static StatisticianInfoDto Translate(Statistician entity) => 
        entity == null ? 
            null :
            new() {Id = entity.Id, Role = entity.Role, Name = entity.Name, Surname = entity.Surname};

    /// <summary>
    /// Null-propagating. The DTO fields are passed positionally, so their order must match the
    /// GeneralGameDetails constructor.
    /// </summary>
    public static GeneralGameDetails Translate(GeneralGameInfoDtoV2 value) =>
        value == null
            ? null
            : new GeneralGameDetails(
                Translate(value.Id),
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
                value.TimeZone);

    /// <summary>
    /// There is no null check here, unlike the inbound overload, so a null argument throws when its
    /// Id is read. The domain Number and ScheduledOnUtc fill the DTO's GameNumber and ScheduledOn.
    /// </summary>
    public static GeneralGameInfoDtoV2 Translate(GeneralGameDetails value) =>
        new()
        {
            Id = Translate(value.Id),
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

    /// <summary>
    /// Null-propagating. Only PossessionHandling needs its own translation, through the enum switch
    /// further down; every other field, AvailableTimeoutTypes included, passes through as is, in
    /// the constructor's parameter order.
    /// </summary>
    public static GameRules Translate(GameRulesInfoDto value) =>
        value == null ? 
            null : 
            new(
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
                Translate(value.PossessionHandling),
                value.IsDeadBallAfterJumpBallTeamRebound,
                value.IsDeadBallReboundAfterShotClockViolation,
                value.IsCourtLocationForTurnoverSupported,
                value.IsCourtLocationForFoulSupported,
                value.IsCourtLocationForShotSupported,
                value.IsTurnoverEnabled,
                value.IsBallPossessionEnabled,
                value.IsShootingDirectionEnabled,
                value.IsTeamBenchLocationEnabled);

    /// <summary>
    /// There is no null check, unlike the inbound overload, so a null argument throws on the first
    /// property read. AvailableTimeoutTypes is materialised with ToArray. Two DTO flags take
    /// differently named sources: IsDeadBallRegistrationEnabled comes from
    /// IsDeadBallReboundsRegistrationEnabled, and RegisterReboundForShotClockViolation comes from
    /// RegisterOffensiveReboundForShotClockViolation.
    /// </summary>
    public static GameRulesInfoDto Translate(GameRules value) =>
        new()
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
            PossessionHandling = Translate(value.PossessionHandling),
            IsDeadBallAfterJumpBallTeamRebound = value.IsDeadBallAfterJumpBallTeamRebound,
            IsDeadBallReboundAfterShotClockViolation = value.IsDeadBallReboundAfterShotClockViolation,
            IsCourtLocationForTurnoverSupported = value.IsCourtLocationForTurnoverSupported,
            IsCourtLocationForFoulSupported = value.IsCourtLocationForFoulSupported,
            IsCourtLocationForShotSupported = value.IsCourtLocationForShotSupported,
            IsTurnoverEnabled = value.IsTurnoverEnabled,
            IsBallPossessionEnabled = value.IsBallPossessionEnabled,
            IsShootingDirectionEnabled = value.IsShootingDirectionEnabled,
            IsTeamBenchLocationEnabled = value.IsTeamBenchLocationEnabled,
        };

    /// <summary>
    /// Null-propagating and positional, so argument order must match the TeamGeneralDetails
    /// constructor, and the identifier goes through the private Id mapper.
    /// </summary>
    public static TeamGeneralDetails Translate(TeamGeneralInfoDtoV2 value) =>
        value == null
            ? null
            : new TeamGeneralDetails(
                Translate(value.Id),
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
                value.IsExhibitionGame);

    /// <summary>
    /// A null LongCode becomes an empty string, so a team with no long code comes back as an empty
    /// string rather than null. Both colours are explicitly converted to string, which relies on
    /// whatever conversion their domain type supports.
    /// </summary>
    public static TeamGeneralInfoDtoV2 Translate(TeamGeneralDetails value) =>
        value == null
            ? null
            : new TeamGeneralInfoDtoV2
            {
                Id = Translate(value.Id),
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

    /// <summary>
    /// PossessionHandling maps its three members one to one in each direction, and any other value
    /// throws ArgumentOutOfRangeException. Both GameRules conversions call this pair, so an
    /// unlisted value makes either of them fail.
    /// </summary>
    public static PossessionHandling Translate(PossessionHandlingDto value) =>
        value switch
        {
            PossessionHandlingDto.Fiba => PossessionHandling.Fiba,
            PossessionHandlingDto.Meltania => PossessionHandling.Meltania,
            PossessionHandlingDto.None => PossessionHandling.None,
            _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
        };

    public static PossessionHandlingDto Translate(PossessionHandling value) =>
        value switch
        {
            PossessionHandling.Fiba => PossessionHandlingDto.Fiba,
            PossessionHandling.Meltania => PossessionHandlingDto.Meltania,
            PossessionHandling.None => PossessionHandlingDto.None,
            _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
        };
    
    /// <summary>
    /// Person roles map one to one, and an unlisted value throws ArgumentOutOfRangeException.
    /// </summary>
    public static PersonRoleDto Translate(PersonRole value) =>
        value switch
        {
            PersonRole.Player => PersonRoleDto.Player,
            PersonRole.TeamMember => PersonRoleDto.TeamMember,
            PersonRole.Official => PersonRoleDto.Official,
            _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
        };

    /// <summary>
    /// Passes null through and otherwise delegates to the non-nullable overload above, so both
    /// throw for the same unlisted values.
    /// </summary>
    public static PersonRoleDto? Translate(PersonRole? value) =>
        value.HasValue ? Translate(value.Value) : null;

    /// <summary>
    /// Inverse role mapping with the same three members, which keeps the round trip exact for every
    /// listed role.
    /// </summary>
    public static PersonRole Translate(PersonRoleDto value) =>
        value switch
        {
            PersonRoleDto.Player => PersonRole.Player,
            PersonRoleDto.TeamMember => PersonRole.TeamMember,
            PersonRoleDto.Official => PersonRole.Official,
            _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
        };

    /// <summary>
    /// Relative positions copy the game action id and the order in both directions, with no null
    /// handling on either side.
    /// </summary>
    public static GameActionRelativePosition Translate(GameActionRelativePositionDto value) =>
        new(value.GameActionId, value.Order);

    public static GameActionRelativePositionDto Translate(GameActionRelativePosition value) =>
        new(value.GameActionId, value.Order);

    /// <summary>
    /// LocationDto and Location map their three members both ways. Location is also the target of
    /// the Events.Location overload above, so two enums map into it.
    /// </summary>
    public static LocationDto Translate(Location value) =>
        value switch
        {
            Location.Undefined => LocationDto.Undefined,
            Location.Left => LocationDto.Left,
            Location.Right => LocationDto.Right,
            _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
        };

    public static Location Translate(LocationDto value) =>
        value switch
        {
            LocationDto.Undefined => Location.Undefined,
            LocationDto.Left => Location.Left,
            LocationDto.Right => Location.Right,
            _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
        };

    /// <summary>
    /// ShirtSet converts only outward to ShirtSetDto, and unlisted values throw
    /// ArgumentOutOfRangeException.
    /// </summary>
    public static ShirtSetDto Translate(ShirtSet value) =>
        value switch
        {
            ShirtSet.Unknown => ShirtSetDto.Unknown,
            ShirtSet.Home => ShirtSetDto.Home,
            ShirtSet.Away => ShirtSetDto.Away,
            _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
        };

    /// <summary>
    /// Copies the four identifier fields from DataContracts.Id into the unqualified Id. Being
    /// private, it is reached only through the player, official, team member, game and team
    /// overloads.
    /// </summary>
    private static Id Translate(DataContracts.Id value) => 
        new()
        {
            LiveStatsId = value.LiveStatsId,
            QuadeTraId = value.QuadeTraId,
            StatsEngineId = value.StatsEngineId,
            StatsEngineExternalId = value.StatsEngineExternalId
        };
    
    /// <summary>
    /// Mirror of the mapper above, copying the same four fields back into DataContracts.Id.
    /// </summary>
    private static DataContracts.Id Translate(Id value) => 
        new()
        {
            LiveStatsId = value.LiveStatsId,
            QuadeTraId = value.QuadeTraId,
            StatsEngineId = value.StatsEngineId,
            StatsEngineExternalId = value.StatsEngineExternalId
        };
}

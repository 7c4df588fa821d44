/*
 * Maps command-side values onto the domain and data-contract types, with one Translate overload
 * per source type so the compiler picks the mapping from the argument's type. Enums go through
 * ByName. Compound values are rebuilt constructor argument by argument, with their nested ids and
 * enums sent through the same overloads, and nullable enums keep null as null. Null input differs
 * per overload: ClockTime, CourtLocationInfo, InsertTime, Id and TeamGeneralInfo return null,
 * while the other reference-type overloads read members of value straight away.
 */
using System.Linq;
using System;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Rulesets;
using Commands = QuadeTra.LiveStats.Basketball.Domain.Commands;

namespace QuadeTra.LiveStats.Basketball.Domain.Translators;

/// <summary>
/// Turns the values of the commands into the values the fixture takes. The handlers call it both
/// as CommandModelTranslator.Translate(value) and as value.Translate(). An enum goes to the enum of
/// the same member names.
/// </summary>
internal static class CommandModelTranslator
{
    /// <summary>
    /// Copies game time and actual UTC time into the domain ClockTime. Both InsertTime overloads
    /// use it too, so a null clock time there yields an InsertTime with a null clock.
    /// </summary>
    public static ClockTime Translate(this Commands.ClockTime value) =>
        value == null ? null : new ClockTime(value.GameTime, value.ActualTimeUtc);

    public static TeamIdDto Translate(this Commands.TeamId value) => ByName<TeamIdDto>(value);

    /// <summary>
    /// The order is matched by name, so each member of the command's order enum needs a
    /// RelativeOrderDto member of identical spelling, or Enum.Parse throws.
    /// </summary>
    public static GameActionRelativePosition Translate(this Commands.GameActionRelativePosition value) =>
        new(value.GameActionId, ByName<RelativeOrderDto>(value.Order));

    /// <summary>
    /// A location without coordinates has no court point, only its area and points.
    /// </summary>
    public static CourtLocation Translate(this Commands.CourtLocationInfo value)
    {
        if (value == null)
        {
            return null;
        }

        var area = ByName<CourtAreaDto>(value.Area);
        var points = ByName<ScoringPointsDto>(value.Points);
        // A court point needs both coordinates: X = 3.5 with Y missing takes the second branch and
        // yields a location with only area and points.
        return value.X.HasValue && value.Y.HasValue
            ? new CourtLocation(new CourtPoint(value.X.Value, value.Y.Value), area, points)
            : new CourtLocation(area, points);
    }

    /// <summary>
    /// The period of the insert time takes its length from the game rules: a regular period or an
    /// overtime.
    /// </summary>
    public static InsertTime Translate(this Commands.InsertTime value, GameRules gameRules) =>
        value == null ? null : new InsertTime(Translate(value.ClockTime), gameRules.GetPeriod(value.Period.Number, value.Period.IsOvertime));

    public static InsertTime Translate(this Commands.InsertTime value, IGameRuleset gameRuleset)
    {
        if (value == null)
        {
            return null;
        }

        // Value on a null length throws InvalidOperationException, so the ruleset must define the
        // length this period needs. For example, PeriodLengthInSeconds 600 gives a 10-minute
        // period, and for an overtime, OverTimePeriodLengthInSeconds 300 gives 5 minutes.
        var lengthInSeconds = value.Period.IsOvertime
            ? gameRuleset.Game.OverTimePeriodLengthInSeconds.Value
            : gameRuleset.Game.PeriodLengthInSeconds.Value;
        return new InsertTime(Translate(value.ClockTime),
            new Period(value.Period.Number, TimeSpan.FromSeconds(lengthInSeconds), value.Period.IsOvertime));
    }

    public static ActionSubtypeDto Translate(this Commands.ActionSubtype value) => ByName<ActionSubtypeDto>(value);

    public static ShotTypeDto Translate(this Commands.ShotType value) => ByName<ShotTypeDto>(value);

    public static GameActions.AwardedFreeThrows Translate(this Commands.Fouls.AwardedFreeThrows value) => ByName<GameActions.AwardedFreeThrows>(value);

    /// <summary>
    /// Null stays null and never reaches ByName, whose value.ToString() would fail on a null
    /// reference.
    /// </summary>
    public static GameActions.AwardedFreeThrows? Translate(this Commands.Fouls.AwardedFreeThrows? value) =>
        value.HasValue ? Translate(value.Value) : null;

    public static Location Translate(this Commands.Location value) => ByName<Location>(value);

    public static PersonRoleDto Translate(this Commands.PersonRole value) => ByName<PersonRoleDto>(value);

    public static PersonRoleDto? Translate(this Commands.PersonRole? value) => value.HasValue ? Translate(value.Value) : null;

    public static MatchStartDelayReasonDto Translate(this Commands.MatchStartDelayReason value) => ByName<MatchStartDelayReasonDto>(value);

    public static MatchInterruptionReasonDto Translate(this Commands.MatchInterruptionReason value) => ByName<MatchInterruptionReasonDto>(value);

    public static HeadCoachChallengeOutcomeDto Translate(this Commands.HeadCoachChallenge.HeadCoachChallengeOutcome value) =>
        ByName<HeadCoachChallengeOutcomeDto>(value);

    public static HeadCoachChallengeSubTypeDto? Translate(this Commands.HeadCoachChallenge.HeadCoachChallengeSubType? value) =>
        value.HasValue ? ByName<HeadCoachChallengeSubTypeDto>(value.Value) : null;

    public static HeadCoachChallengeSubTypeDto Translate(this Commands.HeadCoachChallenge.HeadCoachChallengeSubType value) =>
        ByName<HeadCoachChallengeSubTypeDto>(value);

    /// <summary>
    /// A jump-ball situation reason becomes an action subtype, so every reason name must also be an
    /// ActionSubtypeDto member.
    /// </summary>
    public static ActionSubtypeDto Translate(this Commands.JumpBalls.JumpBallSituationReason value) => ByName<ActionSubtypeDto>(value);

    public static ShirtSet Translate(this Commands.GameSetup.ShirtSet value) => ByName<ShirtSet>(value);

    /// <summary>
    /// Only the role is converted; the other values pass through unchanged.
    /// </summary>
    public static Statistician Translate(this Commands.StatisticianInfo value) =>
        new(value.Id, ByName<StatisticianRoleDto>(value.Role), value.Name, value.Surname);

    public static OperatingMode Translate(this Commands.OperatingModeInfo value) =>
        new(value.IsBackupComputer, value.IsCapturingBackupLog);

    /// <summary>
    /// Builds a fresh domain Id from the four identifiers. A null command Id yields null, which the
    /// GeneralGameInfo, Official, Player and TeamMember mappings pass on.
    /// </summary>
    public static Id Translate(this Commands.Id value) =>
        value is null
            ? null
            : new Id
            {
                LiveStatsId = value.LiveStatsId,
                QuadeTraId = value.QuadeTraId,
                StatsEngineId = value.StatsEngineId,
                StatsEngineExternalId = value.StatsEngineExternalId
            };

    /// <summary>
    /// ScheduledOn is taken as the UTC schedule without conversion, and GameType and CourtType pass
    /// through unconverted; only Gender goes through ByName. A null command Id gives details with a
    /// null Id.
    /// </summary>
    public static GeneralGameDetails Translate(this Commands.GeneralGameInfo value) =>
        new(value.Id.Translate(), value.Number, value.CompetitionName, value.ScheduledOn, value.Country, value.City,
            value.Venue, value.Court, value.SpectatorsCount, value.VenueNameInternational, value.CompetitionNameInternational,
            value.LeagueAbbreviation, value.IsConferenceGame, ByName<GenderDto>(value.Gender), value.IsNeutralVenue,
            value.GameType, value.CourtType, value.TimeZone);

    /// <summary>
    /// The last argument is the negation of IsActive, so an active official passes false.
    /// TeamMember below negates it the same way, while Player passes IsActive as it is.
    /// </summary>
    public static Official Translate(this Commands.GameSetup.Official value) =>
        new(value.Id.Translate(), value.Pno, value.Name, value.Surname, value.InternationalName, value.InternationalSurname,
            ByName<OfficialTypeDto>(value.OfficialType), value.ShirtNumber, value.TvName, value.Nickname,
            value.NationalityCodeIoc, value.NamePronunciation, !value.IsActive);

    public static Player Translate(this Commands.GameSetup.Player value) =>
        new(value.Id.Translate(), value.Pno, value.Name, value.Surname, value.InternationalName, value.InternationalSurname,
            value.Position, value.ShirtNumber, value.IsCaptain, value.IsActive, value.Height, value.Classification,
            value.Gender, value.TvName, value.Dob, ByName<PlayerYearDto>(value.Year), value.Nickname, value.NationalityCode,
            value.NationalityCodeIoc, value.Nationality, value.NamePronunciation, value.ScoreboardName, value.SportClass,
            value.License);

    public static TeamMember Translate(this Commands.GameSetup.TeamMember value) =>
        new(value.Id.Translate(), value.Pno, value.Name, value.Surname, value.InternationalName, value.InternationalSurname,
            ByName<TeamMemberTypeDto>(value.Type), value.TvName, value.Nickname, value.NationalityCodeIoc,
            value.NamePronunciation, !value.IsActive, value.License);

    /// <summary>
    /// Null team info yields null rather than details; TeamAdvantage is matched by name.
    /// </summary>
    public static TeamGeneralDetails Translate(this Commands.GameSetup.TeamGeneralInfo value) =>
        value == null
            ? null
            : new(value.TeamId.Translate(), value.Name, value.ShortName, value.LongCode, value.ShortCode, value.PrimaryColor,
                value.SecondaryColor, value.NameInternational, value.ShortNameInternational, value.CodeInternational,
                value.Website, value.CompetitionWins, value.CompetitionLosses, value.ConferenceWins, value.ConferenceLosses,
                ByName<TeamAdvantageDto>(value.TeamAdvantage), value.IsExhibitionGame);

    /// <summary>
    /// Arguments go positionally into GameRules, so their order must follow its constructor. Each
    /// available timeout type goes through the Translate overload matching its element type, and
    /// possession handling per period is matched by name.
    /// </summary>
    public static GameRules Translate(this Commands.GameRulesInfo value) =>
        new(value.NumberOfPeriods, value.PeriodLength, value.OverTimePeriodLength, value.BreakPeriodLength,
            value.BreakHalfLength, value.ShotClockLength, value.NumberOfAllowedTechnicalFouls, value.EfficiencyFormula,
            value.NumberOfAllowedPersonalFouls, value.NumberOfTeamFoulsBeforeOneAndOne, value.NumberOfTeamFoulsBeforeBonus,
            value.TimeoutCountingStyle, value.MaxTimeoutsCountPeriod1, value.MaxTimeoutsCountPeriod2,
            value.MaxTimeoutsCountPeriod3, value.MaxTimeoutsCountPeriod4, value.MaxTimeoutsCountHalf1,
            value.MaxTimeoutsCountHalf2, value.MaxTimeoutsCountOvertime,
            value.AvailableTimeoutTypes.Select(Translate), value.IsDeadBallRegistrationEnabled,
            value.JumpBallStartsOvertimePeriods, value.UseShotClockViolationInsteadOf24Sec,
            ByName<PossessionHandling>(value.PossessionHandlingPerPeriod), value.IsDeadBallAfterJumpBallTeamRebound,
            value.IsDeadBallReboundAfterShotClockViolation, value.IsTurnoverCourtLocationSupported,
            value.IsFoulCourtLocationSupported, value.IsShotCourtLocationSupported, value.IsTurnoverEnabled,
            value.IsBallPossessionEnabled, value.IsShootingDirectionEnabled, value.IsTeamBenchLocationEnabled);

    /// <summary>
    /// Converts an enum by member name, not by number: a source member named X parses to the target
    /// member X whatever its numeric value. The parse is case-sensitive and throws
    /// ArgumentException for a name the target lacks. A source value outside its enum's named
    /// members formats as digits, which Enum.Parse accepts as that number.
    /// </summary>
    private static TTarget ByName<TTarget>(Enum value) where TTarget : struct, Enum =>
        Enum.Parse<TTarget>(value.ToString());
}

/*
 * Converts the V1 setup, schedule, standing and match-information models into their V2
 * counterparts through extension methods on the V1 types. The public Extract methods are the entry
 * points. They hand nested objects to private Map and Extract helpers, which build each V2 object
 * one field at a time. Every V2 identifier comes from a function the caller passes in, so the
 * translator never invents or looks up ids itself. Nothing is shared between calls, and calls can
 * come in any order. Enum values are converted name by name. A null or unrecognised value becomes
 * null instead of throwing.
 */
using System;
using System.Globalization;
using System.Linq;
using QuadeTra.LiveStats.Basketball.LocalStorage.Models;
using V1 = QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Providers;

/// <summary>
/// Holds no state, so each method's result depends only on its arguments and on what the
/// caller-supplied id functions return for them.
/// </summary>
public static class SetupDataV1Translator
{
    /// <summary>
    /// Maps a V1 staff record to a V2 staff record whose id comes from extractId. DateOfBirth and
    /// Gender are always set to null because the V1 record has no value to carry over. The fields
    /// match ExtractTeamMember, which is the private path used for staff inside a team.
    /// </summary>
    public static Models.V2.Staff ExtractOfficial(this Models.V1.Staff source, 
        Func<Models.V1.Staff, Models.V2.Id> extractId) => 
        new()
        {
            Id = extractId(source),
            StaffType = source.StaffType.MapStaffType(),
            SubStaffType = source.SubStaffType,
            StaffOrder = source.StaffOrder,
            FirstName = source.FirstName,
            FamilyName = source.FamilyName,
            DateOfBirth = null,
            Gender = null,
            ShirtNumber = source.ShirtNumber,
            TvName = source.TvName,
            InternationalFamilyName = source.InternationalFamilyName,
            InternationalFirstName = source.InternationalFirstName,
            NickName = source.NickName,
            NamePronunciation = source.NamePronunciation,
            NationalityCode = source.NationalityCode,
            Nationality = source.Nationality,
            NationalityCodeIoc = source.NationalityCodeIoc
        };

    /// <summary>
    /// Pairs each V1 staff type with the V2 member of the same name. Null stays null, and a value
    /// outside the listed members (for example a number cast to the enum) also becomes null rather
    /// than raising an error. A member added to either enum needs a new arm here, or it will
    /// silently map to null.
    /// </summary>
    private static Models.V2.StaffType? MapStaffType(this V1.StaffType? source) =>
        source switch
        {
            null => null,
            V1.StaffType.Captain => Models.V2.StaffType.Captain,
            V1.StaffType.ViceCaptain => Models.V2.StaffType.ViceCaptain,
            V1.StaffType.HeadCoach => Models.V2.StaffType.HeadCoach,
            V1.StaffType.Coach => Models.V2.StaffType.Coach,
            V1.StaffType.AssistantCoach => Models.V2.StaffType.AssistantCoach,
            V1.StaffType.Umpire => Models.V2.StaffType.Umpire,
            V1.StaffType.CrewChief => Models.V2.StaffType.CrewChief,
            V1.StaffType.TechnicalDelegate => Models.V2.StaffType.TechnicalDelegate,
            V1.StaffType.Referee => Models.V2.StaffType.Referee,
            V1.StaffType.Team => Models.V2.StaffType.Team,
            V1.StaffType.MedicalStaff => Models.V2.StaffType.MedicalStaff,
            V1.StaffType.MatchOfficial => Models.V2.StaffType.MatchOfficial,
            V1.StaffType.Commissioner => Models.V2.StaffType.Commissioner,
            V1.StaffType.Statistician => Models.V2.StaffType.Statistician,
            V1.StaffType.AssistantReferee => Models.V2.StaffType.AssistantReferee,
            V1.StaffType.ReserveReferee => Models.V2.StaffType.ReserveReferee,
            V1.StaffType.ReserveAssistantReferee => Models.V2.StaffType.ReserveAssistantReferee,
            V1.StaffType.Scorekeeper => Models.V2.StaffType.Scorekeeper,
            V1.StaffType.AssistantScorekeeper => Models.V2.StaffType.AssistantScorekeeper,
            V1.StaffType.Timekeeper => Models.V2.StaffType.Timekeeper,
            _ => null
        };

    /// <summary>
    /// Never returns null. If source is null, the null-conditional chain makes every property null,
    /// and the caller gets an empty V2 Setup instead of no object. If source exists but Periods or
    /// Timeouts is null, the extension helpers are still called with null and return null for that
    /// part only.
    /// </summary>
    public static Models.V2.Setup ExtractSetup(this Models.V1.Setup source) =>
        new()
        {
            Periods = source?.Periods.MapPeriods(),
            ShotClock = source?.ShotClock,
            FoulsPersonal = source?.FoulsPersonal,
            FoulsTechnical = source?.FoulsTechnical,
            FoulsBeforeBonus = source?.FoulsBeforeBonus,
            SinBinTime = source?.SinBinTime,
            WarmupTime = source?.WarmupTime,
            Timeouts = source?.Timeouts.MapTimeouts(),
            CustomEfficiencyFormula = source?.CustomEfficiencyFormula
        };

    /// <summary>
    /// Copies the period settings one to one. A null V1 object gives null, so a setup without
    /// period data keeps no period data.
    /// </summary>
    private static Models.V2.Periods? MapPeriods(this V1.Periods? source) =>
        source is not null
            ? new Models.V2.Periods
            {
                NumberOfPeriods = source.NumberOfPeriods,
                PeriodLength = source.PeriodLength,
                ExtraTime = source.ExtraTime,
                ExtraTimeLength = source.ExtraTimeLength,
                BreakPeriod = source.BreakPeriod,
                BreakHalfTime = source.BreakHalfTime
            }
            : null;

    /// <summary>
    /// Copies the per-period, per-half, extra-time and allowed timeout counts unchanged. Only the
    /// style is translated, through MapTimeoutsStyle, so an unknown style yields a Timeouts object
    /// whose style is null while the counts remain.
    /// </summary>
    private static Models.V2.Timeouts? MapTimeouts(this V1.Timeouts? source) =>
        source is not null
            ? new Models.V2.Timeouts
            {
                TimeoutsStyle = source.TimeoutsStyle.MapTimeoutsStyle(),
                TimeoutsPeriod1 = source.TimeoutsPeriod1,
                TimeoutsPeriod2 = source.TimeoutsPeriod2,
                TimeoutsPeriod3 = source.TimeoutsPeriod3,
                TimeoutsPeriod4 = source.TimeoutsPeriod4,
                TimeoutsHalf1 = source.TimeoutsHalf1,
                TimeoutsHalf2 = source.TimeoutsHalf2,
                TimeoutsExtraTime = source.TimeoutsExtraTime,
                TimeoutsAllowed = source.TimeoutsAllowed
            }
            : null;

    /// <summary>
    /// Three known styles map across. Null or any unlisted value becomes null.
    /// </summary>
    private static Models.V2.TimeoutsStyle? MapTimeoutsStyle(this V1.TimeoutsStyle? source) =>
        source switch
        {
            null => null,
            V1.TimeoutsStyle.Half => Models.V2.TimeoutsStyle.Half,
            V1.TimeoutsStyle.Period => Models.V2.TimeoutsStyle.Period,
            V1.TimeoutsStyle.Unlimited => Models.V2.TimeoutsStyle.Unlimited,
            _ => null
        };

    /// <summary>
    /// Builds a V2 standing row. extractTeamId receives the whole standing, not a team object, so
    /// the caller must derive the team id from the standing's own fields. The match type passes
    /// through MapMatchType, and the other values are copied as they stand.
    /// </summary>
    public static Models.V2.Standing ExtractStanding(this Models.V1.Standing source, Func<V1.Standing, Models.V2.Id> extractTeamId) =>
        new()
        {
            TeamId = extractTeamId(source),
            TeamName = source.TeamName,
            TeamNickame = source.TeamNickame,
            TeamCode = source.TeamCode,
            TeamNameInternational = source.TeamNameInternational,
            TeamNicknameInternational = source.TeamNicknameInternational,
            TeamCodeInternational = source.TeamCodeInternational,
            RoundNumber = source.RoundNumber,
            MatchType = source.MatchType.MapMatchType(),
            PoolNumber = source.PoolNumber,
            PhaseName = source.PhaseName,
            Position = source.Position,
            Played = source.Played,
            Won = source.Won,
            Lost = source.Lost,
            Drawn = source.Drawn,
            StandingPoints = source.StandingPoints
        };

    /// <summary>
    /// Unlike ExtractMatch, the V1 schedule stores its times as text, so both are parsed here.
    /// Three id functions cover the match, the venue and each competitor, and extractVenueId is
    /// called even when the venue name is empty. A null competitor list becomes an empty array, so
    /// consumers can enumerate Competitors without a null check.
    /// </summary>
    public static Models.V2.ScheduleMatch ExtractScheduledMatch(this V1.ScheduleMatch source,
        Func<V1.ScheduleMatch, Models.V2.Id> extractMatchId,
        Func<V1.ScheduleMatch, Models.V2.Id> extractVenueId,
        Func<V1.ScheduleMatchCompetitor, Models.V2.Id> extractMatchCompetitorId) =>
        new()
        {
            Id = extractMatchId(source),
            MatchNumber = source.MatchNumber,
            MatchName = source.MatchName,
            MatchTime = DateTime.TryParse(source.MatchTime, out var time) ? time : null,
            MatchTimeUtc = DateTime.TryParse(source.MatchTimeUtc, null, DateTimeStyles.AdjustToUniversal, out var utc) ? utc : null,
            PhaseName = source.PhaseName,
            PoolNumber = source.PoolNumber,
            RoundDescription = source.RoundDescription,
            RoundNumber = source.RoundNumber,
            MatchType = source.MatchType.MapMatchType(),
            MatchStatus = source.MatchStatus.MapMatchStatus(),
            VenueId = extractVenueId(source),
            VenueName = source.VenueName,
            Competitors = source.Competitors?.Select(c => c.MapScheduleMatchCompetitor(extractMatchCompetitorId)).ToArray() ?? Array.Empty<Models.V2.ScheduleMatchCompetitor>()
        };

    /// <summary>
    /// Maps one competitor of a scheduled match. Its id comes from the caller's function, and its
    /// completion status is translated through MapCompletionStatus. The score strings are copied as
    /// text without being parsed.
    /// </summary>
    private static Models.V2.ScheduleMatchCompetitor MapScheduleMatchCompetitor(this V1.ScheduleMatchCompetitor source,
        Func<V1.ScheduleMatchCompetitor, Models.V2.Id> extractMatchCompetitorId) =>
        new()
        {
            Id = extractMatchCompetitorId(source),
            ScoreString = source.ScoreString,
            ScoreSecondaryString = source.ScoreSecondaryString,
            IsHomeCompetitor = source.IsHomeCompetitor,
            CompletionStatus = source.CompletionStatus.MapCompletionStatus(),
            ResultPlacing = source.ResultPlacing,
            IsDrawn = source.IsDrawn,
            TeamName = source.TeamName,
            TeamCode = source.TeamCode,
            TeamNameInternational = source.TeamNameInternational,
            TeamCodeInternational = source.TeamCodeInternational
        };

    /// <summary>
    /// Covers the five listed match states. Null or any other value maps to null, so a missing or
    /// unrecognised status is indistinguishable in V2.
    /// </summary>
    private static Models.V2.MatchStatus? MapMatchStatus(this V1.MatchStatus? source) =>
        source switch
        {
            null => null,
            V1.MatchStatus.Scheduled => Models.V2.MatchStatus.Scheduled,
            V1.MatchStatus.InProgress => Models.V2.MatchStatus.InProgress,
            V1.MatchStatus.Complete => Models.V2.MatchStatus.Complete,
            V1.MatchStatus.Cancelled => Models.V2.MatchStatus.Cancelled,
            V1.MatchStatus.Postponed => Models.V2.MatchStatus.Postponed,
            _ => null
        };

    /// <summary>
    /// The V1 member spelled Forfeitagainst is paired with the V2 member ForfeitAgainst, because
    /// the mapping goes by member, not by spelling. Any unlisted value maps to null.
    /// </summary>
    private static Models.V2.CompletionStatus? MapCompletionStatus(this V1.CompletionStatus? source) =>
        source switch
        {
            null => null,
            V1.CompletionStatus.NotComplete => Models.V2.CompletionStatus.NotComplete,
            V1.CompletionStatus.Complete => Models.V2.CompletionStatus.Complete,
            V1.CompletionStatus.Forfeit => Models.V2.CompletionStatus.Forfeit,
            V1.CompletionStatus.Forfeitagainst => Models.V2.CompletionStatus.ForfeitAgainst,
            _ => null
        };

    /// <summary>
    /// Returns a MatchInformation even when source is null, with every part then null. Each of the
    /// match, league, competition and venue is extracted independently, so a missing one leaves
    /// only its own property null. Both teams are searched for in the same TeamsCollection: TeamOne
    /// is the entry whose TeamNumber is 1 and TeamTwo the entry whose TeamNumber is 2.
    /// </summary>
    public static Models.V2.MatchInformation ExtractMatchInformation(this V1.MatchInformation source,
        Func<V1.Match, Models.V2.Id> extractMatchId,
        Func<V1.League, Models.V2.Id> extractLeagueId,
        Func<V1.Competition, Models.V2.Id> extractCompetitionId,
        Func<V1.Venue, Models.V2.Id> extractVenueId,
        Func<V1.Team, Models.V2.Id> extractTeamId,
        Func<V1.Player, Models.V2.Id> extractPlayerId,
        Func<V1.Staff, Models.V2.Id> extractStaffMemberId) =>
        new()
        {
            Match = source?.Match?.ExtractMatch(extractMatchId),
            League = source?.League?.ExtractLeague(extractLeagueId),
            Competition = source?.Competition?.ExtractCompetition(extractCompetitionId),
            Venue = source?.Venue?.ExtractVenue(extractVenueId),
            TeamOne = source?.Teams?.TeamsCollection?.ExtractTeam(1, extractTeamId, extractPlayerId, extractStaffMemberId),
            TeamTwo = source?.Teams?.TeamsCollection?.ExtractTeam(2, extractTeamId, extractPlayerId, extractStaffMemberId)
        };

    /// <summary>
    /// Returns null for a null match. Otherwise the id comes from extractId. MatchTime and
    /// MatchTimeUtc are copied without parsing, unlike in ExtractScheduledMatch. The match number
    /// becomes the text GameNumber through ToString. Match type and court type are translated
    /// through their Map helpers.
    /// </summary>
    public static Models.V2.Match? ExtractMatch(this V1.Match? source, Func<V1.Match, Models.V2.Id> extractId) =>
        source is not null
            ? new Models.V2.Match
            {
                Id = extractId(source),
                MatchTime = source.MatchTime,
                MatchTimeUtc = source.MatchTimeUtc,
                MatchName = source.MatchName,
                GameNumber = source.MatchNumber.ToString(),
                PhaseName = source.PhaseName,
                PoolNumber = source.PoolNumber,
                RoundDescription = source.RoundDescription,
                RoundNumber = source.RoundNumber,
                MatchType = source.MatchType.MapMatchType(),
                TwitterHashTag = source.TwitterHashTag,
                IsConferenceGame = source.IsConferenceGame,
                AtNeutralVenue = source.AtNeutralVenue,
                CourtType = source.CourtType.MapCourtType(),
            }
            : null;

    /// <summary>
    /// Only Regular, PreSeason and Finals are recognised. Null or any other value yields null.
    /// </summary>
    private static Models.V2.MatchType? MapMatchType(this V1.MatchType? source) =>
        source switch
        {
            null => null,
            V1.MatchType.Regular => Models.V2.MatchType.Regular,
            V1.MatchType.PreSeason => Models.V2.MatchType.PreSeason,
            V1.MatchType.Finals => Models.V2.MatchType.Finals,
            _ => null
        };

    /// <summary>
    /// The source parameter is not nullable, but the result is: the three listed courts map by name
    /// and anything else becomes null. A V1 match therefore always offers a court value, and V2 may
    /// still end up with none.
    /// </summary>
    private static Models.V2.CourtType? MapCourtType(this V1.CourtType source) =>
        source switch
        {
            V1.CourtType.Fiba => Models.V2.CourtType.Fiba,
            V1.CourtType.AltavanNew => Models.V2.CourtType.AltavanNew,
            V1.CourtType.AltavanOld => Models.V2.CourtType.AltavanOld,
            _ => null
        };

    /// <summary>
    /// Returns null for a null league. The region is translated through MapGeographicRegion and the
    /// logo through MapImage, so either can come out null on its own while the rest of the league
    /// is filled.
    /// </summary>
    private static Models.V2.League? ExtractLeague(this V1.League? source, Func<V1.League, Models.V2.Id> extractId) =>
        source is not null
            ? new Models.V2.League
            {
                Id = extractId(source),
                LeagueName = source.LeagueName,
                LeagueAbbrev = source.LeagueAbbrev,
                LeagueNameInternational = source.LeagueNameInternational,
                LeagueAbbrevInternational = source.LeagueAbbrevInternational,
                Country = source.Country,
                CountryCode = source.CountryCode,
                CountryCodeIoc = source.CountryCodeIoc,
                GeographicRegion = source.GeographicRegion.MapGeographicRegion(),
                Logo = source.Logo.MapImage()
            }
            : null;

    /// <summary>
    /// Four regions map by name. Null or any other value becomes null.
    /// </summary>
    private static Models.V2.GeographicRegion? MapGeographicRegion(this V1.GeographicRegion? source) =>
        source switch
        {
            null => null,
            V1.GeographicRegion.International => Models.V2.GeographicRegion.International,
            V1.GeographicRegion.State => Models.V2.GeographicRegion.State,
            V1.GeographicRegion.National => Models.V2.GeographicRegion.National,
            V1.GeographicRegion.Local => Models.V2.GeographicRegion.Local,
            _ => null
        };

    /// <summary>
    /// Maps the four image slots T1, S1, M1 and L1 separately. A missing slot is null in V2 while
    /// the other slots are still filled, and a null image gives null.
    /// </summary>
    private static Models.V2.Image? MapImage(this V1.Image? source) =>
        source is not null
            ? new Models.V2.Image
            {
                T1 = source.T1.MapImageInfo(),
                S1 = source.S1.MapImageInfo(),
                M1 = source.M1.MapImageInfo(),
                L1 = source.L1.MapImageInfo()
            }
            : null;

    /// <summary>
    /// Copies the URL, dimensions, size and byte content of one image entry. A null entry gives
    /// null.
    /// </summary>
    private static Models.V2.ImageInfo? MapImageInfo(this V1.ImageInfo? source) =>
        source is not null
            ? new Models.V2.ImageInfo
            {
                Url = source.Url,
                Width = source.Width,
                Height = source.Height,
                Size = source.Size,
                Bytes = source.Bytes
            }
            : null;

    /// <summary>
    /// Returns null for a null competition. Standard, gender and age group pass through their own
    /// Map helpers. Images is always an empty array, whatever the source holds.
    /// </summary>
    public static Models.V2.Competition? ExtractCompetition(this V1.Competition? source,
        Func<V1.Competition, Models.V2.Id> extractId) =>
        source is not null
            ? new Models.V2.Competition
            {
                Id = extractId(source),
                CompetitionName = source.CompetitionName,
                CompetitionAbbrev = source.CompetitionAbbrev,
                CompetitionNameInternational = source.CompetitionNameInternational,
                CompetitionAbbrevInternational = source.CompetitionAbbrevInternational,
                Standard = source.Standard.MapStandard(),
                Twitter = source.Twitter,
                Gender = source.Gender.MapCompetitionGender(),
                Year = source.Year,
                AgeGroup = source.AgeGroup.MapAgeGroup(),
                Images = Array.Empty<Models.V2.ImageInfo>()
            }
            : null;

    /// <summary>
    /// Each of the eleven listed standards maps to the V2 member of the same name. Null or an
    /// unlisted value becomes null.
    /// </summary>
    private static Models.V2.CompetitionStandard? MapStandard(this V1.CompetitionStandard? source) =>
        source switch
        {
            null => null,
            V1.CompetitionStandard.GrassRoots => Models.V2.CompetitionStandard.GrassRoots,
            V1.CompetitionStandard.Olympics => Models.V2.CompetitionStandard.Olympics,
            V1.CompetitionStandard.WorldChampionships => Models.V2.CompetitionStandard.WorldChampionships,
            V1.CompetitionStandard.ZoneChampionships => Models.V2.CompetitionStandard.ZoneChampionships,
            V1.CompetitionStandard.NoncontinentalChampionships => Models.V2.CompetitionStandard.NoncontinentalChampionships,
            V1.CompetitionStandard.Friendlies => Models.V2.CompetitionStandard.Friendlies,
            V1.CompetitionStandard.International => Models.V2.CompetitionStandard.International,
            V1.CompetitionStandard.Region => Models.V2.CompetitionStandard.Region,
            V1.CompetitionStandard.Elite => Models.V2.CompetitionStandard.Elite,
            V1.CompetitionStandard.Tier2 => Models.V2.CompetitionStandard.Tier2,
            V1.CompetitionStandard.Tier3 => Models.V2.CompetitionStandard.Tier3,
            _ => null
        };

    /// <summary>
    /// Male, Female and Mixed map across. Null or any other value becomes null.
    /// </summary>
    private static Models.V2.CompetitionGender? MapCompetitionGender(this V1.CompetitionGender? source) =>
        source switch
        {
            null => null,
            V1.CompetitionGender.Male => Models.V2.CompetitionGender.Male,
            V1.CompetitionGender.Female => Models.V2.CompetitionGender.Female,
            V1.CompetitionGender.Mixed => Models.V2.CompetitionGender.Mixed,
            _ => null
        };

    /// <summary>
    /// Junior, Senior and Masters map across. Null or any other value becomes null.
    /// </summary>
    private static Models.V2.AgeGroup? MapAgeGroup(this V1.AgeGroup? source) =>
        source switch
        {
            null => null,
            V1.AgeGroup.Junior => Models.V2.AgeGroup.Junior,
            V1.AgeGroup.Senior => Models.V2.AgeGroup.Senior,
            V1.AgeGroup.Masters => Models.V2.AgeGroup.Masters,
            _ => null
        };

    /// <summary>
    /// Returns null for a null venue. City is always null because nothing in V1 is mapped to it.
    /// Latitude and longitude are converted with an explicit cast to nullable decimal, so a null
    /// coordinate stays null. The remaining fields are copied.
    /// </summary>
    public static Models.V2.Venue? ExtractVenue(this V1.Venue? source, Func<V1.Venue, Models.V2.Id> extractId) =>
        source is not null
            ? new Models.V2.Venue
            {
                Id = extractId(source),
                VenueName = source.VenueName,
                VenueCode = source.VenueCode,
                VenueNickname = source.VenueNickname,
                VenueNameInternational = source.VenueNameInternational,
                VenueCodeInternational = source.VenueCodeInternational,
                VenueNicknameInternational = source.VenueNicknameInternational,
                CountryCode = source.CountryCode,
                CountryCodeIoc = source.CountryCodeIoc,
                Country = source.Country,
                Suburb = source.Suburb,
                City = null,
                LocationName = source.LocationName,
                Latitude = (decimal?)source.Latitude,
                Longitude = (decimal?)source.Longitude,
                SurfaceName = source.SurfaceName,
                SeatingCapacity = source.SeatingCapacity,
                Timezone = source.Timezone
            }
            : null;

    /// <summary>
    /// index is matched against each team's TeamNumber, not used as a position in the array. For
    /// example, an array holding teams numbered 2 and 1 returns its second element when index is 1.
    /// </summary>
    public static Models.V2.Team? ExtractTeam(this V1.Team[]? teamsCollection, int index,
        Func<V1.Team, Models.V2.Id> extractTeamId,
        Func<V1.Player, Models.V2.Id> extractPlayerId,
        Func<V1.Staff, Models.V2.Id> extractStaffMemberId)
    {
        // FirstOrDefault keeps the first entry with a matching TeamNumber, so if two teams share a
        // number, the later one is never returned.
        var source = teamsCollection?.FirstOrDefault(x => x.TeamNumber == index);
        // Either the collection is null or no team carries the requested number.
        if (source is null)
        {
            // Returning null lets ExtractMatchInformation leave that team slot empty without
            // throwing.
            return null;
        }

        // Details is always created. When the V1 team has no Details, every field in it is null
        // except Id, which still comes from extractTeamId for the team. The null-conditional on
        // Details also skips MapImage for the logo. A null player or staff list becomes an empty
        // array, and each statistics block maps to null when absent.
        return new Models.V2.Team
        {
            Details = new Models.V2.TeamDetails
            {
                Id = extractTeamId(source),
                TeamName = source.Details?.TeamName,
                TeamNickname = source.Details?.TeamNickname,
                TeamCode = source.Details?.TeamCode,
                TeamNameInternational = source.Details?.TeamNameInternational,
                TeamNicknameInternational = source.Details?.TeamNicknameInternational,
                TeamCodeInternational = source.Details?.TeamCodeInternational,
                Country = source.Details?.Country,
                CountryCode = source.Details?.CountryCode,
                CountryCodeIoc = source.Details?.CountryCodeIoc,
                InternationalReference = source.Details?.InternationalReference,
                Website = source.Details?.Website,
                IsExhibition = source.Details?.IsExhibition,
                Logo = source.Details?.Logo.MapImage()
            },
            Players = source.Players?.Select(x => x.ExtractPlayer(extractPlayerId)).ToArray() ?? Array.Empty<Models.V2.Player>(),
            Staff = source.Staff?.Select(x => x.ExtractTeamMember(extractStaffMemberId)).ToArray() ?? Array.Empty<Models.V2.Staff>(),
            CompetitionStatistics = source.CompetitionStatistics.ExtractTeamStatistics(),
            ConferenceStatistics = source.ConferenceStatistics.ExtractTeamStatistics()
        };
    }

    /// <summary>
    /// Maps one player. The id comes from the caller and the photo goes through MapImage. Details
    /// is always non-null, even when V1 has none. Statistics may be null. Gender goes through
    /// MapGender. DateOfBirth is copied here, whereas the staff mappings always set it to null.
    /// </summary>
    private static Models.V2.Player ExtractPlayer(this V1.Player source, Func<V1.Player, Models.V2.Id> extractPlayerId) =>
        new()
        {
            Id = extractPlayerId(source),
            Pno = source.Pno,
            FamilyName = source.FamilyName,
            FirstName = source.FirstName,
            Height = source.Height,
            SportClass = source.SportClass,
            ShirtNumber = source.ShirtNumber,
            PlayingPosition = source.PlayingPosition,
            ScoreboardName = source.ScoreboardName,
            Website = source.Website,
            InternationalReference = source.InternationalReference,
            Photo = source.Photo.MapImage(),
            Details = source.Details.MapPlayerDetails(),
            Statistics = source.Statistics.MapStatistics(),
            IsStarter = source.IsStarter,
            TvName = source.TvName,
            InternationalFamilyName = source.InternationalFamilyName,
            InternationalFirstName = source.InternationalFirstName,
            NickName = source.NickName,
            NamePronunciation = source.NamePronunciation,
            NationalityCode = source.NationalityCode,
            NationalityCodeIoc = source.NationalityCodeIoc,
            Nationality = source.Nationality,
            DateOfBirth = source.DateOfBirth,
            Gender = source.Gender.MapGender(),
            HomeShirtNumber = source.HomeShirtNumber,
            AwayShirtNumber = source.AwayShirtNumber
        };

    /// <summary>
    /// Always returns an object. With a null source the null-conditional makes PlayerYear null, so
    /// consumers can read Details.PlayerYear without first checking Details.
    /// </summary>
    private static Models.V2.PlayerDetails MapPlayerDetails(this V1.PlayerDetails? source) =>
        new()
        {
            PlayerYear = source?.PlayerYear.MapPlayerEnrollmentYear(),
        };

    /// <summary>
    /// The four listed enrollment years map by name. Null or any other value becomes null.
    /// </summary>
    private static Models.V2.PlayerEnrollmentYear? MapPlayerEnrollmentYear(this V1.PlayerEnrollmentYear? source) =>
        source switch
        {
            null => null,
            V1.PlayerEnrollmentYear.Freshman => Models.V2.PlayerEnrollmentYear.Freshman,
            V1.PlayerEnrollmentYear.Sophomore => Models.V2.PlayerEnrollmentYear.Sophomore,
            V1.PlayerEnrollmentYear.Junior => Models.V2.PlayerEnrollmentYear.Junior,
            V1.PlayerEnrollmentYear.Senior => Models.V2.PlayerEnrollmentYear.Senior,
            _ => null
        };

    /// <summary>
    /// Moves each S-prefixed V1 counter, percentage and efficiency value to the V2 property without
    /// the prefix, for example SPoints to Points. The values are not recalculated, so percentages
    /// stay exactly as V1 stored them. A null source gives null.
    /// </summary>
    private static Models.V2.Statistics? MapStatistics(this V1.Statistics? source) =>
        source is not null
            ? new Models.V2.Statistics()
            {
                Assists = source.SAssists,
                Blocks = source.SBlocks,
                BlocksReceived = source.SBlocksReceived,
                ReboundsTotal = source.SReboundsTotal,
                ReboundsOffensive = source.SReboundsOffensive,
                ReboundsDefensive = source.SReboundsDefensive,
                FoulsTotal = source.SFoulsTotal,
                FoulsPersonal = source.SFoulsPersonal,
                FoulsOffensive = source.SFoulsOffensive,
                FoulsOn = source.SFoulsOn,
                Games = source.SGames,
                Steals = source.SSteals,
                Turnovers = source.STurnovers,
                TwoPointersMade = source.STwoPointersMade,
                TwoPointersAttempted = source.STwoPointersAttempted,
                ThreePointersMade = source.SThreePointersMade,
                ThreePointersAttempted = source.SThreePointersAttempted,
                Points = source.SPoints,
                Minutes = source.SMinutes,
                FreeThrowsMade = source.SFreeThrowsMade,
                FreeThrowsAttempted = source.SFreeThrowsAttempted,
                FieldGoalsAttempted = source.SFieldGoalsAttempted,
                FieldGoalsMade = source.SFieldGoalsMade,
                Efficiency = source.SEfficiency,
                PlusMinusPoints = source.SPlusMinusPoints,
                FieldGoalsPercentage = source.SFieldGoalsPercentage,
                FreeThrowsPercentage = source.SFreeThrowsPercentage,
                ThreePointersPercentage = source.SThreePointersPercentage,
                TwoPointersPercentage = source.STwoPointersPercentage
            }
            : null;

    /// <summary>
    /// Does the same field mapping as ExtractOfficial and is reached only through ExtractTeam for
    /// each staff entry. DateOfBirth and Gender are always null.
    /// </summary>
    private static Models.V2.Staff ExtractTeamMember(this V1.Staff source, Func<V1.Staff, Models.V2.Id> extractId) =>
        new()
        {
            Id = extractId(source),
            StaffType = source.StaffType.MapStaffType(),
            SubStaffType = source.SubStaffType,
            StaffOrder = source.StaffOrder,
            FirstName = source.FirstName,
            FamilyName = source.FamilyName,
            ShirtNumber = source.ShirtNumber,
            TvName = source.TvName,
            InternationalFamilyName = source.InternationalFamilyName,
            InternationalFirstName = source.InternationalFirstName,
            NickName = source.NickName,
            NamePronunciation = source.NamePronunciation,
            NationalityCode = source.NationalityCode,
            Nationality = source.Nationality,
            NationalityCodeIoc = source.NationalityCodeIoc,
            DateOfBirth = null,
            Gender = null
        };

    /// <summary>
    /// Uses the same prefix-stripping mapping as MapStatistics, plus SWins and SLosses for Wins and
    /// Losses, which only team statistics carry. A null source gives null, which ExtractTeam relies
    /// on for teams without competition or conference data.
    /// </summary>
    private static Models.V2.TeamStatistics? ExtractTeamStatistics(this V1.TeamStatistics? source) =>
        source is not null
            ? new Models.V2.TeamStatistics
            {
                Assists = source.SAssists,
                Blocks = source.SBlocks,
                BlocksReceived = source.SBlocksReceived,
                ReboundsTotal = source.SReboundsTotal,
                ReboundsOffensive = source.SReboundsOffensive,
                ReboundsDefensive = source.SReboundsDefensive,
                FoulsTotal = source.SFoulsTotal,
                FoulsPersonal = source.SFoulsPersonal,
                FoulsOffensive = source.SFoulsOffensive,
                FoulsOn = source.SFoulsOn,
                Games = source.SGames,
                Steals = source.SSteals,
                Turnovers = source.STurnovers,
                TwoPointersMade = source.STwoPointersMade,
                TwoPointersAttempted = source.STwoPointersAttempted,
                ThreePointersMade = source.SThreePointersMade,
                ThreePointersAttempted = source.SThreePointersAttempted,
                Points = source.SPoints,
                Minutes = source.SMinutes,
                FreeThrowsMade = source.SFreeThrowsMade,
                FreeThrowsAttempted = source.SFreeThrowsAttempted,
                FieldGoalsAttempted = source.SFieldGoalsAttempted,
                FieldGoalsMade = source.SFieldGoalsMade,
                Efficiency = source.SEfficiency,
                PlusMinusPoints = source.SPlusMinusPoints,
                FieldGoalsPercentage = source.SFieldGoalsPercentage,
                FreeThrowsPercentage = source.SFreeThrowsPercentage,
                ThreePointersPercentage = source.SThreePointersPercentage,
                TwoPointersPercentage = source.STwoPointersPercentage,
                Wins = source.SWins,
                Losses = source.SLosses
            }
            : null;

    /// <summary>
    /// Unknown is a real member and maps to V2 Unknown. Only null or an unlisted value becomes
    /// null, so a missing gender and a declared unknown gender stay distinct.
    /// </summary>
    private static Models.V2.Gender? MapGender(this V1.Gender? source) =>
        source switch
        {
            null => null,
            V1.Gender.Male => Models.V2.Gender.Male,
            V1.Gender.Female => Models.V2.Gender.Female,
            V1.Gender.Unknown => Models.V2.Gender.Unknown,
            _ => null
        };
}

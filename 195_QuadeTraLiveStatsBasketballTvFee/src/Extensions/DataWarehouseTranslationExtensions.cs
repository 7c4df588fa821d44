/*
 * Converts local-storage V1 models into TV feed data contracts: schedule matches with their
 * competitors, images, standings, and team and player competition statistics, along with the enums
 * they carry. Each conversion is a stateless extension method, and the object mappers call one
 * another downward: a match maps its competitors, a team maps its own statistics and each player,
 * and an image maps each of its four size entries. Enum values pass through switch statements that
 * map member to member and throw ArgumentOutOfRangeException for any value they don't list. Null
 * handling differs by mapper: most return an empty contract object, the two image mappers return
 * null, and the team mapper has no guard.
 */
namespace QuadeTra.LiveStats.Basketball.TvFeed.Extensions
{
    using System;
    using System.Linq;

    using BoxScoreMessage = DataContracts.BoxScoreMessage;
    using Statistics = DataContracts.CompetitionStatisticsMessageTeamStatistics;
    using StandingsMessageStanding = DataContracts.StandingsMessageStanding;
    using CompetitionStatisticsMessageTeam = DataContracts.CompetitionStatisticsMessageTeam;
    using CompetitionStatisticsMessageTeamPlayer = DataContracts.CompetitionStatisticsMessageTeamPlayer;
    using TvFeedScheduleMatch = DataContracts.ScheduleMessageMatch;
    using TvFeedScheduleMatchStatus = DataContracts.ScheduleMessageMatchStatus;
    using TvFeedScheduleCompetitor = DataContracts.ScheduleMessageCompetitor;
    using TvFeedCompetitionStandard = DataContracts.CompetitionStandard;
    using TvFeedCompetitionGender = DataContracts.CompetitionGender;
    using TvFeedCompetitionAgeGroup = DataContracts.CompetitionAgeGroup;
    using TvFeedCompletionStatus = DataContracts.CompletionStatus;
    using TvFeedLeagueGeographicRegion = DataContracts.LeagueGeographicRegion;
    using TvFeedMatchType = DataContracts.MatchType;
    using TvFeedImageInfo = DataContracts.ImageInfo;
    using TvFeedImage = DataContracts.Image;

    /// <summary>
    /// Has no fields, so each method depends only on its arguments and they can be called in any
    /// order. The private enum translators for completion status and match status are reached only
    /// through the schedule mappers below, via extension-method syntax on the nullable values'
    /// underlying enums.
    /// </summary>
    public static class DataWarehouseTranslationExtensions
    {
        /// <summary>
        /// Builds the feed's schedule entry by copying the stored match field by field, translating
        /// its two enums and mapping each competitor through the competitor overload below.
        /// </summary>
        public static TvFeedScheduleMatch ToTvFeedSchedule(this global::QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1.ScheduleMatch dwhMatch)
        {
            // A null match still yields an object rather than null. This return skips the
            // empty-array step further down, so in that case Competitors keeps whatever the
            // contract's own default is.
            if (dwhMatch == null)
            {
                return new TvFeedScheduleMatch();
            }

            // Missing nullable numbers (match number, pool number, venue id) become 0. A missing
            // match type or status becomes the default value of the feed enum, so the throwing
            // translators never see a null. Competitors stays null only when the source list
            // itself is null; a null element inside the list becomes an empty competitor, so the
            // array length always matches the source count.
            var result = new TvFeedScheduleMatch
                                {
                                    MatchId = dwhMatch.MatchId,
                                    MatchNumber = dwhMatch.MatchNumber ?? 0,
                                    MatchType = dwhMatch.MatchType?.Translate() ?? default,
                                    MatchName = dwhMatch.MatchName,
                                    PoolNumber = dwhMatch.PoolNumber ?? 0,
                                    PhaseName = dwhMatch.PhaseName,
                                    RoundNumber = dwhMatch.RoundNumber,
                                    RoundDescription = dwhMatch.RoundDescription,
                                    VenueName = dwhMatch.VenueName,
                                    VenueId = dwhMatch.VenueId ?? 0,
                                    MatchStatus = dwhMatch.MatchStatus?.Translate() ?? default,
                                    MatchTime = dwhMatch.MatchTime,
                                    MatchTimeUtc = dwhMatch.MatchTimeUtc,
                                    Competitors = dwhMatch.Competitors?.Select(c => c.ToTvFeedSchedule())?.ToArray()
                                };

            // Guarantees that a non-null source match always produces a non-null Competitors
            // array, so feed consumers can iterate it without checking. A match stored with no
            // competitor list ends up with a zero-length array.
            if (result.Competitors == null)
            {
                result.Competitors = new TvFeedScheduleCompetitor[0];
            }

            return result;
        }
        
        /// <summary>
        /// Maps one competitor of a schedule match; it is called per element by the match mapper
        /// above, and returns an empty competitor for a null element.
        /// </summary>
        public static TvFeedScheduleCompetitor ToTvFeedSchedule(this global::QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1.ScheduleMatchCompetitor dwhCompetitor)
        {
            if (dwhCompetitor == null)
            {
                return new TvFeedScheduleCompetitor();
            }

            // The feed carries the home and drawn flags as integers, so they go through
            // Convert.ToInt32; for a boolean that gives 1 for true and 0 for false. A missing
            // completion status or placing falls back to the feed type's default instead of
            // reaching the throwing translator.
            var result = new TvFeedScheduleCompetitor
                             {
                                 TeamId = dwhCompetitor.TeamId,
                                 ScoreString = dwhCompetitor.ScoreString,
                                 ScoreSecondaryString = dwhCompetitor.ScoreSecondaryString,
                                 IsHomeCompetitor = Convert.ToInt32(dwhCompetitor.IsHomeCompetitor),
                                 CompletionStatus = dwhCompetitor.CompletionStatus?.Translate() ?? default,
                                 ResultPlacing = dwhCompetitor.ResultPlacing ?? default,
                                 IsDrawn = Convert.ToInt32(dwhCompetitor.IsDrawn),
                                 TeamName = dwhCompetitor.TeamName,
                                 TeamNameInternational = dwhCompetitor.TeamNameInternational,
                                 TeamCode = dwhCompetitor.TeamCode,
                                 TeamCodeInternational = dwhCompetitor.TeamCodeInternational,
                                 TeamNickname = dwhCompetitor.TeamNickname,
                                 TeamNicknameInternational = dwhCompetitor.TeamNicknameInternational,
                                 ExternalId = dwhCompetitor.ExternalId
                             };

            return result;
        }
        
        /// <summary>
        /// Copies one image variant's URL, raw bytes and dimensions unchanged. It returns null
        /// rather than an empty object, so a missing size stays missing in the feed.
        /// </summary>
        public static TvFeedImageInfo Translate(this global::QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1.ImageInfo image)
        {
            if (image == null)
            {
                return null;
            }

            var result = new TvFeedImageInfo
                             {
                                 Url = image.Url,
                                 Bytes = image.Bytes,
                                 Height = image.Height,
                                 Width = image.Width,
                                 Size = image.Size
                             };

            return result;
        }

        /// <summary>
        /// Builds the feed image from its four size entries, each passed through the ImageInfo
        /// overload above. Any entry that is null in storage is null in the output, and a null
        /// image as a whole also gives null.
        /// </summary>
        public static TvFeedImage Translate(this global::QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1.Image image)
        {
            if (image == null)
            {
                return null;
            }

            var result = new TvFeedImage
                             {
                                 T1 = Translate(image.T1),
                                 S1 = Translate(image.S1),
                                 M1 = Translate(image.M1),
                                 L1 = Translate(image.L1),
                             };

            return result;
        }

        /// <summary>
        /// Private because only the competitor mapper uses it, and only after its null check has
        /// ruled out a missing value.
        /// </summary>
        private static TvFeedCompletionStatus Translate(this global::QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1.CompletionStatus dwhCompletionStatus)
        {
            switch (dwhCompletionStatus)
            {
                case global::QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1.CompletionStatus.NotComplete:
                    return TvFeedCompletionStatus.NotComplete;
                case global::QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1.CompletionStatus.Complete:
                    return TvFeedCompletionStatus.Complete;
                case global::QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1.CompletionStatus.Forfeit:
                    return TvFeedCompletionStatus.Forfeit;
                case global::QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1.CompletionStatus.Forfeitagainst:
                    return TvFeedCompletionStatus.Forfeitagainst;
                default:
                    // Reached by any value outside the four named members, such as an integer cast
                    // into the enum; the exception carries the offending value.
                    throw new ArgumentOutOfRangeException(nameof(dwhCompletionStatus), dwhCompletionStatus, null);
            }
        }

        /// <summary>
        /// Maps each of the eleven competition standards to the feed member of the same meaning; it
        /// does no grouping or fallback.
        /// </summary>
        public static TvFeedCompetitionStandard Translate(this global::QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1.CompetitionStandard standard)
        {
            switch (standard)
            {
                case global::QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1.CompetitionStandard.GrassRoots:
                    return TvFeedCompetitionStandard.GrassRoots;
                case global::QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1.CompetitionStandard.Olympics:
                    return TvFeedCompetitionStandard.Olympics;
                case global::QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1.CompetitionStandard.WorldChampionships:
                    return TvFeedCompetitionStandard.WorldChampionships;
                case global::QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1.CompetitionStandard.ZoneChampionships:
                    return TvFeedCompetitionStandard.ZoneChampionships;
                case global::QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1.CompetitionStandard.NoncontinentalChampionships:
                    // The only case here where the feed member's spelling differs from the storage
                    // member's, so a rename or search on either side must use its own spelling.
                    return TvFeedCompetitionStandard.NonContinentalChampionships;
                case global::QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1.CompetitionStandard.Friendlies:
                    return TvFeedCompetitionStandard.Friendlies;
                case global::QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1.CompetitionStandard.International:
                    return TvFeedCompetitionStandard.International;
                case global::QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1.CompetitionStandard.Region:
                    return TvFeedCompetitionStandard.Region;
                case global::QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1.CompetitionStandard.Elite:
                    return TvFeedCompetitionStandard.Elite;
                case global::QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1.CompetitionStandard.Tier2:
                    return TvFeedCompetitionStandard.Tier2;
                case global::QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1.CompetitionStandard.Tier3:
                    return TvFeedCompetitionStandard.Tier3;
                default:
                    // No default mapping exists, so a standard added to storage must also get a
                    // case here, or translating it throws.
                    throw new ArgumentOutOfRangeException(nameof(standard), standard, null);
            }
        }

        /// <summary>
        /// Three-way member mapping. An unlisted value throws instead of being guessed.
        /// </summary>
        public static TvFeedCompetitionGender Translate(this global::QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1.CompetitionGender gender)
        {
            switch (gender)
            {
                case global::QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1.CompetitionGender.Mixed:
                    return TvFeedCompetitionGender.Mixed;
                case global::QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1.CompetitionGender.Male:
                    return TvFeedCompetitionGender.Male;
                case global::QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1.CompetitionGender.Female:
                    return TvFeedCompetitionGender.Female;
                default:
                    throw new ArgumentOutOfRangeException(nameof(gender), gender, null);
            }
        }

        /// <summary>
        /// Maps the three age groups one to one. Any other value throws with the value attached.
        /// </summary>
        public static TvFeedCompetitionAgeGroup Translate(this global::QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1.AgeGroup ageGroup)
        {
            switch (ageGroup)
            {
                case global::QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1.AgeGroup.Junior:
                    return TvFeedCompetitionAgeGroup.Junior;
                case global::QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1.AgeGroup.Senior:
                    return TvFeedCompetitionAgeGroup.Senior;
                case global::QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1.AgeGroup.Masters:
                    return TvFeedCompetitionAgeGroup.Masters;
                default:
                    throw new ArgumentOutOfRangeException(nameof(ageGroup), ageGroup, null);
            }
        }

        /// <summary>
        /// Maps the four geographic scopes one to one. It throws for anything else, so callers
        /// holding a nullable region must resolve null before calling.
        /// </summary>
        public static TvFeedLeagueGeographicRegion Translate(this global::QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1.GeographicRegion region)
        {
            switch (region)
            {
                case global::QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1.GeographicRegion.Local:
                    return TvFeedLeagueGeographicRegion.Local;
                case global::QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1.GeographicRegion.State:
                    return TvFeedLeagueGeographicRegion.State;
                case global::QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1.GeographicRegion.National:
                    return TvFeedLeagueGeographicRegion.National;
                case global::QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1.GeographicRegion.International:
                    return TvFeedLeagueGeographicRegion.International;
                default:
                    throw new ArgumentOutOfRangeException(nameof(region), region, null);
            }
        }

        /// <summary>
        /// Converts one standings row, returning an empty row for null input. Besides match type,
        /// every field is copied as is, so nullable source values keep their nulls or defaults
        /// according to the contract's property types.
        /// </summary>
        public static StandingsMessageStanding ToTvFeedStandings(this global::QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1.Standing dwhStanding)
        {
            if (dwhStanding == null)
            {
                return new StandingsMessageStanding();
            }

            // Unlike the schedule mapper, a missing match type here is replaced before translation
            // by the storage enum's zero value. The switch then throws unless that zero value is
            // Regular, PreSeason or Finals. Other fields are plain copies; the feed property keeps
            // the source's TeamNickame spelling.
            return new StandingsMessageStanding
                       {
                           CompetitorId = dwhStanding.CompetitorId,
                           Drawn = dwhStanding.Drawn,
                           Lost = dwhStanding.Lost,
                           MatchType = dwhStanding.MatchType.GetValueOrDefault().Translate(),
                           PhaseName = dwhStanding.PhaseName,
                           Played = dwhStanding.Played,
                           PoolNumber = dwhStanding.PoolNumber,
                           Position = dwhStanding.Position,
                           RoundNumber = dwhStanding.RoundNumber,
                           StandingPoints = dwhStanding.StandingPoints,
                           TeamCode = dwhStanding.TeamCode,
                           TeamCodeInternational = dwhStanding.TeamCodeInternational,
                           TeamName = dwhStanding.TeamName,
                           TeamNameInternational = dwhStanding.TeamNameInternational,
                           TeamNickame = dwhStanding.TeamNickame,
                           TeamNicknameInternational = dwhStanding.TeamNicknameInternational,
                           Won = dwhStanding.Won
                       };
        }

        /// <summary>
        /// Assembles one team's competition statistics: the team totals through the Statistics
        /// overload and one entry per player through the Player overload. There is no null guard: a
        /// null team or null Details throws NullReferenceException, and a null Players list throws
        /// from Select.
        /// </summary>
        public static CompetitionStatisticsMessageTeam ToTvFeedCompetitionStatistics(this global::QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1.Team dwhTeam)
        {
            // A null element in Players becomes an empty player entry rather than being dropped,
            // so the array stays the same length as the source list.
            var result = new CompetitionStatisticsMessageTeam
            {
                TeamNumber = dwhTeam.TeamNumber,
                TeamName = dwhTeam.Details.TeamName,
                TeamId = dwhTeam.Details.TeamId,
                Statistics = ToTvFeedCompetitionStatistics(dwhTeam.CompetitionStatistics),
                Players = dwhTeam.Players.Select(p=>ToTvFeedCompetitionStatistics(p)).ToArray()
            };
            
            return result;
        }
        
        /// <summary>
        /// Converts team-level statistics into the feed's numeric types. A null input gives an
        /// empty statistics object whose counters are left at their defaults.
        /// </summary>
        public static Statistics ToTvFeedCompetitionStatistics(this global::QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1.Statistics dwhStats)
        {
            // This guard is what lets the team mapper pass its CompetitionStatistics through
            // without checking for null itself.
            if (dwhStats == null)
            {
                return new Statistics();
            }
            
            // Fields assigned without Convert (personal, offensive and total fouls, fouls on,
            // steals, turnovers) already have matching types. If a converted source value is
            // fractional, Convert.ToInt32 rounds to the nearest integer with halves going to even,
            // so 2.5 becomes 2 and 3.5 becomes 4. Unlike the player mapper, no plus-minus value is
            // set here.
            return new Statistics
            {
                Minutes = Convert.ToDouble(dwhStats.SMinutes),
                Efficiency = Convert.ToDouble(dwhStats.SEfficiency),
                Points = Convert.ToInt32(dwhStats.SPoints),
                FoulsPersonal = dwhStats.SFoulsPersonal,
                ReboundsTotal = Convert.ToInt32(dwhStats.SReboundsTotal),
                TwoPointersAttempted = Convert.ToInt32(dwhStats.STwoPointersAttempted),
                TwoPointersMade = Convert.ToInt32(dwhStats.STwoPointersMade),
                TwoPointersPercentage = Convert.ToDouble(dwhStats.STwoPointersPercentage),
                Assists = Convert.ToInt32(dwhStats.SAssists),
                BlocksReceived = Convert.ToInt32(dwhStats.SBlocksReceived),
                Blocks = Convert.ToInt32(dwhStats.SBlocks),
                Steals = dwhStats.SSteals,
                FreeThrowsPercentage = Convert.ToDouble(dwhStats.SFreeThrowsPercentage),
                FieldGoalsPercentage = Convert.ToDouble(dwhStats.SFieldGoalsPercentage),
                ThreePointersPercentage = Convert.ToDouble(dwhStats.SThreePointersPercentage),
                Turnovers = dwhStats.STurnovers,
                FoulsOn = dwhStats.SFoulsOn, 
                FreeThrowsAttempted = Convert.ToInt32(dwhStats.SFreeThrowsAttempted),
                FieldGoalsMade = Convert.ToInt32(dwhStats.SFieldGoalsMade),
                ThreePointersAttempted = Convert.ToInt32(dwhStats.SThreePointersAttempted),
                FieldGoalsAttempted = Convert.ToInt32(dwhStats.SFieldGoalsAttempted),
                FreeThrowsMade = Convert.ToInt32(dwhStats.SFreeThrowsMade),
                ThreePointersMade = Convert.ToInt32(dwhStats.SThreePointersMade),
                ReboundsOffensive = Convert.ToInt32(dwhStats.SReboundsOffensive),
                ReboundsDefensive = Convert.ToInt32(dwhStats.SReboundsDefensive),
                FoulsOffensive = dwhStats.SFoulsOffensive, 
                FoulsTotal = dwhStats.SFoulsTotal,
                Games = Convert.ToInt32(dwhStats.SGames),
            };
        }

        /// <summary>
        /// Converts one player and their statistics into the feed's player entry. Identity fields
        /// are always set, and the statistics fields are filled only when the player has
        /// statistics.
        /// </summary>
        public static CompetitionStatisticsMessageTeamPlayer ToTvFeedCompetitionStatistics(this global::QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1.Player dwh)
        {
            // Returns an empty entry for a null player, which keeps the team mapper's Players
            // array aligned with its source list.
            if (dwh == null)
            {
                return new CompetitionStatisticsMessageTeamPlayer();
            }
            
            // If PersonId holds a value beyond the Int32 range, Convert.ToInt32 throws
            // OverflowException, which aborts the whole team mapping.
            var result = new CompetitionStatisticsMessageTeamPlayer
                             {
                                 Pno = dwh.Pno,
                                 FamilyName = dwh.FamilyName,
                                 FirstName = dwh.FirstName,
                                 PersonId = Convert.ToInt32(dwh.PersonId),
                             };

            var stats = dwh.Statistics;
            // A player without statistics still appears in the feed with name, number and id.
            // Their statistic fields stay at the contract's defaults, which is indistinguishable
            // from a player who recorded zeros.
            if (stats == null)
            {
                return result;
            }
            
            // Same per-field conversions and rounding as the team Statistics overload, written as
            // assignments because the statistics sit directly on the player entry rather than in a
            // nested object.
            result.Minutes = Convert.ToDouble(stats.SMinutes);
            result.Efficiency = Convert.ToDouble(stats.SEfficiency);
            result.Points = Convert.ToInt32(stats.SPoints);
            result.FoulsPersonal = stats.SFoulsPersonal;
            result.ReboundsTotal = Convert.ToInt32(stats.SReboundsTotal);
            result.TwoPointersAttempted = Convert.ToInt32(stats.STwoPointersAttempted);
            result.TwoPointersMade = Convert.ToInt32(stats.STwoPointersMade);
            result.TwoPointersPercentage = Convert.ToDouble(stats.STwoPointersPercentage);
            result.Assists = Convert.ToInt32(stats.SAssists);
            result.BlocksReceived = Convert.ToInt32(stats.SBlocksReceived);
            result.Blocks = Convert.ToInt32(stats.SBlocks);
            result.Steals = stats.SSteals;
            result.FreeThrowsPercentage = Convert.ToDouble(stats.SFreeThrowsPercentage);
            result.FieldGoalsPercentage = Convert.ToDouble(stats.SFieldGoalsPercentage);
            result.ThreePointersPercentage = Convert.ToDouble(stats.SThreePointersPercentage);
            result.Turnovers = stats.STurnovers;
            result.FoulsOn = stats.SFoulsOn; 
            result.FreeThrowsAttempted = Convert.ToInt32(stats.SFreeThrowsAttempted);
            result.FieldGoalsMade = Convert.ToInt32(stats.SFieldGoalsMade);
            result.ThreePointersAttempted = Convert.ToInt32(stats.SThreePointersAttempted);
            result.FieldGoalsAttempted = Convert.ToInt32(stats.SFieldGoalsAttempted);
            result.FreeThrowsMade = Convert.ToInt32(stats.SFreeThrowsMade);
            result.ThreePointersMade = Convert.ToInt32(stats.SThreePointersMade);
            result.ReboundsOffensive = Convert.ToInt32(stats.SReboundsOffensive);
            result.ReboundsDefensive = Convert.ToInt32(stats.SReboundsDefensive);
            result.FoulsOffensive = stats.SFoulsOffensive; 
            result.FoulsTotal = stats.SFoulsTotal;
            result.Games = Convert.ToInt32(stats.SGames);
            // Plus-minus is mapped only for players; the team-level overload has no matching
            // field.
            result.PlusMinusPoints = Convert.ToDouble(stats.SPlusMinusPoints);

            return result;
        }

        /// <summary>
        /// Public, so the standings mapper and the schedule mapper both translate match types here.
        /// Only Regular, PreSeason and Finals are accepted, and everything else throws.
        /// </summary>
        public static TvFeedMatchType Translate(this global::QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1.MatchType dwhType)
        {
            switch (dwhType)
            {
                case global::QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1.MatchType.Regular:
                    return TvFeedMatchType.Regular;
                case global::QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1.MatchType.PreSeason:
                    return TvFeedMatchType.PreSeason;
                case global::QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1.MatchType.Finals:
                    return TvFeedMatchType.Finals;
                default:
                    throw new ArgumentOutOfRangeException(nameof(dwhType), dwhType, null);
            }
        }

        /// <summary>
        /// Private and reached only from the schedule match mapper, which calls it only when the
        /// stored status is present.
        /// </summary>
        private static TvFeedScheduleMatchStatus Translate(this global::QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1.MatchStatus dwhStatus)
        {
            switch (dwhStatus)
            {
                case global::QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1.MatchStatus.Scheduled:
                    return TvFeedScheduleMatchStatus.Scheduled;
                case global::QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1.MatchStatus.InProgress:
                    return TvFeedScheduleMatchStatus.InProgress;
                case global::QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1.MatchStatus.Finished:
                    return TvFeedScheduleMatchStatus.Finished;
                case global::QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1.MatchStatus.Complete:
                    return TvFeedScheduleMatchStatus.Complete;
                case global::QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1.MatchStatus.Postponed:
                    return TvFeedScheduleMatchStatus.Postponed;
                case global::QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1.MatchStatus.Cancelled:
                    return TvFeedScheduleMatchStatus.Cancelled;
                case global::QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1.MatchStatus.Bye:
                    return TvFeedScheduleMatchStatus.Bye;
                default:
                    // A status added to storage without a matching case here makes every schedule
                    // containing it fail to map, because the exception escapes the match mapper.
                    throw new ArgumentOutOfRangeException(nameof(dwhStatus), dwhStatus, null);
            }
        }
    }
}

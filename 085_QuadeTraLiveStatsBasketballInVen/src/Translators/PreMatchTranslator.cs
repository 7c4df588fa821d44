/*
 * Converts the local-storage basketball models (matches, competitors, standings, teams, players,
 * images and enum codes) into the in-venue feed's message contracts. The public methods build
 * schedule, standings and competition-statistics messages, and each calls nested overloads of
 * Translate that share one name and are chosen by argument type. Each nullable enum goes through a
 * wrapper that returns the feed's Unspecified value for null before switching on the plain value,
 * and a value the switch does not list throws ArgumentOutOfRangeException. Null strings become
 * empty strings and null numbers become zero, and a null object becomes a default-constructed
 * message rather than null, except for images. The only state shared between calls is a per-team
 * counter that numbers players who have no Pno.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts;
using MatchStatus = QuadeTra.LiveStats.Basketball.LocalStorage.Models.V2.MatchStatus;
using CompetitionGender = QuadeTra.LiveStats.Basketball.LocalStorage.Models.V2.CompetitionGender;
using CompetitionStandard = QuadeTra.LiveStats.Basketball.LocalStorage.Models.V2.CompetitionStandard;
using StatisticsModels = QuadeTra.LiveStats.Basketball.LocalStorage.Models.V2;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.Translators
{
    internal static class PreMatchTranslator
    {
        /// <summary>
        /// Extension on the nullable status: null maps to Unspecified, and any value the switch
        /// does not list throws instead of passing through unconverted.
        /// </summary>
        private static ScheduleMessageMatchStatus Translate(this MatchStatus? status)
        {
            if (status == null) return ScheduleMessageMatchStatus.Unspecified;

            // Every status keeps its name.
            return status switch
            {
                MatchStatus.Scheduled => ScheduleMessageMatchStatus.Scheduled,
                MatchStatus.InProgress => ScheduleMessageMatchStatus.InProgress,
                MatchStatus.Finished => ScheduleMessageMatchStatus.Finished,
                MatchStatus.Complete => ScheduleMessageMatchStatus.Complete,
                MatchStatus.Postponed => ScheduleMessageMatchStatus.Postponed,
                MatchStatus.Cancelled => ScheduleMessageMatchStatus.Cancelled,
                MatchStatus.Bye => ScheduleMessageMatchStatus.Bye,
                MatchStatus.Draft => ScheduleMessageMatchStatus.Draft,
                MatchStatus.Abandoned => ScheduleMessageMatchStatus.Abandoned,
                _ => throw new ArgumentOutOfRangeException(nameof(status), status, null),
            };
        }

        /// <summary>
        /// Has no nullable overload, so the caller must supply a value; a region outside the four
        /// listed throws ArgumentOutOfRangeException.
        /// </summary>
        public static LeagueGeographicRegion Translate(this StatisticsModels.GeographicRegion region)
        {
            return region switch
            {
                StatisticsModels.GeographicRegion.Local => LeagueGeographicRegion.Local,
                StatisticsModels.GeographicRegion.State => LeagueGeographicRegion.State,
                StatisticsModels.GeographicRegion.National => LeagueGeographicRegion.National,
                StatisticsModels.GeographicRegion.International => LeagueGeographicRegion.International,
                _ => throw new ArgumentOutOfRangeException(nameof(region), region, null),
            };
        }

        /// <summary>
        /// Returns null, not an empty Image, when the source is null. Each of the four entries is
        /// converted separately, so a missing one stays null while the others are filled.
        /// </summary>
        public static Image Translate(StatisticsModels.Image image)
        {
            if (image == null) return null;

            return new Image
            {
                T1 = Translate(image.T1),
                S1 = Translate(image.S1),
                M1 = Translate(image.M1),
                L1 = Translate(image.L1)
            };
        }

        /// <summary>
        /// A null entry stays null. Otherwise a missing url or size becomes an empty string and a
        /// missing byte count, height or width becomes 0, so a 0 here cannot be told apart from an
        /// absent value.
        /// </summary>
        private static ImageInfo Translate(StatisticsModels.ImageInfo image)
        {
            if (image == null) return null;

            return new ImageInfo
            {
                Url = image.Url.EmptyIfNull(),
                Bytes = image.Bytes ?? 0,
                Height = image.Height ?? 0,
                Width = image.Width ?? 0,
                Size = image.Size.EmptyIfNull()
            };
        }

        public static ScheduleMessageMatch Translate(StatisticsModels.ScheduleMatch match)
        {
            // A null match yields an empty message instead of null, so arrays built from this
            // method never hold null entries.
            if (match == null) return new ScheduleMessageMatch();

            return new ScheduleMessageMatch
            {
                MatchId = (int)(match.Id.StatsEngineId ?? 0),
                MatchNumber = match.MatchNumber ?? 0,
                MatchType = Translate(match.MatchType),
                MatchName = match.MatchName.EmptyIfNull(),
                PoolNumber = match.PoolNumber ?? 0,
                PhaseName = match.PhaseName.EmptyIfNull(),
                RoundNumber = match.RoundNumber.EmptyIfNull(),
                RoundDescription = match.RoundDescription.EmptyIfNull(),
                VenueName = match.VenueName.EmptyIfNull(),
                VenueId = (int?)match.VenueId?.StatsEngineId ?? 0,
                MatchStatus = Translate(match.MatchStatus),
                MatchTime = match.MatchTime.ToString(),
                MatchTimeUtc = match.MatchTimeUtc.ToString(),
                Competitors = match.Competitors?.Select(Translate).ToArray() ?? Array.Empty<ScheduleMessageCompetitor>()
            };
        }

        /// <summary>
        /// A null competitor becomes an empty message, as with matches, so the Competitors array
        /// has no null slots.
        /// </summary>
        private static ScheduleMessageCompetitor Translate(StatisticsModels.ScheduleMatchCompetitor competitor)
        {
            if (competitor == null) return new ScheduleMessageCompetitor();

            return new ScheduleMessageCompetitor
            {
                TeamId = (int)competitor.Id.StatsEngineId.GetValueOrDefault(),
                ExternalId = competitor.Id.StatsEngineExternalId.EmptyIfNull(),
                ScoreString = competitor.ScoreString.EmptyIfNull(),
                ScoreSecondaryString = competitor.ScoreSecondaryString.EmptyIfNull(),
                IsHomeCompetitor = Convert.ToInt32(competitor.IsHomeCompetitor),
                CompletionStatus = Translate(competitor.CompletionStatus),
                ResultPlacing = competitor.ResultPlacing ?? 0,
                IsDrawn = competitor.IsDrawn ?? false,
                TeamName = competitor.TeamName.EmptyIfNull(),
                TeamNameInternational = competitor.TeamNameInternational.EmptyIfNull(),
                TeamCode = competitor.TeamCode.EmptyIfNull(),
                TeamCodeInternational = competitor.TeamCodeInternational.EmptyIfNull(),
                TeamNickname = competitor.TeamNickname.EmptyIfNull(),
                TeamNicknameInternational = competitor.TeamNicknameInternational.EmptyIfNull()
            };
        }

        /// <summary>
        /// The wrapper handles null by returning Unspecified and passes the unwrapped value to the
        /// non-nullable overload, which holds the actual mapping.
        /// </summary>
        private static CompletionStatus Translate(StatisticsModels.CompletionStatus? completionStatus)
        {
            if (completionStatus == null) return CompletionStatus.Unspecified;

            return Translate(completionStatus.Value);
        }

        private static CompletionStatus Translate(StatisticsModels.CompletionStatus completionStatus)
        {
            return completionStatus switch
            {
                StatisticsModels.CompletionStatus.NotComplete => CompletionStatus.NotComplete,
                StatisticsModels.CompletionStatus.Complete => CompletionStatus.Complete,
                StatisticsModels.CompletionStatus.Forfeit => CompletionStatus.Forfeit,
                StatisticsModels.CompletionStatus.ForfeitAgainst => CompletionStatus.ForfeitAgainst,
                _ => throw new ArgumentOutOfRangeException(nameof(completionStatus), completionStatus, null),
            };
        }

        public static InVenueFeed.DataContracts.CompetitionStandard Translate(StatisticsModels.CompetitionStandard? standard)
        {
            if (standard == null) return InVenueFeed.DataContracts.CompetitionStandard.Unspecified;

            return Translate(standard.Value);
        }

        private static InVenueFeed.DataContracts.CompetitionStandard Translate(StatisticsModels.CompetitionStandard standard)
        {
            return standard switch
            {
                StatisticsModels.CompetitionStandard.GrassRoots => InVenueFeed.DataContracts.CompetitionStandard.GrassRoots,
                StatisticsModels.CompetitionStandard.Olympics => InVenueFeed.DataContracts.CompetitionStandard.Olympics,
                StatisticsModels.CompetitionStandard.WorldChampionships => InVenueFeed.DataContracts.CompetitionStandard.WorldChampionships,
                StatisticsModels.CompetitionStandard.ZoneChampionships => InVenueFeed.DataContracts.CompetitionStandard.ZoneChampionships,
                StatisticsModels.CompetitionStandard.NoncontinentalChampionships => InVenueFeed.DataContracts.CompetitionStandard.NonContinentalChampionships,
                StatisticsModels.CompetitionStandard.Friendlies => InVenueFeed.DataContracts.CompetitionStandard.Friendlies,
                StatisticsModels.CompetitionStandard.International => InVenueFeed.DataContracts.CompetitionStandard.International,
                StatisticsModels.CompetitionStandard.Region => InVenueFeed.DataContracts.CompetitionStandard.Region,
                StatisticsModels.CompetitionStandard.Elite => InVenueFeed.DataContracts.CompetitionStandard.Elite,
                StatisticsModels.CompetitionStandard.Tier2 => InVenueFeed.DataContracts.CompetitionStandard.Tier2,
                StatisticsModels.CompetitionStandard.Tier3 => InVenueFeed.DataContracts.CompetitionStandard.Tier3,
                _ => throw new ArgumentOutOfRangeException(nameof(standard), standard, null),
            };
        }

        /// <summary>
        /// Follows the same null-to-Unspecified pattern; the inner switch accepts only Mixed, Male
        /// and Female and throws for anything else.
        /// </summary>
        public static DataContracts.CompetitionGender Translate(CompetitionGender? gender)
        {
            if (gender == null) return DataContracts.CompetitionGender.Unspecified;

            return Translate(gender.Value);
        }

        private static DataContracts.CompetitionGender Translate(CompetitionGender gender)
        {
            return gender switch
            {
                CompetitionGender.Mixed => DataContracts.CompetitionGender.Mixed,
                CompetitionGender.Male => DataContracts.CompetitionGender.Male,
                CompetitionGender.Female => DataContracts.CompetitionGender.Female,
                _ => throw new ArgumentOutOfRangeException(nameof(gender), gender, null),
            };
        }

        /// <summary>
        /// Follows the same null-to-Unspecified pattern; the inner switch accepts only Junior,
        /// Senior and Masters and throws for anything else.
        /// </summary>
        public static DataContracts.CompetitionAgeGroup Translate(StatisticsModels.AgeGroup? ageGroup)
        {
            if (ageGroup == null) return DataContracts.CompetitionAgeGroup.Unspecified;

            return Translate(ageGroup.Value);
        }

        private static DataContracts.CompetitionAgeGroup Translate(StatisticsModels.AgeGroup ageGroup)
        {
            return ageGroup switch
            {
                StatisticsModels.AgeGroup.Junior => DataContracts.CompetitionAgeGroup.Junior,
                StatisticsModels.AgeGroup.Senior => DataContracts.CompetitionAgeGroup.Senior,
                StatisticsModels.AgeGroup.Masters => DataContracts.CompetitionAgeGroup.Masters,
                _ => throw new ArgumentOutOfRangeException(nameof(ageGroup), ageGroup, null),
            };
        }

        /// <summary>
        /// A null standing yields an empty message. For a non-null one every nullable count falls
        /// back to 0 and every string to empty.
        /// </summary>
        public static StandingsMessageStanding Translate(StatisticsModels.Standing standingSetup)
        {
            if (standingSetup == null) return new StandingsMessageStanding();

            return new StandingsMessageStanding
            {
                CompetitorId = (int)standingSetup.TeamId.StatsEngineId.GetValueOrDefault(),
                Drawn = standingSetup.Drawn ?? 0,
                Lost = standingSetup.Lost ?? 0,
                MatchType = Translate(standingSetup.MatchType),
                PhaseName = standingSetup.PhaseName.EmptyIfNull(),
                Played = standingSetup.Played ?? 0,
                PoolNumber = standingSetup.PoolNumber ?? 0,
                Position = standingSetup.Position ?? 0,
                RoundNumber = standingSetup.RoundNumber.EmptyIfNull(),
                StandingPoints = standingSetup.StandingPoints ?? 0,
                TeamCode = standingSetup.TeamCode.EmptyIfNull(),
                TeamCodeInternational = standingSetup.TeamCodeInternational.EmptyIfNull(),
                TeamName = standingSetup.TeamName.EmptyIfNull(),
                TeamNameInternational = standingSetup.TeamNameInternational.EmptyIfNull(),
                TeamNickName = standingSetup.TeamNickame.EmptyIfNull(),
                TeamNicknameInternational = standingSetup.TeamNicknameInternational.EmptyIfNull(),
                Won = standingSetup.Won ?? 0
            };
        }

        /// <summary>
        /// Accepts a null team, in which case the name is empty, TeamId is 0, statistics are
        /// default and there are no players. A non-null team must have non-null Details and
        /// Players, because those are read without ?.; number is copied unchanged into TeamNumber.
        /// </summary>
        public static CompetitionStatisticsMessageTeam Translate(StatisticsModels.Team team, int number)
        {
            // Counter shared by this team's players through the lambda's ref argument. Starting at
            // 0, the first player without a Pno gets -1, the next -2, and so on, in the order
            // Players yields them. It restarts at 0 on each call, so two teams can both contain a
            // -1.
            var missingPnoSequence = 0;
            return new CompetitionStatisticsMessageTeam
            {
                TeamNumber = number,
                TeamName = (team?.Details.TeamName).EmptyIfNull(),
                TeamId = (int?)team?.Details.Id.StatsEngineId ?? 0,
                Statistics = Translate(team?.CompetitionStatistics),
                Players = team?.Players.Select(player => Translate(player, ref missingPnoSequence))
                              .ToArray() ?? Array.Empty<CompetitionStatisticsMessageTeamPlayer>()
            };
        }

        private static InVenueFeed.DataContracts.CompetitionStatisticsMessageTeamStatistics Translate(
            this StatisticsModels.Statistics stats)
        {
            if (stats == null) return new InVenueFeed.DataContracts.CompetitionStatisticsMessageTeamStatistics();

            return new InVenueFeed.DataContracts.CompetitionStatisticsMessageTeamStatistics
            {
                Minutes = Convert.ToDouble(stats.Minutes),
                Efficiency = Convert.ToDouble(stats.Efficiency),
                Points = Convert.ToInt32(stats.Points),
                FoulsPersonal = stats.FoulsPersonal,
                ReboundsTotal = Convert.ToInt32(stats.ReboundsTotal),
                TwoPointersAttempted = Convert.ToInt32(stats.TwoPointersAttempted),
                TwoPointersMade = Convert.ToInt32(stats.TwoPointersMade),
                TwoPointersPercentage = Convert.ToDouble(stats.TwoPointersPercentage),
                Assists = Convert.ToInt32(stats.Assists),
                BlocksReceived = Convert.ToInt32(stats.BlocksReceived),
                Blocks = Convert.ToInt32(stats.Blocks),
                Steals = stats.Steals,
                FreeThrowsPercentage = Convert.ToDouble(stats.FreeThrowsPercentage),
                FieldGoalsPercentage = Convert.ToDouble(stats.FieldGoalsPercentage),
                ThreePointersPercentage = Convert.ToDouble(stats.ThreePointersPercentage),
                Turnovers = stats.Turnovers,
                FoulsOn = stats.FoulsOn,
                FreeThrowsAttempted = Convert.ToInt32(stats.FreeThrowsAttempted),
                FieldGoalsMade = Convert.ToInt32(stats.FieldGoalsMade),
                ThreePointersAttempted = Convert.ToInt32(stats.ThreePointersAttempted),
                FieldGoalsAttempted = Convert.ToInt32(stats.FieldGoalsAttempted),
                FreeThrowsMade = Convert.ToInt32(stats.FreeThrowsMade),
                ThreePointersMade = Convert.ToInt32(stats.ThreePointersMade),
                ReboundsOffensive = Convert.ToInt32(stats.ReboundsOffensive),
                ReboundsDefensive = Convert.ToInt32(stats.ReboundsDefensive),
                FoulsOffensive = stats.FoulsOffensive,
                FoulsTotal = stats.FoulsTotal,
                Games = Convert.ToInt32(stats.Games)
            };
        }

        /// <summary>
        /// A null player returns a default player without touching the counter, so it does not use
        /// up a negative number.
        /// </summary>
        public static CompetitionStatisticsMessageTeamPlayer Translate(StatisticsModels.Player playerSetup, ref int missingPnoSequence)
        {
            if (playerSetup == null) return new CompetitionStatisticsMessageTeamPlayer();

            var teamPlayer = new CompetitionStatisticsMessageTeamPlayer
            {
                Pno = playerSetup.Pno ?? --missingPnoSequence,
                FamilyName = playerSetup.FamilyName.EmptyIfNull(),
                FirstName = playerSetup.FirstName.EmptyIfNull(),
                PersonId = Convert.ToInt32(playerSetup.Id.StatsEngineId)
            };
            var stats = playerSetup.Statistics;
            // Without statistics the player keeps only its identity fields, and every stat
            // property stays at its default value.
            if (stats is null)
                return teamPlayer;

            // The same conversions as the team statistics follow, assigned one by one onto the
            // already-built player instead of through an initializer.
            teamPlayer.Minutes = Convert.ToDouble(stats.Minutes);
            teamPlayer.Efficiency = Convert.ToDouble(stats.Efficiency);
            teamPlayer.Points = Convert.ToInt32(stats.Points);
            teamPlayer.FoulsPersonal = stats.FoulsPersonal;
            teamPlayer.ReboundsTotal = Convert.ToInt32(stats.ReboundsTotal);
            teamPlayer.TwoPointersAttempted = Convert.ToInt32(stats.TwoPointersAttempted);
            teamPlayer.TwoPointersMade = Convert.ToInt32(stats.TwoPointersMade);
            teamPlayer.TwoPointersPercentage = Convert.ToDouble(stats.TwoPointersPercentage);
            teamPlayer.Assists = Convert.ToInt32(stats.Assists);
            teamPlayer.BlocksReceived = Convert.ToInt32(stats.BlocksReceived);
            teamPlayer.Blocks = Convert.ToInt32(stats.Blocks);
            teamPlayer.Steals = stats.Steals;
            teamPlayer.FreeThrowsPercentage = Convert.ToDouble(stats.FreeThrowsPercentage);
            teamPlayer.FieldGoalsPercentage = Convert.ToDouble(stats.FieldGoalsPercentage);
            teamPlayer.ThreePointersPercentage = Convert.ToDouble(stats.ThreePointersPercentage);
            teamPlayer.Turnovers = stats.Turnovers;
            teamPlayer.FoulsOn = stats.FoulsOn;
            teamPlayer.FreeThrowsAttempted = Convert.ToInt32(stats.FreeThrowsAttempted);
            teamPlayer.FieldGoalsMade = Convert.ToInt32(stats.FieldGoalsMade);
            teamPlayer.ThreePointersAttempted = Convert.ToInt32(stats.ThreePointersAttempted);
            teamPlayer.FieldGoalsAttempted = Convert.ToInt32(stats.FieldGoalsAttempted);
            teamPlayer.FreeThrowsMade = Convert.ToInt32(stats.FreeThrowsMade);
            teamPlayer.ThreePointersMade = Convert.ToInt32(stats.ThreePointersMade);
            teamPlayer.ReboundsOffensive = Convert.ToInt32(stats.ReboundsOffensive);
            teamPlayer.ReboundsDefensive = Convert.ToInt32(stats.ReboundsDefensive);
            teamPlayer.FoulsOffensive = stats.FoulsOffensive;
            teamPlayer.FoulsTotal = stats.FoulsTotal;
            teamPlayer.Games = Convert.ToInt32(stats.Games);
            // PlusMinusPoints is set for players only; the team statistics conversion has no such
            // field.
            teamPlayer.PlusMinusPoints = Convert.ToDouble(stats.PlusMinusPoints);
            return teamPlayer;
        }

        /// <summary>
        /// Used by both the schedule and the standings conversions; null gives Unspecified, and a
        /// value the inner switch does not list throws.
        /// </summary>
        public static MatchType Translate(this StatisticsModels.MatchType? matchType)
        {
            if (matchType == null) return MatchType.Unspecified;

            return Translate(matchType.Value);
        }

        private static MatchType Translate(StatisticsModels.MatchType matchType)
        {
            return matchType switch
            {
                StatisticsModels.MatchType.Regular => MatchType.Regular,
                StatisticsModels.MatchType.PreSeason => MatchType.PreSeason,
                StatisticsModels.MatchType.Finals => MatchType.Finals,
                _ => throw new ArgumentOutOfRangeException(nameof(matchType), matchType, null),
            };
        }

        /// <summary>
        /// Returns the same reference when the string is not null, so only null is replaced; empty
        /// or whitespace strings pass through unchanged.
        /// </summary>
        private static string EmptyIfNull(this string str) => str is null ? String.Empty : str;
    }
}

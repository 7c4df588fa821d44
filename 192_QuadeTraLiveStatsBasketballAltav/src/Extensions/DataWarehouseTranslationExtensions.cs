/*
 * Converts Data Warehouse REST contract objects and enums into their TvFeed contract counterparts:
 * schedule matches with their competitors, images with their size variants, standings, and team
 * and player competition statistics. Most object translators return an empty TvFeed instance for
 * null input, but the image translators return null. Nullable source values collapse to zero or to
 * the target enum's default. Enum values pass through switch-based Translate overloads that match
 * members by name and throw ArgumentOutOfRangeException for any value without a case. The match,
 * image and team translators call the smaller translators for their children; every method is
 * static and keeps no state between calls.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.RestClients.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Altavel.TvFeed.Extensions
{
    using QuadeTra.LiveStats.Basketball.TvFeed.DataContracts;

    /// <summary>
    /// This class provides a rich set of translation methods between AltaVel Data Warehouse Client to TvFeed DataContracts and back.
    /// </summary>
    public static class DataWarehouseTranslationExtensions
    {
        /// <summary>
        /// Converts a DataWarehouse ScheduleMatch type into a TvFeed ScheduleMatch type.
        /// </summary>
        /// <param name="dwhMatch">An instance of a DataWarehouse ScheduleMatch.</param>
        /// <returns>A transformed TvFeed ScheduleMatch.</returns>
        public static ScheduleMessageMatch ToTvFeedSchedule(this ScheduleMatch dwhMatch)
        {
            // A null match yields an empty ScheduleMessageMatch rather than null. Callers that
            // project a list therefore get one output element for every input element.
            if (dwhMatch == null) return new ScheduleMessageMatch();
            // Nullable numbers become 0 through GetValueOrDefault. A missing MatchType or
            // MatchStatus becomes the target enum's default, while a present one goes through
            // Translate and can throw if it has no case. Competitors is never null in the result:
            // a null source list becomes an empty array. Each element goes through the competitor
            // overload, so null elements become empty competitor objects instead of being dropped.
            return new ScheduleMessageMatch
            {
                MatchId = dwhMatch.MatchId,
                MatchNumber = dwhMatch.MatchNumber.GetValueOrDefault(),
                MatchType = dwhMatch.MatchType.HasValue ? dwhMatch.MatchType.Value.Translate() : default(MatchType),
                MatchName = dwhMatch.MatchName,
                PoolNumber = dwhMatch.PoolNumber.GetValueOrDefault(),
                PhaseName = dwhMatch.PhaseName,
                RoundNumber = dwhMatch.RoundNumber,
                RoundDescription = dwhMatch.RoundDescription,
                VenueName = dwhMatch.VenueName,
                VenueId = dwhMatch.VenueId.GetValueOrDefault(),
                MatchStatus = dwhMatch.MatchStatus.HasValue ? dwhMatch.MatchStatus.Value.Translate() : default(ScheduleMessageMatchStatus),
                MatchTime = dwhMatch.MatchTime,
                MatchTimeUtc = dwhMatch.MatchTimeUtc,
                Competitors = dwhMatch.Competitors?.Select(c => c.ToTvFeedSchedule()).ToArray() ?? new ScheduleMessageCompetitor[0]
            };
        }

        /// <summary>
        /// Converts a DataWarehouse ScheduleMatchCompetitor type into a TvFeed ScheduleMatchCompetitor type.
        /// </summary>
        /// <param name="dwhCompetitor">An instance of a DataWarehouse ScheduleMatchCompetitor.</param>
        /// <returns>A transformed TvFeed ScheduleMatchCompetitor.</returns>
        public static ScheduleMessageCompetitor ToTvFeedSchedule(this ScheduleMatchCompetitor dwhCompetitor)
        {
            // Null maps to an empty ScheduleMessageCompetitor, matching the match overload, so a
            // null entry in a competitor list still produces an element.
            if (dwhCompetitor == null) return new ScheduleMessageCompetitor();
            // IsDrawn and IsHomeCompetitor are turned into integers by Convert.ToInt32; a true
            // flag becomes 1 and false becomes 0. A missing CompletionStatus becomes the default
            // CompletionStatus, and a missing ResultPlacing becomes 0. Every other field is
            // assigned as is.
            return new ScheduleMessageCompetitor
            {
                TeamId = dwhCompetitor.TeamId,
                ScoreString = dwhCompetitor.ScoreString,
                ScoreSecondaryString = dwhCompetitor.ScoreSecondaryString,
                CompletionStatus = dwhCompetitor.CompletionStatus.HasValue ? dwhCompetitor.CompletionStatus.Value.Translate() : default(CompletionStatus),
                ResultPlacing = dwhCompetitor.ResultPlacing.GetValueOrDefault(),
                IsDrawn = Convert.ToInt32(dwhCompetitor.IsDrawn),
                TeamName = dwhCompetitor.TeamName,
                TeamNameInternational = dwhCompetitor.TeamNameInternational,
                TeamCode = dwhCompetitor.TeamCode,
                TeamCodeInternational = dwhCompetitor.TeamCodeInternational,
                IsHomeCompetitor = Convert.ToInt32(dwhCompetitor.IsHomeCompetitor),
                TeamNickname = dwhCompetitor.TeamNickname,
                TeamNicknameInternational = dwhCompetitor.TeamNicknameInternational,
                ExternalId = dwhCompetitor.ExternalId,
            };
        }

        /// <summary>
        /// Transforms an DWH Image data contract into the cross platform object
        /// </summary>
        /// <param name="image">The DWH image transform object</param>
        /// <returns>The image data contract</returns>
        public static ImageInfo Translate(this Basketball.Altavel.DataWarehouse.RestClients.DataContracts.ImageInfo image)
        {
            // Unlike the schedule translators, null input gives null output. An Image can
            // therefore carry null entries for sizes the source lacks.
            if (image == null) return null;

            // The five fields map one to one onto the TvFeed ImageInfo.
            var info = new ImageInfo
            {
                Url = image.Url,
                Bytes = image.Bytes,
                Height = image.Height,
                Width = image.Width,
                Size = image.Size
            };

            return info;
        }

        /// <summary>
        /// Transforms an DWH Image data contract into the cross platform object
        /// </summary>
        /// <param name="image">The DWH image transform object</param>
        /// <returns>The image data contract</returns>
        public static Image Translate(this Basketball.Altavel.DataWarehouse.RestClients.DataContracts.Image image)
        {
            // A null image returns null, consistent with the ImageInfo overload above.
            if (image == null) return null;

            // Each of the four size slots (T1, S1, M1, L1) is typed as the Data Warehouse
            // ImageInfo, so each call resolves to the ImageInfo overload. A null slot stays null
            // while the other slots are still mapped.
            var info = new Image
            {
                T1 = Translate(image.T1),
                S1 = Translate(image.S1),
                M1 = Translate(image.M1),
                L1 = Translate(image.L1)
            };

            return info;
        }

        /// <summary>
        /// This private overload is reached only from the competitor translator, and only when
        /// CompletionStatus has a value. An unmapped source value throws, which aborts the whole
        /// match translation containing that competitor.
        /// </summary>
        private static CompletionStatus Translate(this DataWarehouse.RestClients.DataContracts.CompletionStatus dwhCompletionStatus)
        {
            // The switch matches members by name rather than casting the numeric value, so the two
            // enums need not share underlying numbers.
            switch (dwhCompletionStatus)
            {
                case DataWarehouse.RestClients.DataContracts.CompletionStatus.NotComplete: return CompletionStatus.NotComplete;
                case DataWarehouse.RestClients.DataContracts.CompletionStatus.Complete: return CompletionStatus.Complete;
                case DataWarehouse.RestClients.DataContracts.CompletionStatus.Forfeit: return CompletionStatus.Forfeit;
                case DataWarehouse.RestClients.DataContracts.CompletionStatus.Forfeitagainst: return CompletionStatus.Forfeitagainst;
                // Any value outside the four listed cases ends here, including an undefined
                // integer cast into the enum.
                default: throw new ArgumentOutOfRangeException(nameof(dwhCompletionStatus), dwhCompletionStatus, null);
            }
        }

        /// <summary>
        /// Members are matched by name. The source NoncontinentalChampionships maps to the target
        /// NonContinentalChampionships, whose casing differs, so a plain name-based parse between
        /// the two enums would not find that match.
        /// </summary>
        public static CompetitionStandard Translate(this DataWarehouse.RestClients.DataContracts.CompetitionStandard standard)
        {
            switch (standard)
            {
                case DataWarehouse.RestClients.DataContracts.CompetitionStandard.GrassRoots: return CompetitionStandard.GrassRoots;
                case DataWarehouse.RestClients.DataContracts.CompetitionStandard.Olympics: return CompetitionStandard.Olympics;
                case DataWarehouse.RestClients.DataContracts.CompetitionStandard.WorldChampionships: return CompetitionStandard.WorldChampionships;
                case DataWarehouse.RestClients.DataContracts.CompetitionStandard.ZoneChampionships: return CompetitionStandard.ZoneChampionships;
                case DataWarehouse.RestClients.DataContracts.CompetitionStandard.NoncontinentalChampionships: return CompetitionStandard.NonContinentalChampionships;
                case DataWarehouse.RestClients.DataContracts.CompetitionStandard.Friendlies: return CompetitionStandard.Friendlies;
                case DataWarehouse.RestClients.DataContracts.CompetitionStandard.International: return CompetitionStandard.International;
                case DataWarehouse.RestClients.DataContracts.CompetitionStandard.Region: return CompetitionStandard.Region;
                case DataWarehouse.RestClients.DataContracts.CompetitionStandard.Elite: return CompetitionStandard.Elite;
                case DataWarehouse.RestClients.DataContracts.CompetitionStandard.Tier2: return CompetitionStandard.Tier2;
                case DataWarehouse.RestClients.DataContracts.CompetitionStandard.Tier3: return CompetitionStandard.Tier3;
                // Any member added to the source enum without a case here throws
                // ArgumentOutOfRangeException instead of falling back to a default.
                default: throw new ArgumentOutOfRangeException(nameof(standard), standard, null);
            }
        }

        /// <summary>
        /// Maps the three gender members by name; any other value throws.
        /// </summary>
        public static CompetitionGender Translate(this DataWarehouse.RestClients.DataContracts.CompetitionGender gender)
        {
            switch (gender)
            {
                case DataWarehouse.RestClients.DataContracts.CompetitionGender.Mixed: return CompetitionGender.Mixed;
                case DataWarehouse.RestClients.DataContracts.CompetitionGender.Male: return CompetitionGender.Male;
                case DataWarehouse.RestClients.DataContracts.CompetitionGender.Female: return CompetitionGender.Female;
                default: throw new ArgumentOutOfRangeException(nameof(gender), gender, null);
            }
        }

        /// <summary>
        /// The source enum is called AgeGroup and the target CompetitionAgeGroup; the three members
        /// keep the same names on both sides.
        /// </summary>
        public static CompetitionAgeGroup Translate(this DataWarehouse.RestClients.DataContracts.AgeGroup ageGroup)
        {
            switch (ageGroup)
            {
                case DataWarehouse.RestClients.DataContracts.AgeGroup.Junior: return CompetitionAgeGroup.Junior;
                case DataWarehouse.RestClients.DataContracts.AgeGroup.Senior: return CompetitionAgeGroup.Senior;
                case DataWarehouse.RestClients.DataContracts.AgeGroup.Masters: return CompetitionAgeGroup.Masters;
                default: throw new ArgumentOutOfRangeException(nameof(ageGroup), ageGroup, null);
            }
        }

        /// <summary>
        /// The source GeographicRegion maps to LeagueGeographicRegion with identical member names;
        /// an unmapped value throws.
        /// </summary>
        public static LeagueGeographicRegion Translate(this DataWarehouse.RestClients.DataContracts.GeographicRegion region)
        {
            switch (region)
            {
                case DataWarehouse.RestClients.DataContracts.GeographicRegion.Local: return LeagueGeographicRegion.Local;
                case DataWarehouse.RestClients.DataContracts.GeographicRegion.State: return LeagueGeographicRegion.State;
                case DataWarehouse.RestClients.DataContracts.GeographicRegion.National: return LeagueGeographicRegion.National;
                case DataWarehouse.RestClients.DataContracts.GeographicRegion.International: return LeagueGeographicRegion.International;
                default: throw new ArgumentOutOfRangeException(nameof(region), region, null);
            }
        }

        /// <summary>
        /// Converts a DataWarehouse Standing type into a TvFeed StandingsMessageStanding type.
        /// </summary>
        /// <param name="dwhStanding">An instance of a DataWarehouse's Standing type.</param>
        /// <returns>A transformed TvFeed StandingsMessageStanding.</returns>
        public static StandingsMessageStanding ToTvFeedStandings(this Standing dwhStanding)
        {
            // Null yields an empty standing with every field at its default.
            if (dwhStanding == null) return new StandingsMessageStanding();

            // MatchType is translated without a HasValue check, so here it is a non-nullable
            // value, and an unmapped value throws. The other fields copy straight across,
            // including the TeamNickame member, which is spelled the same way on both contracts.
            return new StandingsMessageStanding
            {
                CompetitorId = dwhStanding.CompetitorId,
                Drawn = dwhStanding.Drawn,
                Lost = dwhStanding.Lost,
                MatchType = dwhStanding.MatchType.Translate(),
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
                Won = dwhStanding.Won,
            };
        }

        /// <summary>
        /// Converts a DataWarehouse Team type into a TvFeed CompetitionStatisticsMessageTeam type.
        /// </summary>
        /// <param name="dwhTeam">An instance of a DataWarehouse Team type.</param>
        /// <returns>A transformed TvFeed CompetitionStatisticsMessageTeam.</returns>
        public static CompetitionStatisticsMessageTeam ToTvFeedCompetitionStatistics(this Team dwhTeam)
        {
            // There is no null guard in this method. It dereferences dwhTeam, dwhTeam.Details and
            // dwhTeam.Players directly, so these must be present. A null CompetitionStatistics is
            // handled by the statistics overload and yields an empty statistics object. Each
            // player goes through the Player overload, so null entries in Players become empty
            // player objects.
            return new CompetitionStatisticsMessageTeam
            {
                TeamNumber = dwhTeam.TeamNumber,
                TeamName = dwhTeam.Details.TeamName,
                TeamId = dwhTeam.Details.TeamId,
                Statistics = dwhTeam.CompetitionStatistics.ToTvFeedCompetitionStatistics(),
                Players = dwhTeam.Players.Select(p => p.ToTvFeedCompetitionStatistics()).ToArray()
            };
        }

        /// <summary>
        /// Converts a DataWarehouse CompetitionStatistics type into a TvFeed CompetitionStatisticsMessageTeamStatistics type.
        /// </summary>
        /// <param name="dwhStats">An instance of a DataWarehouse CompetitionStatistics type.</param>
        /// <returns>A transformed TvFeed CompetitionStatisticsMessageTeamStatistics.</returns>
        public static CompetitionStatisticsMessageTeamStatistics ToTvFeedCompetitionStatistics(this CompetitionStatistics dwhStats)
        {
            // Null yields an empty statistics object whose numeric fields stay at zero.
            if (dwhStats == null) return new CompetitionStatisticsMessageTeamStatistics();

            return new CompetitionStatisticsMessageTeamStatistics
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
        /// Converts a DataWarehouse Player type into a TvFeed CompetitionStatisticsMessageTeamPlayer type.
        /// </summary>
        /// <param name="dwh">An instance of a DataWarehouse Player type.</param>
        /// <returns>A transformed TvFeed CompetitionStatisticsMessageTeamPlayer.</returns>
        public static CompetitionStatisticsMessageTeamPlayer ToTvFeedCompetitionStatistics(this Player dwh)
        {
            // Null yields an empty player object, which lets the team translator map every list
            // entry.
            if (dwh == null) return new CompetitionStatisticsMessageTeamPlayer();

            // Identity fields are set before the statistics check, so a player without statistics
            // still carries a number and names. PersonId goes through Convert.ToInt32, which
            // throws OverflowException for a value outside the Int32 range.
            var tvFeed = new CompetitionStatisticsMessageTeamPlayer
            {
                Pno = dwh.Pno,
                FamilyName = dwh.FamilyName,
                FirstName = dwh.FirstName,
                PersonId = Convert.ToInt32(dwh.PersonId)
            };

            // The player's statistics object supplies every numeric field below.
            var all = dwh.CompetitionStatistics;
            // With no statistics, the player is returned with all counts and percentages at their
            // defaults rather than failing.
            if (all == null) return tvFeed;

            // These assignments repeat the team-statistics overload field for field, with the same
            // Convert calls. A change to one mapping usually needs the same change in the other to
            // keep team and player figures consistent.
            tvFeed.Minutes = Convert.ToDouble(all.SMinutes);
            tvFeed.Efficiency = Convert.ToDouble(all.SEfficiency);
            tvFeed.Points = Convert.ToInt32(all.SPoints);
            tvFeed.FoulsPersonal = all.SFoulsPersonal;
            tvFeed.ReboundsTotal = Convert.ToInt32(all.SReboundsTotal);
            tvFeed.TwoPointersAttempted = Convert.ToInt32(all.STwoPointersAttempted);
            tvFeed.TwoPointersMade = Convert.ToInt32(all.STwoPointersMade);
            tvFeed.TwoPointersPercentage = Convert.ToDouble(all.STwoPointersPercentage);
            tvFeed.Assists = Convert.ToInt32(all.SAssists);
            tvFeed.BlocksReceived = Convert.ToInt32(all.SBlocksReceived);
            tvFeed.Blocks = Convert.ToInt32(all.SBlocks);
            tvFeed.Steals = all.SSteals;
            tvFeed.FreeThrowsPercentage = Convert.ToDouble(all.SFreeThrowsPercentage);
            tvFeed.FieldGoalsPercentage = Convert.ToDouble(all.SFieldGoalsPercentage);
            tvFeed.ThreePointersPercentage = Convert.ToDouble(all.SThreePointersPercentage);
            tvFeed.Turnovers = all.STurnovers;
            tvFeed.FoulsOn = all.SFoulsOn;
            tvFeed.FreeThrowsAttempted = Convert.ToInt32(all.SFreeThrowsAttempted);
            tvFeed.FieldGoalsMade = Convert.ToInt32(all.SFieldGoalsMade);
            tvFeed.ThreePointersAttempted = Convert.ToInt32(all.SThreePointersAttempted);
            tvFeed.FieldGoalsAttempted = Convert.ToInt32(all.SFieldGoalsAttempted);
            tvFeed.FreeThrowsMade = Convert.ToInt32(all.SFreeThrowsMade);
            tvFeed.ThreePointersMade = Convert.ToInt32(all.SThreePointersMade);
            tvFeed.ReboundsOffensive = Convert.ToInt32(all.SReboundsOffensive);
            tvFeed.ReboundsDefensive = Convert.ToInt32(all.SReboundsDefensive);
            tvFeed.FoulsOffensive = all.SFoulsOffensive;
            tvFeed.FoulsTotal = all.SFoulsTotal;
            tvFeed.Games = Convert.ToInt32(all.SGames);
            // PlusMinusPoints is mapped only at player level. It is converted to double like the
            // other rate fields.
            tvFeed.PlusMinusPoints = Convert.ToDouble(all.SPlusMinusPoints);
            return tvFeed;
        }

        /// <summary>
        /// Converts DataWarehouse MatchType into TvFeed MatchType.
        /// </summary>
        /// <param name="dwhType">A DataWarehouse MatchType type.</param>
        /// <returns>A TvFeed MatchType type.</returns>
        public static MatchType Translate(this DataWarehouse.RestClients.DataContracts.MatchType dwhType)
        {
            // This overload is public and is called from both the schedule and the standings
            // translators. Members are matched by name, and any value other than Regular,
            // PreSeason or Finals throws.
            switch (dwhType)
            {
                case DataWarehouse.RestClients.DataContracts.MatchType.Regular: return MatchType.Regular;
                case DataWarehouse.RestClients.DataContracts.MatchType.PreSeason: return MatchType.PreSeason;
                case DataWarehouse.RestClients.DataContracts.MatchType.Finals: return MatchType.Finals;
                default: throw new ArgumentOutOfRangeException(nameof(dwhType), dwhType, null);
            }
        }

        /// <summary>
        /// This private overload is used only by the schedule match translator, and only when
        /// MatchStatus has a value. A missing status never reaches this switch and becomes the
        /// default ScheduleMessageMatchStatus instead.
        /// </summary>
        private static ScheduleMessageMatchStatus Translate(this DataWarehouse.RestClients.DataContracts.MatchStatus dwhStatus)
        {
            switch (dwhStatus)
            {
                case DataWarehouse.RestClients.DataContracts.MatchStatus.Scheduled: return ScheduleMessageMatchStatus.Scheduled;
                case DataWarehouse.RestClients.DataContracts.MatchStatus.InProgress: return ScheduleMessageMatchStatus.InProgress;
                case DataWarehouse.RestClients.DataContracts.MatchStatus.Finished: return ScheduleMessageMatchStatus.Finished;
                case DataWarehouse.RestClients.DataContracts.MatchStatus.Complete: return ScheduleMessageMatchStatus.Complete;
                case DataWarehouse.RestClients.DataContracts.MatchStatus.Postponed: return ScheduleMessageMatchStatus.Postponed;
                case DataWarehouse.RestClients.DataContracts.MatchStatus.Cancelled: return ScheduleMessageMatchStatus.Cancelled;
                case DataWarehouse.RestClients.DataContracts.MatchStatus.Bye: return ScheduleMessageMatchStatus.Bye;
                // An unlisted status throws ArgumentOutOfRangeException, which propagates out of
                // ToTvFeedSchedule for the whole match.
                default: throw new ArgumentOutOfRangeException(nameof(dwhStatus), dwhStatus, null);
            }
        }
    }
}

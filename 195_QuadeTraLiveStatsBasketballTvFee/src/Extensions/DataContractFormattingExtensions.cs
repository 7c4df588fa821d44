/*
 * Turns box-score, scoring, official, team-member and play-by-play data from the aggregator models
 * into TV-feed data contract objects, and writes dates, clock times, booleans and team ids in the
 * form the feed uses. Player and team conversions share SetBoxScoreMessageStats, which fills the
 * shooting, foul and point fields and then computes efficiency from values already on the target.
 * For that reason each caller sets its own rebound and turnover fields before the shared call.
 * ToPeriodBoxScore picks one team's box score and scoring statistics for a period, and
 * GetPeriodBoxScore later finds that period entry again by number and overtime flag.
 */
namespace QuadeTra.LiveStats.Basketball.TvFeed.Extensions
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using QuadeTra.LiveStats.Basketball.Aggregators.Common;
    using QuadeTra.LiveStats.Basketball.BoxScore.Model;
    using QuadeTra.LiveStats.Basketball.DataContracts;
    using QuadeTra.LiveStats.Basketball.DataContracts.Events;
    using QuadeTra.LiveStats.Basketball.DataContracts.Events.PeriodControl;
    using QuadeTra.LiveStats.Basketball.Altavel.Countries;
    using QuadeTra.LiveStats.Basketball.ScoreAggregator.Models;
    using QuadeTra.LiveStats.Basketball.TvFeed.DataContracts;

    internal static class DataContractFormattingExtensions
    {
        /// <summary>
        /// Action types counted as administrative rather than game play. IsAdministrativeActionType
        /// is a plain membership test against this set.
        /// </summary>
        internal static readonly HashSet<ActionType> AdministrativeActionTypes = new HashSet<ActionType>
                                                                                     {
                                                                                         ActionType.Status,
                                                                                         ActionType.PeriodStatus,
                                                                                         ActionType.ShotClock,
                                                                                         ActionType.Clock,
                                                                                         ActionType.PossessionChange,
                                                                                         ActionType.PossessionArrowChange,
                                                                                         ActionType.CaptureStatus
                                                                                     };

        public static bool IsAdministrativeActionType(this ActionType type)
        {
            return AdministrativeActionTypes.Contains(type);
        }

        /// <summary>
        /// Turns a 0–100 percentage into a 0–1 ratio, e.g. 45.5 becomes 0.455.
        /// </summary>
        public static double PercentageToRatio(this double percentage)
        {
            return percentage / 100.0;
        }

        /// <summary>
        /// Fills the fields shared by player and team stats from either a player or a team entry.
        /// The efficiency at the end reads ReboundsTotal and Turnovers from s rather than from box,
        /// so callers must set those first; if they are not set, they count as their default value.
        /// </summary>
        private static void SetBoxScoreMessageStats(BoxScoreMessageStats s, Entry box)
        {
            s.Assists = box.AssistsCount;
            s.Blocks = box.BlocksCount;
            s.BlocksReceived = box.BlocksReceivedCount;

            s.FastBreakPointsMade = box.FastBreakShots.MadePointsCount;
            s.PointsFastBreak = box.FastBreakShots.AttemptedPointsCount;

            s.FieldGoalsAttempted = box.FieldGoals.AttemptedShotsCount;
            s.FieldGoalsMade = box.FieldGoals.MadeShotsCount;
            s.FieldGoalsPercentage = box.FieldGoals.Percentage.PercentageToRatio();

            s.FoulsOn = box.FoulOnCount;
            s.FoulsPersonal = box.TotalFoulsCount;
            s.FoulsTechnical = box.TechnicalFoulsCount;

            s.FreeThrowsAttempted = box.FreeThrows.AttemptedShotsCount;
            s.FreeThrowsMade = box.FreeThrows.MadeShotsCount;
            s.FreeThrowsPercentage = box.FreeThrows.Percentage.PercentageToRatio();

            // TotalMinutes is fractional, so 12 minutes 30 seconds of playing time becomes 12.5.
            s.Minutes = box.PlayingTime.TotalMinutes;
            s.Points = box.Points;

            s.PointsInThePaint = box.InThePaintShots.AttemptedPointsCount;
            s.PointsInThePaintMade = box.InThePaintShots.MadePointsCount;

            s.PointsSecondChance = box.SecondChanceShots.AttemptedPointsCount;
            s.SecondChancePointsMade = box.SecondChanceShots.MadePointsCount;

            s.Steals = box.StealsCount;

            s.ThreePointersAttempted = box.ThreePointShots.AttemptedShotsCount;
            s.ThreePointersMade = box.ThreePointShots.MadeShotsCount;
            s.ThreePointersPercentage = box.ThreePointShots.Percentage.PercentageToRatio();

            s.TwoPointersAttempted = box.TwoPointShots.AttemptedShotsCount;
            s.TwoPointersMade = box.TwoPointShots.MadeShotsCount;
            s.TwoPointersPercentage = box.TwoPointShots.Percentage.PercentageToRatio();

            s.PointsFromTurnovers = box.PointsFromTurnover;

            // Efficiency is the positive contributions minus the negative ones and misses.
            // Example: 20 points, 5 assists, 1 block, 2 steals, 3 fouls drawn and 8 rebounds give
            // 39. Subtract 3 turnovers, 1 block received, 2 personal fouls, 0 technicals, 3 missed
            // twos (5 of 8), 3 missed threes (2 of 5) and 2 missed free throws (4 of 6), which
            // total 14. The result is 25.
            s.Efficiency = s.Points + s.Assists + s.Blocks + s.Steals + s.FoulsOn + s.ReboundsTotal
                           - (s.Turnovers + s.BlocksReceived + s.FoulsPersonal + s.FoulsTechnical
                              + (s.TwoPointersAttempted - s.TwoPointersMade) + (s.ThreePointersAttempted - s.ThreePointersMade)
                              + (s.FreeThrowsAttempted - s.FreeThrowsMade));
        }

        /// <summary>
        /// Rebounds and turnovers are set in the initializer before the shared filler runs, so the
        /// efficiency it computes includes them.
        /// </summary>
        public static BoxScoreMessagePlayerStats ToBoxScoreMessagePlayerStats(this PlayerEntry box)
        {
            var s = new BoxScoreMessagePlayerStats
                        {
                            Pno = box.Id,
                            ReboundsDefensive = box.DefensiveReboundsCount,
                            ReboundsOffensive = box.OffensiveReboundsCount,
                            ReboundsTotal = box.ReboundsCount,
                            Turnovers = box.TurnoversCount,
                            PlusMinusPoints = box.PlusMinus
                        };
            SetBoxScoreMessageStats(s, box);

            return s;
        }

        /// <summary>
        /// For a team, the offensive and defensive rebound fields take the players' personal
        /// counts, and the ReboundsTeam fields take the team-only counts. Turnovers takes the total
        /// rather than the team-only count, so efficiency uses total rebounds and total turnovers.
        /// </summary>
        public static BoxScoreMessageTeamStats ToBoxScoreMessageTeamStats(this TeamEntry box, TeamScoringStatistics scoringStats)
        {
            var s = new BoxScoreMessageTeamStats
                        {
                            ReboundsOffensive = box.PersonalOffensiveReboundsCount,
                            ReboundsDefensive = box.PersonalDefensiveReboundsCount,
                            ReboundsPersonal = box.PersonalReboundsCount,
                            ReboundsTeamDefensive = box.DefensiveReboundsCount,
                            ReboundsTeamOffensive = box.OffensiveReboundsCount,
                            ReboundsTeam = box.ReboundsCount,
                            ReboundsTotal = box.TotalReboundsCount,
                            TurnoversTeam = box.TurnoversCount,
                            Turnovers = box.TotalTurnoversCount,
                            BenchPoints = box.BenchPoints,
                            FoulsTeam = box.TeamFoulsCount
                        };
            SetBoxScoreMessageStats(s, box);

            // The biggest lead is stored as a score snapshot of both teams, so only the size of
            // the gap is kept. For example, 54–40 gives 14 whichever side was ahead.
            s.BiggestLead = Math.Abs(scoringStats.BiggestLead.Team1Score - scoringStats.BiggestLead.Team2Score);
            s.ScoringRun = scoringStats.BiggestRunPoints;
            // Time with the lead is sent as fractional minutes, e.g. 5 minutes 45 seconds becomes
            // 5.75.
            s.TimeWithLead = scoringStats.TimeWithLead.TotalMinutes;

            return s;
        }

        /// <summary>
        /// Builds one team's box score for one period. Any teamId other than Team1 selects Team2's
        /// box score and scoring statistics. The player list is every entry returned by
        /// GetAllPlayersBoxScoreEntries, each converted separately.
        /// </summary>
        public static PeriodBoxScore ToPeriodBoxScore(
            this KeyValuePair<Period, QuadeTra.LiveStats.Basketball.BoxScore.Model.BoxScore> boxScoreWithPeriod,
            ScoringStatistics scoringStats,
            TeamIdDto teamId)
        {
            Period period = boxScoreWithPeriod.Key;
            var periodBoxScore = new PeriodBoxScore() { Period = period.Number };
            // The same overtime-flag rule is used in GetPeriodBoxScore and ToPeriodType, so
            // entries built here can be found again later.
            periodBoxScore.PeriodType = period.IsOvertime ? PeriodType.Overtime : PeriodType.Regular;
            TeamEntry teamBoxScore = teamId == TeamIdDto.Team1
                                         ? boxScoreWithPeriod.Value.Team1BoxScore
                                         : boxScoreWithPeriod.Value.Team2BoxScore;
            TeamScoringStatistics teamScoringStats = teamId == TeamIdDto.Team1 ? scoringStats.Team1 : scoringStats.Team2;

            periodBoxScore.Team = teamBoxScore.ToBoxScoreMessageTeamStats(teamScoringStats);
            periodBoxScore.Players =
                teamBoxScore.GetAllPlayersBoxScoreEntries().Select(e => e.ToBoxScoreMessagePlayerStats()).ToArray();

            return periodBoxScore;
        }

        public static PeriodBoxScore GetPeriodBoxScore(this BoxScoreMessageTeam teamBoxScore, PeriodInfoDto period)
        {
            PeriodType periodType = period.IsOvertime ? PeriodType.Overtime : PeriodType.Regular;
            // Matches on both number and type, so a regular period and an overtime period with the
            // same number stay separate. Returns null when the team has no matching entry.
            return teamBoxScore.Periods.FirstOrDefault(p => p.Period == period.Number && p.PeriodType == periodType);
        }

        public static string ToDataContractFormat(this DateTime dateTime)
        {
            // Uses a 24-hour hour with no fraction of a second, e.g. a time of 15:04:09.7 is
            // written with "15:04:09".
            return dateTime.ToString("yyyy-MM-dd HH:mm:ss");
        }

        public static string ToDataContractFormat(this TimeSpan timespan)
        {
            // Writes minutes, seconds and hundredths, with the escaped colons as literal
            // separators. Hours are dropped and hundredths are cut off rather than rounded, so
            // 00:07:03.456 becomes "07:03:45".
            return timespan.ToString(@"mm\:ss\:ff");
        }

        /// <summary>
        /// Booleans go out as 1 for true and 0 for false.
        /// </summary>
        public static int ToDataContractFormat(this bool @bool)
        {
            return @bool ? 1 : 0;
        }
        
        public static int ToDataContractFormat(this TeamIdDto teamId)
        {
            // Sends the enum's underlying numeric value, so the feed's team numbers follow the
            // values declared on TeamIdDto.
            return (int)teamId;
        }

        public static OfficialsMessageOfficial ToOfficialsMessageOfficial(
            this OfficialInfoDto officialDto, ICountryRegistry countryRegistry)
        {
            // The registry may be null. The country is then null, so NationalityCode and
            // Nationality are null while the IOC code is still passed through. The same happens
            // whenever the lookup returns null.
            Country country = countryRegistry?.FindByIocCode(officialDto.NationalityCodeIoc);
            return new OfficialsMessageOfficial
                       {
                           PersonId = officialDto.ExternalId,
                           FamilyName = officialDto.Surname,
                           FirstName = officialDto.Name,
                           ExternalId = officialDto.DwhExternalId,
                           NickName = officialDto.Nickname,
                           TvName = officialDto.TvName,
                           NationalityCodeIoc = officialDto.NationalityCodeIoc,
                           NationalityCode = country?.TwoLettersIsoCode,
                           Nationality = country?.Name
                       };
        }

        /// <summary>
        /// Same nationality lookup as for officials. Here the member's Country field supplies the
        /// IOC code, and it is copied into NationalityCodeIoc as is.
        /// </summary>
        public static TeamsMessageMember ToTeamsMessageMember(
            this TeamMemberInfoDto memberDto, ICountryRegistry countryRegistry)
        {
            Country country = countryRegistry?.FindByIocCode(memberDto.Country);
            return new TeamsMessageMember
                       {
                           PersonId = memberDto.ExternalId,
                           FamilyName = memberDto.Surname,
                           FirstName = memberDto.Name,
                           InternationalFamilyName = memberDto.InternationalSurname,
                           InternationalFirstName = memberDto.InternationalName,
                           TvName = memberDto.TvName,
                           NickName = memberDto.Nickname,
                           ExternalId = memberDto.DwhExternalId,
                           NationalityCodeIoc = memberDto.Country,
                           NationalityCode = country?.TwoLettersIsoCode,
                           Nationality = country?.Name
                       };
        }

        /// <summary>
        /// Shares its rule with the inline checks in ToPeriodBoxScore and GetPeriodBoxScore.
        /// </summary>
        public static PeriodType ToPeriodType(this bool isOvertime)
        {
            return isOvertime ? PeriodType.Overtime : PeriodType.Regular;
        }

        public static TimeoutsStyle ToTimeoutsStyle(this TimeoutCountingStyleDto style)
        {
            switch (style)
            {
                case TimeoutCountingStyleDto.Half:
                    return TimeoutsStyle.Half;
                case TimeoutCountingStyleDto.Period:
                    return TimeoutsStyle.Period;
                case TimeoutCountingStyleDto.Unlimited:
                    return TimeoutsStyle.Unlimited;
                default:
                    // Any value outside the three named members, such as an integer cast to the
                    // enum, stops the conversion with a general exception that names the value.
                    throw new Exception($"Unknown TimeoutCountingStyle: {style}");
            }
        }

        /// <summary>
        /// Copies field by field. Qualifiers is copied into a new array when present and stays null
        /// when absent.
        /// </summary>
        public static PlayByPlayAction ToPlayByPlayAction(this ActionMessage actionMessage)
        {
            return new PlayByPlayAction
                       {
                           ActionDomainId = actionMessage.ActionDomainId,
                           ActionNumber = actionMessage.ActionNumber,
                           TeamNumber = actionMessage.TeamNumber,
                           Pno = actionMessage.Pno,
                           Clock = actionMessage.Clock,
                           TimeActual = actionMessage.TimeActual,
                           Period = actionMessage.Period,
                           PeriodType = actionMessage.PeriodType,
                           ActionType = actionMessage.ActionType,
                           Success = actionMessage.Success,
                           SubType = actionMessage.SubType,
                           Qualifiers = actionMessage.Qualifiers?.ToArray(),
                           Value = actionMessage.Value,
                           OfficialId = actionMessage.OfficialId,
                           X = actionMessage.X,
                           Y = actionMessage.Y,
                           Area = actionMessage.Area,
                           Side = actionMessage.Side,
                           Score1 = actionMessage.Score1,
                           Score2 = actionMessage.Score2
                       };
        }
    }
}

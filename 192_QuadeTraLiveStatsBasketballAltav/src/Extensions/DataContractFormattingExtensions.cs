/*
 * Converts box score entries, scoring aggregates, official and team-member DTOs and action
 * messages into TV feed data contracts, and adds small formatting helpers for those contracts.
 * ToPeriodBoxScore picks one team's box score and scoring statistics for a period. It converts the
 * team entry with ToBoxScoreMessageTeamStats and each player entry with
 * ToBoxScoreMessagePlayerStats. Both converters first set their own fields and then call
 * SetBoxScoreMessageStats, which copies the shared counters and computes efficiency from values
 * already on the target. Percentages come in on a 0–100 scale and leave as ratios.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Altavel.BoxScore.Model;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.PeriodControl;
using QuadeTra.LiveStats.Basketball.Altavel.ScoreAggregator.Models;
using QuadeTra.LiveStats.Basketball.TvFeed.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.Countries;
using BoxScorePeriod = QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common.Period;


namespace QuadeTra.LiveStats.Basketball.Altavel.TvFeed.Extensions
{
    internal static class DataContractFormattingExtensions
    {
        /// <summary>
        /// Membership in this hash set is the whole test done by IsAdministrativeActionType, so any
        /// action type not listed here is reported as not administrative.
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

        public static bool IsAdministrativeActionType(this ActionType type) =>
            AdministrativeActionTypes.Contains(type);

        /// <summary>
        /// Divides by 100 without clamping, so 45.5 becomes 0.455, and a value outside 0–100 is
        /// scaled the same way.
        /// </summary>
        public static double PercentageToRatio(this double percentage) => percentage / 100;

        /// <summary>
        /// Copies the counters that player and team stats share. Efficiency reads ReboundsTotal and
        /// Turnovers back from s, so callers must set both before calling; both converters below do
        /// this in their object initializers.
        /// </summary>
        private static void SetBoxScoreMessageStats(BoxScoreMessageStats s, Entry box)
        {
            s.Assists = box.AssistsCount;
            s.Blocks = box.BlocksCount;
            s.BlocksReceived = box.BlocksRecievedCount;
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
            // Playing time is stored as fractional minutes, so 12 minutes 30 seconds becomes 12.5.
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

            // The bracketed group negates turnovers, blocks received, fouls and each shot kind's
            // misses (attempted minus made). For example, 22 points, 5 assists, 1 block, 2 steals,
            // 4 fouls drawn and 8 rebounds sum to 42. Subtracting 3 turnovers, 1 block received, 2
            // personal fouls and misses of 10−6, 5−2 and 6−4 removes 15, giving 27.
            s.Efficiency = s.Points +
                           s.Assists +
                           s.Blocks +
                           s.Steals +
                           s.FoulsOn +
                           s.ReboundsTotal -
                           (s.Turnovers +
                            s.BlocksReceived +
                            s.FoulsPersonal +
                            s.FoulsTechnical +
                            s.TwoPointersAttempted -
                            s.TwoPointersMade +
                            s.ThreePointersAttempted -
                            s.ThreePointersMade +
                            s.FreeThrowsAttempted -
                            s.FreeThrowsMade);
        }

        /// <summary>
        /// Sets the player number, rebounds, turnovers and plus-minus in the initializer before the
        /// shared stats are applied. This order lets the efficiency calculation see this player's
        /// rebounds and turnovers.
        /// </summary>
        public static BoxScoreMessagePlayerStats ToBoxScoreMessagePlayerStats(this PlayerEntry box)
        {
            var datacontract = new BoxScoreMessagePlayerStats
            {
                Pno = box.Id,
                ReboundsDefensive = box.DefensiveReboundsCount,
                ReboundsOffensive = box.OffensiveReboundsCount,
                ReboundsTotal = box.ReboundsCount, // Contains the total rebounds for player as Players do not have a personal & now team rebounds.
                Turnovers = box.TurnoversCount,
                PlusMinusPoints = box.PlusMinus,
            };

            SetBoxScoreMessageStats(datacontract, box);

            return datacontract;
        }

        /// <summary>
        /// Offensive and defensive rebounds come from the players' personal counts, and team
        /// rebounds are mapped separately. ReboundsTotal and Turnovers take the combined totals, so
        /// team efficiency includes team rebounds and team turnovers. The scoring-statistics fields
        /// are applied after the shared stats.
        /// </summary>
        public static BoxScoreMessageTeamStats ToBoxScoreMessageTeamStats(this TeamEntry box, TeamScoringStatistics scoringStats)
        {
            var datacontract = new BoxScoreMessageTeamStats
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

            SetBoxScoreMessageStats(datacontract, box);

            // The biggest lead is the absolute score gap at that moment, so 45–58 and 58–45 both
            // give 13, and the sign of who led is dropped.
            datacontract.BiggestLead = Math.Abs(scoringStats.BiggestLead.Team1Score - scoringStats.BiggestLead.Team2Score);
            datacontract.ScoringRun = scoringStats.BiggestRunPoints;
            // Time with the lead is expressed in fractional minutes, like the player minutes
            // above.
            datacontract.TimeWithLead = scoringStats.TimeWithLead.TotalMinutes;

            return datacontract;
        }

        /// <summary>
        /// Builds one team's box score for the period held in the pair's key. Any teamId other than
        /// Team1 selects Team2's box score and scoring statistics.
        /// </summary>
        public static PeriodBoxScore ToPeriodBoxScore(
            this KeyValuePair<BoxScorePeriod, QuadeTra.LiveStats.Basketball.Altavel.BoxScore.Model.BoxScore> boxScoreWithPeriod,
            ScoringStatistics scoringStats, TeamIdDto teamId)
        {
            var period = boxScoreWithPeriod.Key;

            var dataContract = new PeriodBoxScore
            {
                Period = period.Number,
                PeriodType = period.IsOvertime ? PeriodType.Overtime : PeriodType.Regular
            };

            var teamBoxScore = teamId == TeamIdDto.Team1
                ? boxScoreWithPeriod.Value.Team1BoxScore
                : boxScoreWithPeriod.Value.Team2BoxScore;

            var teamScoringStats = teamId == TeamIdDto.Team1
                ? scoringStats.Team1
                : scoringStats.Team2;

            dataContract.Team = teamBoxScore.ToBoxScoreMessageTeamStats(teamScoringStats);
            // Players appear in the order returned by GetAllPlayersBoxScoreEntires, each converted
            // independently of the team entry.
            dataContract.Players = teamBoxScore
                .GetAllPlayersBoxScoreEntires().Select(e => e.ToBoxScoreMessagePlayerStats()).ToArray();

            return dataContract;
        }

        /// <summary>
        /// Matches on both period number and overtime flag, so regular period 1 and overtime period
        /// 1 are different entries. Returns the default value when no stored period matches.
        /// </summary>
        public static PeriodBoxScore GetPeriodBoxScore(this BoxScoreMessageTeam teamBoxScore,
            PeriodInfoDto period)
        {
            var periodType = period.IsOvertime ? PeriodType.Overtime : PeriodType.Regular;

            return teamBoxScore.Periods.FirstOrDefault(p => p.Period == period.Number && p.PeriodType == periodType);
        }

        /// <summary>
        /// Only 1, 2 and 3 have qualifiers; 0, negative counts and 4 or more all map to
        /// Unspecified.
        /// </summary>
        public static ActionQualifier ToFoulAwardedFreeThrowsQualifier(this int freeThrowsAwarded)
        {
            switch (freeThrowsAwarded)
            {
                case 1:
                    return ActionQualifier.OneFreeThrow;
                case 2:
                    return ActionQualifier.TwoFreeThrow;
                case 3:
                    return ActionQualifier.ThreeFreeThrow;
                default:
                    return ActionQualifier.Unspecified;
            }
        }

        /// <summary>
        /// Uses a 24-hour clock with no time zone marker. In .NET custom formats, ':' is the
        /// culture's time separator, while '-' is a literal.
        /// </summary>
        public static string ToDataContractFormat(this DateTime dateTime) => dateTime.ToString("yyyy-MM-dd HH:mm:ss");
        /// <summary>
        /// Formats minutes, seconds and hundredths, so 7 minutes 5.25 seconds gives "07:05:25".
        /// Hours are not part of the format, so 1 hour 2 minutes 3 seconds prints as "02:03:00".
        /// </summary>
        public static string ToDataContractFormat(this TimeSpan timespan) => timespan.ToString("mm\\:ss\\:ff");
        public static int ToDataContractFormat(this bool @bool) => @bool ? 1 : 0;
        /// <summary>
        /// Emits the enum's underlying integer value unchanged.
        /// </summary>
        public static int ToDataContractFormat(this TeamIdDto teamId) => (int) teamId;


        /// <summary>
        /// Resolves the nationality from the IOC code. When the registry is null or finds no match,
        /// the ISO code and country name stay null while the IOC code is still copied. PersonId
        /// takes ExternalId, and ExternalId takes DwhExternalId.
        /// </summary>
        public static OfficialsMessageOfficial ToOfficialsMessageOfficial(this OfficialInfoDto officialDto, ICountryRegistry countryRegistry)
        {
            var country = countryRegistry?.FindByIocCode(officialDto.NationalityCodeIoc);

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
        /// Same nationality lookup as for officials, but the member's Country field is used as the
        /// IOC code. PersonId and ExternalId are mapped the same way as for officials.
        /// </summary>
        public static TeamsMessageMember ToTeamsMessageMember(this TeamMemberInfoDto memberDto, ICountryRegistry countryRegistry)
        {
            var country = countryRegistry?.FindByIocCode(memberDto.Country);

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

        public static PeriodType ToPeriodType(this bool isOvertime) => isOvertime ? PeriodType.Overtime : PeriodType.Regular;

        /// <summary>
        /// Only Half and Period are mapped; every other value throws instead of falling back to a
        /// default style.
        /// </summary>
        public static TimeoutsStyle ToTimeoutsStyle(this TimeoutCountingStyleDto style)
        {
            switch (style)
            {
                case TimeoutCountingStyleDto.Half:
                    return TimeoutsStyle.Half;
                case TimeoutCountingStyleDto.Period:
                    return TimeoutsStyle.Period;
                default:
                    throw new Exception($"Unknown TimeoutCountingStyle: {style}");
            }
        }

        /// <summary>
        /// Copies the action message field for field. Qualifiers are copied into a new array, and a
        /// null qualifier list stays null.
        /// </summary>
        public static PlayByPlayAction ToPlayByPlayAction(this ActionMessage actionMessage) =>
            new PlayByPlayAction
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
                }
            ;
    }
}

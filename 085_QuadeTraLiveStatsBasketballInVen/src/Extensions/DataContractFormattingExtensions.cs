/*
 * Extension methods that turn box score, scoring statistics, game setup and play-by-play models
 * into the in-venue feed's message contracts. ToPeriodBoxScore builds one period for one team: it
 * picks that team's box score and scoring statistics, looks up its head coach challenges for the
 * period, and builds team and player stat objects. Both stat objects share the common shot, foul
 * and point fields filled by SetBoxScoreMessageStats, and percentages on a 0–100 scale are written
 * as ratios. The other methods map officials, team members and actions field by field, or format
 * team ids and dates.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts;
using QuadeTra.LiveStats.Basketball.BoxScore.Model;
using QuadeTra.LiveStats.Basketball.ScoreCalculation.Models;
using Entry = QuadeTra.LiveStats.Basketball.BoxScore.Model.Entry;
using System.Linq;
using QuadeTra.LiveStats.Basketball.SharedAggregators.Services.Models;
using System;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.Extensions
{
    using DataContracts = QuadeTra.LiveStats.Basketball.DataContracts;

    internal static class DataContractFormattingExtensions
    {
        /// <summary>
        /// Clock, status, possession and capture actions that IsAdministrativeActionType reports as
        /// administrative rather than game play.
        /// </summary>
        private static readonly HashSet<ActionType> _administrativeActionTypes = new()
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
            return _administrativeActionTypes.Contains(type);
        }

        /// <summary>
        /// Converts a 0–100 percentage to a 0–1 ratio, e.g. 45.5 becomes 0.455.
        /// </summary>
        private static double PercentageToRatio(this double percentage)
        {
            return percentage / 100;
        }

        /// <summary>
        /// Fills the fields that player and team stats have in common, so both message types take
        /// shots, fouls, points and minutes from an entry in the same way.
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
            s.FoulsTechnical = box.TechnicalFoulsCount;
            s.FreeThrowsAttempted = box.FreeThrows.AttemptedShotsCount;
            s.FreeThrowsMade = box.FreeThrows.MadeShotsCount;
            s.FreeThrowsPercentage = box.FreeThrows.Percentage.PercentageToRatio();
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
            // A missing efficiency value is reported as 0.
            s.Efficiency = box.Efficiency ?? 0;
        }

        /// <summary>
        /// Player-only fields such as rebounds, turnovers, plus-minus and personal fouls are set in
        /// the initializer. The shared fields are filled afterwards.
        /// </summary>
        public static BoxScoreMessagePlayerStats ToBoxScoreMessagePlayerStats(this PlayerEntry box)
        {
            var s = new BoxScoreMessagePlayerStats
            {
                Pno = box.Pno,
                ReboundsDefensive = box.DefensiveReboundsCount,
                ReboundsOffensive = box.OffensiveReboundsCount,
                ReboundsTotal = box.ReboundsCount,
                Turnovers = box.TurnoversCount,
                PlusMinusPoints = box.PlusMinus,
                FoulsPersonal = box.TotalFoulsCount
            };

            SetBoxScoreMessageStats(s, box);

            return s;
        }

        public static BoxScoreMessageTeamStats ToBoxScoreMessageTeamStats(this TeamEntry box,
            TeamScoringStatistics teamScoringStats, int headCoachChallengesAttempted, int headCoachChallengesRemaining)
        {
            // Rebounds and turnovers come in personal, team and total variants. Personal fouls are
            // derived as total fouls minus team fouls, e.g. 18 total and 2 team fouls give 16.
            var s = new BoxScoreMessageTeamStats
            {
                ReboundsOffensive = box.PersonalOffensiveReboundsCount,
                ReboundsDefensive = box.PersonalDefensiveReboundsCount,
                ReboundsPersonal = box.PersonalReboundsCount,
                ReboundsTeamDefensive = box.DefensiveReboundsCount,
                ReboundsTeamOffensive = box.OffensiveReboundsCount,
                ReboundsTotalOffensive = box.TotalOffensiveReboundsCount,
                ReboundsTotalDefensive = box.TotalDefensiveReboundsCount,
                ReboundsTeam = box.ReboundsCount,
                ReboundsTotal = box.TotalReboundsCount,
                TurnoversTeam = box.TurnoversCount,
                Turnovers = box.TotalTurnoversCount,
                BenchPoints = box.BenchPoints,
                FoulsTeam = box.TeamFoulsCount,
                FoulsPersonal = box.TotalFoulsCount - box.TeamFoulsCount,
                HeadCoachChallengesAttempted = headCoachChallengesAttempted,
                HeadCoachChallengesRemaining = headCoachChallengesRemaining
            };

            SetBoxScoreMessageStats(s, box);

            // The biggest lead is the absolute score gap at that moment, so it is positive
            // whichever team led, e.g. 40–52 gives 12.
            s.BiggestLead = Math.Abs(teamScoringStats.BiggestLead.Team1Score - teamScoringStats.BiggestLead.Team2Score);
            s.ScoringRun = teamScoringStats.BiggestRunPoints;
            // Time with the lead is written as total minutes.
            s.TimeWithLead = teamScoringStats.TimeWithLead.TotalMinutes;
            s.LeadChanges = teamScoringStats.TimesLead;
            s.TimesTied = teamScoringStats.TimesTied;

            return s;
        }

        /// <summary>
        /// Builds one team's box score for one period from a period-to-box-score pair. Any teamId
        /// other than Team1 selects the Team2 box score and statistics.
        /// </summary>
        public static PeriodBoxScore ToPeriodBoxScore(this KeyValuePair<Period, BoxScore.Model.BoxScore> boxScoreWithPeriod,
            ScoringStatistics scoringStats, HeadCoachChallengePeriodInfo[] headCoachChallengesInfo, DataContracts.TeamIdDto teamId)
        {
            var period = boxScoreWithPeriod.Key;
            var periodBoxScore = new PeriodBoxScore
            {
                Period = period.Number,
                PeriodType = period.IsOvertime ? PeriodType.Overtime : PeriodType.Regular
            };

            var teamBoxScore = teamId == DataContracts.TeamIdDto.Team1
                ? boxScoreWithPeriod.Value.Team1BoxScore
                : boxScoreWithPeriod.Value.Team2BoxScore;

            var teamScoringStats = teamId == DataContracts.TeamIdDto.Team1
                ? scoringStats.Team1
                : scoringStats.Team2;
            
            // Challenge info is matched on period number, overtime flag and team. A null array or
            // no match gives 0 attempted and 0 remaining.
            var headCoachChallengesForTeamAndPeriod = headCoachChallengesInfo?.FirstOrDefault(x =>
                x.Period.Number == period.Number && x.Period.IsOvertime == period.IsOvertime && x.TeamId == teamId);
            periodBoxScore.Team = teamBoxScore.ToBoxScoreMessageTeamStats(teamScoringStats, 
                headCoachChallengesForTeamAndPeriod?.Taken ?? 0,
                headCoachChallengesForTeamAndPeriod?.Remaining ?? 0);
            // Each player entry of the team box score becomes one player stats object, in the
            // order the box score returns them.
            periodBoxScore.Players = teamBoxScore.GetAllPlayersBoxScoreEntries().Select(e => e.ToBoxScoreMessagePlayerStats()).ToArray(); 
            
            return periodBoxScore;
        }

        /// <summary>
        /// Finds the stored period with the same number and the same regular or overtime type, or
        /// returns null when none matches.
        /// </summary>
        public static PeriodBoxScore GetPeriodBoxScore(this BoxScoreMessageTeam teamBoxScore, DataContracts.Events.PeriodControl.PeriodInfoDto period)
        {
            var periodType = period.IsOvertime ? PeriodType.Overtime : PeriodType.Regular;
            return teamBoxScore.Periods.FirstOrDefault(p => p.Period == period.Number && p.PeriodType == periodType);
        }

        #region DataContracts To DataContracts

        /// <summary>
        /// Returns the enum's underlying integer as the team number used in the contracts.
        /// </summary>
        public static int ToDataContractFormat(this DataContracts.TeamIdDto teamId)
        {
            return (int) teamId;
        }
        #endregion

        #region Legacy To DataContracts

        public static OfficialsMessageOfficial ToOfficialsMessageOfficial(this DataContracts.Events.GameSetup.OfficialInfoDtoV2 officialDto,
            Countries.ICountryRegistry countryRegistry)
        {
            // The country lookup is optional. With no registry or no match, the ISO code and
            // nationality name stay null, while the IOC code is still copied.
            var nationality = countryRegistry?.FindByIocCode(officialDto.NationalityCodeIoc);
            // A missing stats engine id becomes person id 0, cast to int.
            return new OfficialsMessageOfficial
            {
                PersonId = (int)(officialDto.Id.StatsEngineId ?? 0),
                FamilyName = officialDto.Surname,
                FirstName = officialDto.Name,
                ExternalId = officialDto.Id.StatsEngineExternalId,
                NickName = officialDto.Nickname,
                TvName = officialDto.TvName,
                NationalityCodeIoc = officialDto.NationalityCodeIoc,
                NationalityCode = nationality?.IsoTwoLetterCode,
                Nationality = nationality?.Name
            };
        }

        public static TeamsMessageMember ToTeamsMessageMember(this DataContracts.Events.GameSetup.TeamMemberInfoDtoV2 memberDto,
            Countries.ICountryRegistry countryRegistry)
        {
            // Same optional country lookup as for officials, keyed by the member's country IOC
            // code.
            var country = countryRegistry?.FindByIocCode(memberDto.Country);

            return new TeamsMessageMember
            {
                PersonId = (int)(memberDto.Id.StatsEngineId ?? 0),
                FamilyName = memberDto.Surname,
                FirstName = memberDto.Name,
                InternationalFamilyName = memberDto.InternationalSurname,
                InternationalFirstName = memberDto.InternationalName,
                TvName = memberDto.TvName,
                NickName = memberDto.Nickname,
                ExternalId = memberDto.Id.StatsEngineExternalId,
                NationalityCodeIoc = memberDto.Country,
                NationalityCode = country?.IsoTwoLetterCode,
                Nationality = country?.Name
            };
        }

        /// <summary>
        /// Copies an action message field for field. Qualifiers are copied into a new array and
        /// stay null when absent.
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
                Y = actionMessage.Y ,
                Area = actionMessage.Area,
                Side = actionMessage.Side,
                Score1 = actionMessage.Score1,
                Score2 = actionMessage.Score2
            };
        }
        
        /// <summary>
        /// Uses a fixed 24-hour pattern with seconds and no zone or offset marker. Whether the
        /// value is local or UTC is not shown, and ':' is the current culture's time separator.
        /// </summary>
        public static string ToDataContractFormat(this DateTime dateTime)
        {
            return dateTime.ToString("yyyy-MM-dd HH:mm:ss");
        }

        #endregion Legacy To DataContracts
    }
}

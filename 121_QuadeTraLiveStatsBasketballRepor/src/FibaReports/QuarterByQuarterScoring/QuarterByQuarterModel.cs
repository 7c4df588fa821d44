using System.Collections;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using QuadeTra.LiveStats.Basketball.ReportingService.Properties;
using QuadeTra.LiveStats.Basketball.ScoreCalculation.Models;

namespace QuadeTra.LiveStats.Basketball.ReportingService.FibaReports.QuarterByQuarterScoring
{
    /// <summary>
    /// Per-team, per-player points for each period in the requested range, plus the display limits
    /// the template depends on.
    /// </summary>
    public class QuarterByQuarterModel: ReportModelBase
    {
        public Period[] AllPeriods { get; }
        public TeamScoring Team1Scorings { get; }
        public TeamScoring Team2Scorings { get; }

        public const int MaxDisplayedOvertimePeriodsCount = 5;

        public IEnumerable<Period> RegularPeriods => AllPeriods.Where(p => !p.IsOvertime);
        public IEnumerable<Period> OvertimePeriods => AllPeriods.Where(p => p.IsOvertime);

        public QuarterByQuarterModel(TeamGeneralInfoDtoV2 teamInfo1,
            TeamGeneralInfoDtoV2 teamInfo2,
            IEnumerable<PlayerInfoDtoV2> players1,
            IEnumerable<PlayerInfoDtoV2> players2,
            ScoreCalculation.Models.QuarterByQuarterScoring scoreData,
            IEnumerable<Period> periods)
        {
            AllPeriods = periods.ToArray();
            Team1Scorings = CreateTeamScoringModel(
                teamInfo1,
                TeamIdDto.Team1,
                players1,
                scoreData);

            Team2Scorings = CreateTeamScoringModel(
                teamInfo2,
                TeamIdDto.Team2,
                players2,
                scoreData);
        }

        public TeamScoring GetTeamScoring(TeamIdDto teamId)
        {
            return teamId == TeamIdDto.Team1 ? Team1Scorings : Team2Scorings;
        }

        public IEnumerable<Period> GetPrintablePeriods()
        {
            //The qbq template window size is limited to 5 overtimes while we print,
            //if a game has more than this - we don't print them at all
            const int maxDisplayedOvertimePeriodsCount = MaxDisplayedOvertimePeriodsCount;

            foreach (var period in AllPeriods)
            {
                // Periods run in order, so the first overtime above the display limit ends the
                // sequence; no later period is returned.
                if (period.IsOvertime && period.Number > maxDisplayedOvertimePeriodsCount)
                    yield break;

                yield return period;
            }
        }

        private TeamScoring CreateTeamScoringModel(TeamGeneralInfoDtoV2 teamInfo,
            TeamIdDto teamId,
            IEnumerable<PlayerInfoDtoV2> teamPlayers,
            ScoreCalculation.Models.QuarterByQuarterScoring teamScoreData)
        {
            var scoringModel = new TeamScoring(teamInfo);

            foreach (var player in teamPlayers)
            {
                // Inactive players get no row and add nothing to the team total.
                if (!player.IsActive)
                    continue;

                var playerScorings = new PlayerScoring(player);
                // Points are still fetched for the true period, but they are stored under the
                // folded period, so overtimes 6 and up add into overtime 5.
                foreach (var period in AllPeriods)
                {
                    var limitedPeriod = LimitOvertimePeriods(period);
                        playerScorings.AddPeriodPoints(
                            limitedPeriod,
                            teamScoreData.GetPlayerPeriodScoredPoints(
                                teamId, 
                                player.Id.LiveStatsId,
                                period));
                }

                scoringModel.AddPlayerScorings(playerScorings);
            }

            return scoringModel;
        }

        /// <summary>
        /// Overtime periods numbered above 5 are folded into overtime 5, so every later overtime
        /// adds to one shared display bucket.
        /// </summary>
        private static Period LimitOvertimePeriods(Period period)
        {
            const int maxOvertimePeriodsCount = MaxDisplayedOvertimePeriodsCount;
            return period.IsOvertime && period.Number > maxOvertimePeriodsCount ? new Period(5, true) : period;
        }

        /// <summary>
        /// Overtimes 1 to 4 show their number; overtime 5 shows "+", and since later overtimes are
        /// folded into it, that one column carries all of them.
        /// </summary>
        public static string GetPeriodDisplayName(Period period)
            => period.IsOvertime
                ? $"{Resources.OvertimePeriodAbbreviation}{(period.Number < 5 ? period.Number.ToString() : "+")}" //Designed to represent OT+, if OT > 4
                : period.Number.ToString();


        /// <summary>
        /// Generates a list of periods from start until end
        /// respecting nullable items. (Which represents horn-to-horn)
        /// </summary>
        /// <param name="startPeriod">The period at which the scorings kick-off.</param>
        /// <param name="endPeriod">The period at which the scorings end.</param>
        /// <param name="maxRegularPeriodCount">The total number of regular periods product of the rule-set, e.g.: 4</param>
        /// <exception cref="System.InvalidOperationException">
        /// Occurs when the startPeriod is after the endPeriod
        /// </exception>
        /// <returns>A <see cref="List{T}"/> of <see cref="Period"/>
        /// rappresenting all the periodes included within the scorings time-range.</returns>
        public static List<Period> GeneratePeriodSequence(Period startPeriod, Period endPeriod, int maxRegularPeriodCount)
        {
            var startTime = startPeriod ?? new Period(1, false);
            var endTime = endPeriod ?? new Period(maxRegularPeriodCount, false);

            //check start and end times are appropriate when they're not both at horn-to-horn
            if (startTime.IsOvertime && !endTime.IsOvertime)
                throw new System.InvalidOperationException("Start period should be before end period");

            if (startTime.IsOvertime == endTime.IsOvertime && startTime.Number > endTime.Number)
                throw new System.InvalidOperationException("Start period should be before end period");

            var resultPeriods = new List<Period>() { startTime }; //start with the period start

            // Zero when the game starts in overtime, so no regular periods are added. When the end
            // is in overtime, every remaining regular period is filled in before the overtimes.
            var lastRegularPeriod = startTime.IsOvertime
                ? 0
                : endTime.IsOvertime
                    ? maxRegularPeriodCount
                    : endTime.Number;

            for (int i = startTime.Number + 1; i <= lastRegularPeriod; i++) //adding regular periods between start and end period if needed until the last regular or end time given
                resultPeriods.Add(new Period(i, false));

            if (!endTime.IsOvertime) //adding until regular time was sufficient ending scorings
                return resultPeriods;

            // Start equal to end yields just that one period.
            var firstOvertime = startTime.IsOvertime ? startTime.Number + 1 : 1;

            for (int i = firstOvertime; i <= endTime.Number; i++) // adding Overtimes until end time
                resultPeriods.Add(new Period(i, true));

            return resultPeriods;
        }
    }
}

/*
 * Builds the quarter-by-quarter scoring table for both teams. The constructor stores the period
 * list first, then for each team walks its active players and every period. It asks the score data
 * for each player's points and stores them under a period capped at the fifth overtime. Static
 * helpers build the period list (GeneratePeriodSequence) and label columns (GetPeriodDisplayName).
 * GetPrintablePeriods trims the overtime columns to the same cap.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Altavel.ReportingService.GameDetailsAggregation;
using QuadeTra.LiveStats.Basketball.Altavel.ReportingService.Properties;
using QuadeTra.LiveStats.Basketball.Altavel.ScoreAggregator.Models;

namespace QuadeTra.LiveStats.Basketball.Altavel.ReportingService.QuarterByQuarterScoring
{
    public class QuarterByQuarterModel : ReportModelBase
    {
        /// <summary>
        /// Overtimes beyond this number share the last overtime column, which is labelled with a
        /// "+".
        /// </summary>
        public const int MaxDisplayedOvertimePeriodsCount = 5;

        public Period[] AllPeriods { get; }
        public TeamScoring Team1Scorings { get; }
        public TeamScoring Team2Scorings { get; }

        public QuarterByQuarterModel(Team team1, Team team2, ScoreAggregator.Models.QuarterByQuarterScoring scoreData,
            IEnumerable<Period> periods)
        {
            // Must be set before the team models are built, because CreateTeamScoringModel
            // iterates AllPeriods.
            AllPeriods = periods.ToArray();

            Team1Scorings = CreateTeamScoringModel(team1.Details, TeamIdDto.Team1, team1.Players, scoreData);
            Team2Scorings = CreateTeamScoringModel(team2.Details, TeamIdDto.Team2, team2.Players, scoreData);
        }

        public TeamScoring GetTeamScoring(TeamIdDto teamId)
        {
            // Any value other than Team1 returns the second team.
            return teamId == TeamIdDto.Team1 ? Team1Scorings : Team2Scorings;
        }
        
        public IEnumerable<Period> RegularPeriods =>
            AllPeriods.Where(p => !p.IsOvertime);

        public IEnumerable<Period> OvertimePeriods =>
            AllPeriods.Where(p => p.IsOvertime);

        public IEnumerable<Period> GetPrintablePeriods()
        {

            foreach (var p in AllPeriods)
            {
                // yield break ends the whole sequence at the first overtime past the cap, so with
                // [1..4, OT1..OT7] the output stops after OT5.
                if (p.IsOvertime && p.Number > MaxDisplayedOvertimePeriodsCount)
                    yield break;

                yield return p;
            }
        }

        TeamScoring CreateTeamScoringModel(TeamGeneralInfoDto teamInfo, TeamIdDto teamId, IEnumerable<PlayerInfoDto> teamPlayers,
            ScoreAggregator.Models.QuarterByQuarterScoring teamScoreData)
        {
            var teamModel = new TeamScoring(teamInfo);

            foreach (var p in teamPlayers)
            {
                // Inactive players get no row and contribute nothing to team totals.
                if (!p.IsActive)
                    continue;

                var playerScoring = new PlayerScoring(p);
                foreach (var period in AllPeriods)
                {
                    // Points are looked up by the real period but stored under the capped one, so
                    // OT6 and OT7 points accumulate into the OT5 bucket.
                    var limitedPeriod = LimitOvertimePeriods(period);
                    playerScoring.AddPeriodPoints(limitedPeriod, teamScoreData.GetPlayerPeriodScoredPoints(teamId,p.PlayerId, period));
                }
                teamModel.AddPlayerScorings(playerScoring);
            }

            return teamModel;
        }


        Period LimitOvertimePeriods(Period period)
        {
            if (!period.IsOvertime || period.Number <= MaxDisplayedOvertimePeriodsCount)
                return period;

            return new Period(MaxDisplayedOvertimePeriodsCount, true);
        }

        public static string GetPeriodDisplayName(Period period)
        {
            if (!period.IsOvertime)
                return period.Number.ToString();

            // OT3 gives the abbreviation followed by "3", while OT5 gives the abbreviation
            // followed by "+", matching the folded column.
            var showPlus = period.Number >= MaxDisplayedOvertimePeriodsCount;
            return Resources.OvertimePeriodAbbreviation + (showPlus ? "+" : period.Number.ToString());
        }

        /// <summary>
        /// Generates regular and optional overtime periods between start and end.
        /// Points whether to display quarters or two halves
        /// </summary>
        public static List<Period> GeneratePeriodSequence(Period start, Period end, int maxRegularPeriodCount)
        {
            // A missing start defaults to the first regular period, and a missing end to the last
            // regular period.
            start = start ?? new Period(1, false);
            end = end ?? new Period(maxRegularPeriodCount, false);

            // An overtime start with a regular end is rejected.
            if (start.IsOvertime && end.IsOvertime == false)
                throw new System.InvalidOperationException("Start period should be before end period");

            // Within the same kind of period, a start numbered after the end is rejected.
            if (start.IsOvertime == end.IsOvertime && start.Number > end.Number)
                throw new System.InvalidOperationException("Start period should be before end period");


            var periodSequence = new List<Period> { start };
            
            // Example with a maximum of 4: start Q2 and end OT2 gives a range end of 4, adding Q3
            // and Q4, then OT1 and OT2. An overtime start sets the range end to 0, so no regular
            // periods are added.
            var regularRangeEnd = start.IsOvertime ? 0 : (end.IsOvertime ? maxRegularPeriodCount : end.Number);
            for (int i = start.Number + 1; i <= regularRangeEnd; i++)
               periodSequence.Add(new Period(i, false));
            
            // A regular end needs no overtime loop; start Q1 and end Q3 yields [Q1, Q2, Q3].
            if (!end.IsOvertime)
                return periodSequence;

            // Overtimes start from the first one, or follow the start period when it is an overtime.
            for (int i = start.IsOvertime ? start.Number + 1 : 1; i <= end.Number; i++)
                periodSequence.Add(new Period(i, true));

            return periodSequence;
        }
    }
}

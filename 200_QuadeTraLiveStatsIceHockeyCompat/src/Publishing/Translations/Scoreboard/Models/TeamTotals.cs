/*
 * Formats one team's totals into fixed-width scoreboard strings: the name at width 20, thirteen
 * counters with "D2", and three per-period lists each brought to six entries with zero fill.
 * TeamTotalsTranslator decides the byte layout. It indexes all three per-period arrays by the
 * length of ShotsOnGoalPerPeriod, so the three must stay the same length.
 */
using QuadeTra.LiveStats.IceHockey.Compatibility.Extensions;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.BoxScore.Models;
using System.Linq;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Scoreboard.Models
{
    public class TeamTotals
    {
        /// <summary>
        /// The order of these properties is not the output order; WriteTeamTotals in
        /// TeamTotalsTranslator fixes the layout.
        /// </summary>
        public string TeamName { get; }
        public string ShotsOnGoal { get; }
        public string Goals { get; }
        public string Assists { get; }
        public string Penalties { get; }
        public string PenaltyMinutes { get; }
        public string FaceOffsWon { get; }
        public string FaceOffsLost { get; }
        public string OnIcePlus { get; }
        public string OnIceMinus { get; }
        public string PowerPlayGoals { get; }
        public string PowerPlayOpportunities { get; }
        public string PowerPlayShots { get; }
        public string ShortHandedShots { get; }
        public string[] ShotsOnGoalPerPeriod { get; }
        public string[] PenaltiesPerPeriod { get; }
        public string[] PenaltyMinutesPerPeriod { get; }

        /// <summary>
        /// TeamTotalsTranslator passes a new Team() when a side is missing from the box score, so
        /// every member read here has to work on a default Team.
        /// </summary>
        public TeamTotals(Team team)
        {
            TeamName = team.Name.GetSubstringFilledIfShorterOrNull(20, ' ', PadDirection.Right);
            ShotsOnGoal = team.ShotsOnGoal.ToString("D2");
            Goals = team.Goals.ToString("D2");
            Assists = team.Assists.ToString("D2");
            PowerPlayShots = team.PowerPlayShots.ToString("D2");
            ShortHandedShots = team.ShortHandedShots.ToString("D2");
            Penalties = team.Penalties.ToString("D2");
            PenaltyMinutes = team.PenaltyMinutes.ToString("D2");
            FaceOffsWon = team.FaceOffsWon.ToString("D2");
            FaceOffsLost = team.FaceOffsLost.ToString("D2");
            OnIcePlus = team.OnIcePlus.ToString("D2");
            OnIceMinus = team.OnIceMinus.ToString("D2");
            PowerPlayGoals = team.PowerPlayGoals.ToString("D2");
            PowerPlayOpportunities = team.PowerPlayOpportunities.ToString("D2");
            // Each per-period list is requested as 6 entries with 0 as filler, so shots [10, 8,
            // 12] become "10", "08" and "12", followed by "00" three times. The three lists must
            // keep the same count, 6, because the translator reads them in lockstep.
            ShotsOnGoalPerPeriod = team.ShotsOnGoalPerPeriod.GetSubListFilledIfShorter(6, () => 0).Select(x => x.ToString("D2")).ToArray();
            PenaltiesPerPeriod = team.PenaltiesPerPeriod.GetSubListFilledIfShorter(6, () => 0).Select(x => x.ToString("D2")).ToArray();
            PenaltyMinutesPerPeriod = team.PenaltyMinutesPerPeriod.GetSubListFilledIfShorter(6, () => 0).Select(x => x.ToString("D2")).ToArray();
        }
    }
}

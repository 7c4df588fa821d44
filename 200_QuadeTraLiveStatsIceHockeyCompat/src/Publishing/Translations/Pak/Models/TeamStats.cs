/*
 * Copies box-score team totals and per-period arrays into the team-stats block, narrowing each
 * value to short. A side missing from the box score is replaced by a newly constructed box-score
 * team before conversion, so AwayTeam and HomeTeam are always set. Each per-period array goes
 * through GetSubListFilledIfShorter with 6 and a zero filler.
 */
using System.Linq;
using QuadeTra.LiveStats.IceHockey.Compatibility.Extensions;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.BoxScore;
using BoxScoreTeam = QuadeTra.LiveStats.IceHockey.SharedAggregators.BoxScore.Models.Team;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Pak.Models
{
    public class TeamStats
    {
        public TeamStats(BoxScore boxScore)
        {
            // A null team is replaced by a new BoxScoreTeam. The block then carries whatever
            // defaults that type has, instead of failing on null.
            AwayTeam = new Team(boxScore.AwayTeam ?? new BoxScoreTeam());
            HomeTeam = new Team(boxScore.HomeTeam ?? new BoxScoreTeam());
        }

        public string Header => "TEAMSTAT";

        public Team AwayTeam { get; }

        public Team HomeTeam { get; }

        public class Team
        {
            public Team(BoxScoreTeam team)
            {
                // Each total is cast from its box-score value one to one. The per-period arrays
                // below are converted separately and are not summed to check these totals.
                Shots = (short)team.ShotsOnGoal;
                Saves = (short)team.Saves;
                PowerPlayGoals = (short)team.PowerPlayGoals;
                ShortHandedGoals = (short)team.ShortHandedGoals;
                Goals = (short)team.Goals;
                PowerPlayShots = (short)team.PowerPlayShots;
                ShortHandedShots = (short)team.ShortHandedShots;
                Penalties = (short)team.Penalties;
                PenaltyMinutes = (short)team.PenaltyMinutes;
                FaceOffsWon = (short)team.FaceOffsWon;
                PowerPlayOpportunities = (short)team.PowerPlayOpportunities;

                // Each per-period array is read straight from the box-score team, one call per
                // statistic.
                ShotsPerPeriod = GetStatsPerPeriod(team.ShotsOnGoalPerPeriod);
                SavesPerPeriod = GetStatsPerPeriod(team.SavesPerPeriod);
                PowerPlayGoalsPerPeriod = GetStatsPerPeriod(team.PowerPlayGoalsPerPeriod);
                ShortHandedGoalsPerPeriod = GetStatsPerPeriod(team.ShortHandedGoalsPerPeriod);
                GoalsPerPeriod = GetStatsPerPeriod(team.GoalsPerPeriod);
                PowerPlayShotsPerPeriod = GetStatsPerPeriod(team.PowerPlayShotsPerPeriod);
                ShortHandedShotsPerPeriod = GetStatsPerPeriod(team.ShortHandedShotsPerPeriod);
                PenaltiesPerPeriod = GetStatsPerPeriod(team.PenaltiesPerPeriod);
                PenaltyMinutesPerPeriod = GetStatsPerPeriod(team.PenaltyMinutesPerPeriod);
                FaceOffsWonPerPeriod = GetStatsPerPeriod(team.FaceOffsWonPerPeriod);
                PowerPlayOpportunitiesPerPeriod = GetStatsPerPeriod(team.PowerPlayOpportunitiesPerPeriod);
            }

            public short Shots { get; }

            public short[] ShotsPerPeriod { get; }

            public short Saves { get; }

            public short[] SavesPerPeriod { get; }

            public short PowerPlayGoals { get; }

            public short[] PowerPlayGoalsPerPeriod { get; }

            public short ShortHandedGoals { get; }

            public short[] ShortHandedGoalsPerPeriod { get; }

            public short Goals { get; }

            public short[] GoalsPerPeriod { get; }

            public short PowerPlayShots { get; }

            public short[] PowerPlayShotsPerPeriod { get; }

            public short ShortHandedShots { get; }

            public short[] ShortHandedShotsPerPeriod { get; }

            public short Penalties { get; }

            public short[] PenaltiesPerPeriod { get; }

            public short PenaltyMinutes { get; }

            public short[] PenaltyMinutesPerPeriod { get; }

            public short FaceOffsWon { get; }

            public short[] FaceOffsWonPerPeriod { get; }

            public short PowerPlayOpportunities { get; }

            public short[] PowerPlayOpportunitiesPerPeriod { get; }

            /// <summary>
            /// Each entry is cast to short first, and the sequence is then handed on with 6 and
            /// (short)0 as the filler. For example, a three-period array [5,7,3] is passed as the
            /// shorts 5, 7, 3, with 0 for any slots the extension fills.
            /// </summary>
            private short[] GetStatsPerPeriod(int[] statsPerPeriod) =>
                statsPerPeriod
                    .Select(x => (short)x)
                    .GetSubListFilledIfShorter(6, () => (short)0)
                    .ToArray();
        }
    }
}

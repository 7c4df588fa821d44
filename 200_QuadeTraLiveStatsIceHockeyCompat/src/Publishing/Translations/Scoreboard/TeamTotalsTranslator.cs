/*
 * Writes the scoreboard's team-totals block: one record for the away team, then one for the home
 * team. When a side is missing from the box score, its record is built from a new Team instead.
 * Each record is a sequence of fixed-width strings in the order set by WriteTeamTotals. When every
 * counter fits in two digits, a record is 88 characters: 20 for the name, 2 blank, 28 for the
 * fourteen counter writes, 36 for the per-period fields and a trailing 2.
 */
using QuadeTra.LiveStats.IceHockey.Compatibility.Extensions;
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Scoreboard.Models;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.BoxScore;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.BoxScore.Models;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Services.Publishing;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Scoreboard
{
    public static class TeamTotalsTranslator
    {
        public static byte[] Translate(SharedAggregators.BoxScore.BoxScore boxScore)
        {
            var bytesWriter = new BytesWriter();
            WriteTeamTotals(bytesWriter, new TeamTotals(boxScore.AwayTeam ?? new Team()));
            WriteTeamTotals(bytesWriter, new TeamTotals(boxScore.HomeTeam ?? new Team()));
            return bytesWriter.GetBytes();
        }

        private static void WriteTeamTotals(BytesWriter bytesWriter, TeamTotals teamStats)
        {
            bytesWriter.WriteString(teamStats.TeamName);
            // A 2-wide blank separates the team name from the counters.
            bytesWriter.WriteString(string.Empty.GetSubstringFilledIfShorterOrNull(2, ' ', PadDirection.Right));
            bytesWriter.WriteString(teamStats.ShotsOnGoal);
            bytesWriter.WriteString(teamStats.Goals);
            bytesWriter.WriteString(teamStats.Assists);
            bytesWriter.WriteString(teamStats.PowerPlayShots);
            bytesWriter.WriteString(teamStats.ShortHandedShots);
            bytesWriter.WriteString(teamStats.Penalties);
            bytesWriter.WriteString(teamStats.PenaltyMinutes);
            bytesWriter.WriteString(teamStats.FaceOffsWon);
            bytesWriter.WriteString(teamStats.FaceOffsLost);
            bytesWriter.WriteString(teamStats.OnIcePlus);
            bytesWriter.WriteString(teamStats.OnIceMinus);
            bytesWriter.WriteString(teamStats.PowerPlayGoals);
            bytesWriter.WriteString(teamStats.PowerPlayOpportunities);
            bytesWriter.WriteString(teamStats.PowerPlayShots);
            // Per-period values are interleaved: for each period, shots, then penalties, then
            // penalty minutes, so period 1 contributes three fields before period 2 starts. The
            // loop bound comes from ShotsOnGoalPerPeriod alone; TeamTotals builds all three arrays
            // with six entries, which keeps the other two indexes in range.
            for (int i = 0; i < teamStats.ShotsOnGoalPerPeriod.Length; ++i)
            {
                bytesWriter.WriteString(teamStats.ShotsOnGoalPerPeriod[i]);
                bytesWriter.WriteString(teamStats.PenaltiesPerPeriod[i]);
                bytesWriter.WriteString(teamStats.PenaltyMinutesPerPeriod[i]);
            }
            // A trailing 2-wide blank closes the record.
            bytesWriter.WriteString(string.Empty.GetSubstringFilledIfShorterOrNull(2, ' ', PadDirection.Right));
        }
    }
}

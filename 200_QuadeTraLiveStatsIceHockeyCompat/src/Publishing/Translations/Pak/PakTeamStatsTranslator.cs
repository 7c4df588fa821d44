/*
 * Serializes team statistics from the box score. A TeamStats model holds an away Team and a home
 * Team. After a single header, the away block and then the home block are written with identical
 * layout. WriteTeamStats writes each statistic as a total followed by its per-period values via
 * WritePerPeriod, with padding before the penalty group and at the end.
 */
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Pak.Models;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.BoxScore;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Services.Publishing;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Pak
{
    public static class PakTeamStatsTranslator
    {
        public static byte[] Translate(BoxScore boxScore)
        {
            var teamStats = new TeamStats(boxScore);
            var bytesWriter = new BytesWriter();

            bytesWriter.WriteString(teamStats.Header);
            // Only one header precedes both teams. The home block starts right after the away
            // block, so the away block's size sets where home begins.
            WriteTeamStats(bytesWriter, teamStats.AwayTeam);
            WriteTeamStats(bytesWriter, teamStats.HomeTeam);

            return bytesWriter.GetBytes();
        }

        /// <summary>
        /// Each statistic is written as a total followed by its per-period values, for example
        /// Shots then ShotsPerPeriod. The arrays carry no length, so a block's size grows with the
        /// array lengths the model provides.
        /// </summary>
        private static void WriteTeamStats(BytesWriter bytesWriter, TeamStats.Team team)
        {
            bytesWriter.WriteAsShort(team.Shots);
            WritePerPeriod(bytesWriter, team.ShotsPerPeriod);
            bytesWriter.WriteAsShort(team.Saves);
            WritePerPeriod(bytesWriter, team.SavesPerPeriod);
            bytesWriter.WriteAsShort(team.PowerPlayGoals);
            WritePerPeriod(bytesWriter, team.PowerPlayGoalsPerPeriod);
            bytesWriter.WriteAsShort(team.ShortHandedGoals);
            WritePerPeriod(bytesWriter, team.ShortHandedGoalsPerPeriod);
            bytesWriter.WriteAsShort(team.Goals);
            WritePerPeriod(bytesWriter, team.GoalsPerPeriod);
            bytesWriter.WriteAsShort(team.PowerPlayShots);
            WritePerPeriod(bytesWriter, team.PowerPlayShotsPerPeriod);
            bytesWriter.WriteAsShort(team.ShortHandedShots);
            WritePerPeriod(bytesWriter, team.ShortHandedShotsPerPeriod);
            // Fourteen units of padding separate the shot and goal groups from the penalty group.
            bytesWriter.WriteEmpty(14);
            bytesWriter.WriteAsShort(team.Penalties);
            WritePerPeriod(bytesWriter, team.PenaltiesPerPeriod);
            bytesWriter.WriteAsShort(team.FaceOffsWon);
            WritePerPeriod(bytesWriter, team.FaceOffsWonPerPeriod);
            bytesWriter.WriteAsShort(team.PenaltyMinutes);
            WritePerPeriod(bytesWriter, team.PenaltyMinutesPerPeriod);
            bytesWriter.WriteAsShort(team.PowerPlayOpportunities);
            WritePerPeriod(bytesWriter, team.PowerPlayOpportunitiesPerPeriod);
            // The closing four units end each team block, so the home block starts immediately
            // after them.
            bytesWriter.WriteEmpty(4);
        }

        /// <summary>
        /// An empty array writes nothing, and a null one throws when enumerated.
        /// </summary>
        private static void WritePerPeriod(BytesWriter bytesWriter, short[] valuesPerPeriod)
        {
            foreach (var valuePerPeriod in valuesPerPeriod)
            {
                bytesWriter.WriteAsShort(valuePerPeriod);
            }
        }
    }
}

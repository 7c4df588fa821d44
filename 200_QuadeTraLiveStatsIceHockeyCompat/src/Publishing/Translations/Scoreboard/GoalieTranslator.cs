/*
 * Writes the goalie section for the away team and then the home team. For each team it keeps
 * goalies that are active, participated and have IsTeamPlayer false, maps them to GoalieStats and
 * writes each one through WriteGoalieStats. A team missing from the box score contributes an empty
 * sequence instead of throwing. Both lists pass through the same fill helper with the per-team
 * slot count, so the section's shape comes from that constant and not from how many goalies
 * played.
 */
using System.Linq;
using QuadeTra.LiveStats.IceHockey.Compatibility.Extensions;
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Scoreboard.Models;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.BoxScore;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.BoxScore.Models;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Services.Publishing;
using GoalieStats = QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Scoreboard.Models.GoalieStats;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Scoreboard
{
    public static class GoalieTranslator
    {
        public static byte[] Translate(BoxScore boxScore)
        {
            // This slot count is handed to the fill helper for each team, together with a factory
            // that creates blank GoalieStats.
            const int goaliesCountPerTeam = 2;

            var bytesWriter = new BytesWriter();

            foreach (var goalieStats in
                (boxScore.AwayTeam?.Goalies.Values
                    .Where(x => x.Player.IsActive && !x.Player.IsTeamPlayer && x.Player.Participated)
                    .Select(x => new GoalieStats(x)) ?? Enumerable.Empty<GoalieStats>())
                .GetSubListFilledIfShorterOrNull(goaliesCountPerTeam, () => new GoalieStats()))
            {
                WriteGoalieStats(bytesWriter, goalieStats);
            }

            foreach (var goalieStats in
                (boxScore.HomeTeam?.Goalies.Values
                    .Where(x => x.Player.IsActive && !x.Player.IsTeamPlayer && x.Player.Participated)
                    .Select(x => new GoalieStats(x)) ?? Enumerable.Empty<GoalieStats>())
                .GetSubListFilledIfShorterOrNull(goaliesCountPerTeam, () => new GoalieStats()))
            {
                WriteGoalieStats(bytesWriter, goalieStats);
            }

            return bytesWriter.GetBytes();
        }

        /// <summary>
        /// Every goalie record, real or blank, goes through this same field sequence, which keeps
        /// the records aligned.
        /// </summary>
        private static void WriteGoalieStats(BytesWriter bytesWriter, GoalieStats stats)
        {
            bytesWriter.WriteString(stats.Name);
            bytesWriter.WriteString(stats.JerseyNumber);
            bytesWriter.WriteString(stats.GoalsAllowed);
            bytesWriter.WriteString(stats.Saves);
            bytesWriter.WriteString(stats.TimeOnIce);
            bytesWriter.WriteString(" "); // Goalie data units separator, required by the provider (lsmon)
        }
    }
}

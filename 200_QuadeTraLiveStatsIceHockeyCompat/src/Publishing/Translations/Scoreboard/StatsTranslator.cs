/*
 * Writes the scoreboard's player-stats block: the away team's rows first, then the home team's.
 * Each team's active players are requested as a 25-entry list, filled with empty PlayerStats rows
 * when there are fewer. Every row is the PlayerStats fields written in a fixed order, followed by
 * a 2-wide blank. Swapping the two loops swaps the teams in the output.
 */
using QuadeTra.LiveStats.IceHockey.Compatibility.Extensions;
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Scoreboard.Models;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.BoxScore;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.BoxScore.Models;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Services.Publishing;
using System.Linq;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Scoreboard
{
    public static class StatsTranslator
    {
        public static byte[] Translate(SharedAggregators.BoxScore.BoxScore boxScore)
        {
            var bytesWriter = new BytesWriter();
            // Only players with IsActive set are written, in the order Players.Values yields them.
            // If AwayTeam is null, ?. short-circuits the whole chain and ?? substitutes an empty
            // array, so the team gets only filler rows. With 18 active players, for example, the
            // team gets 18 real rows and 7 empty ones.
            foreach (var stats in (boxScore.AwayTeam?.Players.Values
                                   .Where(x => x.IsActive)
                                   .Select(x => new PlayerStats(x))
                                   ?? new PlayerStats[0])
                                   .GetSubListFilledIfShorter(25, PlayerStats.GetEmptyPlayerStats))
            {
                WritePlayerStats(bytesWriter, stats);
            }
            foreach (var stats in (boxScore.HomeTeam?.Players.Values
                                   .Where(x => x.IsActive)
                                   .Select(x => new PlayerStats(x))
                                   ?? new PlayerStats[0])
                                   .GetSubListFilledIfShorter(25, PlayerStats.GetEmptyPlayerStats))
            {
                WritePlayerStats(bytesWriter, stats);
            }
            return bytesWriter.GetBytes();
        }

        /// <summary>
        /// The field order here defines the row layout. With a 20-wide name, a 2-wide jersey,
        /// eleven counters and a 2-wide trailing blank, a row is 46 characters when every counter
        /// fits in two digits.
        /// </summary>
        private static void WritePlayerStats(BytesWriter bytesWriter, PlayerStats stats)
        {
            bytesWriter.WriteString(stats.Name);
            bytesWriter.WriteString(stats.JerseyNumber);
            bytesWriter.WriteString(stats.ShotsOnGoal);
            bytesWriter.WriteString(stats.Goals);
            bytesWriter.WriteString(stats.Assists);
            bytesWriter.WriteString(stats.PowerPlayShots);
            bytesWriter.WriteString(stats.ShortHandedShots);
            bytesWriter.WriteString(stats.Penalties);
            bytesWriter.WriteString(stats.PenaltyMinutes);
            bytesWriter.WriteString(stats.FaceOffsWon);
            bytesWriter.WriteString(stats.FaceOffsLost);
            bytesWriter.WriteString(stats.OnIcePlus);
            bytesWriter.WriteString(stats.OnIceMinus);
            // The trailing 2-wide blank closes each row.
            bytesWriter.WriteString(string.Empty.GetSubstringFilledIfShorterOrNull(2, ' ', PadDirection.Right));
        }
    }
}

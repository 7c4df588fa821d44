/*
 * Serializes the starting lineup. A StartingLineup built from the aggregated value provides away
 * and home headers and lineups. Each team gets its header followed by six pairs of jersey and
 * position label.
 */
using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.StartingLineup;
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Pak.Models.StartingLineup;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Services.Publishing;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Pak
{
    public static class PakStartersTranslator
    {
        public static byte[] Translate(StartingLineupValue startingLineupValue)
        {
            var starters = new StartingLineup(startingLineupValue);
            var bytesWriter = new BytesWriter();

            bytesWriter.WriteString(starters.AwayTeamHeader);
            // The loop is fixed at six, so both lineup collections and PositionStrings need at
            // least six entries or the indexing fails. Entries beyond the sixth are never written.
            for (var i = 0; i < 6; i++)
            {
                bytesWriter.WriteString(starters.AwayTeamLineup[i]);
                // PositionStrings is shared by both teams, so entry i labels the same slot for
                // away and home.
                bytesWriter.WriteString(starters.PositionStrings[i]);
            }

            bytesWriter.WriteString(starters.HomeTeamHeader);
            for (var i = 0; i < 6; i++)
            {
                bytesWriter.WriteString(starters.HomeTeamLineup[i]);
                bytesWriter.WriteString(starters.PositionStrings[i]);
            }

            return bytesWriter.GetBytes();
        }
    }
}

/*
 * Serializes player lines from the box score. A PlayerLine model supplies an away section and a
 * home section. For each one, the header is written, followed by every jersey number of every
 * lineup position, flattened in order with no counts.
 */
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Pak.Models.PlayerLines;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.BoxScore;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Services.Publishing;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Pak
{
    public static class PakPlayerLineTranslator
    {
        public static byte[] Translate(BoxScore boxScore)
        {
            var playerLines = new PlayerLine(boxScore);
            var bytesWriter = new BytesWriter();

            bytesWriter.WriteString(playerLines.AwayTeam.Header);
            // Positions and their jersey lists are written nested, position by position. The
            // number of jerseys per position is set only by the model.
            foreach (var lineupPositions in playerLines.AwayTeam.LineupPositions)
            {
                foreach (var jerseyNumber in lineupPositions.JerseyNumbers)
                {
                    bytesWriter.WriteString(jerseyNumber);
                }
            }

            // The home section follows the away section directly, with the same shape.
            bytesWriter.WriteString(playerLines.HomeTeam.Header);
            foreach (var lineupPositions in playerLines.HomeTeam.LineupPositions)
            {
                foreach (var jerseyNumber in lineupPositions.JerseyNumbers)
                {
                    bytesWriter.WriteString(jerseyNumber);
                }
            }

            return bytesWriter.GetBytes();
        }
    }
}

/*
 * Renders the play-by-play as text. Each aggregated play's GetPlay string is written, followed by
 * a carriage return and line feed, in the order the plays are enumerated. There is no header or
 * count.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.PlayByPlay.Models;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Services.Publishing;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Pak
{
    public static class PakPlayByPlayTranslator
    {
        public static byte[] Translate(IEnumerable<AggregatedPlayBase> plays)
        {
            var bytesWriter = new BytesWriter();

            foreach (var play in plays)
            {
                bytesWriter.WriteString(play.GetPlay());
                // Every line, the last included, ends with the CRLF pair.
                bytesWriter.WriteString("\r\n");
            }

            return bytesWriter.GetBytes();
        }
    }
}

/*
 * Serializes the scoreboard's current period and both teams' identity and score fields into one
 * flat byte block. It wraps them in a Context model and writes each value through BytesWriter in a
 * fixed sequence. The block's meaning rests entirely on that write order, so moving any write
 * shifts every later field.
 */
using QuadeTra.LiveStats.IceHockey.Compatibility.Extensions;
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Scoreboard.Models;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.BoxScore;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.BoxScore.Models;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.Scoreboards;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Services.Publishing;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Scoreboard
{
    public static class ContextTranslator
    {
        public static byte[] Translate(SharedAggregators.Scoreboards.Scoreboard scoreboard, BoxScore boxScore)
        {
            // A missing away or home team is replaced by a default Team, so the context still
            // builds. A null scoreboard or box score is not guarded and throws here.
            var context = new Models.Context(
                scoreboard.Period.SequenceNumber,
                boxScore.AwayTeam ?? new Team(),
                boxScore.HomeTeam ?? new Team()
            );

            var bytesWriter = new BytesWriter();

            bytesWriter.WriteString(context.CurrentPeriodSequenceNumber);
            bytesWriter.WriteString(context.VisitorTeamId);
            bytesWriter.WriteString(context.HomeTeamId);
            bytesWriter.WriteString(context.VisitorTeamName);
            bytesWriter.WriteString(context.HomeTeamName);
            bytesWriter.WriteString(context.VisitorScore);

            foreach (var visitorScorePerPeriod in context.VisitorScoresPerPeriod)
            {
                bytesWriter.WriteString(visitorScorePerPeriod);
            }

            bytesWriter.WriteString(context.HomeScore);

            foreach (var homeScorePerPeriod in context.HomeScoresPerPeriod)
            {
                bytesWriter.WriteString(homeScorePerPeriod);
            }

            // The closing field is built from an empty string with length 10, a space filler and
            // right direction, and is written after the home period scores.
            bytesWriter.WriteString(string.Empty.GetSubstringFilledIfShorterOrNull(10, ' ', PadDirection.Right));

            return bytesWriter.GetBytes();
        }
    }
}

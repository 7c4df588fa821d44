/*
 * Assembles the full scoreboard message by concatenating the context, team totals, goalie and
 * stats sections, then wrapping that content with a header and a trailer.
 */
using System.Linq;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.BoxScore;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.Scoreboards;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Scoreboard
{
    public class ScoreboardTranslator
    {
        public static byte[] Translate(SharedAggregators.Scoreboards.Scoreboard scoreboard, BoxScore boxScore)
        {
            var scoreboardContentBytes = ContextTranslator.Translate(scoreboard, boxScore)
                .Concat(TeamTotalsTranslator.Translate(boxScore))
                .Concat(GoalieTranslator.Translate(boxScore))
                .Concat(StatsTranslator.Translate(boxScore))
                .ToArray();

            // The header's size field counts only the content sections, not the header or trailer.
            // For example, 480 content bytes give "0480".
            return HeaderTranslator.Translate(scoreboardContentBytes.Length)
                .Concat(scoreboardContentBytes)
                .Concat(TrailerTranslator.Translate())
                .ToArray();
        }
    }
}

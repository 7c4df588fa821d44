/*
 * Implements IOutputContentBuilder by fetching the scoreboard and box score for one fixture from
 * the two injected aggregators and passing both to ScoreboardTranslator.
 */
using QuadeTra.LiveStats.IceHockey.SharedAggregators.BoxScore;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.Scoreboards;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Scoreboard
{
    public class StatCrewSerialScoreboardContentBuilder : IOutputContentBuilder
    {
        private readonly ScoreboardAggregator scoreboardAggregator;
        private readonly BoxScoreAggregator boxScoreAggregator;

        public StatCrewSerialScoreboardContentBuilder(ScoreboardAggregator scoreboardAggregator, BoxScoreAggregator boxScoreAggregator)
        {
            this.scoreboardAggregator = scoreboardAggregator;
            this.boxScoreAggregator = boxScoreAggregator;
        }

        public byte[] BuildOutputContent(string fixtureKey)
        {
            // Both lookups use the same fixtureKey on every call. The translators dereference the
            // scoreboard's period and the box score's teams, so each aggregator must return an
            // object.
            return ScoreboardTranslator.Translate(
                scoreboardAggregator.GetScoreboard(fixtureKey),
                boxScoreAggregator.GetBoxScore(fixtureKey)
            );
        }
    }
}

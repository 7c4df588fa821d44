/*
 * Produces the output content for one fixture by reading the current value from ten aggregators,
 * each asked with the same fixture key, and passing them all to PakTranslator.Translate in one
 * call. The aggregators arrive through the constructor and are only read here, so the builder
 * keeps no state of its own between calls. Each call reflects whatever every aggregator holds for
 * that key at that moment. As an IOutputContentBuilder, it lets callers ask for content by fixture
 * key alone.
 */
using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.Goals;
using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.GoalieSubs;
using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.GameInfo;
using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.RuleSet;
using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.StartingLineup;
using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.Penalties;
using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.PenaltyShot;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.BoxScore;
using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.PowerPlay;
using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.PlayByPlay;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Pak
{
    public class PakContentBuilder : IOutputContentBuilder
    {
        private readonly GameInfoAggregator gameInfoAggregator;
        private readonly RulesetAggregator rulesetAggregator;
        private readonly GoalieSubstitutionsAggregator goalieSubstitutionAggregator;
        private readonly PenaltiesAggregator penaltiesAggregator;
        private readonly StartingLineupAggregator startingLineupAggregator;
        private readonly PowerPlayAggregator pakPowerPlayAggregator;
        private readonly PenaltyShotAggregator penaltyShotAggregator;
        private readonly BoxScoreAggregator boxScoreAggregator;
        private readonly GoalsAggregator goalsAggregator;
        private readonly PlayByPlayAggregator playByPlayAggregator;

        /// <summary>
        /// The parameter order differs from both the field order and the argument order used in
        /// BuildOutputContent. Each parameter is assigned by name, so the output does not depend on
        /// this order, but callers constructing the builder positionally do.
        /// </summary>
        public PakContentBuilder(
            GameInfoAggregator gameInfoAggregator,
            RulesetAggregator rulesetAggregator,
            GoalieSubstitutionsAggregator goalieSubstitutionAggregator,
            StartingLineupAggregator startingLineupAggregator,
            PenaltiesAggregator penaltiesAggregator,
            PenaltyShotAggregator penaltyShotAggregator,
            BoxScoreAggregator boxScoreAggregator,
            PowerPlayAggregator pakPowerPlayAggregator,
            GoalsAggregator goalsAggregator,
            PlayByPlayAggregator playByPlayAggregator)
        {
            this.gameInfoAggregator = gameInfoAggregator;
            this.rulesetAggregator = rulesetAggregator;
            this.goalieSubstitutionAggregator = goalieSubstitutionAggregator;
            this.penaltiesAggregator = penaltiesAggregator;
            this.startingLineupAggregator = startingLineupAggregator;
            this.penaltyShotAggregator = penaltyShotAggregator;
            this.boxScoreAggregator = boxScoreAggregator;
            this.pakPowerPlayAggregator = pakPowerPlayAggregator;
            this.goalsAggregator = goalsAggregator;
            this.playByPlayAggregator = playByPlayAggregator;
        }

        public byte[] BuildOutputContent(string fixtureKey)
        {
            // The argument order must match the parameter order of PakTranslator.Translate. Here
            // the starting lineup comes before penalties, and power plays come after the box
            // score. Arguments are evaluated left to right, so each aggregator is queried once per
            // call, in this order.
            return PakTranslator.Translate(
                gameInfoAggregator.GetValue(fixtureKey),
                rulesetAggregator.GetRuleset(fixtureKey),
                goalieSubstitutionAggregator.GetSubstitutions(fixtureKey),
                startingLineupAggregator.GetValue(fixtureKey),
                penaltiesAggregator.GetPenalties(fixtureKey),
                penaltyShotAggregator.GetPenaltyShots(fixtureKey),
                boxScoreAggregator.GetBoxScore(fixtureKey),
                pakPowerPlayAggregator.GetPowerPlays(fixtureKey),
                goalsAggregator.GetGoals(fixtureKey),
                playByPlayAggregator.GetPlays(fixtureKey));
        }
    }
}

/*
 * Assembles a whole PAK byte payload from one game's aggregated data. Translate gets the bytes for
 * each section from its own translator and joins them in a fixed order into a stats block. It
 * builds the play-by-play block separately and puts a file header, built from the two block
 * lengths, in front of both. Some inputs feed more than one section: the box score drives game
 * info, team stats, player stats and player lines, and penalty shots feed both the line score and
 * the penalty-shot section. PakVersionTranslator produces the leading version section from a
 * Version model through the byte writer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.GameInfo;
using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.GoalieSubs;
using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.Goals.Models;
using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.PenaltyShot;
using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.Penalties;
using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.PlayByPlay.Models;
using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.PowerPlay.Models;
using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.RuleSet;
using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.StartingLineup;
using QuadeTra.LiveStats.IceHockey.Compatibility.Extensions;
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Pak.Models;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.BoxScore;
using Version = QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Pak.Models.Version;
namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Pak
{
    public static class PakTranslator
    {
        public static byte[] Translate(
            GameInfoValue gameInfoValue,
            AggregatedRuleset ruleset,
            IReadOnlyList<AggregatedGoalieSubstitution> goalieSubstitutions,
            StartingLineupValue lineupValue,
            IReadOnlyList<AggregatedPenalty> penalties,
            IReadOnlyList<AggregatedPenaltyShot> penaltyShots,
            BoxScore boxScore,
            IReadOnlyList<AggregatedPowerPlay> powerPlays,
            IReadOnlyList<AggregatedGoal> goals,
            IReadOnlyList<AggregatedPlayBase> plays)
        {
            // The version, game-notes and shootout translators take no arguments, so their
            // sections do not depend on the inputs passed here.
            var versionPart = PakVersionTranslator.Translate();
            var rulesetPart = PakRulesetTranslator.Translate(ruleset);
            var gameInfoPart = PakGameInfoTranslator.Translate(gameInfoValue, boxScore);
            var lineScorePart = PakLineScoreTranslator.Translate(goals, penaltyShots);
            var teamStatsPart = PakTeamStatsTranslator.Translate(boxScore);
            var goalieSubsPart = PakGoalieSubsTranslator.Translate(goalieSubstitutions);
            var goalsPart = PakGoalsTranslator.Translate(goals);
            var gameResultPart = PakGameResultTranslator.Translate(gameInfoValue);
            var penaltiesPart = PakPenaltyTranslator.Translate(penalties);
            var powerPlaysPart = PakPowerPlayTranslator.Translate(powerPlays);
            var playerStatsPart = PakPlayerStatsTranslator.Translate(boxScore);
            var startersPart = PakStartersTranslator.Translate(lineupValue);
            var gameNotesPart = PakGameNotesTranslator.Translate();
            var penaltyShotsPart = PakPenaltyShotTranslator.Translate(penaltyShots);
            var shootoutPart = PakShootoutTranslator.Translate();
            var playerLinePart = PakPlayerLineTranslator.Translate(boxScore);
            // The concatenation order is the section order in the output, so moving one part
            // shifts every later section; ToArray materialises the block so that its length can be
            // passed to the header.
            var statsBytes = versionPart.Concat(rulesetPart)
                .Concat(gameInfoPart)
                .Concat(lineScorePart)
                .Concat(teamStatsPart)
                .Concat(goalieSubsPart)
                .Concat(goalsPart)
                .Concat(gameResultPart)
                .Concat(penaltiesPart)
                .Concat(powerPlaysPart)
                .Concat(playerStatsPart)
                .Concat(startersPart)
                .Concat(gameNotesPart)
                .Concat(penaltyShotsPart)
                .Concat(shootoutPart)
                .Concat(playerLinePart)
                .ToArray();
            var playByPlayPart = PakPlayByPlayTranslator.Translate(plays);
            // The header gets the stats and play-by-play lengths and is placed before both blocks,
            // giving the layout header, stats, play-by-play.
            return FileHeaderTranslator.Translate(statsBytes.Length, playByPlayPart.Length).Concat(statsBytes).Concat(playByPlayPart).ToArray();
        }
    }

    public static class PakVersionTranslator
    {
        public static byte[] Translate()
        {
            // Writes the Version model's header string, followed by its version number as a single
            // character, and returns the accumulated bytes.
            var writer = new ALTAVAN.Compatibility.Services.Publishing.BytesWriter();
            var version = new Version();
            writer.WriteString(version.Header);
            writer.WriteChar(version.VersionNumber);
            return writer.GetBytes();
        }
    }
}

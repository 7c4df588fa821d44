/*
 * Writes the ruleset section. A PakRuleset built from the aggregated ruleset supplies the period
 * count, the period lengths, penalty minutes for each kind and three flags. These are written in a
 * fixed order after the header and followed by 36 units of padding.
 */
using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.RuleSet;
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Pak.Models;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Services.Publishing;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Pak
{
    public static class PakRulesetTranslator
    {
        public static byte[] Translate(AggregatedRuleset aggregatedRuleset)
        {
            var rulesSet = new PakRuleset(aggregatedRuleset);
            var bytesWriter = new BytesWriter();

            bytesWriter.WriteString(rulesSet.Header);
            bytesWriter.WriteAsShort(rulesSet.RegularPeriodsNumber);
            // Both period lengths, regular and overtime, go through WriteAsInt, while every other
            // value uses WriteAsShort. Switching either call changes the section's layout.
            bytesWriter.WriteAsInt(rulesSet.RegularPeriodLengthMinutes);
            bytesWriter.WriteAsShort(rulesSet.PenaltyMinorMinutes);
            bytesWriter.WriteAsShort(rulesSet.PenaltyMajorMinutes);
            bytesWriter.WriteAsShort(rulesSet.PenaltyMiscMinutes);
            bytesWriter.WriteAsShort(rulesSet.PenaltyGameMiscMinutes);
            bytesWriter.WriteAsShort(rulesSet.GrossMiscMinutes);
            bytesWriter.WriteAsShort(rulesSet.MatchMiscMinutes);
            bytesWriter.WriteAsShort(rulesSet.ScoreboardTimeFlag);
            bytesWriter.WriteAsShort(rulesSet.ShotAttemptFlag);
            bytesWriter.WriteAsShort(rulesSet.GoalTeamFlag);
            bytesWriter.WriteAsInt(rulesSet.OvertimePeriodLengthMinutes);
            bytesWriter.WriteEmpty(36);

            return bytesWriter.GetBytes();
        }
    }
}

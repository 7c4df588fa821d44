/*
 * Serializes goalie substitutions. The aggregated substitutions are wrapped in a
 * PakGoalieSubstitutionsBlock, which supplies a header and a record count. These are followed by
 * one fixed-shape record per substitution: team indicator, jersey, period and game clock,
 * separated by padding.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.GoalieSubs;
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Pak.Models;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Services.Publishing;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Pak
{
    public static class PakGoalieSubsTranslator
    {
        public static byte[] Translate(IEnumerable<AggregatedGoalieSubstitution> goalieSubstitutions)
        {
            var goalSubstitutions = new PakGoalieSubstitutionsBlock(goalieSubstitutions);
            var bytesWriter = new BytesWriter();

            bytesWriter.WriteString(goalSubstitutions.Header);
            // NumberOfRecords comes from the block, not from counting the loop below. The count
            // and the records are written independently of each other.
            bytesWriter.WriteAsShort(goalSubstitutions.NumberOfRecords);

            foreach (var goalieSubstitution in goalSubstitutions.GoalieSubstitutions)
            {
                bytesWriter.WriteAsShort(goalieSubstitution.TeamAdvantage);
                bytesWriter.WriteString(goalieSubstitution.JerseyNumber);
                // The two eight-unit WriteEmpty runs are part of each record's fixed shape.
                // Dropping either one misaligns every later record.
                bytesWriter.WriteEmpty(8);
                bytesWriter.WriteAsShort(goalieSubstitution.PeriodNumber);
            
                bytesWriter.WriteAsShort(goalieSubstitution.Minutes);
                bytesWriter.WriteAsShort(goalieSubstitution.Seconds);
                bytesWriter.WriteEmpty(8);
            }

            return bytesWriter.GetBytes();
        }
    }
}

/*
 * Serializes confirmed goals. The aggregated goals go into a Goals model, and the section holds
 * its header, a record count and then one record per confirmed goal. Each record lists the scorer,
 * both assists and the opposing goalie by jersey, then the away and home on-ice jerseys. After
 * those come the clock, skater counts, score, goal-type bytes, play-by-play id and season totals.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.Goals.Models;
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Pak.Models;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Services.Publishing;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Pak
{
    public static class PakGoalsTranslator
    {
        public static byte[] Translate(IEnumerable<AggregatedGoal> aggregatesGoals)
        {
            var goals = new Goals(aggregatesGoals);
            var bytesWriter = new BytesWriter();

            bytesWriter.WriteString(goals.Header);
            // NumberOfRecords is taken from the model rather than counted here. It is written
            // separately from the ConfirmedGoals loop that follows.
            bytesWriter.WriteAsShort(goals.NumberOfRecords);

            foreach (var confirmedGoal in goals.ConfirmedGoals)
            {
                bytesWriter.WriteAsShort(confirmedGoal.TeamAdvantage);
                bytesWriter.WriteString(confirmedGoal.ScoringPlayerJerseyNumber);
                bytesWriter.WriteString(confirmedGoal.FirstAssistPlayerJerseyNumber);
                bytesWriter.WriteString(confirmedGoal.SecondAssistPlayerJerseyNumber);
                bytesWriter.WriteString(confirmedGoal.OppositionGoalieJerseyNumber);

                // No count is written for the on-ice jersey lists, so their lengths are whatever
                // the model yields. Away jerseys always precede home jerseys.
                foreach (var awayPlayerOnIce in confirmedGoal.AwayPlayersOnIceJerseyNumbers)
                {
                    bytesWriter.WriteString(awayPlayerOnIce);
                }

                foreach (var homePlayerOnIce in confirmedGoal.HomePlayersOnIceJerseyNumbers)
                {
                    bytesWriter.WriteString(homePlayerOnIce);
                }

                bytesWriter.WriteAsShort(confirmedGoal.PeriodNumber);
                bytesWriter.WriteAsShort(confirmedGoal.Minutes);
                bytesWriter.WriteAsShort(confirmedGoal.Seconds);
                bytesWriter.WriteAsShort(confirmedGoal.AwayPlayersOnIce);
                bytesWriter.WriteAsShort(confirmedGoal.HomePlayersOnIce);
                bytesWriter.WriteAsShort(confirmedGoal.AwayScore);
                bytesWriter.WriteAsShort(confirmedGoal.HomeScore);
                // GoalTypes is written as raw bytes. One unit of padding follows before the
                // play-by-play id.
                bytesWriter.WriteBytes(confirmedGoal.GoalTypes);
                bytesWriter.WriteEmpty(1);
                bytesWriter.WriteAsShort(confirmedGoal.PlayByPlayId);
                // The three season totals close each record in the same order as the jerseys
                // above: scorer, first assist, second assist.
                bytesWriter.WriteAsShort(confirmedGoal.ScoringPlayerSeasonGoals);
                bytesWriter.WriteAsShort(confirmedGoal.FirstAssistSeasonAssists);
                bytesWriter.WriteAsShort(confirmedGoal.SecondAssistSeasonAssists);
            }

            return bytesWriter.GetBytes();
        }
    }
}

/*
 * Serializes the line score. Goals and penalty shots are combined in a PakLineScore. The section
 * writes the header, then for the away team and then the home team a total followed by that team's
 * per-period scores. The result is returned as IEnumerable<byte> rather than byte[].
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.Goals.Models;
using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.PenaltyShot;
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Pak.Models;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Services.Publishing;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Pak
{
    public static class PakLineScoreTranslator
    {
        public static IEnumerable<byte> Translate(
            IReadOnlyList<AggregatedGoal> goals,
            IReadOnlyList<AggregatedPenaltyShot> penaltyShots)
        {
            var lineScore = new PakLineScore(goals, penaltyShots);
            var bytesWriter = new BytesWriter();

            bytesWriter.WriteString(lineScore.Header);
            bytesWriter.WriteAsShort(lineScore.AwayTeamTotalScore);
            // The same argument of 6 is passed for both teams, so the away and home runs are laid
            // out alike.
            bytesWriter.WriteAllAsShortAndFillEmpty(lineScore.AwayTeamScorePerPeriod, 6);
            bytesWriter.WriteAsShort(lineScore.HomeTeamTotalScore);
            bytesWriter.WriteAllAsShortAndFillEmpty(lineScore.HomeTeamScorePerPeriod, 6);

            return bytesWriter.GetBytes();
        }
    }
}

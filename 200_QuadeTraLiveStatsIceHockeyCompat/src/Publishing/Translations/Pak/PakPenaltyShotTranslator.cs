/*
 * Serializes penalty shots. A PakPenaltyShotBlock built from the aggregated shots supplies a
 * header and a count. Each shot is then written as a fixed sequence: its string fields, team
 * indicator, shooter and goalie jerseys, period, game clock and outcome. Padding runs separate the
 * groups.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.PenaltyShot;
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Pak.Models.PenaltyShots;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Services.Publishing;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Pak
{
    public static class PakPenaltyShotTranslator
    {
        public static byte[] Translate(IEnumerable<AggregatedPenaltyShot> penaltyShots)
        {
            var penaltyShotBlock = new PakPenaltyShotBlock(penaltyShots);
            var bytesWriter = new BytesWriter();

            bytesWriter.WriteString(penaltyShotBlock.Header);
            bytesWriter.WriteAsShort(penaltyShotBlock.PenaltyShotCount);

            foreach (var penaltyShot in penaltyShotBlock.PenaltyShots)
            {
                // Xx and None are model properties used as they stand. They are written as strings
                // at the start of the record and near its end.
                bytesWriter.WriteString(penaltyShot.Xx);
                bytesWriter.WriteEmpty();
                bytesWriter.WriteAsShort(penaltyShot.TeamAdvantage);
                bytesWriter.WriteString(penaltyShot.ShootingPlayerNumber);
                // The gap between the shooter and goalie jerseys is made by two consecutive
                // WriteEmpty calls. Both count toward the record's fixed shape.
                bytesWriter.WriteEmpty(2);
                bytesWriter.WriteEmpty();
                bytesWriter.WriteString(penaltyShot.GoalieJerseyNumber);
                bytesWriter.WriteEmpty();
                bytesWriter.WriteAsShort(penaltyShot.PeriodNumber);
                bytesWriter.WriteAsShort(penaltyShot.GameClockMinutes);
                bytesWriter.WriteAsShort(penaltyShot.GameClockSeconds);
                // Outcome is the last numeric field before the trailing string and two units of
                // padding.
                bytesWriter.WriteAsShort(penaltyShot.Outcome);
                bytesWriter.WriteString(penaltyShot.None);
                bytesWriter.WriteEmpty(2);
            }

            return bytesWriter.GetBytes();
        }
    }
}

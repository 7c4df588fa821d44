/*
 * Serializes power plays. A PakPowerPlayBlock built from the aggregated power plays provides a
 * header, a record count and the records. Each record gives the team indicator and the start and
 * end times as period, minutes and seconds. The power-play and short-handed goal and shot values
 * then follow in one WriteBytes call. The result is returned as IEnumerable<byte>.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.PowerPlay.Models;
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Pak.Models.PowerPlays;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Services.Publishing;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Pak
{
    /// <summary>
    /// The class is not static, but its only member is this static method.
    /// </summary>
    public class PakPowerPlayTranslator
    {
        public static IEnumerable<byte> Translate(IEnumerable<AggregatedPowerPlay> aggregatedPowerPlays)
        {
            var powerPlayBlock = new PakPowerPlayBlock(aggregatedPowerPlays);
            var bytesWriter = new BytesWriter();

            bytesWriter.WriteString(powerPlayBlock.Header);
            bytesWriter.WriteAsShort(powerPlayBlock.NumberOfRecords);
            foreach (var powerPlay in powerPlayBlock.PowerPlays)
            {
                bytesWriter.WriteAsShort(powerPlay.TeamAdvantage);
                bytesWriter.WriteAsShort(powerPlay.StartPeriodNumber);
                bytesWriter.WriteAsShort(powerPlay.StartMinutes);
                bytesWriter.WriteAsShort(powerPlay.StartSeconds);
                bytesWriter.WriteAsShort(powerPlay.EndPeriodNumber);
                bytesWriter.WriteAsShort(powerPlay.EndMinutes);
                bytesWriter.WriteAsShort(powerPlay.EndSeconds);
                // The four values go in a single call, so their argument order is their order in
                // the record: power-play goals, power-play shots, short-handed goals, short-handed
                // shots.
                bytesWriter.WriteBytes(
                    powerPlay.PowerPlayGoals,
                    powerPlay.PowerPlayShots,
                    powerPlay.ShortHandedGoals,
                    powerPlay.ShortHandedShots);
            }

            return bytesWriter.GetBytes();
        }
    }
}

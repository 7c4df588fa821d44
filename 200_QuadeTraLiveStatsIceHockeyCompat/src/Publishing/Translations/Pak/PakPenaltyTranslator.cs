/*
 * Serializes penalties. The aggregated penalties are wrapped in a PakPenaltyBlock, and the section
 * writes its header, its count, then one record per penalty. Each record gives the abbreviation,
 * team indicator, penalized and serving jerseys, when the penalty was called and when serving
 * ends. Its length in minutes and its flag bytes follow, with padding between groups.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.Penalties;
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Pak.Models.Penalties;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Services.Publishing;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Pak
{
    public static class PakPenaltyTranslator
    {
        public static IEnumerable<byte> Translate(IEnumerable<AggregatedPenalty> penaltiesValue)
        {
            var penaltyBlock = new PakPenaltyBlock(penaltiesValue);
            var bytesWriter = new BytesWriter();

            bytesWriter.WriteString(penaltyBlock.Header);
            bytesWriter.WriteAsShort(penaltyBlock.PenaltiesCount);

            foreach (var penalty in penaltyBlock.Penalties)
            {
                // Padding of 2, 3, 1 and 9 units sits at fixed places in every record. Because the
                // layout is positional, changing any of these moves every following field.
                bytesWriter.WriteString(penalty.Abbreviation);
                bytesWriter.WriteEmpty(2);
                bytesWriter.WriteAsShort(penalty.TeamAdvantage);
                bytesWriter.WriteString(penalty.PenaltyPlayerJerseyNumber);
                bytesWriter.WriteEmpty(3);
                bytesWriter.WriteString(penalty.ServingPlayerJerseyNumber);
                bytesWriter.WriteEmpty(1);
                // The call time and the serve-end time each take three values, period, minutes and
                // seconds, in that order.
                bytesWriter.WriteAsShort(penalty.PenaltyPeriodNumber);
                bytesWriter.WriteAsShort(penalty.PenaltyMinutes);
                bytesWriter.WriteAsShort(penalty.PenaltySeconds);
                bytesWriter.WriteAsShort(penalty.ServeEndPeriodNumber);
                bytesWriter.WriteAsShort(penalty.ServeEndMinutes);
                bytesWriter.WriteAsShort(penalty.ServeEndSeconds);
                bytesWriter.WriteAsShort(penalty.PenaltyMinutesLength);
                // PenaltyFlag is written as raw bytes after the length in minutes and before the
                // closing nine units of padding.
                bytesWriter.WriteBytes(penalty.PenaltyFlag);
                bytesWriter.WriteEmpty(9);
            }

            return bytesWriter.GetBytes();
        }
    }
}

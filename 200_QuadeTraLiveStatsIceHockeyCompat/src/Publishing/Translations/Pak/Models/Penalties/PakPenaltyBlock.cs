/*
 * Maps aggregated penalties into the records of the Pak penalties block. The block constructor
 * turns every penalty into a PakPenalty at once, so the header, the count and the records all
 * describe the same fixed set. Each record narrows values to short or byte, fits text fields to
 * fixed widths, and writes zero where an optional end time, end period or duration is missing.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.Penalties;
using QuadeTra.LiveStats.IceHockey.Compatibility.Extensions;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Extensions;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Pak.Models.Penalties
{
    /// <summary>
    /// Penalties block: one record per aggregated penalty, in the order given.
    /// </summary>
    public class PakPenaltyBlock
    {
        public PakPenaltyBlock(IEnumerable<AggregatedPenalty> penalties)
        {
            Penalties = penalties.Select(x => new PakPenalty(x)).ToArray();
        }

        public string Header => "PENALTY ";

        /// <summary>
        /// The count field holds up to 32767 records, the largest short.
        /// </summary>
        public short PenaltiesCount => (short)Penalties.Length;

        public PakPenalty[] Penalties { get; }

        public class PakPenalty
        {
            public PakPenalty(AggregatedPenalty penalty)
            {
                // The foul's abbreviation, or the penalty type's when no foul type is given, as in
                // the play-by-play tokens.
                var abbreviation = penalty.FoulType?.AsAbbreviation() ?? penalty.PenaltyType.AsAbbreviation();
                Abbreviation = abbreviation.GetSubstringFilledIfShorterOrNull(4);
                // Any advantage other than Home is written with Away's number.
                TeamAdvantage = penalty.TeamAdvantage == Domain.Shared.Enums.TeamAdvantage.Home
                    ? (short)Domain.Shared.Enums.TeamAdvantage.Home
                    : (short)Domain.Shared.Enums.TeamAdvantage.Away;
                // Both jersey fields go through the same helper, so a penalty with no serving
                // player also shows "TM" there.
                PenaltyPlayerJerseyNumber = GetJerseyNumber(penalty.PenaltyPlayerJerseyNumber);
                ServingPlayerJerseyNumber = GetJerseyNumber(penalty.ServingPlayerJerseyNumber);
                PenaltyPeriodNumber = (short)penalty.PenaltyPeriodNumber;
                // Minutes and Seconds are the clock's components, e.g. a clock of 12:34 gives 12
                // and 34.
                PenaltyMinutes = (short)penalty.GameClock.Minutes;
                PenaltySeconds = (short)penalty.GameClock.Seconds;
                // A penalty still being served has no end period or clock; GetValueOrDefault
                // writes period 0 and 0:00 for it.
                ServeEndPeriodNumber = (short)penalty.FoulServeEndPeriodNumber.GetValueOrDefault();
                ServeEndMinutes = (short)penalty.FoulServeEndGameClock.GetValueOrDefault().Minutes;
                ServeEndSeconds = (short)penalty.FoulServeEndGameClock.GetValueOrDefault().Seconds;
                // A missing duration is written as 0 minutes.
                PenaltyMinutesLength = (short)penalty.PenaltyDuration.GetValueOrDefault();
                // The flag goes out as its enum number in one byte.
                PenaltyFlag = (byte)penalty.PenaltyFlag;
            }

            public string Abbreviation { get; }

            public short TeamAdvantage { get; }

            public string PenaltyPlayerJerseyNumber { get; }

            public string ServingPlayerJerseyNumber { get; }

            public short PenaltyPeriodNumber { get; }

            public short PenaltyMinutes { get; }

            public short PenaltySeconds { get; }

            public short ServeEndPeriodNumber { get; }

            public short ServeEndMinutes { get; }

            public short ServeEndSeconds { get; }

            public short PenaltyMinutesLength { get; }

            public byte PenaltyFlag { get; }

            /// <summary>
            /// A team penalty (no player) is written as "TM", like a goalie change without a goalie.
            /// </summary>
            private static string GetJerseyNumber(string jerseyNumber) =>
                jerseyNumber?.GetSubstringFilledIfShorterOrNull(2) ?? "TM";
        }
    }
}

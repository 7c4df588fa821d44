/*
 * Maps aggregated penalty shots into the records of the Pak penalty shot block, built once in the
 * constructor so the count and the records agree. Each record starts with the "XX" placeholder and
 * ends with a four-character blank, and both jersey fields keep the same width whether or not a
 * player is known.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.PenaltyShot;
using QuadeTra.LiveStats.IceHockey.Compatibility.Extensions;
using TeamAdvantageType = QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums.TeamAdvantage;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Pak.Models.PenaltyShots
{
    /// <summary>
    /// Penalty shot block: one record per penalty shot, in the order given.
    /// </summary>
    public class PakPenaltyShotBlock
    {
        public PakPenaltyShotBlock(IEnumerable<AggregatedPenaltyShot> penaltyShots)
        {
            PenaltyShots = penaltyShots.Select(x => new PakPenaltyShot(x)).ToArray();
        }

        public string Header => "PENSHOT ";

        /// <summary>
        /// The count field holds up to 32767 records.
        /// </summary>
        public short PenaltyShotCount => (short)PenaltyShots.Length;

        public PakPenaltyShot[] PenaltyShots { get; }

        public class PakPenaltyShot
        {
            public PakPenaltyShot(AggregatedPenaltyShot penaltyShot)
            {
                // Any advantage other than Home is written with Away's number.
                TeamAdvantage = penaltyShot.TeamAdvantage == TeamAdvantageType.Home
                    ? (short)TeamAdvantageType.Home
                    : (short)TeamAdvantageType.Away;
                ShootingPlayerNumber = GetJerseyNumber(penaltyShot.ShootingPlayerJerseyNumber);
                GoalieJerseyNumber = GetJerseyNumber(penaltyShot.GoalieJerseyNumber);
                PeriodNumber = (short)penaltyShot.PeriodSequenceNumber;
                GameClockMinutes = (short)penaltyShot.GameClock.Minutes;
                GameClockSeconds = (short)penaltyShot.GameClock.Seconds;
                // A shot with no outcome yet is written as 0, otherwise as the outcome's enum
                // number.
                Outcome = (short)penaltyShot.Outcome.GetValueOrDefault();
            }

            /// <summary>
            /// Two-character placeholder that leads each record.
            /// </summary>
            public string Xx => "XX";

            public short TeamAdvantage { get; }

            public string ShootingPlayerNumber { get; }

            public string GoalieJerseyNumber { get; }

            public short PeriodNumber { get; }

            public short GameClockMinutes { get; }

            public short GameClockSeconds { get; }

            public short Outcome { get; }

            /// <summary>
            /// Four-character blank that closes the record.
            /// </summary>
            public string None => string.Empty.GetSubstringFilledIfShorterOrNull(4);

            /// <summary>
            /// A null number gives a three-character blank; a known one is fitted to two characters
            /// and ends with a zero byte, so both cases take three characters.
            /// </summary>
            private static string GetJerseyNumber(string jerseyNumber) =>
                jerseyNumber is null
                    ? string.Empty.GetSubstringFilledIfShorterOrNull(3)
                    : jerseyNumber.GetSubstringFilledIfShorterOrNull(2).AppendZeroByteCharacter();
        }
    }
}

/*
 * Maps aggregated power plays into the records of the Pak power play block, built once in the
 * constructor so the count and the records agree. Each record carries the team with the advantage,
 * start and end as period plus minutes and seconds, and four goal and shot counts stored as single
 * bytes.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.PowerPlay.Models;
using TeamAdvantageType = QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums.TeamAdvantage;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Pak.Models.PowerPlays
{
    /// <summary>
    /// Power play block: one record per power play; one still running has a zero end.
    /// </summary>
    public class PakPowerPlayBlock
    {
        public PakPowerPlayBlock(IEnumerable<AggregatedPowerPlay> powerPlays)
        {
            PowerPlays = powerPlays.Select(x => new PakPowerPlay(x)).ToArray();
        }

        public string Header => "PWRPLAY ";

        public short NumberOfRecords => (short)PowerPlays.Length;

        public PakPowerPlay[] PowerPlays { get; }

        public class PakPowerPlay
        {
            public PakPowerPlay(AggregatedPowerPlay powerPlay)
            {
                // Any advantage other than Home is written with Away's number.
                TeamAdvantage = powerPlay.TeamAdvantage == TeamAdvantageType.Home
                    ? (short)TeamAdvantageType.Home
                    : (short)TeamAdvantageType.Away;
                StartPeriodNumber = (short)powerPlay.StartPeriodSequenceNumber;
                // Minutes and Seconds are the clock's components, e.g. a start at 7:05 gives 7 and
                // 5.
                StartMinutes = (short)powerPlay.StartTime.Minutes;
                StartSeconds = (short)powerPlay.StartTime.Seconds;
                // A power play with no end yet has null end values, and GetValueOrDefault turns
                // them into period 0 at 0:00.
                EndPeriodNumber = (short)powerPlay.EndPeriodSequenceNumber.GetValueOrDefault();
                EndMinutes = (short)powerPlay.EndTime.GetValueOrDefault().Minutes;
                EndSeconds = (short)powerPlay.EndTime.GetValueOrDefault().Seconds;
                // Counts are cast to byte, so each field holds 0 to 255.
                PowerPlayGoals = (byte)powerPlay.PowerPlayGoals;
                PowerPlayShots = (byte)powerPlay.PowerPlayShots;
                ShortHandedGoals = (byte)powerPlay.ShortHandedGoals;
                ShortHandedShots = (byte)powerPlay.ShortHandedShots;
            }

            public short TeamAdvantage { get; }

            public short StartPeriodNumber { get; }

            public short StartMinutes { get; }

            public short StartSeconds { get; }

            public short EndPeriodNumber { get; }

            public short EndMinutes { get; }

            public short EndSeconds { get; }

            public byte PowerPlayGoals { get; }

            public byte PowerPlayShots { get; }

            public byte ShortHandedGoals { get; }

            public byte ShortHandedShots { get; }
        }
    }
}

using System;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.PowerPlay.Models
{
    /// <summary>
    /// Snapshot of one unended foul with period numbers resolved against the ruleset at the time it
    /// was built.
    /// </summary>
    public class PenaltyBoxPlayerFoul
    {
        public Guid FoulServeEndId { get; set; }
        public Guid FoulServeStartId { get; set; }
        public Guid PenaltyId { get; set; }
        public FoulType FoulType { get; set; }
        public PenaltyType PenaltyType { get; set; }
        public FoulStatus FoulStatus { get; set; }

        public TimeSpan FoulStartGameClock { get; set; }
        public int FoulStartPeriodSequenceNumber { get; set; }
        // relative to the period a foul started
        public int FoulStartPeriodNumber { get; set; }
        public bool FoulStartPeriodIsOvertime { get; set; }

        // if the status of the fouls is scheduled the scheduled nd time is also the original one
        public TimeSpan ScheduledFoulEndGameClock { get; set; }
        /// <summary>
        /// Can lie past the start period when a foul overflows into the next period.
        /// </summary>
        public int ScheduledFoulEndPeriodSequenceNumber { get; set; }
        // relative to the period a foul should end if it would not be altered
        public int ScheduledFoulEndPeriodNumber { get; set; }
        public bool ScheduledFoulEndPeriodIsOvertime { get; set; }

        public bool StartsPowerPlay { get; set; }
        public bool IsInserted { get; set; }
    }
}

/*
 * Holds the mutable state of one served penalty: the player and team, the penalty and serve action
 * ids, and the start, scheduled end and actual end, each as a game clock plus a period sequence
 * number, together with its status. PowerPlayValue changes these values as fouls are started,
 * ended and shifted in time.
 */
using System;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.PowerPlay.Models
{
    /// <summary>
    /// Only fouls with StartsPowerPlay reduce players on ice: Started ones always, Scheduled ones
    /// only when a count includes them, Ended ones never.
    /// </summary>
    public enum FoulStatus
    {
        Scheduled,
        Started,
        Ended
    }

    public class Foul : Equatable
    {
        public Guid PlayerId { get; set; }
        public TeamId TeamId { get; set; }
        public Guid FoulServeEndId { get; set; }
        public Guid FoulServeStartId { get; set; }
        /// <summary>
        /// Order numbers of the serve actions; the start one is set when a FoulServeStart action
        /// starts the foul.
        /// </summary>
        public int? FoulEndOrderNumber { get; set; }
        public int? FoulStartOrderNumber { get; set; }
        public Guid PenaltyId { get; set; }
        /// <summary>
        /// Actual end fields stay null until a FoulServeEnd action ends the foul.
        /// </summary>
        public TimeSpan? ActualFoulEndGameClock { get; set; }
        public int? ActualFoulEndPeriodSequenceNumber { get; set; }
        public TimeSpan FoulStartGameClock { get; set; }
        public int FoulStartPeriodSequenceNumber { get; set; }
        public TimeSpan ScheduledFoulEndGameClock { get; set; }
        public int ScheduledFoulEndPeriodSequenceNumber { get; set; }
        public PenaltyType PenaltyType { get; set; }
        public FoulType FoulType { get; set; }
        public FoulStatus FoulStatus { get; set; }
        public bool StartsPowerPlay { get; set; }
        public bool IsInserted { get; set; }

        public override string ToString()
        {
            return $"{nameof(PenaltyType)}: {PenaltyType}";
        }
    }
}

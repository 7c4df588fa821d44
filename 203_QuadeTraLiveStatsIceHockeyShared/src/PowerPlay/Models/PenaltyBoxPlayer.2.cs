/*
 * Describes a player in the penalty box together with the fouls that player is serving. Equality
 * covers the player, the team and the fouls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.PowerPlay.Models
{
    public class PenaltyBoxPlayer : Equatable
    {
        public Guid PlayerId { get; set; }

        public TeamId TeamId { get; set; }

        public PenaltyBoxPlayerFoul[] Fouls { get; set; }

        /// <summary>
        /// Fouls must not be null here. They are sorted by PenaltyId before being yielded, so two
        /// players whose fouls are the same but stored in a different array order compare equal.
        /// </summary>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return PlayerId;
            yield return TeamId;
            foreach (var foul in Fouls.OrderBy(x => x.PenaltyId))
            {
                yield return foul;
            }
        }
    }

    /// <summary>
    /// Holds one foul as seen from the penalty box. Besides the sequence number, it keeps the
    /// period number and an overtime flag for both the foul start and the scheduled end, and it has
    /// no actual-end fields.
    /// </summary>
    public class PenaltyBoxPlayerFoul
    {
        public Guid FoulServeEndId { get; set; }
        public Guid FoulServeStartId { get; set; }
        public Guid PenaltyId { get; set; }
        public PenaltyType PenaltyType { get; set; }
        public FoulType? FoulType { get; set; }
        public FoulStatus FoulStatus { get; set; }
        public bool StartsPowerPlay { get; set; }
        public bool IsInserted { get; set; }
        public TimeSpan FoulStartGameClock { get; set; }
        public int FoulStartPeriodSequenceNumber { get; set; }
        public int FoulStartPeriodNumber { get; set; }
        public bool FoulStartPeriodIsOvertime { get; set; }
        public TimeSpan ScheduledFoulEndGameClock { get; set; }
        public int ScheduledFoulEndPeriodSequenceNumber { get; set; }
        public int ScheduledFoulEndPeriodNumber { get; set; }
        public bool ScheduledFoulEndPeriodIsOvertime { get; set; }
    }
}

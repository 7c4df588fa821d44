/*
 * Represents one power play opportunity for a team, made up of one or more durations, with an
 * internal status that the state checks read. The open duration is the first one without an end
 * action.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.PowerPlay.Models
{
    public class PowerPlayOpportunity : Equatable
    {
        public PowerPlayOpportunity(Guid powerPlayId)
        {
            PowerPlayId = powerPlayId;
            Durations = new List<PowerPlayDuration>();
        }

        public Guid PowerPlayId { get; }
        public Guid? FoulEndId { get; set; }
        public TeamId TeamWithAdvantage { get; set; }
        public PenaltyType PenaltyType { get; set; }
        public List<PowerPlayDuration> Durations { get; set; }
        internal PowerPlayStatus Status { get; set; }

        /// <summary>
        /// Returns null when the list is empty or every duration has an EndActionId. If several are
        /// open, the first in list order wins.
        /// </summary>
        internal PowerPlayDuration ActivePowerPlayDuration => Durations.FirstOrDefault(x => x.EndActionId == null);

        /// <summary>
        /// Durations are compared in list order, not sorted. PowerPlayId, FoulEndId and Status are
        /// left out, so two opportunities in different states can still compare equal.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return TeamWithAdvantage;
            yield return PenaltyType;
            foreach (var duration in Durations)
            {
                yield return duration;
            }
        }

        /// <summary>
        /// These checks each pair one status with the team. TeamWithAdvantage is not nullable, so
        /// passing null never matches and all three return false.
        /// </summary>
        internal bool IsActive(TeamId? teamWithAdvantage) => Status == PowerPlayStatus.Started &&
                                                            TeamWithAdvantage == teamWithAdvantage;

        internal bool IsSuspended(TeamId? teamWithAdvantage) => Status == PowerPlayStatus.Suspended &&
                                                                TeamWithAdvantage == teamWithAdvantage;

        internal bool IsPending(TeamId? teamWithAdvantage) => Status == PowerPlayStatus.Pending &&
                                                                TeamWithAdvantage == teamWithAdvantage;
    }
}

/*
 * Records the outcome chosen for a penalty shot. The outcome here is not nullable, unlike in the
 * shootout shot outcome event, so it cannot be null.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.PenaltyShots
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class PenaltyShotOutcomeSetEvent : IceHockeyEvent
    {
        [DataMember(Name = "outcome")]
        public PenaltyShotOutcome Outcome { get; set; }

        [ExcludeFromCodeCoverage]
        public PenaltyShotOutcomeSetEvent()
        {
        }

        public PenaltyShotOutcomeSetEvent(PenaltyShotOutcome outcome)
        {
            Outcome = outcome;
        }
    }
}

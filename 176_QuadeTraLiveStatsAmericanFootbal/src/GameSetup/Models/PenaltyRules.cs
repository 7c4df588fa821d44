/*
 * Game setup penalty settings: a list of PenaltyDescription entries, a flag for configured
 * enforcement spots, and a flag for checking that penalties can follow the previous action.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Penalties;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.GameSetup.Models
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class PenaltyRules
    {
        [DataMember(Name = "penaltyDescriptions")]
        public PenaltyDescription[] PenaltyDescriptions { get; set; }

        [DataMember(Name = "enforcementSpotsConfigured")]
        public bool EnforcementSpotsConfigured { get; set; }

        [DataMember(Name = "verifyPenaltiesCanFollowPreviousAction")]
        public bool VerifyPenaltiesCanFollowPreviousAction { get; set; }

        /// <summary>
        /// Parameter order differs from the property order; penaltyDescriptions is stored exactly
        /// as passed, null included.
        /// </summary>
        public PenaltyRules(bool enforcementSpotsConfigured, bool verifyPenaltiesCanFollowPreviousAction,
            PenaltyDescription[] penaltyDescriptions)
        {
            EnforcementSpotsConfigured = enforcementSpotsConfigured;
            PenaltyDescriptions = penaltyDescriptions;
            VerifyPenaltiesCanFollowPreviousAction = verifyPenaltiesCanFollowPreviousAction;
        }

        /// <summary>
        /// Marked obsolete as an error, so code cannot call it directly, while reflection-based
        /// deserializers can still create instances through it.
        /// </summary>
        [Obsolete("To support LiteDB deserialization and nullability in the contracts", true)]
        public PenaltyRules()
        {
        }
    }
}

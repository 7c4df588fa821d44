/*
 * Groups a ruleset's in-play scoring and distance settings: seven integer values plus nine nested
 * rule objects. Each nested object is its own data contract, so one instance serializes to a
 * single nested document. Instances are built through the full constructor, because the compiler
 * rejects any direct call to the parameterless one. Nothing here validates the values or checks
 * the nested objects for null.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.GameSetup.Models
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class GameActionRules
    {
        /// <summary>
        /// These integer settings have no range enforcement, so zero or negative values are
        /// accepted and serialized unchanged.
        /// </summary>
        [DataMember(Name = "firstDownDistance")]
        public int FirstDownDistance { get; set; }

        [DataMember(Name = "extraPointTryYards")]
        public int ExtraPointTryYards { get; set; }

        [DataMember(Name = "twoPointConversionTryYards")]
        public int TwoPointConversionTryYards { get; set; }

        /// <summary>
        /// The three PAT point values are separate settings, and none is derived from another here.
        /// </summary>
        [DataMember(Name = "patKickPoints")]
        public int PatKickPoints { get; set; }

        [DataMember(Name = "patTouchdownPoints")]
        public int PatTouchdownPoints { get; set; }

        [DataMember(Name = "patSafetyPoints")]
        public int PatSafetyPoints { get; set; }

        [DataMember(Name = "holderPositionYards")]
        public int HolderPositionYards { get; set; }

        /// <summary>
        /// A null nested rule object is stored as is, and no default object is substituted.
        /// </summary>
        [DataMember(Name = "fieldGoalRules")]
        public FieldGoalRules FieldGoalRules { get; set; }

        [DataMember(Name = "safetyRules")]
        public SafetyRules SafetyRules { get; set; }

        [DataMember(Name = "touchdownRules")]
        public TouchdownRules TouchdownRules { get; set; }

        [DataMember(Name = "missedFieldGoalRules")]
        public MissedFieldGoalRules MissedFieldGoalRules { get; set; }

        [DataMember(Name = "kickOffRules")]
        public KickOffRules KickOffRules { get; set; }

        [DataMember(Name = "fairCatchRules")]
        public FairCatchRules FairCatchRules { get; set; }

        [DataMember(Name = "touchbackRules")]
        public TouchbackRules TouchbackRules { get; set; }

        [DataMember(Name = "snapRules")]
        public SnapRules SnapRules { get; set; }

        [DataMember(Name = "penaltyRules")]
        public PenaltyRules PenaltyRules { get; set; }

        /// <summary>
        /// Required for LiteDB Deserialization. Should not be used in the protocol.
        /// </summary>
        [Obsolete("To support LiteDB deserialization and nullability in the contracts", true)]
        public GameActionRules()
        {

        }

        /// <summary>
        /// Assigns all sixteen arguments to their properties in parameter order. The order matters
        /// because the seven leading parameters are all int, so swapping two of them would still
        /// compile. Nested rule objects are shared by reference, not cloned.
        /// </summary>
        public GameActionRules(int firstDownDistance, int extraPointTryYards, int twoPointConversionTryYards, int patKickPoints, int patTouchdownPoints, int patSafetyPoints, int holderPositionYards, FieldGoalRules fieldGoalRules, SafetyRules safetyRules, TouchdownRules touchdownRules, MissedFieldGoalRules missedFieldGoalRules, KickOffRules kickOffRules, FairCatchRules fairCatchRules, TouchbackRules touchbackRules, SnapRules snapRules, PenaltyRules penaltyRules)
        {
            FirstDownDistance = firstDownDistance;
            ExtraPointTryYards = extraPointTryYards;
            TwoPointConversionTryYards = twoPointConversionTryYards;
            PatKickPoints = patKickPoints;
            PatTouchdownPoints = patTouchdownPoints;
            PatSafetyPoints = patSafetyPoints;
            HolderPositionYards = holderPositionYards;
            FieldGoalRules = fieldGoalRules;
            SafetyRules = safetyRules;
            TouchdownRules = touchdownRules;
            MissedFieldGoalRules = missedFieldGoalRules;
            KickOffRules = kickOffRules;
            FairCatchRules = fairCatchRules;
            TouchbackRules = touchbackRules;
            SnapRules = snapRules;
            PenaltyRules = penaltyRules;
        }
    }
}

/*
 * Serializable challenge settings for a ruleset: an on/off switch, a cap on requests per team, two
 * flags for when a request counts as used, and a flag for resetting counts each set.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Shared.Common.Ruleset
{
    [DataContract]
    public class ChallengeRuleset
    {
        [DataMember(Name = "isEnabled")]
        public bool IsEnabled { get; set; }

        [DataMember(Name = "maxRequestsPerTeam")]
        public int MaxRequestsPerTeam { get; set; }

        [DataMember(Name = "isConsumedIfSuccessful")]
        public bool IsConsumedIfSuccessful { get; set; }

        [DataMember(Name = "isConsumedIfPictureUnavailable")]
        public bool IsConsumedIfPictureUnavailable { get; set; }

        [DataMember(Name = "isResetForEachSet")]
        public bool IsResetForEachSet { get; set; }
    }
}

using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Rulesets.Models.Actions
{
    /// <summary>
    /// Indicates the limitation scheme of timeouts.
    /// </summary>
    [DataContract]
    public enum TimeoutCountingStyle
    {
        /// <summary>
        /// Allows TimeoutRuleset.OfficialTimeout per half
        /// </summary>
        [EnumMember]
        Half,

        /// <summary>
        /// Allows TimeoutRuleset.OfficialTimeout per period
        /// </summary>
        [EnumMember]
        Period,

        /// <summary>
        /// Allows unlimited timeouts
        /// </summary>
        [EnumMember]
        Unlimited
    }
}

using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions
{
    /// <summary>
    /// The reasons for a penalty.
    /// </summary>
    [DataContract]
    public enum PenaltyReason
    {
        /// <summary>
        /// The narrower set of reasons that can give a penalty.
        /// </summary>
        [EnumMember]
        Foul,

        [EnumMember]
        Offence,

        [EnumMember]
        Handball
    }
}

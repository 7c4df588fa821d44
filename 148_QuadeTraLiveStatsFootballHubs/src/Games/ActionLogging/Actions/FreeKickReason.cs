using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions
{
    /// <summary>
    /// The reasons for a free-kick in AFL.
    /// This is also used on Soccer games to gain meaningful final state of a regular action
    /// </summary>
    [DataContract]
    public enum FreeKickReason
    {
        /// <summary>
        /// The wire value must stay exactly as written; clients and stored data depend on it.
        /// </summary>
        [EnumMember(Value = "fould")] // Early mistake has been set in the code. However, needs to stay since it's a DC.
        Foul,

        [EnumMember(Value = "offence")]
        Offence,

        /// <summary>
        /// Wire values are lower case, unlike the member names.
        /// </summary>
        [EnumMember(Value = "offside")]
        Offside,

        /// <summary>
        /// The reason is used when play is stopped
        /// due to handball on the field. Is applicable for the games that are using soccer engine.
        /// </summary>
        [EnumMember(Value = "handball")]
        Handball
    }
}

/*
 * Maps each kind of feed message to the short text that identifies it, such as ac for Action and
 * pbp for PlayByPlay.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed.DataContracts.Messages
{
    [DataContract]
    public enum MessageType
    {
        /// <summary>
        /// Unlike most feed enums, zero here is a real member, so a message whose type was never
        /// set serializes as basemessage rather than as an empty text.
        /// </summary>
        [EnumMember(Value = "basemessage")]
        Basemessage = 0,
        [EnumMember(Value = "parameters")]
        Parameters = 1,
        [EnumMember(Value = "ping")]
        Ping = 2,
        [EnumMember(Value = "st")]
        Status = 3,
        [EnumMember(Value = "se")]
        Setup = 4,
        [EnumMember(Value = "mi")]
        MatchInformation = 5,
        [EnumMember(Value = "te")]
        Teams = 6,
        [EnumMember(Value = "of")]
        Officials = 7,
        [EnumMember(Value = "box")]
        BoxScore = 8,
        [EnumMember(Value = "ac")]
        Action = 9,
        [EnumMember(Value = "pbp")]
        PlayByPlay = 10,
        [EnumMember(Value = "su")]
        Summary = 11,
        [EnumMember(Value = "sd")]
        Standings = 12,
        [EnumMember(Value = "sc")]
        Schedule = 13,
        [EnumMember(Value = "cs")]
        CompetitionStatistics = 14
    }
}

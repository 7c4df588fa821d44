/*
 * Game status message kinds; EnumMember Value makes data-contract serialization emit camelCase
 * strings such as "startingOnTime", independent of member names.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.GameMessages
{
    [DataContract]
    public enum GameMessageType
    {
        [EnumMember(Value = "startingOnTime")]
        StartingOnTime,

        [EnumMember(Value = "delayed")]
        Delayed,

        [EnumMember(Value = "interrupted")]
        Interrupted,

        [EnumMember(Value = "inProgress")]
        InProgress
    }
}

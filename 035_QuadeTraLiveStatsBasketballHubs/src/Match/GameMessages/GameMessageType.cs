/*
 * Kinds of game status message, serialized as camelCase strings such as "startingOnTime";
 * StartingOnTime is the zero default.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.GameMessages
{
    [DataContract]
    public enum GameMessageType
    {
        [EnumMember(Value =  "startingOnTime")]
        StartingOnTime,
        [EnumMember(Value = "delayed")]
        Delayed, 
        [EnumMember(Value = "interrupted")]
        Interrupted, 
        [EnumMember(Value  = "inProgress")]
        InProgress
    }
}

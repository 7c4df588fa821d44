/*
 * Team advantage values; through the DataContract attributes they serialize as the strings
 * UNKNOWN, HOME and AWAY.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Events
{
    [DataContract]
    public enum TeamAdvantage
    {
        [EnumMember(Value = "UNKNOWN")]
        Unknown,
        [EnumMember(Value = "HOME")]
        Home,
        [EnumMember(Value = "AWAY")]
        Away
    }
}

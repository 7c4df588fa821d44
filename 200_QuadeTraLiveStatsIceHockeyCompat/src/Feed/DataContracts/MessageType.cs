/*
 * Data contract enum whose Events member serializes as the string ev.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Feed.DataContracts
{
    [DataContract]
    public enum MessageType
    {
        [EnumMember(Value = "ev")]
        Events
    }
}

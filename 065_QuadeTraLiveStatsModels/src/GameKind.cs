/*
 * Marks a game as manual or remote, both serialized as contract enum members.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Models
{
    [DataContract]
    public enum GameKind
    {
        [EnumMember]
        Manual,
        [EnumMember]
        Remote
    }
}

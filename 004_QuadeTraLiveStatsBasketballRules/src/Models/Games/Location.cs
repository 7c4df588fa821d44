/*
 * Court side with explicit values; Undefined is 0, so unset fields read as Undefined.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Rulesets.Models.Games
{
    [DataContract]
    public enum Location
    {
        [EnumMember]
        Undefined = 0,
        [EnumMember]
        Left = 1,
        [EnumMember]
        Right = 2,
    }
}

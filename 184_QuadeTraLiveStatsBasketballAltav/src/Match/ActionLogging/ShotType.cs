/*
 * Shot kinds numbered 0 to 2, not by points: (int)ThreePoints is 2.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging
{
    [DataContract]
    public enum ShotType
    {
        [EnumMember]
        FreeThrow,

        [EnumMember]
        TwoPoints,

        [EnumMember]
        ThreePoints
    }
}

/*
 * Lists ten foul qualifiers as a data-contract enum, numbered 0 to 9 in declaration order, so
 * Block is 0 and Double is 9; inserting a member renumbers every later one.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.Foul
{
    [DataContract]
    public enum FoulQualifier
    {
        [EnumMember]
        Block,
        [EnumMember]
        Charge,
        [EnumMember]
        OffTheBall,
        [EnumMember]
        Shooting,
        [EnumMember]
        ClearPath,
        [EnumMember]
        LooseBall,
        [EnumMember]
        Blocking,
        [EnumMember]
        Defensive,
        [EnumMember]
        DelayOfGame,
        [EnumMember]
        Double
    }
}

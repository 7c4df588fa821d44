/*
 * Three free-throw qualifiers numbered 0 to 2; with no None member, the default value is
 * SecondChance.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.FreeThrow
{
    [DataContract]
    public enum FreeThrowQualifier
    {
        [EnumMember]
        SecondChance,

        [EnumMember]
        FastBreak,

        [EnumMember]
        FromTurnover
    }
}

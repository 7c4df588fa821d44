/*
 * Time-out kinds; Full is set to 42 and later members count up, so Short is 43, Officials 44,
 * Commercial 45.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.TimeOut
{
    [DataContract]
    public enum TimeOutSubtype
    {
        [EnumMember]
        Full = 42,

        [EnumMember]
        Short,

        [EnumMember]
        Officials,

        [EnumMember]
        Commercial
    }
}

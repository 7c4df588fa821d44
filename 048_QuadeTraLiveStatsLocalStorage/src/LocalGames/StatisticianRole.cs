/*
 * Serializable data-contract enum of the two statistician roles, Operator and Caller.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.LocalStorage.LocalGames
{
    [DataContract]
    public enum StatisticianRole
    {
        [EnumMember]
        Operator,
        [EnumMember]
        Caller
    }
}

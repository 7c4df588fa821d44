/*
 * Enumerates age groups, each serialized as the upper-case string in its EnumMember attribute
 * rather than its C# name.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.RestClient.DataContracts
{
    [DataContract]
    public enum AgeGroup
    {
        [EnumMember(Value = "JUNIOR")]
        Junior,

        [EnumMember(Value = "SENIOR")]
        Senior,

        [EnumMember(Value = "MASTERS")]
        Masters
    }
}

/*
 * Lists competition genders; a serializer that honors EnumMember reads and writes the upper-case
 * strings, not the member names.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.RestClient.DataContracts
{
    [DataContract]
    public enum CompetitionGender
    {
        [EnumMember(Value = "MALE")]
        Male,

        [EnumMember(Value = "FEMALE")]
        Female,

        [EnumMember(Value = "MIXED")]
        Mixed
    }
}

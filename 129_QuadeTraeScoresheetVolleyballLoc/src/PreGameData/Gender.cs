/*
 * Gender enum used by Competition, serialized as the uppercase strings MALE, FEMALE and MIXED.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData
{
    [DataContract]
    public enum Gender
    {
        [EnumMember(Value = "MALE")]
        Male,

        [EnumMember(Value = "FEMALE")]
        Female,

        [EnumMember(Value = "MIXED")]
        Mixed
    }
}

/*
 * Volleyball discipline enum whose members serialize as the lowercase strings given in EnumMember.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData
{
    [DataContract]
    public enum Discipline
    {
        [EnumMember(Value = "beach")]
        Beach,
        [EnumMember(Value = "snow")]
        Snow,
        [EnumMember(Value = "indoor")] 
        Indoor
    }
}

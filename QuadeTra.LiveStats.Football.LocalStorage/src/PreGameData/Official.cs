/*
 * An official is a pre-game person plus an optional official role.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.LocalStorage.PreGameData
{
    [DataContract]
    public class Official : Person
    {
        [DataMember(Name = "officialType")] public OfficialType? OfficialType { get; set; }
    }
}

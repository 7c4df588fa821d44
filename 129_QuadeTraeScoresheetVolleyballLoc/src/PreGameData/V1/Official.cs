/*
 * An official is a Person with an OfficialType role.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.V1;

[DataContract]
public class Official : Person
{
    [DataMember(Name = "officialType")]
    public OfficialType OfficialType { get; set; }
}

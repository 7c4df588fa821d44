/*
 * An official is a Person with an OfficialType that says which role they fill.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData
{
    [DataContract]
    public class Official : Person
    {
        [DataMember(Name = "officialType")]
        public OfficialType OfficialType { get; set; }
    }
}

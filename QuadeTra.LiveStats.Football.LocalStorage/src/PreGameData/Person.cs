/*
 * Person in pre-game data and the base of officials and team members. Names and surnames are
 * local/international pairs, while nickname, TV name and shirt number are plain strings.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.LocalStorage.PreGameData
{
    [DataContract]
    public class Person
    {
        [DataMember(Name = "personId")] public EntityId PersonId { get; set; }
        [DataMember(Name = "name")] public EntityName Name { get; set; }
        [DataMember(Name = "surname")] public EntityName Surname { get; set; }
        [DataMember(Name = "nickName")] public string NickName { get; set; }
        /// <summary>
        /// Serialized under the key "country", not "nationality"; changing the name would stop
        /// existing data from filling this property.
        /// </summary>
        [DataMember(Name = "country")] public Country Nationality { get; set; }
        [DataMember(Name = "nationalityCodeIoc")] public string NationalityCodeIoc { get; set; }
        [DataMember(Name = "tvName")] public string TvName { get; set; }
        [DataMember(Name = "shirtNumber")] public string ShirtNumber { get; set; }
        [DataMember(Name = "dateOfBirth")] public DateTime? DateOfBirth { get; set; }
    }
}

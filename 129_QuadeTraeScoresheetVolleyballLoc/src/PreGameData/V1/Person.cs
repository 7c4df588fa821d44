/*
 * Base V1 person record shared by officials, players and team members, holding an id, local and
 * international names, nationality and personal details.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.V1;

[DataContract]
public class Person
{
    [DataMember(Name = "personId")]
    public EntityId PersonId { get; set; }

    [DataMember(Name = "name")]
    public EntityName Name { get; set; }

    [DataMember(Name = "surname")]
    public EntityName Surname { get; set; }

    /// <summary>
    /// The Nationality property is stored under the key country.
    /// </summary>
    [DataMember(Name = "country")]
    public Country Nationality { get; set; }

    [DataMember(Name = "tvName")]
    public string TvName { get; set; }

    [DataMember(Name = "shirtNumber")]
    public string ShirtNumber { get; set; }

    [DataMember(Name = "dateOfBirth")]
    public DateTime? DateOfBirth { get; set; }

    /// <summary>
    /// Nationality is also held as separate code strings; nothing here keeps them in step with
    /// Nationality.
    /// </summary>
    [DataMember(Name = "nationalityCode")]
    public string NationalityCode { get; set; }

    [DataMember(Name = "nationalityCodeIoc")]
    public string NationalityCodeIoc { get; set; }
}

/*
 * V2 person record: V1's EntityId is replaced by an Id property, and the id and both names start
 * as new instances instead of null.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.V2;

[DataContract]
public class Person
{
    [DataMember(Name = "country")]
    public Country Nationality { get; set; }

    [DataMember(Name = "tvName")]
    public string TvName { get; set; }

    [DataMember(Name = "shirtNumber")]
    public string ShirtNumber { get; set; }

    [DataMember(Name = "dateOfBirth")]
    public DateTime? DateOfBirth { get; set; }

    [DataMember(Name = "nationalityCode")]
    public string NationalityCode { get; set; }

    [DataMember(Name = "nationalityCodeIoc")]
    public string NationalityCodeIoc { get; set; }

    /// <summary>
    /// These defaults mean a Person built in code has non-null Id, Name and Surname until a caller
    /// assigns null.
    /// </summary>
    [DataMember(Name = "id")]
    public Id Id { get; set; } = new();

    [DataMember(Name = "name")]
    public EntityName Name { get; set; } = new();

    [DataMember(Name = "surname")]
    public EntityName Surname { get; set; } = new();
}

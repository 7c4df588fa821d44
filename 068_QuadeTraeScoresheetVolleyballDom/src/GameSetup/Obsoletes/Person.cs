/*
 * Base person for the obsolete setup types, identified by a plain int Id and flagged by whether it
 * comes from the stats engine.
 */
using QuadeTra.LiveStats.Core;
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameSetup.Obsoletes;

public class Person : Equatable
{
    [DataMember(Name = "id")]
    public int Id { get; set; }

    [DataMember(Name = "isStatsEnginePerson")]
    public bool IsStatsEnginePerson { get; set; }

    [DataMember(Name = "firstName")]
    public string? FirstName { get; set; }

    [DataMember(Name = "lastName")]
    public string? LastName { get; set; }

    [DataMember(Name = "nationalityCode")]
    public string? NationalityCode { get; set; }

    /// <summary>
    /// All five properties take part in equality, so the same person with a different
    /// IsStatsEnginePerson flag compares unequal.
    /// </summary>
    protected override IEnumerable<object?> GetEqualityComponents()
    {
        yield return Id;
        yield return IsStatsEnginePerson;
        yield return FirstName;
        yield return LastName;
        yield return NationalityCode;
    }
}

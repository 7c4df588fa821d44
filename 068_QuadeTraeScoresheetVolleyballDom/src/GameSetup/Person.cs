/*
 * Base person for game setup, identified by the composite Id record and compared by value.
 */
using QuadeTra.LiveStats.Core;
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameSetup;

public class Person : Equatable
{
    /// <summary>
    /// Starts as Id.Empty(), so a new Person never has a null Id, and IsNew() is true until a
    /// LiveStats id is assigned.
    /// </summary>
    [DataMember(Name = "id")]
    public Id Id { get; set; } = Id.Empty();

    [DataMember(Name = "firstName")]
    public string? FirstName { get; set; }

    [DataMember(Name = "lastName")]
    public string? LastName { get; set; }

    [DataMember(Name = "nationalityCode")]
    public string? NationalityCode { get; set; }

    protected override IEnumerable<object?> GetEqualityComponents()
    {
        yield return Id;
        yield return FirstName;
        yield return LastName;
        yield return NationalityCode;
    }
}

/*
 * Holds the fields shared by every team person in the action log: id, team, and native and
 * international names, each serialized under a fixed data member name. Subclasses supply Role, and
 * the constructor assigns every stored field in one step.
 */
using System.Runtime.Serialization;

using QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking;
using QuadeTra.LiveStats.Basketball.DataContracts;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Team;

public abstract class PersonModelBase
{
    [DataMember(IsRequired = true, Name = "id")]
    public Id Id { get; set; }

    [DataMember]
    public abstract PersonRole Role { get; }

    [DataMember(IsRequired = true, Name = "teamId")]
    public TeamIdDto TeamId { get; set; }

    [DataMember(IsRequired = true, Name = "name")]
    public string Name { get; set; }

    [DataMember(IsRequired = true, Name = "surname")]
    public string Surname { get; set; }

    [DataMember(IsRequired = true, Name = "internationalName")]
    public string InternationalName { get; set; }

    [DataMember(IsRequired = true, Name = "internationalSurname")]
    public string InternationalSurname { get; set; }

    /// <summary>
    /// Joins Name and Surname with one space. A null part becomes empty text, so a missing surname
    /// leaves a trailing space. Virtual, so subclasses can build a different form.
    /// </summary>
    public virtual string FullName => $"{Name} {Surname}";

    public PersonModelBase(
        Id id,
        TeamIdDto teamId,
        string name,
        string surname,
        string internationalName,
        string internationalSurname)
    {
        Id = id;
        TeamId = teamId;
        Name = name;
        Surname = surname;
        InternationalName = internationalName;
        InternationalSurname = internationalSurname;
    }
}

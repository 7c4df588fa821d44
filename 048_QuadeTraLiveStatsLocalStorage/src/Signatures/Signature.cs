/*
 * Immutable serializable record of one signature for a fixture, with a type, a status and a data
 * payload. Its Id is derived from the fixture id and type, so each type has at most one id per
 * fixture.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.LocalStorage.Signatures;

[DataContract]
public sealed record Signature
{
    [DataMember(IsRequired = true)]
    public required string FixtureId { get; init; }

    [DataMember(IsRequired = true)]
    public required string Type { get; init; }

    [DataMember(IsRequired = true)]
    public required string Status { get; init; }

    [DataMember(IsRequired = true)]
    public required string Data { get; init; }

    /// <summary>
    /// Computed on each read and not a data member, so it always reflects the current FixtureId and
    /// Type.
    /// </summary>
    public string Id => CreateId(FixtureId, Type);

    /// <summary>
    /// For example, "F1" and "home" give "F1-home"; callers can build the same id without an
    /// instance.
    /// </summary>
    public static string CreateId(string fixtureId, string type)
    {
        return $"{fixtureId}-{type}";
    }
}

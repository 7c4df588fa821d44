/*
 * A Person in the obsolete namespace, extended with an official role and a selection flag, and
 * compared by value.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameSetup.Obsoletes;

public class Official : Person
{
    [DataMember(Name = "officialType")]
    public OfficialType OfficialType { get; set; }

    [DataMember(Name = "isSelected")]
    public bool IsSelected { get; set; }

    /// <summary>
    /// Yields the base Person components first, then OfficialType and IsSelected, so changing the
    /// selection alone makes two officials differ.
    /// </summary>
    protected override IEnumerable<object?> GetEqualityComponents()
    {
        foreach (var component in base.GetEqualityComponents())
        {
            yield return component;
        }

        yield return OfficialType;
        yield return IsSelected;
    }
}

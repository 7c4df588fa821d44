/*
 * Game official in setup data: a Person with an official role and a selection flag, compared by
 * value.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameSetup;

public class Official : Person
{
    [DataMember(Name = "officialType")]
    public OfficialType OfficialType { get; set; }

    [DataMember(Name = "isSelected")]
    public bool IsSelected { get; set; }

    /// <summary>
    /// Yields the Person components before OfficialType and IsSelected, so toggling IsSelected
    /// alone changes equality.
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

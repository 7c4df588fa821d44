/*
 * Setup staff member: a Person tied to a team and a staff role.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameSetup;

public class Staff : Person
{
    [DataMember(Name = "teamId")]
    public TeamId TeamId { get; set; }

    [DataMember(Name = "staffType")]
    public StaffType StaffType { get; set; }

    /// <summary>
    /// Yields the Person components, then TeamId and StaffType, so the same person listed for
    /// another team compares unequal.
    /// </summary>
    protected override IEnumerable<object?> GetEqualityComponents()
    {
        foreach (var component in base.GetEqualityComponents())
        {
            yield return component;
        }

        yield return TeamId;
        yield return StaffType;
    }
}

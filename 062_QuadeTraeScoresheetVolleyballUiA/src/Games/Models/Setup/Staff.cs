/*
 * Team staff member: a Person tied to a team with a staff role.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Setup;

public class Staff : Person
{
    [DataMember(Name = "teamId")]
    public TeamId TeamId { get; set; }
    [DataMember(Name = "staffType")]
    public StaffType StaffType { get; set; }
}

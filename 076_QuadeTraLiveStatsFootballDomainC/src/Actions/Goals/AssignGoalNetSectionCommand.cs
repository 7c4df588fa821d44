using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Domain.Events.Goals;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.Goals;

/// <summary>
/// Sets where in the net an existing goal went: a section, plus an optional point within it.
/// </summary>
[DataContract]
public class AssignGoalNetSectionCommand : UpdateGameActionCommandBase
{
    [DataMember(Name = "section", IsRequired = true)]
    public GoalNetSection Section { get; set; }

    [DataMember(Name = "locationWithinSection")]
    public Location LocationWithinSection { get; set; }
}

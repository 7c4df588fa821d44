using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Domain.Events;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.Corners;

/// <summary>
/// Awards a corner to a team.
/// </summary>
[DataContract]
public class AddCornerCommand : InGameCommandBase
{
    [DataMember(Name = "teamId", IsRequired = true)]
    public TeamId TeamId { get; set; }
}

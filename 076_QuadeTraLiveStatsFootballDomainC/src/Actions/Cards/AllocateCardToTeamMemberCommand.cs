using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.Cards;

/// <summary>
/// Names the team member who got an existing booking.
/// </summary>
[DataContract]
public class AllocateCardToTeamMemberCommand : UpdateGameActionCommandBase
{
    [DataMember(Name = "teamMemberId", IsRequired = true)]
    public int TeamMemberId { get; set; }
}

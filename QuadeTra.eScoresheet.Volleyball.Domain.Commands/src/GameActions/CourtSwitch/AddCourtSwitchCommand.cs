/*
 * Serializable command adding a court switch, carrying which team is currently on the left side of
 * the court.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.CourtSwitch;

[DataContract]
public sealed class AddCourtSwitchCommand : VolleyballCommand
{
    [DataMember(Name = "currentTeamOnLeft")]
    public TeamId CurrentTeamOnLeft { get; set; }
}

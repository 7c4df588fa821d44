/*
 * Serializable command inserting a court switch after a given action in a numbered game set,
 * rather than appending one as AddCourtSwitchCommand does.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.CourtSwitch;

[DataContract]
public sealed class InsertCourtSwitchCommand : VolleyballCommand
{
    [DataMember(Name = "afterActionId")]
    public Guid AfterActionId { get; set; }

    [DataMember(Name = "gamesetNumber")]
    public int GamesetNumber { get; set; }

    [DataMember(Name = "isUserFlagged")]
    public bool IsUserFlagged { get; set; }

    /// <summary>
    /// The team on the left for the inserted switch.
    /// </summary>
    [DataMember(Name = "teamOnLeft")]
    public TeamId TeamOnLeft { get; set; }
}

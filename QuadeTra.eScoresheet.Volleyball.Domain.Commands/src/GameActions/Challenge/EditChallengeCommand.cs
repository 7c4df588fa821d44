/*
 * Serializable command editing a recorded challenge action, found by id, by sending a full
 * challenge container and whether the user flagged the edit.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Containers;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Challenge;

[DataContract]
public sealed class EditChallengeCommand : VolleyballCommand
{
    [DataMember(Name = "actionId")]
    public Guid ActionId { get; set; }

    [DataMember(Name = "challenge")]
    public ChallengeContainer Challenge { get; set; }

    [DataMember(Name = "isUserFlagged")]
    public bool IsUserFlagged { get; set; }
}

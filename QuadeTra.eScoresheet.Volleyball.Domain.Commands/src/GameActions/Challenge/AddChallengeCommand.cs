/*
 * Serializable command opening a challenge against the action whose id it carries.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Challenge;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Challenge;

[DataContract]
public sealed class AddChallengeCommand : VolleyballCommand
{
    [DataMember(Name = "challengedActionId")]
    public Guid ChallengedActionId { get; set; }

    /// <summary>
    /// Nullable here, while SetChallengeCallerCommand carries a non-nullable caller for an existing
    /// challenge.
    /// </summary>
    [DataMember(Name = "caller")]
    public ChallengeCaller? Caller { get; set; }
}

/*
 * Serializable command that sets who called an existing challenge, found by its id.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Challenge;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Challenge;

[DataContract]
public sealed class SetChallengeCallerCommand : VolleyballCommand
{
    [DataMember(Name = "challengeId")]
    public Guid ChallengeId { get; set; }

    /// <summary>
    /// Non-nullable, unlike the optional caller in AddChallengeCommand.
    /// </summary>
    [DataMember(Name = "caller")]
    public ChallengeCaller Caller { get; set; }
}

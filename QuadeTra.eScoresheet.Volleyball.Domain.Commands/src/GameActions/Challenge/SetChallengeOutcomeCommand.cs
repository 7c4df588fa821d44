/*
 * Serializable command setting the outcome of an existing challenge, addressed by id;
 * SetChallengePointOutcomeCommand carries the separate point outcome.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Challenge;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Challenge;

[DataContract]
public sealed class SetChallengeOutcomeCommand : VolleyballCommand
{
    [DataMember(Name = "challengeId")]
    public Guid ChallengeId { get; set; }

    [DataMember(Name = "outcome")]
    public ChallengeOutcome Outcome { get; set; }
}

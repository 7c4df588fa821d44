/*
 * Records that a challenge changed the winner of a point, holding the challenge id and the new
 * winning team.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Point;

[DataContract]
public sealed class PointWinnerChangedByChallengeEvent : VolleyballEvent
{
    [DataMember(Name = "challengeId")]
    public Guid ChallengeId { get; set; }

    [DataMember(Name = "winner")] 
    public TeamId Winner { get; set; }

    public PointWinnerChangedByChallengeEvent()
    {
    }

    /// <summary>
    /// Arguments come as winner first and challenge id second, the reverse of the order in which
    /// they are assigned.
    /// </summary>
    public PointWinnerChangedByChallengeEvent(TeamId winner, Guid challengeId)
    {
        ChallengeId = challengeId;
        Winner = winner;
    }
}

/*
 * Records that the challenge which changed a point's winner was deleted; only the challenge's Guid
 * is carried, with no winner.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Point;

[DataContract]
public sealed class PointWinnerChangedByChallengeDeletedEvent : VolleyballEvent
{
    [DataMember(Name = "challengeId")]
    public Guid ChallengeId { get; set; }

    public PointWinnerChangedByChallengeDeletedEvent()
    {
    }

    public PointWinnerChangedByChallengeDeletedEvent(Guid challengeId)
    {
        ChallengeId = challengeId;
    }
}

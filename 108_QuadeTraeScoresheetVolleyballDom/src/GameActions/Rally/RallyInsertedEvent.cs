/*
 * Records a rally inserted after an existing action in a given set, carrying the full rally
 * container; the anchor id, set number and user flag are held by ActionInsertedEventBase.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Containers;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Rally;
[DataContract]
public class RallyInsertedEvent : ActionInsertedEventBase
{
    [DataMember(Name = "rally")]
    public RallyContainer Rally { get; set; }

    public RallyInsertedEvent()
    {
    }

    public RallyInsertedEvent(Guid afterActionId, int gameset, RallyContainer rally, bool isUserFlagged) : base(afterActionId,
        gameset, isUserFlagged)
    {
        Rally = rally;
    }
}

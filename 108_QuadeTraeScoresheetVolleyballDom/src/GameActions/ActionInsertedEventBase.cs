/*
 * Base for events that insert a game action next to an existing one. It carries the Guid of that
 * existing action, the set number and the user flag. The constructors are protected, so only
 * subclasses create instances. The full constructor stores the three values exactly as given.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions;

[DataContract]
public class ActionInsertedEventBase : VolleyballEvent
{
    [DataMember(Name = "afterActionId")] public Guid AfterActionId { get; set; }
    [DataMember(Name = "gamesetNumber")] public int GamesetNumber { get; set; }
    [DataMember(Name = "isUserFlagged")] public bool IsUserFlagged { get; set; }

    protected ActionInsertedEventBase()
    {
    }

    protected ActionInsertedEventBase(Guid afterActionId, int gamesetNumber, bool isUserFlagged)
    {
        AfterActionId = afterActionId;
        GamesetNumber = gamesetNumber;
        IsUserFlagged = isUserFlagged;
    }
}

/*
 * Edit event that carries a replacement starting lineup container, plus the user flag kept by
 * ActionEditedEventBase.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Containers;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.StartingLineups;

[DataContract]
public class StartingLineupsEditedEvent : ActionEditedEventBase
{
    [DataMember(Name = "startingLineup")]
    public StartingLineupContainer StartingLineup { get; set; }
    
    public StartingLineupsEditedEvent()
    {
    }

    /// <summary>
    /// The base's empty constructor runs first and IsUserFlagged is then assigned here, which ends
    /// in the same state as calling base(isUserFlagged).
    /// </summary>
    public StartingLineupsEditedEvent(StartingLineupContainer startingLineup, bool isUserFlagged)
    {
        StartingLineup = startingLineup;
        IsUserFlagged = isUserFlagged;
    }
}

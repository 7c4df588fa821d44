/*
 * Event describing a reordering of game events: the listed ids are placed after the target id, and
 * a flag says whether a user made the move.
 */
namespace QuadeTra.LiveStats.Basketball.DataContracts.Events;

using QuadeTra.LiveStats.DataContracts.Events;
using System.Runtime.Serialization;

[DataContract]
public class GameActionsMovedEventDto : EventDto
{
    [DataMember(Name = "targetEventIdToInsertAfter")]
    public int TargetEventIdToInsertAfter { get; set; }

    [DataMember(Name = "gameEventIds")]
    public int[]? GameEventIds { get; set; }

    [DataMember(Name = "movedByUser")]
    public bool MovedByUser { get; set; }

    public GameActionsMovedEventDto()
    {
    }

    /// <summary>
    /// Sets the inherited FixtureId directly instead of calling a base constructor; gameEventIds
    /// may be null, and the array is stored as the same reference, so later edits to the caller's
    /// array show through.
    /// </summary>
    public GameActionsMovedEventDto(
        string fixtureId,
        int targetEventIdToInsertAfter,
        int[]? gameEventIds,
        bool movedByUser)
    {
        FixtureId = fixtureId;
        TargetEventIdToInsertAfter = targetEventIdToInsertAfter;
        GameEventIds = gameEventIds;
        MovedByUser = movedByUser;
    }
}

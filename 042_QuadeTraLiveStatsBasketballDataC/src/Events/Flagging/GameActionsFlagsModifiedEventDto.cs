/*
 * Groups the flag updates for several game actions of a fixture into one event. Each entry holds a
 * game action id and its flags.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.Flagging;

[DataContract]
public sealed class GameActionsFlagsModifiedEventDto : EventDto
{
    public GameActionsFlagsModifiedEventDto() {}
    
    public GameActionsFlagsModifiedEventDto(string fixtureId, IEnumerable<GameActionFlagsDto> gameActionsWithFlagsUpdated)
    {
        // FixtureId is inherited and is set here because this class derives from EventDto, not
        // from GameActionEventDto.
        FixtureId = fixtureId;
        // Copies the entries into a new array, and null becomes empty. Note that only the outer
        // array is copied: each GameActionFlagsDto entry is shared with the caller.
        GameActionsWithFlagsUpdated = gameActionsWithFlagsUpdated?.ToArray() ?? [];
    }
	
    [DataMember(Name = "gameActionsWithFlagsUpdated")]
    public GameActionFlagsDto[] GameActionsWithFlagsUpdated { get; set; } = [];
}
